using MetroFramework.Controls;
using System.Drawing;
using System.Windows.Forms;

namespace DocDrive_Windows.CustomControl
{
    /// <summary>
    /// Tab control of the viewer's document tabs: draws each tab with its title and a close button
    /// (the owner closes the tab when the button's rectangle is clicked).
    /// </summary>
    public class TabCustomControl : MetroTabControl
    {
        private const int CLOSE_BUTTON_SIZE = 14;
        private const int CLOSE_BUTTON_MARGIN = 6;

        public TabCustomControl()
        {
            DrawMode = TabDrawMode.OwnerDrawFixed;
            SizeMode = TabSizeMode.Fixed;
        }

        /// <summary>
        /// The close button of the tab at index, in the control's coordinates.
        /// </summary>
        public Rectangle GetCloseButtonRectangle(int index)
        {
            Rectangle tab = GetTabRect(index);
            return new Rectangle(tab.Right - CLOSE_BUTTON_SIZE - CLOSE_BUTTON_MARGIN,
                tab.Top + (tab.Height - CLOSE_BUTTON_SIZE) / 2,
                CLOSE_BUTTON_SIZE, CLOSE_BUTTON_SIZE);
        }

        /// <summary>
        /// A press on a close button does not select its tab: the owner closes the tab when the button is
        /// released (Mono's TabControl goes on selecting a tab that the Selecting handler has removed).
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            for (int i = 0; i < TabPages.Count; i++)
            {
                if (GetCloseButtonRectangle(i).Contains(e.Location))
                {
                    return;
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= TabPages.Count)
            {
                return;
            }
            Graphics g = e.Graphics;
            Rectangle tab = GetTabRect(e.Index);
            bool selected = e.Index == SelectedIndex;

            using (Brush back = new SolidBrush(selected ? Color.White : Color.Gainsboro))
            {
                g.FillRectangle(back, tab);
            }

            Rectangle close = GetCloseButtonRectangle(e.Index);
            Rectangle text = new Rectangle(tab.X + Padding.X, tab.Y, close.Left - tab.X - Padding.X, tab.Height);
            TextRenderer.DrawText(g, TabPages[e.Index].Text, Font, text, selected ? Color.Black : Color.DimGray,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);

            using (Pen pen = new Pen(Color.DimGray, 2f))
            {
                g.DrawLine(pen, close.Left + 3, close.Top + 3, close.Right - 3, close.Bottom - 3);
                g.DrawLine(pen, close.Right - 3, close.Top + 3, close.Left + 3, close.Bottom - 3);
            }
            base.OnDrawItem(e);
        }
    }
}
