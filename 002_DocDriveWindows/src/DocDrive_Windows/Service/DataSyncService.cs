/*
 * Synchronizes per-shelf annotation markers (page marks, shapes, fdf entries) between the local
 * database and the server. Pending local rows become posts that are sent as one JSON body to the
 * server URL plus BookmarkPath, and the server's returned list replaces the matching local rows.
 * Sync starts from StartSyncThread for a whole bookshelf, from StartSyncDoc or StartSyncDocAtShelf
 * for one document, or from a published SyncEvent. lstTasks tracks running per-shelf syncs, _lock
 * serializes registration and event-driven syncs, and per-shelf cancellation sources discard stale
 * results. Fdf entries carry base64 FDF data, and the highlights merged from it are turned into
 * marker rows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evviria.PDF;
using Evviria.PDF.Annotations;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.Database;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.PubSubService.Event;
using DocDrive_Windows.Service;
using DocDrive_Windows.UI.Main.LoadingForm;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Utils.Download;
using DocDrive_Windows.WebAPI;
using DocDrive_Windows.WebAPI.WebResponse;
using Parser;
using RestSharp;

namespace DocDrive_Windows.Service
{
    /// <summary>
    /// Registers itself with the event aggregator on construction, so each published SyncEvent
    /// reaches OnEventHandler on this instance.
    /// </summary>
    public class DataSyncService : PubSubService.ISubscriber<SyncEvent>
    {
        /// <summary>
        /// Appended to APIManager.GetServerURL() to form the sync endpoint in both UnSafeSync and
        /// UnSafeSyncDoc. It is public, static and mutable, so changing it redirects every later
        /// request.
        /// </summary>
        public static string BookmarkPath = "sync";

        /// <summary>
        /// Holds the outer task of the most recent StartSyncThread call, and each call overwrites
        /// it. WaitSyncComplete() waits only on this task.
        /// </summary>
        private Task _syncTask = null;

        /// <summary>
        /// Taken by StartSyncThread only while it checks and registers a shelf task, and by
        /// SyncBookMark around the whole UnSafeSync call, so event-driven syncs run one at a time.
        /// </summary>
        private readonly object _lock = new object();

        /// <summary>
        /// Maps a shelf id, in string form, to its running sync task. A continuation removes the
        /// entry when the task ends, so an entry means that shelf's sync has not finished yet.
        /// </summary>
        Dictionary<string, Task> lstTasks = new Dictionary<string, Task>();
        /// <summary>
        /// Maps a shelf id to the cancellation source of its latest event-driven sync.
        /// OnEventHandler cancels the old source before storing a new one.
        /// </summary>
        Dictionary<string, CancellationTokenSource> _lstCancellationTokenSources = new Dictionary<string, CancellationTokenSource>();
        /// <summary>
        /// 10s
        /// </summary>
        int timeout = 10000;
        public DataSyncService()
        {
            Program.EventAggregator.SubsribeEvent(this);
        }

        /// <summary>
        /// Blocks the caller with no timeout until the last whole-bookshelf sync finishes. It
        /// returns at once when StartSyncThread was never called or its task has already completed.
        /// </summary>
        public void WaitSyncComplete()
        {
            if (_syncTask != null && !_syncTask.IsCompleted)
            {
                _syncTask.Wait();
            }

        }

        /// <summary>
        /// Waits at most timeout (10 s) for one shelf's running sync. When lstTasks has no entry
        /// for shelfId, FirstOrDefault yields a default pair whose Value is null, and the method
        /// returns immediately.
        /// </summary>
        public void WaitSyncComplete(string shelfId, bool isShowLoading = false)
        {
            KeyValuePair<string, Task> task = lstTasks.FirstOrDefault(x => x.Key.Equals(shelfId));
            if (task.Value != null && !task.Value.IsCompleted)
            {
                // With isShowLoading, the same bounded wait runs as the action of a modal
                // ProgressForm titled with the "Loading" resource, so the UI shows a loading box
                // during the wait.
                if (isShowLoading)
                {
                    #region expandActions Action<CustomMetroForm>
                    Action<CustomMetroForm> expandActions =
                            new Action<CustomMetroForm>(s =>
                            {
                                task.Value.Wait(timeout);
                            });
                    #endregion
                    new ProgressForm(expandActions, TextResourceUtils.GetResourceByResourceName("Loading")).ShowDialog();
                }
                else
                    task.Value.Wait(timeout);
            }
        }


        /// <summary>
        /// Starts a background sync for every non-user shelf of the bookshelf, while guests get no
        /// sync at all. The outer task runs on PriorityScheduler.Lowest and walks the shelves in
        /// order. For each shelf it either waits for an already running sync of that shelf or
        /// registers a new inner task under _lock. It finally waits for all registered tasks, which
        /// is what WaitSyncComplete() observes.
        /// </summary>
        public void StartSyncThread(BookShelfResponse bookShelf)
        {
            if (MasterServices.SessionManager.IsGuest)
            {
                return;
            }

            _syncTask = Task.Factory.StartNew(() =>
                                              {
                                                  foreach (ShelfInfo shelf in bookShelf.shelves)
                                                  {
                                                      // The delay runs before every shelf, so a bookshelf
                                                      // with 4 shelves spends at least 2 s in delays
                                                      // alone.
                                                      Task.Delay(500).Wait(); // wait for splash screen hide
                                                      // If this shelf is already syncing, the loop blocks
                                                      // until that task ends and then moves on without
                                                      // starting a second sync for it.
                                                      if (lstTasks.Keys.Contains(shelf.id.ToString()))
                                                      {
                                                          lstTasks.First(x => x.Key.Equals(shelf.id.ToString())).Value.Wait();
                                                      }
                                                      else
                                                      {
                                                          lock (_lock)
                                                          {
                                                              // The check is repeated under the lock because
                                                              // another thread may have registered the same shelf
                                                              // between the unlocked check and taking the lock.
                                                              if (lstTasks.Keys.Contains(shelf.id.ToString()))
                                                              {
                                                                  continue;
                                                              }

                                                              // User-type shelves are left out here, so only the
                                                              // other shelf types are synced by this path.
                                                              if(shelf.shelf_type == ShelfInfo.USER_SHELF_TYPE)
                                                              {
                                                                  continue;
                                                              }
                                                              // The key uses the same string form of the id as the
                                                              // lookups above. The stored task is the
                                                              // continuation, which runs whether the inner task
                                                              // succeeds or faults, so waiting on the entry also
                                                              // waits for its removal.
                                                              lstTasks.Add(shelf.id + "", Task.Factory.StartNew(() =>
                                                                                                                {
                                                                                                                    Stopwatch stopWatch = new Stopwatch();
                                                                                                                    stopWatch.Start();

                                                                                                                    // The lock above guards only the registration, and
                                                                                                                    // this body runs on the task after the lock is
                                                                                                                    // released. It collects this shelf's pending local
                                                                                                                    // changes, and UnSafeSync then posts them and stores
                                                                                                                    // the server's markers.
                                                                                                                    IEnumerable<BookMarkPost> bookMarkPosts =
                                                                                                                            GetAllBookMarks(
                                                                                                                                            shelf.id);

                                                                                                                    // bookShelf.srvat is parsed with int.Parse, so a
                                                                                                                    // non-numeric value throws FormatException inside
                                                                                                                    // the task, and the continuation still removes the
                                                                                                                    // entry.
                                                                                                                    UnSafeSync(bookMarkPosts.ToList(),
                                                                                                                               bookShelf.docs,
                                                                                                                               shelf.id + "",
                                                                                                                               int.Parse(bookShelf.srvat));

                                                                                                                }).ContinueWith(t => lstTasks.Remove(shelf.id + "")));
                                                          }
                                                      }

                                                  }
                                                  // Snapshots the tasks still in lstTasks; finished
                                                  // ones have already removed themselves. The outer
                                                  // task therefore completes only after every shelf
                                                  // sync it found has ended.
                                                  Task.WaitAll(lstTasks.Select(x => x.Value).ToArray());
                                              }, CancellationToken.None, TaskCreationOptions.None, PriorityScheduler.Lowest);
        }

        /// <summary>
        /// Syncs one document against each given shelf in turn, on the caller's thread. Each shelf
        /// sends its own pending markers and keeps only the server's markers for this document. The
        /// boolean result of each shelf is discarded, and guests return with nothing done.
        /// </summary>
        public void StartSyncDoc(List<ShelfInfo> shelves,DocumentResponse doc, string srvat)
        {
            if(MasterServices.SessionManager.IsGuest)
            {
                return;
            }
            foreach (ShelfInfo shelf in shelves)
            {
                IEnumerable<BookMarkPost> bookMarkPosts = GetAllBookMarks(shelf.id);

                UnSafeSyncDoc(bookMarkPosts.ToList(),doc,shelf.id + "",int.Parse(srvat));
            }
        }

        /// <summary>
        /// Single-shelf form of StartSyncDoc that reports whether the server's markers were
        /// written. Guests get true. The result is false when the server returns null, when the
        /// returned list is empty, or when parsing clears the save flag in SaveBookmarkOfDoc.
        /// </summary>
        public bool StartSyncDocAtShelf(int shelf_id, DocumentResponse doc, string srvat)
        {
            if (MasterServices.SessionManager.IsGuest)
            {
                return true;
            }
            IEnumerable<BookMarkPost> bookMarkPosts = GetAllBookMarks(shelf_id);

            return UnSafeSyncDoc(bookMarkPosts.ToList(), doc, "" + shelf_id, int.Parse(srvat));
        }

        /// <summary>
        /// Builds the posts for a shelf's pending local changes; only rows with Synced == 0 are
        /// sent. Because the method is an iterator, the database read happens when the caller
        /// enumerates it, which callers do with ToList. Paths take the form file key / mark type /
        /// id.
        /// </summary>
        internal IEnumerable<BookMarkPost> GetAllBookMarks(int shelfId)
        {
            // The whole marker table is loaded and then filtered in memory by comparing Shelf_id
            // with the id in string form, e.g. shelf 7 matches rows whose Shelf_id is "7".
            List<DocDrive_Windows.Database.DbAllMarker> markersList =
                    MasterServices.DataContextService.SafeCall(()=>DBHelper.GetCurrentContext().DbAllMarkers.ToList().Where(m=>m.Shelf_id == "" + shelfId).ToList());
            if (markersList.Count>0)
            {
                foreach (DocDrive_Windows.Database.DbAllMarker marker in markersList.Where(m => m.Synced == 0).ToList())
                {
                    BookMarkPost bookMarkPost = new BookMarkPost
                                                {
                                                    key = marker.File_key
                                                };
                    // Deleted rows are sent with an empty value. Their path ends in the page
                    // number for pagemarks and in Key_path otherwise, e.g. a deleted pagemark on
                    // page 5 of file "k1" gives "k1/pagemark/5". The continue skips the type
                    // branches below.
                    if (marker.Deleted == 1)
                    {
                        if (marker.Mark_type == BookMarkType.pagemark.ToString())
                        {
                            bookMarkPost.path = marker.File_key + "/" + marker.Mark_type + "/" + marker.Page_number;

                        }
                        else
                        {
                            bookMarkPost.path = marker.File_key + "/" + marker.Mark_type + "/" + marker.Key_path;
                        }
                        bookMarkPost.value = "";
                        yield return bookMarkPost;
                        continue;
                    }
                    // A live pagemark is sent as a serialized ValPageMark holding its text and
                    // page label. text_base64 is copied only when the stored value is not null.
                    if (marker.Mark_type == BookMarkType.pagemark.ToString())
                    {
                        bookMarkPost.path = marker.File_key + "/" + marker.Mark_type + "/"+ marker.Page_number;
                        ValPageMark markP = new ValPageMark()
                                            {
                                                text = marker.Text,
                                                pagelabel = marker.Page_lable
                                            };
                        if (marker.text_base64 != null)
                        {
                            markP.text_base64 = (int)marker.text_base64;
                        }
                        bookMarkPost.value = JParser.SerializeObject(markP);

                    }
                    else if (marker.Mark_type == BookMarkType.marker.ToString())
                    {
                        continue;
                    }
                    else if (marker.Mark_type == BookMarkType.fdf.ToString())
                    {
                        // When Key_path is null, the post is still yielded, carrying only its key.
                        if (marker.Key_path != null)
                        {
                            bookMarkPost.path = marker.File_key + "/" + marker.Mark_type + "/" + marker.Key_path;
                            // atstring is sent unchanged; SaveBookmark stores the server's base64
                            // FDF data in this same column.
                            bookMarkPost.value = marker.atstring;
                        }
                    }
                    else if (marker.Mark_type == BookMarkType.shape.ToString())
                    {
                        // Shape rows are sent as a serialized ValShape with rectangle, points,
                        // color, pattern and font. Font settings fall back to not bold, not italic
                        // and size 12 when the stored values are null.
                        bookMarkPost.path = marker.File_key + "/" + marker.Mark_type + "/" + marker.Key_path;
                        ValShape _shape = new ValShape()
                                            {
                                                rect = marker.rect,
                                                text = marker.Text
                                            };
                        _shape.text_base64 = (int)marker.text_base64;

                        _shape.page = (int)marker.Page_number;
                        _shape.pageLabel = marker.Page_lable;
                        _shape.pnt1 = marker.pnt1;
                        _shape.pnt2 = marker.pnt2;

                        if (marker.pattern != null) _shape.pattern = (int)marker.pattern;
                        if (marker.Color_type != null) _shape.color = (int)marker.Color_type;
                        _shape.points = marker.points;
                        _shape.key = marker.Key_path;
                        _shape.font_bold = marker.font_bold ?? false;
                        _shape.font_italic = marker.font_italic ?? false;
                        _shape.font_size = marker.font_size ?? 12;

                        bookMarkPost.value = JParser.SerializeObject(_shape);
                    }

                    yield return bookMarkPost;
                }
            }

        }


        /// <summary>
        /// Sync bookmark after reload documents
        /// </summary>
        /// <param name="e">The sync event.</param>
        public async void OnEventHandler(SyncEvent e)
        {
            // Equivalent to a dictionary lookup by shelf id; the result is null when this shelf
            // has had no earlier event. The indexer on the following lines then adds or replaces
            // the entry.
            CancellationTokenSource cts = 
                _lstCancellationTokenSources.Where(x => x.Key.Equals(e.ShelfId))
                .Select(x => x.Value).FirstOrDefault();
            if(cts != null)
                cts.Cancel();
            cts = new CancellationTokenSource();
            _lstCancellationTokenSources[e.ShelfId] = cts;
            await SyncBookMarkAsync(e.BookMarks, e.Docs, e.ShelfId, e.Srvat, cts);
        }

        /// <summary>
        /// Syncs the book mark async.
        /// </summary>
        /// <param name="eBookMarks">The e book marks.</param>
        /// <param name="eDocs">The documents</param>
        /// <param name="eShelfId">The e shelf id.</param>
        /// <param name="eSrvat">The e srvat.</param>
        /// <param name="calCancellationToken">The cal cancellation token.</param>
        /// <returns>Task.</returns>
        public async Task SyncBookMarkAsync(List<BookMarkPost> eBookMarks, List<DocumentResponse> eDocs, string eShelfId, int eSrvat, CancellationTokenSource calCancellationToken = null)
        {
            // Without a caller-supplied source, a fresh one is made that nothing else can cancel.
            if (calCancellationToken == null)
                calCancellationToken = new CancellationTokenSource();
            await Task.Factory.StartNew(() => { SyncBookMark(eBookMarks, eDocs, eShelfId, eSrvat, calCancellationToken); }, calCancellationToken.Token);
        }

        /// <summary>
        /// Syncs the book mark.
        /// </summary>
        /// <param name="eBookMarks">The e book marks.</param>
        /// <param name="eDocs">The documents</param>
        /// <param name="eShelfId">The e shelf id.</param>
        /// <param name="eSrvat">The e srvat.</param>
        /// <param name="calCancellationToken">The cal cancellation token.</param>
        public void SyncBookMark(List<BookMarkPost> eBookMarks, List<DocumentResponse> eDocs, string eShelfId, int eSrvat, CancellationTokenSource calCancellationToken = null)
        {
            lock (_lock)
            {
                UnSafeSync(eBookMarks, 
                    eDocs, 
                    eShelfId, 
                    eSrvat, 
                    calCancellationToken);
            }
        }

        /// <summary>
        /// Syncs the unsafe.
        /// </summary>
        /// <param name="eBookMarks">The e book marks.</param>
        /// <param name="eDocs">The e docs.</param>
        /// <param name="eShelfId">The e shelf id.</param>
        /// <param name="eSrvat">The e srvat.</param>
        /// <param name="calCancellationToken">The cal cancellation token.</param>
        private void UnSafeSync(List<BookMarkPost> eBookMarks, List<DocumentResponse> eDocs,
                                string eShelfId, int eSrvat, CancellationTokenSource calCancellationToken = null)
        {
            string _strURL = APIManager.GetServerURL() + BookmarkPath;

            BookMarkPostResponse bmPost = new BookMarkPostResponse
                                          {
                                              list = eBookMarks,
                                              shelf_id = eShelfId,
                                              srvat = eSrvat
                                          };
            string jsonStr = JParser.SerializeObject(bmPost);

            // In RestSharp, a RequestBody parameter's Name is taken as the body's content type,
            // hence "application/json" in the Name field.
            List<Parameter> paraLst =
                    new List<Parameter>
                    {
                        new Parameter
                        {
                            Type = ParameterType.RequestBody,
                            Value = jsonStr,
                            Name = "application/json"
                        }
                    };
            // A null result is treated as a failed request, and the sync ends with no local
            // changes.
            BookMarkResponse result = APIManager.SyncBookmark(null, paraLst, _strURL, Method.POST, "application/json", eShelfId);

            if (result == null)
            {
                return;
            }

            if (calCancellationToken != null && calCancellationToken.Token.IsCancellationRequested)
            {
                return;
            }

            // Checks whether any ProgressForm is already open; if one is, the save runs directly
            // on this thread instead of opening a second loading box.
            bool _blIsLoading = false;
            foreach (var form in System.Windows.Forms.Application.OpenForms)
            {
                if (form is ProgressForm)
                    _blIsLoading = true;
            }
            // Under Mono (X11) the sync saves without its loading box: a modal box from the sync's background thread
            // takes the program's windows from their UI thread.
            if (_blIsLoading || Environment.OSVersion.Platform != PlatformID.Win32NT)
                SaveBookmark(result, eDocs);
            else
            {
                #region expandActions Action<CustomMetroForm>
                Action<CustomMetroForm> expandActions =
                        new Action<CustomMetroForm>(dialog =>
                                                    {
                                                        SaveBookmark(result, eDocs);
                                                    });
                #endregion
                // Otherwise the save runs as the action of a new modal ProgressForm, and
                // ShowDialog holds this background thread until the form closes.
                new ProgressForm(expandActions, TextResourceUtils.GetResourceByResourceName("Loading")).ShowDialog();
            }
        }

        /// <summary>
        /// Saves the bookmark.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="docs">The documents</param>
        private void SaveBookmark(BookMarkResponse response, IEnumerable<DocumentResponse> docs)
        {
            bool isExits;
            DocumentResponse documentResponse = null;
            if(response == null) { return; }
            if (response.list == null || response.list.Count == 0) { return; }
            MasterServices.DataContextService.SafeCall(()=> 
            {
                List<DocDrive_Windows.Database.DbAllMarker> listMarker = new List<DocDrive_Windows.Database.DbAllMarker>();
                // This is a deferred query over DownloadAll.Instance.bookShelf, so it is
                // re-evaluated at each Contains call and yields the ids of non-user shelves.
                // int.Parse on the entry's shelf_id throws FormatException for a non-numeric id.
                var sharedShelfID = DownloadAll.Instance.bookShelf.shelves.Where(n => n.shelf_type != ShelfInfo.USER_SHELF_TYPE)
                        .Select(x=>x.id);
                foreach (var bookMark in response.list)
                {
                    isExits = false;
                    documentResponse = null;
                    bool _blIsInvalidPath = false;
                    if (!string.IsNullOrEmpty(bookMark.path) && sharedShelfID.Contains(int.Parse(bookMark.shelf_id)))
                    {
                        DocDrive_Windows.Database.DbAllMarker newMarker = new DocDrive_Windows.Database.DbAllMarker();
                        string shelfId = "";
                        // Finds the document with the entry's key and accepts it only when its
                        // file exists under BOOK_DIR with exactly doc.size bytes. For example, a
                        // 1048576-byte document with only 500000 bytes on disk is skipped, and its
                        // entry is dropped.
                        foreach (DocumentResponse doc in docs)
                        {
                            if (doc.key != bookMark.key) continue;
                            newMarker.File_name = doc.name;
                            documentResponse = doc;
                            if (File.Exists(CommonConst.BOOK_DIR + doc.file) && (new FileInfo(CommonConst.BOOK_DIR + doc.file)).Length == doc.size)
                            {
                                // Rows are filed under the document's source shelf when it has
                                // one, otherwise under the entry's shelf. A document copied from
                                // shelf 3 into shelf 9 therefore gets its rows stored as shelf
                                // "3".
                                shelfId = doc.source_shelf_id != null ? doc.source_shelf_id.ToString() : bookMark.shelf_id;
                                isExits = true;
                                break;
                            }
                        }

                        if (isExits)
                        {
                            newMarker.Deleted = 0;
                            List<string> path =
                                    bookMark.path.Split('/').ToList();
                            newMarker.Shelf_id = shelfId;
                            newMarker.Mark_type = path[1];
                            if (path[1] == DocConfig.BookMarkType.pagemark.ToString())
                            {

                                newMarker.Page_number = int.Parse(path[2]);
                                ValPageMark valPageMark =
                                        JParser.toObject<ValPageMark>(
                                                                      bookMark.value,
                                                                           _blIsInvalidPath);
                                // When the value cannot be parsed into a ValPageMark, the entry is
                                // skipped and no row is added.
                                if (valPageMark == null)
                                {
                                    continue;
                                }
                                newMarker.Page_lable = valPageMark.pagelabel;
                                newMarker.Text = valPageMark.text;
                                newMarker.text_base64 = valPageMark.text_base64;
                                newMarker.Synced = 1;
                            }

                            else if (path[1] == BookMarkType.shape.ToString())
                            {
                                ValShape valShape =
                                        JParser.toObject<ValShape>(
                                                                   bookMark.value,
                                                                           _blIsInvalidPath);
                                if (valShape == null)
                                {
                                    continue;
                                }
                                newMarker.Page_number = valShape.page;
                                newMarker.Color_type = valShape.color;
                                newMarker.Text = valShape.text;
                                newMarker.Page_lable = valShape.pageLabel;
                                newMarker.Key_path = path[2];
                                newMarker.rect = valShape.rect;
                                newMarker.text_base64 = valShape.text_base64;
                                newMarker.pattern = valShape.pattern;
                                newMarker.pnt1 = valShape.pnt1;
                                newMarker.pnt2 = valShape.pnt2;
                                newMarker.font_bold = valShape.font_bold;
                                newMarker.font_italic = valShape.font_italic;
                                newMarker.font_size = valShape.font_size;
                                newMarker.Synced = 1;
                                if (valShape.points != null)
                                {
                                    newMarker.points = valShape.points;
                                }
                                // A shape with no page label gets one computed from the document
                                // and its page index.
                                if (string.IsNullOrEmpty(newMarker.Page_lable))
                                {
                                    newMarker.Page_lable = TextPageUtils.GetPageLabelFromDocAndIndex(documentResponse, valShape.page);
                                }
                            }
                            else if (path[1] == BookMarkType.marker.ToString())
                            {
                                // Server entries of the marker type are never stored here; marker
                                // rows come from the fdf expansion instead.
                                continue;
                            }

                            else if (path[1] == BookMarkType.fdf.ToString())
                            {
                                // The matched document is handed to SaveMarkInfo before the fdf
                                // row itself is built; SaveMarkInfo also removes that document's
                                // markers through FdfUtils.
                                if (documentResponse != null && bookMark.value != null)
                                {
                                    SaveMarkInfo(documentResponse, bookMark);
                                }
                                string atstring = bookMark.value;
                                if(atstring == null)
                                {
                                    continue;
                                }
                                try
                                {
                                    // The row keeps the base64 FDF data, with Key_path taken from
                                    // the third path segment and text_base64 set to 1.
                                    newMarker.atstring = atstring;

                                    newMarker.Key_path = path[2];
                                    newMarker.Synced = 1;
                                    newMarker.text_base64 = 1;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex);
                                }


                            }


                            // Every stored row carries the entry's file key; rows in the marker
                            // branch never reach this point.
                            newMarker.File_key = bookMark.key;
                            listMarker.Add(newMarker);
                        }
                    }

                }

                // These are the rows to be replaced: every non-fdf row on a shelf named in the
                // reply, except marker rows that are not deleted. Fdf rows are handled separately
                // below through the tracked Local set.
                var currentListMaker = 
                        DBHelper.GetCurrentContext().DbAllMarkers
                        .ToList().Where(
                                        x =>
                                        x.Mark_type != "fdf" && (x.Mark_type != BookMarkType.marker.ToString() || x.Deleted == 1)
                                        && response.list.Select(s=>s.shelf_id).Contains(x.Shelf_id)).ToList();

                listMarker.RemoveAll(n => n.Mark_type == BookMarkType.marker.ToString());
                // Removals and additions are only tracked here, and nothing reaches the database
                // until SaveChanges below.
                DBHelper.GetCurrentContext().DbAllMarkers.RemoveRange(currentListMaker);
                DBHelper.GetCurrentContext().DbAllMarkers.AddRange(listMarker);

                // Local holds the tracked rows, including rows just added and excluding those
                // marked for removal. Fdf rows are grouped by Key_path and shelf, and only the
                // last row of each group is kept.
                var fdfList =
                        DBHelper.GetCurrentContext().DbAllMarkers.Local.Where(
                                                                              n =>
                                                                              n.Mark_type ==
                                                                              BookMarkType.fdf.ToString())
                                .GroupBy(n => new { n.Key_path, n.Shelf_id })?.ToList()?.Select(
                                                                                                g => g.Last())?.ToList();

                // Kept fdf rows are narrowed to non-user shelves; int.Parse on Shelf_id throws for
                // a non-numeric value.
                fdfList = fdfList.Where(n => sharedShelfID.Contains(int.Parse(n.Shelf_id))).ToList();

                var fdfDelete =
                        DBHelper.GetCurrentContext().DbAllMarkers.Local.Where(
                                                                              n =>
                                                                              n.Mark_type ==
                                                                              BookMarkType.fdf.ToString());
                // Every tracked fdf row is marked for removal, and only the kept ones are added
                // back on the next step, so at most one fdf row per Key_path and shelf pair
                // remains.
                DBHelper.GetCurrentContext().DbAllMarkers.RemoveRange(fdfDelete);



                DBHelper.GetCurrentContext().DbAllMarkers.AddRange(fdfList);

                // Among rows that are neither fdf nor pagemark, each Key_path shared by more than
                // one row loses the last row of its group. For example, two rows sharing Key_path
                // "s7" leave one.
                var deleteResource =
                        DBHelper.GetCurrentContext().DbAllMarkers.Local.Where(
                                                                              n =>
                                                                              n.Mark_type !=
                                                                              BookMarkType.fdf.ToString() && n.Mark_type !=
                                                                              BookMarkType.pagemark.ToString())
                                .GroupBy(n => n.Key_path)?.ToList()?.Where(n => n.Count() > 1)?.ToList()?.Select(
                                                                                                g => g.Last())?.ToList();


                DBHelper.GetCurrentContext().DbAllMarkers.RemoveRange(deleteResource);

                // Marker rows of any file that still has a kept fdf row are removed; the expansion
                // step that follows inserts marker rows built from that file's FDF highlights.
                var markerDocDelete =
                        DBHelper.GetCurrentContext().DbAllMarkers.Local.Where(
                                                                              n => 
                                                                              n.Mark_type == BookMarkType.marker.ToString() && fdfList.Any(f => f.File_key == n.File_key));
                DBHelper.GetCurrentContext().DbAllMarkers.RemoveRange(markerDocDelete);

                DBHelper.GetCurrentContext().SaveChanges();

                // Expansion runs only when an fdf row is still tracked after saving, and it runs
                // inside the same SafeCall.
                if (DBHelper.GetCurrentContext().DbAllMarkers.Local.Any(n => n.Mark_type == BookMarkType.fdf.ToString()))
                {
                    expandFDFAndSaveMarkerInDB();
                }

            }, PriorityScheduler.AboveNormal);
        }


        /// <summary>
        /// Sends the same request as UnSafeSync, but stores only the reply entries for one
        /// document, with no loading box. It returns false when the reply is null or the token was
        /// cancelled before saving; otherwise it returns SaveBookmarkOfDoc's result.
        /// </summary>
        private bool UnSafeSyncDoc(List<BookMarkPost> eBookMarks, DocumentResponse doc,
            string eShelfId, int eSrvat, CancellationTokenSource calCancellationToken = null)
        {
            string _strURL = APIManager.GetServerURL() + BookmarkPath;

            BookMarkPostResponse bmPost = new BookMarkPostResponse
                                          {
                                              list = eBookMarks,
                                              shelf_id = eShelfId,
                                              srvat = eSrvat
                                          };
            string jsonStr = JParser.SerializeObject(bmPost);

            List<Parameter> paraLst =
                    new List<Parameter>
                    {
                        new Parameter
                        {
                            Type = ParameterType.RequestBody,
                            Value = jsonStr,
                            Name = "application/json"
                        }
                    };
            BookMarkResponse result = APIManager.SyncBookmark(null, paraLst, _strURL, Method.POST, "application/json", eShelfId);

            if (result != null)
            {
                if (calCancellationToken == null || !calCancellationToken.Token.IsCancellationRequested)
                {
                    return SaveBookmarkOfDoc(eShelfId, result, doc);
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes every marker row for the document's key on all shelves and saves. Rows with a
        /// null File_key are never loaded, and SaveChanges runs only when at least one row with a
        /// key exists.
        /// </summary>
        public static void removeBookmarkDoc(DocumentResponse doc)
        {
            MasterServices.DataContextService.SafeCall(() =>
            {
                List<DocDrive_Windows.Database.DbAllMarker> all_markers =
                            DBHelper.GetCurrentContext().DbAllMarkers.Where(x => x.File_key != null).ToList();
                if(all_markers.Any())
                {
                    List<DocDrive_Windows.Database.DbAllMarker> eliminated =
                        all_markers.Where(x => x.File_key.Equals(doc.key)).ToList();
                    DBHelper.GetCurrentContext().DbAllMarkers.RemoveRange(eliminated);
                    DBHelper.GetCurrentContext().SaveChanges();
                }
            });
        }

        /// <summary>
        /// Saves the book mark.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="doc">The documents</param>
        private bool SaveBookmarkOfDoc(string eShelfId, BookMarkResponse response, DocumentResponse doc)
        {
            if (response == null) { return false; }
            bool save = true;
            if (response.list == null || response.list.Count == 0) { return false; }

            MasterServices.DataContextService.SafeCall(() =>
            {
                List<DocDrive_Windows.Database.DbAllMarker> listMarker = new List<DocDrive_Windows.Database.DbAllMarker>();
                bool isExits;
                foreach (var bookMark in response.list)
                {
                    isExits = false;
                    bool _blIsInvalidPath = false;
                    // Entries with an empty value, which is the form GetAllBookMarks uses for
                    // deletions, produce no row here.
                    if (bookMark.value != "" && !string.IsNullOrEmpty(bookMark.path))
                    {
                        DocDrive_Windows.Database.DbAllMarker newMarker = new DocDrive_Windows.Database.DbAllMarker();
                        if (doc.key == bookMark.key && bookMark.shelf_id.Equals(eShelfId))
                        {
                            newMarker.File_name = doc.name;
                            if (File.Exists(CommonConst.BOOK_DIR + doc.file) &&
                                (new FileInfo(CommonConst.BOOK_DIR + doc.file)).Length == doc.size)
                            {
                                isExits = true;
                            }
                        }

                        if (isExits)
                        {
                            newMarker.Deleted = 0;
                            List<string> path =
                                    bookMark.path.Split('/').ToList();
                            // Unlike SaveBookmark, rows are filed under the entry's own shelf id,
                            // not the document's source shelf.
                            newMarker.Shelf_id = bookMark.shelf_id;
                            newMarker.Mark_type = path[1];
                            if (BookMarkType.pagemark.ToString() == path[1])
                            {

                                newMarker.Page_number = int.Parse(path[2]);
                                ValPageMark valPageMark =
                                        JParser.toObject<ValPageMark>(
                                                                      bookMark.value, ref save,
                                                                           _blIsInvalidPath);
                                if (valPageMark != null)
                                {
                                    newMarker.Page_lable = valPageMark.pagelabel;
                                    newMarker.Text = valPageMark.text;
                                    newMarker.text_base64 = valPageMark.text_base64;
                                    newMarker.Synced = 1;
                                }

                                // Stopping here leaves save false, so the replace step below is
                                // skipped and the local rows stay as they were.
                                if (save == false)
                                    break;
                            }

                            else if (BookMarkType.shape.ToString() == path[1])
                            {
                                ValShape valShape =
                                        JParser.toObject<ValShape>(
                                                                   bookMark.value, ref save,
                                                                           _blIsInvalidPath);
                                if (valShape == null)
                                {
                                    continue;
                                }
                                newMarker.Page_number = valShape.page;
                                newMarker.Color_type = valShape.color;
                                newMarker.Text = valShape.text;
                                newMarker.Page_lable = valShape.pageLabel;
                                newMarker.Key_path = path[2];
                                newMarker.rect = valShape.rect;
                                newMarker.text_base64 = valShape.text_base64;
                                newMarker.pattern = valShape.pattern;
                                newMarker.pnt1 = valShape.pnt1;
                                newMarker.pnt2 = valShape.pnt2;
                                newMarker.font_bold = valShape.font_bold;
                                newMarker.font_italic = valShape.font_italic;
                                newMarker.font_size = valShape.font_size;
                                newMarker.Synced = 1;
                                if (valShape.points != null)
                                {
                                    newMarker.points = valShape.points;
                                }
                                if (save == false)
                                    break;
                            }

                            else if (path[1] == BookMarkType.marker.ToString())
                            {
                                continue;
                            }

                            else if (path[1] == BookMarkType.fdf.ToString())
                            {
                                if (doc != null && bookMark.value != null)
                                {
                                    // Runs the same FDF merge as in SaveBookmark, including
                                    // FdfUtils removing this document's markers for its shelves.
                                    SaveMarkInfo(doc, bookMark);
                                }
                                string atstring = bookMark.value;
                                if (atstring == null)
                                {
                                    continue;
                                }
                                try
                                {
                                    newMarker.atstring = atstring;
                                    newMarker.Key_path = path[2];
                                    newMarker.text_base64 = 1;
                                    newMarker.Synced = 1;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex);
                                }
                                if (save == false)
                                    break;
                            }


                            newMarker.File_key = bookMark.key;
                            listMarker.Add(newMarker);
                        }
                    }

                }

                // Collects every row except marker rows that are not deleted, across all shelves,
                // fdf rows included. It is narrowed below to this document and the reply's
                // shelves.
                var currentListMaker =
                        DBHelper.GetCurrentContext().DbAllMarkers
                        .ToList().Where(
                                        x =>
                                        x.Mark_type != BookMarkType.marker.ToString()
                                        || x.Deleted == 1).ToList();

                // The old rows are replaced only when every parse succeeded; the removal, the
                // addition and SaveChanges happen together.
                if (save)
                {
                    List<DocDrive_Windows.Database.DbAllMarker> markerDeleteList = new List<DocDrive_Windows.Database.DbAllMarker>();
                    if (currentListMaker.Any())
                    {
                        markerDeleteList.AddRange(currentListMaker.Where(x => x.File_key == doc.key && response.list.Select(s => s.shelf_id).Contains(x.Shelf_id)));
                    }
                    DBHelper.GetCurrentContext().DbAllMarkers.RemoveRange(markerDeleteList);
                    DBHelper.GetCurrentContext().DbAllMarkers.AddRange(listMarker);
                    DBHelper.GetCurrentContext().SaveChanges();
                }
            }, PriorityScheduler.AboveNormal);
            return save;
        }

        /// <summary>
        /// Createa pdf file with opening doc annotation and save to fdf file
        /// </summary>
        /// <param name="documentResponse"></param>
        /// <param name="bookMark"></param>
        private void SaveMarkInfo(DocumentResponse documentResponse, BookMark bookMark)
        {
            FileStream stream = null;
            Document mDoc = null;
            // The stream is fetched through FileStreamManager with the entry's key. If the
            // document cannot be loaded, the method returns before touching the database.
            stream = FileStreamManager.GetFileStream(CommonConst.BOOK_DIR + documentResponse.file, FileMode.Open, bookMark.key);
            mDoc = new Document();
            if (!mDoc.Load(stream, "", 0))
                return;

            int pageCount = 0;
            // Temporary names are built from DateTime.Now.Ticks, a marker string and the file
            // name. For file "a.pdf" at tick T this gives "Tpdfa.pdf", "Ta.fdf" and "Tfdfa.pdf".
            // Each name reads Ticks separately, so their prefixes may differ.
            string strDirtyFile = CommonConst.BOOK_DIR + DateTime.Now.Ticks +
                                              "pdf" +
                                              documentResponse.file;

            string strDirtyFileFDF = CommonConst.BOOK_DIR + DateTime.Now.Ticks +
                                                 documentResponse.file.Replace(".pdf", ".fdf");
            string strExportFile = CommonConst.BOOK_DIR + DateTime.Now.Ticks +
                                               "fdf" +
                                               documentResponse.file;

            // The loaded document is written to the temporary copy, and the original stream is
            // closed right away, so the merge below touches only the copy.
            mDoc.SaveToFile(strDirtyFile, 4u, null);
            mDoc.Close();
            FileStreamManager.CloseFileStream((CustomFileStream)stream);
            
            //remove from DB
            FdfUtils.RemoveMarkerFromDB(documentResponse, bookMark.shelf_id);
            if (documentResponse.source_shelf_id != null)
            {
                FdfUtils.RemoveMarkerFromDB(documentResponse, documentResponse.source_shelf_id.ToString());
            }

            // Convert.FromBase64String throws FormatException when the value is not base64, which
            // ends the call before any merge; the database removal above has already run.
            var bytes = Convert.FromBase64String(bookMark.value);
            FileStream fileFdfServerStream = new FileStream(strDirtyFileFDF, FileMode.Create, FileAccess.Write);
            fileFdfServerStream.Write(bytes, 0, bytes.Length);
            fileFdfServerStream.Close();

            FSDKobject ofDocumentDirty = new FSDKobject();

            ofDocumentDirty.openPDFFile(strDirtyFile);
            PDFReader_Demo_CSharp.BLLayer.PDF.Document DocDirty = ofDocumentDirty.getDocument();

            pageCount = ofDocumentDirty.getDocument().GetPageCount();
            // The decoded FDF is merged into the copy, which is saved as the export file.
            // pageCount is read from the copy before the merge and bounds the page scan below.
            ofDocumentDirty.FDFFileToDocument(strDirtyFileFDF, DocDirty);
            ofDocumentDirty.SavePDFFile(strExportFile);
            ofDocumentDirty.CloseDocumentAndFile();


            // The FDF file and the unmerged copy are deleted now; the export file is kept until
            // the scan ends.
            FileUtils.deleteFileSafety(strDirtyFileFDF);
            FileUtils.deleteFileSafety(strDirtyFile);

            Document mDoc1 = new Document();
            // If the merged export cannot be loaded, it is closed and deleted, and the scan is
            // skipped.
            if (!mDoc1.LoadFromFilePath(strExportFile))
            {
                mDoc1.Close();
                FileUtils.deleteFileSafety(strExportFile);
                return;
            }
            List<AnnotType> types = new List<AnnotType>();
            types.Add(AnnotType.e_TypeHighlight);

            string sharedShelf = documentResponse.source_shelf_id != null ? documentResponse.source_shelf_id.ToString() : bookMark.shelf_id;

            for (int i = 0; i < pageCount; i++)
            {
                Page page = mDoc1.LoadPage(i, 2u, null);
                if (page == null)
                {
                    continue;
                }

                int count = page.CountAnnots(types);

                for (int j = 0; j < count; j++)
                {
                    Highlight annot =
                            (Highlight)page.GetAnnot(types, j);

                    if (annot == null)
                    {
                        continue;
                    }

                    if (annot.GetContents() == null)
                    {
                        continue;
                    }

                    ValMarker valMarker = new ValMarker();
                    // Highlight contents are split on ':' and need at least three parts: part 1 is
                    // a color name, part 2 a range and the optional part 3 a page label.
                    string[] str = annot.GetContents().Split(':');
                    if (str.Count() > 2)
                    {

                        valMarker.page = i;

                        valMarker.pageLabel = str.Count() > 3 ? str[3] : (i + 1).ToString();
                        valMarker.range = str[2];
                        valMarker.point = annot.GetRect().Left + "," + annot.GetRect().Top;
                        switch (str[1].Trim())
                        {
                            case "Black":
                                valMarker.color = (int)ColorType.Black;
                                break;
                            case "Red":
                                valMarker.color = (int)ColorType.Red;
                                break;
                            case "Blue":
                                valMarker.color = (int)ColorType.Blue;
                                break;
                            case "Green":
                                valMarker.color = (int)ColorType.Green;
                                break;

                            default:
                                break;
                        }

                        valMarker.key = System.Guid.NewGuid().ToString();

                        valMarker.@string = Convert.ToBase64String(
                                                               System.Text.Encoding.UTF8
                                                                     .GetBytes
                                                                       (annot
                                                                           .GetSubject()));
                        valMarker.text_base64 = 1;

                    }



                }

            }

            // The export document is closed before its file is deleted.
            mDoc1.Close();
            FileUtils.deleteFileSafety(strExportFile);


            return;
        }


        /// <summary>
        /// Expands each tracked fdf row into marker rows. It merges the row's base64 FDF into a
        /// temporary copy of the document and inserts one marker per highlight annotation whose
        /// contents have at least three ':'-separated parts. Each row's File_key must match a
        /// document in DownloadAll.Instance.bookShelf.docs; otherwise _documentResponse is null and
        /// the file access throws.
        /// </summary>
        private void expandFDFAndSaveMarkerInDB()
        {
            // The fdf rows are snapshotted into an array, so marker inserts during the loop do not
            // change which rows are expanded.
            DocDrive_Windows.Database.DbAllMarker[] fdfList =
                        DBHelper.GetCurrentContext().DbAllMarkers.Local.Where(
                                                                              n =>
                                                                              n.Mark_type ==
                                                                              BookMarkType.fdf.ToString())
                                .ToArray();
            for (int index = 0; index < fdfList.Length; index++)
            {
                DocDrive_Windows.Database.DbAllMarker fdf = fdfList[index];
                {

                    Document mDoc1 = new Document();

                    DocumentResponse _documentResponse =
                            DownloadAll.Instance.bookShelf.docs.FirstOrDefault(
                                                                                             n =>
                                                                                             n.key ==
                                                                                             fdf.File_key);

                    DocDrive_Windows.Utils.CustomFileStream
                            stream = null;
                    // The document's stream comes from FileStreamManager, keyed by the document
                    // key, and is closed once the temporary copy is written.
                    stream = FileStreamManager.GetFileStream(CommonConst.BOOK_DIR + _documentResponse.file, FileMode.Open, _documentResponse.key);
                    if (stream == null) { 
                        GC.Collect();
                    }
                    // A text file named after the PDF plus ".txt" is read with
                    // TextPageUtils.ReadJson, keyed by the document key, when it exists.
                    string path = CommonConst.BOOK_DIR + _documentResponse.file + ".txt";
                    List<TextOnly> listTextOnly = new List<TextOnly>();
                    if (File.Exists(path))
                    {
                        TextPageUtils.ReadJson(path, _documentResponse.key);
                    }


                    mDoc1.Load(stream, "", 0);
                    int pageCount = 0;
                    string fileFdfServer = CommonConst.BOOK_DIR + DateTime.Now.Ticks +
                                                       _documentResponse.file.Replace(".pdf", ".fdf");
                    string strDirtyFile = CommonConst.BOOK_DIR + DateTime.Now.Ticks +
                                                      "pdf" +
                                                      _documentResponse.file;
                    string strExportFile = CommonConst.BOOK_DIR + DateTime.Now.Ticks +
                                                       "fdf" +
                                                       _documentResponse.file;


                    DocDrive_Windows.Database.DbDoc dbDoc = MasterServices.DataContextService.SafeCall(() =>
                    DBHelper.GetCurrentContext().DbDocs.ToList().FirstOrDefault(storedDoc => storedDoc.Key.Equals(_documentResponse.key)));

                    // The row's atstring is decoded as base64 and written to a temporary FDF file;
                    // a malformed value throws FormatException and stops the remaining rows.
                    var bytes = Convert.FromBase64String(fdf.atstring);
                    FileStream fileFdfServerStream = new FileStream(fileFdfServer, FileMode.Create, FileAccess.Write);
                    fileFdfServerStream.Write(bytes, 0, bytes.Length);
                    fileFdfServerStream.Close();

                    // The same copy, merge and export sequence as in SaveMarkInfo follows, and
                    // only the unmerged copy is deleted right after the merge.
                    mDoc1.SaveToFile(strDirtyFile, 4u, null);
                    mDoc1.Close();
                    FileStreamManager.CloseFileStream(stream);
                    if (dbDoc != null)
                    {
                        int lastPageOpened = dbDoc.Last_page_opened;
                        int lastPosition = dbDoc.Last_page_opened;
                    }
                    FSDKobject ofDocumentDirty = new FSDKobject();

                    ofDocumentDirty.openPDFFile(strDirtyFile);
                    PDFReader_Demo_CSharp.BLLayer.PDF.Document DocDirty = ofDocumentDirty.getDocument();

                    pageCount = ofDocumentDirty.getDocument().GetPageCount();
                    ofDocumentDirty.FDFFileToDocument(fileFdfServer, DocDirty);
                    ofDocumentDirty.SavePDFFile(strExportFile);
                    ofDocumentDirty.CloseDocumentAndFile();


                    FileUtils.deleteFileSafety(strDirtyFile);


                    int save_marker = 1;
                    mDoc1 = new Document();
                    mDoc1.LoadFromFilePath(strExportFile);

                    // Pages of the merged export are fetched through PageManagerUtils rather than
                    // loaded directly from the document.
                    PageManagerUtils manager = new PageManagerUtils(mDoc1);
                    if (save_marker == 0) return;
                    List<AnnotType> types = new List<AnnotType>();

                    types.Add(AnnotType.e_TypeHighlight);
                    string sharedShelf = _documentResponse.source_shelf_id != null ? _documentResponse.source_shelf_id.ToString() : fdf.Shelf_id;
                    for (int i = 0; i < pageCount; i++)
                    {
                        Page page = manager.GetPage(i);
                        if (page == null)
                        {
                            continue;
                        }

                        int count = page.CountAnnots(types);

                        for (int j = 0; j < count; j++)
                        {
                            Highlight annot =
                                    (Highlight)page.GetAnnot(types, j);

                            if (annot == null)
                            {
                                continue;
                            }

                            if (annot.GetContents() == null)
                            {
                                continue;
                            }

                            // Contents are split on ':'. For example, "x:Red:10-25:iv" gives color
                            // Red, range "10-25" and label "iv", while "x:Blue:3-8" on page index
                            // 4 gives label "5". Part 0 is not used, and an unknown color name
                            // leaves the color at its default.
                            string[] str = annot.GetContents().Split(':');
                            if (str.Count() > 2)
                            {
                                ValMarker valMarker = new ValMarker();
                                valMarker.page = i;
                                valMarker.pageLabel = str.Count() > 3 ? str[3] : (i + 1).ToString();
                                valMarker.range = str[2];
                                // The point is the annotation rectangle's left and top, joined as
                                // "left,top".
                                valMarker.point = annot.GetRect().Left + "," + annot.GetRect().Top;
                                switch (str[1].Trim())
                                {
                                    case "Black":
                                        valMarker.color = (int)ColorType.Black;
                                        break;
                                    case "Red":
                                        valMarker.color = (int)ColorType.Red;
                                        break;
                                    case "Blue":
                                        valMarker.color = (int)ColorType.Blue;
                                        break;
                                    case "Green":
                                        valMarker.color = (int)ColorType.Green;
                                        break;

                                    default:
                                        break;
                                }

                                // Each marker gets a fresh GUID key, so expanding the same FDF
                                // twice produces rows with different keys.
                                valMarker.key = System.Guid.NewGuid().ToString();

                                                                    // The highlight subject is stored as UTF-8 base64
                                                                    // with text_base64 set to 1; for example, the
                                                                    // subject "Hi" becomes "SGk=".
                                                                    valMarker.@string = Convert.ToBase64String(
                                                   System.Text.Encoding.UTF8.GetBytes(annot.GetSubject()));
                                                                    valMarker.text_base64 = 1;

                                // Markers are inserted under the fdf row's own shelf id.
                                MarkerUtils.InsertMarkerToDB(_documentResponse, fdf.Shelf_id, valMarker);
                            }



                        }

                    }

                    // The temporary FDF file and the merged export are deleted after each row, and
                    // the export document is closed first so its file can go.
                    FileUtils.deleteFileSafety(fileFdfServer);

                    mDoc1.Close();

                    FileUtils.deleteFileSafety(strExportFile);
                }
            }


        }
    }
}
