/*
 * Presents a single-select list for choosing a shelf, for the bookshelf window passed in. The
 * LazyListView is attached to this form through setParentForm and switched to a details view with
 * one column. Activating an item shows that item's text in a message box. The showed flag gates
 * the Deactivate handler, so losing focus closes the dialog only while that flag is set.
 */
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Utils.ListView;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DocDrive_Windows.UI.Main.Bookshelf
{
    public partial class frmAddDocToUserShelf : CustomMetroForm
    {
        // 윈도우를 Open 후, Deactivate에 의해 Close 되는 것을 방지
        private bool showed = false;

        private frmBookShelfUI _bookshelfui;

        public List<ShelfInfo> shelflist { get; set; }

        public frmAddDocToUserShelf(frmBookShelfUI bookshelfui)
        {
            InitializeComponent();
            _bookshelfui = bookshelfui;
            ControlsUtils.InitColorButtonAndThemse(this, styleManager);
            Text = TextResourceUtils.GetResourceByResourceName("ChooseBookshelf");
            MaximizeBox = false;
            MinimizeBox = false;
            

            //
            // listView
            //
            this.listView.setParentForm(this);
            // This replaces the designer's List view. The single 300-pixel column holds each
            // item's text inside the 360-pixel-wide list.
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.Columns.Add("text", 300, System.Windows.Forms.HorizontalAlignment.Left);
            this.listView.Items.Add("test1");
            this.listView.Items.Add("test2");
            this.listView.Items.Add("test3");
            this.listView.Items.Add("test4");
            this.listView.Items.Add("test5");
            this.listView.Items.Add("test6");
            this.listView.Items.Add("test7");
            this.listView.Items.Add("test8");
            this.listView.Items.Add("test9");
            this.listView.Items.Add("test10");
            this.listView.Items.Add("test11");
            this.listView.Items.Add("test12");
        }

        private void frmAddDocToUserShelf_Shown(object sender, EventArgs e)
        {
            showed = true;
        }

        private void frmAddDocToUserShelf_Deactivate(object sender, EventArgs e)
        {
          if (showed) {
            Close();
          }
        }

        private void listView_ItemActivate(object sender, EventArgs e)
        {
            // FocusedItem is read from the sender, so the text shown is that of the item the user
            // just activated.
            // The box takes the focus from this dialog; that must not close the dialog under it.
            showed = false;
            MessageBox.Show(this, ((ListView)sender).FocusedItem.Text);
            showed = true;
        }
    }
}
