using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.Factory;

namespace DocDrive_Windows.UI.Main.LoadingForm
{
    /// <summary>
    /// Small "loading" window. When shown it runs its work on a background thread, handing itself to
    /// the work as the form to report to, and closes when the work has ended. Without work it is
    /// just shown and hidden by its owner.
    /// </summary>
    public class ProgressForm : CustomMetroForm
    {
        private readonly Action<CustomMetroForm> _work;
        private readonly Label lblText;
        private readonly ProgressBar progressBar;

        public ProgressForm(Action<CustomMetroForm> work, string text)
        {
            _work = work;
            Name = "ProgressForm";
            Text = "";
            Icon = FormFactory.GetIconOfTarger();
            ClientSize = new Size(320, 110);
            DisplayHeader = false;
            Resizable = false;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            lblText = new Label { Text = text, AutoSize = false, TextAlign = ContentAlignment.MiddleCenter, Location = new Point(20, 20), Size = new Size(280, 30) };
            progressBar = new ProgressBar { Style = ProgressBarStyle.Marquee, Location = new Point(20, 60), Size = new Size(280, 20) };
            Controls.Add(lblText);
            Controls.Add(progressBar);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (_work == null)
            {
                return;
            }
            Task.Run(() =>
            {
                try
                {
                    _work(this);
                }
                catch (Exception ex)
                {
                    DLog.Writer?.Error(ex, "ProgressForm");
                }
                if (!IsDisposed && IsHandleCreated)
                {
                    // A modal box ends through DialogResult: Mono drops Close (WM_CLOSE) while the
                    // box is disabled by a later modal dialog, such as the bookshelf's loading box.
                    BeginInvoke(new Action(() => { if (Modal) DialogResult = DialogResult.OK; else Close(); }));
                }
            });
        }
    }
}
