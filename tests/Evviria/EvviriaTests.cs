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

            // Into every format Evviria's own check lets through, each read in its own layout.
            foreach (PixelFormat format in new[] { PixelFormat.Format32bppRgb, PixelFormat.Format32bppArgb, PixelFormat.Format24bppRgb,
                PixelFormat.Format16bppRgb565, PixelFormat.Format1bppIndexed })
            {
                var px = new PixelSource { Width = w, Height = h, Format = format };
                Assert.True(page.RenderPage(px, m, 64u, null), format + ": " + Library.GetLastError());
                int bits = System.Drawing.Image.GetPixelFormatSize(format), stride = (w * bits + 31) / 32 * 4;
                Assert.Equal(stride * h, px.PixelBuffer.Length);
                Assert.True(Blue(px.PixelBuffer, stride, bits, 50, 148) < 40, format + ": black square drawn");
                Assert.True(Blue(px.PixelBuffer, stride, bits, 5, 190) > 220, format + ": white paper");
            }

            page.Close();
            doc.Close();
        }

        // A pixel's blue (for one bit a pixel: white or black).
        private static int Blue(byte[] buffer, int stride, int bits, int x, int y)
        {
            int at = y * stride + x * bits / 8;
            return 1 == bits ? (buffer[at] >> (7 - x % 8) & 1) * 255 : 16 == bits ? (buffer[at] & 31) * 255 / 31 : buffer[at];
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
        public void Outline_AndLinks_GiveTitlesAndTargets_EachWithItsOwnView()
        {
            var doc = Open(TestPdf.Write(TestPdf.TempPath("outline.pdf"), new[] { "First", "Second" }, true));
            Bookmark one = doc.GetBookmarkRoot().GetFirstChild();
            Assert.Equal("Chapter One", one.Title);
            AssertDestination(one.GetDestination(), 0, ZoomMode.Custom, 72, 700, 1.5f);
            Bookmark section = one.GetFirstChild();
            Assert.Equal("Section", section.Title);
            Assert.Null(section.GetNextSibling());
            Assert.Equal(1, section.CountActions());
            AssertDestination(((GotoAction)section.GetAction(0).actionData).destination, 1, ZoomMode.FitWidth, 700);
            Bookmark two = one.GetNextSibling();
            Assert.Equal("Chapter Two", two.Title);
            AssertDestination(two.GetDestination(), 1, ZoomMode.FitRect, 10, 20, 100, 200);
            Assert.Null(two.GetNextSibling());

            Page page = doc.LoadPage(0, 0, null);
            var links = new List<AnnotType> { AnnotType.Link, AnnotType.Square };
            Assert.Equal(2, page.CountAnnots(links));
            var jump = (Link)page.GetAnnotAtPos(links, new PointF(120, 610), 10f);
            Assert.Equal(1, jump.CountActions(ActionTrigger.MouseUp));
            AssertDestination(((GotoAction)jump.GetAction(ActionTrigger.MouseUp, 0).actionData).destination, 1, ZoomMode.FitPage);
            var web = (Link)page.GetAnnotAtPos(links, new PointF(350, 610), 10f);
            PdfAction uri = web.GetAction(ActionTrigger.MouseUp, 0);
            Assert.Equal(ActionType.URI, uri.Type);
            Assert.Equal("https://example.org/", ((URIAction)uri.actionData).Url);
            Assert.Null(page.GetAnnotAtPos(links, new PointF(500, 100), 10f));
            page.Close();
            doc.Close();
        }

        private static void AssertDestination(Destination destination, int pageIndex, ZoomMode mode, params float[] values)
        {
            Assert.Equal(pageIndex, destination.PageIndex);
            Assert.Equal(mode, destination.ZoomMode);
            Assert.Equal(values, destination.Params);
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
        public void AnnotationReaders_GiveDatesRelatedAnnotationsAndTheEntriesOfEachKind()
        {
            var doc = Open(TestPdf.Write(TestPdf.TempPath("readers.pdf"), new[] { "Readers" }, false, new[]
            {
                "<< /Type /Annot /Subtype /Text /Rect [50 700 70 720] /Name /Comment /Open true /Popup @1 /M (D:20240102030405+01'30') /CreationDate (D:20231231) >>",
                "<< /Type /Annot /Subtype /Popup /Rect [80 600 200 700] /Parent @0 /Open true >>",
                "<< /Type /Annot /Subtype /Text /Rect [50 700 70 720] /IRT @0 /Contents (Reply) >>",
                "<< /Type /Annot /Subtype /Text /Rect [50 700 70 720] /IRT @0 /StateModel (Review) /State (Accepted) >>",
                "<< /Type /Annot /Subtype /Square /Rect [10 10 40 40] /IRT @0 /RT /Group >>",
                "<< /Type /Annot /Subtype /FreeText /Rect [100 100 300 150] /DA (/Helv 12 Tf 0 0 1 rg) /Q 1 /CL [100 100 150 125 200 125] /LE /OpenArrow >>",
                "<< /Type /Annot /Subtype /Polygon /Rect [300 300 400 400] /Vertices [300 300 400 300 350 400] >>",
                "<< /Type /Annot /Subtype /FileAttachment /Rect [20 20 40 40] /Name /Paperclip /FS << /Type /Filespec /F (notes.txt) >> >>",
                "<< /Type /Annot /Subtype /Link /Rect [400 700 500 720] /H /O /Dest [4 0 R /Fit] >>",
            }));
            Page page = doc.LoadPage(0, 0, null);
            var note = (Note)page.GetAnnot(new List<AnnotType> { AnnotType.Text }, 0);
            Evviria.DateTime modified = note.GetModifiedTime();
            Assert.Equal(new int[] { 2024, 1, 2, 3, 4, 5, 1, 30 },
                new int[] { modified.Year, modified.Month, modified.Day, modified.Hour, modified.Minute, modified.Second, modified.TzHour, modified.TzMinute });
            Assert.Equal(2023, note.GetCreationTime().Year);
            Assert.True(note.GetOpenStatus() && note.GetPopup().GetOpenStatus());
            Assert.Equal("Comment", note.GetIconName());
            Assert.Equal(1, note.CountReplies());
            Assert.Equal("Reply", note.GetReply(0).GetContents());
            Assert.Equal(1, note.CountStates(2));
            Assert.Equal(State.Accepted, note.GetState(2, 0).GetStateValue());
            Assert.True(note.IsGrouped());
            Assert.Equal(note.pointer, note.GetGroupHeader().pointer);
            Assert.Equal(2, note.GetGroupElements().Count);

            var text = (FreeText)page.GetAnnot(new List<AnnotType> { AnnotType.FreeText }, 0);
            Assert.Equal(1, text.GetAlignment());
            Assert.Equal(12f, text.GetDefaultAppearance().FontSize);
            Assert.Equal(0xFF0000FFu, text.GetDefaultAppearance().TextColor);
            Assert.Equal(new[] { "OpenArrow", "None" }, text.GetLineEndingStyles());
            Assert.Equal(150f, text.GetCalloutLinePoints()[1].X);
            Assert.Equal(3, ((Polygon)page.GetAnnot(new List<AnnotType> { AnnotType.Polygon }, 0)).GetVertices().Count);
            var file = (FileAttachment)page.GetAnnot(new List<AnnotType> { AnnotType.FileAttachment }, 0);
            Assert.Equal("Paperclip", file.GetIconName());
            Assert.NotNull(file.GetAttachment());
            Assert.Equal(HighlightingMode.Outline, ((Link)page.GetAnnot(new List<AnnotType> { AnnotType.Link }, 0)).GetHighlightingMode());

            // The icon provider is kept: a new one releases the one before.
            var released = new List<object>();
            Library.SetAnnotIconProvider(IconProvider("first", released));
            Library.SetAnnotIconProvider(IconProvider("second", released));
            Assert.Equal(ErrorCode.Success, Library.GetLastError());
            Assert.Equal(new object[] { "first" }, released);
            page.Close();
            doc.Close();
        }

        private static AnnotIconProvider IconProvider(string name, List<object> released)
        {
            return new AnnotIconProvider
            {
                ClientData = name, ReleaseFunc = released.Add, GetInfoFunc = c => null, HasIconFunc = (c, t, n) => false,
                CanChangeColorFunc = (c, t, n) => false, GetIconFunc = (c, t, n, color) => null,
                SetShadingColorFunc = (c, t, n, color, i) => null, GetDisplaySizeFunc = (c, t, n) => null
            };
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
