using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using DocDrive_Windows;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Notification;
using DocDrive_Windows.PubSubService;
using DocDrive_Windows.PubSubService.Event;
using DocDrive_Windows.Service;
using DocDrive_Windows.Utils;
using DocDrive_Windows.WebAPI;
using Xunit;

namespace DocDrive.Tests.App.Web
{
    /// <summary>Shelves, documents and messages of a signed-in user (or a guest) from the server stand-in.</summary>
    [Collection("Web")]
    public class ShelfTests : ISubscriber<GuestLogin>
    {
        private GuestLogin _guestLogin;

        public ShelfTests()
        {
            WebSession.Begin();
        }

        public void OnEventHandler(GuestLogin e)
        {
            _guestLogin = e;
        }

        /// <summary>The bookshelf: the user's shelves, in order, with their documents; kept for offline use.</summary>
        [Fact]
        public void BookshelfLoadsTheUsersShelves()
        {
            using (new StandIn())
            {
                WebSession.SignIn("demo", "DEMO-1234-ABCD");

                BookShelfResponse shelf = BookshelfService.LoadBookAndBookShelf(null, r => { }, (u, e) => { }, true).Result;
                WebSession.WaitForSyncs();     // the sync the load started

                Assert.Equal(new[] { "Shared Shelf A", "Shared Shelf B", "My picks" }, shelf.shelves.Select(s => s.title));
                Assert.Equal(new object[] { "d7a1c2f0-0001", "d7a1c2f0-0002", "d7a1c2f0-0005" }, shelf.shelves[0].docs.Select(d => d.ToString()));
                Assert.Contains(shelf.docs, d => d.name == "Notes.pdf");
                Assert.Equal(1, shelf.shelves[2].getCustomDocument().Single().source_shelf_id);
                Assert.Contains("Old.pdf", MasterServices.SessionManager.CurrentSession.bookShelfResult);
            }
        }

        /// <summary>A document downloaded from the server opens decrypted with its key.</summary>
        [Fact]
        public void DownloadedDocumentOpensDecrypted()
        {
            using (var standIn = new StandIn())
            {
                string authKey = WebSession.SignIn("demo", "DEMO-1234-ABCD");
                var client = new WebClient();
                client.Headers["us-auth"] = authKey;
                client.DownloadFile(APIManager.GetServerURL() + BookshelfService.DOWNLOAD_BOOK_PATH + "?file=Notes.pdf", CommonConst.BOOK_DIR + "Notes.pdf");

                CustomFileStream stream = FileStreamManager.GetFileStream(CommonConst.BOOK_DIR + "Notes.pdf", FileMode.Open, "d7a1c2f0-0002");
                var head = new byte[5];
                stream.Seek(0, SeekOrigin.Begin);
                stream.Read(head, 0, head.Length);
                FileStreamManager.CloseFileStream(stream);

                Assert.Equal("%PDF-", Encoding.ASCII.GetString(head));
            }
        }

        /// <summary>
        /// Document expiry: the server's answer marks a past document expired; offline, the end
        /// dates kept from the last bookshelf decide.
        /// </summary>
        [Fact]
        public void ExpiryIsCheckedOnlineAndOffline()
        {
            using (var dialogs = new DialogCloser())
            {
                using (new StandIn())
                {
                    WebSession.SignIn("demo", "DEMO-1234-ABCD");
                    BookshelfService.LoadBookAndBookShelf(null, r => { }, (u, e) => { }, true).Wait();
                    WebSession.WaitForSyncs();     // the sync the load started

                    BookshelfService.VerifyExpiredDocument(null, "2", "d7a1c2f0-0003", false, true);
                    Assert.Equal(DOCSTATUS.EXPIRED, MasterServices.BookshelfManager.IsExpiredDocument("d7a1c2f0-0003"));
                    BookshelfService.VerifyExpiredDocument(null, "1", "d7a1c2f0-0002", false, true);
                    Assert.NotEqual(DOCSTATUS.EXPIRED, MasterServices.BookshelfManager.IsExpiredDocument("d7a1c2f0-0002"));
                }
                MasterServices.BookshelfManager.AddOrUpdateExpiredItem("d7a1c2f0-0003", DOCSTATUS.VALID);

                BookshelfService.VerifyExpiredDocument(null, "2", "d7a1c2f0-0003", false, true);
                Assert.Equal(DOCSTATUS.EXPIRED, MasterServices.BookshelfManager.IsExpiredDocument("d7a1c2f0-0003"));
                BookshelfService.VerifyExpiredDocument(null, "1", "d7a1c2f0-0002", false, true);
                Assert.NotEqual(DOCSTATUS.EXPIRED, MasterServices.BookshelfManager.IsExpiredDocument("d7a1c2f0-0002"));
            }
        }

        /// <summary>Guest access: online the sample package comes from the server; offline the one kept opens.</summary>
        [Fact]
        public void GuestAccessOpensTheSamplePackageOnlineAndOffline()
        {
            Program.EventAggregator.SubsribeEvent(this);
            File.Delete(CommonConst.BOOK_DIR + CommonConst.ZIP_FILE);
            using (new StandIn())
            {
                MasterServices.AccountManager.LoginAsGuest(null).Wait();
            }
            Assert.True(_guestLogin.IsSuccess);
            Assert.Contains(_guestLogin.BookShelfData.docs, d => d.name == "Guide.pdf");
            Assert.True(File.Exists(CommonConst.BOOK_DIR + "Guide.pdf"));

            _guestLogin = null;
            MasterServices.AccountManager.LoginAsGuest(null).Wait();

            Assert.True(MasterServices.SessionManager.IsGuest);
            Assert.Contains(_guestLogin.BookShelfData.docs, d => d.name == "Guide.pdf");
        }

        /// <summary>The notifications list holds the messages for everybody and for this user.</summary>
        [Fact]
        public void NotificationsListTheUsersMessages()
        {
            using (new StandIn())
            {
                WebSession.SignIn("demo", "DEMO-1234-ABCD");
                var messages = new List<DocDrive_Windows.Model.WebResponse.Notification>();

                new NotificationManager().LoadMessageRequest(null, data => messages.AddRange(data.messages), (u, e) => { }).Wait();

                Assert.Equal(new[] { "Welcome", "Maintenance", "New document" }, messages.Select(m => m.title));
            }
        }

        /// <summary>Service log: a record published as Program wires it (eTextService, TorsaRo) reaches the log server.</summary>
        [Fact]
        public void ServiceLogRecordReachesTheServer()
        {
            using (var standIn = new StandIn())
            {
                var aggregator = new EventAggregator();
                aggregator.SubsribeEvent(new SendLogService());

                aggregator.PublishEvent(new SendLogData
                {
                    loginid = "demo",
                    log_type = GAEventCategory.EVENT,
                    Event = GAEventAction.OPEN_APP,
                    app_version = DocConfigValue.getAppVersion()
                });

                var record = StandIn.WaitFor(() => standIn.Server.Store.Logs.FirstOrDefault());
                Assert.NotNull(record);
                Assert.Equal("demo", (string)record["loginid"]);
                Assert.Equal(GAEventAction.OPEN_APP, (string)record["Event"]);
            }
        }
    }
}
