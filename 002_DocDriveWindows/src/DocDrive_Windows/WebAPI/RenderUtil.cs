/*
 * Creates layout containers set up in code: a scrolling MetroPanel and a TableLayoutPanel, each
 * docked to fill its parent.
 */
using DocDrive_Windows.Model.Constant;
using MetroFramework.Controls;
using System.Drawing;
using System.Windows.Forms;

namespace DocDrive_Windows.WebAPI
{
    public class RenderUtil
    {
        /// <summary>
        /// Turns on both scrollbars at 10 pixels, with highlight on wheel, and enables AutoScroll
        /// for overflowing content.
        /// </summary>
        public static MetroPanel CreatePanel()
        {

            // pnl

            MetroPanel pnl = new MetroPanel();
            pnl.AutoScroll = true;
            pnl.Dock = DockStyle.Fill;
            pnl.HorizontalScrollbar = true;
            pnl.HorizontalScrollbarBarColor = true;
            pnl.HorizontalScrollbarHighlightOnWheel = true;
            pnl.HorizontalScrollbarSize = 10;
            pnl.Name = "pnl";
            pnl.VerticalScrollbar = true;
            pnl.VerticalScrollbarBarColor = true;
            pnl.VerticalScrollbarHighlightOnWheel = true;
            pnl.VerticalScrollbarSize = 10;
            return pnl;
        }

        public static TableLayoutPanel CreateLayOutPanel()
        {
            // tableLayout
            TableLayoutPanel table = new TableLayoutPanel();
            table.AutoScroll = true;
            table.Dock = DockStyle.Fill;
            table.Location = new Point(0, 0);
            table.Name = "tableLayout";
            // This fixed size matters only before the table is added to a parent; once it is
            // parented, Dock Fill sizes it to the parent's client area.
            table.Size = new Size(886, 569);
            table.TabIndex = 2;
            return table;
        }
    }
}
