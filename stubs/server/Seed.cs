// Stands in for the program's web API server: the seed it starts from (users, shelves, documents),
// with the documents built here and stored the way the program reads them.
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using DocDrive_Windows.Utils;
using DocDrive_Windows_Lib.Utils;

namespace DocDriveServer
{
    /// <summary>
    /// Document ciphers, through the program's own classes: a document file is enciphered with
    /// Blowfish(doc.key) as CustomFileStream deciphers it; a search index with BlowfishCrypter under the
    /// SHA1 of the program's key template with "@" replaced by the index's key, as
    /// TextPageUtils.DecryptSQLite deciphers it.
    /// </summary>
    public static class DocCrypto
    {
        /// <summary>The program's key template, read from its StringUtils constant (not copied here).</summary>
        private static string KeyTemplate =>
            (string)typeof(StringUtils).GetField("KEY_TEMPLATE", BindingFlags.NonPublic | BindingFlags.Static).GetRawConstantValue();

        public static byte[] EncryptDocument(byte[] plain, string key) => new Blowfish(key).Encipher(plain);

        public static byte[] DecryptDocument(byte[] data, string key)
        {
            byte[] plain = (byte[])data.Clone();
            new Blowfish(key).Decipher(plain, plain.Length);
            return plain;
        }

        public static byte[] IndexKey(string key)
        {
            using (SHA1 sha1 = SHA1.Create())
                return sha1.ComputeHash(Encoding.UTF8.GetBytes(KeyTemplate.Replace("@", key)));
        }

        public static byte[] EncryptIndex(byte[] plain, string key) => new BlowfishCrypter().EncryptBytes(plain, IndexKey(key));

        public static byte[] DecryptIndex(byte[] data, string key) => new BlowfishCrypter().DecryptBytes(data, IndexKey(key));

        /// <summary>
        /// The sign-in key of the tenant sign-in, sent as StringUtils.Encrypt_AES256 writes it: Base64 of
        /// IV + AES-256-CBC under SHA256 of the key template. Null when it does not decipher.
        /// </summary>
        public static string DecryptTenantKey(string encrypted)
        {
            try
            {
                byte[] data = Convert.FromBase64String(encrypted ?? "");
                using (Aes aes = Aes.Create())
                using (SHA256 sha256 = SHA256.Create())
                {
                    aes.Mode = CipherMode.CBC;
                    aes.Padding = PaddingMode.PKCS7;
                    aes.Key = sha256.ComputeHash(Encoding.UTF8.GetBytes(KeyTemplate));
                    aes.IV = data.Take(16).ToArray();
                    using (ICryptoTransform decryptor = aes.CreateDecryptor())
                        return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 16, data.Length - 16));
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    public static class Seed
    {
        public const long YEAR_2020 = 1577836800;
        public const long YEAR_2030 = 1893456000;
        private const string CREATED = "20260101090000";

        /// <summary>Builds the seed state and writes its files into the store's files folder.</summary>
        public static State Build(Store store)
        {
            var state = new State();
            AddPdf(store, state, "d7a1c2f0-0001", "Guide.pdf", 0, new[]
            {
                "Welcome\nThis sample guide opens the shelf.\nThe apple is red.",
                "Bookmarks\nChapter two covers bookmarks.\nThe banana is yellow.",
                "Search\nChapter three covers search.\nThe cherry is small."
            });
            AddPdf(store, state, "d7a1c2f0-0002", "Notes.pdf", YEAR_2030, new[]
            {
                "Meeting notes\nPage one of the notes.\nOrange juice for everyone.",
                "Actions\nPage two lists the actions.\nBuy more grapes."
            }, index: false);
            AddPdf(store, state, "d7a1c2f0-0003", "Old.pdf", YEAR_2020, new[]
            {
                "Old circular\nThis document is past its period."
            });
            AddPdf(store, state, "d7a1c2f0-0004", "Atlas.pdf", 0, new[]
            {
                "Maps\nThe atlas opens with a map of the river.",
                "Mountains\nThe second map shows the mountains."
            });
            // Guide keeps the defaults (engine evviria, a top cover, left to right)
            Doc(state, "d7a1c2f0-0002").PdfEngine = "native";
            Doc(state, "d7a1c2f0-0002").NoTopCover = 1;
            Doc(state, "d7a1c2f0-0004").R2L = 1;
            byte[] clip = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed", "clip.mp4"));
            AddFile(store, state, new DocRec { Key = "d7a1c2f0-0005", Name = "Clip.mp4", File = "Clip.mp4", Ext = "mp4" }, clip);

            state.Shelves.Add(Shared(1, "Shared Shelf A", "d7a1c2f0-0001", "d7a1c2f0-0002", "d7a1c2f0-0005"));
            state.Shelves.Add(Shared(2, "Shared Shelf B", "d7a1c2f0-0002", "d7a1c2f0-0003"));
            state.Shelves.Add(Shared(3, "Archive", "d7a1c2f0-0004", "d7a1c2f0-0001"));
            state.Shelves.Add(new ShelfRec
            {
                Id = 100, Title = "My picks", Type = ShelfRec.USER, Owner = "demo",
                Docs = { new ShelfDoc { Key = "d7a1c2f0-0001", SourceShelfId = 1 } }
            });
            state.NextShelfId = 101;
            state.GuestShelf = 1;

            state.Users.Add(new User { LoginId = "demo", LoginKey = "DEMO1234ABCD", DeviceLimit = 2, UsageEndAt = YEAR_2030, Shelves = { 1, 2 } });
            state.Users.Add(new User { LoginId = "second", LoginKey = "SECO5678EFGH", DeviceLimit = 1, Shelves = { 1, 3 } });
            state.Users.Add(new User { LoginId = "expired", LoginKey = "EXPI0000IJKL", DeviceLimit = 1, UsageEndAt = YEAR_2020, Shelves = { 1 } });
            state.Users.Add(new User { LoginId = "tenant", LoginKey = "TENA9999MNOP", OrgCode = "ORG1", DeviceLimit = 1, Shelves = { 1 } });

            state.Notifications.Add(new NotificationRec { Title = "Welcome", Body = "Your shelves are ready.", CreatedAt = "2026-01-01 09:00:00" });
            state.Notifications.Add(new NotificationRec { Title = "Maintenance", Body = "The service pauses on Sunday night.", CreatedAt = "2026-01-05 12:00:00" });
            state.Notifications.Add(new NotificationRec { Title = "New document", Body = "Notes.pdf was added to Shared Shelf B.", CreatedAt = "2026-01-06 08:30:00", LoginId = "demo" });
            return state;
        }

        private static DocRec Doc(State state, string key) => state.Docs.First(d => d.Key == key);

        private static ShelfRec Shared(int id, string title, params string[] keys)
        {
            return new ShelfRec { Id = id, Title = title, Order = id, Docs = keys.Select(k => new ShelfDoc { Key = k }).ToList() };
        }

        /// <summary>
        /// A PDF with the given page texts (first line = outline entry) and its search index; without one
        /// (index false) the bookshelf offers its full-text search over the document's page text.
        /// </summary>
        private static void AddPdf(Store store, State state, string key, string name, long expireAt, string[] pages, bool index = true)
        {
            string indexKey = key + "-idx";
            string indexName = name.Replace(".pdf", "_index.sqlite");
            AddFile(store, state, new DocRec { Key = key, Name = name, File = name, Ext = "pdf", ExpireAt = expireAt, IndexKey = index ? indexKey : null, Encrypted = true },
                DocCrypto.EncryptDocument(PdfWriter.Write(pages), key));
            if (!index)
                return;
            AddFile(store, state, new DocRec { Key = indexKey, Name = indexName, File = indexName, Ext = "sqlite", Encrypted = true },
                DocCrypto.EncryptIndex(BuildIndex(store, pages), indexKey));
        }

        private static void AddFile(Store store, State state, DocRec doc, byte[] bytes)
        {
            doc.CreatedAt = doc.PublishAt = CREATED;
            doc.Size = bytes.Length;
            File.WriteAllBytes(Path.Combine(store.FilesDir, doc.File), bytes);
            state.Docs.Add(doc);
        }

        /// <summary>
        /// The search index as TextPageUtils reads it: table dic, one row a page, word = the page's
        /// heading, num = the page number (from 1), kaisetsu = the page's text.
        /// </summary>
        private static byte[] BuildIndex(Store store, string[] pages)
        {
            string path = Path.Combine(store.FilesDir, Guid.NewGuid().ToString("N") + ".tmp");
            try
            {
                using (var connection = new SQLiteConnection("Data Source=" + path + ";Version=3;"))
                {
                    connection.Open();
                    using (var command = new SQLiteCommand("CREATE TABLE dic (word TEXT, num INTEGER, kaisetsu TEXT)", connection))
                        command.ExecuteNonQuery();
                    for (int i = 0; i < pages.Length; i++)
                    {
                        using (var command = new SQLiteCommand("INSERT INTO dic (word, num, kaisetsu) VALUES (@word, @num, @text)", connection))
                        {
                            command.Parameters.AddWithValue("@word", pages[i].Split('\n')[0]);
                            command.Parameters.AddWithValue("@num", i + 1);
                            command.Parameters.AddWithValue("@text", pages[i].Replace("\n", " "));
                            command.ExecuteNonQuery();
                        }
                    }
                }
                return File.ReadAllBytes(path);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }

    /// <summary>Writes small PDFs: one Helvetica text page per entry, and an outline to each page.</summary>
    public static class PdfWriter
    {
        public static byte[] Write(string[] pages)
        {
            int n = pages.Length;
            // 1 catalog, 2 pages, 3 outlines, 4 font, then per page: page, contents, outline item.
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R /Outlines 3 0 R /PageMode /UseOutlines >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", Enumerable.Range(0, n).Select(i => Page(i) + " 0 R")) + "] /Count " + n + " >>",
                "<< /Type /Outlines /First " + Item(0) + " 0 R /Last " + Item(n - 1) + " 0 R /Count " + n + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"
            };
            for (int i = 0; i < n; i++)
            {
                string[] lines = pages[i].Split('\n');
                string text = "BT /F1 14 Tf 18 TL 24 160 Td " + string.Join(" T* ", lines.Select(l => "(" + Escape(l) + ") Tj")) + " ET";
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 320 200] /Resources << /Font << /F1 4 0 R >> >> /Contents " + (Page(i) + 1) + " 0 R >>");
                objects.Add("<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream");
                objects.Add("<< /Title (" + Escape(lines[0]) + ") /Parent 3 0 R /Dest [" + Page(i) + " 0 R /Fit]"
                    + (i > 0 ? " /Prev " + Item(i - 1) + " 0 R" : "") + (i < n - 1 ? " /Next " + Item(i + 1) + " 0 R" : "") + " >>");
            }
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
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        private static int Page(int i) => 5 + 3 * i;

        private static int Item(int i) => 7 + 3 * i;

        private static string Escape(string s) => s.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
    }
}
