// Stand-in for AxWMPLib.AxWindowsMediaPlayer (the Windows Media Player ActiveX control, Windows only; not
// served by NuGet). A plain control that keeps the URL, settings and stretch mode, shows which file it
// holds and whether it is playing, and can be stopped. It plays nothing.
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        private string url = "";

        public AxWindowsMediaPlayer()
        {
            BackColor = Color.Black;
            ForeColor = Color.White;
            ResizeRedraw = true;
            Ctlcontrols = new PlayerControls(this);
        }

        public AxHost.State OcxState { get; set; }

        public bool stretchToFit { get; set; }

        public PlayerSettings settings { get; } = new PlayerSettings();

        public PlayerControls Ctlcontrols { get; }

        public bool Playing { get; private set; }

        public string URL
        {
            get { return url; }
            set
            {
                url = value ?? "";
                Playing = url.Length > 0 && settings.autoStart;
                Invalidate();
            }
        }

        public void BeginInit() { }

        public void EndInit() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            string name = url.Length == 0 ? "" : Path.GetFileName(url.Replace('\\', '/'));
            string text = (Playing ? "Playing" : "Stopped") + (name.Length > 0 ? ": " + name : "");
            TextRenderer.DrawText(e.Graphics, text, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        public class PlayerSettings
        {
            public bool autoStart { get; set; } = true;
        }

        public class PlayerControls
        {
            private readonly AxWindowsMediaPlayer player;

            internal PlayerControls(AxWindowsMediaPlayer player)
            {
                this.player = player;
            }

            public void stop()
            {
                player.Playing = false;
                player.Invalidate();
            }
        }
    }
}
