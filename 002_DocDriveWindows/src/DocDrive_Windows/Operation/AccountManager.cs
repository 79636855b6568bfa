/*
 * Drives the account lifecycle of the client: signing in with a login ID and key, signing in as a
 * guest from a bundled or downloaded book zip, and signing out, which wipes the local book folder
 * and database tables and then exits the application. Login calls the web API synchronously. Only
 * when the account status on the MasterServices instance reads AUTHED afterwards does it publish
 * analytics and log events and open the bookshelf form. UpdateAccountStatus records status changes
 * and shows one error dialog at a time, forcing a logout when a signed-in user confirms it.
 * Signed-in logout waits for a LogOutEvent delivered to OnEventHandler before clearing, while
 * guest and forced logout clear at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Utils;
using DocDrive_Windows.WebAPI;
using System.Windows.Forms;
using DocDrive_Windows.Database;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Service;
using static DocDrive_Windows.Service.MasterServices;
using DocDrive_Windows.Utils.Download;
using DocDrive_Windows.UI.Main.Login;
using DocDrive_Windows.Factory;
using DocDrive_Windows.PubSubService;
using System.IO;
using DocDrive_Windows.PubSubService.Event;
using Parser;
using static DocDrive_Windows.DLog;
using MetroFramework;
using DocDrive_Windows_Lib.Utils;

namespace DocDrive_Windows.Operation
{
    /// <summary>
    /// Logout subscribes this instance to LogOutEvent before sending the logout request, so
    /// OnEventHandler does the local cleanup when that event arrives.
    /// </summary>
    public class AccountManager : ISubscriber<LogOutEvent>
    {
        /// <summary>
        /// Resolved from MasterServices on each access, so it follows whichever SessionManager that
        /// holds at the time.
        /// </summary>
        private static SessionManager SessionManager => Service.MasterServices.SessionManager;
        // To check whether confirm dialog is alredy exist or not
        private bool isComfirmDialogAlreadyExist = false;
        /// <summary>
        /// Set to the trimmed key after every Login call, whether or not it succeeded, and from the
        /// session by ForceLogin; emptied by signed-in Logout and by ForceLogout.
        /// </summary>
        public string LOGIN_KEY { get; set; }
        /// <summary>
        /// File name appended to CommonConst.BOOK_DIR to locate the guest bookshelf JSON that
        /// CreateBookShelfDataSample reads.
        /// </summary>
        public string JSON_PATH = "param.json";

        /// <summary>
        /// Written by UpdateAccountStatus before any dialog is shown; Login resets and later reads
        /// the copy on MasterServices.AccountManager, not necessarily this instance.
        /// </summary>
        public ACCOUNT_STATUS STATUS { get; set; }

        public string GetFormatedLoginKey()
        {
            // A null, empty or shorter key gives an empty string, so an 11-character key yields ""
            // while a 12-character one is reformatted.
            if (!string.IsNullOrEmpty(LOGIN_KEY) && LOGIN_KEY.Length >= 12)
            {
                return StringUtils.ConvertToKeyFormat(this.LOGIN_KEY);
            }
            else return string.Empty;
        }

        /// <summary>
        /// Success callback passed to both API login calls; it stores the returned auth key and
        /// marks the session as signed in.
        /// </summary>
        private void SaveLoginKey(AuthKeyRespone respone)
        {
            SessionManager.UpdateSessionAsLoginSuccess(respone.authkey);
        }

        public void Login(CustomMetroForm context, string loginID, string loginKey, string org_code, bool isKeepKey)
        {
            // Starting from NOAuth means the post-login block below is skipped unless the status
            // becomes AUTHED while the request runs.
            Service.MasterServices.AccountManager.STATUS = ACCOUNT_STATUS.NOAuth;
            // ID, key and organisation code are saved before the request, so they are kept even
            // when sign-in fails.
            SessionManager.SaveKey(loginID, loginKey, org_code, isKeepKey);

            Action<AuthKeyRespone> callback = SaveLoginKey;

            // Check Product Association is Production and target is "eTextService" or TorsaRo
            // We should  use "LoginWithTenant"
            if ((DocConfigValue.GetProductDoc()) == Product.Production)
            {
                // Tenant login applies only to Production builds targeting eTextService or
                // TorsaRo; every other combination uses the plain Login call.
                Target targetApp = DocConfigValue.GetTargetDoc();
                if (targetApp == Target.eTextService || targetApp == Target.TorsaRo)
                {
                    string loginKeyEncrypt;
                    // Only the tenant endpoint receives the AES-256-encrypted key; the plain Login
                    // paths send the trimmed key as typed.
                    StringUtils.Encrypt_AES256(loginKey, out loginKeyEncrypt);

                    // Each API task is waited on with Wait(), so Login blocks its caller until the
                    // request and its callbacks finish.
                    new AccountAPI().LoginWithTenant(context, loginID.Trim(), loginKeyEncrypt.Trim(), org_code, callback, (url, err) => {

                        // The error callback can run off the UI thread, so hiding the form and
                        // showing the message box are marshalled onto the form's thread.
                        context.InvokeInUIThread(
                            (a) =>
                            {
                                context.Hide();
                                MessageBox.Show(context, "Error call " + url + "\n" + err);
                            },
                            null
                        );

                    })
                    .Wait();
                }
                else //DocState "Production"
                {
                    new AccountAPI()
                        .Login(context, loginID.Trim(), loginKey.Trim(), callback,
                               (url, err) =>
                               {
                                   context.InvokeInUIThread(
                                        (a) =>
                                        {
                                            context.Hide();
                                            MessageBox.Show(context, "Error call " + url + "\n" + err);
                                        },
                                        null
                                    );
                               })
                    .Wait();

                }
            }
            else      //DocState "Demo"
            {
                new AccountAPI()
                    .Login(context, loginID.Trim(), loginKey.Trim(), callback,
                               (url, err) =>
                               {
                                   context.InvokeInUIThread(
                                        (a) =>
                                        {
                                            context.Hide();
                                            MessageBox.Show(context, "Error call " + url + "\n" + err);
                                        },
                                        null
                                    );
                               })
                    .Wait();
            }

            // Stored after the request, whichever path ran and whatever the outcome.
            LOGIN_KEY = loginKey.Trim();

            if (Service.MasterServices.AccountManager.STATUS == ACCOUNT_STATUS.AUTHED)
            {
                // Send event  "Open OSVersion And appVersion event to GA"

                Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
                {
                    HitType = HitType.@event,
                    Action = GAEventAction.OPEN_APP,
                    Category = GAEventCategory.OSVERSION_AND_APPVERSION,
                    Label = GAEventLabel.OS_VERSION

                });

                Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
                {
                    HitType = HitType.@event,
                    Action = GAEventAction.OPEN_APP,
                    Category = GAEventCategory.OSVERSION_AND_APPVERSION,
                    Label = GAEventLabel.APP_VERSION

                });

                // Log record sent with the analytics events: login ID and organisation come from
                // the session, the time is UTC in DocConfigValue.DATE_FORMAT, and the fields with
                // no value here are sent as empty strings.
                Program.EventAggregator.PublishEvent(new SendLogData()
                {
                    loginid = SessionManager.CurrentSession.LoginID,
                    managementid = DeviceInfoUtils.GetManagementID(),
                    org_code = SessionManager.CurrentSession.Org_Code,
                    contents_code = "",
                    created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                    log_type = GAEventCategory.EVENT,
                    event_type = GAEventCategory.OSVERSION_AND_APPVERSION,
                    Event = GAEventAction.OPEN_APP,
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
                    pageIndex=""
                });
                // End of sending event : Open OSVersion And appVersion event to GA

                FileUtils.CreateFolder(CommonConst.BOOK_DIR);



                ((frmLogin)FormFactory.GetLoginForm()).BeginInvoke((Action)(() =>
                {
                    // Queued through the login form's BeginInvoke so the bookshelf is created on
                    // that form's UI thread, after Login returns rather than inside it.
                    FormFactory.GetBookShelfForm().Show();
                }
                ));

                Program.EventAggregator.PublishEvent(new UserLoginEvent() { IsSuccess = true });
            }


        }

        /// <summary>
        /// Marks the session signed in with a given auth key without any web request, then takes
        /// LOGIN_KEY from the session.
        /// </summary>
        public void ForceLogin(string authkey)
        {
            SessionManager.UpdateSessionAsLoginSuccess(authkey);
            LOGIN_KEY = SessionManager.CurrentSession.Login_Key;
        }

        /// <summary>
        /// Shared by every logout path: deletes the book files and resets session settings, then
        /// rewrites the database, then closes all custom forms and exits the application.
        /// </summary>
        private void ClearBooks()
        {
            FileUtils.DeleteAllFilesAndFolders(CommonConst.BOOK_DIR);
            SessionManager.SaveFilterOnlyDownloadedFlag(false);
            SessionManager.SaveCurrentShelf(null);
            SessionManager.SaveFilterContentType(FilterDoc.All);
            SessionManager.SaveFilterDisplayType(ModeDisplay.Covers);
            SessionManager.Logout();

            DataContextService.SafeCall(() =>
            {
                DBHelper.GetCurrentContext().DbAllMarkers.RemoveRange(DBHelper.DBTables.DbAllMarkers.ToList());
                DBSession session = DBHelper.GetCurrentContext().DBSessions.FirstOrDefault();
                // The first session row's auth key, login ID, guest, splash and keep-key fields
                // are copied to a fresh row whose cached results, shelf and filters are reset, so
                // after all session rows are removed one row remains with those fields.
                DBSession newSession = new DBSession()
                {
                    AuthKey = session.AuthKey,
                    IsQuest = session.IsQuest,
                    SplashShowed = session.SplashShowed,
                    KeepKey = session.KeepKey,
                    LoginID = session.LoginID,
                    IsKeepKey = session.IsKeepKey,
                    bookShelfResult = null,
                    expireDocResult = null,
                    syncResult = null,
                    FilterOnlyDownloaded = false,
                    CurrentShelf = null,
                    FilterContentType = 0,
                    FilterDisplayMode = 0,
                    IsDownloadAll = false
                };
                DBHelper.GetCurrentContext().DBSessions.RemoveRange(DBHelper.DBTables.DBSessions.RemoveRange(DBHelper.GetCurrentContext().DBSessions.ToList()));
                DBHelper.GetCurrentContext().DBSessions.Add(newSession);
                DBHelper.GetCurrentContext().DBExpireDocs.RemoveRange(DBHelper.GetCurrentContext().DBExpireDocs.ToList());
                DBHelper.GetCurrentContext().DbDocShelves.RemoveRange(DBHelper.GetCurrentContext().DbDocShelves.ToList());
                DBHelper.GetCurrentContext().DbDocs.RemoveRange(DBHelper.GetCurrentContext().DbDocs.ToList());
                DBHelper.GetCurrentContext().DbShelves.RemoveRange(DBHelper.GetCurrentContext().DbShelves.ToList());
                DBHelper.GetCurrentContext().DbSyncAts.RemoveRange(DBHelper.GetCurrentContext().DbSyncAts.ToList());
                // A single SaveChanges commits every removal and the new session row together.
                DBHelper.GetCurrentContext().SaveChanges();
            });
            // Forms are copied into a list first because closing a form removes it from
            // Application.OpenForms, and changing that collection while enumerating it throws.
            List<CustomMetroForm> form = new List<CustomMetroForm>();
            // Set before any form below is closed.
            Program.isRestart = true;

            foreach (var item in System.Windows.Forms.Application.OpenForms)
            {

                if (item is CustomMetroForm)
                    form.Add((CustomMetroForm)item);


            }

            foreach (CustomMetroForm ifm in form)
            {
                if (ifm != null && !ifm.IsDisposed )
                {
                    // Forms owned by another thread are closed through InvokeInUIThread, the
                    // others directly.
                    if (!ifm.InvokeRequired)
                    {
                        ifm.Close();
                    }
                    else
                    {
                        ifm.InvokeInUIThread((p) =>
                        {
                            ifm.Close();
                        }, null);
                    }
                }
            }
            // Mono closes no form while a modal one is open (the settings popup, a progress dialog), and a
            // dialog's loop takes the quit that Application.Exit posts: a timer on the UI thread ends the
            // dialogs, and exits once none is left, in the main loop.
            var exit = new System.Windows.Forms.Timer { Interval = 1 };
            // Each 1 ms tick runs on the UI thread; setting DialogResult on a modal form ends its
            // ShowDialog loop, and only a tick that finds no modal form left stops the timer and
            // calls Application.Exit.
            exit.Tick += (s, e) =>
            {
                List<Form> dialogs = Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList();
                dialogs.ForEach(f => f.DialogResult = DialogResult.Cancel);
                if (dialogs.Count == 0)
                {
                    exit.Stop();
                    Application.Exit();
                }
            };
            // Started through BeginInvoke on the first collected form not yet disposed, so the
            // timer belongs to that UI thread; if none qualifies the timer is never started.
            form.FirstOrDefault(f => !f.IsDisposed)?.BeginInvoke(new Action(exit.Start));
        }

        /// <summary>
        /// Guest logout clears everything at once without a server call; signed-in logout sends a
        /// LogoutRequest and leaves clearing to OnEventHandler.
        /// </summary>
        public void Logout()
        {
            Action a = () =>
            {
                ClearBooks();
            };
            if (SessionManager.IsGuest)
            {
                // Pending downloads are dropped and the download-all worker disposed before
                // ClearBooks deletes the book folder.
                DownloadAll.Instance.downloading.Clear();
                DownloadAll.Instance.Dispose();
                DownloadReferences.Delete();
                SessionManager.isDownloadAll(false);
                a.Invoke();
                return;
            }

            LOGIN_KEY = String.Empty;

            // Subscribing before Execute means a LogOutEvent raised while the request runs still
            // reaches OnEventHandler.
            Program.EventAggregator.SubsribeEvent(this);
            LogoutRequest logoutRequest = new LogoutRequest();
            logoutRequest.Execute();
        }
        /// <summary>
        /// Handles a delivered LogOutEvent by running ClearBooks, which ends by closing forms and
        /// exiting the application.
        /// </summary>
        public void OnEventHandler(LogOutEvent e)
        {
            Action a = () =>
            {
                ClearBooks();
            };
            a?.Invoke();
        }

        /// <summary>
        /// Same cleanup as guest logout but also clears LOGIN_KEY and leaves DownloadReferences
        /// untouched; UpdateAccountStatus calls it when a signed-in user confirms an error dialog.
        /// </summary>
        public void ForceLogout()//異常終了時に呼ぶ
        {
            Action a = () =>
            {
                ClearBooks();
            };
            DownloadAll.Instance.downloading.Clear();
            DownloadAll.Instance.Dispose();
            SessionManager.isDownloadAll(false);
            LOGIN_KEY = String.Empty;
            a();
        }

        public void UpdateAccountStatus(ACCOUNT_STATUS status)
        {
            // A message box is made on the UI thread that shows it: made on a request's thread (no context given),
            // Mono measured its text there beside the UI thread's own drawing, and the heap broke.
            Form ui = Application.OpenForms.Count > 0 ? Application.OpenForms[Application.OpenForms.Count - 1] : null;
            // Only error statuses are marshalled, and only when the last form's handle exists;
            // Invoke blocks until the nested call, including any dialog it shows, returns.
            if (status != ACCOUNT_STATUS.AUTHED && status != ACCOUNT_STATUS.GUEST && ui != null && ui.IsHandleCreated && ui.InvokeRequired)
            {
                ui.Invoke((Action)(() => UpdateAccountStatus(status)));
                return;
            }
            Console.WriteLine( "UpdateAccountStatus"+status.ToString());
            this.STATUS = status;
            frmConfirmYesNo conformDialog = null;
            // NOAuth, EXPIRED, LIMITED_DEVIVE_OVER, INVALID_GRANT and LOGIN_FAILED each get an
            // error dialog; any other status only updates STATUS.
            switch (status)
            {
                case ACCOUNT_STATUS.NOAuth:
                    conformDialog = new frmConfirmYesNo(TextResourceUtils.GetResourceByResourceName("Error"), TextResourceUtils.GetResourceByResourceName("NotAuthed"), true);
                    break;
                case ACCOUNT_STATUS.EXPIRED:
                    conformDialog = new frmConfirmYesNo(TextResourceUtils.GetResourceByResourceName("Error"), TextResourceUtils.GetResourceByResourceName("ExpiredUser"), true);
                    break;
                case ACCOUNT_STATUS.LIMITED_DEVIVE_OVER:
                    conformDialog = new frmConfirmYesNo(TextResourceUtils.GetResourceByResourceName("Error"), TextResourceUtils.GetResourceByResourceName("_LimitDevices"), true);
                    // The device-limit dialog is widened to 500×173 and its OK button centred at x
                    // = 500/2 − width/2, so an 80-pixel button lands at 210.
                    conformDialog.ClientSize = new System.Drawing.Size(500, 173);
                    conformDialog.btnOK.Location = new System.Drawing.Point((conformDialog.ClientSize.Width / 2) - (conformDialog.btnOK.Width / 2), conformDialog.btnOK.Location.Y);
                    break;
                case ACCOUNT_STATUS.INVALID_GRANT:
                    conformDialog = new frmConfirmYesNo(TextResourceUtils.GetResourceByResourceName("Error"), TextResourceUtils.GetResourceByResourceName("_InvalidGrant"), true);
                    break;
                case ACCOUNT_STATUS.LOGIN_FAILED:
                    conformDialog = new frmConfirmYesNo(TextResourceUtils.GetResourceByResourceName("Error"), TextResourceUtils.GetResourceByResourceName("LoginFail"), true);
                    break;
            }
            if (conformDialog != null)
            {
                try
                {
                    // Only one dialog at a time: a call arriving while one is open returns here,
                    // leaving the flag set for the open dialog's caller to clear.
                    if (isComfirmDialogAlreadyExist)
                    {
                        return;
                    }
                    isComfirmDialogAlreadyExist = true;
                    if (Application.OpenForms.Count == 0)
                    {
                        conformDialog.ShowDialog();
                    }
                    else
                    {
                        // Owner defaults to the most recently opened form, but a form named
                        // "ProgressForm" takes precedence; with several, the last one enumerated
                        // wins.
                        Form ownerForm = Application.OpenForms[Application.OpenForms.Count - 1];
                        foreach (Form f in Application.OpenForms)
                        {
                            if (f.Name == "ProgressForm")
                            {
                                ownerForm = f;
                            }
                        }
                        // ShowDialog runs inside Invoke on the owner's thread, so this call blocks
                        // until the user closes the dialog.
                        ownerForm.Invoke((Action)(() =>
                        {
                            conformDialog.ShowDialog(ownerForm);
                        }));
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
                // Reset after both a shown dialog and a caught exception, so a later status change
                // can show a dialog again.
                isComfirmDialogAlreadyExist = false;
                // Only a signed-in user pressing OK triggers ForceLogout; a guest or any other
                // result leaves the session unchanged.
                if (SessionManager.IsLogged && conformDialog.DialogResult == DialogResult.OK)
                {
                    ForceLogout();
                }
            }
        }

        /// <summary>
        /// Online, the guest API is called with PrepareGuestData on success and a fallback that
        /// builds the bookshelf from local files on failure; offline, the local zip is used with no
        /// response, so nothing is downloaded.
        /// </summary>
        public async Task LoginAsGuest(CustomMetroForm context)
        {
            if (Connection.CheckNet())
            {
                SessionManager.UpdateSessionAsGuest();
                
                Action<GuestAccessResponse> a = new Action<GuestAccessResponse>(this.PrepareGuestData);
                Action<string, string> b = (url, errorMsg) =>
                {
                    CreateBookShelfDataSample(CommonConst.BOOK_DIR + CommonConst.ZIP_FILE);
                };
                await new AccountAPI().LoginAsQuest(context, a, b);
            }
            else
            {
                SessionManager.UpdateSessionAsGuest();
                PrepareGuestData(null);
                CreateBookShelfDataSample(CommonConst.BOOK_DIR + CommonConst.ZIP_FILE);
            }
        }

        /// <summary>
        /// Fills the book folder from the guest zip: unzips it if present; if it is missing or
        /// unzipping throws and a response exists, downloads it from respone.zipurl and unzips
        /// again. With a null response no download is tried. Ends by building the bookshelf.
        /// </summary>
        private void PrepareGuestData(GuestAccessResponse respone)
        {
            string guestPath = CommonConst.BOOK_DIR + CommonConst.ZIP_FILE;
            FileUtils.CreateFolder(CommonConst.BOOK_DIR);
            FileUtils.DeleteAllFilesAndFolders(CommonConst.BOOK_DIR);
            bool isFail = false;
            if (File.Exists(guestPath))
            {
                try
                {
                    FileUtils.UnzipFile(guestPath, CommonConst.BOOK_DIR);
                }
                catch
                {
                    isFail = true;
                }
            }
            else
            {
                isFail = true;
            }
            if (isFail && respone != null)
            {
                // Exceptions from this download or the second unzip are not caught here and reach
                // the caller.
                DocumentService.DownLoadFile(respone.zipurl, guestPath);
                FileUtils.UnzipFile(guestPath, CommonConst.BOOK_DIR);
            }
            CreateBookShelfDataSample(guestPath);
        }

        private void CreateBookShelfDataSample(string zipPath)
        {
            try
            {
                // Reads param.json from the book folder, parses it as the guest shelf format and
                // converts it to the regular BookShelfResponse.
                BookShelfResponse respone = JsonParser.GetBookShelfResponse(Parser.JParser.toObject<BookShelfResponseGuest>(FileUtils.GetJsonStringFromFile(CommonConst.BOOK_DIR + JSON_PATH), true));

                // The blue theme is set before GuestLogin is published.
                ThemseManager.THEMES_COLOR = MetroColors.Blue;
                ThemseManager.THEMES_COLOR_STYLE = MetroColorStyle.Blue;
                ThemseManager.THEMES_COLOR_TITLE_BAR = MetroColorStyle.Blue;

                Program.EventAggregator.PublishEvent(new GuestLogin() { BookShelfData = respone, IsSuccess = true });
            }
            catch(Exception e)
            {
                // Any failure reading or parsing is logged, and GuestLogin is not published.
                Writer.Error(e, "Exception");
            }
        }

        /// <summary>
        /// Trims both credentials and hands them with the callbacks to the merge API; completes
        /// when that API task does.
        /// </summary>
        public async Task MergeAccount(string mergedID, string mergedKey, Action<AccessRespone> callbackSuccess, Action<string, string> callbackFail)
        {
            await new AccountAPI().MergeAccount(mergedID.Trim(), mergedKey.Trim(), callbackSuccess, callbackFail);
        }
    }
}
