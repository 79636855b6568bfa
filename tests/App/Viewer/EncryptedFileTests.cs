using System;
using System.IO;
using System.Linq;
using DocDrive.Tests.PdfLibrary;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Service;
using DocDrive_Windows.Utils;
using Xunit;

namespace DocDrive.Tests.App.Viewer
{
    /// <summary>Documents downloaded in a signed-in session lie enciphered with their key, and so do their cover thumbnails.</summary>
    [Collection("Viewer")]
    public class EncryptedFileTests
    {
        public EncryptedFileTests(ViewerSession session)
        {
        }

        [Fact]
        public void EncipheredDocument_IsReadWithItsKey_AndItsThumbnailIsCachedEnciphered()
        {
            string key = "secret-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string file = key + ".pdf";
            string plain = Path.GetTempFileName();
            TestPdf.Write(plain, new[] { "Enciphered one" }, false);
            ImageUtil.Ecrypt(File.ReadAllBytes(plain), CommonConst.BOOK_DIR + file, key);  // the documents' cipher
            Directory.CreateDirectory(CommonConst.BOOK_DIR_THUMB);
            string cache = CommonConst.BOOK_DIR_THUMB + key;
            MasterServices.SessionManager.CurrentSession.IsQuest = false;
            try
            {
                Assert.NotNull(ThumbnailUtils.GetThumbnailFromPDF(file, key, 0));

                byte[] cached = File.ReadAllBytes(cache);
                byte[] png = { 0x89, 0x50, 0x4E, 0x47 };
                Assert.False(cached.Take(4).SequenceEqual(png));
                Assert.Equal(ThumbnailUtils.WIDTH_THUMBNAIL, ImageUtil.Decrypt(cache, key).Width);
            }
            finally
            {
                MasterServices.SessionManager.CurrentSession.IsQuest = true;
                File.Delete(plain);
                File.Delete(CommonConst.BOOK_DIR + file);
                File.Delete(cache);
            }
        }
    }
}
