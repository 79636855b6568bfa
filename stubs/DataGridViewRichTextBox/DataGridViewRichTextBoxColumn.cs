// Stand-in for the DataGridViewRichTextBox column library (not served by NuGet): a DataGridView column
// whose cells hold RTF and show its plain text.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DataGridViewRichTextBox
{
    public class DataGridViewRichTextBoxColumn : DataGridViewColumn
    {
        public DataGridViewRichTextBoxColumn() : base(new DataGridViewRichTextBoxCell())
        {
        }
    }

    public class DataGridViewRichTextBoxCell : DataGridViewTextBoxCell
    {
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
            TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            string rtf = value as string;
            if (rtf != null && rtf.StartsWith(@"{\rtf", StringComparison.Ordinal))
            {
                using (var box = new RichTextBox())
                {
                    box.Rtf = rtf;
                    return box.Text.TrimEnd('\r', '\n');
                }
            }
            return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
        }
    }
}
