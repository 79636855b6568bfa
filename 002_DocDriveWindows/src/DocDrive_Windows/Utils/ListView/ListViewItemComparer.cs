using System.Collections;
using System.Windows.Forms;

namespace DocDrive_Windows.Utils.ListView
{
    /// <summary>
    /// Orders list items by the text of one column, numerically when both texts are numbers.
    /// </summary>
    public class ListViewItemComparer : IComparer
    {
        private readonly int _column;

        public ListViewItemComparer(int column)
        {
            _column = column;
        }

        public int Compare(object x, object y)
        {
            string textX = GetText(x as ListViewItem);
            string textY = GetText(y as ListViewItem);
            int numberX, numberY;
            if (int.TryParse(textX, out numberX) && int.TryParse(textY, out numberY))
            {
                return numberX.CompareTo(numberY);
            }
            return string.Compare(textX, textY, System.StringComparison.Ordinal);
        }

        private string GetText(ListViewItem item)
        {
            if (item == null || _column >= item.SubItems.Count)
            {
                return "";
            }
            return item.SubItems[_column].Text;
        }
    }
}
