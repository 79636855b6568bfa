/*
 * Shows the user's shelf in one of three display modes (covers, lists or tiles) and a kind filter
 * (all, documents, movies), and lays out the header for portrait or landscape screens. Load
 * restores the saved filter and mode from the session, marks the matching button and picks a
 * layout. Each filter or mode click publishes a GoogleAnalyticsEvent and a SendLogData record,
 * marks its button, redraws the shelf, and saves the choice back to the session so the next Load
 * restores it. Mode clicks swap the container inside ContainerPanel and disable the toolbar while
 * drawing; updateToast turns it back on once the toast is hidden and no sort is running.
 */
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.CustomControl.Cover;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.PubSubService.Event;
using DocDrive_Windows.Service;
using static DocDrive_Windows.Service.MasterServices;
using DocDrive_Windows.UI.Main.LoadingForm;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Utils.Download;
using MetroFramework.Controls;
using Microsoft.Win32;
using NHotkey.WindowsForms;
using Serilog;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DocDrive_Windows.UI.Main.Bookshelf
{
    public partial class frmBookShelfUI : CustomMetroForm
    {
        /// <summary>
        /// Runs once when the form loads. It registers the form with the DownloadAll singleton,
        /// restores the session state, marks the saved filter button, and applies the layout that
        /// fits the current screen.
        /// </summary>
        private void frmBookShelfUI_Load(object sender, EventArgs e)
        {
            // Hands this form to the DownloadAll singleton so its download code can reach the
            // shelf view.
            DownloadAll.Instance._BookShelfView = this;
            // List items take 90% of the client width, using integer division: a width of 1000
            // gives 1000 - 100 = 900, and 1005 gives 1005 - 100 = 905.
            WIDTH_LIST_ITEM = base.ClientSize.Width - (base.ClientSize.Width / 10);

            // The session stores the filter and display mode as numbers. Enum.ToObject accepts any
            // number, so a value outside FilterDoc matches no case in the switch below and no
            // filter button is marked.
            _type = (FilterDoc)Enum.ToObject(typeof(FilterDoc), SessionManager.CurrentSession.FilterContentType);
            _modeDisplay = (ModeDisplay)Enum.ToObject(typeof(ModeDisplay), SessionManager.CurrentSession.FilterDisplayMode);
            // IsDownloadAll is nullable. The singleton's flag is overwritten only when the session
            // actually holds a value; otherwise it keeps its current setting.
            if (SessionManager.CurrentSession.IsDownloadAll != null)
            {
                DownloadAll.Instance.isDowloadAll = (bool)SessionManager.CurrentSession.IsDownloadAll;
            }
            // All kind buttons are reset first, then the saved one is switched to the deactive
            // image. The filter click handlers follow the same two steps.
            RefreshStateButtonKind();

            switch (_type)
            {
                case FilterDoc.All:
                    ControlsUtils.ChangeStateButtonToDeactive(btnAll, _listStateImage);
                    break;
                case FilterDoc.Document:
                    ControlsUtils.ChangeStateButtonToDeactive(btnDocument, _listStateImage);
                    break;
                case FilterDoc.Movie:
                    ControlsUtils.ChangeStateButtonToDeactive(btnMovies, _listStateImage);
                    break;
            }
            isSorting = false;
            mnuSort.Text = TextResourceUtils.GetResourceByResourceName("Sort");
            mnuResetSort.Text = TextResourceUtils.GetResourceByResourceName("Reset");
            // Subscribes to a static system event, so the layout is checked again whenever Windows
            // raises a user-preference change while the form exists.
            SystemEvents.UserPreferenceChanging += SystemEvents_UserPreferenceChanging;
            // Layout is chosen from the bounds of the screen the form is on, not from the form's
            // own size.
            if (!IsPortrait())
            {
                landscapeLayout();
            }
            else
            {
                portraitLayout();
            }

        }

        /// <summary>
        /// Runs the same orientation test as Load, so the column widths and minimum size follow the
        /// screen whenever a preference change is raised.
        /// </summary>
        private void SystemEvents_UserPreferenceChanging(object sender, UserPreferenceChangingEventArgs e)
        {
            if (IsPortrait())
            {
                portraitLayout();
            }
            else
            {
                landscapeLayout();
            }
        }

        /// <summary>
        /// Extra column width for portrait screens wider than 768 px: one seventh of the excess.
        /// For a 1080 px wide screen, 1080 - 768 = 312 and 312 / 7 = 44. Screens 768 px wide or
        /// narrower return 0.
        /// </summary>
        public float addWidthWhenSizeChange()
        {
            float percent = 0;
            Rectangle wa = Screen.GetBounds(this);
            int excessWidth = wa.Width - 768;
            if (excessWidth > 0)
            {
                // Both operands are int, so the division truncates before the result is stored as
                // a float: 312 / 7 gives 44, not 44.57.
                percent = excessWidth / 7;
            }
            return percent;

        }

        /// <summary>
        /// Sets the portrait minimum size and the base widths of header columns 0, 4, 8 and 12,
        /// then widens them by the extra width from addWidthWhenSizeChange. Each column is capped.
        /// </summary>
        public void portraitLayout()
        {
            this.MinimumSize = new System.Drawing.Size(768, 768);
            // The base widths are reset before they are widened, so each check below effectively
            // compares base + extra with the cap, and calling this method again does not make the
            // columns grow.
            tableLayoutPanel1.ColumnStyles[0].Width = 100f;
            tableLayoutPanel1.ColumnStyles[4].Width = 0;
            tableLayoutPanel1.ColumnStyles[8].Width = 0f;
            tableLayoutPanel1.ColumnStyles[12].Width = 106f;

            float width = addWidthWhenSizeChange();
            // Worked example for a 1080 px wide screen, where width is 44: column 0 gets 100 + 88
            // = 188, capped to 180; columns 4 and 8 get 44, capped to 42; column 12 gets 106 + 132
            // = 238, capped to 180. For a 900 px screen, width is 18 and the columns become 136,
            // 18, 18 and 160.
            if (width > 0)
            {
                ///left
                if (tableLayoutPanel1.ColumnStyles[0].Width + (width * 2) > 180)
                {
                    tableLayoutPanel1.ColumnStyles[0].Width = 180;
                }
                else
                {
                    tableLayoutPanel1.ColumnStyles[0].Width = 100f + (width * 2);
                }
                // Columns 4 and 8 start at 0 here, so they take the extra width alone, up to 42,
                // the same fixed width landscapeLayout gives them.
                if (tableLayoutPanel1.ColumnStyles[4].Width + width > 42)
                {
                    tableLayoutPanel1.ColumnStyles[4].Width = 42;
                }
                else
                {
                    tableLayoutPanel1.ColumnStyles[4].Width = width;
                }

                if (tableLayoutPanel1.ColumnStyles[8].Width + width > 42)
                {
                    tableLayoutPanel1.ColumnStyles[8].Width = 42;
                }
                else
                {
                    tableLayoutPanel1.ColumnStyles[8].Width = width;
                }

                // The right column grows three times the extra width against the left column's
                // two. Both are capped at 180.
                if (tableLayoutPanel1.ColumnStyles[12].Width + (width * 3) > 180)
                {
                    tableLayoutPanel1.ColumnStyles[12].Width = 180;
                }
                else
                {
                    tableLayoutPanel1.ColumnStyles[12].Width = 106f + (width * 3);
                }
            }
            txtSearch.Refresh();
        }

        /// <summary>
        /// Landscape uses fixed column widths and a wider minimum size. It does not depend on the
        /// screen width.
        /// </summary>
        public void landscapeLayout()
        {
            this.MinimumSize = new Size(1144, 768);
            tableLayoutPanel1.ColumnStyles[0].Width = 200f;
            tableLayoutPanel1.ColumnStyles[4].Width = 42f;
            tableLayoutPanel1.ColumnStyles[8].Width = 42f;
            tableLayoutPanel1.ColumnStyles[12].Width = 200f;
            txtSearch.Refresh();
        }

        /// <summary>
        /// A screen counts as portrait only when it is strictly taller than it is wide. A square
        /// screen is treated as landscape.
        /// </summary>
        public bool IsPortrait()
        {
            var bounds = Screen.GetBounds(this);
            if (bounds.Height > bounds.Width)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Shows or hides the toast through InvokeSetValue. When the toast is hidden, this is where
        /// the toolbar disabled by a mode click is enabled again.
        /// </summary>
        public void updateToast(bool visible)
        {
            InvokeSetValue(() =>
            {
                myToast.Visible = visible;
                // btnTiles.Enabled tells whether the toolbar is off, since EnableTools switches
                // the three mode buttons together. The tools come back only if they are off, the
                // toast is hidden and no sort is in progress.
                if (!btnTiles.Enabled && !visible && !isSorting)
                {
                    EnableTools(true);
                }
            });
        }
        /// <summary>
        /// Switches the form's general controls and the three display-mode buttons together, so the
        /// Enabled state of one mode button stands for all of them.
        /// </summary>
        private void EnableTools(bool state)
        {
            SetEnableForAllControl(state);
            btnCover.Enabled = state;
            btnList.Enabled = state;
            btnTiles.Enabled = state;
        }

        /// <summary>
        /// Display shelf with cover item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCover_Click(object sender, EventArgs e)
        {

            // Send Event changing display mode to "Covers"
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent
            {
                HitType = HitType.@event,
                Action = GAEventAction.SETTING_SHELF_MODE,
                Category = GAEventCategory.MODE_BOOK_SHELF,
                Label = GAEventLabel.COVERS
            });

            // Internal log record sent with every analytics event in this form. Fields that do not
            // apply are sent as empty strings, and created_at uses UTC.
            Program.EventAggregator.PublishEvent(new SendLogData
            {
                loginid = SessionManager.CurrentSession.LoginID,
                managementid = DeviceInfoUtils.GetManagementID(),
                org_code = SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.MODE_BOOK_SHELF,
                Event = GAEventAction.SETTING_SHELF_MODE,
                os_version = DocConfigValue.getOSVersion(),
                app_version = DocConfigValue.getAppVersion(),
                tenant_name = "",
                mode = GAEventLabel.COVERS,
                stack_trace = "",
                filter_name = "",
                document_name = "",
                page_label = "",
                keyword = "",
                label_title = "",
                pageIndex = ""
            });
            // The chosen mode is stored in the field before the container swap, the button update
            // and the session save that follow.
            _modeDisplay = ModeDisplay.Covers;
            mainPanel.Focus();
            Cursor.Current = Cursors.WaitCursor;
            // Replaces the shelf container before any items are drawn. Drawing needs the new
            // container to be in place.
            changeContainer(ModeDisplay.Covers);
            RefreshStateButtonDisplay();
            ControlsUtils.ChangeStateButtonToDeactive((Button)sender, _listStateImage);
            SessionManager.SaveFilterDisplayType(_modeDisplay);
            var tabpage = tabControl.SelectedTab;
            // The toolbar stays disabled after this handler returns. updateToast enables it again
            // once the toast is hidden and sorting is off.
            EnableTools(false);
            if (tabpage != null)
            {

                // Builds the list for the selected tab from its name, the current kind filter, the
                // session flag passed here, and the "downloaded only" toggle.
                var listDoc = GetLstDocOfShelf(tabpage.Name, _type, SessionManager.IsGuest, toggleDisplayDownloaded.Checked);
                DrawnBookLists(listDoc, ModeDisplay.Covers);
            }
            else
            {
                // With no selected tab, an empty list is drawn so the new container is still set
                // up in cover mode.
                DrawnBookLists(new List<DocumentResponse>(), ModeDisplay.Covers);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Swaps the container that holds the shelf items for the given mode. It moves the
        /// drag-and-drop handlers from the old container to the new one, places the new one in
        /// ContainerPanel sized to mainPanel, and sets the background for the mode.
        /// </summary>
        private void changeContainer(ModeDisplay mode)
        {
            // Handlers are removed from the old container first. A container reused later would
            // otherwise receive each drag event more than once.
            if (mainContainer != null)
            {
                mainContainer.DragDrop -= MainContainer_DragDrop;
                mainContainer.DragEnter -= MainContainer_DragEnter;
                mainContainer.DragOver -= MainContainer_DragOver;
            }

            // The manager is cleared before it is asked for a container.
            manager.Clear();
            mainContainer = manager.getContainer(tabControl.SelectedTab, mode);
            // When no container is returned, the method stops before ContainerPanel is touched, so
            // the panel's controls and background stay as they were and mainContainer is left
            // null.
            if (mainContainer == null)
            {
                return;
            }
            mainContainer.AllowDrop = true;
            mainContainer.DragDrop += MainContainer_DragDrop;
            mainContainer.DragEnter += MainContainer_DragEnter;
            mainContainer.DragOver += MainContainer_DragOver;

            // Sizes are calculated before the container is added to the panel.
            CalculateFlowSize();
            ContainerPanel.Controls.Clear();

            // Layout is suspended while the container is added, so the panel lays out once after
            // it is resized to mainPanel.
            InvokeSetValue(() =>
            {
                ContainerPanel.Size = mainPanel.Size;
                ContainerPanel.SuspendLayout();
                ContainerPanel.Controls.Add(mainContainer);
                ContainerPanel.ResumeLayout();
            });
            // Only cover mode shows a shelf background, and two build targets use a different
            // image. Lists and tiles clear the background on both panels.
            switch (mode)
            {
                case ModeDisplay.Covers:
                    if (DocConfigValue.GetTargetDoc() == Target.eTextService || DocConfigValue.GetTargetDoc() == Target.TorsaRo)
                    {
                        ContainerPanel.BackgroundImage = Properties.Resources.shelf_cover_bg;
                        mainPanel.BackgroundImage = Properties.Resources.shelf_cover_bg;
                    }
                    else
                    {
                        ContainerPanel.BackgroundImage = Properties.Resources.shelf_bg;
                        mainPanel.BackgroundImage = Properties.Resources.shelf_bg;
                    }
                    break;
                case ModeDisplay.Lists:
                case ModeDisplay.Tiles:
                    ContainerPanel.BackgroundImage = null;
                    mainPanel.BackgroundImage = null;
                    break;
            }
        }

        /// <summary>
        /// Switches to list mode the same way as btnCover_Click. Unlike that handler, it sets
        /// _modeDisplay after the container swap, passes SessionManager.CurrentSession.IsQuest to
        /// GetLstDocOfShelf, and focuses mainPanel at the end.
        /// </summary>
        private void btnList_Click(object sender, EventArgs e)
        {

            // Send Event changing display mode to "Lists"
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent
            {
                HitType = HitType.@event,
                Action = GAEventAction.SETTING_SHELF_MODE,
                Category = GAEventCategory.MODE_BOOK_SHELF,
                Label = GAEventLabel.LIST
            });

            Program.EventAggregator.PublishEvent(new SendLogData
            {
                loginid = SessionManager.CurrentSession.LoginID,
                managementid = DeviceInfoUtils.GetManagementID(),
                org_code = SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.MODE_BOOK_SHELF,
                Event = GAEventAction.SETTING_SHELF_MODE,
                os_version = DocConfigValue.getOSVersion(),
                app_version = DocConfigValue.getAppVersion(),
                tenant_name = "",
                mode = GAEventLabel.LIST,
                stack_trace = "",
                filter_name = "",
                document_name = "",
                page_label = "",
                keyword = "",
                label_title = "",
                pageIndex = ""
            });

            Cursor.Current = Cursors.WaitCursor;

            changeContainer(ModeDisplay.Lists);
            RefreshStateButtonDisplay();
            ControlsUtils.ChangeStateButtonToDeactive((Button)sender, _listStateImage);
            _modeDisplay = ModeDisplay.Lists;
            SessionManager.SaveFilterDisplayType(_modeDisplay);
            var tabpage = tabControl.SelectedTab;
            EnableTools(false);
            if (tabpage != null)
            {
                // Uses the session's IsQuest flag, which also decides whether the thumbnail pass
                // below runs.
                var listDoc = GetLstDocOfShelf(tabpage.Name, _type, SessionManager.CurrentSession.IsQuest, toggleDisplayDownloaded.Checked);
                DrawnBookLists(listDoc, ModeDisplay.Lists);
                // In a quest session, each listed item that has no thumbnail yet gets one. The
                // first page of the PDF is used when it can be read; otherwise an image chosen by
                // the file extension is used.
                if (SessionManager.CurrentSession.IsQuest)
                {
                    Image img = null;
                    GroupList groupLists = null;
                    for (int i = 0; i < listDoc.Count; i++)
                    {
                        DocumentResponse data = listDoc[i];
                        // Page index 0 is read for every document, even for rows that already have
                        // a thumbnail and will not use the image.
                        img = ThumbnailUtils.GetThumbnailFromPDFNonEncrypted(data, 0);
                        groupLists = CreateBookLists(data);
                        // CreateBookLists may return null, in which case the row is skipped. Rows
                        // that already have a thumbnail are left alone.
                        if (groupLists != null && !groupLists.HasThumbnail())
                        {
                            if (img != null)
                            {
                                groupLists.UpdateImageThumbnail(img);
                            }
                            else
                            {
                                groupLists.UpdateImageThumbnail(ThumbnailUtils.GetImageThumb(data.ext));
                            }
                            // Only rows that were given a thumbnail here are marked
                            // DownloaderState.Ended.
                            data.State = DownloaderState.Ended;
                        }
                    }
                }
                tabpage = null;
            }
            else
            {
                DrawnBookLists(new List<DocumentResponse>(), ModeDisplay.Lists);
            }
            mainPanel.Focus();
            Cursor.Current = Cursors.Default;

        }

        /// <summary>
        /// Show all books
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAll_Click(object sender, EventArgs e)
        {
            // Send Event "All" selected
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent
            {
                HitType = HitType.@event,
                Action = GAEventAction.CHANGE_BOOKSHELF,
                Category = GAEventCategory.CONTENT_FILTER_MODE,
                Label = "All"
            });
            // Logs the filter change with the filter name and an empty mode. The document and
            // movie handlers send the same record with their own names.
            Program.EventAggregator.PublishEvent(new SendLogData
            {
                loginid = SessionManager.CurrentSession.LoginID,
                managementid = DeviceInfoUtils.GetManagementID(),
                org_code = SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.CONTENT_FILTER_MODE,
                Event = GAEventAction.CHANGE_BOOKSHELF,
                os_version = DocConfigValue.getOSVersion(),
                app_version = DocConfigValue.getAppVersion(),
                tenant_name = "",
                mode = "",
                stack_trace = "",
                filter_name = "All",
                document_name = "",
                page_label = "",
                keyword = "",
                label_title = "",
                pageIndex = ""
            });
            Cursor.Current = Cursors.WaitCursor;
            // Resets all kind buttons, then switches only the clicked one to the deactive image,
            // so exactly one filter is marked.
            RefreshStateButtonKind();
            ControlsUtils.ChangeStateButtonToDeactive((Button)sender, _listStateImage);
            // The filter is stored before the shelf is redrawn and before it is saved to the
            // session, which Load reads back.
            _type = FilterDoc.All;

            DrawToFlowPanel();
            SessionManager.SaveFilterContentType(_type);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Same steps as btnAll_Click, with FilterDoc.Document as the filter.
        /// </summary>
        private void btnDocument_Click(object sender, EventArgs e)
        {
            // Send Event "Document" selected
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent
            {
                HitType = HitType.@event,
                Action = GAEventAction.CHANGE_BOOKSHELF,
                Category = GAEventCategory.CONTENT_FILTER_MODE,
                Label = "Document"
            });

            Program.EventAggregator.PublishEvent(new SendLogData
            {
                loginid = SessionManager.CurrentSession.LoginID,
                managementid = DeviceInfoUtils.GetManagementID(),
                org_code = SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.CONTENT_FILTER_MODE,
                Event = GAEventAction.CHANGE_BOOKSHELF,
                os_version = DocConfigValue.getOSVersion(),
                app_version = DocConfigValue.getAppVersion(),
                tenant_name = "",
                mode = "",
                stack_trace = "",
                filter_name = "Document",
                document_name = "",
                page_label = "",
                keyword = "",
                label_title = "",
                pageIndex = ""
            });
            Cursor.Current = Cursors.WaitCursor;

            RefreshStateButtonKind();
            ControlsUtils.ChangeStateButtonToDeactive((Button)sender, _listStateImage);
            _type = FilterDoc.Document;
            DrawToFlowPanel();
            SessionManager.SaveFilterContentType(_type);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Same steps as btnAll_Click, with FilterDoc.Movie as the filter.
        /// </summary>
        private void btnMovies_Click(object sender, EventArgs e)
        {

            // Send Event "Movie" selected
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent
            {
                HitType = HitType.@event,
                Action = GAEventAction.CHANGE_BOOKSHELF,
                Category = GAEventCategory.CONTENT_FILTER_MODE,
                Label = "Movie"
            });
            Program.EventAggregator.PublishEvent(new SendLogData
            {
                loginid = SessionManager.CurrentSession.LoginID,
                managementid = DeviceInfoUtils.GetManagementID(),
                org_code = SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.CONTENT_FILTER_MODE,
                Event = GAEventAction.CHANGE_BOOKSHELF,
                os_version = DocConfigValue.getOSVersion(),
                app_version = DocConfigValue.getAppVersion(),
                tenant_name = "",
                mode = "",
                stack_trace = "",
                filter_name = "Movie",
                document_name = "",
                page_label = "",
                keyword = "",
                label_title = "",
                pageIndex = ""
            });
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            RefreshStateButtonKind();
            ControlsUtils.ChangeStateButtonToDeactive((Button)sender, _listStateImage);
            _type = FilterDoc.Movie;
            DrawToFlowPanel();
            SessionManager.SaveFilterContentType(_type);
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Sends two analytics and log pairs, one for opening settings and one for the button press
        /// inside the shelf, then opens a new settings popup as a modal dialog.
        /// </summary>
        private void btnSeting_Click(object sender, EventArgs e)
        {
            // Send Event to GoogleAnalytic
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent
            {
                HitType = HitType.@event,
                Action = GAEventAction.CLICK_SETTINGS_ICON,
                Category = GAEventCategory.SHOW_SETTINGS,
                Label = DateTime.Now.ToString(GAEventLabel.DATETIME_FORMAT)
            });

            Program.EventAggregator.PublishEvent(new SendLogData
            {
                loginid = SessionManager.CurrentSession.LoginID,
                managementid = DeviceInfoUtils.GetManagementID(),
                org_code = SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.SHOW_SETTINGS,
                Event = GAEventAction.CLICK_SETTINGS_ICON,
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

            // This label uses local time (DateTime.Now), while the log records' created_at uses
            // UTC.
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent
            {
                HitType = HitType.@event,
                Action = GAEventAction.TAP_BUTTON_SETTINGS,
                Category = GAEventCategory.SELECT_BUTTON_IN_BOOKSHELF,
                Label = DateTime.Now.ToString(GAEventLabel.DATETIME_FORMAT)
            });

            Program.EventAggregator.PublishEvent(new SendLogData
            {
                loginid = SessionManager.CurrentSession.LoginID,
                managementid = DeviceInfoUtils.GetManagementID(),
                org_code = SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.SELECT_BUTTON_IN_BOOKSHELF,
                Event = GAEventAction.TAP_BUTTON_SETTINGS,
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

            // A new popup is created on every click and kept in frmPopup, which
            // FrmPopup_onItemClick uses as the owner of the progress dialog.
            frmPopup = new frmSetings();
            frmPopup.onItemClick += FrmPopup_onItemClick;
            // ShowDialog blocks this handler until the settings popup closes.
            frmPopup.ShowDialog(this);
            frmPopup.Dispose();
        }

        /// <summary>
        /// Handles clicks inside the settings popup. Only the control named btnLogOut triggers
        /// anything: shelf drawing is frozen, the panel is disabled, and a modal loading form is
        /// shown over the popup.
        /// </summary>
        private void FrmPopup_onItemClick(object sender, EventArgs e)
        {
            // The sender is cast to Control and matched by its Name, so the check depends on the
            // popup's control name staying "btnLogOut".
            if ((sender as Control).Name.Equals("btnLogOut"))
            {
                ///Suspend form
                DrawingControl.SuspendDrawing(ContainerPanel);
                ContainerPanel.Enabled = false;
                progresser = new ProgressForm(null, TextResourceUtils.GetResourceByResourceName("Loading"));
                progresser.StartPosition = FormStartPosition.CenterScreen;
                // The loading form is owned by the settings popup and blocks this handler until it
                // is closed.
                progresser.ShowDialog(frmPopup);
            }
        }
        /// <summary>
        /// Reports a manual refresh, with the tenant name as the analytics label, and then reloads
        /// the shelf.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            var tenantName = string.Empty;
            if (BookshelfManager.BookShelfResponse != null && BookshelfManager.BookShelfResponse.tenant_setting != null)
            {
                tenantName = BookshelfManager.BookShelfResponse.tenant_setting.tenant_name;
            }

            // When the shelf response or its tenant setting is missing, or the name is empty, the
            // fixed label "UNKNOWN tenant" is used.
            if (tenantName == string.Empty)
            {
                tenantName = "UNKNOWN tenant";
            }

            // Send Event to GoogleAnalytic
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent
            {
                HitType = HitType.@event,
                Action = GAEventAction.REFRESH,
                Category = GAEventCategory.PULL_BOOK_SHELF,
                Label = tenantName
            });

            // The tenant name is used only as the analytics label. This log record still sends
            // tenant_name as an empty string.
            Program.EventAggregator.PublishEvent(new SendLogData
            {
                loginid = SessionManager.CurrentSession.LoginID,
                managementid = DeviceInfoUtils.GetManagementID(),
                org_code = SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.PULL_BOOK_SHELF,
                Event = GAEventAction.REFRESH,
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
            RefreshBookShelf();
        }

        /// <summary>
        /// Public entry point that always calls the overload with true, the same path the refresh
        /// button uses.
        /// </summary>
        public void RefreshBookShelf()
        {
            RefreshBookShelf(true);
        }

    }
}
