using System.IO;
using System.Linq;
using AxWMPLib;
using DocDrive.Tests.App.Bookshelf;
using DocDrive.Tests.App.Web;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.UI.Main.Viewer;
using DocDrive_Windows.Utils.Download;
using Xunit;

namespace DocDrive.Tests.App.Viewer
{
    /// <summary>The video window of a signed-in user, with the player stand-in.</summary>
    [Collection("Web")]
    public class VideoTests
    {
        /// <summary>
        /// A downloaded (enciphered) video is deciphered into a file the player plays; closing the
        /// window stops the player and removes that file.
        /// </summary>
        [Fact]
        public void PlaysTheDecipheredVideoAndRemovesItOnClose()
        {
            using (var standIn = new StandIn())
            using (var window = new BookshelfWindow())
            {
                DocumentResponse clip = window.Doc(BookshelfWindow.Clip);
                DownloadAll.Instance.addItem(clip);
                Assert.True(ViewerSession.PumpUntil(() => clip.State == DownloaderState.Ended, 20000));

                var video = new frmVideo(clip) { shelfId = BookshelfWindow.ShelfA };
                video.Show();
                var player = ViewerSession.Field<AxWindowsMediaPlayer>(video, "axWindowsMediaPlayer1");
                Assert.True(ViewerSession.PumpUntil(() => player.URL != ""));
                string played = player.URL;
                Assert.True(player.Playing);
                byte[] original = File.ReadAllBytes(standIn.Server.Store.FilePath(standIn.Server.Store.State.Docs.Single(d => d.Key == BookshelfWindow.Clip)));
                // The stored video is enciphered in whole blocks: the played file is the video and the padding of its last block.
                Assert.Equal(original, File.ReadAllBytes(played).Take(original.Length));

                video.Close();
                Assert.False(player.Playing);
                Assert.True(ViewerSession.PumpUntil(() => !File.Exists(played)));
            }
        }
    }
}
