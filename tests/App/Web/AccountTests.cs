using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using DocDrive.Tests.App.Bookshelf;
using DocDrive.Tests.App.Viewer;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Operation;
using DocDrive_Windows.Service;
using DocDrive_Windows.UI.Main.Bookshelf;
using DocDrive_Windows.UI.Main.LoadingForm;
using DocDrive_Windows.UI.Main.Login;
using DocDrive_Windows.UI.Main.Setting;
using DocDrive_Windows.Utils;
using DocDrive_Windows.WebAPI;
using System.Windows.Forms;
using Xunit;

namespace DocDrive.Tests.App.Web
{
    /// <summary>Signing in and out against the server stand-in, as the login and settings forms do.</summary>
    [Collection("Web")]
    public class AccountTests
    {
        public AccountTests()
        {
            WebSession.Begin();
        }

        /// <summary>Sign-in with ID and key: the server's key is kept in the session and sent on later calls.</summary>
        [Fact]
        public void SignInKeepsTheServersKey()
        {
            using (var standIn = new StandIn())
            {
                string authKey = WebSession.SignIn("demo", "DEMO-1234-ABCD");

                Assert.Equal(ACCOUNT_STATUS.AUTHED, MasterServices.AccountManager.STATUS);
                Assert.Equal(authKey, MasterServices.SessionManager.CurrentSession.AuthKey);
                Assert.Equal("demo", standIn.Server.Store.SessionUser(authKey).LoginId);
            }
        }

        /// <summary>The login form lets sign-in start only with both fields filled, and writes the key in groups of four.</summary>
        [Fact]
        public void SignInNeedsIdAndKey()
        {
            using (var login = new frmLogin())
            {
                Control id = Field(login, "txtLoginID"), key = Field(login, "txtLoginKey"), button = Field(login, "btnLogin");

                id.Text = "demo";
                key.Text = "";
                Assert.False(button.Enabled);

                key.Text = "DEMO1234ABCD";
                Assert.True(button.Enabled);
                Assert.Equal("DEMO-1234-ABCD", key.Text);

                id.Text = " ";
                Assert.False(button.Enabled);
            }
        }

        /// <summary>With the print-screen filter the program's start adds, a comma typed in the ID box stays.</summary>
        [Fact]
        public void ACommaTypedInTheIdBoxStays()
        {
            // Signed out: with a kept key the login form signs in at once and hides.
            MasterServices.SessionManager.Logout();
            var filter = new PrintScreenMessageFilter();
            Application.AddMessageFilter(filter);
            try
            {
                using (var login = new frmLogin())
                {
                    login.Show();
                    Control id = Field(login, "txtLoginID");
                    BookshelfWindow.ClickOnScreen(id.PointToScreen(new Point(10, id.Height / 2)));
                    BookshelfWindow.Xdotool("type a,b");

                    Assert.Equal("a,b", id.Text);
                }
            }
            finally
            {
                Application.RemoveMessageFilter(filter);
            }
        }

        private static Control Field(Form form, string name)
        {
            return (Control)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>A wrong key, a full device list and an ended account each end in their own status and a message.</summary>
        [Theory]
        [InlineData("demo", "DEMO-0000-0000", ACCOUNT_STATUS.LOGIN_FAILED)]
        [InlineData("second", "SECO-5678-EFGH", ACCOUNT_STATUS.LIMITED_DEVIVE_OVER)]
        [InlineData("expired", "EXPI-0000-IJKL", ACCOUNT_STATUS.EXPIRED)]
        public void RefusedSignInSetsTheStatus(string loginId, string loginKey, ACCOUNT_STATUS status)
        {
            using (var standIn = new StandIn())
            using (var dialogs = new DialogCloser())
            {
                MasterServices.SessionManager.Logout();
                // "second" may use one device, and another device already holds it.
                standIn.Server.Store.Login("second", "SECO5678EFGH", null, false, "OTHER-DEVICE", "", "other");

                string authKey = "";
                // As the login form does: the call runs under a progress dialog, which owns the message.
                new ProgressForm(dialog => authKey = WebSession.SignIn(loginId, loginKey), "").ShowDialog();

                Assert.Null(authKey);

                Assert.Equal(status, MasterServices.AccountManager.STATUS);
                Assert.NotNull(StandIn.WaitFor(() => dialogs.Messages.FirstOrDefault()));
            }
        }

        /// <summary>At start the saved key signs in again: the shelves load with it, no new sign-in.</summary>
        [Fact]
        public void SavedKeySignsInAgainAtStart()
        {
            using (var standIn = new StandIn())
            {
                MasterServices.SessionManager.SaveKey("demo", "DEMO-1234-ABCD", "", true);
                string authKey = WebSession.SignIn("demo", "DEMO-1234-ABCD");

                var restarted = new SessionManager();
                restarted.InitSession();
                MasterServices.AccountManager.ForceLogin(restarted.CurrentSession.AuthKey);
                BookShelfResponse shelf = BookshelfService.LoadBookAndBookShelf(null, r => { }, (u, e) => { }, true).Result;
                WebSession.WaitForSyncs();     // the sync the load started

                Assert.Equal(authKey, restarted.CurrentSession.AuthKey);
                Assert.Contains(shelf.shelves, s => s.title == "Shared Shelf A");
                // the key is kept protected, and read back for the settings
                Assert.DoesNotContain("DEMO-1234-ABCD", restarted.CurrentSession.KeepKey);
                Assert.Equal("DEMO-1234-ABCD", MasterServices.AccountManager.LOGIN_KEY);
            }
        }

        /// <summary>
        /// Merging a second account from the bookshelf's settings popup: after the success message the
        /// popup and the merge dialog end, the bookshelf is usable again and shows the second account's
        /// shelves.
        /// </summary>
        [Fact]
        public void MergeBringsTheSecondAccountsShelves()
        {
            using (new StandIn())
            using (var window = new BookshelfWindow())
            {
                BookshelfWindow.WhenShown<frmSetings>(settings =>
                {
                    BookshelfWindow.WhenShown<frmMergeAcc>(merge =>
                    {
                        BookshelfWindow.WhenShown<frmConfirmYesNo>(success => success.btnOK.PerformClick());
                        Field(merge, "txtMergedID").Text = "second";
                        Field(merge, "txtMergedKey").Text = "SECO5678EFGH";
                        ((Button)Field(merge, "btnMerge")).PerformClick();
                    });
                    ((Button)Field(settings, "btnMergeAcc")).PerformClick();
                });
                window.Click("btnSeting");
                ViewerSession.PumpUntil(() => window.Tabs.TabPages.Count == 4);

                Assert.True(window.Form.Enabled);
                Assert.Contains("Archive", window.Tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
            }
        }
    }
}
