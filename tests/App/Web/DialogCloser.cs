using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DocDrive_Windows.CustomControl;

namespace DocDrive.Tests.App.Web
{
    /// <summary>
    /// Closes (Cancel, never OK) each confirm dialog the program shows while it lives and keeps the
    /// messages, so a call that reports an error does not wait for a click.
    /// </summary>
    public sealed class DialogCloser : IDisposable
    {
        private readonly Thread _thread;
        private volatile bool _stop;
        private readonly List<string> _messages = new List<string>();

        public DialogCloser()
        {
            _thread = new Thread(Watch) { IsBackground = true };
            _thread.Start();
        }

        public List<string> Messages { get { lock (_messages) return _messages.ToList(); } }

        private void Watch()
        {
            var seen = new HashSet<Form>();
            while (!_stop)
            {
                try
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        if (form is frmConfirmYesNo && form.IsHandleCreated && form.Visible && seen.Add(form))
                        {
                            lock (_messages)
                                _messages.Add(string.Join(" ", form.Controls.OfType<Label>().Select(l => l.Text)));
                            form.BeginInvoke((Action)form.Close);
                        }
                    }
                }
                catch (InvalidOperationException)
                {
                }
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            _stop = true;
            _thread.Join();
        }
    }
}
