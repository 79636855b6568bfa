using System;
using System.Windows.Forms;

namespace DocDrive_Windows.Utils
{
    public static class FormExtension
    {
        /// <summary>
        /// Shows the form, or brings it forward when it is already shown; a disposed form is left
        /// alone. Runs on the form's own thread.
        /// </summary>
        public static void SafeShow(this Form form)
        {
            if (form == null || form.IsDisposed)
            {
                return;
            }
            if (form.IsHandleCreated && form.InvokeRequired)
            {
                form.Invoke(new Action(() => form.SafeShow()));
                return;
            }
            if (!form.Visible)
            {
                form.Show();
            }
            else
            {
                form.Activate();
            }
        }
    }
}
