using DocDrive_Windows.CustomControl;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.UI.Main.Bookshelf;
using DocDrive_Windows.Utils;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DocDrive_Windows
{
    /// <summary>
    /// Tile-mode shelf item: thumbnail on the left, title and information on the right, with the
    /// same download state icons and progress as the cover and list items.
    /// </summary>
    public class GroupTiles : GroupBookShelfBase
    {
        private MyPicture imgThumbnail;
        private MyPicture imgLoading;
        private MyLabel lblTitle;
        private MyLabel info;

        public GroupTiles(DocumentResponse document) : base(document)
        {
            InitializeComponent();
            this.imgThumbnail.Root = this;
            this.imgLoading.Root = this;
            this.lblTitle.Root = this;
            this.info.Root = this;
            this.progressBar.Root = this;
            this.Root = this;
            foreach (Control c in Controls)
            {
                c.MouseClick += OnTileClicked;
            }
            this.MouseClick += OnTileClicked;
            CreateThumb();
        }

        public MetroFramework.Forms.MetroForm ParentView
        {
            get { return _parentView; }
            set { _parentView = value; }
        }

        public string TextShow
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        public string TextInfo
        {
            get { return info.Text; }
            set { info.Text = value; }
        }

        public void CreateThumb()
        {
            if (_hasThumbnail)
            {
                return;
            }
            Image image = null;
            if (FileUtils.CheckExists(_document))
            {
                image = ThumbnailUtils.GetThumbnail(_document.file, _document.key);
                _document.State = DownloaderState.Ended;
            }
            if (image != null)
            {
                UpdateImageThumbnail(image);
            }
            else
            {
                imgThumbnail.Image = ThumbnailUtils.GetImageThumb(_document.ext);
                _hasThumbnail = false;
            }
        }

        private void OnTileClicked(object sender, MouseEventArgs e)
        {
            this.Enabled = false;
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    Start_Viewer(null);
                }
                else if (e.Button == MouseButtons.Right)
                {
                    ((frmBookShelfUI)_parentView).CreateMenu(_document);
                }
            }
            catch (Exception ex)
            {
                DLog.Writer.Error(ex, "");
            }
            this.Enabled = true;
        }

        public override void UpdateImageThumbnail(Image img)
        {
            _hasThumbnail = true;
            InvokeSetValue(new Action(() =>
            {
                imgThumbnail.Image = img;
                if (_document.ext.ToUpper() == "MP4")
                {
                    imgThumbnail.BackColor = Color.Black;
                }
                imgThumbnail.BorderStyle = BorderStyle.FixedSingle;
            }));
        }

        public override void ResetUI()
        {
            ((frmBookShelfUI)_parentView).removeUI(this);
            if (FileUtils.CheckExists(_document))
            {
                Image image = ThumbnailUtils.GetThumbnail(_document.file, _document.key);
                if (image != null)
                {
                    UpdateImageThumbnail(image);
                }
                _document.State = DownloaderState.Ended;
            }
            else
            {
                InvokeSetValue(new Action(() =>
                {
                    imgThumbnail.Image = ThumbnailUtils.GetImageThumb(_document.ext);
                    _hasThumbnail = false;
                    imgThumbnail.BorderStyle = BorderStyle.None;
                    imgThumbnail.BackColor = Color.Transparent;
                    _document.State = DownloaderState.Prepared;
                }));
            }
        }

        protected override void willchange(object sender, EventArgs e)
        {
            if (!(sender is DownloaderState))
            {
                return;
            }
            DownloaderState state = (DownloaderState)sender;
            if (state == DownloaderState.Prepared)
            {
                return;
            }
            InvokeSetValue(new Action(() =>
            {
                switch (state)
                {
                    case DownloaderState.Working:
                        progressBar.Visible = true;
                        progressBar.Value = _document.Percent;
                        break;
                    case DownloaderState.Dowload:
                    case DownloaderState.Resume:
                    case DownloaderState.Retry:
                        progressBar.Visible = true;
                        imgLoading.Visible = false;
                        break;
                    case DownloaderState.Pausing:
                        imgLoading.Image = global::DocDrive_Windows.Properties.Resources.ic_pause;
                        imgLoading.Visible = true;
                        progressBar.Visible = true;
                        break;
                    case DownloaderState.Building:
                        imgLoading.Image = global::DocDrive_Windows.Properties.Resources.Loading;
                        imgLoading.Visible = true;
                        progressBar.Visible = false;
                        break;
                    case DownloaderState.Error:
                        imgLoading.Image = global::DocDrive_Windows.Properties.Resources.error;
                        imgLoading.Visible = true;
                        progressBar.Visible = false;
                        progressBar.Value = 0;
                        break;
                    case DownloaderState.Abort:
                    case DownloaderState.Ended:
                    case DownloaderState.Canceled:
                        imgLoading.Visible = false;
                        progressBar.Visible = false;
                        progressBar.Value = 0;
                        break;
                    case DownloaderState.Expired:
                        imgLoading.Image = global::DocDrive_Windows.Properties.Resources.expired;
                        imgLoading.Visible = true;
                        progressBar.Visible = false;
                        break;
                }
            }));
        }

        public override void register()
        {
            base.register();
            InvokeSetValue(progressBar, "Value", _document.Percent);
            if (DownloaderState.Working == _document.State)
            {
                progressBar.Visible = true;
                imgLoading.Visible = false;
            }
        }

        public override void setMouseDown(MouseEventHandler e)
        {
            foreach (Control c in Controls)
            {
                c.MouseDown += e;
            }
            this.MouseDown += e;
        }

        public override void removeMouseDown(MouseEventHandler e)
        {
            foreach (Control c in Controls)
            {
                c.MouseDown -= e;
            }
            this.MouseDown -= e;
        }

        private void InitializeComponent()
        {
            this.imgThumbnail = new MyPicture();
            this.imgLoading = new MyPicture();
            this.lblTitle = new MyLabel();
            this.info = new MyLabel();
            this.SuspendLayout();
            this.imgThumbnail.Location = new Point(8, 8);
            this.imgThumbnail.Size = new Size(86, 114);
            this.imgThumbnail.SizeMode = PictureBoxSizeMode.Zoom;
            this.imgLoading.BackColor = Color.Transparent;
            this.imgLoading.Location = new Point(38, 52);
            this.imgLoading.Size = new Size(26, 26);
            this.imgLoading.SizeMode = PictureBoxSizeMode.StretchImage;
            this.imgLoading.Visible = false;
            this.progressBar.Location = new Point(14, 100);
            this.progressBar.Size = new Size(74, 10);
            this.progressBar.Style = MetroFramework.MetroColorStyle.Blue;
            this.progressBar.Visible = false;
            this.lblTitle.AutoSize = false;
            this.lblTitle.BackColor = Color.Transparent;
            this.lblTitle.Font = new Font(this.Font, FontStyle.Bold);
            this.lblTitle.Location = new Point(104, 12);
            this.lblTitle.Size = new Size(168, 60);
            this.info.AutoSize = false;
            this.info.BackColor = Color.Transparent;
            this.info.Location = new Point(104, 80);
            this.info.Size = new Size(168, 40);
            this.Controls.Add(this.imgLoading);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.imgThumbnail);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.info);
            this.imgLoading.BringToFront();
            this.progressBar.BringToFront();
            this.Margin = new Padding(0);
            this.Name = "GroupTiles";
            this.Size = new Size(280, 130);
            this.ResumeLayout(false);
        }
    }
}
