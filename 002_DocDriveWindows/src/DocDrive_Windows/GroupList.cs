/*
 * Shows one document as a row in the bookshelf list. The row holds a thumbnail, a title, an info
 * line, a progress bar and an overlay icon. The thumbnail comes from the local file when one
 * decodes, and otherwise from an icon for the file's extension. Downloader state changes, passed
 * to willchange, switch the progress bar and overlay icon on and off. Clicks publish analytics and
 * log events; a left click opens the viewer and a right click asks the parent form for a menu. The
 * constructor must run InitializeComponent before anything touches the child controls, because
 * that is where they are created.
 */
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Utils;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DocDrive_Windows.PubSubService;
using DocDrive_Windows.PubSubService.Event;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.UI.Main.Bookshelf;
using DocDrive_Windows.Service;
using static DocDrive_Windows.Service.MasterServices;

namespace DocDrive_Windows
{
    /// <summary>
    /// One list-style bookshelf item, built over the base class's _document, _hasThumbnail,
    /// progressBar and helper methods.
    /// </summary>
    public class GroupList : GroupBookShelfBase
    {
        /// <summary>
        /// Owns the ToolTip created in InitializeComponent, so Dispose releases it through this
        /// container.
        /// </summary>
        private System.ComponentModel.IContainer components;
        MyPicture imgThumbnail;
        MyLabel lblTitle;
        MyLabel info;
        ToolTip toolTip;
        /// <summary>
        /// Overlay for the loading, pause, error and expired icons, drawn over the thumbnail.
        /// </summary>
        MyPicture imgLoading;
        public GroupList(DocumentResponse documentResponse) : base(documentResponse)
        {
            InitializeComponent();
            // Makes imgLoading a child of the thumbnail, so its location (10,15) is measured
            // inside the 47x54 picture and its transparent background shows the thumbnail.
            this.imgLoading.Parent = this.imgThumbnail;
            // Runs only after the controls exist and the overlay has been re-parented, because
            // CreateThumb writes to imgThumbnail.
            CreateThumb();
            this.Click += GroupList_Click;
            this.lblTitle.Root = this;
            this.imgThumbnail.Root = this;
            this.info.Root = this;
            this.imgLoading.Root = this;
            this.progressBar.Root = this;

            this.Root = this;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams handleParam = base.CreateParams;
                // WS_EX_COMPOSITED paints the window and all its children in one double-buffered
                // pass, which cuts flicker when the overlay and progress bar toggle.
                handleParam.ExStyle |= 0x02000000;   // WS_EX_COMPOSITED       
                return handleParam;
            }
        }

        public void CreateThumb()
        {
            // Runs before the early return, so accessibility follows visibility on every call.
            this.IsAccessible = this.Visible;
            // Once a real thumbnail has loaded, later calls keep it and do not decode the file
            // again.
            if (_hasThumbnail)
            {
                return;
            }
            if (FileUtils.CheckExists(_document))
            {
                // A local copy exists; try to build a preview image from it with the document key.
                Image image = ThumbnailUtils.GetThumbnail(_document.file, _document.key);
                if (image != null)
                {
                    UpdateImageThumbnail(image);
                    InvokeSetValue(imgThumbnail, "BorderStyle", BorderStyle.FixedSingle);
                    // A decodable local file counts as a finished download.
                    _document.State = DownloaderState.Ended;
                }
                else
                {
                    // The file exists but gave no preview image, so the row falls back to the
                    // extension icon in portrait shape.
                    imgThumbnail.Image = ThumbnailUtils.GetImageThumb(_document.ext);
                    SetLandscapeThumb(false);
                    _hasThumbnail = false;
                }
            }
            else
            {
                // No local file, so the same fallback applies as when decoding fails.
                imgThumbnail.Image = ThumbnailUtils.GetImageThumb(_document.ext);
                SetLandscapeThumb(false);
                _hasThumbnail = false;
            }
        }
        public void SetWidthLabel(int width)
        {
            // Height 0 leaves the height unbounded, so the auto-sized title wraps at the given
            // width; for example, 400 gives a title between 370 and 400 pixels wide.
            lblTitle.MaximumSize = new System.Drawing.Size(width, 0);
            lblTitle.MinimumSize = new System.Drawing.Size(width - 30, 0);
        }
        /// <summary>
        /// Sets _parent, which is separate from _parentView; the click and reset paths use only
        /// _parentView.
        /// </summary>
        public void SetParent(frmBookShelfUI parent)
        {
            this._parent = parent;
        }
        /// <summary>
        /// These attributes show the property in the designer's Appearance group.
        /// </summary>
        [System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("The text displayed by the control."), System.ComponentModel.Browsable(true), System.ComponentModel.EditorBrowsable(EditorBrowsableState.Always)]
        public string TextShow
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }
        [System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("The text displayed by the info."), System.ComponentModel.Browsable(true), System.ComponentModel.EditorBrowsable(EditorBrowsableState.Always)]
        public string TextInfo
        {
            get { return info.Text; }
            set { info.Text = value; }
        }
        [System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("Set Tooltip for image"), System.ComponentModel.Browsable(true), System.ComponentModel.EditorBrowsable(EditorBrowsableState.Always)]
        public string ToolTipImage
        {
            // The tooltip is bound to the thumbnail only; the title has its own tooltip in
            // ToolTipTitle.
            get { return this.toolTip.GetToolTip(this.imgThumbnail); }
            set { this.toolTip.SetToolTip(this.imgThumbnail, value); }
        }
        [System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("Set Tooltip for Title"), System.ComponentModel.Browsable(true), System.ComponentModel.EditorBrowsable(EditorBrowsableState.Always)]
        public string ToolTipTitle
        {
            get { return this.toolTip.GetToolTip(this.lblTitle); }
            set { this.toolTip.SetToolTip(this.lblTitle, value); }
        }

        /// <summary>
        /// The sender carries the DownloaderState value itself, not a control, so any other sender
        /// is ignored.
        /// </summary>
        protected override void willchange(object sender, EventArgs e)
        {
            if (!(sender is DownloaderState))
            {
                return;
            }
            DownloaderState state = (DownloaderState)sender;
            // Prepared changes nothing on screen here; ResetUI sets up the default look for that
            // state itself.
            if (state == DownloaderState.Prepared)
            {
                return;
            }
            // Every visual change runs inside one InvokeSetValue action, so all of a state's
            // toggles are applied together.
            InvokeSetValue(new Action(() =>
            {
                switch (state)
                {
                    case DownloaderState.Working:
                        this.progressBar.Visible = true;
                        // Only Working copies the document's percent into the bar; the other
                        // states either leave the value alone or reset it to 0.
                        this.progressBar.Value = _document.Percent;
                        break;
                    case DownloaderState.Dowload:
                    // Starting, resuming and retrying show the bar without changing its value and
                    // hide any overlay icon.
                    case DownloaderState.Resume:
                    case DownloaderState.Retry:
                        this.progressBar.Visible = true;
                        this.imgLoading.Visible = false;
                        break;
                    case DownloaderState.Pausing:
                        this.imgLoading.Image = global::DocDrive_Windows.Properties.Resources.ic_pause;
                        this.imgLoading.Visible = true;
                        this.progressBar.Visible = true;
                        break;
                    case DownloaderState.Building:
                        this.imgLoading.Image = global::DocDrive_Windows.Properties.Resources.Loading;
                        this.imgLoading.Visible = true;
                        this.progressBar.Visible = false;
                        break;
                    case DownloaderState.Error:
                        this.imgLoading.Image = global::DocDrive_Windows.Properties.Resources.error;
                        this.imgLoading.Visible = true;
                        this.progressBar.Visible = false;
                        // Error clears progress, so a restart begins from an empty bar.
                        this.progressBar.Value = 0;
                        break;
                    case DownloaderState.Abort:
                        this.imgLoading.Visible = false;
                        this.progressBar.Visible = false;
                        this.progressBar.Value = 0;
                        break;
                    case DownloaderState.Ended:
                    case DownloaderState.Canceled:
                        this.imgLoading.Visible = false;
                        this.progressBar.Visible = false;
                        this.progressBar.Value = 0;
                        break;
                    case DownloaderState.Expired:
                        // Expired hides the bar but keeps its value, unlike Error, Abort, Ended
                        // and Canceled.
                        this.imgLoading.Image = global::DocDrive_Windows.Properties.Resources.expired;
                        this.imgLoading.Visible = true;
                        this.progressBar.Visible = false;
                        break;
                }
            }));
        }

        [System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("Image for Thumbnail"), System.ComponentModel.Browsable(true), System.ComponentModel.EditorBrowsable(EditorBrowsableState.Always)]
        public override void UpdateImageThumbnail(Image img)
        {
            try
            {
                // The flag is set first and cleared in the catch, so a failure, such as a null
                // image throwing on img.Height, leaves the row treated as having no thumbnail.
                this._hasThumbnail = true;
                // A wider-than-tall image turns the picture box to landscape; nothing here turns
                // it back to portrait.
                if (img.Height < img.Width)
                {
                    SetLandscapeThumb(true);
                }
                this.imgThumbnail.Image = img;
                // The comparison is upper-cased, so "mp4" and "Mp4" also get the black backdrop
                // behind the zoomed video frame.
                if (_document.ext.ToUpper() == "MP4")
                {
                    this.imgThumbnail.BackColor = System.Drawing.Color.Black;
                }
                // The border is set through BeginInvoke when called off the UI thread; the image
                // and colours above are assigned directly.
                if (this.InvokeRequired)
                {
                    this.BeginInvoke((Action)(() =>
                    {
                        this.imgThumbnail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                    }));
                }
                else
                {
                    this.imgThumbnail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                }
            }
            catch
            {
                this._hasThumbnail = false;
            }

        }

        /// <summary>
        /// OnPnlCoverClicked and ResetUI cast this value to frmBookShelfUI, so any other form type
        /// causes an InvalidCastException.
        /// </summary>
        public MetroFramework.Forms.MetroForm ParentView
        {
            get
            {
                return _parentView;
            }
            set
            {
                _parentView = value;
            }
        }
        /// <summary>
        /// Wired to the MouseClick of every child control, so a click anywhere on the thumbnail,
        /// labels, bar or overlay lands here.
        /// </summary>
        private void OnPnlCoverClicked(object sender, MouseEventArgs e)
        {
            // Disabling the row blocks a second click while the viewer starts; it is re-enabled
            // after the catch, so a logged exception does not leave it disabled.
            this.Enabled = false;
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    // The analytics label records the cursor's screen coordinates at the moment of
                    // the tap.
                    Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
                    {
                        HitType = DocConfig.HitType.@event,
                        Action = GAEventAction.TAP_BOOKSHELF,
                        Category = GAEventCategory.TAP_AT_BOOKSHELF,
                        Label = GAEventLabel.LOCATION + "x." + System.Windows.Forms.Cursor.Position.X + " ,y." + System.Windows.Forms.Cursor.Position.Y,
                        Value = null
                    });

                    Program.EventAggregator.PublishEvent(new SendLogData()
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
                        stack_trace = GAEventLabel.LOCATION + MousePosition.X + " ," + MousePosition.Y,
                        filter_name = "",
                        document_name = "",
                        page_label = "",
                        keyword = "",
                        label_title = "",
                        pageIndex = ""
                    });

                    // Sets the wait cursor before Start_Viewer; opening the viewer is the slow
                    // step.
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    this.Start_Viewer(null);
                }
                else if (e.Button == MouseButtons.Right)
                {
                    ((frmBookShelfUI)_parentView).CreateMenu(_document);

                }
            }
            catch (Exception ex)
            {
                // Failures in logging, opening the viewer or the menu cast are logged here, not
                // raised to the caller.
                DLog.Writer.Error(ex, "");
            }

            this.Enabled = true;
        }

        /// <summary>
        /// Removes the row from the parent form, then rebuilds its look from whether a local file
        /// still exists.
        /// </summary>
        public override void ResetUI()
        {
            //Remove this ui
            ((frmBookShelfUI)_parentView).removeUI(this);
            if (FileUtils.CheckExists(_document))
            {
                //Get thumbnail avaliable
                Image image = ThumbnailUtils.GetThumbnail(_document.file, _document.key);
                if (image != null)
                {
                    UpdateImageThumbnail(image);
                }
                // The state becomes Ended even when no preview image could be built, because the
                // file itself is present.
                _document.State = DownloaderState.Ended;
            }
            else
            {
                InvokeSetValue(new Action(() =>
                {
                    //Default UI
                    imgThumbnail.Image = ThumbnailUtils.GetImageThumb(_document.ext);
                    SetLandscapeThumb(false);
                    _hasThumbnail = false;
                    // Undoes the border and black backdrop that UpdateImageThumbnail may have
                    // applied, and returns the state to Prepared.
                    imgThumbnail.BorderStyle = System.Windows.Forms.BorderStyle.None;
                    imgThumbnail.BackColor = System.Drawing.Color.Transparent;
                    _document.State = DownloaderState.Prepared;
                }));
            }
        }
        /// <summary>
        /// Swaps the picture box's width and height when its shape does not match the wanted
        /// orientation, keeping the bottom edge fixed. A square box, or one that already matches,
        /// is left as it is.
        /// </summary>
        public void SetLandscapeThumb(bool isLandscape)
        {
            int width = imgThumbnail.Width;
            int height = imgThumbnail.Height;
            if ((imgThumbnail.Width < imgThumbnail.Height) && isLandscape)
            {
                InvokeSetValue(imgThumbnail, "Width", height);
                InvokeSetValue(imgThumbnail, "Height", width);
                int x = this.imgThumbnail.Location.X;
                // For example, a 47x54 box at (4,3) becomes 54x47 at (4,10); its bottom stays at y
                // 57 (3+54 before, 10+47 after).
                int y = this.imgThumbnail.Location.Y + height - width;
                InvokeSetValue(imgThumbnail, "Location", new Point(x, y));
            }
            else if ((imgThumbnail.Width > imgThumbnail.Height) && !isLandscape)
            {
                InvokeSetValue(imgThumbnail, "Width", height);
                InvokeSetValue(imgThumbnail, "Height", width);
                int x = this.imgThumbnail.Location.X;
                // Going back, a 54x47 box at (4,10) becomes 47x54 at (4,3).
                int y = this.imgThumbnail.Location.Y + height - width;
                InvokeSetValue(imgThumbnail, "Location", new Point(x, y));
            }


        }

        private void toolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            // The tooltip has OwnerDraw set, so this handler must draw it or the tooltip shows
            // blank.
            ControlsUtils.ToolTip_Draw(this.toolTip, sender, e);
        }
        public override void register()
        {
            base.register();
            // Brings the bar's value up to date with the document's current percent after the base
            // registration.
            InvokeSetValue(this.progressBar, "Value", _document.Percent);
            if (DownloaderState.Working == _document.State)
            {
                this.progressBar.Visible = true;
                this.imgLoading.Visible = false;
            }
        }

        /// <summary>
        /// Attaches the handler to each direct child and to the row, because child clicks do not
        /// reach the row's own MouseDown; nested controls are not visited.
        /// </summary>
        public override void setMouseDown(MouseEventHandler e)
        {
            foreach (Control c in Controls)
            {
                c.MouseDown += e;
            }
            this.MouseDown += e;
        }
        /// <summary>
        /// Detaching needs the same delegate instance that setMouseDown attached.
        /// </summary>
        public override void removeMouseDown(MouseEventHandler e)
        {
            foreach (Control c in Controls)
            {
                c.MouseDown -= e;

            }
            this.MouseDown -= e;
        }

        /// <summary>
        /// Raised only for clicks on the row's own background, since clicks on child controls go to
        /// OnPnlCoverClicked instead. It publishes the same two events but does not open the
        /// viewer.
        /// </summary>
        private void GroupList_Click(object sender, EventArgs e)
        {
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
            {
                HitType = DocConfig.HitType.@event,
                Action = GAEventAction.TAP_BOOKSHELF,
                Category = GAEventCategory.TAP_AT_BOOKSHELF,
                Label = GAEventLabel.LOCATION + "x." + System.Windows.Forms.Cursor.Position.X + " ,y." + System.Windows.Forms.Cursor.Position.Y,
                Value = null
            });

            Program.EventAggregator.PublishEvent(new SendLogData()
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
                stack_trace = GAEventLabel.LOCATION + MousePosition.X + " ," + MousePosition.Y,
                filter_name = "",
                document_name = "",
                page_label = "",
                keyword = "",
                label_title = "",
                pageIndex = ""
            });
        }
        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the container, and with it the ToolTip; the child controls are disposed by
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates and lays out the child controls and wires each one's MouseClick to
        /// OnPnlCoverClicked. It also configures the inherited progressBar, which is not created
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupList));
            this.imgThumbnail = new DocDrive_Windows.CustomControl.MyPicture();
            this.lblTitle = new DocDrive_Windows.CustomControl.MyLabel();
            this.info = new DocDrive_Windows.CustomControl.MyLabel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.imgLoading = new DocDrive_Windows.CustomControl.MyPicture();
            ((System.ComponentModel.ISupportInitialize)(this.imgThumbnail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgLoading)).BeginInit();
            this.SuspendLayout();
            // 
            // imgThumbnail
            // 
            this.imgThumbnail.Location = new System.Drawing.Point(4, 3);
            this.imgThumbnail.Name = "imgThumbnail";
            this.imgThumbnail.Size = new System.Drawing.Size(47, 54);
            this.imgThumbnail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgThumbnail.TabIndex = 0;
            this.imgThumbnail.TabStop = false;
            this.imgThumbnail.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnPnlCoverClicked);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Location = new System.Drawing.Point(64, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(52, 13);
            this.lblTitle.TabIndex = 4;
            this.lblTitle.Text = "File name";
            this.lblTitle.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnPnlCoverClicked);
            // 
            // info
            // 
            this.info.AutoSize = true;
            this.info.Location = new System.Drawing.Point(64, 35);
            this.info.Name = "info";
            this.info.Size = new System.Drawing.Size(24, 13);
            this.info.TabIndex = 5;
            this.info.Text = "info";
            this.info.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnPnlCoverClicked);
            // 
            // progressBar
            // 
            this.progressBar.FontSize = global::MetroFramework.MetroProgressBarSize.Small;
            this.progressBar.Location = new System.Drawing.Point(14, 33);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(26, 10);
            this.progressBar.Style = global::MetroFramework.MetroColorStyle.Blue;
            this.progressBar.TabIndex = 6;
            this.progressBar.Visible = false;
            this.progressBar.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnPnlCoverClicked);
            // 
            // toolTip
            // 
            this.toolTip.OwnerDraw = true;
            this.toolTip.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.toolTip_Draw);
            // 
            // imgLoading
            // 
            this.imgLoading.BackColor = System.Drawing.Color.Transparent;
            this.imgLoading.Image = ((System.Drawing.Image)(resources.GetObject("imgLoading.Image")));
            this.imgLoading.Location = new System.Drawing.Point(10, 15);
            this.imgLoading.Name = "imgLoading";
            this.imgLoading.Size = new System.Drawing.Size(26, 26);
            this.imgLoading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgLoading.TabIndex = 28;
            this.imgLoading.TabStop = false;
            this.imgLoading.Visible = false;
            this.imgLoading.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnPnlCoverClicked);
            // 
            // GroupList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.imgLoading);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.info);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.imgThumbnail);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "GroupList";
            this.Size = new System.Drawing.Size(540, 60);
            ((System.ComponentModel.ISupportInitialize)(this.imgThumbnail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgLoading)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
