using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Service;
using DocDrive_Windows.UI.Main.Viewer;
using DocDrive_Windows.Utils.Download;
using Xunit;
using static DocDrive.Tests.App.Viewer.ViewerSession;

namespace DocDrive.Tests.App.Viewer
{
    /// <summary>The viewer's text jobs: selecting and copying a page's text, the hand tool, and searching the document.</summary>
    [Collection("Viewer")]
    public class TextTests
    {
        private readonly ViewerSession _session;

        public TextTests(ViewerSession session)
        {
            _session = session;
        }

        [Fact]
        public void Text_DraggedOverIsCopied_AndTheHandToolPansInstead()
        {
            frmViewer viewer = _session.Open(_session.Alpha);
            try
            {
                PageViewerControl pages = viewer.PageViewerControl;
                pages.JumpToPage(1);
                // "Alpha two", on the left of pages 1-2, is written at (72, 700) in 24 pt Helvetica: the drag goes over "Alpha"
                DragOnPage(pages, 73, 708, 130, 706);
                Clipboard.Clear();
                Call(pages, "mnuCopyMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("Alpha", Clipboard.GetText());

                // the hand tool: a drag up scrolls the zoomed page down and selects nothing
                pages.ZoomContent(true);
                pages.ZoomContent(true);
                Pump();
                Call(pages, "mnuHandTool_Click", null, EventArgs.Empty);
                Assert.Null(pages.m_textSelection);
                Panel panel = Field<Panel>(pages, "_mainPanel");
                int scrolled = panel.VerticalScroll.Value;
                PictureBox page = Field<PictureBox>(pages, "_pbLeft");
                Call(pages, "_pbLeft_MouseDown", page, new MouseEventArgs(MouseButtons.Left, 1, 150, 300, 0));
                Call(pages, "_pbLeft_MouseMove", page, new MouseEventArgs(MouseButtons.Left, 0, 150, 200, 0));
                Call(pages, "_pbLeft_MouseUp", page, new MouseEventArgs(MouseButtons.Left, 1, 150, 200, 0));
                Assert.Equal(scrolled + 100, panel.VerticalScroll.Value);
                Assert.Null(pages.m_textSelection);
            }
            finally
            {
                viewer.Close();
            }
        }

        [Theory]
        [InlineData("A hit here", "Nothing", "1")]
        [InlineData("Nothing", "A hit here", "2")]      // Previous from 3, which has none, finds the hit just before it
        public void Search_ListsThePagesHit_AndNextPreviousClearWork(string page1, string page2, string firstHit)
        {
            DocumentResponse book = Document("viewer-text", new[] { "Cover", page1, page2, "Nothing", "Last hit" }, false);
            // The page text index, as the downloader builds it for a downloaded document (a guest's index is
            // written under another key than the search reads it with), from the file as the guest session reads it.
            MasterServices.SessionManager.CurrentSession.IsQuest = true;
            Call(DownloadAll.Instance, "BuildPageText", book);
            frmViewer viewer = _session.Open(book);
            try
            {
                PageViewerControl pages = viewer.PageViewerControl;
                // Ctrl+V in the search box while the clipboard holds no text
                Clipboard.Clear();
                Call(Field<TextBox>(viewer, "txtBoxSearch"), "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.V));
                // two pages at a time after the cover (0 | 1-2 | 3-4) on this landscape screen
                viewer.SearchValue = "hit";
                Call(viewer, "btnSearchText_Click", null, EventArgs.Empty);
                frmSearchListBookViewer found = pages.FormSearch;
                Assert.True(PumpUntil(() => found.listView.Items.Count == 2));
                Assert.Equal(new[] { firstHit, "4" }, new[] { found.listView.Items[0].SubItems[4].Text, found.listView.Items[1].SubItems[4].Text });

                // a click on the first hit opens its pages with the word marked
                found.listView.Items[0].Selected = true;
                Call(found, "listView_Click", found.listView, EventArgs.Empty);
                Pump();
                List<PictureBox> left = Field<List<PictureBox>>(pages, "m_pbLeftSearchList");
                List<PictureBox> right = Field<List<PictureBox>>(pages, "m_pbRightSearchList");
                Assert.Equal(1, pages.CurrentPageIndex);
                Assert.Equal(1, left.Count + right.Count);

                Call(pages, "mnuNext_Click", null, EventArgs.Empty);
                Assert.Equal(3, pages.CurrentPageIndex);
                Call(pages, "mnuBefore_Click", null, EventArgs.Empty);
                Assert.Equal(1, pages.CurrentPageIndex);
                Call(pages, "mnuClear_Click", null, EventArgs.Empty);
                Assert.Empty(left.Concat(right));
                pages.JumpToPage(3);
                Assert.Empty(left.Concat(right));
            }
            finally
            {
                viewer.Close();
            }
        }

        [Fact]
        public void Search_OfADocumentWithADictionaryIndex_ListsEachHitUnderItsHeading_WithItsText()
        {
            frmViewer viewer = SearchWithIndex("viewer-dicsearch", new[] { "Cherry one", "Plum", "Cherry two" }, out DocumentResponse[] pair);
            try
            {
                frmSearchListBookViewer found = viewer.PageViewerControl.FormSearch;
                Assert.True(PumpUntil(() => found.listView.Items.Count == 4));
                ListViewItem[] hits = found.listView.Items.Cast<ListViewItem>().ToArray();
                // in page order: the heading word and the commentary of pages 1 and 3
                Assert.Equal(new[] { "見出し語", "解説文中", "見出し語", "解説文中" }, hits.Select(h => h.Group.Header).ToArray());

                // each row shows its text, the word searched for in red (read back from the screen)
                Pump(300);
                using (var shown = new Bitmap(found.listView.Width, found.listView.Height))
                {
                    using (Graphics screen = Graphics.FromImage(shown))
                        screen.CopyFromScreen(found.listView.PointToScreen(Point.Empty), Point.Empty, shown.Size);
                    foreach (ListViewItem hit in hits)
                    {
                        Rectangle text = Rectangle.Intersect(hit.SubItems[1].Bounds, new Rectangle(Point.Empty, shown.Size));
                        Assert.Contains(Enumerable.Range(text.Left, text.Width).SelectMany(x => Enumerable.Range(text.Top, text.Height).Select(y => shown.GetPixel(x, y))),
                            pixel => pixel.R > 200 && pixel.G < 80 && pixel.B < 80);
                    }
                }
            }
            finally
            {
                viewer.Close();
                _session.BookShelf.docs.RemoveAll(pair.Contains);
            }
        }

        /// <summary>A document and its dictionary index, paired and on the shelf as the bookshelf gives them, open in the viewer with "cherry" searched for.</summary>
        private frmViewer SearchWithIndex(string name, string[] texts, out DocumentResponse[] pair)
        {
            var document = Document(name, texts, false);
            DocumentResponse index = MarkerTests.Index(document, texts);
            document.setSQLFile(index);
            pair = new[] { document, index };
            _session.BookShelf.docs.AddRange(pair);
            frmViewer viewer = _session.Open(document);
            viewer.SearchValue = "cherry";
            Call(viewer, "btnSearchText_Click", null, EventArgs.Empty);
            return viewer;
        }

        [Fact]
        public void Search_WithMoreThanAHundredHits_ListsTheRestInPageOrder_WhenScrolledToTheEnd()
        {
            frmViewer viewer = SearchWithIndex("viewer-dicmany", Enumerable.Range(1, 51).Select(i => "Cherry " + i).ToArray(), out DocumentResponse[] pair);
            try
            {
                ListView list = viewer.PageViewerControl.FormSearch.listView;
                Assert.True(PumpUntil(() => list.Items.Count == 100));

                // two hits a page (heading and commentary): the last page's two come when the list is scrolled to its end
                list.EnsureVisible(list.Items.Count - 1);
                Assert.True(PumpUntil(() => list.Items.Count == 102));
                Assert.Equal(102, list.Items.Cast<ListViewItem>().Select(hit => hit.SubItems[4].Text + hit.Group.Header).Distinct().Count());
            }
            finally
            {
                viewer.Close();
                _session.BookShelf.docs.RemoveAll(pair.Contains);
            }
        }
    }
}
