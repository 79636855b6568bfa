// Stand-in for MetroFramework.Forms.MetroForm (the outside MetroFramework library is not served by NuGet):
// a plain borderless Form (the library's forms draw their own frame) that keeps the Metro settings and shows its
// style colour as a band at the top and, with DisplayHeader, its title in the header space the form's padding leaves.
using System.Drawing;
using System.Windows.Forms;

namespace MetroFramework.Forms
{
    public enum MetroFormBorderStyle { None, FixedSingle }

    public enum MetroFormShadowType { None }

    public enum MetroFormTextAlign { Left, Center }

    public class MetroForm : Form
    {
        private MetroColorStyle style;
        private bool displayHeader = true;
        private MetroFormTextAlign textAlign;

        public MetroForm()
        {
            ResizeRedraw = true;
            FormBorderStyle = FormBorderStyle.None;
        }

        /// <summary>The header space the forms' designers lay their docked controls under (at 20, 60).</summary>
        protected override Padding DefaultPadding => new Padding(20, 60, 20, 20);

        public MetroColorStyle Style { get { return style; } set { style = value; Invalidate(); } }

        public MetroFormBorderStyle BorderStyle { get; set; }

        public MetroFormShadowType ShadowType { get; set; }

        public bool Resizable { get; set; } = true;

        public bool DisplayHeader { get { return displayHeader; } set { displayHeader = value; Invalidate(); } }

        public MetroFormTextAlign TextAlign { get { return textAlign; } set { textAlign = value; Invalidate(); } }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var band = new SolidBrush(MetroColors.Of(style)))
                e.Graphics.FillRectangle(band, 0, 0, ClientSize.Width, 5);
            if (displayHeader && Padding.Top > 5)
            {
                var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis
                    | (textAlign == MetroFormTextAlign.Center ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left);
                var header = new Rectangle(Padding.Left, 5, ClientSize.Width - Padding.Horizontal, Padding.Top - 5);
                using (var font = MetroFonts.Plain(24f, false))
                    TextRenderer.DrawText(e.Graphics, Text, font, header, ForeColor, flags);
            }
        }
    }
}
