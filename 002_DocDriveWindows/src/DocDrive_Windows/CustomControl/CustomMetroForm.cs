using System;
using System.Windows.Forms;

namespace DocDrive_Windows.CustomControl
{
    /// <summary>
    /// Base of the program's forms: a MetroForm that runs work handed in from background threads
    /// (web replies, downloads) on its own UI thread.
    /// </summary>
    public class CustomMetroForm : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Keeps the form at least its MinimumSize: Mono's AutoSize sizes a form to its content without
        /// it (and measures a table's column-spanning cells as nothing), cutting the content off.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, Math.Max(width, MinimumSize.Width), Math.Max(height, MinimumSize.Height), specified);
        }

        public void InvokeInUIThread(Action<object> action, object param)
        {
            InvokeInUIThread<object>(action, param);
        }

        public void InvokeInUIThread<T>(Action<T> action, T param)
        {
            if (InvokeRequired)
            {
                Invoke(action, new object[] { param });
            }
            else
            {
                action(param);
            }
        }
    }
}
