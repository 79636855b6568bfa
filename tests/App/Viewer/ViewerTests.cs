using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.CustomControl.Shape;
using DocDrive_Windows.Database;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Service;
using DocDrive_Windows.UI.Main.BookMarkList;
using DocDrive_Windows.UI.Main.Viewer;
using DocDrive_Windows.Utils.ListView;
using DocDrive_Windows.WebAPI.WebResponse;
using DocDrive.Tests.PdfLibrary;
using Xunit;
using static DocDrive.Tests.App.Viewer.ViewerSession;

namespace DocDrive.Tests.App.Viewer
{
    /// <summary>The viewer window's jobs, driven with real documents behind the licence check.</summary>
    [Collection("Viewer")]
    public class ViewerTests
    {
        private readonly ViewerSession _session;

        public ViewerTests(ViewerSession session)
        {
            _session = session;
        }

        private static TabCustomControl Tabs(frmViewer viewer) => Field<TabCustomControl>(viewer, "tabBookList");

        [Fact]
        public void Documents_OpenInTabs_AndTheCloseButtonClosesOne()
        {
            frmViewer viewer = _session.Open(_session.Alpha, _session.Beta);
            try
            {
                TabCustomControl tabs = Tabs(viewer);
                Assert.Equal(2, tabs.TabPages.Count);
                Assert.Equal(_session.Beta.key, viewer.CurrentDocument.key);
                Assert.Equal(2, viewer.PageViewerControl.GetPageNumber());

                // a third that can't be opened leaves the two and Beta shown
                DocumentResponse broken = Document("viewer-broken", new[] { "Broken" }, false);
                File.WriteAllText(CommonConst.BOOK_DIR + broken.file, "not a pdf");
                viewer.AddTabToTablist(broken);
                Pump();
                Assert.Equal(2, tabs.TabPages.Count);
                Assert.Equal(_session.Beta.key, viewer.CurrentDocument.key);
                Assert.Contains(viewer.PageViewerControl, Field<SplitContainer>(viewer, "splitCover").Panel2.Controls.Cast<Control>());

                Rectangle close = tabs.GetCloseButtonRectangle(0);     // the tab not selected
                Click(tabs, new Point(close.X + 5, close.Y + 5));

                Assert.Equal(1, tabs.TabPages.Count);
                Assert.EndsWith("@" + _session.Beta.key, tabs.TabPages[0].Name);
            }
            finally
            {
                viewer.Close();
            }
        }

        [Fact]
        public void Click_OnASquareAnnotation_FollowsNoLink()
        {
            DocumentResponse document = Document("viewer-square", new[] { "Square" }, false);
            TestPdf.Write(CommonConst.BOOK_DIR + document.file, new[] { "Square" }, false, new[] { "<< /Type /Annot /Subtype /Square /Rect [0 0 612 792] >>" });
            document.size = (int)new FileInfo(CommonConst.BOOK_DIR + document.file).Length;
            frmViewer viewer = _session.Open(document);
            try
            {
                PageViewerControl pages = viewer.PageViewerControl;
                int shown = pages.CurrentPageIndex;
                var click = new MouseEventArgs(MouseButtons.Left, 1, 50, 50, 0);
                Call(pages, "_pbRight_MouseDown", Field<PictureBox>(pages, "_pbRight"), click);
                Call(pages, "_pbRight_MouseUp", Field<PictureBox>(pages, "_pbRight"), click);
                Assert.Equal(shown, pages.CurrentPageIndex);
            }
            finally
            {
                viewer.Close();
            }
        }

        [Fact]
        public void Pages_TurnForwardAndBack_AndStopAtTheFirst()
        {
            frmViewer viewer = _session.Open(Document("viewer-turn", new[] { "One", "Two", "Three" }, false));
            try
            {
                // Two pages at a time on this landscape screen, the cover alone (index -1), then pages 1-2
                PageViewerControl pages = viewer.PageViewerControl;
                Assert.Equal(-1, pages.CurrentPageIndex);
                pages.NextPage(false);
                Assert.Equal(1, pages.CurrentPageIndex);
                pages.MovePage(Keys.Right);
                Assert.Equal(1, pages.CurrentPageIndex);
                pages.PreviousPage(false);
                Assert.Equal(-1, pages.CurrentPageIndex);
                pages.PreviousPage(false);
                Assert.Equal(-1, pages.CurrentPageIndex);
            }
            finally
            {
                viewer.Close();
            }
        }

        [Fact]
        public void Thumbnails_ListEveryPage_AndAClickGoesToItsPage()
        {
            frmViewer viewer = _session.Open(_session.Alpha);
            try
            {
                PageViewerControl pages = viewer.PageViewerControl;
                var panel = new Panel { Size = new Size(200, 600) };
                viewer.Controls.Add(panel);
                pages.ShowThumbnail(panel);
                LazyListView thumbnails = pages.GetThumbnailListView();
                Assert.True(PumpUntil(() => thumbnails.Items.Count == 3));

                thumbnails.Items[2].Selected = true;
                Pump();
                Assert.Equal(1, pages.CurrentPageIndex);        // pages 1-2
            }
            finally
            {
                viewer.Close();
            }
        }

        [Fact]
        public void TableOfContents_HoldsTheOutline_AndAnEntryGoesToItsPage()
        {
            frmViewer viewer = _session.Open(_session.Alpha);
            try
            {
                PageViewerControl pages = viewer.PageViewerControl;
                Assert.True(pages.IsContentTableExist);
                var panel = new Panel { Size = new Size(200, 600) };
                viewer.Controls.Add(panel);
                pages.ShowTableC(panel);
                TreeNode root = pages.GetTreeView().Nodes[0];
                Assert.Equal(new[] { "Chapter One", "Chapter Two" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());

                pages.GetTreeView().SelectedNode = root.Nodes[1];
                Pump();
                Assert.Equal(1, pages.CurrentPageIndex);
            }
            finally
            {
                viewer.Close();
            }
        }

        [Fact]
        public void Zoom_GrowsAndShrinksThePage_AndResetRestoresIt()
        {
            frmViewer viewer = _session.Open(_session.Alpha);
            try
            {
                PageViewerControl pages = viewer.PageViewerControl;
                float start = Field<float>(pages, "m_fZoom");
                pages.ZoomContent(true);
                Assert.True(Field<float>(pages, "m_fZoom") > start);
                pages.ZoomContent(false);
                pages.ZoomContent(false);
                Assert.True(Field<float>(pages, "m_fZoom") < start);
                pages.ResetZoom();
                Assert.Equal(start, Field<float>(pages, "m_fZoom"));
            }
            finally
            {
                viewer.Close();
            }
        }

        [Fact]
        public void PageMark_IsSetOnThePage_AndSetAgainItIsRemoved()
        {
            frmViewer viewer = _session.Open(_session.Alpha);
            try
            {
                PageViewerControl pages = viewer.PageViewerControl;
                pages.JumpToPage(1);
                // the mouse over the page, then the context menu's Bookmark
                Call(pages, "_pbLeft_MouseMove", Field<PictureBox>(pages, "_pbLeft"), new MouseEventArgs(MouseButtons.None, 0, 20, 20, 0));
                Call(pages, "mnuBookmark_Click", null, System.EventArgs.Empty);
                Assert.True(pages.isShowMarkPage(1));
                Assert.False(pages.isShowMarkPage(0));
                // Alpha has no page labels: the mark is labelled with the page's number
                Assert.Equal("2", MasterServices.DataContextService.SafeCall(() =>
                    DBHelper.GetCurrentContext().DbAllMarkers.ToList().Last(m => m.File_key == _session.Alpha.key)).Page_lable);

                Call(pages, "mnuBookmark_Click", null, System.EventArgs.Empty);
                Assert.False(pages.isShowMarkPage(1));
            }
            finally
            {
                viewer.Close();
            }
        }

        [Fact]
        public void BookmarkList_FromTheViewer_ListsThePageMark_AndOpensItsPage()
        {
            frmViewer viewer = _session.Open(_session.Alpha);
            try
            {
                PageViewerControl pages = viewer.PageViewerControl;
                pages.JumpToPage(2);                            // pages 1-2: the mark goes on the right one
                Call(pages, "_pbRight_MouseMove", Field<PictureBox>(pages, "_pbRight"), new MouseEventArgs(MouseButtons.None, 0, 20, 20, 0));
                Call(pages, "mnuBookmark_Click", null, System.EventArgs.Empty);
                pages.JumpToPage(0);

                // The list is modal: once its marks are in (they are added from a thread), the page mark is
                // opened as a click on it does.
                string[] listed = null;
                Answer<frmBookMarkList>(list =>
                {
                    ListViewItem mark() => list.Controls.OfType<ListView>().SelectMany(l => l.Items.Cast<ListViewItem>())
                        .FirstOrDefault(i => i.SubItems.Count > 5);
                    if (!PumpUntil(() => mark() != null))
                    {
                        list.Close();
                        return;
                    }
                    listed = mark().SubItems.Cast<ListViewItem.ListViewSubItem>().Select(i => i.Text).ToArray();
                    Call(list, "OpenBookMark", mark());
                }, () => Call(viewer, "btnGetBookmark_Click", null, System.EventArgs.Empty));
                Pump();

                Assert.NotNull(listed);
                Assert.Equal(_session.Alpha.key, listed[2]);
                Assert.Equal("2", listed[5]);
                Assert.Equal(1, viewer.PageViewerControl.CurrentPageIndex);
            }
            finally
            {
                viewer.Close();
            }
        }

        [Fact]
        public void Shape_FromThePalette_IsDrawnOnThePage_AndStoredWhenDone()
        {
            frmViewer viewer = _session.Open(_session.Beta);
            try
            {
                PageViewerControl pages = viewer.PageViewerControl;
                var valShape = new ValShape { pattern = (int)ShapeType.Circle, font_size = 12 };
                pages.CreateNewShape(valShape);
                Assert.Contains(Shapes<ShapeEllipse>(viewer), s => s.valShape == valShape);

                pages.DrawCompleted();                          // the new shape gets its key
                pages.DrawCompleted();                          // and is stored
                DbAllMarker stored = MasterServices.DataContextService.SafeCall(() =>
                    DBHelper.GetCurrentContext().DbAllMarkers.ToList().FirstOrDefault(m => m.Key_path == valShape.key));
                Assert.NotNull(stored);
                Assert.Equal(BookMarkType.shape.ToString(), stored.Mark_type);
                Assert.Equal(_session.Beta.key, stored.File_key);
                Assert.Equal((int)ShapeType.Circle, stored.pattern);
            }
            finally
            {
                viewer.Close();
            }
        }
    }
}
