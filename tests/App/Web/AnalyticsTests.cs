using System.IO;
using System.Linq;
using System.Net;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.PubSubService.Event;
using DocDrive_Windows.Service;
using DocDrive_Windows.Utils.Download;
using DocDrive_Windows.WebAPI;
using Xunit;

namespace DocDrive.Tests.App.Web
{
    [Collection("Web")]
    public class AnalyticsTests
    {
        /// <summary>Analytics: an event published as Program wires it arrives at the analytics URL as a hit.</summary>
        [Fact]
        public void PublishedEventArrivesAsAHit()
        {
            using (var standIn = new StandIn())
            {
                var aggregator = new EventAggregator();
                aggregator.SubsribeEvent(new GoogleAnalyticsService());

                aggregator.PublishEvent(new GoogleAnalyticsEvent
                {
                    HitType = HitType.@event,
                    Action = GAEventAction.OPEN_APP,
                    Category = GAEventCategory.OSVERSION_AND_APPVERSION,
                    Label = GAEventLabel.APP_VERSION
                });

                var hit = StandIn.WaitFor(() => standIn.Server.Store.Hits.FirstOrDefault());
                Assert.NotNull(hit);
                Assert.Equal("event", (string)hit["t"]);
                Assert.Equal(GAEventAction.OPEN_APP, (string)hit["ea"]);
                Assert.Equal(GAEventCategory.OSVERSION_AND_APPVERSION, (string)hit["ec"]);
            }
        }
    }

    [Collection("Web")]
    public class ProxyTests
    {
        /// <summary>
        /// proxy.ini beside the program sets the proxy credentials of every call; the server on this
        /// machine is still reached.
        /// </summary>
        [Fact]
        public void ProxyIniGivesTheCredentials()
        {
            string ini = Path.Combine(Directory.GetCurrentDirectory(), "proxy.ini");
            File.WriteAllText(ini, "[ProxyConfiguration]\nusername = alice\npassword = secret\ndomain = corp\n");
            try
            {
                var credentials = (NetworkCredential)APIManager.GetProxySetting().Credentials;
                Assert.Equal("alice", credentials.UserName);
                Assert.Equal("secret", credentials.Password);
                Assert.Equal("corp", credentials.Domain);
                using (new StandIn())
                {
                    Assert.True(Connection.CheckNet());
                }
            }
            finally
            {
                File.Delete(ini);
            }
        }
    }
}
