/*
 * A WinForms user control that shows one document as a cover on a bookshelf: a thumbnail picture,
 * a title label, a small status icon centered on the picture and a progress bar. The constructor
 * builds the layout, lays the status icon over the picture, sends clicks from every part to one
 * handler and loads the cover through CreateThumb. A cached thumbnail is scaled to fit the
 * picture's maximum size, bottom-aligned and centered, and the title is centered under it. Without
 * one, a per-extension icon is shown at the default size and location. Download state changes
 * arrive in willchange and switch the icon and progress bar, and ResetUI reloads the cover after
 * the parent shelf form's removeUI is called.
 */
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Service;
using static DocDrive_Windows.Service.MasterServices;
using DocDrive_Windows.Utils;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DocDrive_Windows
{
    public class GroupCovers : GroupBookShelfBase
    {
        /// <summary>
        /// Together with THUMBNAIL_WIDTH_MAX this becomes imgThumbnail.MaximumSize, the 171x185 box
        /// that UpdateImageThumbnail scales every cover into.
        /// </summary>
        private const int THUMBNAIL_HEIGHT_MAX = 185;
        private const int THUMBNAIL_WIDTH_MAX = 171;

        /// <summary>
        /// Captured after InitializeComponent, so these hold the designer geometry (39,6) and
        /// 133x185. They restore the fallback icon and serve as the bottom line that scaled covers
        /// align to.
        /// </summary>
        private Point _defaultLocation;
        private Size _defaultSize;
        /// <summary>
        /// Status overlay icon, a child of imgThumbnail. It stays hidden until a download state in
        /// willchange or register shows it.
        /// </summary>
        private DocDrive_Windows.CustomControl.MyPicture pict;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.TableLayoutPanel mainLayout;
        private DocDrive_Windows.CustomControl.MyPanel panel1;
        public DocDrive_Windows.CustomControl.MyPicture imgThumbnail;
        private DocDrive_Windows.CustomControl.MyPanel panel2;
        private DocDrive_Windows.CustomControl.MyLabel lblTitle;

        public GroupCovers(Model.WebResponse.DocumentResponse _doc) : base(_doc)
        {
            // Must run first, because every control touched below is created there.
            InitializeComponent();
            pict = new CustomControl.MyPicture();
            this.pict.Location = new System.Drawing.Point(54, 80);

            this.pict.Size = new System.Drawing.Size(24, 24);

            this.pict.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pict.Visible = false;
            this.imgThumbnail.Controls.Add(this.pict);
            // Centers the overlay in the picture. Only pict is a child of imgThumbnail, and
            // (133-24)/2=54 and (185-24)/2=80 match its preset location.
            foreach (Control item in imgThumbnail.Controls)
            {
                int x = (imgThumbnail.Width - item.Width) / 2;
                int y = (imgThumbnail.Height - item.Height) / 2;

                item.Location = new Point(x, y);
            }
            // Every visible part routes its clicks to the same handler, so a click anywhere on the
            // cover behaves the same.
            this.lblTitle.MouseClick += OnPnlCoverClicked;
            pict.MouseClick += OnPnlCoverClicked;
           
            this.progressBar.MouseClick += OnPnlCoverClicked;
            this.imgThumbnail.MouseClick += OnPnlCoverClicked;
            this.MouseClick += OnPnlCoverClicked;
            this.imgThumbnail.Root = this;
            lblTitle.Root = this;
            panel1.Root = this;
            progressBar.Root = this;
            panel2.Root = this;
            pict.Root = this;
            Root = this;
            // Taken before CreateThumb, because UpdateImageThumbnail changes the picture's size
            // and location.
            _defaultLocation = imgThumbnail.Location;
            _defaultSize = imgThumbnail.Size;

            lblTitle.ForeColor = Operation.ThemseManager.TEXT_COLOR_GROUP_COVER;

            CreateThumb();
        }

        public void CreateThumb()
        {
            // Once a real thumbnail is shown this call does nothing; the fallback branches leave
            // the flag false, so a later call tries again.
            if (_hasThumbnail) return;
            if (FileUtils.CheckExists(_document))
            {
                // A null image here means no thumbnail is cached for an existing file, and the
                // branch below falls back to the extension icon.
                var image = 
                    
                    ThumbnailUtils.
                    GetThumbnail(_document.file, _document.key);
                
                if (image == null)
                {
                    imgThumbnail.Image = ThumbnailUtils.GetImageThumb(_document.ext);
                   	InvokeSetValue(imgThumbnail, "Size", _defaultSize);
                   	InvokeSetValue(imgThumbnail, "Location", _defaultLocation);
                   	// Centers the title under the picture. With the defaults, 39 + 133/2 - 120/2 =
                   	// 39 + 66 - 60 = 45.
                   	InvokeSetValue(lblTitle, "Location", new Point(imgThumbnail.Location.X + imgThumbnail.Width / 2 - lblTitle.Width / 2, lblTitle.Location.Y));
                    _hasThumbnail = false;
                }
                else
                {
                    UpdateImageThumbnail(image);
                }
                // Whenever the document's file exists, the state is marked Ended, whether or not a
                // thumbnail image was found.
                _document.State = DownloaderState.Ended;
            }
            else
            {
                imgThumbnail.Image = ThumbnailUtils.GetImageThumb(_document.ext);
               	InvokeSetValue(imgThumbnail, "Size", _defaultSize);
               	InvokeSetValue(imgThumbnail, "Location", _defaultLocation);
               	InvokeSetValue(lblTitle, "Location", new Point(imgThumbnail.Location.X + imgThumbnail.Width / 2 - lblTitle.Width / 2, lblTitle.Location.Y));
                _hasThumbnail = false;
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Composited painting draws all child controls in one double-buffered pass, which
                // keeps the overlaid icon and progress bar from flickering over the picture.
                cp.ExStyle |= 0x02000000;   // WS_EX_COMPOSITED
                return cp;
            }
        }

        private void OnPnlCoverClicked(object sender, MouseEventArgs e)
        {
        	// The control is disabled while the click is handled. Because the catch logs and
        	// swallows any exception, the line at the end always re-enables it.
        	Enabled = false;
        	try
        	{
	            if (e.Button == MouseButtons.Left)
	            {
	                // Both events carry the current screen cursor position as text in their label
	                // or stack_trace field.
	                Program.EventAggregator.PublishEvent(new PubSubService.Event.GoogleAnalyticsEvent { HitType = HitType.@event, Action = GAEventAction.TAP_BOOKSHELF, Category = GAEventCategory.TAP_AT_BOOKSHELF, Label = GAEventLabel.LOCATION + Cursor.Position.X + " ," + Cursor.Position.Y, Value = null });
	                Program.EventAggregator.PublishEvent(new SendLogData { loginid = SessionManager.CurrentSession.LoginID, managementid = DeviceInfoUtils.GetManagementID(), org_code = SessionManager.CurrentSession.Org_Code, contents_code = "", created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT), log_type = GAEventCategory.EVENT, event_type = GAEventCategory.TAP_AT_BOOKSHELF, Event = GAEventAction.TAP_BOOKSHELF, os_version = DocConfigValue.getOSVersion(), app_version = DocConfigValue.getAppVersion(), tenant_name = "", mode = "", stack_trace = GAEventLabel.LOCATION + Cursor.Position.X + " ,"+ Cursor.Position.Y, filter_name = "", document_name = "", page_label = "", keyword = "", label_title = "", pageIndex = "" });
	                
		                Cursor.Current = Cursors.WaitCursor;
		               	// The left button opens the viewer with a wait cursor. The right button
		               	// casts the parent view to frmBookShelfUI, and a failed cast or null
		               	// parent lands in the catch.
		               	Start_Viewer(null);
	            }
	            else if (e.Button == MouseButtons.Right)
	            {
	                ((UI.Main.Bookshelf.frmBookShelfUI)_parentView).CreateMenu(_document);
	            }
        	}
        	catch(Exception ex)
        	{
        		DLog.Writer.Error(ex, "");
        	}
        	Enabled = true;
        }


        /// <summary>
        /// Passes straight through to the label. It is AutoSize with a maximum width of 129 and no
        /// height limit, so long titles wrap downward.
        /// </summary>
        [Category("Appearance"), Description("The text displayed by the control."), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public string TextShow
        {
            get
            {
                return lblTitle.Text;
            }
            set
            {
                lblTitle.Text = value;
            }
        }

        /// <summary>
        /// The tooltip is stored on the shared toolTip per control, here keyed by imgThumbnail.
        /// </summary>
        [Category("Appearance"), Description("Set Tooltip for image"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public string ToolTipImage
        {
            get
            {
                return this.toolTip.GetToolTip(this.imgThumbnail);
            }
            set
            {
                this.toolTip.SetToolTip(this.imgThumbnail, value);
            }
        }

        [Category("Appearance"), Description("Set Tooltip for Title"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public string ToolTipTitle
        {
            get
            {
                return this.toolTip.GetToolTip(this.lblTitle);
            }
            set
            {
                this.toolTip.SetToolTip(this.lblTitle, value);
            }
        }
        /// <summary>
        /// Only a boxed DownloaderState sender is handled. Prepared is ignored entirely, so the
        /// overlay keeps whatever it showed before.
        /// </summary>
        override protected void willchange(object sender, EventArgs e)
        {
            if (sender is DownloaderState)
            {
                DownloaderState state = (DownloaderState)sender;
                if (state == DownloaderState.Prepared) return;
                // Working also copies the document's Percent into the bar. Error, Abort, Ended and
                // Canceled reset the bar to 0. Deleting, Deleted and any other state change
                // nothing.
                InvokeSetValue( new Action(()=>{
                    switch (state)
                    {
                        case DownloaderState.Working:
                            pict.Image = global::DocDrive_Windows.Properties.Resources.Loading;
                            pict.Visible = true;
                            progressBar.Visible = true;
                            this.progressBar.Value = this._document.Percent;
                            break;
                        case DownloaderState.Dowload:
                        case DownloaderState.Resume:
                        case DownloaderState.Retry:
                            pict.Image = global::DocDrive_Windows.Properties.Resources.Loading;
                            pict.Visible = true;
                            progressBar.Visible = true;
                            break;
                        case DownloaderState.Pausing:
                            pict.Image = global::DocDrive_Windows.Properties.Resources.ic_pause;
                            pict.Visible = true;
                            progressBar.Visible = true;
                            break;
                        case DownloaderState.Building:
                             pict.Image = global::DocDrive_Windows.Properties.Resources.Loading;
                            pict.Visible = true;
                            progressBar.Visible = false;
                            break;
                        case DownloaderState.Error:
                            pict.Image = global::DocDrive_Windows.Properties.Resources.error;
                            pict.Visible = true;
                            progressBar.Visible = false;
                            this.progressBar.Value = 0;
                            break;
                        case DownloaderState.Abort:
                            pict.Visible = false;
                            progressBar.Visible = false;
                            this.progressBar.Value = 0;
                            break;
                        case DownloaderState.Ended:
                        case DownloaderState.Canceled:
                            pict.Visible = false;
                            progressBar.Visible = false;
                            this.progressBar.Value = 0;
                            break;
                        case DownloaderState.Expired:
                            pict.Image = global::DocDrive_Windows.Properties.Resources.expired;
                            pict.Visible = true;
                            progressBar.Visible = false;
                            break;
                        case DownloaderState.Deleting:
                        case DownloaderState.Deleted:
                            break;
                        default:
                            break;
                    }
                }));
            }
        }
        public DownloaderState GetState()
        {
            return this._document.State;
        }

        [Category("Appearance"), Description("Image for Thumbnail"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public override void UpdateImageThumbnail(Image img)
        {
            try
            {
                // Set before any work; the catch clears it again so CreateThumb will retry.
                _hasThumbnail = true;
                Size imgSize;
                if (imgThumbnail.MaximumSize.Width != 0 &&
                    imgThumbnail.MaximumSize.Height != 0)
                {
                    float imgAttrX = (float)img.Width / imgThumbnail.MaximumSize.Width;
                    float imgAttrY = (float)img.Height / imgThumbnail.MaximumSize.Height;

                    float resizeFactor = (imgAttrX > imgAttrY) ? imgAttrX : imgAttrY;
                    // The factor is 0 only for a 0x0 image, which is then kept at its own size
                    // instead of dividing by zero.
                    imgSize = (resizeFactor != 0) ? new Size((int)(img.Width / resizeFactor), (int)(img.Height / resizeFactor)) : new Size(img.Width, img.Height);
                }
                else
                {
                    imgSize = new Size(img.Width, img.Height);
                }


                InvokeSetValue(imgThumbnail, "Width", imgSize.Width);
                InvokeSetValue(imgThumbnail, "Height", imgSize.Height);

                // Centers the picture horizontally in panel1 and aligns its bottom with the
                // default area. For 171x128 that gives 210/2 - 171/2 = 20 and 6 + (185 - 128) =
                // 63.
                int px = panel1.Width / 2 - imgThumbnail.Width / 2;
                int py = _defaultLocation.Y + (_defaultSize.Height - imgThumbnail.Height);

                InvokeSetValue(imgThumbnail, "Location", new Point(px, py));
                InvokeSetValue(lblTitle, "Location", new Point(imgThumbnail.Location.X + imgThumbnail.Width / 2 - lblTitle.Width / 2, lblTitle.Location.Y));

                imgThumbnail.Image = img;
                // MP4 covers get a black background; ResetUI puts it back to transparent.
                if (_document.ext.ToUpper() == "MP4") imgThumbnail.BackColor = Color.Black;

                // The picture's size changed, so the overlay icon is centered again.
                foreach (Control item in imgThumbnail.Controls)
                {
                    int x = (imgThumbnail.Width - item.Width) / 2;
                    int y = (imgThumbnail.Height - item.Height) / 2;

                    item.Location = new Point(x, y);
                }
            }
            catch (InvalidOperationException ex) {
                _hasThumbnail = false;
                DLog.Writer.Error(ex, "");
            }
        }
        public Image GetImage()
        {
            return imgThumbnail.Image;
        }

        #region Publis Properties
        /// <summary>
        /// The cover's click and ResetUI code casts this view to frmBookShelfUI.
        /// </summary>
        public MetroFramework.Forms.MetroForm ParentView
        {
            get { return _parentView; }
            set { _parentView = value; }
        }
        public Model.WebResponse.DocumentResponse GetDocument()
        {
            return _document;
        }


        /// <summary>
        /// Returns the same image as GetImage.
        /// </summary>
        public Image ImageCusor { get => imgThumbnail.Image; }
        #endregion
        /// <summary>
        /// Unlike CreateThumb this ignores _hasThumbnail. It first calls the parent's removeUI with
        /// this control, so the parent must be a frmBookShelfUI.
        /// </summary>
        public override void ResetUI()
        {
            ((UI.Main.Bookshelf.frmBookShelfUI)_parentView).removeUI(this);
            if (FileUtils.CheckExists(_document))
            {
                var image = ThumbnailUtils.GetThumbnail(_document.file, _document.key);
                // If no cached thumbnail is found, the current picture is left as it is, but the
                // state still becomes Ended.
                if (image != null)
                {
                    UpdateImageThumbnail(image);
                }
                _document.State = DownloaderState.Ended;
            }
            else
            {
                // Restores the extension icon, default geometry and transparent background, and
                // marks the document Prepared, which willchange ignores.
                InvokeSetValue(new Action(() =>
                {
                    imgThumbnail.Image = ThumbnailUtils.GetImageThumb(_document.ext);
                    _hasThumbnail = false;
                    imgThumbnail.Location = _defaultLocation;
                    imgThumbnail.Size = _defaultSize;
                    imgThumbnail.BackColor = System.Drawing.Color.Transparent;
                    lblTitle.Location = new Point(imgThumbnail.Location.X + imgThumbnail.Width / 2 - lblTitle.Width / 2, lblTitle.Location.Y);
                    _document.State = DownloaderState.Prepared;
                }));
            }
            // Runs on both paths so the overlay matches the picture's final size.
            foreach (Control item in imgThumbnail.Controls)
            {
                int x = (imgThumbnail.Width - item.Width) / 2;
                int y = (imgThumbnail.Height - item.Height) / 2;
                item.Location = new Point(x, y);
            }
        }

        public void SetVisiable(bool visiable)
        {
            InvokeSetValue(this, "Visible", visiable);
        }

        /// <summary>
        /// The designer sets OwnerDraw, so drawing is left to ControlsUtils.
        /// </summary>
        private void toolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            ControlsUtils.ToolTip_Draw(toolTip, sender, e);
        }
        /// <summary>
        /// Syncs the bar to the current Percent after base registration and, for a document already
        /// Working, shows the loading icon and bar at once.
        /// </summary>
        public override void register()
        {
            base.register();
            InvokeSetValue(progressBar, "Value", this._document.Percent);
            if (DownloaderState.Working == this._document.State)
            {
                pict.Image = global::DocDrive_Windows.Properties.Resources.Loading;
                pict.Visible = true;
                progressBar.Visible = true;
            }
        }
        /// <summary>
        /// The loops reach the direct children: progressBar and imgThumbnail in panel1, lblTitle in
        /// panel2. pict sits inside imgThumbnail, so it is added by name. removeMouseDown mirrors
        /// this list exactly, so each subscription is undone.
        /// </summary>
        public override void setMouseDown(MouseEventHandler e)
        {
            foreach (var item in this.panel1.Controls)
            {
                ((Control)item).MouseDown += e;
            }

            foreach (var item in this.panel2.Controls)
            {
                ((Control)item).MouseDown += e;
            }
            this.MouseDown += e;
            this.panel1.MouseDown += e;
            this.pict.MouseDown += e;
            this.lblTitle.MouseDown += e;
        }

        public override void removeMouseDown(MouseEventHandler e)
        {
            foreach (var item in this.panel1.Controls)
            {
                ((Control)item).MouseDown -= e;
            }

            foreach (var item in this.panel2.Controls)
            {
                ((Control)item).MouseDown -= e;
            }
            this.MouseDown -= e;
            this.panel1.MouseDown -= e;
            this.pict.MouseDown -= e;
            this.lblTitle.MouseDown -= e;
        }

     
        /// <summary>
        /// Attached to panel1.Click in InitializeComponent. It publishes the same two events as a
        /// left click, with "x." and "y." prefixes in the analytics label, but does not open the
        /// viewer.
        /// </summary>
        private void panel1_Click(object sender, EventArgs e)
        {
            Program.EventAggregator.PublishEvent(new PubSubService.Event.GoogleAnalyticsEvent { HitType = HitType.@event, Action = GAEventAction.TAP_BOOKSHELF, Category = GAEventCategory.TAP_AT_BOOKSHELF, Label = GAEventLabel.LOCATION + "x." + Cursor.Position.X + " ,y." + Cursor.Position.Y, Value = null });
            Program.EventAggregator.PublishEvent(new SendLogData { loginid = SessionManager.CurrentSession.LoginID, managementid = DeviceInfoUtils.GetManagementID(), org_code = SessionManager.CurrentSession.Org_Code, contents_code = "", created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT), log_type = GAEventCategory.EVENT, event_type = GAEventCategory.TAP_AT_BOOKSHELF, Event = GAEventAction.TAP_BOOKSHELF, os_version = DocConfigValue.getOSVersion(), app_version = DocConfigValue.getAppVersion(), tenant_name = "", mode = "", stack_trace = GAEventLabel.LOCATION + Cursor.Position.X + " ," + Cursor.Position.Y, filter_name = "", document_name = "", page_label = "", keyword = "", label_title = "", pageIndex = "" });
            

        }

        /// <summary>
        /// The components container owns the toolTip, so disposing it releases the tooltip as well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 210x244 one-column table: the first row, sized by percent, holds panel1 with
        /// the progress bar and picture, and a 51-pixel row holds panel2 with the title.
        /// progressBar, which this class does not declare, is placed in panel1 here and starts
        /// hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.mainLayout = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new DocDrive_Windows.CustomControl.MyPanel();
            this.imgThumbnail = new DocDrive_Windows.CustomControl.MyPicture();
            this.panel2 = new DocDrive_Windows.CustomControl.MyPanel();
            this.lblTitle = new DocDrive_Windows.CustomControl.MyLabel();
            this.mainLayout.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgThumbnail)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.toolTip.OwnerDraw = true;
            this.toolTip.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.toolTip_Draw);
            // 
            // mainLayout
            // 
            this.mainLayout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.mainLayout.BackColor = System.Drawing.Color.Transparent;
            this.mainLayout.ColumnCount = 1;
            this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLayout.Controls.Add(this.panel1, 0, 0);
            this.mainLayout.Controls.Add(this.panel2, 0, 1);
            this.mainLayout.Location = new System.Drawing.Point(0, 0);
            this.mainLayout.Name = "mainLayout";
            this.mainLayout.RowCount = 2;
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.mainLayout.Size = new System.Drawing.Size(210, 244);
            this.mainLayout.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.progressBar);
            this.panel1.Controls.Add(this.imgThumbnail);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.IsAutoClose = false;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Root = null;
            this.panel1.Size = new System.Drawing.Size(210, 193);
            this.panel1.TabIndex = 1;
            this.panel1.Click += new System.EventHandler(this.panel1_Click);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(65, 134);
            this.progressBar.Name = "progressBar";
            this.progressBar.Root = null;
            this.progressBar.Size = new System.Drawing.Size(77, 10);
            this.progressBar.Style = MetroFramework.MetroColorStyle.Blue;
            this.progressBar.TabIndex = 26;
            this.progressBar.Visible = false;
            // 
            // imgThumbnail
            // 
            this.imgThumbnail.BackColor = System.Drawing.Color.Transparent;
            this.imgThumbnail.Location = new System.Drawing.Point(39, 6);
            this.imgThumbnail.Name = "imgThumbnail";
            this.imgThumbnail.Root = null;
            this.imgThumbnail.MaximumSize = new System.Drawing.Size(THUMBNAIL_WIDTH_MAX, THUMBNAIL_HEIGHT_MAX);
            this.imgThumbnail.Size = new System.Drawing.Size(133, THUMBNAIL_HEIGHT_MAX);
            this.imgThumbnail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgThumbnail.TabIndex = 0;
            this.imgThumbnail.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.lblTitle);
            this.panel2.IsAutoClose = false;
            this.panel2.Location = new System.Drawing.Point(3, 196);
            this.panel2.Name = "panel2";
            this.panel2.Root = null;
            this.panel2.Size = new System.Drawing.Size(204, 34);
            this.panel2.TabIndex = 2;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Location = new System.Drawing.Point(42, 5);
            this.lblTitle.MaximumSize = new System.Drawing.Size(129, 0);
            this.lblTitle.MinimumSize = new System.Drawing.Size(120, 26);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Root = null;
            this.lblTitle.Size = new System.Drawing.Size(120, 26);
            this.lblTitle.TabIndex = 30;
            this.lblTitle.Text = "name";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // GroupCovers
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.mainLayout);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "GroupCovers";
            this.Size = new System.Drawing.Size(210, 230);
            this.mainLayout.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgThumbnail)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }

    }
}
