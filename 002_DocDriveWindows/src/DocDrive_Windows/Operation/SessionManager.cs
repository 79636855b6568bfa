/*
 * Keeps one login and UI session record in the local database and an in-memory DBSession copy of
 * it. InitSession must run first: it copies the first DBSessions row into a fresh DBSession, or
 * saves a default row when the table is empty, so later DBSessions.First() calls have a row to
 * find. Most update methods set a field on the in-memory copy, write the same value to the first
 * row and call SaveChanges. The Save* methods and isDownloadAll write only to the row.
 * UpdateBookShelf(string) also rebuilds the DBExpireDocs table, and the login and guest methods
 * report the new status to AccountManager.
 */
using DocDrive_Windows.DocConfig;
using static DocDrive_Windows.Service.MasterServices;
using System;
using System.Collections.Generic;
using DocDrive_Windows.Database;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Parser;
using DocDrive_Windows.Model.WebResponse;
using static Parser.JParser;

namespace DocDrive_Windows.Operation
{
    public class SessionManager
    {
        /// <summary>
        /// Forwards to the shared MasterServices instance, so every SessionManager reports status
        /// changes to the same AccountManager.
        /// </summary>
        private static AccountManager AccountManager => Service.MasterServices.AccountManager;
        /// <summary>
        /// Stays null until InitSession runs, and every instance method that reads or sets a
        /// session field goes through it. The Save* methods and the static isDownloadAll write only
        /// to the database row, so this copy keeps older values for those fields until InitSession
        /// reloads it.
        /// </summary>
        private DBSession _currentSessionInstance;
        public DBSession CurrentSession
        {
            get
            {
                return _currentSessionInstance;
            }
        }

        /// <summary>
        /// Always replaces the in-memory object, so references taken from CurrentSession earlier
        /// keep pointing at the old instance.
        /// </summary>
        public void InitSession()
        {
            _currentSessionInstance = new DBSession();

            DataContextService.SafeCall(() =>
            {
                // Only the first row is ever read, which matches the other methods that all write
                // through DBSessions.First().
                if (DBHelper.GetCurrentContext().DBSessions.Count() > 0)
                {
                    var currentSession = DBHelper.GetCurrentContext().DBSessions.First();

                    _currentSessionInstance.AuthKey = currentSession.AuthKey;
                    _currentSessionInstance.IsQuest = currentSession.IsQuest;
                    _currentSessionInstance.SplashShowed = currentSession.SplashShowed;
                    _currentSessionInstance.KeepKey = currentSession.KeepKey;
                    _currentSessionInstance.LoginID = currentSession.LoginID;
                    _currentSessionInstance.IsKeepKey = currentSession.IsKeepKey;
                    _currentSessionInstance.bookShelfResult = currentSession.bookShelfResult;
                    _currentSessionInstance.expireDocResult = currentSession.expireDocResult;
                    _currentSessionInstance.syncResult = currentSession.syncResult;
                    _currentSessionInstance.FilterOnlyDownloaded = currentSession.FilterOnlyDownloaded;
                    _currentSessionInstance.CurrentShelf = currentSession.CurrentShelf;
                    _currentSessionInstance.FilterContentType = currentSession.FilterContentType;
                    _currentSessionInstance.FilterDisplayMode = currentSession.FilterDisplayMode;
                    _currentSessionInstance.IsDownloadAll = currentSession.IsDownloadAll;
                }
                else
                {
                    // Defaults for a first run: no auth key, not a guest, splash not yet shown, no
                    // saved login, and both filter values set to 0.
                    _currentSessionInstance.AuthKey = string.Empty;
                    _currentSessionInstance.IsQuest = false;
                    _currentSessionInstance.SplashShowed = false;
                    _currentSessionInstance.KeepKey = null;
                    _currentSessionInstance.LoginID = null;
                    _currentSessionInstance.IsKeepKey = false;
                    _currentSessionInstance.bookShelfResult = null;
                    _currentSessionInstance.expireDocResult = null;
                    _currentSessionInstance.syncResult = null;
                    _currentSessionInstance.FilterOnlyDownloaded = false;
                    _currentSessionInstance.CurrentShelf = null;
                    _currentSessionInstance.FilterContentType = 0;
                    _currentSessionInstance.FilterDisplayMode = 0;
                    _currentSessionInstance.IsDownloadAll = false;

                    // The new instance itself is added and saved, which creates the single row
                    // that later First() calls need.
                    DBHelper.GetCurrentContext().DBSessions.Add(_currentSessionInstance);
                    DBHelper.GetCurrentContext().SaveChanges();
                }
            });


        }

        public void UpdateSessionAsLoginSuccess(String authKey)
        {

            // A null or empty key means no session was loaded or the user logged out, so
            // InitSession reloads the row before the new key is applied.
            if (_currentSessionInstance.AuthKey == null || _currentSessionInstance.AuthKey.Equals(""))
            {
                InitSession();
            }

            _currentSessionInstance.AuthKey = authKey;
            // A successful login clears the guest flag. Both values are persisted together before
            // the account status becomes AUTHED.
            _currentSessionInstance.IsQuest = false;

            DataContextService.SafeCall(() =>
            {
                DBHelper.GetCurrentContext().DBSessions.First().AuthKey = _currentSessionInstance.AuthKey;
                DBHelper.GetCurrentContext().DBSessions.First().IsQuest = _currentSessionInstance.IsQuest;
                DBHelper.GetCurrentContext().SaveChanges();
            });

            AccountManager.UpdateAccountStatus(DocConfig.ACCOUNT_STATUS.AUTHED);
        }


        public void UpdateSessionAsGuest()
        {
            // Sets only the guest flag. AuthKey is left as it is, so a leftover key would still
            // make IsLogged true.
            _currentSessionInstance.IsQuest = true;
            DataContextService.SafeCall(() =>
            {
                DBHelper.GetCurrentContext().DBSessions.First().IsQuest = _currentSessionInstance.IsQuest;
                DBHelper.GetCurrentContext().SaveChanges();
            });

            AccountManager.UpdateAccountStatus(DocConfig.ACCOUNT_STATUS.GUEST);

        }

        public void Logout()
        {
            // Clears only the key. The guest flag, saved credentials and filters stay, so IsLogged
            // turns false while the other preferences remain for the next login.
            _currentSessionInstance.AuthKey = String.Empty;
            DataContextService.SafeCall(() =>
            {
                DBHelper.GetCurrentContext().DBSessions.First().AuthKey = _currentSessionInstance.AuthKey;
                DBHelper.GetCurrentContext().SaveChanges();
            });
        }

        public void TurnOffSplash()
        {
            // Setting SplashShowed to true marks the splash as already seen, and this is persisted
            // so it stays after a restart.
            _currentSessionInstance.SplashShowed = true;

            DataContextService.SafeCall(() =>
            {
                DBHelper.GetCurrentContext().DBSessions.First().SplashShowed = _currentSessionInstance.SplashShowed;
                DBHelper.GetCurrentContext().SaveChanges();
            });
        }

        public Boolean IsLogged
        {
            // Whitespace-only keys count as not logged in. For example, "  " trims to "" and gives
            // false.
            get { return !String.IsNullOrEmpty(_currentSessionInstance.AuthKey.Trim()); }
        }

        public void UpdateBookShelf(String bookShelfJson)
        {
            // The raw JSON is kept as given. In this lambda SaveChanges is reached only when
            // parsing returns a bookshelf, so the row update on the next line is saved only in
            // that case.
            _currentSessionInstance.bookShelfResult = bookShelfJson;

            DataContextService.SafeCall(() =>
            {
                DBHelper.GetCurrentContext().DBSessions.First().bookShelfResult = _currentSessionInstance.bookShelfResult;

                BookShelfResponse bookshelf = JParser.toObject<BookShelfResponse>(bookShelfJson, true);
                if (bookshelf != null)
                {
                    IQueryable<DBExpireDoc> oldDocs = from c in DBHelper.GetCurrentContext().DBExpireDocs
                                                      select c;

                    // Every existing expire row is removed, and the table is rebuilt from this
                    // response, not merged with it.
                    DBHelper.GetCurrentContext().DBExpireDocs.RemoveRange(oldDocs);

                    // Each document gets one expire row per shelf that lists its key. For example,
                    // if doc "A" appears in shelves 3 and 7, this adds rows (A, "3") and (A, "7").
                    // A document that no shelf lists gets no row.
                    foreach (DocumentResponse doc in bookshelf.docs)
                    {
                        List<String> listDocID = new List<string>();
                        foreach (ShelfInfo shelf in bookshelf.shelves)
                        {
                            for (int docCount = 0; docCount < shelf.docs.Count; docCount++)
                            {
                                Object obj = shelf.docs[docCount];
                                // Only string entries in a shelf's docs list are compared with the
                                // document key; entries of any other type are skipped.
                                if (obj.GetType() == typeof(string))
                                {
                                    string docUUID = obj as string;
                                    if (doc.key.Equals(docUUID))
                                    {
                                        listDocID.Add($"{shelf.id}");
                                    }
                                }

                            }

                        }
                        foreach (String docID in listDocID)
                        {
                            // add new 
                            DBExpireDoc newExpDoc = new DBExpireDoc();
                            newExpDoc.doc_key = doc.key;
                            // srvat stays unset when the document has no expiry text.
                            if (!String.IsNullOrEmpty(doc.expire_at))
                            {
                                newExpDoc.srvat = doc.expire_at;
                            }
                            newExpDoc.current_shelf_id = docID;
                            DBHelper.GetCurrentContext().DBExpireDocs.Add(newExpDoc);
                        }
                    }

                    var session = DBHelper.GetCurrentContext().DBSessions.FirstOrDefault();

                    // The account's usage end is stored on the row as text, using ToString on
                    // usage_end_at.
                    session.UserExpiredTime = bookshelf.usage_end_at.ToString();

                    DBHelper.GetCurrentContext().SaveChanges();
                }
            });
        }

        /// <summary>
        /// Replaces the stored sync JSON on both the in-memory copy and the row, without parsing
        /// it.
        /// </summary>
        public void UpdateSyncResult(String syncJson)
        {
            _currentSessionInstance.syncResult = syncJson;

            DataContextService.SafeCall(() =>
            {
                DBHelper.GetCurrentContext().DBSessions.First().syncResult = _currentSessionInstance.syncResult;

                DBHelper.GetCurrentContext().SaveChanges();
            });
        }

        /// <summary>
        /// Unlike the string overload, this one only serializes and stores the bookshelf;
        /// DBExpireDocs and UserExpiredTime are not touched. A null bookshelf changes nothing.
        /// </summary>
        public void UpdateBookShelf(BookShelfResponse bookshelf)
        {
            if (bookshelf == null)
            {
                return;
            }
            _currentSessionInstance.bookShelfResult = JParser.SerializeObject(bookshelf);

            DataContextService.SafeCall(() =>
            {
                DBHelper.GetCurrentContext().DBSessions.First().bookShelfResult = _currentSessionInstance.bookShelfResult;

                DBHelper.GetCurrentContext().SaveChanges();
            });
        }

        /// <summary>
        /// Stores the expired-documents JSON as given, without parsing it.
        /// </summary>
        public void UpdateExpired(String expireJson)
        {
            _currentSessionInstance.expireDocResult = expireJson;

            DataContextService.SafeCall(() =>
            {
                DBHelper.GetCurrentContext().DBSessions.First().expireDocResult = _currentSessionInstance.expireDocResult;

                DBHelper.GetCurrentContext().SaveChanges();
            });
        }


        public Boolean IsGuest
        {
            get
            {
                // Reads the IsQuest field, which UpdateSessionAsGuest sets to true and
                // UpdateSessionAsLoginSuccess sets to false.
                return _currentSessionInstance.IsQuest;
            }
        }

        /*Get account info login*/
        public void SaveKey(string id, string key, string org_code, bool keepkey)
        {
            DataContextService.SafeCall(() =>
            {
                DBHelper.GetCurrentContext().DBSessions.First().LoginID = id;
                // A non-empty key is encrypted with Windows DPAPI for the current user and then
                // Base64-encoded, so only the same Windows account can decrypt it. The org code
                // follows in plain text after ":|:". An empty or null key is not encrypted, giving
                // ":|:" plus the org code.
                DBHelper.GetCurrentContext().DBSessions.First().KeepKey = (string.IsNullOrEmpty(key) ? key : Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(key), null, DataProtectionScope.CurrentUser))) + ":|:" + org_code;
                DBHelper.GetCurrentContext().DBSessions.First().IsKeepKey = keepkey;
                DBHelper.GetCurrentContext().SaveChanges();
            });
        }

        /// <summary>
        /// Changes only the remember flag, leaving any stored LoginID and KeepKey in place.
        /// </summary>
        public void SaveKeepKeyState(bool keepkey)
        {
            DataContextService.SafeCall(() =>
            {
                DBHelper.GetCurrentContext().DBSessions.First().IsKeepKey = keepkey;
                DBHelper.GetCurrentContext().SaveChanges();
            });
        }


        public void SaveFilterOnlyDownloadedFlag(Boolean isDownloadedFlag)
        {
            DataContextService.SafeCall(() =>
            {
                DBHelper.GetCurrentContext().DBSessions.First().FilterOnlyDownloaded = isDownloadedFlag;
                DBHelper.GetCurrentContext().SaveChanges();
            });
        }

        public void SaveCurrentShelf(String currentShelf)
        {
            DataContextService.SafeCall(() =>
            {
                DBHelper.GetCurrentContext().DBSessions.First().CurrentShelf = currentShelf;
                DBHelper.GetCurrentContext().SaveChanges();
            });
        }

        /// <summary>
        /// The enum is stored as its integer value, and InitSession copies that number back into
        /// FilterContentType.
        /// </summary>
        public void SaveFilterContentType(FilterDoc filterContentType)
        {
            DataContextService.SafeCall(() =>
            {
                DBHelper.GetCurrentContext().DBSessions.First().FilterContentType = (int)filterContentType;
                DBHelper.GetCurrentContext().SaveChanges();
            });
        }
        /// <summary>
        /// Stored as an integer the same way, and read back into FilterDisplayMode by InitSession.
        /// </summary>
        public void SaveFilterDisplayType(ModeDisplay filterDisplayType)
        {
            DataContextService.SafeCall(() =>
            {
                DBHelper.GetCurrentContext().DBSessions.First().FilterDisplayMode = (int)filterDisplayType;
                DBHelper.GetCurrentContext().SaveChanges();
            });
        }

        /// <summary>
        /// Static and database-only, so it can run without a SessionManager instance, but
        /// CurrentSession.IsDownloadAll keeps its old value until InitSession runs.
        /// </summary>
        public static void isDownloadAll(Boolean dw)
        {
            DataContextService.SafeCall(() =>
            {
                DBHelper.GetCurrentContext().DBSessions.First().IsDownloadAll = dw;
                DBHelper.GetCurrentContext().SaveChanges();
            });
        }
    }
}
