// Stand-in for Alteridem.WinTouch (Windows touch gestures, WM_GESTURE; not served by NuGet). The touch
// device is not there under X11: the listener attaches to its control with its configs and raises nothing.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alteridem.WinTouch
{
    public class GestureConfig
    {
        public uint Id { get; set; }
        public uint Want { get; set; }
        public uint Block { get; set; }
    }

    public class PanEventArgs : EventArgs
    {
        public bool Begin { get; set; }
        public bool End { get; set; }
        public Point Location { get; set; }
        public Point PanOffset { get; set; }
    }

    public class ZoomEventArgs : EventArgs
    {
        public bool Begin { get; set; }
        public double PercentChange { get; set; }
    }

    public class GestureListener
    {
        public GestureListener(Control parent) : this(parent, new GestureConfig[0])
        {
        }

        public GestureListener(Control parent, GestureConfig[] configs)
        {
            Parent = parent;
            Configs = configs;
        }

        public Control Parent { get; }
        public GestureConfig[] Configs { get; }

        public event EventHandler<PanEventArgs> Pan;
        public event EventHandler<ZoomEventArgs> Zoom;
    }
}
