using System;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DocDrive.Tests.App.Viewer;
using DocDrive.Tests.App.Web;
using DocDrive_Windows.Service;
using DocDrive_Windows.UI.Main.Bookshelf;
using DocDrive_Windows.UI.Main.Setting;
using DocDrive_Windows.WebAPI;
using DocDriveServer;
using Xunit;
using static DocDrive.Tests.App.Bookshelf.BookshelfWindow;

namespace DocDrive.Tests.App.Bookshelf
{
    /// <summary>The user's own shelves and the settings popup of the bookshelf window.</summary>
    [Collection("Web")]
    public class UserShelfTests
    {
        /// <summary>
        /// Two shelves added on the server; in the edit dialog one is dragged first and renamed and the
        /// other ticked and deleted: the server keeps that, the tabs show it and the user-shelf menu switches.
        /// </summary>
        [Fact]
        public void AddsEditsAndSwitchesUserShelves()
        {
            using (var standIn = new StandIn())
            using (var window = new BookshelfWindow())
            {
                // No window of the program calls createshelf: the service's own call, off the UI thread.
                Task.Run(() => BookshelfService.CreateUserShelf(null, null, null)).Wait();
                Task.Run(() => BookshelfService.CreateUserShelf(null, null, null)).Wait();
                window.Click("btnRefresh");
                Assert.Equal(5, window.Tabs.TabPages.Count);

                WhenShown<frmUserBookShelfEdit>(edit =>
                {
                    var list = ViewerSession.Field<ListView>(edit, "listView");
                    Rectangle first = list.Items[0].Bounds;
                    Point drop = list.PointToScreen(new Point(first.X + 5, first.Y + first.Height / 2));
                    ViewerSession.Call(edit, "listView_DragDrop", list, new DragEventArgs(new DataObject(list.Items[2]), 0, drop.X, drop.Y, DragDropEffects.Move, DragDropEffects.Move));
                    ViewerSession.Call(ViewerSession.Field<Label>(edit, "lblEdit"), "OnClick", EventArgs.Empty);
                    var rename = new LabelEditEventArgs(0, "Reading list");
                    ViewerSession.Call(list, "OnAfterLabelEdit", rename);
                    if (!rename.CancelEdit)
                        list.Items[0].Text = rename.Label;
                    list.Items[2].Checked = true;
                    ViewerSession.Call(ViewerSession.Field<Label>(edit, "lblDelete"), "OnClick", EventArgs.Empty);
                });
                window.Invoke("mnuUserBookshelfEdit_click", null, EventArgs.Empty);
                ViewerSession.PumpUntil(() => window.Tabs.TabPages.Count == 4);

                var kept = standIn.Server.Store.State.Shelves.Where(s => s.Type == ShelfRec.USER && s.Owner == "demo").OrderBy(s => s.Order);
                Assert.Equal(new[] { "Reading list", "My picks" }, kept.Select(s => s.Title));
                Assert.Equal(new[] { "Shared Shelf A", "Shared Shelf B", "Reading list", "My picks" }, window.Tabs.TabPages.Cast<TabPage>().Select(t => t.Text));

                window.Invoke("mnuUserBookshelf_click", null, EventArgs.Empty);
                var menu = window.Field<ContextMenuStrip>("mnuUserBookshelf");
                menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "My picks").PerformClick();
                menu.Close();
                ViewerSession.Pump();
                Assert.Equal(MyPicks, window.Tabs.SelectedTab.Name);
                Assert.Equal(new[] { Guide }, window.Shown);
            }
        }

        /// <summary>
        /// The settings popup shows the login ID and the key's QR code, its content whole; Copyright opens
        /// its form, and About is left out for the Main target.
        /// </summary>
        [Fact]
        public void SettingsShowTheIdAndKeyAndOpenCopyright()
        {
            using (new StandIn())
            using (var window = new BookshelfWindow())
            {
                // As AccountManager.Login keeps them.
                MasterServices.SessionManager.SaveKey("demo", "DEMO-1234-ABCD", "", true);
                MasterServices.AccountManager.LOGIN_KEY = "DEMO-1234-ABCD";
                string id = null;
                Image qr = null;
                bool aboutShown = true, copyrightShown = false;
                string[] cutOff = null;
                WhenShown<frmSetings>(settings =>
                {
                    id = ViewerSession.Field<Label>(settings, "lblGuest").Text;
                    qr = ViewerSession.Field<PictureBox>(settings, "imgQrCode").Image;
                    aboutShown = ViewerSession.Field<Button>(settings, "btnAbout").Parent != null;
                    cutOff = ViewerSession.Field<TableLayoutPanel>(settings, "tableLayoutPanel1").Controls.Cast<Control>()
                        .Where(c => c.Visible && settings.RectangleToClient(c.RectangleToScreen(c.ClientRectangle)).Right > settings.ClientSize.Width)
                        .Select(c => c.Name).ToArray();
                    WhenShown<frmCopyright>(copyright =>
                    {
                        copyrightShown = true;
                        copyright.Close();
                    });
                    ViewerSession.Field<Button>(settings, "btnCopyRight").PerformClick();
                    settings.Close();
                });
                window.Click("btnSeting");
                MasterServices.AccountManager.LOGIN_KEY = "";

                Assert.Equal("demo", id);
                Assert.NotNull(qr);
                Assert.Empty(cutOff);
                Assert.False(aboutShown);
                Assert.True(copyrightShown);
            }
        }
    }
}
