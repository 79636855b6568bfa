// Stand-in for NHotkey and NHotkey.WindowsForms (global hotkeys; not served by NuGet). It keeps the
// registrations by name; X11 has no global hotkeys, so no HotkeyEventArgs is ever raised.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NHotkey
{
    public class HotkeyEventArgs : EventArgs
    {
        public HotkeyEventArgs(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public bool Handled { get; set; }
    }
}

namespace NHotkey.WindowsForms
{
    public class HotkeyManager
    {
        public static HotkeyManager Current { get; } = new HotkeyManager();

        private readonly Dictionary<string, KeyValuePair<Keys, EventHandler<HotkeyEventArgs>>> hotkeys =
            new Dictionary<string, KeyValuePair<Keys, EventHandler<HotkeyEventArgs>>>();

        public void AddOrReplace(string name, Keys keys, EventHandler<HotkeyEventArgs> handler)
        {
            lock (hotkeys)
                hotkeys[name] = new KeyValuePair<Keys, EventHandler<HotkeyEventArgs>>(keys, handler);
        }

        public void Remove(string name)
        {
            lock (hotkeys)
                hotkeys.Remove(name);
        }
    }
}
