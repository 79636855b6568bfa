/*
 * Lists the user's shelves in a one-column details list, where each row holds the shelf title as
 * its text and the shelf id as its second subitem. Before edit mode, rows can be reordered by drag
 * and drop. The Edit label turns on checkboxes and in-place renaming, and ticking any row reveals
 * the Delete label. Done and Delete both close the form; the caller then calls GetUserShelfs,
 * which returns rows in on-screen order and leaves out checked rows only while checkboxes are
 * still on.
 */
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Utils.ListView;
using MetroFramework.Components;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DocDrive_Windows.UI.Main.Bookshelf
{
    public class frmUserBookShelfEdit : CustomMetroForm
    {
        private bool showed;

        /// <summary>
        /// Longest accepted shelf name; a rename longer than 401 characters is cancelled and the
        /// old text stays.
        /// </summary>
        private int maxvalue = 401;

        /// <summary>
        /// Set only by lblEdit_Click; until then listView_ItemCheck ignores check changes, so the
        /// count below only tracks ticks made in edit mode.
        /// </summary>
        private bool validLableEdit;

        private int listItemNum;

        /// <summary>
        /// Running count of ticked rows, kept by listView_ItemCheck; while it is above zero the
        /// Delete label is visible.
        /// </summary>
        private int listCheckedItemNum;

        private frmBookShelfUI _bookShelfUI;

        private IContainer components;

        private LazyListView listView;

        private MetroStyleManager styleManager;

        private Label lblDelete;

        private Label lblComplete;

        private Label lblEdit;

        public frmUserBookShelfEdit(frmBookShelfUI bookShelfUI)
        {
            this.InitializeComponent();
            this._bookShelfUI = bookShelfUI;
            ControlsUtils.InitColorButtonAndThemse(this, this.styleManager);
            this.Text = TextResourceUtils.GetResourceByResourceName("EditUserBookshelf");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            this.lblComplete.Visible = false;
            this.lblDelete.Visible = false;
            this.lblDelete.Text = TextResourceUtils.GetResourceByResourceName("Delete");
            this.lblComplete.Text = TextResourceUtils.GetResourceByResourceName("Done");
            this.lblEdit.Text = TextResourceUtils.GetResourceByResourceName("Edit");
            this.listView.setParentForm(this);
            this.listView.ItemDrag += new ItemDragEventHandler(this.listView_ItemDrag);
            this.listView.DragEnter += new DragEventHandler(this.listView_DragEnter);
            this.listView.DragDrop += new DragEventHandler(this.listView_DragDrop);
            this.listView.DragOver += new DragEventHandler(this.listView_DragOver);
            this.listView.View = System.Windows.Forms.View.Details;
            // Only the title gets a column, so the id subitem is stored but never shown.
            this.listView.Columns.Add("text", 320, HorizontalAlignment.Left);
        }
        /// <summary>
        /// Appends rows without clearing the list, so calling this twice shows every shelf twice.
        /// </summary>
        public void SetUserShelfItem(List<ShelfInfo> shelfs)
        {
            for (int i = 0; i < shelfs.Count; i++)
            {
                ListViewItem listViewItem = new ListViewItem(shelfs[i].title);
                // The id must sit at SubItems[1], because listView_DragDrop copies it from there
                // when it rebuilds a moved row.
                listViewItem.SubItems.Add(shelfs[i].id.ToString());
                this.listView.Items.Add(listViewItem);
            }
            this.listItemNum = this.listView.Items.Count;
            Console.WriteLine("List display number:" + this.listView.Items.Count);
        }
        public List<ListViewItem> GetUserShelfs()
        {
            List<ListViewItem> list = new List<ListViewItem>();
            for (int i = 0; i < this.listView.Items.Count; i++)
            {
                list.Add(this.listView.Items[i]);
            }
            // lblComplete turns checkboxes off before closing, so Done returns every row;
            // lblDelete leaves them on, so ticked rows are dropped from the result.
            if (this.listView.CheckBoxes)
            {
                foreach (ListViewItem current in this.listView.CheckedItems)
                {
                    list.Remove(current);
                }
            }
            return list;
        }
        private void listView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The row itself is the drag payload, which is why the drop handlers test for the
            // ListViewItem type.
            this.listView.DoDragDrop(e.Item, DragDropEffects.Move);
        }
        private void listView_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                e.Effect = DragDropEffects.Move;
            }
        }
        private void listView_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                // Drag coordinates come in screen space and must be converted before hit-testing
                // rows.
                Point point = this.listView.PointToClient(new Point(e.X, e.Y));
                ListViewItem itemAt = this.listView.GetItemAt(point.X, point.Y);
                if (itemAt != null)
                {
                    itemAt.Selected = true;
                }
            }
        }
        private void listView_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                ListViewItem listViewItem = (ListViewItem)e.Data.GetData(typeof(ListViewItem));
                Point point = this.listView.PointToClient(new Point(e.X, e.Y));
                ListViewItem itemAt = this.listView.GetItemAt(point.X, point.Y);
                // Dropping on empty space appends the row at the end. Example: dragging index 1
                // onto index 3 gives num 4, and removing the original leaves the row at index 3,
                // after the target. Dragging index 3 onto index 1 inserts at 1, before the target.
                int num = this.listView.Items.IndexOf(itemAt);
                if (num == -1)
                {
                    num = this.listView.Items.Count;
                }
                else if (num > listViewItem.Index)
                {
                    num++;
                }
                // A fresh item is built because a ListViewItem already in the list cannot be
                // inserted a second time; only the title and id are carried over.
                ListViewItem listViewItem2 = new ListViewItem(listViewItem.Text);
                listViewItem2.SubItems.Add(listViewItem.SubItems[1].Text);
                this.listView.Items.Insert(num, listViewItem2).Selected = true;
                // The original row is removed only when KeyState is zero at the drop; otherwise
                // the copy and the original both stay.
                if (e.KeyState == 0)
                {
                    this.listView.Items.Remove(listViewItem);
                }
            }
        }
        private void frmUserBookShelfEdit_Deactivate(object sender, EventArgs e)
        {
            if (this.showed)
            {
                base.Close();
            }
        }
        /// <summary>
        /// Turns off dragging and hides the control box, so the form is finished through the Done
        /// or Delete labels. Done appears where Edit was, at the same location.
        /// </summary>
        private void lblEdit_Click(object sender, EventArgs e)
        {
            base.ControlBox = false;
            this.listView.AllowDrop = false;
            this.listView.CheckBoxes = true;
            this.lblEdit.Visible = false;
            this.lblComplete.Visible = true;
            this.listView.LabelEdit = true;
            this.listView.AfterLabelEdit += new LabelEditEventHandler(this.listView_AfterLabelEdit);
            this.validLableEdit = true;
        }
        private void listView_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            this.lblComplete.Visible = true;
            // A null Label means the text was left unchanged; an empty name is rejected as well,
            // keeping the old title.
            if (e.Label == null || e.Label == string.Empty)
            {
                e.CancelEdit = true;
                return;
            }
            if (e.Label != null && e.Label.Length > this.maxvalue)
            {
                e.CancelEdit = true;
            }
        }
        private void lblComplete_Click(object sender, EventArgs e)
        {
            this.lblComplete.Focus();
            this.listView.AllowDrop = false;
            // Turning checkboxes off here makes GetUserShelfs keep the ticked rows too.
            this.listView.CheckBoxes = false;
            base.Close();
        }
        private void lblDelete_Click(object sender, EventArgs e)
        {
            this.lblDelete.Focus();
            this.listView.AllowDrop = false;
            this.listView.CheckBoxes = true;
            foreach (ListViewItem listViewItem in this.listView.Items)
            {
                listViewItem.Focused = listViewItem.Focused;
            }
            base.Close();
        }
        private void listView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!this.validLableEdit)
            {
                return;
            }
            // Example: tick two rows and the count is 2; untick one and it is 1, so Delete stays
            // visible until the last tick is cleared.
            if (e.NewValue == CheckState.Checked)
            {
                this.listCheckedItemNum++;
            }
            else if (e.NewValue == CheckState.Unchecked)
            {
                this.listCheckedItemNum--;
            }
            if (this.listCheckedItemNum == 0)
            {
                this.lblDelete.Visible = false;
                return;
            }
            this.lblDelete.Visible = true;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Sets up the controls. AllowDrop starts true, so rows can be dragged before edit mode,
        /// and ItemCheck is wired for every check change, which is why the handler checks
        /// validLableEdit.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.listView = new LazyListView();
            this.styleManager = new MetroStyleManager(this.components);
            this.lblEdit = new Label();
            this.lblDelete = new Label();
            this.lblComplete = new Label();
            ((ISupportInitialize)this.styleManager).BeginInit();
            base.SuspendLayout();
            this.listView.Alignment = ListViewAlignment.Left;
            this.listView.AllowDrop = true;
            this.listView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listView.Font = new Font("MS UI Gothic", 16.2f, FontStyle.Regular, GraphicsUnit.Point, 128);
            this.listView.HeaderStyle = ColumnHeaderStyle.None;
            this.listView.isWillRedraw = false;
            this.listView.KeyWord = null;
            this.listView.Location = new Point(30, 72);
            this.listView.Margin = new Padding(2, 2, 2, 2);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.PagePreviousIndex = 0;
            this.listView.Size = new Size(271, 225);
            this.listView.TabIndex = 1;
            this.listView.UpdateItemIndex = -1;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.ItemCheck += new ItemCheckEventHandler(this.listView_ItemCheck);
            this.styleManager.Owner = null;
            this.lblEdit.AutoSize = true;
            this.lblEdit.Font = new Font("MS UI Gothic", 10.2f, FontStyle.Regular, GraphicsUnit.Point, 128);
            this.lblEdit.ForeColor = Color.Blue;
            this.lblEdit.Location = new Point(262, 24);
            this.lblEdit.Margin = new Padding(2, 0, 2, 0);
            this.lblEdit.Name = "lblEdit";
            this.lblEdit.Size = new Size(30, 14);
            this.lblEdit.TabIndex = 0;
            this.lblEdit.Text = "Edit";
            this.lblEdit.Click += new EventHandler(this.lblEdit_Click);
            this.lblDelete.AutoSize = true;
            this.lblDelete.Font = new Font("MS UI Gothic", 10.2f, FontStyle.Regular, GraphicsUnit.Point, 128);
            this.lblDelete.ForeColor = Color.Blue;
            this.lblDelete.Location = new Point(262, 48);
            this.lblDelete.Margin = new Padding(2, 0, 2, 0);
            this.lblDelete.Name = "lblDelete";
            this.lblDelete.Size = new Size(45, 14);
            this.lblDelete.TabIndex = 0;
            this.lblDelete.Text = "Delete";
            this.lblDelete.Click += new EventHandler(this.lblDelete_Click);
            this.lblComplete.AutoSize = true;
            this.lblComplete.Font = new Font("MS UI Gothic", 10.2f, FontStyle.Regular, GraphicsUnit.Point, 128);
            this.lblComplete.ForeColor = Color.Blue;
            this.lblComplete.Location = new Point(262, 24);
            this.lblComplete.Margin = new Padding(2, 0, 2, 0);
            this.lblComplete.Name = "lblComplete";
            this.lblComplete.Size = new Size(62, 14);
            this.lblComplete.TabIndex = 0;
            this.lblComplete.Text = "Complete";
            this.lblComplete.Click += new EventHandler(this.lblComplete_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(338, 336);
            base.Controls.Add(this.lblComplete);
            base.Controls.Add(this.lblDelete);
            base.Controls.Add(this.lblEdit);
            base.Controls.Add(this.listView);
            this.ForeColor = Color.Blue;
            base.Margin = new Padding(2, 2, 2, 2);
            base.Name = "frmUserBookShelfEdit";
            base.Padding = new Padding(15, 48, 15, 16);
            this.Text = "frmUserBookShelfEdit";
            this.Deactivate += new EventHandler(this.frmUserBookShelfEdit_Deactivate);
            ((ISupportInitialize)this.styleManager).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
