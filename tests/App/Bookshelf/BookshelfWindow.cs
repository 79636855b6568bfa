using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DocDrive.Tests.App.Viewer;
using DocDrive.Tests.App.Web;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Factory;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Operation;
using DocDrive_Windows.Service;
using DocDrive_Windows.UI.Main.Bookshelf;
using DocDrive_Windows.Utils.Download;

namespace DocDrive.Tests.App.Bookshelf
{
    /// <summary>
    /// The bookshelf window as it opens after signing in as "demo" against the server stand-in, and
    /// what the user sees and does in it (tabs, the items of the selected shelf, button clicks).
    /// </summary>
    public sealed class BookshelfWindow : IDisposable
    {
        public const string ShelfA = "1", ShelfB = "2", MyPicks = "100";
        public const string Guide = "d7a1c2f0-0001", Notes = "d7a1c2f0-0002", Old = "d7a1c2f0-0003", Clip = "d7a1c2f0-0005";
        private static readonly string[] SeedFiles = { "Guide", "Notes", "Old", "Atlas", "Clip" };

        private static readonly FieldInfo SessionField = typeof(SessionManager).GetField("_currentSessionInstance", BindingFlags.NonPublic | BindingFlags.Instance);
        private readonly object _session = SessionField.GetValue(MasterServices.SessionManager);
        private readonly BookShelfResponse _bookShelf = DownloadAll.Instance.bookShelf;
        private readonly TabPage _currentTab = DownloadAll.Instance.currentTab;

        public frmBookShelfUI Form { get; }

        /// <summary>Signed in as "demo"; as a guest, through the login form's guest access button.</summary>
        public BookshelfWindow(bool guest = false)
        {
            WebSession.Begin();
            DeleteSeedFiles();
            if (guest)
            {
                Form login = FormFactory.GetLoginForm();
                login.Show();
                ViewerSession.Field<Button>(login, "btnGuestAccess").PerformClick();
                Form = (frmBookShelfUI)FormFactory.GetBookShelfForm();
            }
            else
            {
                WebSession.SignIn("demo", "DEMO-1234-ABCD");
                Form = (frmBookShelfUI)FormFactory.GetBookShelfForm();
                Form.Show();
            }
            ViewerSession.PumpUntil(() => Tabs.TabPages.Count > 0);
            // The sync the load started ends before the test acts, as the viewer waits for its shelf's sync before a mark is
            // added: the sync replaces the shelf's marks with the server's, dropping a mark added while it runs.
            WebSession.WaitForSyncs();
        }

        public TabControl Tabs => Field<TabControl>("tabControl");

        public void Select(string shelfId)
        {
            Tabs.SelectTab(shelfId);
            ViewerSession.Pump();
        }

        /// <summary>Document keys of the shown items, in order.</summary>
        public List<string> Shown => Items.Select(i => i.getDocumentResponseID).ToList();

        public List<GroupBookShelfBase> Items =>
            Field<Control>("mainContainer").Controls.OfType<GroupBookShelfBase>().Where(c => c.Visible).ToList();

        public DocumentResponse Doc(string key) => DownloadAll.Instance.bookShelf.docs.First(d => d.key == key);

        public T Field<T>(string name) =>
            (T)typeof(frmBookShelfUI).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(Form);

        /// <summary>Clicks the named button of the window (its Click handler).</summary>
        public void Click(string button)
        {
            Invoke(button + "_Click", Field<Control>(button), EventArgs.Empty);
        }

        /// <summary>"Download all" of doc's menu (the selected shelf's documents); true once doc is downloaded.</summary>
        public bool DownloadFromMenu(DocumentResponse doc)
        {
            Form.CreateMenu(doc);
            Form._bookShelfMenu.Items[0].PerformClick();
            Form._bookShelfMenu.Close();
            return ViewerSession.PumpUntil(() => doc.State == DownloaderState.Ended, 20000);
        }

        /// <summary>Types text in the search box and chooses item of the search button's menu; the result window.</summary>
        public frmSearchList Search(string text, string item)
        {
            Field<Control>("txtSearch").Text = text;
            ChooseFromMenu("btnSearch", "search_select", item);
            return Field<frmSearchList>("_formSearch");
        }

        /// <summary>Clicks button, then the item of the menu it shows.</summary>
        public void ChooseFromMenu(string button, string menu, string item)
        {
            Click(button);
            Rectangle bounds = Field<ToolStripItem>(item).Bounds;
            ClickOnScreen(Field<ContextMenuStrip>(menu).PointToScreen(new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2)));
        }

        /// <summary>A click of the mouse (X events through xdotool) at a point of the screen.</summary>
        public static void ClickOnScreen(Point point)
        {
            Xdotool("mousemove " + point.X + " " + point.Y + " click 1");
        }

        /// <summary>The mouse pressed at from, moved to to and released there.</summary>
        public static void DragOnScreen(Point from, Point to)
        {
            Xdotool("mousemove " + from.X + " " + from.Y + " mousedown 1 sleep 0.3 mousemove " + (from.X + to.X) / 2 + " " + (from.Y + to.Y) / 2
                + " sleep 0.3 mousemove " + to.X + " " + to.Y + " sleep 0.3 mouseup 1");
        }

        /// <summary>Runs xdotool with the commands (X input events) while the windows take them.</summary>
        public static void Xdotool(string commands)
        {
            var xdotool = Process.Start(new ProcessStartInfo("xdotool", commands) { UseShellExecute = false });
            while (!xdotool.HasExited)
                ViewerSession.Pump(50);
            ViewerSession.Pump();
        }

        public object Invoke(string method, params object[] args)
        {
            object result = typeof(frmBookShelfUI).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(Form, args);
            ViewerSession.Pump();
            return result;
        }

        /// <summary>
        /// Runs action on the first window of type T once it is shown (also inside a modal loop), from a timer of this,
        /// the UI thread; the timer is returned.
        /// </summary>
        public static Timer WhenShown<T>(Action<T> action) where T : Form
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null)
                {
                    timer.Stop();
                    timer.Dispose();
                    action(form);
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>The documents' downloads gone, with their marks, as the program's Delete leaves them.</summary>
        private static void DeleteSeedFiles()
        {
            SyncTests.ClearMarks();
            if (!Directory.Exists(CommonConst.BOOK_DIR))
                return;
            foreach (string file in Directory.GetFiles(CommonConst.BOOK_DIR).Where(f => SeedFiles.Any(n => Path.GetFileName(f).StartsWith(n))))
                File.Delete(file);
        }

        public void Dispose()
        {
            Form.Close();
            // The syncs the bookshelf's loads started (the closing's reload too) end before signing out (they would end
            // with the key refused).
            WebSession.WaitForSyncs();
            Form.Dispose();
            ViewerSession.Pump();
            DeleteSeedFiles();
            // Signed out again: the kept key would sign a later login form in at once.
            MasterServices.SessionManager.Logout();
            // Other collections keep their session and shelf across tests.
            SessionField.SetValue(MasterServices.SessionManager, _session);
            DownloadAll.Instance.bookShelf = _bookShelf;
            DownloadAll.Instance.currentTab = _currentTab;
        }
    }
}
