/*
 * Wraps the REST calls for bookshelves, user shelves and document expiry, and keeps the local
 * shelf store in step with the server. Before the bookshelf is fetched, LoadBookAndBookShelf
 * pushes pending local shelves through SyncUserShelf, and a failed sync makes the fetch run with
 * online set to false. Expiry checks post the shelf and document keys, and SetExpire handles the
 * result by deleting that document's markers and showing an error dialog. The shelf-editing
 * methods each send one JSON body parameter to a usershelf or shelves endpoint and return the raw
 * response. When a sync fails, SyncUserShelf saves the shelves locally; when it succeeds, it swaps
 * client ids for server ids.
 */
using Newtonsoft.Json;
using MasterServices = DocDrive_Windows.Service.MasterServices;
using DocDrive_Windows.Utils.Download;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.Database;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Utils;
using DocDrive_Windows.WebAPI.WebResponse;
using Parser;

namespace DocDrive_Windows.WebAPI
{
    public class BookshelfService
    {
        /// <summary>
        /// Relative path appended to the server URL; the query string is part of the constant.
        /// </summary>
        public static string BOOKSHELF_PATH = "param?branch_flag=1";
        public static string DOWNLOAD_BOOK_PATH = "download";
        /// <summary>
        /// Form field names used in the expiry-check request body.
        /// </summary>
        public static string CURRENT_SHELF_ID = "current_shelf_id";
        public static string CURRENT_BOOK_ID = "doc_key";
        public static string ORDER_BOOKSHELF = "order";
        public static string USERSHELF_PATH = "usershelf";
        /// <summary>
        /// Returns the parsed bookshelf and also passes it to callback; onFail receives two strings
        /// on failure. The online flag may be lowered by the sync step before it is forwarded.
        /// </summary>
        public static async Task<BookShelfResponse> LoadBookAndBookShelf(CustomMetroForm context, Action<BookShelfResponse> callback,
            Action<string, string> onFail, bool online = true)
        {
            if (online)
            {
                LocalDB usBookshelf = new LocalDB();
                // The shelves returned by getMidoukiShelves are sent to the server before the
                // fetch; when there are none, no sync call is made.
                List<ShelfInfo> mdShelf = usBookshelf.getMidoukiShelves();
                if (mdShelf.Count() > 0)
                {
                    // With isAdd false, a failed sync saves these shelves locally without giving
                    // any of them a new id, and the fetch then goes ahead with online false.
                    if (await SyncUserShelf(context, mdShelf, false) == null)
                    {
                        online = false;
                    }
                }
            }
                return await APIManager.CallAPIToObjectBackgroundAsyncForReflesh<BookShelfResponse>
                (
                    null,
                    null,
                    callback,
                    onFail,
                    APIManager.GetServerURL() + BOOKSHELF_PATH,
                    Method.GET,
                    "application/x-www-form-urlencoded",
                    online
                );
        }

        /// <summary>
        /// Guests get no check. The shelf id and document key are joined into a single body
        /// parameter, and the reply is handed to SetExpire.
        /// </summary>
        public static void VerifyExpiredDocument(CustomMetroForm context, string shelfId,
                     string documentId, bool isShowProcess, bool isValidWhenOffline)
        {

            if (MasterServices.SessionManager.IsGuest)
            {
                return;
            }

            List<string> parameters = new List<string>();
            string currentShelfIdData = APIManager.GetRequestParameterString(CURRENT_SHELF_ID, shelfId);
            parameters.Add(currentShelfIdData);
            string currentDocIdData = APIManager.GetRequestParameterString(CURRENT_BOOK_ID, documentId);
            parameters.Add(currentDocIdData);

            Parameter body = APIManager.BuildBodyParameter(parameters);
            List<Parameter> listparameters = new List<Parameter>();
            listparameters.Add(body);

            // CheckExpire also receives documentId and shelfId, and the callback is given the
            // document key and the parsed DocumentExpire.
            Action<CustomMetroForm, string, DocumentExpire> setExpiredStatus = SetExpire;

            APIManager.CheckExpire(context, listparameters, setExpiredStatus, Method.POST, 
                null, TextResourceUtils.GetResourceByResourceName("Loading"), 
                documentId, shelfId, isShowProcess, isValidWhenOffline);
     
        }

        /// <summary>
        /// Acts only when expired is exactly the string "True" (the comparison is case-sensitive);
        /// any other value leaves everything unchanged. The work runs on the form's UI thread when
        /// a context is given, and inline otherwise.
        /// </summary>
        private static void SetExpire(CustomMetroForm context, string documentKey, DocumentExpire docExprire)
        {
            Action<object[]> exe = (object[] par) => 
            {
                if (docExprire.expired.Equals("True"))
                {
                    MasterServices.BookshelfManager.AddOrUpdateExpiredItem(documentKey, DOCSTATUS.EXPIRED);
                    var deletedList = MasterServices.DataContextService.SafeCall(() =>
                      {
                          // Selects the markers of this document that are not flagged deleted;
                          // they are read in one SafeCall and removed in a second.
                          return DBHelper.GetCurrentContext().DbAllMarkers.ToList().Where(m => m.Deleted == 0 && m.File_key.Equals(documentKey)).OrderBy(o => o.File_key).ToList();
                      });

                    MasterServices.DataContextService.SafeCall(() =>
                    {
                        DBHelper.GetCurrentContext().DbAllMarkers.RemoveRange(deletedList);
                        DBHelper.GetCurrentContext().SaveChanges();
                    });

                    // A document with an expire_at date gets the "ExpiredDoc" message; one without
                    // it is reported with "docDeleted".
                    if (docExprire.expire_at != null)
                    {
                        ShowDocExpiredMessage("ExpiredDoc");
                    }
                    else
                    {
                        ShowDocExpiredMessage("docDeleted");
                    }
                }
            };

            if(context != null)
            {
                context.InvokeInUIThread(exe, null);
            }
            else
            {
                exe(null);
            }
        }

        /// <summary>
        /// ErrorMessage is a resource name, not display text. The download dialog is closed before
        /// the confirm dialog opens.
        /// </summary>
        public static void ShowDocExpiredMessage(string ErrorMessage)
        {
            frmConfirmYesNo conformDialog = new frmConfirmYesNo(TextResourceUtils.GetResourceByResourceName("Error"), TextResourceUtils.GetResourceByResourceName(ErrorMessage), true);
            DownloadAll.Instance.closeDownloadControlDialog();
            if (System.Windows.Forms.Application.OpenForms.Count > 0)
            {

                // The last entry in OpenForms becomes the owner, so the modal dialog opens over
                // the form most recently opened.
                System.Windows.Forms.Form form = System.Windows.Forms.Application.OpenForms[System.Windows.Forms.Application.OpenForms.Count - 1];

                InvokeSetValue(form, () =>
                {
                    conformDialog.ShowDialog(form);
                });
            }
            else
                conformDialog.ShowDialog();
        }

        /// <summary>
        /// When a cross-thread call is needed, BeginInvoke queues the action and returns at once;
        /// otherwise the action runs synchronously. Any exception, including one from the action
        /// run inline, is caught and ignored.
        /// </summary>
        public static void InvokeSetValue(Form form, Action action)
        {
            try
            {
                if (form.InvokeRequired)
                {
                    form.BeginInvoke(action);
                }
                else
                {
                    action();
                }
            }
            catch { }
        }

        /// <summary>
        /// Posts {order: listBook} to shelves/{shelfId}/layout; the list order is the document
        /// order sent to the server.
        /// </summary>
        public static async Task<IRestResponse> DocumentOrderForShelf(
            CustomMetroForm context, string shelfId, List<string> listBook, Action<ListNotification> onSuccess,
                Action<string, string> onFail)
        {
            string path = APIManager.GetServerURL() + "shelves" + "/" + shelfId + "/layout";
            OrderResponse orderRe = new OrderResponse();
            orderRe.order = listBook;
            string json_toSend = JParser.SerializeObject(orderRe);
            Parameter param = new Parameter();
            param.Type = ParameterType.RequestBody;
            param.Value = json_toSend;
            // In RestSharp a RequestBody parameter uses its Name as the content type, so this
            // sends the value as JSON.
            param.Name = "application/json";
            List<Parameter> listparameters = new List<Parameter>() { param };
            return await DocDrive_Windows.WebAPI.APIManager.CallAPIToSortOrder(
                context,
                listparameters,
                path,
                Method.POST,
                null
            );
        }

        public static async Task<IRestResponse> ResetOrderForShelf(
            CustomMetroForm context, string shelfId, Action<ListNotification> onSuccess,
                Action<string, string> onFail)
        {
            // Posts to shelves/{shelfId}/layout/reset with an empty dictionary serialized as the
            // body.
            string path = APIManager.GetServerURL() + "shelves" + "/" + shelfId + "/layout"+"/reset";
            Dictionary<string, string> emptyBody = new Dictionary<string, string>();

            Parameter param = new Parameter();
            param.Type = ParameterType.RequestBody;
            param.Name = "application/json";
            param.Value = JParser.SerializeObject(emptyBody);
            List<Parameter> listparameters = new List<Parameter>() { param };
            return await DocDrive_Windows.WebAPI.APIManager.CallAPIToSortOrder(
                context,
                listparameters,
                path,
                Method.POST,
                null
            );
        }

        /// <summary>
        /// The body is fixed, carrying the same branch_flag value of 1 that BOOKSHELF_PATH sends in
        /// its query.
        /// </summary>
        public static async Task<IRestResponse> CreateUserShelf(
            CustomMetroForm context, Action<ListNotification> onSuccess,
                Action<string, string> onFail)
        {
            string path = APIManager.GetServerURL() + USERSHELF_PATH + "/createshelf";
            Parameter param = new Parameter();
            param.Type = ParameterType.RequestBody;
            param.Name = "application/json";
            param.Value = "{\"branch_flag\":1}";
            List<Parameter> listparameters = new List<Parameter>() { param };
            return await DocDrive_Windows.WebAPI.APIManager.CallAPIToCustomizeShelf(
                context,
                listparameters,
                path,
                Method.POST,
                null
            );
        }

        /// <summary>
        /// isAdd picks adddocument or removedocument. docParam is sent unchanged, so the caller
        /// must pass a ready JSON string.
        /// </summary>
        public static async Task<IRestResponse> AddorRemoveDocumentUserShelf(
            CustomMetroForm context, Action<ListNotification> onSuccess,Action<string, string> onFail, string docParam, bool isAdd)
        {
            string path = "";
            if (isAdd)
            {
                path = APIManager.GetServerURL() + USERSHELF_PATH + "/adddocument";
            }
            else
            {
                path = APIManager.GetServerURL() + USERSHELF_PATH + "/removedocument";
            }
            Parameter param = new Parameter();
            param.Type = ParameterType.RequestBody;
            param.Name = "application/json";
            param.Value = docParam;
            List<Parameter> listparameters = new List<Parameter>() { param };
            return await DocDrive_Windows.WebAPI.APIManager.CallAPIToCustomizeShelf(
                context,
                listparameters,
                path,
                Method.POST,
                null
            );
        }

        /// <summary>
        /// Posts shelfName unchanged as the JSON body to usershelf/updateshelf, the same endpoint
        /// used by UpdateUserShelf.
        /// </summary>
        public static async Task<IRestResponse> UpdateShelf(
            CustomMetroForm context, Action<ListNotification> onSuccess,Action<string, string> onFail, string shelfName)
        {
            string path =  APIManager.GetServerURL() + USERSHELF_PATH + "/updateshelf";
            Parameter param = new Parameter();
            param.Type = ParameterType.RequestBody;
            param.Name = "application/json";
            param.Value= shelfName;
            List<Parameter> listparameters = new List<Parameter>() { param };
            return await DocDrive_Windows.WebAPI.APIManager.CallAPIToCustomizeShelf(
                context,
                listparameters,
                path,
                Method.POST,
                null
            );
        }

        /// <summary>
        /// shelfInfo must already be JSON; it becomes the whole request body.
        /// </summary>
        public static async Task<IRestResponse> UpdateUserShelf(
            CustomMetroForm context, Action<ListNotification> onSuccess, Action<string, string> onFail, string shelfInfo)
        {
            string path = APIManager.GetServerURL() + USERSHELF_PATH + "/updateshelf";
            Parameter param = new Parameter();
            param.Type = ParameterType.RequestBody;
            param.Name = "application/json";
            param.Value = shelfInfo;
            List<Parameter> listparameters = new List<Parameter>() { param };
            return await DocDrive_Windows.WebAPI.APIManager.CallAPIToCustomizeShelf(
                context,
                listparameters,
                path,
                Method.POST,
                null
            );
        }

        /// <summary>
        /// Posts the caller's JSON string unchanged to usershelf/removeshelf.
        /// </summary>
        public static async Task<IRestResponse> RemoveUserShelf(
            CustomMetroForm context, Action<ListNotification> onSuccess, Action<string, string> onFail, string removeShelfJsonValue)
        {
            string path = APIManager.GetServerURL() + USERSHELF_PATH + "/removeshelf";
            Parameter param = new Parameter();
            param.Type = ParameterType.RequestBody;
            param.Name = "application/json";
            param.Value = removeShelfJsonValue;
            List<Parameter> listparameters = new List<Parameter>() { param };
            return await DocDrive_Windows.WebAPI.APIManager.CallAPIToCustomizeShelf(
                context,
                listparameters,
                path,
                Method.POST,
                null
            );
        }

        /// <summary>
        /// Posts the caller's JSON string unchanged to usershelf/setshelforder.
        /// </summary>
        public static async Task<IRestResponse> SetShelfOrder(
            CustomMetroForm context, Action<ListNotification> onSuccess, Action<string, string> onFail, string shelfOrderJsonValue)
        {
            string path = APIManager.GetServerURL() + USERSHELF_PATH + "/setshelforder";
            Parameter param = new Parameter();
            param.Type = ParameterType.RequestBody;
            param.Name = "application/json";
            param.Value = shelfOrderJsonValue;
            List<Parameter> listparameters = new List<Parameter>() { param };
            return await DocDrive_Windows.WebAPI.APIManager.CallAPIToCustomizeShelf(
                context,
                listparameters,
                path,
                Method.POST,
                null
            );
        }

        /// <summary>
        /// Sends every user shelf in shelves to sync_shelf_info and edits the passed ShelfInfo
        /// objects in place. A null response is treated as failure, and callers check for it.
        /// </summary>
        public static async Task<IRestResponse> SyncUserShelf(
            CustomMetroForm context, List<ShelfInfo> shelves, bool isAdd)
        {
            string path = APIManager.GetServerURL() + USERSHELF_PATH + "/sync_shelf_info";
            Parameter param = new Parameter();
            param.Type = ParameterType.RequestBody;
            param.Name = "application/json";
            param.Value = createSyncJsonValue(shelves);
            List<Parameter> listparameters = new List<Parameter>() { param };
            IRestResponse response = await DocDrive_Windows.WebAPI.APIManager.CallAPIToCustomizeShelf(
                context,
                listparameters,
                path,
                Method.POST,
                null
            );

            LocalDB usBookshelf = new LocalDB();
            // On failure the shelves are written to the local tables so they can be sent again
            // later.
            if (response == null)
            {
                if(isAdd)
                {
                    // The new key is one more than the largest id in the downloaded bookshelf:
                    // with ids 3 and 7 it is 8. Only the first shelf with a negative id gets id 8
                    // and client id "c8". The bookshelf must hold at least one shelf, because Max
                    // throws on an empty sequence.
                    int nextKey = DownloadAll.Instance.bookShelf.shelves.Max(n => n.id) + 1;
                    foreach (ShelfInfo item in shelves)
                    {
                        if (item.id < 0)
                        {
                            item.id = nextKey;
                            item.client_shelf_id = "c" + nextKey;
                            break;
                        }
                    }
                }
                usBookshelf.insertTables(shelves);
            }
            else
            {
                // The local rows are marked as synced before the response body is read.
                usBookshelf.updateToSyncDone(shelves);
                if (shelves.Count() > 0)
                {
                    // The shelves field of the response is itself a JSON string, so it is
                    // deserialized a second time.
                    SyncResponse res = JParser.toObject<SyncResponse>(response.Content, true);
                    List<ShelfInfo> resShelf = JsonConvert.DeserializeObject<List<ShelfInfo>>(res.shelves);
                    foreach (ShelfInfo item in shelves)
                    {
                        // Only shelves created on the client, which have a client_shelf_id, are
                        // matched. The first server shelf with the same client_shelf_id gives its
                        // shelf_id, and the client id is then cleared so the shelf counts as
                        // server-backed.
                        if (item.client_shelf_id != null && !item.client_shelf_id.Equals(""))
                        {
                            foreach (ShelfInfo shelf in resShelf)
                            {
                                if (item.client_shelf_id.Equals(shelf.client_shelf_id))
                                {
                                    item.id = shelf.shelf_id;
                                    item.client_shelf_id = null;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return response;
        }

        /// <summary>
        /// Builds the sync body by string concatenation and includes only shelves of
        /// USER_SHELF_TYPE. Example: a user shelf with id 5, no client id, title T and one doc with
        /// key a from shelf 2 gives {"shelves": [{"shelf_id": "5","client_shelf_id":
        /// "","shelf_title": "T","docs": [{"doc_key": "a","source_shelf_id": "2"}]}]}.
        /// </summary>
        private static String createSyncJsonValue(List<ShelfInfo> shelves)
        {
            string output = "{\"shelves\": [";
            int index = 0;
            foreach (ShelfInfo item in shelves)
            {
                if (item.shelf_type == ShelfInfo.USER_SHELF_TYPE)
                {
                    // index counts the shelves written, not the shelves read, so skipped non-user
                    // shelves never produce a stray comma.
                    if (index > 0)
                    {
                        output += ",";
                    }
                    index++;
                    output += "{\"shelf_id\": \"";
                    // A shelf that still has a client id gets an empty shelf_id, so the server
                    // tells it apart by client_shelf_id.
                    if (item.client_shelf_id == null || item.client_shelf_id.Equals(""))
                    {
                        output += item.id;
                    }
                    output += "\",";
                    // A null client id is concatenated as an empty string, which gives "".
                    output += "\"client_shelf_id\": \"" + item.client_shelf_id + "\",";
                    // JsonConvert.ToString quotes and escapes the title; unlike the other fields,
                    // it is not wrapped in quotes by hand.
                    output += "\"shelf_title\": " + JsonConvert.ToString(item.title) + ",";
                    output += "\"docs\": [";
                    if (item.docs != null)
                    {
                        for (int k = 0; k < item.docs.Count; k++)
                        {
                            if (k > 0)
                            {
                                output += ",";
                            }
                            // Each doc entry is turned back into a string and parsed as
                            // DocumentInfo; only its key and source_shelf_id are sent.
                            DocumentInfo doc = JParser.toObject<DocumentInfo>(item.docs[k].ToString(), true);
                            output += "{\"doc_key\": \"" + doc.key + "\",";
                            output += "\"source_shelf_id\": \"" + doc.source_shelf_id + "\"}";
                        }
                    }
                    output += "]}";
                }
            }
            output += "]}";
            return output;
        }
    }
}
