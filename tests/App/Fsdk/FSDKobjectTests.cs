using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DocDrive_Windows.Model;
using PDFReader_Demo_CSharp.BLLayer.PDF;
using PDFReader_Demo_CSharp.Interface.GSDK;
using Xunit;

namespace DocDrive.Tests.App.Fsdk
{
    // The engine's manager is one per process: tests that start or finalize it share this collection.
    [Collection("PdfEngine")]
    public class FSDKobjectTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "fsdk-" + Guid.NewGuid().ToString("N"));

        public FSDKobjectTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            CRTInterface.VALLARO_FinalizeLibrary();
            Directory.Delete(dir, true);
        }

        // The unlock never passes, so tests of the jobs behind it create the engine's manager and PDF
        // module themselves; FSDKobject's start-up then finds the manager and returns at once.
        private static FSDKobject BehindLicence()
        {
            Assert.Contains(CRTInterface.VALLARO_CreateMgr(true), new[] { 0, 2 });
            Assert.Equal(0, CRTInterface.VALLARO_InitPDFModule());
            return new FSDKobject();
        }

        [Fact]
        public void OpensFromStreamAndPathCountsPagesAndSaves()
        {
            FSDKobject fsdk = BehindLicence();
            string saved = Path.Combine(dir, "saved.pdf");

            Assert.True(fsdk.openPDFFile(new MemoryStream(Pdf(3, ""))));
            Assert.Equal(3, fsdk.getDocument().GetPageCount());
            Assert.True(fsdk.SavePDFFile(saved));

            Assert.True(fsdk.openPDFFile(saved));
            Assert.Equal(3, fsdk.getDocument().GetPageCount());
            fsdk.CloseDocumentAndFile();

            string junk = Path.Combine(dir, "junk.pdf");
            File.WriteAllText(junk, "not a pdf");
            Assert.False(fsdk.openPDFFile(junk));
        }

        [Fact]
        public void PageIndexGivesPageLabel_AndLabelGivesPageIndex()
        {
            FSDKobject fsdk = BehindLicence();

            Assert.True(fsdk.openPDFFile(new MemoryStream(Pdf(4, "/PageLabels<</Nums[0<</S/r>>2<</S/D/P(A-)/St 5>>]>>"))));
            Assert.Equal(new[] { "i", "ii", "A-5", "A-6" }, Enumerable.Range(0, 4).Select(fsdk.getDocument().indexTolabel));
            Assert.Equal(3, fsdk.getDocument().labelToindex("a-6", true));
            Assert.Equal(-14, fsdk.getDocument().labelToindex("a-6", false));
            fsdk.CloseDocumentAndFile();
        }

        [Fact]
        public void PagesFindTextMapRectanglesAndTakeAHighlight()
        {
            FSDKobject fsdk = BehindLicence();
            string content = "BT /F1 12 Tf 20 250 Td (cherry pie) Tj ET", fdf = Path.Combine(dir, "added.fdf");
            Assert.True(fsdk.openPDFFile(new MemoryStream(Pdf(3, "", "/Contents 6 0 R/Resources<</Font<</F1<</Type/Font/Subtype/Type1/BaseFont/Helvetica>>>>>>",
                "<</Length " + content.Length + ">>stream\n" + content + "\nendstream"))));
            Document doc = fsdk.getDocument();
            doc.loadForm();
            doc.beginFormFiller(IntPtr.Zero);

            int found = -1;
            Assert.True(doc.getPage(0).continueSearch(0, "PIE", 0, 0, ref found));
            Assert.Equal(2, found);
            Assert.False(doc.getPage(0).continueSearch(0, "PIE", (int)Page.searchFlag.FSCRT_SEARCHFLAG_MATCHCASE, 0, ref found));

            // Turned a quarter at zoom 1 from (10, 20), the 200 x 300 page takes 300 x 200 device pixels.
            Page page = doc.getPage(2);
            page.SetRotation(1);
            float l = 0, t = 300, r = 200, b = 0, x = 0, y = 300, ma = 0, mb = 0, mc = 0, md = 0, me = 0, mf = 0;
            Assert.Equal(0, page.transformPageMatrixToRectf(10, 20, 1f, ref l, ref t, ref r, ref b));
            Assert.Equal(new[] { 10.0, 20, 310, 220 }, new[] { l, t, r, b }.Select(v => Math.Round(v, 2)));
            Assert.Equal(0, page.transformWindowsToDocRectf(10, 20, 1f, ref l, ref t, ref r, ref b));
            Assert.Equal(new[] { 0.0, 300, 200, 0 }, new[] { l, t, r, b }.Select(v => Math.Round(v, 2)));
            Assert.Equal(0, page.transformPageMatrixToPointF(10, 20, 1f, ref x, ref y));
            Assert.Equal(new[] { 310.0, 20 }, new[] { x, y }.Select(v => Math.Round(v, 2)));
            Assert.Equal(0, page.getPageMatrix(10, 20, 1f, ref ma, ref mb, ref mc, ref md, ref me, ref mf));
            Assert.Equal(new[] { 310.0, 20 }, new[] { mc * 300 + me, md * 300 + mf }.Select(v => Math.Round(v, 2)));
            Assert.True(page.isInPageRect(0, 100, 100));
            Assert.False(page.isInPageRect(0, 100, 250));

            page.loadAnnots();
            Assert.True(page.m_bLoadAnnots);
            Assert.Equal(0, page.addAnnot(20, 262, 80, 248, "Highlight", "", 0));
            Assert.True(fsdk.DocumentToFDFFile(doc, fdf));
            string exported = File.ReadAllText(fdf);
            foreach (string part in new[] { "/Highlight", "/Page 2", "/QuadPoints[20 262 80 262 20 248 80 248]", "/F 4", "/CreationDate(D:", "/W 1" })
                Assert.Contains(part, exported);
            fsdk.CloseDocumentAndFile();
        }

        [Fact]
        public void AnnotationsGoToFdfAndBackIntoADocument()
        {
            FSDKobject fsdk = BehindLicence();
            string fdf = Path.Combine(dir, "marks.fdf"), merged = Path.Combine(dir, "merged.pdf"), again = Path.Combine(dir, "again.fdf");
            string highlight = "<</Type/Annot/Subtype/Highlight/Rect[10 20 90 40]/QuadPoints[10 40 90 40 10 20 90 20]"
                + "/C[1 1 0]/CA 0.3/F 4/NM(key-7)/T(Marker)/Contents(2:Yellow:0,5:ii)/Subj(marked words)>>";

            Assert.True(fsdk.openPDFFile(new MemoryStream(Pdf(2, "", "/Annots[5 0 R]", highlight))));
            Assert.True(fsdk.DocumentToFDFFile(fsdk.getDocument(), fdf));
            string exported = File.ReadAllText(fdf);
            Assert.StartsWith("%FDF-1.2", exported);
            Assert.Contains("/Page 1", exported);

            Assert.True(fsdk.openPDFFile(new MemoryStream(Pdf(2, ""))));
            Assert.True(fsdk.FDFFileToDocument(fdf, fsdk.getDocument()));
            Assert.True(fsdk.SavePDFFile(merged));

            Assert.True(fsdk.openPDFFile(merged));
            Assert.True(fsdk.DocumentToFDFFile(fsdk.getDocument(), again));
            string back = File.ReadAllText(again);
            foreach (string part in new[] { "/Highlight", "/Page 1", "(key-7)", "(2:Yellow:0,5:ii)", "(marked words)", "/QuadPoints[10 40 90 40 10 20 90 20]" })
                Assert.Contains(part, back);
            fsdk.CloseDocumentAndFile();
        }

        [Fact]
        public void RealStartIsRefusedAtTheUnlockAndNothingOpens()
        {
            CRTInterface.VALLARO_FinalizeLibrary();
            string path = Path.Combine(dir, "book.pdf");
            File.WriteAllBytes(path, Pdf(1, ""));

            FSDKobject fsdk = null;
            Assert.Equal(new[] { "Unlock Library Failed!" }, MessagesShownBy(() => fsdk = new FSDKobject()));
            Assert.False(fsdk.openPDFFile(path));
            Assert.Null(fsdk.getDocument());
        }

        // Closes each message box as it appears; Mono's message box form keeps its text in msgbox_text.
        private static List<string> MessagesShownBy(Action action)
        {
            var shown = new List<string>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        shown.Add((string)text.GetValue(form));
                        form.Close();
                    }
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return shown;
        }

        // A PDF of 200x300 pages written by hand; the last page's dictionary takes lastPage, and the objects
        // of more follow the pages (the first is pages + 3 0 R).
        private static byte[] Pdf(int pages, string catalogExtra, string lastPage = "", params string[] more)
        {
            var objects = new List<string> { "<</Type/Catalog/Pages 2 0 R" + catalogExtra + ">>",
                "<</Type/Pages/Count " + pages + "/Kids[" + string.Join(" ", Enumerable.Range(3, pages).Select(n => n + " 0 R")) + "]>>" };
            for (int i = 0; i < pages; i++)
                objects.Add("<</Type/Page/Parent 2 0 R/MediaBox[0 0 200 300]" + (i == pages - 1 ? lastPage : "") + ">>");
            objects.AddRange(more);

            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<</Size ").Append(objects.Count + 1).Append("/Root 1 0 R>>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }
    }
}
