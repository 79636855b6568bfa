using System;
using System.Linq;
using System.Windows.Forms;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.UI.Main.BookMarkList;
using DocDrive_Windows.UI.Main.Viewer;
using Xunit;
using static DocDrive.Tests.App.Viewer.ViewerSession;

namespace DocDrive.Tests.App.Viewer
{
    /// <summary>The viewer's list of marks: search, delete one, delete all.</summary>
    [Collection("Viewer")]
    public class BookmarkListTests
    {
        private readonly ViewerSession _session;

        public BookmarkListTests(ViewerSession session)
        {
            _session = session;
        }

        [Fact]
        public void BookmarkList_Searches_DeletesOne_AndDeletesAll()
        {
            // A document of its own: the other tests' marks are not listed with its own
            var document = Document("viewer-marks", new[] { "Marks one", "Marks two", "Marks three" }, false);
            _session.BookShelf.docs.Add(document);
            frmViewer viewer = _session.Open(document);
            var list = new frmBookMarkList();
            try
            {
                PageViewerControl pages = viewer.PageViewerControl;
                void Mark(string side)
                {
                    Call(pages, "_pb" + side + "_MouseMove", Field<PictureBox>(pages, "_pb" + side), new MouseEventArgs(MouseButtons.None, 0, 20, 20, 0));
                    Call(pages, "mnuBookmark_Click", null, EventArgs.Empty);
                }
                Mark("Right");                                      // the cover alone on the right: page 0
                pages.JumpToPage(1);                                // pages 1-2: a mark on each
                Mark("Left");
                Mark("Right");
                list.SetViewer(viewer);
                list.SetBookKey(document.key);
                list.SetBookShelf(_session.BookShelf, ShelfId.ToString(), true);
                list.Show();
                ListView marks = list.Controls.OfType<ListView>().First();
                Assert.True(PumpUntil(() => marks.Items.Count == 3));
                // the entries lie below the title area and its search box
                Assert.True(marks.Top >= Field<Control>(list, "txtSearch").Bottom);

                Field<Control>(list, "txtSearch").Text = "no such mark";
                Call(list, "btnSearch_Click", null, EventArgs.Empty);
                Pump(300);
                Assert.Empty(marks.Items);
                Field<Control>(list, "txtSearch").Text = "";
                Call(list, "btnSearch_Click", null, EventArgs.Empty);
                Assert.True(PumpUntil(() => marks.Items.Count == 3));

                marks.Items[0].Selected = true;
                Call(list, "listView_MouseClick", marks, new MouseEventArgs(MouseButtons.None, 1, 5, 5, 0));
                Call(list, "deleteToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(2, marks.Items.Count);
                Call(list, "deleteAllToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Empty(marks.Items);
                Call(list, "btnSearch_Click", null, EventArgs.Empty);   // read again: deleted in the database too
                Pump(300);
                Assert.Empty(marks.Items);
            }
            finally
            {
                list.Dispose();
                viewer.Close();
                _session.BookShelf.docs.Remove(document);
            }
        }
    }
}
