using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Operation;
using DocDrive_Windows.UI.Main.Viewer;
using Xunit;
using static DocDrive.Tests.App.Viewer.ViewerSession;

namespace DocDrive.Tests.App.Viewer
{
    /// <summary>How the viewer lays pages out (single/double, cover, reading direction) and moves between them.</summary>
    [Collection("Viewer")]
    public class PageLayoutTests
    {
        private readonly ViewerSession _session;

        public PageLayoutTests(ViewerSession session)
        {
            _session = session;
        }

        /// <summary>A three page document with the cover and reading direction its parameters name.</summary>
        private static DocumentResponse Book(int notopcover, int r2l)
        {
            DocumentResponse document = Document("viewer-layout", new[] { "Page one", "Page two", "Page three" }, false);
            document.param = new Dictionary<string, object> { { "notopcover", notopcover }, { "r2l", r2l }, { "pdf_engine", "evviria" } };
            return document;
        }

        /// <summary>The viewer on this (landscape) screen: two pages at a time.</summary>
        private frmViewer OpenByScreen(DocumentResponse document)
        {
            frmViewer viewer = _session.Open(document);
            Assert.Equal(PageMode.Double, viewer.PageViewerControl.GetMaxPageMode());
            return viewer;
        }

        private static void Key(frmViewer viewer, Keys key)
        {
            var args = new object[] { new Message(), key };
            viewer.GetType().GetMethod("ProcessCmdKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(viewer, args);
            Pump();
        }

        [Fact]
        public void DoublePages_PairAfterALoneCover_OrFromTheFirstPageWithoutOne()
        {
            frmViewer viewer = OpenByScreen(Book(0, 0));
            try
            {
                PageViewerControl pages = viewer.PageViewerControl;
                Assert.Equal(-1, pages.CurrentPageIndex);      // the cover stands alone: page 0 on the right
                Assert.True(Field<PictureBox>(pages, "_pbRight").Visible);
                pages.NextPage(false);
                Assert.Equal(1, pages.CurrentPageIndex);       // then 1-2
                pages.JumpToPage(2);
                Assert.Equal(1, pages.CurrentPageIndex);
                pages.PreviousPage(false);
                Assert.Equal(-1, pages.CurrentPageIndex);
            }
            finally
            {
                viewer.Close();
            }

            viewer = OpenByScreen(Book(1, 0));
            try
            {
                PageViewerControl pages = viewer.PageViewerControl;
                Assert.Equal(0, pages.CurrentPageIndex);       // 0-1, both drawn on opening
                Assert.True(Field<PictureBox>(pages, "_pbLeft").Visible && Field<PictureBox>(pages, "_pbRight").Visible);
                pages.JumpToPage(1);
                Assert.Equal(0, pages.CurrentPageIndex);
                pages.NextPage(false);
                Assert.Equal(2, pages.CurrentPageIndex);       // the last page alone
                Assert.False(Field<PictureBox>(pages, "_pbRight").Visible);
            }
            finally
            {
                viewer.Close();
            }
        }

        [Fact]
        public void RightToLeft_DrawsTheFirstPageOnTheRight_AndTheRightKeyStillTurnsForward()
        {
            frmViewer viewer = OpenByScreen(Book(1, 1));
            try
            {
                PageViewerControl pages = viewer.PageViewerControl;
                Assert.True(Field<PictureBox>(pages, "_pbLeft").Left > Field<PictureBox>(pages, "_pbRight").Left);
                Key(viewer, Keys.Right);
                Assert.Equal(2, pages.CurrentPageIndex);
                Key(viewer, Keys.Left);
                Assert.Equal(0, pages.CurrentPageIndex);
            }
            finally
            {
                viewer.Close();
            }

            viewer = OpenByScreen(Book(1, 0));
            try
            {
                PageViewerControl pages = viewer.PageViewerControl;
                Assert.True(Field<PictureBox>(pages, "_pbLeft").Left < Field<PictureBox>(pages, "_pbRight").Left);
            }
            finally
            {
                viewer.Close();
            }
        }

        [Fact]
        public void TypedPage_Wheel_AndBack_ReturnToThePageBeforeAJump_ThenClose()
        {
            DocumentResponse book = Document("viewer-typed", new[] { "One", "Two", "Three", "Four", "Five" }, true);
            frmViewer viewer = _session.Open(book);
            try
            {
                // spreads: the cover (-1), pages 1-2, pages 3-4
                PageViewerControl pages = viewer.PageViewerControl;
                Call(viewer, "btnTableContent_Click", null, System.EventArgs.Empty);     // the contents, shown from the cover
                Pump();
                // page number 5 typed into a link to the document
                viewer.AddTabToTablist(book, new URLRet("", "Book", null, "5", null, book.ShelfId, book.key));
                Pump();
                Assert.Equal(3, pages.CurrentPageIndex);

                Call(viewer, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, 120));
                Assert.Equal(1, pages.CurrentPageIndex);
                Call(viewer, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, -120));
                Assert.Equal(3, pages.CurrentPageIndex);

                pages.GetTreeView().SelectedNode = pages.GetTreeView().Nodes[0].Nodes[1];   // page 1, a jump from 3-4
                Pump();
                Assert.Equal(1, pages.CurrentPageIndex);
                Call(viewer, "btnBack_Click", null, System.EventArgs.Empty);
                Assert.Equal(3, pages.CurrentPageIndex);
                Assert.False(viewer.IsDisposed);
                Call(viewer, "btnBack_Click", null, System.EventArgs.Empty);  // no history left
                Pump();
                Assert.True(viewer.IsDisposed || !viewer.Visible);
            }
            finally
            {
                if (!viewer.IsDisposed)
                    viewer.Close();
            }
        }

        /// <summary>
        /// Keys typed on the X server (xdotool) while messages are pumped; each key is offered to the control's
        /// pre-processing (its command keys) before it is dispatched, as the program's message loop does.
        /// </summary>
        private static void Type(string keys)
        {
            var loop = new CommandKeys();
            Application.AddMessageFilter(loop);
            DocDrive.Tests.App.Bookshelf.BookshelfWindow.Xdotool(keys);
            Pump(1500);
            Application.RemoveMessageFilter(loop);
        }

        private sealed class CommandKeys : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                Control control = Control.FromHandle(m.HWnd);
                return m.Msg == 0x100 && control != null && control.PreProcessMessage(ref m);    // WM_KEYDOWN
            }
        }

        [Fact]
        public void FullScreen_F11HidesTheToolbar_AndEscapeRestoresItAndTheSize_ThePageViewFillingEach()
        {
            frmViewer viewer = _session.Open(_session.Beta);
            try
            {
                Size size = viewer.Size;
                Panel view = Field<Panel>(viewer.PageViewerControl, "_mainPanel");
                Point middle = view.PointToScreen(new Point(view.Width / 2, view.Height / 2));
                Type("mousemove " + middle.X + " " + middle.Y + " key F11 sleep 0.2 key Escape sleep 0.2 key F11");
                Assert.True(viewer.IsFullScreen);
                Assert.False(viewer.btnBack.Visible);
                Assert.False(Field<TabCustomControl>(viewer, "tabBookList").Visible);
                Assert.Equal(Screen.PrimaryScreen.Bounds.Size, viewer.Size);
                Assert.Equal(viewer.ClientSize.Width - viewer.Padding.Horizontal, view.Width);

                Type("key Escape");
                Assert.False(viewer.IsFullScreen);
                Assert.True(viewer.btnBack.Visible);
                Assert.True(Field<TabCustomControl>(viewer, "tabBookList").Visible);
                Assert.Equal(size, viewer.Size);
                Assert.Equal(viewer.ClientSize.Width - viewer.Padding.Horizontal, view.Width);
            }
            finally
            {
                viewer.Close();
            }
        }
    }
}
