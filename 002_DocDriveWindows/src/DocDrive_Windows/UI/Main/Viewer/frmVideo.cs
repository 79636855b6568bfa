/*
 * Plays a video document in its own window. When the window is first shown, it logs the open, and
 * for a non-guest session it verifies expiry behind a modal progress dialog. Only a valid document
 * gets its stored file opened as a stream and unpacked into a playable video file. An expired
 * document is removed from the shelf and the window closes; otherwise the minimized window is
 * maximized and playback starts. Closing stops the player, then releases the stream and the
 * unpacked file on a background thread.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Factory;
using DocDrive_Windows.UI.Main.LoadingForm;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Operation;
using Microsoft.Win32;
using System.Threading;
using DocDrive_Windows.Service;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.PubSubService.Event;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.WebAPI;

namespace DocDrive_Windows.UI.Main.Viewer
{
    public partial class frmVideo : CustomMetroForm
    {
        private string _url;
        private string urlVideo;
        private DocumentResponse _document;
        private CustomFileStream _fileStream;

        public frmVideo(DocumentResponse document)
        {
            this.InitializeComponent();
            _document = document;
            // Path of the stored document file under the book directory; it is opened as a stream
            // only after the expiry check passes.
            _url = CommonConst.BOOK_DIR + _document.file;
            this.Text = Path.GetFileNameWithoutExtension(document.displayName);
            this.Icon = FormFactory.GetIconOfTarger();
            ControlsUtils.InitColorButtonAndThemse(this, styleManager);
            this.axWindowsMediaPlayer1.stretchToFit = true;
            // With autoStart on, assigning URL later starts playback without a separate play call.
            this.axWindowsMediaPlayer1.settings.autoStart = true;
            this.Shown += FrmVideo_Shown;
        }

        /// <summary>
        /// Returns true and brings this window forward when doc has the same key as the video
        /// already playing; a null doc returns false.
        /// </summary>
        public bool checkOpened(DocumentResponse doc)
        {
            if (doc != null && _document.key.Equals(doc.key))
            {
                this.Activate();
                return true;
            }
            else
                return false;
        }

        private void FrmVideo_Shown(object sender, EventArgs e)
        {
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
            {
                HitType = HitType.@event,
                Action = GAEventAction.OPEN_FILE + _document.name,
                Category = GAEventCategory.VIEWER_AND_DOCUMENT,
                Label = DateTime.Now.ToString(GAEventLabel.DATETIME_FORMAT)
            });

            //log Open Browse file
            Program.EventAggregator.PublishEvent(new SendLogData()
            {
                loginid = Service.MasterServices.SessionManager.CurrentSession.LoginID,
                managementid = DeviceInfoUtils.GetManagementID(),
                org_code = Service.MasterServices.SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.VIEWER_AND_DOCUMENT,
                Event = GAEventAction.OPEN_FILE + _document.name,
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

            BookshelfManager shelfManager = MasterServices.BookshelfManager;
            if (!MasterServices.SessionManager.IsGuest)
            {
                //check document is expired or not
                ProgressForm progress = new ProgressForm(dialog =>
                {
                    // Runs inside the progress dialog's callback; the stream and video file are
                    // created only when the status after verification is VALID, and urlVideo stays
                    // null otherwise.
                    BookshelfService.VerifyExpiredDocument(dialog, shelfId, _document.key, true, true);
                    if (shelfManager.IsExpiredDocument(_document.key) == DOCSTATUS.VALID)
                    {
                        _fileStream = FileStreamManager.GetFileStream(_url, FileMode.Open, _document.key);
                        urlVideo = _fileStream.CreateVideoFile();
                    }
                }, TextResourceUtils.GetResourceByResourceName("Loading"));
                // ShowDialog blocks this handler until the progress dialog closes, so the checks
                // below see the result of the verification.
                progress.ShowDialog();
            }
            // Checked for every session, including guests, who skip the verification above.
            if (shelfManager.IsExpiredDocument(_document.key) == DocConfig.DOCSTATUS.EXPIRED)
            {
                shelfManager.RemoveDocumentItemWhenExpired(_document);
                this.Close();
                return;
            }
            // The designer starts the window minimized; it is maximized only when there is a video
            // to play.
            if (urlVideo != null)
            {
                axWindowsMediaPlayer1.URL = urlVideo;
                this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            }
        }

        private void frmVideo_Load(object sender, EventArgs e)
        {
            //Play video not minimize!!!
            SystemEvents.UserPreferenceChanging += SystemEvents_UserPreferenceChanging;
        }

        /// <summary>
        /// Keeps the window in front whenever a system user preference starts changing.
        /// </summary>
        private void SystemEvents_UserPreferenceChanging(object sender, UserPreferenceChangingEventArgs e)
        {
            this.BringToFront();
        }

        private void frmVideo_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops playback before the window and its player are torn down.
            axWindowsMediaPlayer1.Ctlcontrols.stop();
        }

        private void frmVideo_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            try
            {
                // Closing the stream and removing the unpacked file run on a separate thread so
                // the UI is not held up. The file is removed only if it was created, which also
                // means the stream was opened. Exceptions on that thread are not caught by the
                // surrounding try.
                new Thread(() =>
                {
                    FileStreamManager.CloseFileStream(_fileStream);
                    if (urlVideo != null)
                    {
                        _fileStream.RemoveVideoFile(urlVideo);
                    }
                }).Start();
                FormFactory.ReleaseVideoForm();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            // Removed because SystemEvents is static and would otherwise keep a reference to this
            // closed form.
            SystemEvents.UserPreferenceChanging -= SystemEvents_UserPreferenceChanging;
        }
    }
}
