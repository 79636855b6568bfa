// Stand-in for MetroFramework.Controls (the outside MetroFramework library is not served by NuGet): plain
// WinForms controls that keep the Metro settings the forms set. Size and weight settings pick the font;
// a text box shows its watermark while it is empty and unfocused; a toggle is a check box that, with
// DisplayStatus, also says On or Off.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MetroFramework.Controls
{
    public class MetroButton : Button
    {
        private MetroButtonSize fontSize;

        public MetroButtonSize FontSize
        {
            get { return fontSize; }
            set { fontSize = value; Font = MetroFonts.Plain(value == MetroButtonSize.Tall ? 16f : 14f, false); }
        }

        public MetroThemeStyle Theme { get; set; }
        public bool UseCustomBackColor { get; set; }
        public bool UseCustomForeColor { get; set; }
        public bool UseSelectable { get; set; }
        public bool UseStyleColors { get; set; }
    }

    public class MetroLabel : Label
    {
        private MetroLabelSize fontSize;
        private MetroLabelWeight fontWeight;

        public MetroLabelSize FontSize { get { return fontSize; } set { fontSize = value; ApplyFont(); } }
        public MetroLabelWeight FontWeight { get { return fontWeight; } set { fontWeight = value; ApplyFont(); } }
        public MetroColorStyle Style { get; set; }
        public MetroThemeStyle Theme { get; set; }
        public bool UseCustomBackColor { get; set; }
        public bool UseCustomForeColor { get; set; }
        public bool UseStyleColors { get; set; }

        private void ApplyFont()
        {
            Font = MetroFonts.Plain(fontSize == MetroLabelSize.Tall ? 18f : 14f, fontWeight == MetroLabelWeight.Bold);
        }
    }

    public class MetroTextBox : TextBox
    {
        private readonly Label waterMarkLabel = new Label { AutoSize = false, Dock = DockStyle.Fill, BackColor = Color.Transparent };
        private MetroTextBoxSize fontSize;

        public MetroTextBox()
        {
            waterMarkLabel.ForeColor = Color.Gray;
            waterMarkLabel.Click += (s, e) => Focus();
            Controls.Add(waterMarkLabel);
            ShowWaterMark();
        }

        /// <summary>The button a Metro text box can show at its right end; kept with its settings.</summary>
        public MetroTextButton CustomButton { get; } = new MetroTextButton();

        public MetroTextBoxSize FontSize
        {
            get { return fontSize; }
            set { fontSize = value; Font = MetroFonts.Plain(value == MetroTextBoxSize.Tall ? 18f : 14f, false); }
        }

        public bool UseSelectable { get; set; }
        public bool UseStyleColors { get; set; }

        public string WaterMark { get { return waterMarkLabel.Text; } set { waterMarkLabel.Text = value; ShowWaterMark(); } }
        public Color WaterMarkColor { get { return waterMarkLabel.ForeColor; } set { waterMarkLabel.ForeColor = value; } }
        public Font WaterMarkFont { get { return waterMarkLabel.Font; } set { waterMarkLabel.Font = value; } }

        private void ShowWaterMark()
        {
            waterMarkLabel.Visible = TextLength == 0 && !Focused && !string.IsNullOrEmpty(waterMarkLabel.Text);
        }

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); ShowWaterMark(); }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); ShowWaterMark(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); ShowWaterMark(); }

        public class MetroTextButton : Button
        {
            public MetroColorStyle Style { get; set; }
            public MetroThemeStyle Theme { get; set; }
            public bool UseSelectable { get; set; }
        }
    }

    public class MetroPanel : Panel
    {
        public bool HorizontalScrollbar { get; set; }
        public bool HorizontalScrollbarBarColor { get; set; }
        public bool HorizontalScrollbarHighlightOnWheel { get; set; }
        public int HorizontalScrollbarSize { get; set; }
        public bool VerticalScrollbar { get; set; }
        public bool VerticalScrollbarBarColor { get; set; }
        public bool VerticalScrollbarHighlightOnWheel { get; set; }
        public int VerticalScrollbarSize { get; set; }
    }

    public class MetroToggle : CheckBox
    {
        private bool displayStatus = true;

        public MetroToggle()
        {
            ShowStatus();
        }

        /// <summary>With DisplayStatus the toggle's text says its state (On / Off).</summary>
        public bool DisplayStatus { get { return displayStatus; } set { displayStatus = value; ShowStatus(); } }

        public bool UseSelectable { get; set; }

        protected override void OnCheckedChanged(EventArgs e)
        {
            ShowStatus();
            base.OnCheckedChanged(e);
        }

        private void ShowStatus()
        {
            Text = !displayStatus ? "" : Checked ? "On" : "Off";
        }
    }

    public class MetroTabControl : TabControl
    {
        public bool UseSelectable { get; set; }
    }

    public class MetroTabPage : TabPage
    {
    }

    public class MetroContextMenu : ContextMenuStrip
    {
        public MetroContextMenu(IContainer container) : base(container)
        {
        }
    }

    public class MetroProgressBar : ProgressBar
    {
        public MetroProgressBarSize FontSize { get; set; }
        public MetroColorStyle Style { get; set; }
    }
}
