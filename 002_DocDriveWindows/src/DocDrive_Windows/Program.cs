/*
 * Prepares per-user storage, starts a single app instance and routes a second launch's arguments
 * to the running one. Main creates the data folder, local database and cleanup program under the
 * roaming app-data "torsaro" folder, then wires the shared EventAggregator to analytics and, for
 * some targets, log sending. If it wins the instance lock, it initialises logging, session,
 * library, tables and PrintScreen hotkeys. It then runs either the bookshelf or the login form.
 * Both unhandled-exception handlers publish the same pair of events through the aggregator, so the
 * aggregator must exist before any exception can reach them.
 */
using Newtonsoft.Json;
using System.IO;
using System;
using System.Windows.Forms;
using System.Security.Principal;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model.Constant;
using static DocDrive_Windows.Service.MasterServices;
using DocDrive_Windows.Utils;
using DocDrive_Windows.WebAPI;
using System.Collections.Generic;
using System.Net;
using DocDrive_Windows.Database;
using NHotkey;
using NHotkey.WindowsForms;
using System.Threading;
using Serilog;
using Alteridem.WinTouch;
using DocDrive_Windows.Factory;
using DocDrive_Windows.PubSubService;
using DocDrive_Windows.PubSubService.Event;
using DocDrive_Windows.Utils.Download;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.Service;

namespace DocDrive_Windows
{
    internal static class Program
    {

        /// <summary>
        /// When set, the exit handler unlocks the instance and restarts the application instead of
        /// only exiting.
        /// </summary>
        public static bool isRestart = false;

        /// <summary>
        /// Shared publish/subscribe hub; the exception handlers publish to it, so it is assigned
        /// before they are attached.
        /// </summary>
        public static EventAggregator EventAggregator;

        private static MessageBoxService MessageBoxService;

        public static GoogleAnalyticsService GoogleAnalyticsService;

        /// <summary>
        /// Application main entry point
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Allows TLS 1.0, 1.1 and 1.2 for every later HTTP call made through
            // ServicePointManager in this process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // Subfolders and the empty JSON file are created only when the root folder itself is
            // missing, so a root folder that already exists is not filled in.
            string dataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\torsaro\\";
            if (!Directory.Exists(dataFolder))
            {
                Directory.CreateDirectory(dataFolder);
                Directory.CreateDirectory(dataFolder + "data\\");
                Directory.CreateDirectory(dataFolder + "data\\thumb");
                File.Create(dataFolder + "dowload.json").Dispose();
            }

            // A fresh user gets a copy of the shipped template database; an existing database is
            // never overwritten.
            string localDBPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\torsaro\\DocDriveLocalDB.sdf";
            string sourceFile = AppDomain.CurrentDomain.BaseDirectory + @"DocDriveLocalDB.template";
            if (!File.Exists(localDBPath))
            {
                File.Copy(sourceFile, localDBPath);
            }

            string cleanDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\torsaro\\ClearDownloadedData.exe";
            string cleanDataSourceFile = AppDomain.CurrentDomain.BaseDirectory + @"ClearDownloadedData.exe";
            if (!File.Exists(cleanDataPath))
            {
                // Copies from the executable's base directory; this throws if the source is
                // absent, and nothing here catches it.
                File.Copy(cleanDataSourceFile, cleanDataPath);
            }
            // Requests initial ownership of a named mutex; if another process already holds it,
            // this thread does not become the owner.
            Mutex mutex = new Mutex(true, "{0A49D547-FEBF-4BB5-8366-7872EAD52A84}");            
            EventAggregator = new EventAggregator();
            MessageBoxService = new MessageBoxService();
            GoogleAnalyticsService = new GoogleAnalyticsService();
            EventAggregator.SubsribeEvent(GoogleAnalyticsService);
            // Only these two targets also get SendLogService, so elsewhere the SendLogData events
            // published by the handlers reach only the other subscribers.
            Target target = DocConfigValue.GetTargetDoc();
            if (target == Target.eTextService || target == Target.TorsaRo)
            {
                EventAggregator.SubsribeEvent(new SendLogService());
            }
           
            Application.ThreadException += new ThreadExceptionEventHandler(app_ThreadException);
            // SetUnhandledExceptionMode must run before any window is created, which is why all
            // handlers are attached before Application.Run.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(domain_UnhandledException);

            // WaitOne with a zero timeout succeeds at once when this thread owns the mutex and
            // fails without blocking when another process does; the native lock must also succeed.
            if (mutex.WaitOne(TimeSpan.Zero, true) && URINativeMethods.LockInstance("{0A49D547-FEBF-4BB5-8366-7872EAD52A84}"))
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.AddMessageFilter(new PrintScreenMessageFilter());
                Application.ApplicationExit += Application_ApplicationExit;

                //Start logger
                DLog.DocLogInit();

                //Clear previous message from main:
                UriSchemeManager.URLSchemeList.Clear();

                //Get message:
                string strMessage = string.Empty;
                foreach (string arg in args)
                {
                    strMessage += arg;
                    strMessage += " ";
                }

                //Save to list:
                if (!string.IsNullOrEmpty(strMessage))
                {
                    UriSchemeManager.URLSchemeList.Enqueue(strMessage);
                }


                //Copy clean-up application:
                string cleanPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\torsaro\\ClearDownloadedData.exe";
                // This path is relative to the working directory, unlike the base-directory copy
                // above, and is only a second chance when the cleanup program is still missing.
                string sourcePath = ".\\ClearDownloadedData.exe";
                if (!File.Exists(cleanPath) && File.Exists(sourcePath))
                {
                    File.Copy(sourcePath, cleanPath, true);
                }

                // Session, library and tables are set up before the form is chosen, because the
                // auth key below is read from CurrentSession.
                SessionManager.InitSession();

                EvviriaManager.LoadEvviriaLibrary();

                LocalDB localDB = new LocalDB();
                localDB.createTables();             

                // Up to three attempts; after a failure all five registrations are removed so the
                // next pass starts from nothing, and after three failures startup goes on without
                // them.
                int tryCount = 3;
                bool success = false;
                while (tryCount > 0 && !success)
                {
                    try
                    {
                        HotkeyManager.Current.AddOrReplace("Ctrl + Alt", Keys.Snapshot | Keys.Control | Keys.Alt, OnSnapshot);
                        HotkeyManager.Current.AddOrReplace("Ctrl", Keys.Snapshot | Keys.Control, OnSnapshot);
                        HotkeyManager.Current.AddOrReplace("Shift", Keys.Snapshot | Keys.Shift, OnSnapshot);
                        HotkeyManager.Current.AddOrReplace("Alt", Keys.Snapshot | Keys.Alt, OnSnapshot);
                        HotkeyManager.Current.AddOrReplace("Snapshot", Keys.Snapshot, OnSnapshot);
                        success = true;
                    }
                    catch
                    {
                        HotkeyManager.Current.Remove("Ctrl + Alt");
                        HotkeyManager.Current.Remove("Ctrl");
                        HotkeyManager.Current.Remove("Shift");
                        HotkeyManager.Current.Remove("Alt");
                        HotkeyManager.Current.Remove("Snapshot");
                    }
                    tryCount--;
                }

                string authKey = SessionManager.CurrentSession.AuthKey;
                // A non-blank stored key skips the login screen, forces login and makes sure the
                // book folders exist; a blank key shows the login form.
                if (!string.IsNullOrEmpty(authKey.Trim()))
                {
                    AccountManager.ForceLogin(authKey);
                    FileUtils.CreateFolder(CommonConst.BOOK_DIR);
                    FileUtils.CreateFolder(CommonConst.BOOK_DIR_THUMB);
                    Application.Run(FormFactory.GetBookShelfForm());
                }
                else
                {
                    Application.Run(FormFactory.GetLoginForm());
                }
                // Reached only after the main form's message loop ends.
                mutex.ReleaseMutex();
            }
            else
            {
                try
                {
                    if (args.Length > 0)
                    {
                        // A second instance passes its arguments to the running one through this
                        // file, one space-separated line, and then posts WM_SHOWME; any failure is
                        // swallowed and the instance just ends.
                        using (StreamWriter sw = new StreamWriter(CommonConst.BOOK_DIR + "uri.tmp"))
                        {
                            foreach (String arg in args)
                            {
                                sw.Write(arg + " ");
                            }
                            sw.Write(System.Environment.NewLine);
                        }

                        URINativeMethods.PostMessage(new IntPtr(UInt16.MaxValue), URINativeMethods.WM_SHOWME, IntPtr.Zero, IntPtr.Zero);
                    }
                }
                catch
                {
                }                
            }
        }

        /// <summary>
        /// Runs once on exit: stops downloads, deletes downloaded books for guest sessions,
        /// optionally restarts, then always ends the process with exit code 1.
        /// </summary>
        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            DownloadAll.Instance.Dispose();
            if (SessionManager.IsGuest)
            {
                FileUtils.DeleteAllFilesAndFolders(CommonConst.BOOK_DIR);
            }

            if (isRestart)
            {
                // The instance lock is released first so that the restarted process can take it.
                URINativeMethods.UnlockInstance();
                Application.Restart();
            }

            Environment.Exit(1);
        }

        /// <summary>
        /// While the hotkeys are registered, these PrintScreen combinations reach this handler,
        /// which only marks them handled.
        /// </summary>
        private static void OnSnapshot(object sender, HotkeyEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Handles exceptions on the UI thread: it publishes a fatal analytics event and a log
        /// record with the full stack trace, then shows the message.
        /// </summary>
        static void app_ThreadException(object sender, ThreadExceptionEventArgs e)
        {          
            GoogleAnalyticsEvent ev = new GoogleAnalyticsEvent();
            ev.HitType = HitType.exception;
            ev.Message = e.Exception.Message;
            ev.Fatal = true;
            EventAggregator.PublishEvent(ev);

            SendLogData sendLog = new SendLogData();
            sendLog.loginid = SessionManager.CurrentSession.LoginID;
            sendLog.managementid = DeviceInfoUtils.GetManagementID();
            sendLog.org_code = SessionManager.CurrentSession.Org_Code;
            // Fields with no meaning for an exception are sent as empty strings rather than left
            // null.
            sendLog.contents_code = "";
            sendLog.created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT);
            sendLog.log_type = GAEventCategory.EXCEPTION;
            sendLog.event_type = "";
            sendLog.Event = "";
            sendLog.os_version = DocConfigValue.getOSVersion();
            sendLog.app_version = DocConfigValue.getAppVersion();
            sendLog.tenant_name = "";
            sendLog.mode = "";
            sendLog.stack_trace = e.Exception.ToString();
            sendLog.filter_name = "";
            sendLog.document_name = "";
            sendLog.page_label = "";
            sendLog.keyword = "";
            sendLog.label_title = "";
            sendLog.pageIndex = ""; 
            EventAggregator.PublishEvent(sendLog);
            MessageBox.Show(".NetException: " + e.Exception.Message);
        }

        /// <summary>
        /// Same two events as the UI-thread handler, but the exception arrives as an object, so its
        /// ToString output is used for both the message and the trace.
        /// </summary>
        static void domain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            GoogleAnalyticsEvent ev = new GoogleAnalyticsEvent();
            ev.HitType = HitType.exception;
            ev.Message = e.ExceptionObject.ToString();
            ev.Fatal = true;
            EventAggregator.PublishEvent(ev);

            SendLogData sendLog = new SendLogData();
            sendLog.loginid = SessionManager.CurrentSession.LoginID;
            sendLog.managementid = DeviceInfoUtils.GetManagementID();
            sendLog.org_code = SessionManager.CurrentSession.Org_Code;
            sendLog.contents_code = "";
            sendLog.created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT);
            sendLog.log_type = GAEventCategory.EXCEPTION;
            sendLog.event_type = "";
            sendLog.Event = "";
            sendLog.os_version = DocConfigValue.getOSVersion();
            sendLog.app_version = DocConfigValue.getAppVersion();
            sendLog.tenant_name = "";
            sendLog.mode = "";
            sendLog.stack_trace = e.ExceptionObject.ToString();
            sendLog.filter_name = "";
            sendLog.document_name = "";
            sendLog.page_label = "";
            sendLog.keyword = "";
            sendLog.label_title = "";
            sendLog.pageIndex = "";            
            EventAggregator.PublishEvent(sendLog);           
            MessageBox.Show("UnhandledException: " + e.ExceptionObject.ToString());
        }
    }


    /// <summary>
    /// Process-wide Serilog writer; Writer stays null until DocLogInit runs, which Main does only
    /// in the instance that holds the lock.
    /// </summary>
    public static class DLog{

        public static Serilog.Core.Logger Writer;

        public static void DocLogInit()
        {
            var logger  = new LoggerConfiguration();
            // Writes every level from Verbose up; the rolling sink puts the date into the file
            // name, caps each file at 1073741824 bytes (1 GiB) and keeps 31 files, unbuffered and
            // not shared.
            logger.WriteTo.RollingFile(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\torsaro\\log.txt", Serilog.Events.LogEventLevel.Verbose, "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level}] {Message}{NewLine}{Exception}", null, 1073741824, 31, null, false,false);
            Writer = logger.CreateLogger();
        }

    }

}
