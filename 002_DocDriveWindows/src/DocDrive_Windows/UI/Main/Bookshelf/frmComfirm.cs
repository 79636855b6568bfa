/*
 * Shows a small dialog with three buttons that controls one document download. The button that
 * closes it tells the caller the choice through DialogResult: OK for the stop/cancel button, No
 * for pause and None for close. Once Document is assigned, the form subscribes to that document's
 * StateChanged event. On each change it relabels and enables or disables the buttons through
 * ConfigFeatures, marshalled to the UI thread by InvokeSetValue. The subscription is removed when
 * the form closes. CloseSafe lets a background thread hide and close the dialog.
 */
using System;
using MetroFramework.Forms;
using DocDrive_Windows.Factory;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Utils;
using System.Drawing;

namespace DocDrive_Windows.UI.Main.Bookshelf
{
    public partial class frmComfirm : DocDrive_Windows.CustomControl.CustomMetroForm
    {
        /// <summary>
        /// Keeps the width from the designer resources, so the Load handler leaves the size
        /// unchanged.
        /// </summary>
        public frmComfirm()
        {
            InitializeComponent();
            this.Icon = FormFactory.GetIconOfTarger();
            this._width = this.Width;
            ControlsUtils.InitColorButtonAndThemse(this, this.styleManager);
            this.UpdateTextResource();
        }
        /// <summary>
        /// The given width is stored and only applied in the Load handler, after the designer
        /// layout, so it overrides the resource width.
        /// </summary>
        public frmComfirm(int width)
        {
            InitializeComponent();
            this.Icon = FormFactory.GetIconOfTarger();
            this._width = width;
            ControlsUtils.InitColorButtonAndThemse(this, this.styleManager);
            this.UpdateTextResource();
        }
        #region Utils Methods

        private void UpdateTextResource()
        {
            this.Text = TextResourceUtils.GetResourceByResourceName("downloadForm");
            this.btnStop.Text = TextResourceUtils.GetResourceByResourceName("Cancel");
            this.btnPause.Text = TextResourceUtils.GetResourceByResourceName("Pause");
            this.btnCancel.Text = TextResourceUtils.GetResourceByResourceName("Close");
        }

        #endregion Utils Methods
        /// <summary>
        /// Sets None explicitly so the caller can tell this plain close apart from OK (stop) and No
        /// (pause).
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.None;
            this.Close();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void btnPause_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.No;
            this.Close();
        }

        /// <summary>
        /// Both action buttons get a new font at their current size, and the width chosen in the
        /// constructor is applied here.
        /// </summary>
        private void frmComfirm_Load(object sender, EventArgs e)
        {
            this.btnPause.Font = new System.Drawing.Font("ＭＳ ゴシック", this.btnPause.Font.Size, System.Drawing.FontStyle.Regular);
            this.btnStop.Font = new System.Drawing.Font("ＭＳ ゴシック", this.btnStop.Font.Size, System.Drawing.FontStyle.Regular);
            this.Width = this._width;
        }

        /// <summary>
        /// Maps a download state to button text and enablement. Pause becomes Resume when paused.
        /// While Building, both buttons are disabled. Download and Retry allow only cancel. Error
        /// and Expired turn the stop button into DownloadAgain. Any other state leaves the buttons
        /// as they are.
        /// </summary>
        private void ConfigFeatures(DownloaderState state)
        {
            switch (state)
            {
                case DownloaderState.Working:
                    this.btnPause.Text = TextResourceUtils.GetResourceByResourceName("Pause");
                    this.btnStop.Text = TextResourceUtils.GetResourceByResourceName("Cancel");
                    this.btnPause.Enabled = true;
                    this.btnStop.Enabled = true;
                    break;

                case DownloaderState.Building:
                    this.btnStop.Enabled = false;
                    this.btnPause.Enabled = false;
                    break;

                case DownloaderState.Pausing:
                    this.btnPause.Text = TextResourceUtils.GetResourceByResourceName("Resume");
                    this.btnStop.Text = TextResourceUtils.GetResourceByResourceName("Cancel");
                    this.btnPause.Enabled = true;
                    this.btnStop.Enabled = true;
                    break;

                case DownloaderState.Dowload:
                case DownloaderState.Retry:
                    this.btnPause.Text = TextResourceUtils.GetResourceByResourceName("Pause");
                    this.btnPause.Enabled = false;
                    this.btnStop.Enabled = true;
                    this.btnStop.Text = TextResourceUtils.GetResourceByResourceName("Cancel");
                    break;

                case DownloaderState.Error:
                case DownloaderState.Expired:
                    this.btnPause.Text = TextResourceUtils.GetResourceByResourceName("Resume");
                    this.btnPause.Enabled = false;
                    this.btnStop.Enabled = true;
                    this.btnStop.Text = TextResourceUtils.GetResourceByResourceName("DownloadAgain");
                    break;

                default:
                    break;
            }
        }

        #region Fields And Properties

        /// <summary>
        /// The document being tracked. Once set, it is never replaced.
        /// </summary>
        DocumentResponse _doc;
        /// <summary>
        /// Target form width used at Load, taken from the constructor argument or the designer
        /// width.
        /// </summary>
        int _width;
        public DocumentResponse Document
        {
            get { return _doc; }
            set
            {
                // Only the first assignment takes effect, so the form never subscribes to two
                // documents at once. ConfigFeatures runs immediately so the buttons match the
                // current state before any event arrives.
                if (this._doc == null)
                {
                    _doc = value;
                    ConfigFeatures(_doc.State);

                    _doc.StateChanged += new DocumentResponse.OnStateChanged(doc_StateChanged);
                }
            }
        }

        #endregion Fields And Properties

        /// <summary>
        /// Treats the sender as the new DownloaderState and applies it on the UI thread.
        /// </summary>
        private void doc_StateChanged(System.Object sender, System.EventArgs e)
        {

            InvokeSetValue((() =>
            {
                this.ConfigFeatures((DownloaderState)sender);
            }));

        }

        #region Thread Save

        /// <summary>
        /// Off the UI thread the action is queued with BeginInvoke and runs later without waiting.
        /// On the UI thread it runs at once. Any exception thrown here is swallowed.
        /// </summary>
        public void InvokeSetValue(System.Action action)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(action);
                }
                else
                {
                    action();
                }
            }
            catch { }
        }

        /// <summary>
        /// Hides the form and resets its minimum size and location before Close, all on the UI
        /// thread.
        /// </summary>
        public void CloseSafe()
        {
            InvokeSetValue((() =>
                {
                    this.Visible = false;
                    this.MinimumSize = new Size(0, 0);
                    this.DesktopLocation = new Point(0, 0);
                    this.Close();
                }));
        }

        #endregion Thread Save

        /// <summary>
        /// Detaches the StateChanged handler so the document stops calling into the closed form.
        /// Errors during removal are ignored.
        /// </summary>
        private void frmComfirm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            try
            {
                if (this._doc != null)
                {
                    this._doc.StateChanged -= new DocumentResponse.OnStateChanged(doc_StateChanged);
                }
            }
            catch
            {
            }
        }
    }
}
