/*
 * Handles the bookshelf window's actions: opening the message list, paging covers in while
 * scrolling, rebuilding tabs after a background refresh, syncing user shelves on close, picking a
 * full-text search mode, and drag-to-reorder with save or reset. Long work runs inside a modal
 * ProgressForm whose action receives the dialog as context, and the action blocks on .Result or
 * .Wait so each call finishes before the action returns. DownloadAll.Instance.bookShelf is the
 * shared shelf model; the close handler, refreshBookShelf and RefreshSortList all replace it with
 * the result of BookshelfManager.RefreshBookShelf. Sorting has a fixed order: mnuSort_Click sets
 * isSorting and hooks each item's mouse-down, the drag events swap controls, and a second press of
 * the edit button saves the selected tab's order. Each button handler publishes an analytics event
 * and a SendLogData entry before acting.
 */
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.CustomControl.Cover;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.PubSubService.Event;
using DocDrive_Windows.Service;
using static DocDrive_Windows.Service.MasterServices;
using DocDrive_Windows.UI.Main.LoadingForm;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Utils.Download;
using DocDrive_Windows.Utils.Worker;
using DocDrive_Windows.WebAPI;
using MetroFramework.Controls;
using Parser;
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Notification;
using static DocDrive_Windows.DocConfig.DocConfigValue;
using static DocDrive_Windows.Utils.DeviceInfoUtils;

namespace DocDrive_Windows.UI.Main.Bookshelf
{
    public partial class frmBookShelfUI : CustomMetroForm
    {
        /// <summary>
        /// Records the tap, loads messages while a loading dialog is shown, then opens frmNotify
        /// with whatever was collected.
        /// </summary>
        private void btnNotify_Click(object sender, EventArgs e)
        {
            // Both events are sent on every tap; SendLogData fields that have no meaning for this
            // action are sent as empty strings.
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent
            {
                HitType = HitType.@event,
                Action = GAEventAction.TAP_BUTTON_MESSAGES,
                Category = GAEventCategory.SELECT_BUTTON_IN_BOOKSHELF,
                Label = DateTime.Now.ToString(GAEventLabel.DATETIME_FORMAT),
            });
            
            Program.EventAggregator.PublishEvent(new SendLogData
            {
                loginid = SessionManager.CurrentSession.LoginID,
                managementid = GetManagementID(),
                org_code = SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.SELECT_BUTTON_IN_BOOKSHELF,
                Event = GAEventAction.TAP_BUTTON_MESSAGES,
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

            // Filled only by the success callback inside the dialog; the error callback ignores
            // both strings, so a failed request gives frmNotify an empty list.
            var lstData = new List<Model.WebResponse.Notification>();
            var dialogLoading = new ProgressForm(new Action<CustomMetroForm>((dialog) =>
            {
                // Wait blocks the dialog's action until the request ends, so lstData is complete
                // before the action returns.
                new NotificationManager().LoadMessageRequest(dialog, new Action<ListNotification>((data) =>
                {
                    lstData.AddRange(data.messages);
                }), new Action<string, string>((s, a) =>
                {
                })).Wait();
            }), TextResourceUtils.GetResourceByResourceName("Loading"));
            // Modal with this form as owner; the notify form is built only after this returns.
            dialogLoading.ShowDialog(this);
            dialogLoading.Dispose();

            var formNotify = new frmNotify(lstData)
            {
                Owner = this
            };
            formNotify.ShowDialog();
            formNotify.Dispose();
        }
        /// <summary>
        /// Loads the next page of covers when the scroll reaches the bottom, or the page before the
        /// first loaded one when it reaches the top.
        /// </summary>
        private void mainPanel_Scroll(object sender, ScrollEventArgs e)
        {
            // Repaints the panel on every scroll event so covers redraw at their new positions.
            mainPanel.Invalidate();
            var vScrollBar = (sender as Panel).VerticalScroll;

            // Bottom test: with Maximum 1000 and LargeChange 200, loading starts once NewValue
            // reaches 800.
            if (e.NewValue >= vScrollBar.Maximum - vScrollBar.LargeChange)
            {
                // The page after the last one loaded for the selected tab and display mode; the
                // true flag is passed only on this bottom path and false only on the top path.
                var pageIndex = manager.getPageTail(tabControl.SelectedTab, _modeDisplay) + 1;
                addPage(pageIndex, true);
            }
            else if (vScrollBar.Value == 0)
            {
                var pageIndex = manager.getPageHead(tabControl.SelectedTab, _modeDisplay);
                // Page 0 has nothing before it; for example, a head of 3 loads page 2, and a head
                // of 0 loads nothing.
                if (pageIndex > 0)
                {
                    addPage(pageIndex - 1, false);
                }
            }
        }

        /// <summary>
        /// Rebuilds the tabs when isRefreshUI is set, keeping the selected tab by name, then moves
        /// focus to the main panel from a separate thread.
        /// </summary>
        private void frmBookShelfUI_Activated(object sender, EventArgs e)
        {
            if (isRefreshUI)
            {
                // The name is saved before the tabs are cleared, because clearing removes the
                // selected tab.
                string selectedTab = null;
                if (tabControl.SelectedTab != null)
                {
                    selectedTab = tabControl.SelectedTab.Name;
                }

                // Tabs are removed so that DrawBooshelfAndBookCovers can add them again from the
                // current shelf model.
                tabControl.Controls.Clear();

                DrawBooshelfAndBookCovers();

                // Theme colours are applied again to the newly created controls.
                ControlsUtils.InitColorButtonAndThemse(this, styleManager);

                if (selectedTab != null)
                {
                    // Selection is by name, so this finds the old tab only if the redrawn tabs use
                    // the same names.
                    tabControl.SelectTab(selectedTab);
                }

                // Cleared so that later activations skip the rebuild until refreshBookShelf sets
                // the flag again.
                isRefreshUI = false;
            }

            if (!mainPanel.Focused)
            {
                // tryFocusMainPanel runs on its own thread so that Activated returns without
                // waiting for it.
                Thread thread = new Thread(tryFocusMainPanel);
                thread.Start();
            }
        }

        /// <summary>
        /// For any close except Application.Exit, closes the search window and syncs the user's
        /// shelves under a progress dialog before the form closes.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // On ApplicationExitCall the method returns at once, with no shelf sync.
            if (e.CloseReason == CloseReason.ApplicationExitCall) return;

            if (_formSearch != null && !_formSearch.IsDisposed)
            {
                _formSearch.Close();
            }

            if (DownloadAll.Instance.bookShelf != null)
            {
                // Shelves with shelf_type 4 are the ones sent to SyncUserShelf; ?. yields null
                // when shelves is null, which the check below turns into an empty list.
                var userShelves = DownloadAll.Instance.bookShelf.shelves?.Where(n => n.shelf_type == ShelfInfo.USER_SHELF_TYPE);
                var userShelvesList = new List<ShelfInfo>();
                if (userShelves != null)
                {
                    userShelvesList = userShelves.ToList();
                }

                // Shelves with shelf_type 1 are kept so they can be put back into the local model
                // if the sync fails.
                var defaultShelves = DownloadAll.Instance.bookShelf.shelves?.Where(n => n.shelf_type == 1).ToList();
                var defaultShelvesList = new List<ShelfInfo>();
                if (defaultShelves != null)
                {
                    defaultShelvesList = defaultShelves.ToList();
                }
                // Fallback list: type 4 shelves first, then type 1, with every other type dropped;
                // for example, shelves of types 1, 4, 2, 4 become 4, 4, 1.
                var newShelves = new List<ShelfInfo>();
                newShelves.AddRange(userShelvesList);
                if (defaultShelvesList != null)
                {
                    newShelves.AddRange(defaultShelvesList);
                }

                IRestResponse updateResponse = null;
                var dialogLoading = new ProgressForm(new Action<CustomMetroForm>((dialog) =>
                {
                    // .Result blocks the dialog's action until the sync finishes.
                    updateResponse = BookshelfService.SyncUserShelf(dialog, userShelvesList, false).Result;
                    bool isSuccess = true;
                    // On HTTP 200 the model is stored in the session as it stands; any other
                    // status, or no response, first replaces the shelves with the fallback list
                    // and marks the sync as failed.
                    if (updateResponse != null && updateResponse.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        SessionManager.UpdateBookShelf(DownloadAll.Instance.bookShelf);
                    }
                    else
                    {
                        DownloadAll.Instance.bookShelf.shelves = newShelves;
                        SessionManager.UpdateBookShelf(DownloadAll.Instance.bookShelf);
                        isSuccess = false;
                    }
                    // The outcome is passed to RefreshBookShelf, and its result replaces the
                    // shared shelf model.
                    DownloadAll.Instance.bookShelf = BookshelfManager.RefreshBookShelf(dialog, isSuccess).Result;
                }), TextResourceUtils.GetResourceByResourceName("Updating"));
                // Shown without an owner, and it blocks the close until the work above ends.
                dialogLoading.ShowDialog();
                dialogLoading.Dispose();
            }

            // The close is never cancelled here, whatever the sync result.
            e.Cancel = false;
        }

        /// <summary>
        /// Refreshes the shared model on a new thread and sets isRefreshUI so that the next
        /// Activated event rebuilds the tabs; the caller does not wait.
        /// </summary>
        public void refreshBookShelf(CustomMetroForm context)
        {
            new Thread(() =>
            {
                // .Result blocks only this worker thread, and the flag is set after the model is
                // replaced, so a rebuild reads the new data.
                DownloadAll.Instance.bookShelf = BookshelfManager.RefreshBookShelf(context, true).Result;

                isRefreshUI = true;
            }).Start();
        }

        /// <summary>
        /// Removes a group control from the selected tab's container that matches its display mode,
        /// but only while the downloaded-only toggle is on; otherwise nothing is removed.
        /// </summary>
        public void removeUI(Control c)
        {
            InvokeSetValue(() =>
            {
                if (toggleDisplayDownloaded.Checked)
                {
                    // The type checks are exact, so a subclass of these group types matches no
                    // branch and stays in place; ?. skips removal when the manager has no
                    // container for that mode.
                    if (c.GetType() == typeof(GroupCovers))
                        manager.getContainer(tabControl.SelectedTab, ModeDisplay.Covers)?.Controls.Remove(c);
                    else if (c.GetType() == typeof(GroupList))
                        manager.getContainer(tabControl.SelectedTab, ModeDisplay.Lists)?.Controls.Remove(c);
                    else if (c.GetType() == typeof(GroupTiles))
                        manager.getContainer(tabControl.SelectedTab, ModeDisplay.Tiles)?.Controls.Remove(c);
                }
            });
        }

        /// <summary>
        /// Hides the control first, then has the manager detach it; this method never disposes it.
        /// </summary>
        public void removeItem(Control c)
        {
            InvokeSetValue(() =>
            {
                c.Visible = false;
                manager.removeUIWithoutDispose(c);
            });
        }

        /// <summary>
        /// Logs the trimmed search text as the keyword, then runs dictionary search only for the
        /// search_dictionary item; every other item, search_normal included, runs normal search.
        /// </summary>
        private void search_select_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent
            {
                HitType = HitType.@event,
                Action = GAEventAction.SEARCH,
                Category = GAEventCategory.KEYWORD,
                Label = txtSearch.Text.Trim()
            });
            
            Program.EventAggregator.PublishEvent(new SendLogData
            {
                loginid = SessionManager.CurrentSession.LoginID,
                managementid = GetManagementID(),
                org_code = SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.KEYWORD,
                Event = GAEventAction.SEARCH,
                os_version = DocConfigValue.getOSVersion(),
                app_version = DocConfigValue.getAppVersion(),
                tenant_name = "",
                mode = "",
                stack_trace = "",
                filter_name = "",
                document_name = "",
                page_label = "",
                keyword = txtSearch.Text.Trim(),
                label_title = "",
                pageIndex = ""
            });
            
            if (e.ClickedItem == search_dictionary)
                SearchFullText(SearchBackgroundWorker.SearchType.DICTION);
            else
                SearchFullText(SearchBackgroundWorker.SearchType.NORMAL);
        }

        /// <summary>
        /// Dictionary search is always offered; normal search is enabled only when the text is not
        /// blank and at least one document on some shelf has SQLite() returning null.
        /// </summary>
        private void search_select_Opening(object sender, CancelEventArgs e)
        {
            search_dictionary.Enabled = true;
            search_normal.Enabled = false;

            // Blank or whitespace-only text leaves normal search disabled and skips the scan.
            if (txtSearch.Text.Trim() == "") return;

            for (int i = 0; i < DownloadAll.Instance.bookShelf.shelves.Count; i++)
            {
                // Documents of each shelf, looked up by the shelf id converted to a string.
                var lstDocs = GetLstDocOfShelf(Convert.ToString(DownloadAll.Instance.bookShelf.shelves[i].id), FilterDoc.Document, SessionManager.IsGuest, true);
                for (int j = 0; j < lstDocs.Count; j++)
                {

                    if (lstDocs[j].SQLite() == null)
                        search_normal.Enabled = true;
                }

                // Once both items are enabled nothing more can change, so the scan stops after the
                // current shelf; the inner loop still checks every document of that shelf.
                if (search_dictionary.Enabled && search_normal.Enabled)
                    break;
            }
        }

        /// <summary>
        /// Outside sort mode, opens the sort menu under the button; while sorting, logs Done,
        /// leaves sort mode and saves the selected tab's order.
        /// </summary>
        private void btnEditSort_Click(object sender, EventArgs e)
        {
            if (!isSorting)
            {
                MenuSortContent.Show(btnEditSort, 0, btnEditSort.Height);
            }
            else
            {
                //Send GA button is done
                Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent
                {
                    HitType = HitType.@event,
                    Action = GAEventAction.TAP_BUTTON_DONE,
                    Category = GAEventCategory.SELECT_BUTTON_IN_BOOKSHELF,
                    Label = DateTime.Now.ToString(GAEventLabel.DATETIME_FORMAT)
                });
                
                Program.EventAggregator.PublishEvent(new SendLogData
                {
                    loginid = SessionManager.CurrentSession.LoginID,
                    managementid = GetManagementID(),
                    org_code = SessionManager.CurrentSession.Org_Code,
                    contents_code = "",
                    created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                    log_type = GAEventCategory.EVENT,
                    event_type = GAEventCategory.SELECT_BUTTON_IN_BOOKSHELF,
                    Event = GAEventAction.TAP_BUTTON_DONE,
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

                isSorting = false;
                SaveCurrentSortListContent();
            }

            // isSorting is false on both paths by this point, so a non-null container always ends
            // with AllowDrop true.
            if (mainContainer != null) mainContainer.AllowDrop = !isSorting;
        }

        /// <summary>
        /// Reloads the shared shelf model with a wait cursor; it is called inside a progress dialog
        /// after a successful save or reset.
        /// </summary>
        private void RefreshSortList()
        {
            Cursor.Current = Cursors.WaitCursor;

            // Refresh bookshelf
            DownloadAll.Instance.bookShelf = BookshelfManager.RefreshBookShelf(this, true).Result;

            // When start logout in searching -> Cancel sorting
            if (AccountManager.STATUS != ACCOUNT_STATUS.AUTHED)
            {
                return;
            }

            // Restored only while the account is still authenticated; on the return above, the
            // wait cursor is left as it is.
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Sends the selected tab's document keys in list order to the server when online, or
        /// writes the shelf's docs to the sort cache when offline, then redraws unless the account
        /// has left the authenticated state.
        /// </summary>
        private void SaveCurrentSortListContent()
        {
            // The tab Name is the shelf id: it is compared with id.ToString() and parsed with
            // int.Parse for the cache entry.
            string shelfId = tabControl.SelectedTab?.Name;
            IRestResponse response = null;
            var dialogLoading = new ProgressForm(new Action<CustomMetroForm>((dialog) =>
            {
                // An empty shelf list skips both save paths; the dialog still runs and the UI is
                // still redrawn.
                if (DownloadAll.Instance.bookShelf.shelves.Count() != 0)
                {
                    ShelfInfo t_shelf = DownloadAll.Instance.bookShelf.shelves.FirstOrDefault(a => a.id.ToString() == shelfId);
                    List<object> lstOrderDoc = t_shelf.docs;
                    // A DocumentResponse gives its key; on a shelf_type 4 shelf, other entries are
                    // parsed from their string form as DocumentInfo; on other shelves, a string
                    // entry is the key itself; anything else maps to null and keeps its place in
                    // the list.
                    List<string> lstDocId = lstOrderDoc.Select(s =>
                    {
                        var doc = s as DocumentResponse;
                        if (doc != null)
                        {
                            return doc.key;
                        }

                        if (t_shelf.shelf_type == ShelfInfo.USER_SHELF_TYPE)
                        {
                            DocumentInfo docInfo = s.ToString().toObject<DocumentInfo>();
                            if (docInfo != null)
                            {
                                return docInfo.key;
                            }
                        }
                        else
                        {
                            string content = s as string;
                            if (content != null)
                            {
                                return content;
                            }
                        }
                        return null;
                    }).ToList();

                    // Online: the key list goes to DocumentOrderForShelf, and the shelf is
                    // reloaded only on HTTP 200; a failed request is not written to the cache.
                    if (Connection.CheckNet())
                    {
                        response = BookshelfService.DocumentOrderForShelf(dialog, shelfId, lstDocId, null, null).Result;

                        // Successful selection -> Get Server info
                        if (response != null && response.StatusCode == System.Net.HttpStatusCode.OK)
                        {
                            RefreshSortList();
                        }
                    }
                    else
                    {
                        // Save order in Cache
                        string content = new ShelfInfo
                        {
                            id = int.Parse(shelfId),
                            docs = lstOrderDoc
                        }.SerializeObject();

                        // Save this cache
                        if (!string.IsNullOrEmpty(content))
                        {
                            // The cache holds the raw docs list under the shelf id, not the key
                            // list built above.
                            CacheOffline.SaveCacheData(CacheType.Sort, content);
                        }
                    }
                }
            }), TextResourceUtils.GetResourceByResourceName("Loading"));
            // Blocks until the save finishes, so the account check below sees the state after it.
            dialogLoading.ShowDialog();
            dialogLoading.Dispose();

            // When start logout in searching -> Cancel sorting
            if (AccountManager.STATUS != ACCOUNT_STATUS.AUTHED)
            {
                return;
            }

            // Reload UI Screen
            RedrawUI();
        }

        /// <summary>
        /// Enters sort mode: logs the Edit tap, allows drops on the container and routes each
        /// item's mouse-down to MainContainer_MouseDown so that a press starts a drag.
        /// </summary>
        private void mnuSort_Click(object sender, EventArgs e)
        {
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent
            {
                HitType = HitType.@event,
                Action = GAEventAction.TAP_BUTTON_EDIT,
                Category = GAEventCategory.SELECT_BUTTON_IN_BOOKSHELF,
                Label = DateTime.Now.ToString(GAEventLabel.DATETIME_FORMAT)
            });
            
            Program.EventAggregator.PublishEvent(new SendLogData
            {
                loginid = SessionManager.CurrentSession.LoginID,
                managementid = GetManagementID(),
                org_code = SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.SELECT_BUTTON_IN_BOOKSHELF,
                Event = GAEventAction.TAP_BUTTON_EDIT,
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
            
            isSorting = true;
            // isSorting was just set, so this test depends only on the container being non-null.
            if (isSorting && mainContainer != null)
            {
                mainContainer.AllowDrop = true;

                // The foreach casts every child of mainContainer to IDownload, so each child must
                // implement it.
                foreach (IDownload item in mainContainer.Controls)
                {
                    item.setMouseDown(MainContainer_MouseDown);
                }
            }
        }

        /// <summary>
        /// Enables or disables every button that ControlsUtils.GetAllButtons returns for this form,
        /// skipping buttons whose Name is empty.
        /// </summary>
        public void SetEnableForAllControl(bool isEnable)
        {
            foreach (Button button in ControlsUtils.GetAllButtons(this))
            {
                if (button.Name != "")
                {
                    button.Enabled = isEnable;
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then resets the selected shelf's order on the server; the shelf
        /// is reloaded only on HTTP 200, every other outcome shows a retry-later message, and the
        /// UI is redrawn in both cases.
        /// </summary>
        private void mnuResetSort_Click(object sender, EventArgs e)
        {
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent
            {
                HitType = HitType.@event,
                Action = GAEventAction.TAP_BUTTON_RESET,
                Category = GAEventCategory.SELECT_BUTTON_IN_BOOKSHELF,
                Label = DateTime.Now.ToString(GAEventLabel.DATETIME_FORMAT)
            });
            
            Program.EventAggregator.PublishEvent(new SendLogData
            {
                loginid = SessionManager.CurrentSession.LoginID,
                managementid = GetManagementID(),
                org_code = SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.SELECT_BUTTON_IN_BOOKSHELF,
                Event = GAEventAction.TAP_BUTTON_RESET,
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
            
            frmConfirmYesNo resetForm = new frmConfirmYesNo("リセット", "本棚の並べ替えを初期状態にします。");
            resetForm.ShowDialog();

            IRestResponse response = null;
            if (resetForm.DialogResult == DialogResult.OK)
            {
                resetForm.Refresh();

                string shelfId = tabControl.SelectedTab?.Name;

                // Starts true and is cleared only on success, so a failed call or a missing
                // response counts as offline.
                bool isOffline = true;
                var dialogLoading = new ProgressForm(new Action<CustomMetroForm>((dialog) =>
                {
                    response = BookshelfService.ResetOrderForShelf(dialog, shelfId, null, null).Result;

                    // Successful -> Get Server info
                    if (response != null && response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        isOffline = false;
                        RefreshSortList();
                    }
                }), TextResourceUtils.GetResourceByResourceName("Loading"));
                dialogLoading.ShowDialog();
                dialogLoading.Dispose();

                // Can not synchronize
                if (isOffline)
                {
                    frmConfirmYesNo sortOffline = new frmConfirmYesNo("", "同期できませんでした。\r\nオンライン時に再度お試しください。", true);
                    sortOffline.ShowDialog();
                    sortOffline.Dispose();
                }

                // Runs after both outcomes, whether or not the reset reached the server.
                RedrawUI();
            }
            resetForm.Dispose();
        }

        #region Event Method Drag & Drop

        /// <summary>
        /// Starts dragging the pressed item: confines the cursor to the main panel on screen, tints
        /// the item and passes it in a MyWrapper, which DragEnter checks for.
        /// </summary>
        private void MainContainer_MouseDown(object sender, MouseEventArgs e)
        {
            IControl iBookCover = sender as IControl;

            // mainPanel's location is in tableLayoutPanel1 coordinates, so converting through
            // tableLayoutPanel1 gives the panel's area in screen coordinates; the clip stays until
            // the drag ends.
            Cursor.Clip = tableLayoutPanel1.RectangleToScreen(new Rectangle(mainPanel.Location, mainPanel.ClientSize));

            // An alpha of 50 out of 255 gives a light, see-through tint; it is set back to
            // transparent when the drag ends.
            iBookCover.Root.BackColor = Color.FromArgb(50, 0, 208, 255);
            iBookCover.Root.Refresh();

            // DoDragDrop blocks until the drag ends.
            iBookCover.Root.DoDragDrop(new MyWrapper(iBookCover.Root), DragDropEffects.Move);

            iBookCover.Root.BackColor = Color.Transparent;
            Cursor.Clip = new Rectangle();
        }

        /// <summary>
        /// Ends the drag by clearing the tint and releasing the cursor; the controls were already
        /// swapped during DragOver.
        /// </summary>
        private void MainContainer_DragDrop(object sender, DragEventArgs e)
        {
            ((MyWrapper)e.Data.GetData(typeof(MyWrapper))).Control.BackColor = Color.Transparent;

            // An empty rectangle removes the cursor clip.
            Cursor.Clip = new Rectangle();
        }

        /// <summary>
        /// Only MyWrapper data is accepted, as a move; any other data shows the no-drop cursor.
        /// </summary>
        private void MainContainer_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(MyWrapper)))
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// On each drag-over, finds the child under the cursor, swaps it with the dragged control,
        /// passes the pair on, then adjusts scrolling for the cursor point.
        /// </summary>
        private void MainContainer_DragOver(object sender, DragEventArgs e)
        {
            MyWrapper w = (MyWrapper)e.Data.GetData(typeof(MyWrapper));

            if (w == null)
            {
                return;
            }

            Control controlMoving = w.Control;
            // e.X and e.Y are screen coordinates, so they are converted into the container's
            // client space.
            Point pointInContainer = mainContainer.PointToClient(new Point(e.X, e.Y));

            int indexTarget = -1;
            int indexMoving = mainContainer.Controls.IndexOf(controlMoving);

            Control controlAtClickedPoint = mainContainer.GetChildAtPoint(pointInContainer);
            indexTarget = mainContainer.Controls.IndexOf(controlAtClickedPoint);

            // In a gap between items the probe steps left 10 pixels at a time, and after passing
            // the left edge it resets X to the cursor's client X and moves up 10 pixels; for example, from (35, 60)
            // it tries (25, 60), (15, 60), (5, 60) and (-5, 60), then Y becomes 50. The loop ends
            // on a hit or when X or Y is no longer positive.
            while (indexTarget == -1 && pointInContainer.X > 0 && controlAtClickedPoint == null && pointInContainer.Y > 0)
            {
                if (controlAtClickedPoint == null)
                {
                    pointInContainer = new Point(pointInContainer.X - 10, pointInContainer.Y);
                }

                controlAtClickedPoint = mainContainer.GetChildAtPoint(pointInContainer);
                indexTarget = mainContainer.Controls.IndexOf(controlAtClickedPoint);

                if (pointInContainer.X < 0 && controlAtClickedPoint == null)
                {
                    pointInContainer.X = mainContainer.PointToClient(new Point(e.X, e.Y)).X;
                    pointInContainer.Y -= 10;
                }
            }

            controlMoving.BackColor = Color.FromArgb(50, 0, 208, 255);

            // Swaps the two controls' positions in the Controls collection; hovering over the
            // dragged control itself uses the same index twice and changes nothing.
            if (controlAtClickedPoint != null && controlMoving != null)
            {
                mainContainer.Controls.SetChildIndex(controlMoving, indexTarget);
                mainContainer.Controls.SetChildIndex(controlAtClickedPoint, indexMoving);

                // The same pair is passed to ChangeIndexOfControlInList only after the swap in the
                // Controls collection.
                ChangeIndexOfControlInList(controlMoving, controlAtClickedPoint);
            }

            // Uses the point relative to mainPanel rather than mainContainer, and runs even when
            // no target was found.
            Point pointInPanel = mainPanel.PointToClient(new Point(e.X, e.Y));
            ChangeLocationOfScrollBar(mainPanel, pointInPanel);
        }

        #endregion Event Method Drag & Drop
    }
}
