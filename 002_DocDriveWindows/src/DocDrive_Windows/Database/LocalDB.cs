/*
 * Keeps a separate SQLite file of user shelves and the documents on them, apart from the Entity
 * Framework store. Each method opens and closes its own connection through getConnString, which
 * picks the file by target app and creates it empty on first use. createTables has to run first so
 * the tables exist. insertTables replaces both tables wholesale with unsynched rows,
 * getMidoukiShelves reads the unsynched rows back as ShelfInfo objects, and updateToSyncDone marks
 * every row as synched.
 */
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model;
using DocDrive_Windows.Model.WebResponse;
using Parser;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace DocDrive_Windows.Database
{
    class LocalDB
    {
        private string getConnString()
        {
            string dbPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\eTextService\\local.db";
            // The MeeBook target uses a "meebook" folder; every other target falls back to
            // "eTextService".
            if (DocConfigValue.GetTargetDoc() == DocConfig.Target.MeeBook)
            {
                dbPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\meebook\\local.db";
            }
            // Cuts the path at its last backslash to get the folder. Example:
            // "...\meebook\local.db" gives "...\meebook". CreateDirectory does nothing when the
            // folder already exists.
            Directory.CreateDirectory(dbPath.Substring(0, dbPath.LastIndexOf('\\')));
            // Creates a zero-length file and closes it at once; SQLite accepts an empty file as an
            // empty database.
            if (!File.Exists(dbPath))
            {
                FileStream fs = null;
                try
                {
                    fs = File.Create(dbPath);
                }
                finally
                {
                    if(fs != null)
                    {
                        fs.Close();
                    }
                }
            }
            return "Data Source=" + dbPath + ";Version=3;";
        }

        public int createTables()
        {
            int ret = 0;
            // Both statements use "if not exists", so calling this on every start leaves existing
            // tables and rows untouched.
            using (SQLiteConnection conn = new SQLiteConnection(getConnString()))
            {
                conn.Open();
                using (SQLiteCommand shelf_command = conn.CreateCommand())
                {
                    string sql;
                    // New shelf rows default to shelf_type 4 and to unsynched and undeleted (0).
                    sql = "create table if not exists Shelves (_id integer primary key autoincrement, shelf_id integer not null, client_shelf_id text, title text, shelf_type integer default 4, shelf_order integer, synched integer default 0, deleted integer default 0, create_date text, update_date text)";
                    shelf_command.CommandText = sql;
                    ret = shelf_command.ExecuteNonQuery();
                }
                using (SQLiteCommand shelf_command = conn.CreateCommand())
                {
                    string sql;
                    // No foreign key is declared; shelve_key is matched to Shelves.shelf_id only
                    // by the join in getMidoukiShelves.
                    sql = "create table if not exists Doc_Shelves (_id integer primary key autoincrement, shelve_key integer not null, doc_key text not null, doc_order integer, source_shelf_id integer, synched integer default 0, deleted integer default 0, create_date text, update_date text)";
                    shelf_command.CommandText = sql;
                    ret = shelf_command.ExecuteNonQuery();
                }
                conn.Close();
            }
            return ret;
        }

        public int insertTables(List<ShelfInfo> shelves)
        {
            int ret = 0;
            using (SQLiteConnection conn = new SQLiteConnection(getConnString()))
            {
                conn.Open();
                // The two deletes and all inserts share one transaction. If anything throws before
                // Commit, disposing the transaction rolls it back and the old rows stay.
                using (SQLiteTransaction txn = conn.BeginTransaction())
                {
                    using (SQLiteCommand shelf_command = conn.CreateCommand())
                    {
                        string sql;
                        sql = "delete from Shelves";
                        shelf_command.CommandText = sql;
                        ret = shelf_command.ExecuteNonQuery();
                    }
                    using (SQLiteCommand shelf_command = conn.CreateCommand())
                    {
                        string sql;
                        sql = "delete from Doc_Shelves";
                        shelf_command.CommandText = sql;
                        ret = shelf_command.ExecuteNonQuery();
                    }

                    // One timestamp is taken for the whole batch, so every inserted row gets
                    // identical create and update dates.
                    string date_now = DateTime.Now.ToString("yyyyMMddHHmmss");
                    for (int i = 0; i < shelves.Count; i++)
                    {
                        using (SQLiteCommand shelf_command = conn.CreateCommand())
                        {
                            string sql;
                            sql = "insert into Shelves (shelf_id, client_shelf_id, title, shelf_type, shelf_order, synched, create_date, update_date) values (@shelf_id, @client_shelf_id, @title, 4, @shelf_order, 0, @create_date, @update_date)";
                            shelf_command.CommandText = sql;
                            shelf_command.Parameters.Add(new SQLiteParameter("@shelf_id", shelves[i].id));
                            shelf_command.Parameters.Add(new SQLiteParameter("@client_shelf_id", shelves[i].client_shelf_id));
                            shelf_command.Parameters.Add(new SQLiteParameter("@title", shelves[i].title));
                            // shelf_order is the list index, so the incoming order is kept.
                            // Example: the third shelf gets 2.
                            shelf_command.Parameters.Add(new SQLiteParameter("@shelf_order", i));
                            shelf_command.Parameters.Add(new SQLiteParameter("@create_date", date_now));
                            shelf_command.Parameters.Add(new SQLiteParameter("@update_date", date_now));
                            ret = shelf_command.ExecuteNonQuery();
                        }
                        // A shelf with a null or empty docs list gets only its Shelves row.
                        if (shelves[i].docs == null || shelves[i].docs.Count == 0)
                        {
                            continue;
                        }
                        using (SQLiteCommand shelf_command = conn.CreateCommand())
                        {
                            for (int j = 0; j < shelves[i].docs.Count; j++)
                            {
                                // Each docs entry is turned back into text and parsed as JSON into
                                // a DocumentInfo, matching the serialized strings that
                                // getMidoukiShelves produces.
                                var doc = Parser.JParser.toObject<DocumentInfo>(shelves[i].docs[j].ToString(), true);
                                string sql;
                                sql = "insert into Doc_Shelves (shelve_key, doc_key, doc_order, source_shelf_id, synched, create_date, update_date) values (@shelf_id, @doc_key, @doc_order, @source_shelf_id, 0, @create_date, @update_date)";
                                shelf_command.CommandText = sql;
                                shelf_command.Parameters.Add(new SQLiteParameter("@shelf_id", shelves[i].id));
                                shelf_command.Parameters.Add(new SQLiteParameter("@doc_key", doc.key));
                                // doc_order is the position within this shelf's docs list,
                                // counting from 0.
                                shelf_command.Parameters.Add(new SQLiteParameter("@doc_order", j));
                                shelf_command.Parameters.Add(new SQLiteParameter("@source_shelf_id", doc.source_shelf_id));
                                shelf_command.Parameters.Add(new SQLiteParameter("@create_date", date_now));
                                shelf_command.Parameters.Add(new SQLiteParameter("@update_date", date_now));
                                ret = shelf_command.ExecuteNonQuery();
                            }
                        }
                    }
                    txn.Commit();
                }
                conn.Close();
            }
            // ret holds the count of the last statement run. With an empty shelf list, that is the
            // number of Doc_Shelves rows deleted.
            return ret;
        }


        public List<ShelfInfo> getMidoukiShelves()
        {
            List<ShelfInfo> retlist = new List<ShelfInfo>();
            using (SQLiteConnection conn = new SQLiteConnection(getConnString()))
            {
                conn.Open();
                using (SQLiteCommand shelf_command = conn.CreateCommand())
                {
                    // The left join keeps shelves that have no documents, whose doc columns come
                    // back null. Sorting by shelf_order then doc_order keeps each shelf's rows
                    // together, which the grouping loop below relies on. insertTables gives each
                    // shelf a distinct order value.
                    string sql = "select s.shelf_id, s.client_shelf_id, s.title, s.shelf_order, d.doc_key, d.source_shelf_id from Shelves s left join Doc_Shelves d on s.shelf_id = d.shelve_key where s.synched = 0 or d.synched = 0 order by s.shelf_order, d.doc_order";
                    shelf_command.CommandText = sql;
                    using (SQLiteDataReader select_rdr = shelf_command.ExecuteReader())
                    {
                        // -1 acts as the "no shelf yet" marker, so the first row always starts a
                        // new shelf.
                        int _prev_id = -1;
                        ShelfInfo shelf = null;
                        List<object> docs = null;
                        DocumentInfo doc = null;
                        while (select_rdr.Read())
                        {
                            int _id = int.Parse(select_rdr[0].ToString());
                            // A change of shelf id closes the shelf being built. Example: rows
                            // (5,a), (5,b), (7,null) give shelf 5 with docs a and b, then shelf 7
                            // with an empty docs list.
                            if(_prev_id != _id)
                            {
                                // 以前のものがあれば　リストに追加
                                if(shelf != null)
                                {
                                    shelf.docs = docs;
                                    retlist.Add(shelf);
                                }
                                shelf = new ShelfInfo();

                                shelf.id = _id;
                                // id and shelf_id both take the stored shelf_id.
                                shelf.shelf_id = _id;
                                shelf.client_shelf_id = select_rdr[1].ToString();
                                shelf.title = select_rdr[2].ToString();
                                // shelf_type is set to the user-shelf constant, not read from the
                                // stored column.
                                shelf.shelf_type = ShelfInfo.USER_SHELF_TYPE;
                                shelf.shelf_order = int.Parse(select_rdr[3].ToString());
                                _prev_id = _id;
                                docs = new List<object>();
                            }
                            // A null doc_key from the left join reads as DBNull, whose ToString is
                            // "", so that row adds no document.
                            string doc_key = select_rdr[4].ToString();
                            if(doc_key != null && !doc_key.Equals(string.Empty))
                            {
                                doc = new DocumentInfo();
                                doc.key = doc_key;
                                doc.source_shelf_id = int.Parse(select_rdr[5].ToString());
                                // Documents are added as serialized JSON strings, the same shape
                                // that insertTables parses with ToString.
                                docs.Add(Parser.JParser.SerializeObject(doc));
                            }
                        }
                        // 最後のものがあれば　リストに追加
                        if (shelf != null)
                        {
                            shelf.docs = docs;
                            retlist.Add(shelf);
                        }
                    }
                }
                conn.Close();
            }
            return retlist;
        }
        public int updateToSyncDone(List<ShelfInfo> shelves)
        {
            int ret = 0;
            using (SQLiteConnection conn = new SQLiteConnection(getConnString()))
            {
                conn.Open();
                using (SQLiteTransaction txn = conn.BeginTransaction())
                {
                    string date_now = DateTime.Now.ToString("yyyyMMddHHmmss");
                    using (SQLiteCommand shelf_command = conn.CreateCommand())
                    {
                        string sql;
                        // Both updates have no WHERE clause, so every row in both tables is marked
                        // synched with one shared update_date. Both run in one transaction.
                        sql = "update Shelves set synched = 1, update_date = @update_date";
                        shelf_command.CommandText = sql;
                        shelf_command.Parameters.Add(new SQLiteParameter("@update_date", date_now));
                        ret = shelf_command.ExecuteNonQuery();
                    }
                    using (SQLiteCommand shelf_command = conn.CreateCommand())
                    {
                        string sql;
                        sql = "update Doc_Shelves set synched = 1, update_date = @update_date";
                        shelf_command.CommandText = sql;
                        shelf_command.Parameters.Add(new SQLiteParameter("@update_date", date_now));
                        ret = shelf_command.ExecuteNonQuery();
                    }
                    txn.Commit();
                }
                conn.Close();
            }
            // Returns the number of Doc_Shelves rows updated, the last statement run.
            return ret;
        }
    }
}
