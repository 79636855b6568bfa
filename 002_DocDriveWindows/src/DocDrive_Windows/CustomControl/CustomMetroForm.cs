using System;

namespace DocDrive_Windows.CustomControl
{
    /// <summary>
    /// Base of the program's forms: a MetroForm that runs work handed in from background threads
    /// (web replies, downloads) on its own UI thread.
    /// </summary>
    public class CustomMetroForm : MetroFramework.Forms.MetroForm
    {
        public void InvokeInUIThread(Action<object> action, object param)
        {
            if (InvokeRequired)
            {
                Invoke(action, param);
            }
            else
            {
                action(param);
            }
        }
    }
}
