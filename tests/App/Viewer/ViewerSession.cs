using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DocDrive.Tests.App.Web;
using DocDrive.Tests.PdfLibrary;
using DocDrive_Windows;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.CustomControl.Shape;
using DocDrive_Windows.Factory;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Service;
using DocDrive_Windows.UI.Main.Viewer;
using DocDrive_Windows.Utils.Download;
using PDFReader_Demo_CSharp.Interface.GSDK;
using Xunit;

namespace DocDrive.Tests.App.Viewer
{
    /// <summary>
    /// The viewer behind the licence check: the test starts the engine's manager and PDF module itself (for both
    /// wrappers), then
    /// runs a guest session (documents are read as they lie in the book folder; no expiry check, no sync)
    /// with one shelf holding two documents: Alpha (3 pages, outline) and Beta (2 pages).
    /// </summary>
    public sealed class ViewerSession : IDisposable
    {
        public const int ShelfId = 9701;

        public DocumentResponse Alpha { get; }
        public DocumentResponse Beta { get; }
        public BookShelfResponse BookShelf { get; }

        // A failing open shows a confirm dialog: it is closed, so that the test fails instead of waiting.
        private readonly DialogCloser _dialogs = new DialogCloser();

        public ViewerSession()
        {
            Module1.FSCRT_Library_CreateDefaultMgr();
            Module1.FSCRT_PDFModule_Initialize();
            CRTInterface.VALLARO_CreateMgr(true);           // the second wrapper (FDF import/export, saving)
            CRTInterface.VALLARO_InitPDFModule();

            Directory.CreateDirectory(CommonConst.BOOK_DIR);  // the data folder, as the program's start makes it
            if (DLog.Writer == null)
                DLog.DocLogInit();
            WebSession.Begin();

            Alpha = Document("viewer-alpha", new[] { "Alpha one", "Alpha two", "Alpha three two" }, true);
            Beta = Document("viewer-beta", new[] { "Beta one", "Beta two" }, false);
            BookShelf = new BookShelfResponse
            {
                shelves = new List<ShelfInfo> { new ShelfInfo { id = ShelfId, shelf_type = 1, title = "Viewer", docs = new List<object>() } },
                docs = new List<DocumentResponse> { Alpha, Beta },
                srvat = "0"
            };
        }

        internal static DocumentResponse Document(string name, string[] pages, bool outline)
        {
            // A key of its own for each run: the marks and last pages stored under it start empty.
            string key = name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string file = key + ".pdf";
            TestPdf.Write(CommonConst.BOOK_DIR + file, pages, outline);
            return new DocumentResponse
            {
                name = key + ".pdf", key = key, file = file, ext = "pdf", ShelfId = ShelfId.ToString(),
                size = (int)new FileInfo(CommonConst.BOOK_DIR + file).Length
            };
        }

        /// <summary>A new viewer window with the documents open in tabs, as the program opens them.</summary>
        public frmViewer Open(params DocumentResponse[] documents)
        {
            // The guest session and its shelf (other tests sign in and load other shelves)
            MasterServices.SessionManager.CurrentSession.IsQuest = true;
            FormFactory.ReleaseBookViewForm();
            var viewer = (frmViewer)FormFactory.GetBookViewerForm();
            DownloadAll.Instance.bookShelf = BookShelf;     // after: a new bookshelf form under the viewer takes the session's cached shelf
            viewer.BookShelfRes = DownloadAll.Instance.bookShelf;
            viewer.Show();
            foreach (var document in documents)
            {
                viewer.AddTabToTablist(document);
                Pump();
            }
            return viewer;
        }

        public static void Pump(int milliseconds = 100)
        {
            var watch = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            } while (watch.ElapsedMilliseconds < milliseconds);
        }

        /// <summary>Pumps messages until the condition holds (background workers report through them).</summary>
        public static bool PumpUntil(Func<bool> condition, int milliseconds = 10000)
        {
            var watch = Stopwatch.StartNew();
            bool met;
            while (!(met = condition()) && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return met;
        }

        /// <summary>
        /// A left-button drag with the mouse on the page shown on the left, between two points of the page (PDF
        /// units, origin bottom left, as the documents are written).
        /// </summary>
        public static void DragOnPage(PageViewerControl pages, float fromX, float fromY, float toX, float toY)
        {
            float zoom = Field<float>(pages, "m_fZoom");
            PictureBox page = Field<PictureBox>(pages, "_pbLeft");
            float height = page.Height / zoom;
            var from = new MouseEventArgs(MouseButtons.Left, 1, (int)(fromX * zoom), (int)((height - fromY) * zoom), 0);
            var to = new MouseEventArgs(MouseButtons.Left, 1, (int)(toX * zoom), (int)((height - toY) * zoom), 0);
            Call(pages, "_pbLeft_MouseDown", page, from);
            Call(pages, "_pbLeft_MouseMove", page, to);
            Call(pages, "_pbLeft_MouseUp", page, to);
        }

        /// <summary>
        /// Runs open, which shows a modal form of type T; answer is given that form on its own (the UI) thread, inside its modal loop
        /// (from a polling thread, Mono's Invoke ran the answer on that thread while the form loaded).
        /// </summary>
        public static void Answer<T>(Action<T> answer, Action open) where T : Form
        {
            using (DocDrive.Tests.App.Bookshelf.BookshelfWindow.WhenShown(answer))
                open();
        }

        /// <summary>A real left click of the X server's mouse at a point of the control (xdotool), while messages are pumped.</summary>
        public static void Click(Control control, Point point)
        {
            DocDrive.Tests.App.Bookshelf.BookshelfWindow.ClickOnScreen(control.PointToScreen(point));
            Pump(300);
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>The shapes of type T drawn on the viewer's page view.</summary>
        internal static List<T> Shapes<T>(frmViewer viewer) where T : ShapeBase =>
            Field<Panel>(viewer.PageViewerControl, "_mainPanel").Controls.OfType<T>().ToList();

        /// <summary>The shape palette opened with the viewer's Shape button, the named shape button pressed.</summary>
        internal static void ChooseShape(frmViewer viewer, string button) =>
            Answer<frmAnnotationPopup>(palette => Call(palette, "ShapeButton_Click", palette.Controls.Find(button, true)[0], EventArgs.Empty),
                () => Call(viewer, "btnEdit_Click", null, EventArgs.Empty));

        public static void Call(object owner, string name, params object[] args)
        {
            owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        public void Dispose()
        {
            FormFactory.ReleaseBookViewForm();
            _dialogs.Dispose();
        }
    }

    [CollectionDefinition("Viewer", DisableParallelization = true)]
    public sealed class ViewerCollection : ICollectionFixture<ViewerSession>
    {
    }
}
