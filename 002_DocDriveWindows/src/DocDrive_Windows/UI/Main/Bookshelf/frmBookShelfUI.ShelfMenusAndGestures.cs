/*
 * Implements the bookshelf form's right-click shelf menus, the touch pan gesture, document
 * swapping within a shelf and tap logging. Both menus are rebuilt from tabControl's TabPages each
 * time they are shown. Each entry stores its tab index in Tag, and BookshelfTab_click uses that
 * index to select the tab. Editing shelves writes order and title back onto the shared
 * DownloadAll.Instance.bookShelf objects, syncs them through BookshelfService inside a
 * ProgressForm, saves them with SessionManager and then refreshes the view. Right-clicks and panel
 * taps publish analytics events and log records through Program.EventAggregator.
 */
using Alteridem.WinTouch;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.CustomControl.Cover;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.PubSubService.Event;
using DocDrive_Windows.Service;
using static DocDrive_Windows.Service.MasterServices;
using DocDrive_Windows.UI.Main.LoadingForm;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Utils.Download;
using DocDrive_Windows.WebAPI;
using DocDrive_Windows_Lib.Utils;
using MetroFramework;
using MetroFramework.Controls;
using Parser;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DocDrive_Windows.UI.Main.Bookshelf
{
    public partial class frmBookShelfUI : CustomMetroForm
    {
        /// <summary>
        /// Handling reorder items
        /// </summary>
        /// <param name="sourceControl"></param>
        /// <param name="controlIsChanged"></param>
        private void ChangeIndexOfControlInList(Control sourceControl, Control controlIsChanged)
        {
            // The selected tab's Name holds the shelf id as text, so it is matched against
            // shelf.id.ToString().
            string shelfId = tabControl.SelectedTab?.Name;
            // Both controls must implement IDownload, since the document ids are read through that
            // interface.
            string docSourceID = ((IDownload)sourceControl).getDocumentResponseID;
            string docChangedID = ((IDownload)controlIsChanged).getDocumentResponseID;
            ShelfInfo shelf = DownloadAll.Instance.bookShelf.shelves.FirstOrDefault(a => a.id.ToString() == shelfId);
            // docs refers to the shelf's own list, so the swap below changes the shared bookshelf
            // model in place.
            var docs = shelf.docs;
            // Dropping a document onto itself leaves the order unchanged.
            if (docSourceID != docChangedID)
            {
                // For shelves whose shelf_type is not 4, each entry's ToString() is compared with
                // the id directly. For type 4 shelves, each entry is parsed into a DocumentInfo
                // with JParser and its key is compared instead.
                int indexsource = docs.FindIndex(it => shelf.shelf_type != ShelfInfo.USER_SHELF_TYPE ? it.ToString() == docSourceID: JParser.toObject<DocumentInfo>(it.ToString(), true).key == docSourceID );
                int indexchange = docs.FindIndex(it => shelf.shelf_type != ShelfInfo.USER_SHELF_TYPE ? it.ToString() == docChangedID : JParser.toObject<DocumentInfo>(it.ToString(), true).key == docChangedID);              
                // The two entries trade places rather than one being moved. For example, with
                // [A,B,C,D], dropping A onto C gives [C,B,A,D], and B and D keep their positions.
                object temp = docs[indexsource];
                docs[indexsource] = docs[indexchange];
                docs[indexchange] = temp;
            }
        }

        /// <summary>
        /// This method handling the position of scrollbar 
        /// depend on mouse position.
        /// </summary>
        /// <param name="mainPanel"></param>
        /// <param name="mouse"></param>
        private void ChangeLocationOfScrollBar(MyPanel mainPanel, Point mouse)
        {
            // Starts from the current scroll value and moves by half a thumbnail height when the
            // pointer is near an edge. The bottom zone is the last 50 pixels of the panel's
            // Height, and the top zone ends 50 pixels below mainPanel.Location.Y.
            int offset = mainPanel.VerticalScroll.Value;
            if (mouse.Y > mainPanel.Height - 50)
            {
                offset += (HEIGHT_THUMBNAIL / 2);
            }
            else if (mouse.Y < (mainPanel.Location.Y + 50))
            {
                offset -= (HEIGHT_THUMBNAIL / 2);
            }

            // Clamped at zero because VerticalScroll.Value cannot be set below its minimum.
            if (offset < 0)
            {
                offset = 0;
            }

            mainPanel.VerticalScroll.Value = offset;
        }

        /// <summary>
        /// Only a right-click logs three analytics events and then rebuilds the shelf-switching
        /// menu for the tab strip.
        /// </summary>
        private void tabControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Each GoogleAnalyticsEvent is followed by a SendLogData record with the same
                // category and action, so both channels receive every event.
                Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
                {
                    HitType = HitType.@event,
                    Action = GAEventAction.CHANGE_BOOKSHELF,
                    Category = GAEventCategory.CONTENT_FILTER,
                    Label = GAEventLabel.NULL
                });
                // This record sets filter_name to "-", while the other records here leave it
                // empty.
                Program.EventAggregator.PublishEvent<SendLogData>(new SendLogData()
                {
                    loginid = SessionManager.CurrentSession.LoginID,
                    managementid = DeviceInfoUtils.GetManagementID(),
                    org_code = SessionManager.CurrentSession.Org_Code,
                    contents_code = "",
                    created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                    log_type = GAEventCategory.EVENT,
                    event_type = GAEventCategory.CONTENT_FILTER,
                    Event = GAEventAction.CHANGE_BOOKSHELF,
                    os_version = DocConfigValue.getOSVersion(),
                    app_version = DocConfigValue.getAppVersion(),
                    tenant_name = "",
                    mode = "",
                    stack_trace = "",
                    filter_name = "-",
                    document_name = "",
                    page_label = "",
                    keyword = "",
                    label_title = "",
                    pageIndex = ""
                });

                Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
                {
                    HitType = HitType.@event,
                    Action = GAEventAction.SELECTED_BUTTON_IN_BOOKSHELF,
                    Category = GAEventCategory.SELECT_BUTTON_IN_BOOKSHELF,
                    Label = GAEventLabel.NULL
                });
                Program.EventAggregator.PublishEvent<SendLogData>(new SendLogData()
                {
                    loginid = SessionManager.CurrentSession.LoginID,
                    managementid = DeviceInfoUtils.GetManagementID(),
                    org_code = SessionManager.CurrentSession.Org_Code,
                    contents_code = "",
                    created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                    log_type = GAEventCategory.EVENT,
                    event_type = GAEventCategory.SELECT_BUTTON_IN_BOOKSHELF,
                    Event = GAEventAction.SELECTED_BUTTON_IN_BOOKSHELF,
                    os_version = DocConfigValue.getOSVersion(),
                    app_version = DocConfigValue.getAppVersion(),
                    tenant_name = "",
                    mode = "",
                    stack_trace = "",
                    filter_name = "",
                    document_name = "",
                    page_label = "",
                    keyword = "",
                    label_title = "",
                    pageIndex = ""
                });

                // Unlike the other two events, this one uses the current time from
                // GAEventLabel.GetCurrentTime() as its label.
                Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
                {
                    HitType = HitType.@event,
                    Action = GAEventAction.TAP_BUTTON_SHELF_FILTER,
                    Category = GAEventCategory.SELECT_BUTTON_IN_BOOKSHELF,
                    Label = GAEventLabel.GetCurrentTime(),
                });
                Program.EventAggregator.PublishEvent<SendLogData>(new SendLogData()
                {
                    loginid = SessionManager.CurrentSession.LoginID,
                    managementid = DeviceInfoUtils.GetManagementID(),
                    org_code = SessionManager.CurrentSession.Org_Code,
                    contents_code = "",
                    created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                    log_type = GAEventCategory.EVENT,
                    event_type = GAEventCategory.SELECT_BUTTON_IN_BOOKSHELF,
                    Event = GAEventAction.TAP_BUTTON_SHELF_FILTER,
                    os_version = DocConfigValue.getOSVersion(),
                    app_version = DocConfigValue.getAppVersion(),
                    tenant_name = "",
                    mode = "",
                    stack_trace = "",
                    filter_name = "",
                    document_name = "",
                    page_label = "",
                    keyword = "",
                    label_title = "",
                    pageIndex = ""
                });
                ShowBookshelfTabsMenu(_font, BOOKSHELF_ITEM_MAX_LENGTH);
            }
        }

        /// <summary>
        /// Builds a menu whose first item opens the user-shelf submenu, followed by one item for
        /// each tab whose shelf_type is not 4. The item for the selected tab is checked.
        /// </summary>
        private void ShowBookshelfTabsMenu(Font font, int maxLength)
        {
            // Clearing first stops repeated right-clicks from piling up duplicate items.
            mnuBookshelfTabsRightClick.Items.Clear();

            // A new item is created on each build, so its Click handler is attached exactly once
            // to that instance.
            _toolStripMenuItemMnuBookshelf = new ToolStripMenuItem();
            _toolStripMenuItemMnuBookshelf.Text = TextResourceUtils.GetResourceByResourceName("UserBookshelfAdditionEdit");
            _toolStripMenuItemMnuBookshelf.Click += mnuUserBookshelf_click;
            mnuBookshelfTabsRightClick.Items.Add(_toolStripMenuItemMnuBookshelf);
            for (int i = 0; i < tabControl.TabPages.Count; i++)
            {
                // Every tab page is expected to carry its ShelfInfo in Tag.
                ShelfInfo shelfItem = tabControl.TabPages[i].Tag as ShelfInfo;
                if (shelfItem.shelf_type != ShelfInfo.USER_SHELF_TYPE)
                {
                    ToolStripMenuItem subItem = new ToolStripMenuItem();
                    subItem.Click += BookshelfTab_click;
                    subItem.Text = tabControl.TabPages[i].Text;
                    // The tab index kept in Tag is read back by BookshelfTab_click, so it is only
                    // valid while TabPages stays unchanged.
                    subItem.Name = i.ToString();
                    subItem.Tag = i;
                    mnuBookshelfTabsRightClick.Items.Add(subItem);
                    if (tabControl.SelectedTab == tabControl.TabPages[i])
                    {
                        subItem.Checked = true;
                    }
                }
            }
            // The rebuilt strip becomes the tab control's context menu.
            tabControl.ContextMenuStrip = mnuBookshelfTabsRightClick;
        }

        /// <summary>
        /// Builds the user-shelf submenu and shows it at the top-left corner of the shelf-switching
        /// menu.
        /// </summary>
        private void mnuUserBookshelf_click(object sender, EventArgs e)
        {
            ShowUserBookshelfMenu(_font, BOOKSHELF_ITEM_MAX_LENGTH);
            mnuUserBookshelf.Show(mnuBookshelfTabsRightClick, new Point(0, 0));
        }

        /// <summary>
        /// Mirrors ShowBookshelfTabsMenu, but starts with Edit and Add items and then lists only
        /// tabs whose shelf_type is 4.
        /// </summary>
        private void ShowUserBookshelfMenu(Font font, int maxLength)
        {
            mnuUserBookshelf.Items.Clear();
            _toolStripMenuItemMnuUserBookshelfEdit = new ToolStripMenuItem();
            _toolStripMenuItemMnuUserBookshelfEdit.Text = TextResourceUtils.GetResourceByResourceName("EditUserBookshelf");
            _toolStripMenuItemMnuUserBookshelfEdit.Click += mnuUserBookshelfEdit_click;
            mnuUserBookshelf.Items.Add(_toolStripMenuItemMnuUserBookshelfEdit);


            _toolStripMenuItemMnuUserBookshelfAdd = new ToolStripMenuItem();
            _toolStripMenuItemMnuUserBookshelfAdd.Text = TextResourceUtils.GetResourceByResourceName("AddUserBookshelf");
            _toolStripMenuItemMnuUserBookshelfAdd.Click += mnuUserBookshelfAdd_click;
            mnuUserBookshelf.Items.Add(_toolStripMenuItemMnuUserBookshelfAdd);

            // Tracks whether any type 4 tab exists, because Edit is only useful when there is one.
            bool hasUser = false;
            for (int i = 0; i < tabControl.TabPages.Count; i++)
            {
                ShelfInfo shelfItem = tabControl.TabPages[i].Tag as ShelfInfo;
                if (shelfItem.shelf_type == ShelfInfo.USER_SHELF_TYPE)
                {
                    ToolStripMenuItem subItem = new ToolStripMenuItem();
                    subItem.Click += BookshelfTab_click;
                    subItem.Text = tabControl.TabPages[i].Text;
                    subItem.Name = i.ToString();
                    subItem.Tag = i;
                    mnuUserBookshelf.Items.Add(subItem);
                    if (tabControl.SelectedTab == tabControl.TabPages[i])
                    {
                        subItem.Checked = true;
                    }
                    hasUser = true;
                }
            }

            // With no type 4 tab, Edit is disabled and Add stays available.
            if (!hasUser)
                _toolStripMenuItemMnuUserBookshelfEdit.Enabled = false;
            // This menu remains the tab control's context menu until the next right-click calls
            // ShowBookshelfTabsMenu and replaces it.
            tabControl.ContextMenuStrip = mnuUserBookshelf;
        }

        /// <summary>
        /// Opens the edit dialog on the current type 4 shelves, applies the returned order and
        /// titles, syncs them, and refreshes the shelf view.
        /// </summary>
        private void mnuUserBookshelfEdit_click(object sender, EventArgs e)
        {
            FormUserBookShelfEdit = new frmUserBookShelfEdit(this);

           // Collects shelves in tab order. For each tab, it stops at the first shelf whose id
           // matches and keeps that shelf only if its shelf_type is 4.
           List<ShelfInfo> syncShelves = new List<ShelfInfo>();
            for (int i = 0; i < tabControl.TabPages.Count; i++)
            {
                string tabName = tabControl.TabPages[i].Name;
                foreach (ShelfInfo shelf in DownloadAll.Instance.bookShelf.shelves)
                {
                    if (shelf.id.ToString().Equals(tabName))
                    {
                        if (shelf.shelf_type != ShelfInfo.USER_SHELF_TYPE)
                            break;
                        syncShelves.Add(shelf);
                        break;
                    }
                }
            }
            FormUserBookShelfEdit.SetUserShelfItem(syncShelves);
            // ShowDialog blocks, so the dialog's results can be read on the next line.
            FormUserBookShelfEdit.ShowDialog();
            // Each returned ListViewItem's Text is used as the shelf title and SubItems[1] as its
            // id. If the result is null, userShelves stays empty.
            List<ListViewItem> userShelfs = FormUserBookShelfEdit.GetUserShelfs();

            List<string> ids = new List<string>();
            List<ShelfInfo> userShelves = new List<ShelfInfo>();
            if (userShelfs != null)
            {
                for (int i = 0; i < userShelfs.Count; i++)
                {
                    // Ids are kept in dialog order, so a shelf's position in this list becomes its
                    // shelf_order.
                    ids.Add(userShelfs[i].SubItems[1].Text);
                }
                foreach (ShelfInfo shelf in syncShelves)
                {
                    // Shelves missing from the dialog result are left out of userShelves. For
                    // example, if the dialog returns ids [7,3] for shelves 3, 5 and 7, then 7 gets
                    // order 0, 3 gets order 1, and 5 is dropped.
                    int index = ids.IndexOf(shelf.id.ToString());
                    if (index != -1)
                    {
                        // These assignments change the shared ShelfInfo objects themselves, not
                        // copies.
                        shelf.shelf_order = index;
                        shelf.title = userShelfs[index].Text;
                        userShelves.Add(shelf);
                    }
                }
                // Sort
                userShelves = userShelves.OrderBy(n => n.shelf_order).ThenBy(n => n.id).ToList();
            }

            //Merge list bookshelf
            List<ShelfInfo> nonUserShelves = DownloadAll.Instance.bookShelf.shelves.Where(n => n.shelf_type == 1).ToList();
            // The merged list puts the ordered user shelves first, followed only by shelves whose
            // shelf_type is 1.
            List<ShelfInfo> newShelves = new List<ShelfInfo>();
            newShelves.AddRange(userShelves);
            newShelves.AddRange(nonUserShelves);

            // online becomes false only when the sync returns no response at all. A non-OK
            // response still counts as online.
            bool online = true;
            IRestResponse updateResponse = null;
            // The sync runs under a modal progress dialog, and the captured variables are read
            // after ShowDialog returns.
            new ProgressForm((dialog) => {                
                updateResponse = callSyncUserShelf(dialog, userShelves, newShelves);
                if (updateResponse == null) online = false;
            }, TextResourceUtils.GetResourceByResourceName("Updating")).ShowDialog();

            RefreshBookShelf(online);

        }

        /// <summary>
        /// Calling api to sync user shelves
        /// </summary>
        /// <param name="dialog"></param>
        /// <param name="syncShelves"></param>
        /// <param name="newShelves"></param>
        /// <returns></returns>
        private IRestResponse callSyncUserShelf(CustomMetroForm dialog, List<ShelfInfo> syncShelves, List<ShelfInfo> newShelves)
        {
            // Result blocks the calling thread until the sync task finishes.
            IRestResponse updateResponse = BookshelfService.SyncUserShelf(dialog, syncShelves, false).Result;
            // On OK, the bookshelf is saved as it is. On any other outcome, shelves are first
            // replaced by the merged newShelves, so the saved copy still reflects the edit.
            if (updateResponse != null && updateResponse.StatusCode == System.Net.HttpStatusCode.OK)
            {
                SessionManager.UpdateBookShelf(DownloadAll.Instance.bookShelf);
            }
            else
            {
                DownloadAll.Instance.bookShelf.shelves = newShelves;
                SessionManager.UpdateBookShelf(DownloadAll.Instance.bookShelf);
            }

            return updateResponse;
        }

        /// <summary>
        /// The add dialog is modeless, so this handler returns without waiting for it.
        /// </summary>
        private void mnuUserBookshelfAdd_click(object sender, EventArgs e)
        {
            FormUserBookShelfAdd = new frmAddDocToUserShelf(this);
            FormUserBookShelfAdd.Show();
        }

        private void BookshelfTab_click(object sender, EventArgs e)
        {
            // The index comes from the Tag set by the menu builders. tabControl.Tag is false while
            // the selection changes and true afterwards, so code reading it during the change sees
            // false.
            int index = (int)((ToolStripMenuItem)sender).Tag;
            tabControl.Tag = false;
            tabControl.SelectedTab = tabControl.TabPages[index];
            tabControl.Tag = true;
        }

        private delegate void dlgformBringToFront();

        /// <summary>
        /// Invoke runs the call on the UI thread and waits for it, so callers on other threads
        /// return only after the form has come to the front.
        /// </summary>
        public void form_BringToFront()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new dlgformBringToFront(form_BringToFront));
            }
            else
            {
                this.BringToFront();
            }
        }

        /// <summary>
        /// A pan Begin records its start. Later events scroll the panel and load pages near its
        /// ends. An End with no scroll counts as a horizontal swipe between tabs.
        /// </summary>
        private void _gesture_Pan(object sender, PanEventArgs e)
        {
            if (e.Begin)
            {
                oldLocationPanOffset = e.PanOffset;
                oldLocationPan = e.Location;
            }

            if (!e.Begin && mainPanel.AutoScroll)
            {
                if (oldLocationPanOffset.Y != e.PanOffset.Y)
                {
                    int offset = mainPanel.VerticalScroll.Value;
                    // The new offset is passed through GestureUtils.CheckPointScroll with the
                    // scroll maximum before it is used.
                    offset -= (oldLocationPanOffset.Y + e.PanOffset.Y);
                    offset = GestureUtils.CheckPointScroll(offset, mainPanel.VerticalScroll.Maximum);
                    // Only a positive offset is applied. Zero leaves the scroll position and
                    // isScroll unchanged.
                    if (offset > 0)
                    {
                        mainPanel.VerticalScroll.Value = offset;
                        // Marks the gesture as a scroll so that its End is not treated as a swipe.
                        isScroll = true;

                        VScrollProperties vsp = this.mainPanel.VerticalScroll;
                        // Near the bottom, the page after the current tail is loaded. For example,
                        // with Maximum 3000 and LargeChange 400, this happens once Value passes
                        // 2200.
                        if (vsp.Value > vsp.Maximum - vsp.LargeChange * 2)
                        {
                            int currentIndex = manager.getPageTail(tabControl.SelectedTab, _modeDisplay);
                            int nextIndex = currentIndex + 1;
                            addPage(nextIndex, true);
                        }
                        else if (vsp.Value < vsp.SmallChange)
                        {
                            // Near the top, the page before the current head is loaded, unless the
                            // head is already page 0.
                            int currentIndex = manager.getPageHead(tabControl.SelectedTab, _modeDisplay);
                            if (currentIndex > 0)
                            {
                                int nextIndex = currentIndex - 1;
                                addPage(nextIndex, false);
                            }
                        }
                    }
                }
            }

            //Change Tab
            if (e.End)
            {
                // A swipe is considered only when this gesture did not scroll. A start X greater
                // than the end X means the finger moved left, which selects the next tab.
                if (!isScroll)
                {
                    int horizontal = oldLocationPan.X - e.Location.X;
                    if (horizontal > 0)
                    {
                        ChangeTabBookshelf(true);
                    }
                    else if (horizontal < 0)
                    {
                        ChangeTabBookshelf(false);
                    }
                }
            }

            // Reset only after the swipe check above, which depends on the value from this
            // gesture.
            if (e.End)
            {
                isScroll = false;
            }

            // Stored after every event so the next event compares against the latest offset.
            oldLocationPanOffset = e.PanOffset;
        }
        /// <summary>
        /// toLeft moves to the next tab and wraps to the first; otherwise it moves to the previous
        /// tab and wraps to the last. For example, with 3 tabs, index 2 goes to 0 and index 0 goes
        /// back to 2.
        /// </summary>
        private void ChangeTabBookshelf(bool toLeft)
        {
            if (toLeft)
            {
                int index = tabControl.SelectedIndex + 1;
                if (index > tabControl.TabPages.Count - 1)
                {
                    index = 0;
                }

                // The bounds check also covers an empty tab control, where the computed index is 0
                // or -1 and neither passes.
                if (index >= 0 && index < tabControl.TabCount)
                {
                    tabControl.SelectedTab = tabControl.TabPages[index];
                }
            }
            else
            {
                int index = tabControl.SelectedIndex - 1;

                if (index < 0)
                {
                    index = tabControl.TabPages.Count - 1;
                }

                if (index >= 0 && index < tabControl.TabCount)
                {
                    tabControl.SelectedTab = tabControl.TabPages[index];
                }
            }
        }

        /// <summary>
        /// Logs the tap at Cursor.Position, which is in screen coordinates. The log record carries
        /// that location in its stack_trace field.
        /// </summary>
        private void ContainerPanel_Click(object sender, EventArgs e)
        {
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
            {
                HitType = HitType.@event,
                Action = GAEventAction.TAP_BOOKSHELF,
                Category = GAEventCategory.TAP_AT_BOOKSHELF,
                Label = GAEventLabel.LOCATION + "x." + Cursor.Position.X + " ,y." + Cursor.Position.Y
            });
            Program.EventAggregator.PublishEvent<SendLogData>(new SendLogData()
            {
                loginid = SessionManager.CurrentSession.LoginID,
                managementid = DeviceInfoUtils.GetManagementID(),
                org_code = SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.TAP_AT_BOOKSHELF,
                Event = GAEventAction.TAP_BOOKSHELF,
                os_version = DocConfigValue.getOSVersion(),
                app_version = DocConfigValue.getAppVersion(),
                tenant_name = "",
                mode = "",
                stack_trace = GAEventLabel.LOCATION + "x." + Cursor.Position.X + " ,y." + Cursor.Position.Y,
                filter_name = "",
                document_name = "",
                page_label = "",
                keyword = "",
                label_title = "",
                pageIndex = ""
            });
        }

        /// <summary>
        /// On Ctrl+V, the clipboard text is replaced with the result of
        /// StringUtils.RemoveUselessSpace, so the cleaned text also stays on the clipboard
        /// afterwards.
        /// </summary>
        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == (Keys.V | Keys.Control))
            {
                string text = StringUtils.RemoveUselessSpace(Clipboard.GetText());
                if (text.Length > 0)
                {
                    Clipboard.SetText(text);
                }
            }
        }

        /// <summary>
        /// loader is disposed together with components, and only when disposing is true and
        /// components is not null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                loader.Dispose();
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

}
