using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Evviria;
using Evviria.PDF;
using Evviria.PDF.Annotations;
using Xunit;
using File = System.IO.File;
using Document = Evviria.PDF.Document;
using Page = Evviria.PDF.Page;
using PdfAction = Evviria.PDF.Action;

namespace DocDrive.Tests.PdfLibrary
{
    [Collection("Evviria engine")]
    public class EvviriaTests
    {
        private static Document Open(string path)
        {
            var doc = new Document();
            Assert.True(doc.LoadFromFilePath(path), "open " + path + ": " + Library.GetLastError());
            return doc;
        }

        [Fact]
        public void Load_IsRefusedByTheLicenceCheck_AndNothingOpensAfterIt()
        {
            string path = TestPdf.Write(TestPdf.TempPath("licence.pdf"), new[] { "Licence" });
            Library.Unload();
            Assert.Equal(ErrorCode.Success, Library.GetLastError());
            try
            {
                Assert.False(Library.Load("", "code"));
                Assert.Equal(ErrorCode.InputLicIsEmpty, Library.GetLastError());
                Assert.False(Library.Load("YOUR_EVVIRIA_LICENSE_ID", "YOUR_EVVIRIA_UNLOCK_CODE"));
                Assert.Equal(ErrorCode.LicenseInvalid, Library.GetLastError());
                Assert.False(new Document().LoadFromFilePath(path));
            }
            finally
            {
                EngineFixture.Start();
            }

            Library.LoadSystemFonts();
            Assert.Equal(ErrorCode.Success, Library.GetLastError());
        }

        [Fact]
        public void Document_OpensFromPathAndDecryptingStream_CountsPages_SavesACopy()
        {
            string plain = TestPdf.Write(TestPdf.TempPath("doc.pdf"), new[] { "One", "Two", "Three" });
            string encrypted = TestPdf.TempPath("doc.enc");
            File.WriteAllBytes(encrypted, File.ReadAllBytes(plain).Select(b => (byte)(b ^ 0x5A)).ToArray());

            var fromPath = Open(plain);
            Assert.Equal(3, fromPath.CountPages());
            fromPath.Close();

            var fromStream = new Document();
            using (var stream = new DecryptingStream(encrypted, TestPdf.TempPath("doc.tmp"), 0x5A))
            {
                Assert.True(fromStream.Load(stream, "", 0));
                Assert.Equal(3, fromStream.CountPages());
                string copy = TestPdf.TempPath("copy.pdf");
                File.Delete(copy);
                Assert.True(fromStream.SaveToFile(copy, 4u, null));
                fromStream.Close();
                var again = Open(copy);
                Assert.Equal(3, again.CountPages());
                again.Close();
            }

            Assert.False(new Document().LoadFromFilePath(TestPdf.TempPath("missing.pdf")));
        }

        [Fact]
        public void Page_SizeMatrixAndRender_ShowTheContent()
        {
            var doc = Open(TestPdf.Write(TestPdf.TempPath("render.pdf"), new[] { "Render" }));
            Page page = doc.LoadPage(0, 0, null);
            Assert.Equal(new System.Windows.Size(612, 792), page.GetSize());

            int w = 153, h = 198;                               // a quarter of the page
            Matrix m = page.GetDisplayMatrix(0, 0, w, h, 0);
            PointF device = m.TransformPointF(new PointF(200, 200));
            Assert.Equal(50f, device.X, 2);
            Assert.Equal(148f, device.Y, 2);
            PointF back = m.GetReverse().TransformPointF(device);
            Assert.Equal(200f, back.X, 2);

            var px = new PixelSource { Width = w, Height = h, Format = PixelFormat.Format32bppRgb };
            Assert.True(page.RenderPage(px, m, 64u, null));
            Assert.Equal(w * h * 4, px.PixelBuffer.Length);
            int inside = (148 * w + 50) * 4, outside = (190 * w + 5) * 4;
            Assert.True(px.PixelBuffer[inside] < 40 && px.PixelBuffer[inside + 2] < 40, "black square drawn");
            Assert.True(px.PixelBuffer[outside] > 220 && px.PixelBuffer[outside + 2] > 220, "white paper");
            page.Close();
            doc.Close();
        }

        [Fact]
        public void Text_CharsAtPointSelectionAndSearch()
        {
            var doc = Open(TestPdf.Write(TestPdf.TempPath("text.pdf"), new[] { "cat category cat" }));
            Page page = doc.LoadPage(0, 1, null);
            TextPage text = page.LoadTextPage(0);
            Assert.Equal("cat category cat", text.GetChars(new CharRange(0, -1)).Trim());
            Assert.Equal(16, text.CountChars());

            RectF box = text.GetCharInfo(4).BBox;               // the 'c' of "category"
            Assert.True(box.Left > 72 && box.Right > box.Left && box.Top > box.Bottom);
            Assert.Equal(4, text.GetCharIndexAtPos((box.Left + box.Right) / 2, (box.Top + box.Bottom) / 2, 10f));

            TextSelection selection = text.SelectByRange(new CharRange(4, 8));
            Assert.Equal("category", selection.GetChars());
            Assert.Equal(1, selection.CountPieces());
            Assert.Equal(4, selection.GetPieceCharRange(0).Start);
            RectF piece = selection.GetPieceRect(0);
            Assert.True(piece.Left <= box.Left + 0.5f && piece.Right > piece.Left);
            selection.Release();

            Assert.Equal(new[] { 0, 4, 13 }, Matches(text, "cat", 0));
            Assert.Equal(new[] { 0, 13 }, Matches(text, "cat", (uint)TextSearch.Flag.FXTEXT_MATCHWHOLEWORD));
            text.Release();
            page.Close();
            doc.Close();
        }

        private static int[] Matches(TextPage text, string pattern, uint flags)
        {
            var starts = new List<int>();
            TextSearch search = text.StartSearch(pattern, flags, 0);
            while (search.FindNext())
            {
                TextSelection found = search.GetSelection();
                starts.Add(found.GetPieceCharRange(0).Start);
                found.Release();
            }

            search.Release();
            return starts.ToArray();
        }

        [Fact]
        public void Outline_AndLinks_GiveTitlesAndTargets()
        {
            var doc = Open(TestPdf.Write(TestPdf.TempPath("outline.pdf"), new[] { "First", "Second" }, true));
            Bookmark one = doc.GetBookmarkRoot().GetFirstChild();
            Assert.Equal("Chapter One", one.Title);
            Assert.Equal(0, one.GetDestination().PageIndex);
            Bookmark section = one.GetFirstChild();
            Assert.Equal("Section", section.Title);
            Assert.Null(section.GetNextSibling());
            Assert.Equal(1, section.CountActions());
            Assert.Equal(1, ((GotoAction)section.GetAction(0).actionData).destination.PageIndex);
            Bookmark two = one.GetNextSibling();
            Assert.Equal("Chapter Two", two.Title);
            Assert.Equal(1, two.GetDestination().PageIndex);
            Assert.Null(two.GetNextSibling());

            Page page = doc.LoadPage(0, 0, null);
            var links = new List<AnnotType> { AnnotType.Link, AnnotType.Square };
            Assert.Equal(2, page.CountAnnots(links));
            var jump = (Link)page.GetAnnotAtPos(links, new PointF(120, 610), 10f);
            Assert.Equal(1, jump.CountActions(ActionTrigger.MouseUp));
            Assert.Equal(1, ((GotoAction)jump.GetAction(ActionTrigger.MouseUp, 0).actionData).destination.PageIndex);
            var web = (Link)page.GetAnnotAtPos(links, new PointF(350, 610), 10f);
            PdfAction uri = web.GetAction(ActionTrigger.MouseUp, 0);
            Assert.Equal(ActionType.URI, uri.Type);
            Assert.Equal("https://example.org/", ((URIAction)uri.actionData).Url);
            Assert.Null(page.GetAnnotAtPos(links, new PointF(500, 100), 10f));
            page.Close();
            doc.Close();
        }

        [Fact]
        public void Annotations_AddFindReadRemove_SettersStopAtTheFeatureCheck()
        {
            var doc = Open(TestPdf.Write(TestPdf.TempPath("annot.pdf"), new[] { "Marker" }));
            Assert.Null(doc.LoadPage(0, 2u, null));             // loading annotations with the page is licensed
            Assert.Equal(ErrorCode.LicenseInvalid, Library.GetLastError());

            Page page = doc.LoadPage(0, 0, null);
            var highlights = new List<AnnotType> { AnnotType.Highlight };
            Assert.Equal(0, page.CountAnnots(highlights));
            var added = (Highlight)page.AddAnnot(new RectF(100, 720, 200, 690), AnnotType.Highlight);
            Assert.NotNull(added);
            Assert.Equal(1, page.CountAnnots(highlights));
            Assert.Equal(0, page.CountAnnots(new List<AnnotType> { AnnotType.Link }));

            var found = (Highlight)page.GetAnnot(highlights, 0);
            Assert.Equal(AnnotType.Highlight, found.GetType());
            RectF rect = found.GetRect();
            Assert.Equal(100f, rect.Left, 1);
            Assert.Equal(720f, rect.Top, 1);
            Assert.IsType<Highlight>(page.GetAnnotAtPos(highlights, new PointF(150, 700), 1f));

            found.SetContents("0:Yellow:0,6:1");
            Assert.Equal(ErrorCode.LicenseInvalid, Library.GetLastError());
            found.SetQuadPoints(new List<PointF> { new PointF(100, 720), new PointF(200, 720), new PointF(100, 690), new PointF(200, 690) });
            Assert.Equal(ErrorCode.LicenseInvalid, Library.GetLastError());
            Assert.False(found.ResetApppearanceStream());
            Assert.True(string.IsNullOrEmpty(found.GetContents()));

            Assert.True(page.RemoveAnnot(found));
            Assert.Equal(0, page.CountAnnots(highlights));
            Assert.Null(page.GetAnnot(highlights, 0));
            page.Close();
            doc.Close();
        }

        [Fact]
        public void Attachment_IsCreatedFromAFile()
        {
            string path = TestPdf.Write(TestPdf.TempPath("attach.pdf"), new[] { "Attach" });
            var doc = Open(path);
            Attachment attachment = doc.CreateAttachment(new FileInfo(path), 0, true);
            Assert.NotNull(attachment);
            Assert.Equal(ErrorCode.Success, Library.GetLastError());
            doc.Close();
        }

        [Fact]
        public void Signature_StopsAtItsLicenceProbe()
        {
            var signature = new Signature();
            signature.SetSigner("Reader");
            Assert.Equal(ErrorCode.LicenseInvalid, Library.GetLastError());
            using (var output = new MemoryStream())
            {
                Assert.False(signature.Sign(output, null));
            }

            Assert.Equal(ErrorCode.LicenseInvalid, Library.GetLastError());
        }
    }
}
