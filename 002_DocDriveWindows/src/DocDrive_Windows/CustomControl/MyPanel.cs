using System;
using System.Windows.Forms;

namespace DocDrive_Windows.CustomControl
{
    /// <summary>
    /// Panel that knows the item it belongs to (Root) and, when IsAutoClose is set, hides itself a
    /// few seconds after it is shown (the viewer's full-screen tip).
    /// </summary>
    public class MyPanel : Panel, IControl
    {
        private const int AUTO_CLOSE_INTERVAL = 3000;
        private Timer _autoCloseTimer;

        public bool IsAutoClose { get; set; }

        public Control Root { get; set; }

        public MyPanel()
        {
            this.DoubleBuffered = true;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!IsAutoClose || !Visible)
            {
                return;
            }
            if (_autoCloseTimer == null)
            {
                _autoCloseTimer = new Timer();
                _autoCloseTimer.Interval = AUTO_CLOSE_INTERVAL;
                _autoCloseTimer.Tick += (s, a) =>
                {
                    _autoCloseTimer.Stop();
                    Hide();
                };
            }
            _autoCloseTimer.Stop();
            _autoCloseTimer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _autoCloseTimer != null)
            {
                _autoCloseTimer.Dispose();
                _autoCloseTimer = null;
            }
            base.Dispose(disposing);
        }
    }
}
