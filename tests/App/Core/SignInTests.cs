using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DocDrive.Tests.App.Web;
using DocDrive_Windows.Factory;
using DocDrive_Windows.Service;
using DocDrive_Windows.UI.Main.Login;
using Xunit;

namespace DocDrive.Tests.App.Core
{
    /// <summary>Signing in on the login form against the server stand-in, in this process.</summary>
    [Collection("Web")]
    public class SignInTests
    {
        /// <summary>
        /// The login form's loading box ends once the bookshelf (and its own loading box) is up, and
        /// closing the bookshelf then ends the program's loop on the hidden login form.
        /// </summary>
        [Fact]
        public void SignInEndsTheLoadingBoxAndClosingTheBookshelfEndsTheProgram()
        {
            WebSession.Begin();
            using (new StandIn())
            {
                MasterServices.SessionManager.Logout();
                bool bookshelfShown = false;
                var ui = new Thread(() =>
                {
                    Form login = FormFactory.GetLoginForm();
                    login.Shown += (s, e) => login.BeginInvoke((Action)(() =>
                    {
                        typeof(frmLogin).GetMethod("CheckLogin", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(login, new object[] { "demo", "DEMO1234ABCD", "", false });
                        bookshelfShown = FormFactory.GetBookShelfForm().Visible && !login.Visible;
                        FormFactory.GetBookShelfForm().Close();
                    }));
                    Application.Run(login);
                }) { IsBackground = true };
                ui.SetApartmentState(ApartmentState.STA);
                ui.Start();

                Assert.True(ui.Join(60000));
                WebSession.WaitForSyncs();     // the syncs the sign-in's loads started
                Assert.True(bookshelfShown);
            }
        }
    }
}
