using Evviria;
using Evviria.PDF;
using Parser;
using Serilog;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.Model;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Utils.ListView;
using DocDrive_Windows.Utils.Worker;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using DocDrive_Windows_Lib.Utils;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Model.WebResponse;
using System.Runtime.ExceptionServices;
using System.Data.SQLite;
using NHotkey;
using DocDrive_Windows.Utils.Download;
using System.Text.RegularExpressions;
using Font = System.Drawing.Font;

namespace DocDrive_Windows.Utils
{
    /// <summary>
    /// Holds only static members; the private constructor below stops anyone from creating an
    /// instance.
    /// </summary>
    public class TextPageUtils
    {
        private TextPageUtils() { }
        static uint[] _searchFlags = new[] { (uint)TextSearch.Flag.FXTEXT_MATCHWHOLEWORD };
        static Font font = new Font("Segoe UI", 11f, FontStyle.Regular, GraphicsUnit.Point);
        /// <summary>
        /// Read two at a time: the even entry is the column that is searched and returned as
        /// "value", and the odd entry is a second name that must also appear in the dic table's
        /// CREATE statement before that column is queried. For example, "doigo_01" is paired with
        /// "doigo_01_num", while the last two search columns are paired with "num", the page
        /// column.
        /// </summary>
        private static string[] FIELDS_SEARCH = new string[] { "word", "num",
            "doigo_01" , "doigo_01_num" ,
            "doigo_02" , "doigo_02_num" ,
            "doigo_03" , "doigo_03_num" ,
            "doigo_04" , "doigo_04_num" ,
            "doigo_05" , "doigo_05_num" ,
            "en_doigo_01" , "en_doigo_01_num" ,
            "en_doigo_02" , "en_doigo_02_num" ,
            "en_doigo_03" , "en_doigo_03_num" ,
            "en_doigo_04" , "en_doigo_04_num" ,
            "en_doigo_05" , "en_doigo_05_num" ,
            "en_word_01" , "en_word_01_num",
            "en_word_02" , "en_word_02_num",
            "en_word_03" , "en_word_03_num",
            "en_word_04" , "en_word_04_num",
            "kanren_01" , "kanren_01_num",
            "kanren_02" , "kanren_02_num",
            "kanren_03" , "kanren_03_num",
            "kanren_04" , "kanren_04_num",
            "kensaku_yomi", "num",
            "kaisetsu" , "num"
        };

        /// <summary>
        /// Group prefixes. Each searched column is assigned to the first prefix it starts with, so
        /// "en_doigo_01" skips "doigo_" (it does not start with it) and lands in "en_doigo_". A
        /// prefix also names the ListView group (document name + prefix) and the header resource
        /// ("RS" + prefix).
        /// </summary>
        private static string[] FIELDS_SEARCH_GROUP = new string[] { "word", "kensaku_yomi", "en_word_", "doigo_", "en_doigo_", "kanren_", "kaisetsu" };

        #region xử lý tìm kiếm trong SQLite

        /// <summary>
        /// Searches every document for the text. Documents with SQLite() data go to the dictionary
        /// search and the rest go to the .txt page index. An empty text returns at once with no
        /// progress report. Cancellation is checked before each document and leaves without the
        /// final REPORT_UPDATE_NUMBER.
        /// </summary>
        public static void SearchAllFiles(string text, List<DocumentResponse> docs, LazyListView listView, SearchBackgroundWorker sender, DoWorkEventArgs e)
        {
            DocumentResponse doc;
            if (text == "")
            {
                return;
            }
            for (int i = 0; i < docs.Count; i++)
            {
                if (sender.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                // Each document has its own try block, so an exception (for example a failed
                // decryption rethrown by DecryptSQLite) is logged and the loop moves on to the
                // next document.
                try
                {
                    doc = docs[i];
                    if (doc.SQLite() != null)
                    {
                        TextPageUtils.SearchInFileSQLite(text, doc, listView, sender, e);
                    }
                    else
                    {
                        TextPageUtils.SearchInFileTXT(text, doc, listView, sender, e);
                    }
                }
                catch (Exception exception)
                {
                    DLog.Writer.Error(exception, typeof(TextPageUtils).Name);
                }
            }
            // A single count-refresh signal after all documents; the item batches themselves were
            // reported by the per-document searches.
            sender.ReportProgress(SearchBackgroundWorker.REPORT_UPDATE_NUMBER);
        }

        static string CutString(string filename)
        {
            string name;
            if (filename != null && filename.IndexOf('.') != -1)
            {
                name = filename.Substring(0, filename.Length - (filename.Length - filename.LastIndexOf('.')));
            }
            else
            {
                name = filename;
            }
            if (name.Length > 50)
            {
                name = name.Substring(0, 47) + "...";
            }
            return name;
        }

        /// <summary>
        /// Used for ListView group headers. It drops the text after the last dot and caps the
        /// result at 195 characters plus "...", e.g. "Guide.v2.pdf" becomes "Guide.v2".
        /// </summary>
        static string CutExtentionOFFileName(string filename)
        {
            string name;
            if (filename != null && filename.IndexOf('.') != -1)
            {
                // The length expression reduces to LastIndexOf('.'), so this keeps everything
                // before the last dot.
                name = filename.Substring(0, filename.Length - (filename.Length - filename.LastIndexOf('.')));
            }
            else
            {
                name = filename;
            }
            // A name longer than 195 characters keeps 195 of them and gains "...", giving 198
            // characters in total.
            if (name.Length > 195)
            {
                name = name.Substring(0, 195) + "...";
            }
            return name;
        }

        /// <summary>
        /// Dictionary search across documents. The caller has already checked that SQLite() is not
        /// null. It passes a null control, so group headers carry the file name and no page
        /// thumbnails are built.
        /// </summary>
        public static void SearchInFileSQLite(string keysearch, DocumentResponse doc, LazyListView listView, SearchBackgroundWorker sender, DoWorkEventArgs e)
        {
            if (keysearch == "")
            {
                return;
            }
            // Only the encrypted database's existence is checked here; the decrypted copy is
            // produced inside GetSearchResults.
            if (!File.Exists(CommonConst.BOOK_DIR + doc.SQLite().file))
            {
                return;
            }
            GetSearchResults(keysearch, doc, listView, sender, e, doc.name, null);
        }

        /// <summary>
        /// Advanced counterpart of SearchInFileSQLite. It has no empty-query guard of its own;
        /// SearchAllFilesAdvanced returns early on an empty query.
        /// </summary>
        public static void SearchInFileSQLiteAdvanced(Dictionary<string, List<KeyValuePair<string, string>>> query, DocumentResponse doc, LazyListView listView, SearchBackgroundWorker sender, DoWorkEventArgs e)
        {
            if (!File.Exists(CommonConst.BOOK_DIR + doc.SQLite().file))
            {
                return;
            }
            GetSearchResultsAdvanced(query, doc, listView, sender, e, doc.name, null);
        }

        /// <summary>
        /// Core dictionary search. It decrypts the database, copies it into memory, deletes the
        /// plaintext copy, creates the document's groups, then for each FIELDS_SEARCH pair runs a
        /// LIKE query and hands the rows to CreateSearchItem. Items are reported once per column
        /// pair. cntrl is null for all-files search and set for in-document search, where headers
        /// omit the file name and thumbnails are attached.
        /// </summary>
        public static void GetSearchResults(string keysearch, DocumentResponse doc, LazyListView listView, SearchBackgroundWorker sender, DoWorkEventArgs e, string groupItem, PageViewerControl cntrl)
        {
            // Writes a decrypted copy next to the encrypted file and returns its path. A
            // decryption failure is rethrown and reaches the caller, where the all-files loops log
            // it.
            string fileSQLitepath = DecryptSQLite(CommonConst.BOOK_DIR + doc.SQLite().file, doc.SQLite().key);


            if (File.Exists(fileSQLitepath))
            {
                // The query runs against an in-memory copy, so the plaintext file on disk can be
                // deleted as soon as the copy is made.
                using (SQLiteConnection memdb = new SQLiteConnection("Data Source=:memory:;Version=3;"))
                {
                    SQLiteConnection filedb = new SQLiteConnection("Data Source=" + fileSQLitepath + ";Version=3;");

                    filedb.Open();
                    memdb.Open();

                    // A page count of -1 copies the whole database in one backup step. The file
                    // connection is closed right after so that the plaintext file is no longer in
                    // use when it is deleted.
                    filedb.BackupDatabase(memdb, "main", "main", -1, null, 0);
                    filedb.Close();

                    // Delete file sqlite búp
                    FileUtils.deleteFileSafety(fileSQLitepath);

                    // This code runs on the worker thread, so every change to the control is
                    // marshalled to the UI thread with Invoke.
                    listView.Invoke((MethodInvoker)(() => { listView.ShowGroups = true; }));

                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        ListViewGroup group;
                        cmd.Connection = memdb;

                        // create group default if exist

                        var tempList = new List<SearchItem>();

                        // Creates one group for every prefix before any query runs. Each group is
                        // named document name + prefix and tagged with the document name so it can
                        // be found again below.
                        foreach (var group_item in FIELDS_SEARCH_GROUP)
                        {
                            group = new ListViewGroup();
                            group.Name = doc.name + group_item;
                            group.Tag = doc.name;
                            // For example, with cntrl null, document "Dict.pdf" and prefix
                            // "kanren_", the header becomes "Dict | - " followed by the text of
                            // resource "RSkanren_". With a control the header is just the resource
                            // text.
                            group.Header = (cntrl == null ? CutExtentionOFFileName(doc.name) + " | - " : "") + TextResourceUtils.GetResourceByResourceName("RS" + group_item);

                            // Invoke blocks until the delegate has run, so the lambda, which
                            // captures the reused group variable, adds the group that was just
                            // built and not a later one.
                            listView.Invoke((MethodInvoker)(() => { listView.Groups.Add(group); }));
                        }

                        // Steps by two so that i is the searched column and i + 1 is its paired
                        // name.
                        for (int i = 0; i < FIELDS_SEARCH.Length; i = i + 2)
                        {
                            string ingroup = "";
                            // Every even entry of FIELDS_SEARCH starts with one of the prefixes,
                            // so ingroup is set for each column pair.
                            foreach (var group_item in FIELDS_SEARCH_GROUP)
                            {
                                if (FIELDS_SEARCH[i].StartsWith(group_item))
                                {
                                    ingroup = group_item;
                                    break;
                                }
                            }
                            // check column exist
                            cmd.Parameters.Clear();
                            // Counts sqlite_master rows for table "dic" whose CREATE text contains
                            // both names. This is a substring test, so a name that appears inside
                            // a longer column name also passes. A count of 0 skips the pair.
                            cmd.CommandText = "SELECT count(*) as value from sqlite_master where name = \"dic\" and sql like '%" + FIELDS_SEARCH[i] + "%' and sql like '%" + FIELDS_SEARCH[i + 1] + "%'";
                            using (SQLiteDataReader dt = cmd.ExecuteReader())
                            {
                                // count(*) always returns exactly one row, so the loop sets the
                                // flag once from that count.
                                bool columnsExist = true;
                                while (dt.Read())
                                {
                                    columnsExist = dt["value"].ToString() != "0";
                                }
                                if (!columnsExist)
                                {
                                    continue;
                                }
                            }


                            // The group is normally one of those created above. The lookup by name
                            // doc.name + prefix reuses it and creates a group only if none is
                            // found.
                            if (!listView.Groups.Cast<ListViewGroup>().Where(lg => lg.Name.Equals(doc.name + ingroup)).Any())
                            {
                                group = new ListViewGroup();
                                group.Name = doc.name + ingroup;
                                group.Tag = doc.name;
                                group.Header = (cntrl == null ? CutExtentionOFFileName(doc.name) + " | - " : "") + TextResourceUtils.GetResourceByResourceName("RS" + ingroup);
                                listView.Invoke((MethodInvoker)(() => { listView.Groups.Add(group); }));
                            }
                            else
                            {
                                group = listView.Groups.Cast<ListViewGroup>().Where(lg => lg.Name.Equals(doc.name + ingroup)).First();
                            }

                            // One buffer is reused for every column pair. ReportProgress receives
                            // a ToArray snapshot, so clearing the buffer here does not affect
                            // items that were already reported.
                            tempList.Clear();
                            // SQL cmd with key

                            cmd.CommandText = "SELECT [word] as keyword, " + FIELDS_SEARCH[i] + " as value, num as page, '" + FIELDS_SEARCH[i] + "' as column FROM  [dic] WHERE " + FIELDS_SEARCH[i] + " like @keysearch ORDER BY keyword ASC";
                            // Parameters were cleared before the schema query, so @keysearch is
                            // added exactly once per column pair.
                            cmd.Parameters.AddWithValue("@keysearch", "%" + keysearch + "%");
                            try
                            {
                                using (SQLiteDataReader reader = cmd.ExecuteReader())
                                {

                                    // The page-label index is read again for every column pair. If
                                    // the .txt file is absent, the list stays empty and
                                    // CreateSearchItem falls back to the raw page number.
                                    string textFile = CommonConst.BOOK_DIR + doc.file + ".txt";
                                    List<TextOnly> list_label = new List<TextOnly>();
                                    if (File.Exists(textFile))
                                    {
                                        list_label = ReadJson(textFile, doc.key);
                                    }


                                    while (reader.Read())
                                    {
                                        // Cancelling returns out of the whole method, so items
                                        // already gathered for the current column are not
                                        // reported. The using blocks still dispose the reader,
                                        // command and in-memory connection.
                                        if (sender.CancellationPending)
                                        {
                                            e.Cancel = true;
                                            return;
                                        }
                                        // The plain search has a single keyword, so the list
                                        // passed for keyword selection has only that one entry.
                                        CreateSearchItem(new List<string>() { keysearch }, doc, listView, sender, e, reader, group, cntrl, tempList, list_label);
                                    }
                                }
                            }
                            catch (SQLiteException)
                            {
                            }
                            // Also reached after a swallowed SQLiteException, so a failing column
                            // still reports whatever rows it produced before the error, followed
                            // by a count refresh.
                            sender.ReportProgress(SearchBackgroundWorker.REPORT_ADD_ITEMS, tempList.ToArray());
                            sender.ReportProgress(SearchBackgroundWorker.REPORT_UPDATE_NUMBER);

                        }

                    }
                }
            }
        }

        /// <summary>
        /// Same pipeline as GetSearchResults, except that the WHERE clause is built from the parsed
        /// query: and-words joined with AND, one or-word with OR, one not-word with AND NOT LIKE.
        /// </summary>
        public static void GetSearchResultsAdvanced(Dictionary<string, List<KeyValuePair<string, string>>> query, DocumentResponse doc, LazyListView listView, SearchBackgroundWorker sender, DoWorkEventArgs e, string groupItem, PageViewerControl cntrl)
        {
            string fileSQLitepath = DecryptSQLite(CommonConst.BOOK_DIR + doc.SQLite().file, doc.SQLite().key);
            // Every key of the query is a candidate keyword. CreateSearchItem uses the first one
            // found in a row's value to place the highlight.
            List<string> listKeysWord = new List<string>();
            foreach (var key in query)
            {
                listKeysWord.Add(key.Key);
            }

            if (File.Exists(fileSQLitepath))
            {
                using (SQLiteConnection memdb = new SQLiteConnection("Data Source=:memory:;Version=3;"))
                {
                    SQLiteConnection filedb = new SQLiteConnection("Data Source=" + fileSQLitepath + ";Version=3;");

                    filedb.Open();
                    memdb.Open();

                    filedb.BackupDatabase(memdb, "main", "main", -1, null, 0);
                    filedb.Close();

                    FileUtils.deleteFileSafety(fileSQLitepath);

                    listView.Invoke((MethodInvoker)(() => { listView.ShowGroups = true; }));

                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        ListViewGroup group;
                        cmd.Connection = memdb;

                        // create group default if exist

                        var tempList = new List<SearchItem>();

                        foreach (var group_item in FIELDS_SEARCH_GROUP)
                        {
                            group = new ListViewGroup();
                            group.Name = doc.name + group_item;
                            group.Tag = doc.name;
                            group.Header = (cntrl == null ? CutExtentionOFFileName(doc.name) + " | - " : "") + TextResourceUtils.GetResourceByResourceName("RS" + group_item);

                            listView.Invoke((MethodInvoker)(() => { listView.Groups.Add(group); }));
                        }

                        for (int fieldsIndex = 0; fieldsIndex < FIELDS_SEARCH.Length; fieldsIndex = fieldsIndex + 2)
                        {
                            string ingroup = "";
                            foreach (var group_item in FIELDS_SEARCH_GROUP)
                            {
                                if (FIELDS_SEARCH[fieldsIndex].StartsWith(group_item))
                                {
                                    ingroup = group_item;
                                    break;
                                }
                            }
                            // check column exist
                            cmd.Parameters.Clear();
                            cmd.CommandText = "SELECT count(*) as value from sqlite_master where name = \"dic\" and sql like '%" + FIELDS_SEARCH[fieldsIndex] + "%' and sql like '%" + FIELDS_SEARCH[fieldsIndex + 1] + "%'";
                            using (SQLiteDataReader dt = cmd.ExecuteReader())
                            {
                                bool columnsExist = true;
                                while (dt.Read())
                                {
                                    columnsExist = dt["value"].ToString() != "0";
                                }
                                if (!columnsExist)
                                {
                                    continue;
                                }
                            }


                            if (!listView.Groups.Cast<ListViewGroup>().Where(lg => lg.Name.Equals(doc.name + ingroup)).Any())
                            {
                                group = new ListViewGroup();
                                group.Name = doc.name + ingroup;
                                group.Tag = doc.name;
                                group.Header = (cntrl == null ? CutExtentionOFFileName(doc.name) + " | - " : "") + TextResourceUtils.GetResourceByResourceName("RS" + ingroup);
                                listView.Invoke((MethodInvoker)(() => { listView.Groups.Add(group); }));
                            }
                            else
                            {
                                group = listView.Groups.Cast<ListViewGroup>().Where(lg => lg.Name.Equals(doc.name + ingroup)).First();
                            }

                            tempList.Clear();
                            // SQL cmd with key

                            string searchableWords = "";
                            // A single-entry query becomes one plain LIKE on its key; only a
                            // multi-entry query goes through operator sorting.
                            if (query.Count > 1)
                            {
                                List<string> orWords = new List<string>();
                                List<string> andWords = new List<string>();
                                List<string> notWords = new List<string>();

                                // An entry with pairs contributes each pair's word by operator: "
                                // " goes to the and-words, " |" or "|" to the or-words, " -" to
                                // the not-words. An entry with no pairs contributes its own key as
                                // an and-word. For example, {"cat": [], "dog": [("|","dog")]}
                                // gives and = [cat] and or = [dog].
                                foreach (var pair in query)
                                {
                                    if (pair.Value.Any())
                                    {
                                        foreach (var descendingItem in pair.Value)
                                        {
                                            if (descendingItem.Key == " ")
                                            {
                                                andWords.Add(descendingItem.Value);
                                            }

                                            if (descendingItem.Key == " |")
                                            {
                                                orWords.Add(descendingItem.Value);
                                            }
                                            if (descendingItem.Key == "|")
                                            {
                                                orWords.Add(descendingItem.Value);
                                            }
                                            if (descendingItem.Key == " -")
                                            {
                                                notWords.Add(descendingItem.Value);
                                            }
                                        }
                                        continue;
                                    }
                                    andWords.Add(pair.Key);
                                }

                                // One is subtracted so that the key of an operator-less first
                                // entry is not counted as an extra and-word. After this check,
                                // either only and-words remain, or at most one or-word or not-word
                                // sits beside the single main word, so AND and OR are never mixed
                                // in one clause.
                                if (isTheSearchStringIsIncorrect(andWords.Count - 1, orWords.Count, notWords.Count))
                                {
                                    return;
                                }

                                // Each and-word gets its own parameter, @and0, @and1 and so on,
                                // with the value wrapped in % for a substring match.
                                if (andWords.Count > 0)
                                {
                                    for (int index = 0; index < andWords.Count; index++)
                                    {
                                        searchableWords = searchableWords + FIELDS_SEARCH[fieldsIndex] + " LIKE @and" + index + " AND ";
                                        cmd.Parameters.AddWithValue("@and" + index, "%" + andWords[index] + "%");
                                    }
                                    // Removes the trailing " AND " left by the loop, e.g. "c LIKE
                                    // @and0 AND c LIKE @and1 AND " becomes "c LIKE @and0 AND c
                                    // LIKE @and1".
                                    searchableWords = searchableWords.Remove(searchableWords.LastIndexOf(" AND "));
                                }

                                if (orWords.Count > 0)
                                {
                                    for (int index = 0; index < orWords.Count; index++)
                                    {
                                        // When there are no and-words, the first or-term opens the
                                        // clause. Otherwise it is appended with OR; e.g. with and
                                        // = [cat] and or = [dog] the clause is "col LIKE @and0 OR
                                        // col LIKE @or0 ".
                                        if (index == 0 && searchableWords.Length == 0)
                                        {
                                            searchableWords = searchableWords + FIELDS_SEARCH[fieldsIndex] + " LIKE @or" + index + " ";
                                        }
                                        else
                                        {
                                            searchableWords = searchableWords + " OR " + FIELDS_SEARCH[fieldsIndex] + " LIKE @or" + index + " ";
                                        }
                                        cmd.Parameters.AddWithValue("@or" + index, "%" + orWords[index] + "%");
                                    }
                                }

                                if (notWords.Count > 0)
                                {
                                    for (int index = 0; index < notWords.Count; index++)
                                    {
                                        if (index == 0 && searchableWords.Length == 0)
                                        {
                                            searchableWords = searchableWords + FIELDS_SEARCH[fieldsIndex] + " NOT LIKE @not" + index + " ";
                                        }
                                        else
                                        {
                                            // Not-terms are appended with AND and NOT LIKE. For
                                            // example, main word "cat" with not-word "dog" yields
                                            // "col LIKE @and0 AND col NOT LIKE @not0 ".
                                            searchableWords = searchableWords + "AND " + FIELDS_SEARCH[fieldsIndex] + " NOT LIKE @not" + index + " ";
                                        }
                                        cmd.Parameters.AddWithValue("@not" + index, "%" + notWords[index] + "%");
                                    }
                                }
                            }
                            else
                            {
                                // With a single entry only its key is searched; any operator pairs
                                // it carries are not used in this branch.
                                string Keyword = query.ElementAt(0).Key;
                                searchableWords = FIELDS_SEARCH[fieldsIndex] + " LIKE @keyword";
                                cmd.Parameters.AddWithValue("@keyword", "%" + Keyword + "%");
                            }


                            // The column name is concatenated into the SQL text, while every user
                            // word goes in through a parameter added above.
                            cmd.CommandText = "SELECT [word] as keyword, " + FIELDS_SEARCH[fieldsIndex] + " as value, num as page, '" + FIELDS_SEARCH[fieldsIndex] + "' as column FROM  [dic] WHERE " +
                                searchableWords +
                                " ORDER BY keyword ASC";
                            try
                            {
                                using (SQLiteDataReader reader = cmd.ExecuteReader())
                                {

                                    string textFile = CommonConst.BOOK_DIR + doc.file + ".txt";
                                    List<TextOnly> list_label = new List<TextOnly>();
                                    if (File.Exists(textFile))
                                    {
                                        list_label = ReadJson(textFile, doc.key);
                                    }


                                    while (reader.Read())
                                    {
                                        if (sender.CancellationPending)
                                        {
                                            e.Cancel = true;
                                            return;
                                        }
                                        // All query keys are passed, so each row is highlighted by
                                        // whichever key it actually contains.
                                        CreateSearchItem(listKeysWord, doc, listView, sender, e, reader, group, cntrl, tempList, list_label);
                                    }
                                }
                            }
                            catch (SQLiteException)
                            {
                            }
                            sender.ReportProgress(SearchBackgroundWorker.REPORT_ADD_ITEMS, tempList.ToArray());
                            sender.ReportProgress(SearchBackgroundWorker.REPORT_UPDATE_NUMBER);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Text-index search across documents: documents that have SQLite() data are skipped, and
        /// only .txt page indexes are scanned. Error, cancellation and reporting behave as in
        /// SearchAllFiles.
        /// </summary>
        internal static void SearchAllFilesNormal(string text, List<DocumentResponse> docs, LazyListView listView, SearchBackgroundWorker sender, DoWorkEventArgs e)
        {
            DocumentResponse doc;
            if (text == "")
            {
                return;
            }
            for (int i = 0; i < docs.Count; i++)
            {
                if (sender.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                try
                {
                    doc = docs[i];
                    if (doc.SQLite() == null)
                    {
                        TextPageUtils.SearchInFileTXT(text, doc, listView, sender, e);
                    }
                }
                catch (Exception exception)
                {
                    DLog.Writer.Error(exception, typeof(TextPageUtils).Name);
                }
            }
            sender.ReportProgress(SearchBackgroundWorker.REPORT_UPDATE_NUMBER);
        }

        /// <summary>
        /// Advanced version of SearchAllFiles. An empty parsed query (for example one rejected by
        /// ParseSearchText or FilterQuery) returns at once with no report.
        /// </summary>
        internal static void SearchAllFilesAdvanced(Dictionary<string, List<KeyValuePair<string, string>>> query, List<DocumentResponse> docs, LazyListView listView, SearchBackgroundWorker sender, DoWorkEventArgs e)
        {
            DocumentResponse doc;
            if (!query.Any())
            {
                return;
            }
            for (int i = 0; i < docs.Count; i++)
            {
                if (sender.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                try
                {
                    doc = docs[i];
                    if (doc.SQLite() != null)
                    {
                        TextPageUtils.SearchInFileSQLiteAdvanced(query, doc, listView, sender, e);
                    }
                    else
                    {
                        TextPageUtils.SearchInFileTXTAdvanced(query, doc, listView, sender, e);
                    }
                }
                catch (Exception exception)
                {
                    DLog.Writer.Error(exception, typeof(TextPageUtils).Name);
                }
            }
            sender.ReportProgress(SearchBackgroundWorker.REPORT_UPDATE_NUMBER);
        }

        /// <summary>
        /// Dictionary-only search: documents without SQLite() data are skipped, so only dictionary
        /// databases are queried.
        /// </summary>
        internal static void SearchAllFilesDictionary(string text, List<DocumentResponse> docs, LazyListView listView, SearchBackgroundWorker sender, DoWorkEventArgs e)
        {
            DocumentResponse doc;
            if (text == "")
            {
                return;
            }
            for (int i = 0; i < docs.Count; i++)
            {
                if (sender.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                try
                {
                    doc = docs[i];
                    if (doc.SQLite() != null)
                    {
                        TextPageUtils.SearchInFileSQLite(text, doc, listView, sender, e);
                    }
                }
                catch (Exception exception)
                {
                    DLog.Writer.Error(exception, typeof(TextPageUtils).Name);
                }
            }
            sender.ReportProgress(SearchBackgroundWorker.REPORT_UPDATE_NUMBER);
        }


        /// <summary>
        /// On .NET Framework this attribute lets the method's catch blocks see corrupted-state
        /// exceptions; the only catch in the method handles ObjectDisposedException.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        private static void CreateSearchItem(List<string> query, DocumentResponse doc, LazyListView listView, SearchBackgroundWorker sender, DoWorkEventArgs e, SQLiteDataReader reader,
            ListViewGroup groupItem, PageViewerControl contrl, List<SearchItem> tempList, List<TextOnly> listPageLabel)
        {
            BackgroundWorker worker = sender;
            // Picks the first query word that the value contains, ignoring case. If none is found,
            // keyword stays "", IndexOf("") returns 0 so the check below passes, and AllIndexesOf
            // rejects the blank keyword with an empty list, so the row yields no items.
            string item_field = reader["value"].ToString();
            string keyword = "";
            foreach (var key in query)
            {
                if (item_field.ToUpper().Contains(key.ToUpper()))
                {
                    keyword = key;
                    break;
                }
            }
            // KeyWord is shared control state and is overwritten for every row, so it ends up
            // holding the keyword of the last row processed.
            listView.KeyWord = keyword;
            // Snippet length is measured on the whitespace-collapsed keyword, matching the
            // collapsed text t that the indexes refer to.
            int _querylen = StringUtils.RemoveUselessSpace(keyword).Length;
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            string pageIndex = reader["page"].ToString();
            if (item_field != "" && item_field != null && item_field.ToLower().IndexOf(keyword.ToLower()) != -1)
            {
                string t = StringUtils.RemoveUselessSpace(item_field);
                // One item is created per occurrence, so a value that contains the keyword twice
                // produces two result rows.
                List<int> _idxs = AllIndexesOf(t, keyword, true);

                if (_idxs != null && _idxs.Count() > 0)
                {
                    for (int i = 0; i < _idxs.Count(); i++)
                    {
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }
                        var _searchItem = new SearchItemAdvanced();

                        // No control means an all-files search: items carry Doc_Key so they can be
                        // opened, and always use image index 0.
                        if (contrl == null)
                        {
                            _searchItem.Title = reader["keyword"].ToString();
                            // A hit in the headword column shows the whole collapsed value; other
                            // columns show only a window around the match.
                            _searchItem.SearchIntext = reader["column"].ToString() == "word" ? t : TextPageUtils.GetTextNearSearchResult(t.Trim(), _idxs[i], _querylen);
                            // Drops an occurrence whose snippet does not contain the keyword, so
                            // no item is added without visible matching text.
                            if (!_searchItem.SearchIntext.ToLower().Contains(StringUtils.RemoveUselessSpace(keyword).ToLower()))
                            {
                                continue;
                            }
                            // Offset of the match inside the snippet, which starts at max(0, index
                            // - 10). For example, index 4 gives 4 and index 25 gives 10.
                            _searchItem.Key_start = _idxs[i] - 10 < 0 ? _idxs[i] : 10;
                            // The database page "num" is 1-based and the label ids written by
                            // CreateJsonObject are 0-based, so num 12 looks up id 11. If no entry
                            // matches, the raw number is shown.
                            var _text = listPageLabel.FirstOrDefault<TextOnly>(a => a.id.Equals(Convert.ToInt32(pageIndex) - 1));
                            if (_text != null)
                            {
                                _searchItem.ShowPage = string.Format(TextResourceUtils.GetResourceByResourceName("PageNumber"), _text.pageLabel); ;
                            }
                            else
                            {
                                _searchItem.ShowPage = string.Format(TextResourceUtils.GetResourceByResourceName("PageNumber"), pageIndex); ;
                            }
                            // Page is stored 0-based; Convert.ToInt32 throws if num is not
                            // numeric, and that exception leaves the search method.
                            _searchItem.Page = Convert.ToString(Convert.ToInt32(pageIndex) - 1);
                            _searchItem.Doc_Key = doc.key;
                            _searchItem.Group = groupItem;
                            _searchItem.ImageIndex = 0;
                            _searchItem.HighlightText = keyword;
                            _searchItem.CommentaryText = t.Trim();
                        }
                        else
                        {
                            _searchItem.Title = reader["keyword"].ToString();
                            _searchItem.SearchIntext = reader["column"].ToString() == "word" ? t : TextPageUtils.GetTextNearSearchResult(t.Trim(), _idxs[i], _querylen);
                            if (!_searchItem.SearchIntext.ToLower().Contains(StringUtils.RemoveUselessSpace(keyword.ToLower())))
                            {
                                continue;
                            }
                            _searchItem.Key_start = _idxs[i] - 10 < 0 ? _idxs[i] : 10;
                            var _text = listPageLabel.FirstOrDefault<TextOnly>(a => a.id.Equals(Convert.ToInt32(pageIndex) - 1));
                            if (_text != null)
                            {
                                _searchItem.ShowPage = string.Format(TextResourceUtils.GetResourceByResourceName("PageNumber"), _text.pageLabel); ;
                            }
                            else
                            {
                                _searchItem.ShowPage = string.Format(TextResourceUtils.GetResourceByResourceName("PageNumber"), pageIndex); ;
                            }
                            _searchItem.Group = groupItem;
                            // The 0-based page is also the image-list key for the thumbnail, e.g.
                            // page "11".
                            int page = int.Parse(pageIndex) - 1;
                            _searchItem.Page = Convert.ToString(Convert.ToInt32(pageIndex) - 1);
                            _searchItem.HighlightText = keyword;
                            _searchItem.CommentaryText = item_field;

                            try
                            {
                                // Builds a thumbnail only once per page key. The cached
                                // thumbnail's Tag holds the rendered image; it is rendered and
                                // bordered on first use and then added to the image list on the UI
                                // thread.
                                if (listView.LargeImageList != null && !listView.LargeImageList.Images.ContainsKey(Convert.ToString(page)))
                                {
                                    var pageThumb = ThumbnailUtils.GetPageThumbnailFromCache(contrl.ShowDocument.file, page);
                                    if (pageThumb != null && pageThumb.Tag == null)
                                    {
                                        var _page = contrl.pageManager.GetPage(page);
                                        if (_page != null)
                                        {
                                            pageThumb.Tag = ThumbnailUtils.ConvertPageForImage(_page, ThumbnailUtils.WIDTH_THUMBNAIL, ThumbnailUtils.HEIGHT_THUMBNAIL);
                                            ThumbnailUtils.AddBoderToImage((Image)pageThumb.Tag);
                                        }
                                    }
                                    if (pageThumb != null && pageThumb.Tag != null)
                                    {
                                        listView.Invoke((MethodInvoker)(() =>
                                        {
                                            listView.LargeImageList.Images.Add((Image)pageThumb.Tag);
                                            listView.LargeImageList.Images.SetKeyName(listView.LargeImageList.Images.Count - 1, Convert.ToString(page));
                                        }));
                                    }
                                }

                                // IndexOfKey returns -1 when no thumbnail could be added, leaving
                                // the item without an image.
                                if (listView.LargeImageList != null) _searchItem.ImageIndex = listView.LargeImageList.Images.IndexOfKey(Convert.ToString(page));
                            }
                            catch (System.ObjectDisposedException ex)
                            {
                                DLog.Writer.Error(ex, typeof(TextPageUtils).Name);
                                // A disposed control or image list ends this row's occurrences;
                                // the current item is not added.
                                break;
                            }
                        }
                        tempList.Add(_searchItem);
                    }
                }
            }
        }

        // Tìm kiếm trong file .txt chứa dữ liệu chỉ mục text
        public static void SearchInFileTXT(string text, DocumentResponse doc, LazyListView listView, SearchBackgroundWorker sender, DoWorkEventArgs e)
        {


            // Searches the document's .txt page index. Each JSON entry is one page, and every
            // occurrence of the text becomes an item. One batch is reported per page, including
            // empty ones, so progress moves page by page.
            string textFile = CommonConst.BOOK_DIR + doc.file + ".txt";
            if (!File.Exists(textFile)) return;

            // Unlike the dictionary search there is one group per document, named after the
            // document alone.
            ListViewGroup groupItem = new ListViewGroup();
            groupItem.Name = doc.name;
            groupItem.Tag = doc.name;
            groupItem.Header = CutExtentionOFFileName(doc.name);
            listView.Invoke((MethodInvoker)(() => { listView.Groups.Add(groupItem); }));

            listView.KeyWord = text;

            SearchItemAdvanced _searchItem;

            // Returns an empty list when decryption or parsing fails, so the loop below simply
            // does nothing.
            List<TextOnly> _jsonObjParse = ReadJson(textFile, doc.key);
            int _querylen = StringUtils.RemoveUselessSpace(text).Length;
            for (int i = 0; i < _jsonObjParse.Count; i++)
            {
                
                List<SearchItem> _tempListSearchItems = new List<SearchItem>();
                if (sender.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                // Page text is whitespace-collapsed before matching, so match indexes and snippets
                // both refer to the collapsed text.
                string _text = StringUtils.RemoveUselessSpace(_jsonObjParse[i].text);

                // Overlapping occurrences are all returned, e.g. "aa" in "aaa" gives indexes 0 and
                // 1.
                List<int> _idxs = TextPageUtils.AllIndexesOf(_text, text, true);

                if (_idxs != null && _idxs.Count() > 0)
                {
                    for (int j = 0; j < _idxs.Count(); j++)
                    {
                        if (sender.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }

                        _searchItem = new SearchItemAdvanced();

                        _searchItem.Title = groupItem.Header;
                        _searchItem.SearchIntext = TextPageUtils.GetTextNearSearchResult(_text, _idxs[j], _querylen);
                        // Offset of the match inside the snippet from GetTextNearSearchResult,
                        // i.e. min(index, 10).
                        _searchItem.Key_start = _idxs[j] - 10 < 0 ? _idxs[j] : 10;
                        _searchItem.HighlightText = text;
                        // The label lookup assumes the entry with id i is the page at list
                        // position i; when no id matches, the shown number falls back to i + 1.
                        var _text_ = _jsonObjParse.FirstOrDefault<TextOnly>(a => a.id.Equals(i));
                        if (_text_ != null)
                        {
                            _searchItem.ShowPage = string.Format(TextResourceUtils.GetResourceByResourceName("PageNumber"), _text_.pageLabel);
                        }
                        else
                        {
                            _searchItem.ShowPage = string.Format(TextResourceUtils.GetResourceByResourceName("PageNumber"), Convert.ToString(i + 1));
                        }
                        _searchItem.Page = Convert.ToString(i);
                        _searchItem.Doc_Key = doc.key;
                        _searchItem.Group = groupItem;
                        _searchItem.ImageIndex = 0;
                        // Here CommentaryText holds the search text itself, not the page text.
                        _searchItem.CommentaryText = text;
                        _tempListSearchItems.Add(_searchItem);
                    }
                }
                // The per-page list is created fresh each iteration, so each report carries only
                // that page's items.
                sender.ReportProgress(SearchBackgroundWorker.REPORT_ADD_ITEMS, _tempListSearchItems.ToArray());
            }
        }


        // Tìm kiếm trong file .txt chứa dữ liệu chỉ mục text
        public static void SearchInFileTXTAdvanced(Dictionary<string, List<KeyValuePair<string, string>>> query, DocumentResponse doc, LazyListView listView, SearchBackgroundWorker sender, DoWorkEventArgs e)
        {

            // Advanced page-index search. The first entry's key is the main word; or-words add
            // more match positions; and-words must all occur in the page; any not-word discards
            // the page. Results are reported one page at a time.
            string textFile = CommonConst.BOOK_DIR + doc.file + ".txt";
            if (!File.Exists(textFile)) return;

            // Same single per-document group as SearchInFileTXT.
            ListViewGroup groupItem = new ListViewGroup();
            groupItem.Name = doc.name;
            groupItem.Tag = doc.name;
            groupItem.Header = CutExtentionOFFileName(doc.name);
            listView.Invoke((MethodInvoker)(() => { listView.Groups.Add(groupItem); }));

            var tempList = new List<SearchItem>();
            SearchItemAdvanced _searchItem;

            List<TextOnly> _jsonObjParse = ReadJson(textFile, doc.key);

            // Operators are collected once for the whole document, before the page loop.
            List<string> notKeyWords = new List<string>();
            List<string> orKeyWords = new List<string>();
            List<string> andKeyWords = new List<string>();

            foreach (var _query in query)
            {
                if (_query.Value.Any())
                {
                    foreach (var value in _query.Value)
                    {
                        // A " " pair on the first entry is skipped, so only later words count as
                        // and-words. " |" pairs are not collected here; ParseSearchText drops that
                        // operator before building the query.
                        if (value.Key == " " && _query.Equals(query.First()) == false)
                        {
                            andKeyWords.Add(value.Value);
                        }

                        if (value.Key == " -")
                        {
                            notKeyWords.Add(value.Value);
                        }

                        if (value.Key == "|")
                        {
                            orKeyWords.Add(value.Value);
                        }
                    }
                }
            }

            // Rejects two or more or/not words in total, and any and-word combined with an or-word
            // or not-word. For example, (and 0, or 1, not 0) passes, while (1, 0, 1) returns with
            // nothing reported.
            if (isTheSearchStringIsIncorrect(andKeyWords.Count, orKeyWords.Count, notKeyWords.Count)) { return; }

            // Only the main word is stored for highlighting at control level; each item carries
            // its own HighlightText below.
            listView.KeyWord = query.ElementAt(0).Key;

            // Declared outside the page loop, so once any page satisfies the and-words it stays
            // true for every later page.
            var isAndSearchConditionPresent = false;

            // Snippet length comes from the main word and is also used for or-word matches.
            int _querylen = StringUtils.RemoveUselessSpace(query.ElementAt(0).Key).Length;
            for (int i = 0; i < _jsonObjParse.Count; i++)
            {
                List<int> _idx = new List<int>();
                List<string> listIndexKeyword = new List<string>();
                if (sender.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                string _text = StringUtils.RemoveUselessSpace(_jsonObjParse[i].text);

                string _textSearchConditions = _text;

                var _orderSearchedAlphabeticalWords = new KeyValuePair<string, List<KeyValuePair<string, string>>>();
                {
                    _orderSearchedAlphabeticalWords = query.ElementAt(0);
                    {
                        // Collects positions of the main word and records which word each position
                        // belongs to, keeping both lists parallel.
                        foreach (int index in TextPageUtils.AllIndexesOf(_textSearchConditions, _orderSearchedAlphabeticalWords.Key, true))
                        {
                            _idx.Add(index);
                            listIndexKeyword.Add(query.ElementAt(0).Key);
                        }
                    }
                }
                
                // Or-words add their own positions, so a page matches if it contains the main word
                // or any or-word.
                foreach (var key in orKeyWords)
                {
                    foreach (var index in AllIndexesOf(_text, key, true))
                    {
                        _idx.Add(index);
                        listIndexKeyword.Add(key);
                    }
                }

                //Support +
                if (_idx != null && _idx.Count() > 0 && andKeyWords.Any())
                {
                    var count = 0;

                    // Only presence matters here; AllIndexesOf lower-cases both strings, so
                    // passing false still matches regardless of case.
                    foreach (var key in andKeyWords)
                    {
                        if (AllIndexesOf(_text, key, false).Count() > 0) count++;
                    }

                    // If any and-word is missing, the whole page is dropped by nulling the index
                    // list.
                    if (count != andKeyWords.Count)
                    {
                        _idx = null;
                    }
                    else
                    {
                        isAndSearchConditionPresent = true;
                    }
                }
                // support -
                if (_idx != null && _idx.Count() > 0 && notKeyWords.Any())
                {

                    // Any not-word found in the page drops it, even if the main word matched.
                    foreach (var key in notKeyWords)
                    {
                        if (AllIndexesOf(_text, key, false).Count() > 0)
                        {
                            _idx = null;
                        }
                    }
                }

                // If match, add to the result list
                if (_idx != null && _idx.Count() > 0)
                {
                    for (int j = 0; j < _idx.Count(); j++)
                    {
                        // With the and-condition active, at most one item (the first match) is
                        // produced per page.
                        if(isAndSearchConditionPresent && j == 1) { break; }

                        if (sender.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }

                        _searchItem = new SearchItemAdvanced();

                        _searchItem.Title = groupItem.Header;
                        _searchItem.HighlightText = listIndexKeyword[j];
                        // The snippet window uses the main word's length even when the match came
                        // from an or-word.
                        _searchItem.SearchIntext = TextPageUtils.GetTextNearSearchResult(_text, _idx[j], _querylen);
                        _searchItem.Key_start = _idx[j] - 10 < 0 ? _idx[j] : 10;
                        var _text_ = _jsonObjParse.FirstOrDefault<TextOnly>(a => a.id.Equals(i));
                        if (_text_ != null)
                        {
                            _searchItem.ShowPage = string.Format(TextResourceUtils.GetResourceByResourceName("PageNumber"), _text_.pageLabel);
                        }
                        else
                        {
                            _searchItem.ShowPage = string.Format(TextResourceUtils.GetResourceByResourceName("PageNumber"), Convert.ToString(i + 1));
                        }
                        _searchItem.Page = Convert.ToString(i);
                        _searchItem.Group = groupItem;
                        _searchItem.ImageIndex = 0;
                        _searchItem.CommentaryText = _searchItem.SearchIntext;
                        _searchItem.Doc_Key = doc.key;
                        tempList.Add(_searchItem);
                    }
                }
                // The snapshot goes to the UI and the shared list is cleared, so every page
                // reports only its own items.
                sender.ReportProgress(SearchBackgroundWorker.REPORT_ADD_ITEMS, tempList.ToArray());
                tempList.Clear();
            }
        }

        /// <summary>
        /// Native full-text search on a loaded PDF text page. Each hit's selection can split into
        /// several pieces (for example across lines), and each piece becomes one SearchPage with a
        /// character start and count. Empty text or a null page gives an empty list.
        /// </summary>
        public static List<Model.SearchPage> SearchInTextPage(string text, string filename, TextPage textPage)
        {
            var list = new List<Model.SearchPage>();
            if (text == "")
            {
                return list;
            }
            TextSearch textSearch = null;
            if (textPage == null)
            {
                return list;
            }
            // Starts at character 0 with flags 0.
            textSearch = textPage.StartSearch(text, 0, 0);
            while (textSearch != null && textSearch.FindNext())
            {
                TextSelection textSelection = textSearch.GetSelection();
                for (int i = 0; i < textSelection.CountPieces(); i++)
                {
                    var searchPage = new Model.SearchPage();
                    searchPage.Start = textSelection.GetPieceCharRange(i).Start;
                    searchPage.Count = textSelection.GetPieceCharRange(i).Count;
                    list.Add(searchPage);
                }
                // Selections and the search object are native handles and are released once their
                // ranges are copied.
                textSelection.Release();
            }
            if (textSearch != null)
            {
                textSearch.Release();
            }
            return list;
        }

        /// <summary>
        /// In-document search on the open document: dictionary data goes to the SQLite path,
        /// otherwise the page index is scanned with thumbnails.
        /// </summary>
        public static void SearchInDocument(string text, PageViewerControl contrl, LazyListView listView, SearchBackgroundWorker sender, DoWorkEventArgs e)
        {
            if (contrl.ShowDocument.SQLite() != null)
            {
                SearchInDocumentSQLite(text, contrl, listView, sender, e);
                return;
            }
            SearchInDocumentTXT(text, contrl, listView, sender, e);
        }

        /// <summary>
        /// Advanced counterpart of SearchInDocument, dispatching on the same SQLite() check.
        /// </summary>
        public static void SearchInDocumentAdvanced(Dictionary<string, List<KeyValuePair<string, string>>> query, PageViewerControl contrl, LazyListView listView, SearchBackgroundWorker sender, DoWorkEventArgs e)
        {
            if (contrl.ShowDocument.SQLite() != null)
            {
                SearchInDocumentSQLiteAdvanced(query, contrl, listView, sender, e);
                return;
            }
            SearchInDocumentTXTAdvanced(query, contrl, listView, sender, e);
        }

        /// <summary>
        /// Passing the control makes GetSearchResults omit the file name from group headers and
        /// attach page thumbnails.
        /// </summary>
        public static void SearchInDocumentSQLite(string keysearch, PageViewerControl contrl, LazyListView listView, SearchBackgroundWorker sender, DoWorkEventArgs e)
        {
            if (keysearch == "")
            {
                return;
            }
            if (!File.Exists(CommonConst.BOOK_DIR + contrl.ShowDocument.SQLite().file))
            {
                return;
            }
            // Set before the query; CreateSearchItem overwrites it for each row it processes.
            listView.KeyWord = keysearch;
            GetSearchResults(keysearch, contrl.ShowDocument, listView, sender, e, null, contrl);
        }

        public static void SearchInDocumentSQLiteAdvanced(Dictionary<string, List<KeyValuePair<string, string>>> query, PageViewerControl contrl, LazyListView listView, SearchBackgroundWorker sender, DoWorkEventArgs e)
        {
            if (query.Count == 0)
            {
                return;
            }
            if (!File.Exists(CommonConst.BOOK_DIR + contrl.ShowDocument.SQLite().file))
            {
                return;
            }
            string keyword = "";
            // Takes the first entry's key as the highlight word; the loop exits after one
            // iteration.
            foreach (var pair in query)
            {
                keyword = pair.Key;
                break;
            }
            listView.KeyWord = keyword;
            GetSearchResultsAdvanced(query, contrl.ShowDocument, listView, sender, e, null, contrl);
        }

        /// <summary>
        /// Scans the open document's page index and attaches a page thumbnail to each item. KeyWord
        /// is set even when the text is empty.
        /// </summary>
        public static void SearchInDocumentTXT(string text, PageViewerControl contrl, LazyListView listView, SearchBackgroundWorker sender, DoWorkEventArgs e)
        {
            listView.KeyWord = text;
            if (text == "")
            {
                return;
            }

            SearchItem _searchItem;

            // ReadJson reads the file before its try block, so an absent .txt file raises
            // FileNotFoundException out of this method.
            List<TextOnly> _jsonObjParse = ReadJson(CommonConst.BOOK_DIR + contrl.ShowDocument.file + ".txt", contrl.ShowDocument.key);
            int _querylen = StringUtils.RemoveUselessSpace(text).Length;
            for (int i = 0; i < _jsonObjParse.Count; i++)
            {
                List<SearchItem> _tempListSearchItems = new List<SearchItem>();
                if (sender.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                string _text = StringUtils.RemoveUselessSpace(_jsonObjParse[i].text);

                List<int> _idxs = TextPageUtils.AllIndexesOf(_text, text, true);

                if (_idxs != null && _idxs.Count > 0)
                {
                    for (int j = 0; j < _idxs.Count; j++)
                    {
                        if (sender.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }

                        _searchItem = new SearchItem();

                        // The title is a single space, since every item comes from the one open
                        // document.
                        _searchItem.Title = " ";
                        _searchItem.SearchIntext = TextPageUtils.GetTextNearSearchResult(_text, _idxs[j], _querylen);
                        _searchItem.Key_start = _idxs[j] - 10 < 0 ? _idxs[j] : 10;
                        _searchItem.CommentaryText = _text.Trim();
                        var _text_ = _jsonObjParse.FirstOrDefault<TextOnly>(a => a.id.Equals(i));
                        if (_text_ != null)
                        {
                            _searchItem.ShowPage = string.Format(TextResourceUtils.GetResourceByResourceName("PageNumber"), _text_.pageLabel);
                        }
                        else
                        {
                            _searchItem.ShowPage = string.Format(TextResourceUtils.GetResourceByResourceName("PageNumber"), Convert.ToString(i + 1));
                        }
                        _searchItem.Page = Convert.ToString(i);

                        try
                        {
                            // Thumbnails are keyed by the 0-based page string and rendered at 64
                            // by 64 only when the cached entry has no image yet, so each page is
                            // added to the image list at most once.
                            if (listView.LargeImageList != null && !listView.LargeImageList.Images.ContainsKey(Convert.ToString(i)))
                            {
                                var pageThumb = ThumbnailUtils.GetPageThumbnailFromCache(contrl.ShowDocument.file, i);
                                if (pageThumb != null && pageThumb.Tag == null)
                                {
                                    var _page = contrl.pageManager.GetPage(i);
                                    if (_page != null)
                                    {
                                        pageThumb.Tag = ThumbnailUtils.ConvertPageForImage(_page, 64, 64);
                                        ThumbnailUtils.AddBoderToImage((Image)pageThumb.Tag);
                                    }
                                }
                                if (pageThumb != null && pageThumb.Tag != null)
                                {
                                    listView.Invoke((MethodInvoker)(() =>
                                    {
                                        listView.LargeImageList.Images.Add((Image)pageThumb.Tag);
                                        listView.LargeImageList.Images.SetKeyName(listView.LargeImageList.Images.Count - 1, Convert.ToString(i));
                                    }));
                                }
                            }

                            if (listView.LargeImageList != null) _searchItem.ImageIndex = listView.LargeImageList.Images.IndexOfKey(Convert.ToString(i));
                        }
                        catch (System.ObjectDisposedException ex)
                        {
                            DLog.Writer.Error(ex, typeof(TextPageUtils).Name);
                            // A disposed control stops the whole search without reporting the
                            // current page.
                            return;
                        }
                        _tempListSearchItems.Add(_searchItem);
                    }
                }
                sender.ReportProgress(SearchBackgroundWorker.REPORT_ADD_ITEMS, _tempListSearchItems.ToArray());
                // After the page is reported, the page manager is asked to drop its cached text
                // page for this index.
                contrl.pageManager.RemoveCacheTextPage(i);
            }
        }

        /// <summary>
        /// Advanced in-document search with the same operator rules as SearchInFileTXTAdvanced,
        /// plus page thumbnails and release of cached text pages for matched pages.
        /// </summary>
        public static void SearchInDocumentTXTAdvanced(Dictionary<string, List<KeyValuePair<string, string>>> query, PageViewerControl contrl, LazyListView listView, SearchBackgroundWorker sender, DoWorkEventArgs e)
        {
            if (!query.Any())
            {
                return;
            }

            SearchItemAdvanced _searchItem;

            List<TextOnly> _jsonObjParse = ReadJson(CommonConst.BOOK_DIR + contrl.ShowDocument.file + ".txt", contrl.ShowDocument.key);
            var tempList = new List<SearchItem>();

            List<string> notKeyWords = new List<string>();
            List<string> andKeyWords = new List<string>();
            List<string> orKeyWords = new List<string>();

            foreach (var _query in query)
            {
                if (_query.Value.Any())
                {
                    foreach (var value in _query.Value)
                    {
                        // As in the all-files variant, " " pairs of the first entry are ignored,
                        // and only " ", " -" and "|" are collected.
                        if (value.Key == " " && _query.Equals(query.First()) == false)
                        {
                            andKeyWords.Add(value.Value);
                        }

                        if (value.Key == " -")
                        {
                            notKeyWords.Add(value.Value);
                        }

                        if (value.Key == "|")
                        {
                            orKeyWords.Add(value.Value);
                        }
                    }
                }
            }

            // Same rejection rule as in the all-files variant; a rejected query reports nothing.
            if (isTheSearchStringIsIncorrect(andKeyWords.Count, orKeyWords.Count, notKeyWords.Count)) { return; }

            listView.KeyWord = query.ElementAt(0).Key;

            var isAndSearchConditionPresent = false;

            int _querylen = StringUtils.RemoveUselessSpace(query.ElementAt(0).Key).Length;
            for (int i = 0; i < _jsonObjParse.Count; i++)
            {
                List<int> _idx = new List<int>();
                List<string> listIndexKeyword = new List<string>();
                if (sender.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                string _text = StringUtils.RemoveUselessSpace(_jsonObjParse[i].text);

                var firstQuery = query.ElementAt(0);
                // The main word's positions come first in the list, so with the and-condition
                // active the single kept item is its first occurrence if it has any.
                foreach (int index in TextPageUtils.AllIndexesOf(_text, firstQuery.Key, true))
                {
                    _idx.Add(index);
                    listIndexKeyword.Add(query.ElementAt(0).Key);
                }

                foreach (var key in orKeyWords)
                {
                    foreach (var index in AllIndexesOf(_text, key, true))
                    {
                        _idx.Add(index);
                        listIndexKeyword.Add(key);
                    }
                }

                //Support +
                if (_idx != null && _idx.Count > 0 && andKeyWords.Any())
                {
                    var count = 0;

                    foreach (var key in andKeyWords)
                    {
                        if (AllIndexesOf(_text, key, false).Count > 0) count++;
                    }

                    if (count != andKeyWords.Count)
                    {
                        _idx = null;
                    }
                    else
                    {
                        isAndSearchConditionPresent = true;
                    }
                }
                // support -
                if (_idx != null && _idx.Count > 0 && notKeyWords.Any())
                {
                    foreach (var key in notKeyWords)
                    {
                        if (AllIndexesOf(_text, key, false).Count > 0)
                        {
                            _idx = null;
                        }
                    }
                }

                // If match, add to the result list
                if (_idx != null && _idx.Count > 0)
                {
                    for (int j = 0; j < _idx.Count; j++)
                    {
                        // Once any page has met the and-words, every later page yields at most one
                        // item.
                        if (isAndSearchConditionPresent && j == 1) { break; }

                        if (sender.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }

                        _searchItem = new SearchItemAdvanced();

                        _searchItem.Title = " ";
                        _searchItem.HighlightText = listIndexKeyword[j];
                        _searchItem.SearchIntext = TextPageUtils.GetTextNearSearchResult(_text, _idx[j], _querylen);
                        _searchItem.Key_start = _idx[j] - 10 < 0 ? _idx[j] : 10;
                        var _text_ = _jsonObjParse.FirstOrDefault<TextOnly>(a => a.id.Equals(i));
                        if (_text_ != null)
                        {
                            _searchItem.ShowPage = string.Format(TextResourceUtils.GetResourceByResourceName("PageNumber"), _text_.pageLabel);
                        }
                        else
                        {
                            _searchItem.ShowPage = string.Format(TextResourceUtils.GetResourceByResourceName("PageNumber"), Convert.ToString(i + 1));
                        }
                        _searchItem.Page = Convert.ToString(i);
                        _searchItem.CommentaryText = _text;

                        // A thumbnail is built only when the page has a label entry; otherwise the
                        // lookup below finds no key and ImageIndex becomes -1.
                        if (_text_ != null && listView.LargeImageList != null && !listView.LargeImageList.Images.ContainsKey(Convert.ToString(i)))
                        {
                            var pageThumb = ThumbnailUtils.GetPageThumbnailFromCache(contrl.ShowDocument.file, i);
                            if (pageThumb != null && pageThumb.Tag == null)
                            {
                                var _page = contrl.pageManager.GetPage(i);
                                if (_page != null)
                                {
                                    pageThumb.Tag = ThumbnailUtils.ConvertPageForImage(_page, 64, 64);
                                    ThumbnailUtils.AddBoderToImage((Image)pageThumb.Tag);
                                }
                            }
                            if (pageThumb != null && pageThumb.Tag != null)
                            {
                                listView.Invoke((MethodInvoker)(() =>
                                {
                                    listView.LargeImageList.Images.Add((Image)pageThumb.Tag);
                                    listView.LargeImageList.Images.SetKeyName(listView.LargeImageList.Images.Count - 1, Convert.ToString(i));
                                }));
                            }
                        }

                        if (listView.LargeImageList != null) _searchItem.ImageIndex = listView.LargeImageList.Images.IndexOfKey(Convert.ToString(i));

                        tempList.Add(_searchItem);
                    }
                    // Cached text pages are released only for pages that produced matches.
                    contrl.pageManager.RemoveCacheTextPage(i);
                }
                // Reported for every page, even with no matches, then cleared for the next page.
                sender.ReportProgress(SearchBackgroundWorker.REPORT_ADD_ITEMS, tempList.ToArray());
                tempList.Clear();
            }
        }


        // search all index string
        public static int IndexesOf(string text, string keyword, bool ignoreCase)
        {
            // Returns the first position of keyword in text, or -1 when either is null, empty or
            // whitespace; ignoreCase picks ordinal-ignore-case over plain ordinal comparison.
            if (string.IsNullOrWhiteSpace(text) || string.IsNullOrWhiteSpace(keyword))
                return -1;
            return text.IndexOf(keyword, 0, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
        }

        /// <summary>
        /// Returns every start position of the keyword, overlapping ones included. A blank text or
        /// keyword gives an empty list, never null.
        /// </summary>
        public static List<int> AllIndexesOf(string textin, string keywordin, bool ignoreCase)
        {
            if (string.IsNullOrWhiteSpace(textin) || string.IsNullOrWhiteSpace(keywordin))
                return new List<int>();
            // Both strings are lower-cased and whitespace-collapsed first, so "Cat" in the text
            // matches "cat" even when ignoreCase is false.
            string _textin_lower = StringUtils.RemoveUselessSpace(textin.ToLower());
            string _keyword_lower = StringUtils.RemoveUselessSpace(keywordin.ToLower());
            var indexes = new List<int>();
            int index = 0;
            while ((index = _textin_lower.IndexOf(_keyword_lower, index, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal)) != -1)
            {
                // Advancing by one instead of by the keyword length keeps overlapping hits: "aa"
                // in "aaa" yields 0 and 1.
                indexes.Add(index++);
            }
            return indexes;
        }

        // build json of page texts and labels
        public static string CreateJsonObject(Document document, List<TextOnly> listPageLabel, DocumentResponse documentResponse = null)
        {

            // Builds a JSON array with one object per page: {"id": n, "text": ..., "pageLabel":
            // "n+1"}. The text is included only when the document has no SQLite data (a null
            // documentResponse counts as none). Returns the string "isInterrupted" instead of JSON
            // when a download cancel or interruption is seen, so callers must check for it.
            JWriter writer = new JWriter(new StringBuilder());
            writer.WriteStartArray();

            var isTempDoc = true;

            var pageCount = document.CountPages();
            var range = new CharRange(0, -1);

            // Dictionary documents keep their text in SQLite, so only ids and labels are written
            // for them, e.g. {"id":0,"pageLabel":"1"}.
            if(documentResponse?.SQLite() != null)
            {
                isTempDoc = false;
            }

            var isInterrupted = false;
            for (int pageNumber = 0; pageNumber < pageCount; pageNumber++)
            {
                // Checked before each page, so an interruption stops after the last completed page
                // and discards the partial output.
                if (DownloadAll.Instance.Cancelling || DownloadAll.Instance.isInterrupted)
                {
                    isInterrupted = true;
                    break;
                }

                writer.WriteStartObject();
                writer.WritePropertyName("id");
                writer.WriteValue(pageNumber);

                // A page or text page that fails to load still yields an object with only its id;
                // it gets no pageLabel because the object is closed early.
                if (isTempDoc)
                {
                    var evviriaPage = document.LoadPage(pageNumber, 1, null);
                    if (evviriaPage == null)
                    {
                        writer.WriteEndObject();
                        continue;
                    }

                    var evviriaPageText = evviriaPage.LoadTextPage(0);
                    if (evviriaPageText == null)
                    {
                        evviriaPage.Close();
                        writer.WriteEndObject();
                        continue;
                    }

                    writer.WritePropertyName("text");
                    string _text = evviriaPageText.GetChars(range);
                    if (_text == null) _text = "";
                    // Line breaks become tabs before the text is stored; a null text is stored as
                    // "".
                    writer.WriteValue(_text.Replace("\r\n", "\t"));
                    evviriaPageText.Release();

                    evviriaPage.Close();
                }

                // The label is always the 1-based page number as a string.
                writer.WritePropertyName("pageLabel");
                var val = (pageNumber + 1).ToString();
                writer.WriteValue(val);

                writer.WriteEndObject();
            }
            writer.WriteEndArray();

            // Abort discards the writer's buffer; the sentinel string replaces the JSON.
            if (isInterrupted)
            {
                writer.Abort();
                return "isInterrupted";
            }

            return writer.getResult();
        }

        /// <summary>
        /// Reads a whole .txt index, decrypts it with Decrypt and parses it into page entries.
        /// Decryption or parse errors are logged and yield an empty list; a missing file throws,
        /// because the read happens before the try block.
        /// </summary>
        public static List<TextOnly> ReadJson(string path, string key)
        {
            var fileContent = File.ReadAllText(path);
            // The password is the fixed template with every '@' replaced by the document key;
            // DecryptSQLite builds its password the same way.
            var passwordDecrypt = "@_ENCRYPTION_KEY_PLACEHOLDER_@".Replace("@", key);
            try
            {
                // Decrypt expects Base64 text; a malformed file throws FormatException, which the
                // catch below turns into an empty list.
                return Parser.JParser.toObject<List<TextOnly>>(Decrypt(fileContent, passwordDecrypt), true);
            }
            catch (Exception ex)
            {
                DLog.Writer.Error(ex, typeof(TextPageUtils).Name);
                return new List<TextOnly>();
            }
        }

        /// <summary>
        /// Builds highlight boxes for several selections, one PictureBox per selection piece, all
        /// in translucent yellow (alpha 149).
        /// </summary>
        public static List<PictureBox> CreateSelectTextsViewer(List<TextSelection> textSelections, Page page, int rotation, float zoom, int verticalPosition)
        {
            var list = new List<PictureBox>();
            int count = textSelections.Count;
            for (int index = 0; index < count; ++index)
            {
                var _textSelection = textSelections.ElementAt(index);
                list.AddRange(TextPageUtils.CreateSelectTextViewer(_textSelection, page, rotation, zoom, verticalPosition, Color.FromArgb(149, 255, 255, 0)));

            }
            return list;
        }

        /// <summary>
        /// TripleDES in ECB mode with PKCS7 padding, keyed by the 16-byte MD5 hash of the UTF-8
        /// key, with Base64 output. Decrypt with the same key reverses it exactly.
        /// </summary>
        public static string Encrypt(string text, string key)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            TripleDESCryptoServiceProvider tripleDes = new TripleDESCryptoServiceProvider();
            // A 16-byte key selects two-key TripleDES.
            tripleDes.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
            tripleDes.Mode = CipherMode.ECB;
            tripleDes.Padding = PaddingMode.PKCS7;
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            byte[] inArray;
            try
            {
                inArray = tripleDes.CreateEncryptor().TransformFinalBlock(bytes, 0, bytes.Length);
            }
            finally
            {
                tripleDes.Clear();
                md5.Clear();
            }
            // Base64 output keeps the ciphertext storable as text, which is what ReadJson expects
            // from the .txt file.
            return Convert.ToBase64String(inArray);
        }

        /// <summary>
        /// Inverse of Encrypt with the same key derivation. A wrong key usually fails the PKCS7
        /// padding check with a CryptographicException; the provider objects are cleared either
        /// way.
        /// </summary>
        public static string Decrypt(string text, string key)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
            TripleDESCryptoServiceProvider tripleDes = new TripleDESCryptoServiceProvider();
            tripleDes.Key = hash;
            tripleDes.Mode = CipherMode.ECB;
            tripleDes.Padding = PaddingMode.PKCS7;
            // Base64 decoding happens before the try block, so invalid input throws
            // FormatException from here.
            byte[] inputBuffer = Convert.FromBase64String(text);
            byte[] bytes;
            try
            {
                bytes = tripleDes.CreateDecryptor().TransformFinalBlock(inputBuffer, 0, inputBuffer.Length);
            }
            finally
            {
                tripleDes.Clear();
                md5.Clear();
            }
            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Decrypts the Blowfish-encrypted database into a sibling file and returns that file's
        /// path. The caller owns the plaintext file and must delete it; GetSearchResults does this
        /// right after copying it into memory.
        /// </summary>
        public static string DecryptSQLite(string pathSQLite, string key)
        {
            byte[] data = File.ReadAllBytes(pathSQLite);

            // For example, "dict.sqlite" becomes "dictsearch.sqlite"; Replace changes every
            // occurrence of ".sqlite" in the path.
            string pathNotEn = pathSQLite.Replace(".sqlite", "search.sqlite");
            var passwordDecrypt = "@_ENCRYPTION_KEY_PLACEHOLDER_@".Replace("@", key);
            SHA1 sha1 = System.Security.Cryptography.SHA1.Create();
            byte[] inputBuffer = System.Text.Encoding.UTF8.GetBytes(passwordDecrypt);
            // The Blowfish key is the 20-byte SHA-1 hash of the UTF-8 password built from the
            // document key.
            byte[] _key = sha1.ComputeHash(inputBuffer);
            try
            {
                byte[] bytes = new BlowfishCrypter().DecryptBytes(data, _key);
                // An existing file at the output path is overwritten.
                File.WriteAllBytes(pathNotEn, bytes);
                return pathNotEn;
            }
            catch (Exception ex)
            {
                DLog.Writer.Error(ex, "");
                // The error is logged and rethrown, so callers stop and never open a missing or
                // partial file.
                throw;
            }
        }

        /// <summary>
        /// Turns every piece of one selection into a highlight box in color c. A null selection
        /// returns null instead of a list.
        /// </summary>
        public static List<PictureBox> CreateSelectTextViewer(TextSelection textSelection, Page page, int rotation, float zoom, int verticalPosition, Color c)
        {
            if (textSelection == null) return null;
            int pieceCount = textSelection.CountPieces();
            RectF pieceRect;
            var list = new List<PictureBox>();
            PictureBox pictureBox = null;
            for (int index = 0; index < pieceCount; ++index)
            {
                pieceRect = textSelection.GetPieceRect(index);
                pictureBox = CreateSingleSelectTextViewer(page, rotation, zoom, verticalPosition, pieceRect, c);
                list.Add(pictureBox);
            }
            return list;
        }

        /// <summary>
        /// Maps one page-space rectangle into client coordinates for the given rotation, zoom and
        /// scroll offset, and returns a PictureBox covering it.
        /// </summary>
        public static PictureBox CreateSingleSelectTextViewer(Page page, int rotation, float zoom, int verticalPosition, RectF rect, Color c)
        {
            RectF clientRect = TransformPageMatrixToRectf(page, rotation, zoom, 0, verticalPosition, rect);
            // Rotation can flip the rectangle's edges, so the minimum and maximum are taken to get
            // a positive size.
            float left = Math.Min(clientRect.Left, clientRect.Right);
            float right = Math.Max(clientRect.Left, clientRect.Right);
            float top = Math.Min(clientRect.Top, clientRect.Bottom);
            float bottom = Math.Max(clientRect.Top, clientRect.Bottom);
            // Left and top are rounded by adding 0.5 and truncating (10.6 becomes 11), while width
            // and height are truncated, so a box can be one pixel narrower than the exact span.
            return new PictureBox()
            {
                Left = (int)((double)left + 0.5),
                Top = (int)((double)top + 0.5 - verticalPosition),
                Size = new Size((int)((double)right - (double)left), (int)((double)bottom - (double)top)),
                BackColor = c
            };
        }

        /// <summary>
        /// Builds the page display matrix for the rotated, zoomed page and applies it to rect.
        /// Content size is the page size times zoom, with width and height swapped for rotations
        /// other than 0 and 2.
        /// </summary>
        public static RectF TransformPageMatrixToRectf(Page page, int rotation, float zoom, int x, int y, RectF rect)
        {
            float width = (float)page.GetSize().Width;
            float height = (float)page.GetSize().Height;
            float contentWidth = 0.0f;
            float contentHeight;
            // For example, a 600 by 800 page at zoom 1.5 with rotation 1 gives content 1200 wide
            // and 900 tall.
            if (rotation == 0 || rotation == 2)
            {
                contentHeight = height * zoom;
                contentWidth = width * zoom;
            }
            else
            {
                contentHeight = width * zoom;
                contentWidth = height * zoom;
            }
            return page.GetDisplayMatrix(x, y, (int)contentWidth, (int)contentHeight, rotation).TransformRectF(rect);
        }

        /// <summary>
        /// Returns a snippet from 10 characters before the match to 30 after it, clipped to the
        /// text. For example, length 100, start 50, keylen 5 gives begin 40, end 85, 45 characters;
        /// start 3 gives begin 0, end 38.
        /// </summary>
        public static string GetTextNearSearchResult(string text, int start, int keylen)
        {
            int begin = start - 10;
            int end = start + keylen + 30;
            if (begin < 0)
                begin = 0;
            // Clipping to the text length keeps the window inside the string near the end of a
            // page.
            if (end >= text.Length)
                end = text.Length;
            // Forces the window to reach the end of the match.
            if (end < keylen + start)
                end = keylen + start;
            return text.Substring(begin, end - begin);
        }

        /// <summary>
        /// Same idea on a native text page: 10 characters before start and up to 20 after it,
        /// clipped to the page's character count. The temporary selection is released once its
        /// characters are copied.
        /// </summary>
        public static string GetTextNearSearchResult(TextPage textPage, int start)
        {
            int begin = start - 10;
            int end = start + 20;
            int charCount = textPage.CountChars();
            if (begin < 0)
                begin = 0;
            if (end > charCount)
                end = charCount;
            TextSelection textSelection = textPage.SelectByRange(new CharRange(begin, end - begin));
            string chars = textSelection.GetChars();
            textSelection.Release();
            return chars;
        }

        /// <summary>
        /// Turns SearchPage ranges into native selections, skipping any that come back null. The
        /// returned selections are not released here, so the caller owns them. A null keyword gives
        /// an empty list.
        /// </summary>
        public static List<TextSelection> GetTextSelections(List<Model.SearchPage> listSearch, TextPage textPage, String keyWord)
        {
            var list = new List<TextSelection>();
            if (keyWord != null)
            {
                for (var i = 0; i < listSearch.Count; i++)
                {
                    var charRange = new CharRange(listSearch[i].Start, listSearch[i].Count);
                    TextSelection textSelection = textPage.SelectByRange(charRange);
                    if (textSelection != null)
                    {
                        list.Add(textSelection);
                    }
                }

            }
            return list;
        }

        public static List<TextOnly> GetListPageLabel(Stream fileStream)
        {
            return new List<TextOnly>();
        }

        /// <summary>
        /// True when there are two or more or/not words in total, or when at least one and-word is
        /// combined with any or/not word. For example, (0,1,0) and (2,0,0) are accepted, while
        /// (0,1,1) and (1,1,0) are rejected.
        /// </summary>
        private static bool isTheSearchStringIsIncorrect(int andCount, int orCount, int notCount)
        {
            if ((orCount + notCount >= 2) || (andCount >= 1 && orCount + notCount >= 1))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the PDF page label for a 0-based index, or "" when the file is absent or cannot
        /// be opened. The document and its key-based file stream are closed before returning.
        /// </summary>
        public static string GetPageLabelFromDocAndIndex(DocumentResponse doc, int page)
        {
            var sdk = new Model.FSDKobject();
            if (!File.Exists(CommonConst.BOOK_DIR + doc.file)) {
                return "";
            }
            // The stream is opened with the document key and passed to the SDK, which reads it
            // through.
            var fis = FileStreamManager.GetFileStream(CommonConst.BOOK_DIR + doc.file, FileMode.Open, doc.key);
            string label = sdk.openPDFFile(fis) ? sdk.getDocument().indexTolabel(page) : "";
            sdk.CloseDocumentAndFile();
            FileStreamManager.CloseFileStream(fis);
            return label;
        }
        /// <summary>
        /// Maps each operator to a marker token; "|" and " |" share the OR marker, so
        /// ParseSearchText finds each OR position twice and later keeps only the "|" copy.
        /// </summary>
        private static Dictionary<string, string> SearchReplace = new Dictionary<string, string>() { { " ", "%%AND%%" }, { "|", "%%OR%%" }, { " |", "%%OR%%" }, { " -", "%%NOT%%" } };


        // Parser text to dictionary
        public static Dictionary<string, List<KeyValuePair<string, string>>> ParseSearchText(string text)
        {
            // Turns raw search text into the query dictionary: the first word is the first key,
            // and each later word becomes its own key whose list holds (operator before it, the
            // word). FilterQuery then trims combinations that are not supported.
            text = text.Trim(' ');
            // Replacing '%' with a space keeps user text from forming the %%AND%%/%%OR%%/%%NOT%%
            // markers.
            text = text.Replace('%', ' ');

            // Full-width spaces are normalised to ASCII spaces so they split words the same way.
            text = text.Replace('　', ' ');
            // Each public field of SearchParams holds an operator string; reading them by
            // reflection drives the replacement loop below.
            var AndSearchParams = typeof(DocDrive_Windows.Model.Constant.SearchParams).GetFields().ToArray();

            string Keyword = string.Empty;
            var indexs = new List<KeyValuePair<string, int>>();
            var _queryStore = new Dictionary<string, List<KeyValuePair<string, string>>>();



            foreach (var item in AndSearchParams)
            {
                var k = item.GetValue(item).ToString();
                // Text that begins with an operator is rejected with an empty dictionary, which
                // the search entry points treat as nothing to search.
                if (text.IndexOf(k) == 0) { return new Dictionary<string, List<KeyValuePair<string, string>>>(); }
                // The SearchReplace lookup throws KeyNotFoundException for an operator value that
                // is not one of its keys.
                text = text.Replace(k, SearchReplace[k]);

            }


            // Records every marker position tagged with its operator. Shared markers produce
            // entries for both "|" and " |".
            foreach (var item in SearchReplace)
            {
                foreach (int i in AllIndexesOf(text, item.Value, false))
                {
                    indexs.Add(new KeyValuePair<string, int>(item.Key, i));
                }
            }

            // Sorting by position makes indexs[k] the operator between word k and word k+1.
            indexs.Sort((KeyValuePair<string, int> a, KeyValuePair<string, int> b) => a.Value.CompareTo(b.Value));

            // All markers become plain spaces so the split below yields only the words.
            foreach (var item in SearchReplace)
            {
                text = text.Replace(item.Value, " ");
            }

            string[] strings = text.Split(new string[] { " " }, StringSplitOptions.None);
            // Removes the duplicate " |" entries for OR markers, leaving one operator per gap.
            indexs.RemoveAll(x => x.Key == " |");

            // A single word gives {word: []}; FilterQuery is skipped for it.
            if (strings.Length == 1)
            {
                _queryStore.Add(strings[0], new List<KeyValuePair<string, string>>());
                return _queryStore;
            }

            // For example, the marker text "cat%%OR%%dog" splits into [cat, dog] with indexs
            // [("|", 3)], producing {"cat": [], "dog": [("|", "dog")]}.
            for (int i = 1; i < strings.Length; i++)
            {
                int j = i - 1;
                int j2 = i;

                if (i == 1)
                {
                    Keyword = strings[j];
                    _queryStore.Add(Keyword, new List<KeyValuePair<string, string>>());
                }

                // Operator keys left in indexs are only "|", " " and " -", so each later word
                // becomes the current key.
                if ((indexs[j].Key == "|") || (indexs[j].Key == " ") || (indexs[j].Key == " -"))
                {
                    Keyword = strings[j2];
                    // A repeated word is skipped entirely, so "cat|dog|dog" keeps a single dog
                    // entry.
                    if (_queryStore.ContainsKey(Keyword) == true) { continue; }
                    _queryStore.Add(Keyword, new List<KeyValuePair<string, string>>());
                }
                // Adds the (operator, word) pair to the current key's list.
                _queryStore.FirstOrDefault(x => x.Key == Keyword).Value.Add(new KeyValuePair<string, string>(indexs[j].Key, strings[j2]));
            }

            return FilterQuery(_queryStore);
        }

        /// <summary>
        /// Cuts a parsed query down to supported shapes: most rejected shapes collapse to just the
        /// first word with no operators, and a few become an empty query that searches nothing. The
        /// shape that survives intact is a first word followed by one "|" word.
        /// </summary>
        public static Dictionary<string, List<KeyValuePair<string, string>>> FilterQuery(Dictionary<string, List<KeyValuePair<string, string>>> query)
        {
            // Three or more words keep only the first, e.g. "cat|dog|fish" searches just "cat".
            if (query.Count() >= 3)
            {
                return query.Take(1).ToDictionary(pair => pair.Key, pair => new List<KeyValuePair<string, string>>());
            }

            // Two or more not-operators on the first word also keep only that word.
            if (query.FirstOrDefault().Value.Count(x => x.Key == " -") >= 2)
            {
                return query.Take(1).ToDictionary(pair => pair.Key, pair => new List<KeyValuePair<string, string>>());
            }

            if (query.Count() > 1)
            {
                // The second entry's first operator decides this: an and-operator (" ") reduces
                // the query to the first word. An empty pair list yields a default pair with a
                // null key, which matches nothing here.
                if (query.Skip(1).ToDictionary(d => d.Key, d => d.Value).FirstOrDefault().Value.FirstOrDefault().Key == " ")
                {
                    return query.Take(1).ToDictionary(pair => pair.Key, pair => new List<KeyValuePair<string, string>>());
                }
            }

            if (query.Count() > 1)
            {

                if (query.Skip(1).ToDictionary(d => d.Key, d => d.Value).FirstOrDefault().Value.FirstOrDefault().Key == " -")
                {
                    return query.Take(1).ToDictionary(pair => pair.Key, pair => new List<KeyValuePair<string, string>>());
                }
            }

            // A first word whose pairs start with a not followed by an and is reduced to that word
            // alone.
            if (query.FirstOrDefault().Value.Count() > 1)
            {

                if (query.FirstOrDefault().Value.FirstOrDefault().Key == " -" && query.FirstOrDefault().Value.Skip(1).FirstOrDefault().Key == " ")
                {
                    return query.Take(1).ToDictionary(pair => pair.Key, pair => new List<KeyValuePair<string, string>>());
                }
            }
            if (query.FirstOrDefault().Value.Count() > 1)
            {
                // The reverse order, and followed by not, empties the query, so the search entry
                // points return without searching.
                if (query.FirstOrDefault().Value.FirstOrDefault().Key == " " && query.FirstOrDefault().Value.Skip(1).FirstOrDefault().Key == " -")
                {
                    return new Dictionary<string, List<KeyValuePair<string, string>>>();
                }
            }

            // A first word whose pairs start with an and, combined with a second word, also
            // empties the query.
            if (query.FirstOrDefault().Value.FirstOrDefault().Key == " " && query.Count() > 1)
            {
                return new Dictionary<string, List<KeyValuePair<string, string>>>();
            }

            // A leading not on the first word with a second word present falls back to the first
            // word alone.
            if (query.FirstOrDefault().Value.FirstOrDefault().Key == " -" && query.Count() > 1)
            {
                return query.Take(1).ToDictionary(pair => pair.Key, pair => new List<KeyValuePair<string, string>>());
            }

            // Anything not caught above, such as {"cat": [], "dog": [("|","dog")]}, is returned
            // unchanged.
            return query;
        }

        #endregion

    }
}
