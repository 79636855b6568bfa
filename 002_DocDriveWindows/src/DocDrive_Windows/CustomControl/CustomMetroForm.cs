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
