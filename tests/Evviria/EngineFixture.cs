using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace DocDrive.Tests.PdfLibrary
{
    /// <summary>
    /// The engine behind the licence check: the steps after the unlock (manager, PDF module), which
    /// Library.Load never reaches. One collection, run alone: the engine's state is process-wide.
    /// </summary>
    public sealed class EngineFixture
    {
        public EngineFixture()
        {
            Start();
        }

        public static void Start()
        {
            Assert.Equal(0, Module1.FSCRT_Library_CreateDefaultMgr());
            Assert.Equal(0, Module1.FSCRT_PDFModule_Initialize());
        }
    }

    [CollectionDefinition("Evviria engine", DisableParallelization = true)]
    public sealed class EngineCollection : ICollectionFixture<EngineFixture>
    {
    }

    /// <summary>
    /// Writes the small PDFs the tests read: pages of Helvetica text, optional outline and links, optional
    /// annotations of the first page (objects of their own; "@k" in one stands for a reference to the k-th).
    /// </summary>
    public static class TestPdf
    {
        public static string Write(string path, string[] pageTexts, bool withOutlineAndLinks = false, string[] annotations = null)
        {
            var objects = new List<string>();
            int pageCount = pageTexts.Length;
            int firstPage = 4;                                  // 1 catalog, 2 pages, 3 font, then page/content pairs
            int outlines = firstPage + 2 * pageCount;
            int firstAnnot = outlines + (withOutlineAndLinks ? 4 : 0);
            annotations = annotations ?? new string[0];
            var kids = new StringBuilder();
            for (int i = 0; i < pageCount; i++)
            {
                kids.Append($"{firstPage + 2 * i} 0 R ");
            }

            objects.Add("<< /Type /Catalog /Pages 2 0 R" + (withOutlineAndLinks ? $" /Outlines {outlines} 0 R" : "") + " >>");
            objects.Add($"<< /Type /Pages /Kids [{kids}] /Count {pageCount} >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>");
            for (int i = 0; i < pageCount; i++)
            {
                string annots = (withOutlineAndLinks && 0 == i)
                    ? $" /Annots [<< /Type /Annot /Subtype /Link /Rect [72 600 172 620] /Border [0 0 0] /Dest [{firstPage + 2} 0 R /Fit] >> "
                      + "<< /Type /Annot /Subtype /Link /Rect [300 600 400 620] /Border [0 0 0] /A << /S /URI /URI (https://example.org/) >> >>]"
                    : (0 == i && annotations.Length > 0) ? $" /Annots [{string.Join(" ", annotations.Select((a, k) => $"{firstAnnot + k} 0 R"))}]" : "";
                objects.Add($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 3 0 R >> >> /Contents {firstPage + 2 * i + 1} 0 R{annots} >>");
                string content = $"0 0 0 rg 100 100 200 200 re f BT /F1 24 Tf 72 700 Td ({pageTexts[i]}) Tj ET";
                objects.Add($"<< /Length {content.Length} >>\nstream\n{content}\nendstream");
            }

            if (withOutlineAndLinks)
            {
                int one = outlines + 1, section = outlines + 2, two = outlines + 3;
                objects.Add($"<< /Type /Outlines /First {one} 0 R /Last {two} 0 R /Count 2 >>");
                objects.Add($"<< /Title (Chapter One) /Parent {outlines} 0 R /Next {two} 0 R /First {section} 0 R /Last {section} 0 R /Count 1 /Dest [{firstPage} 0 R /XYZ 72 700 1.5] >>");
                objects.Add($"<< /Title (Section) /Parent {one} 0 R /A << /S /GoTo /D [{firstPage + 2} 0 R /FitH 700] >> >>");
                objects.Add($"<< /Title (Chapter Two) /Parent {outlines} 0 R /Prev {one} 0 R /Dest [{firstPage + 2} 0 R /FitR 10 20 100 200] >>");
            }

            objects.AddRange(annotations.Select(a => Regex.Replace(a, "@(\\d+)", m => $"{firstAnnot + int.Parse(m.Groups[1].Value)} 0 R")));

            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }

            int xref = pdf.Length;
            pdf.Append($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
            foreach (int offset in offsets)
            {
                pdf.Append($"{offset:D10} 00000 n \n");
            }

            pdf.Append($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            File.WriteAllBytes(path, Encoding.ASCII.GetBytes(pdf.ToString()));
            return path;
        }

        public static string TempPath(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "evviria-tests");
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }
    }

    /// <summary>
    /// Like the program's decrypting book stream: the FileStream base holds an empty file, and
    /// Read/Seek/Length serve the bytes of another file decrypted (XOR) in memory.
    /// </summary>
    public sealed class DecryptingStream : FileStream
    {
        private readonly byte[] _plain;
        private long _position;

        public DecryptingStream(string encryptedPath, string dummyPath, byte key)
            : base(dummyPath, FileMode.Create, FileAccess.ReadWrite)
        {
            _plain = File.ReadAllBytes(encryptedPath);
            for (int i = 0; i < _plain.Length; i++)
            {
                _plain[i] ^= key;
            }
        }

        public override long Length => _plain.Length;

        public override long Position { get => _position; set => _position = value; }

        public override int Read(byte[] array, int offset, int count)
        {
            int n = (int)Math.Max(0, Math.Min(count, _plain.Length - _position));
            Array.Copy(_plain, _position, array, offset, n);
            _position += n;
            return n;
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            _position = (origin == SeekOrigin.Begin ? 0 : origin == SeekOrigin.Current ? _position : _plain.Length) + offset;
            return _position;
        }
    }
}
