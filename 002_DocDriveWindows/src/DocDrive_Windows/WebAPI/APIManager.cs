/*
 * Wraps every RestSharp call the client makes to the document server and turns each reply into a
 * callback, a return value or a change of the shared account status. Each call builds its request
 * with GetDefaulRestRequest, which adds version, session and device headers, and its client with
 * CreateRestClientWithProxy, which reads optional proxy credentials from proxy.ini. A non-OK reply
 * is first parsed as an AccessRespone; codes 900, 901 and 902 go to ShowErrorMessage, which sets
 * AccountManager.STATUS, and most callers then deliver results only while that status is AUTHED.
 * Bookshelf calls fall back to the bookshelf JSON cached in SessionManager when the server cannot
 * be used, and CheckExpire can fall back to TimerManager's offline expiry check.
 * toBookMarkResponse builds the bookmark sync payload from the local database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using RestSharp;
using static DocDrive_Windows.Service.MasterServices;
using Parser;
using DocDrive_Windows.Utils;
using System.Threading;
using DocDrive_Windows.CustomControl;
using RestSharp.Authenticators;
using IniParser;
using IniParser.Model;
using System.Net;
using System.Runtime.CompilerServices;

namespace DocDrive_Windows.WebAPI
{
    /// <summary>
    /// Stateless static helper apart from the instance method BuildRequestParameter; every request
    /// shares AccountManager.STATUS and SessionManager.CurrentSession as global state.
    /// </summary>
    class APIManager
    {
        /// <summary>
        /// Sent to the server in the us-apiversion header of every request.
        /// </summary>
        public const string API_VERSION = "1.2.0";
        
        /// <summary>
        /// Sent to the server in the us-clientversion header of every request.
        /// </summary>
        public const string CLIENT_VERSION = "1.3.0w";

        /// <summary>
        /// Per-request timeout in milliseconds (30 seconds), applied in GetDefaulRestRequest.
        /// </summary>
        private const int TIMEOUT = 30000;
        
        public const string LOG_PATH = "server-code/versions/current/log";

        #region Public static method

        
        /// <summary>
        /// Both known products resolve to DocConfigValue.SERVER_URL, and any other product value
        /// falls through to the staging entry, so the result is the same whichever product is
        /// configured.
        /// </summary>
        public static string GetServerURL()
        {
            switch (DocDrive_Windows.DocConfig.DocConfigValue.GetProductDoc())
            {
                case DocDrive_Windows.DocConfig.Product.Staging:
                    return MAIN_STAGING_URL;
                case DocDrive_Windows.DocConfig.Product.Production:
                    return MAIN_PRODUCTION_URL;

            }
            return MAIN_STAGING_URL;
        }

        #endregion

        #region Public static method

        
        /// <summary>
        /// Expression-bodied, so SERVER_URL is read again on every access rather than captured
        /// once.
        /// </summary>
        private static string MAIN_PRODUCTION_URL => DocConfig.DocConfigValue.SERVER_URL;
        private static string MAIN_STAGING_URL => DocConfig.DocConfigValue.SERVER_URL;

        private static string ABOUT_MAIN_URL = "http://help.service.example/docdrive";
        private static string ABOUT_ZALVOZO_URL = "";
        private static string ABOUT_ETEXTSERVICE_URL = "http://help.service.example/docdrive";
        private static string ABOUT_TORSARO_URL = "http://help.service.example/docdrive";
       

        
        private static string USERGUILD_MAIN_URL = "https://help.service.example/docdrive/about.html";
        private static string USERGUILD_ZALVOZO_URL = "";
        
        private static string USERGUILD_ETEXTSERVICE_URL = "https://help.service.example/docdrive/about.html";
       
        private static string USERGUID_TORSARO_URL = "http://help.service.example/docdrive";


       
        /// <summary>
        /// Fire-and-callback form: awaits the request and hands the reply to ProcessResponse, which
        /// calls either onSuccess or onFail; nothing is returned to the caller.
        /// </summary>
        public static async Task CallAPIToObjectAsync<T>(CustomMetroForm context, List<Parameter> parameters, Action<T> onSuccess, Action<string, string> onFail, string url, Method CallMethod, string ContentType) where T : new()
        {
            var request = GetDefaulRestRequest(CallMethod, ContentType);
            var client = CreateRestClientWithProxy(url);
            if (parameters != null)
                foreach (var param in parameters)
                    request.AddParameter(param);
            var cancelTokenSource = new CancellationTokenSource();
            IRestResponse<T> response = await client.ExecuteTaskAsync<T>(request, cancelTokenSource.Token);
            ProcessResponse<T>(context, onSuccess, onFail, response, url);
        }

        /// <summary>
        /// Turns one typed reply into callbacks and an account status change; runs after the
        /// request has finished.
        /// </summary>
        private static void ProcessResponse<T>(CustomMetroForm context, Action<T> onSuccess, Action<string, string> onFail, IRestResponse<T> response, string url) where T : new()
        {
            //Update ExpirationTimer to lasted server time (offline but other running app has got new server time)
            TimerManager.updateExpirationTimer(context);

            // Starts from a fresh T, which the success branch replaces with response.Data.
            T responseValue = new T();
            // Only HTTP 200 counts as success; any other status, including other 2xx codes, is
            // handled as an error.
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
               
                Model.WebResponse.AccessRespone accessResponse = JParser.toObject<Model.WebResponse.AccessRespone>(response.Content, true);
                if (accessResponse != null)
                {
                    ShowErrorMessage(context, accessResponse);
                    // Codes 900 to 902 are account-state errors already handled by
                    // ShowErrorMessage, so onFail is skipped for them; for example, code 500 with
                    // message "x" reaches onFail(url, "x"), while code 901 does not.
                    if (accessResponse.code < 900 || accessResponse.code > 902)
                        onFail(url, accessResponse.message);
                }
                else
                    onFail(url, response.ErrorMessage);

            }
            else
            {
                // A successful reply proves the session works, so the status is reset to AUTHED
                // before subscribers are told the user is logged in.
                AccountManager.UpdateAccountStatus(DocConfig.ACCOUNT_STATUS.AUTHED);
                responseValue = response.Data;
                Program.EventAggregator.PublishEvent<DocDrive_Windows.PubSubService.Event.LoginEvent>(
                    new DocDrive_Windows.PubSubService.Event.LoginEvent() { IsLogin = true});
                onSuccess(responseValue);
            }
        }

        /// <summary>
        /// Maps server error codes to account states: 900 splits by exact message text into NOAuth,
        /// LOGIN_FAILED or INVALID_GRANT, 901 becomes LIMITED_DEVIVE_OVER and 902 becomes EXPIRED;
        /// any other code leaves the status unchanged.
        /// </summary>
        public static void ShowErrorMessage(CustomMetroForm context, Model.WebResponse.AccessRespone value)
        {                    
            Action<object> action = delegate(object a)
            {
                if (value.code == 900)
                {
                    // Message matching is exact and case-sensitive; any other 900 message, such as
                    // a reworded one, falls through to INVALID_GRANT.
                    if (value.message.Equals("not authed"))
                    {
                        AccountManager.UpdateAccountStatus(DocConfig.ACCOUNT_STATUS.NOAuth);
                    }
                    else if (value.message.Equals("_Auth failed"))
                    {
                        AccountManager.UpdateAccountStatus(DocConfig.ACCOUNT_STATUS.LOGIN_FAILED);
                    }
                    else
                    {
                        AccountManager.UpdateAccountStatus(DocConfig.ACCOUNT_STATUS.INVALID_GRANT);
                    }
                }
                else if (value.code == 901)
                {
                    AccountManager.UpdateAccountStatus(DocConfig.ACCOUNT_STATUS.LIMITED_DEVIVE_OVER);
                }
                else if (value.code == 902)
                {
                    
                    AccountManager.UpdateAccountStatus(DocConfig.ACCOUNT_STATUS.EXPIRED);
                }

            };
            // With a form the update is handed to its InvokeInUIThread; with a null context the
            // status is changed directly on the calling thread.
            if (context != null)
                context.InvokeInUIThread(action, null);
            else
                action(null);
        }

        /// <summary>
        /// Synchronized on a static method locks on the type, so concurrent CheckExpire calls from
        /// different threads run one at a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void CheckExpire(CustomMetroForm context, List<Parameter> parameters, Action<CustomMetroForm, string, Model.WebResponse.DocumentExpire> callback,
            Method CallMethod, string ContentType, string loadingText, string dockey, string currentShelfID, bool isShowProcess, bool isValidWhenOffline = true)
        {
            //Update ExpirationTimer to lasted server time (offline but other running app has got new server time)
            TimerManager.updateExpirationTimer(context);

            // Endpoint name is appended to the server URL without a separator.
            string URL = GetServerURL() + "expireddoc";
            Model.WebResponse.DocumentExpire responseValue = null;
            var request = GetDefaulRestRequest(CallMethod, ContentType);
            var client = CreateRestClientWithProxy(URL);
            if (parameters != null)
                foreach (var param in parameters)
                    request.AddParameter(param);
            var cancelTokenSource = new CancellationTokenSource();
            var response = new WebResponse.BookMarkResponse();
            // Blocks the calling thread on Result until the request completes or times out.
            IRestResponse<Model.WebResponse.DocumentExpire> respExpi =
                            client.ExecuteTaskAsync<Model.WebResponse.DocumentExpire>(request, cancelTokenSource.Token)
                                .Result;
            if (respExpi.StatusCode != System.Net.HttpStatusCode.OK)
            {
                Model.WebResponse.AccessRespone accessResponse =
                    JParser.toObject<Model.WebResponse.AccessRespone>(respExpi.Content, true);
                // A parseable error body means the server answered, so only the account status is
                // updated and responseValue stays null.
                if (accessResponse != null)
                {
                    ShowErrorMessage(context, accessResponse);
                }
                else
                {
                    // Without a usable server reply, the locally tracked expiry decides; when it
                    // reports the document expired, a synthetic result stamped with the current
                    // server-type time is built, and isShowProcess is cleared so this guess is not
                    // written to the database.
                    if (TimerManager.CheckExpireOfflineDocument(currentShelfID, dockey))
                    {
                        responseValue = new Model.WebResponse.DocumentExpire();
                        responseValue.expired = "True";
                        responseValue.expire_at = DateTimeUtil.GetCurrentTimeServerType().ToString();
                        isShowProcess = false;

                    }
                }
            }
            else
            {
                AccountManager.UpdateAccountStatus(DocConfig.ACCOUNT_STATUS.AUTHED);
                responseValue = respExpi.Data;
            }


            // Every path stops here unless the status is AUTHED; the offline branch above does not
            // set AUTHED itself, so its synthetic result only reaches the callback if the status
            // was already AUTHED.
            if (AccountManager.STATUS != DocConfig.ACCOUNT_STATUS.AUTHED)
            {
                return;
            }

            if (responseValue != null)
            {
                // Callback runs before the database update below, so it sees the result before it
                // is persisted.
                callback(context, dockey, responseValue);

                if (isShowProcess)
                {
                    // Upserts the check result keyed by the pair doc_key and current_shelf_id,
                    // inside DataContextService.SafeCall.
                    DocDrive_Windows.Service.MasterServices.DataContextService.SafeCall(delegate ()
                    {
                        var expiredDoc = DocDrive_Windows.Database.DBHelper.GetCurrentContext().DBExpireDocs.ToList()
                                  .FirstOrDefault(m => m.doc_key == dockey && m.current_shelf_id == currentShelfID);
                        if (expiredDoc != null)
                        {
                            // checkResult is overwritten on every server answer, but srvat only
                            // when the server sent a non-empty expire_at, so an earlier stored
                            // server time survives an empty one.
                            expiredDoc.checkResult = responseValue.expired;
                            // check expire_at server time for bug DK-1129 
                            if (!string.IsNullOrEmpty(responseValue.expire_at))
                            {
                                expiredDoc.srvat = responseValue.expire_at;
                            }
                            DocDrive_Windows.Database.DBHelper.GetCurrentContext().SaveChanges();
                        }
                        else
                        {
                            // First check for this document on this shelf: a new row is added and
                            // saved.
                            expiredDoc = new Database.DBExpireDoc();
                            expiredDoc.doc_key = dockey;
                            expiredDoc.current_shelf_id = currentShelfID;
                            expiredDoc.checkResult = responseValue.expired;
                            // check expire_at server time for bug DK-1129 
                            if (!string.IsNullOrEmpty(responseValue.expire_at))
                            {
                                expiredDoc.srvat = responseValue.expire_at;
                            }
                            DocDrive_Windows.Database.DBHelper.GetCurrentContext().DBExpireDocs.Add(expiredDoc);
                            DocDrive_Windows.Database.DBHelper.GetCurrentContext().SaveChanges();
                        }
                    });
                }
            }
            else
            {
                // Reached when no result exists, for example on an HTTP error with a parseable
                // body while the status is still AUTHED; the offline expiry check can then still
                // report expiry to the callback.
                if (TimerManager.CheckExpireOfflineDocument(currentShelfID, dockey))
                {
                    responseValue = new Model.WebResponse.DocumentExpire();
                    responseValue.expired = "True";
                    // responseValue was just created, so expire_at is null here and the current
                    // server-type time is used.
                    responseValue.expire_at = responseValue.expire_at == null ? DateTimeUtil.GetCurrentTimeServerType().ToString() : responseValue.expire_at;

                    callback(context, dockey, responseValue);
                }
            }
        }

        /// <summary>
        /// Synchronous bookmark sync: sends the prepared request on the calling thread and returns
        /// the server's bookmark list, or null when the reply is unusable or the account is no
        /// longer AUTHED.
        /// </summary>
        public static WebResponse.BookMarkResponse SyncBookmark(CustomMetroForm context, List<Parameter> parameters, string URL, Method CallMethod, string ContentType, string shelfID)
        {

            //Update ExpirationTimer to lasted server time (offline but other running app has got new server time)
            TimerManager.updateExpirationTimer(context);

            var request = GetDefaulRestRequest(CallMethod, ContentType);
            var client = CreateRestClientWithProxy(URL);
            if (parameters != null)
                foreach (var param in parameters)
                    request.AddParameter(param);
            var cancelTokenSource = new CancellationTokenSource();

            // Starts as an empty response object; on an error with a parseable body it is left as
            // is and may be returned empty if the status is still AUTHED.
            WebResponse.BookMarkResponse responseValue = new WebResponse.BookMarkResponse();
            IRestResponse<WebResponse.BookMarkResponse> response = 
                client.Execute<WebResponse.BookMarkResponse>(request);
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                Model.WebResponse.AccessRespone accessResponse = JParser.toObject<Model.WebResponse.AccessRespone>(response.Content, true);
                if (accessResponse != null)
                    ShowErrorMessage(context, accessResponse);
                else
                    responseValue = null;
                      
            }
            else
            {
                responseValue = response.Data;
                AccountManager.UpdateAccountStatus(DocConfig.ACCOUNT_STATUS.AUTHED);
            }  

            // Checked after the status updates above, so an error code such as 902 handled in
            // ShowErrorMessage makes the method return null instead of the empty object.
            if (AccountManager.STATUS != DocConfig.ACCOUNT_STATUS.AUTHED)
            {
                return null;
            }

            return responseValue;
        }

        /// <summary>
        /// Builds the outgoing bookmark payload for one shelf from the local DbAllMarkers table:
        /// deleted rows become entries with an empty value, live rows carry their content as a JSON
        /// string.
        /// </summary>
        public static WebResponse.BookMarkResponse toBookMarkResponse(string shelfId)
        {
            // Loads the whole table with ToList and filters by shelf in memory.
            var bookmarks = Database.DBHelper.GetCurrentContext().DbAllMarkers.ToList().Where(m => m.Shelf_id == shelfId)
                                                                              .ToList();
            // Data To New json
            WebResponse.BookMarkResponse responseValue = new WebResponse.BookMarkResponse();
            responseValue.list = new List<WebResponse.BookMark>();
            // With no rows for the shelf the result is an object with an empty, non-null list.
            if (bookmarks.Count > 0)
            {
                WebResponse.BookMark element = null;

                // DELETE
                foreach (var item in bookmarks.Where(m => m.Deleted == 1).ToList())
                {
                    element = new WebResponse.BookMark();
                    element.key = item.File_key;
                    element.shelf_id = item.Shelf_id;
                    if (item.Mark_type == DocConfig.BookMarkType.pagemark.ToString())
                    {
                        // Path is File_key/Mark_type/Page_number for page marks; for example
                        // File_key "k1" on page 5 gives "k1/pagemark/5".
                        element.path = item.File_key + "/" + item.Mark_type + "/" + item.Page_number;
                    }
                    else
                    {
                        // Any other mark type is addressed by Key_path instead of page number.
                        element.path = item.File_key + "/" + item.Mark_type + "/" + item.Key_path;
                    }
                    // An empty value with a known path is what marks the entry as deleted in this
                    // payload.
                    element.value = "";
                    responseValue.list.Add(element);
                }

                // Update, Add 
                foreach (var item in bookmarks.Where(m => m.Deleted == 0).ToList())
                {
                    // The try wraps each row separately, so one bad row is written to the console
                    // and skipped while the rest are still sent.
                    try
                    {
                        element = new WebResponse.BookMark();
                        element.key = item.File_key;
                        element.shelf_id = item.Shelf_id;
                        if (item.Mark_type == DocConfig.BookMarkType.pagemark.ToString())
                        {
                            element.path = item.File_key + "/" + item.Mark_type + "/" + item.Page_number;
                            // The note text is escaped with JavaScriptStringEncode before being
                            // placed inside the hand-built JSON, so quotes and newlines in it do
                            // not break the string.
                            element.value = "{\"msg\":\"" + System.Web.HttpUtility.JavaScriptStringEncode(item.Text) + "\", \"pagelabel\":\"" + item.Page_lable + "\"}"; 
                        }
                        else if (item.Mark_type == DocConfig.BookMarkType.marker.ToString() && item != null && item.Key_path != null)
                        {
                            // Markers need a Key_path; a marker row without one matches neither
                            // branch and is still added with only key and shelf_id set.
                            element.path = item.File_key + "/" + item.Mark_type + "/" + item.Key_path;
                            WebResponse.ValMarker newMarker = new WebResponse.ValMarker();
                            // Value on these nullable columns throws when the column is null,
                            // which lands in the catch below before the element is added.
                            newMarker.color = item.Color_type.Value;
                            newMarker.key = item.Key_path;
                            newMarker.page = item.Page_number.Value;
                            newMarker.point = item.point;
                            newMarker.range = item.range;
                            newMarker.@string = item.atstring;
                            newMarker.text_base64 = item.text_base64.Value;
                            // The marker object is serialized to a JSON string and sent as the
                            // value, so the value is JSON text nested in the outer payload.
                            element.value = JParser.SerializeObject(newMarker);
                        }
                        responseValue.list.Add(element);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);                                                
                    }
                 
                }

            }
            return responseValue;
        }

        /// <summary>
        /// Background fetch that returns the parsed result and also passes it to callback; when T
        /// is BookShelfResponse and the server fails, the cached bookshelf from the session is used
        /// instead of reporting failure.
        /// </summary>
        public static async Task<T> CallAPIToObjectBackgroundAsync<T>(CustomMetroForm context, List<Parameter> parameters, Action<T> callback, Action<string, string> onFail, string URL, Method CallMethod, string ContentType) where T : new()
        {
            //Update ExpirationTimer to lasted server time (offline but other running app has got new server time)
            TimerManager.updateExpirationTimer(context);
            // Becomes true only when a fresh server reply was parsed; it decides below whether the
            // cache is refreshed.
            var result = false;
            var request = GetDefaulRestRequest(CallMethod, ContentType);
            var client = CreateRestClientWithProxy(URL);
            if (parameters != null)
                foreach (var param in parameters)
                    request.AddParameter(param);
            var cancelTokenSource = new CancellationTokenSource();
            // Default result returned when the account turns out not to be AUTHED.
            T ResponseValue = new T();
            IRestResponse<T> response = await client.ExecuteTaskAsync<T>(request, cancelTokenSource.Token);

            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                Model.WebResponse.AccessRespone accessResponse =
                    JParser.toObject<Model.WebResponse.AccessRespone>(response.Content, true);
                if (accessResponse != null)
                    ShowErrorMessage(context, accessResponse);
                // Same rule as ProcessResponse: account-state codes 900 to 902 skip the fallback
                // and onFail; no body or any other code triggers them.
                if (accessResponse == null || accessResponse.code < 900 || accessResponse.code > 902)
                {
                    if (ResponseValue is Model.WebResponse.BookShelfResponse)
                    {
                        // Bookshelf failures use the last successful bookshelf JSON stored in
                        // SessionManager rather than calling onFail.
                        ResponseValue =
                            JParser.toObject<T>(SessionManager.CurrentSession.bookShelfResult, true);
                    }
                    else
                        onFail(URL, response.ErrorMessage);
                }
            }
            else
            {
                AccountManager.UpdateAccountStatus(DocConfig.ACCOUNT_STATUS.AUTHED);

                //user_expired case 
                if (
                    response.Data is Model.WebResponse.BookShelfResponse && (response.Data as Model.WebResponse.BookShelfResponse).user_expired)
                    AccountManager.UpdateAccountStatus(DocConfig.ACCOUNT_STATUS.EXPIRED);

                if (AccountManager.STATUS != DocConfig.ACCOUNT_STATUS.AUTHED)
                {
                    return ResponseValue;
                }

                // The raw content is parsed again with JParser rather than using response.Data, so
                // the returned object comes from the project's own parser.
                ResponseValue = JParser.toObject<T>(response.Content, true);
                result = true;
            }

            // Also catches failures where ShowErrorMessage moved the status away from AUTHED.
            if (AccountManager.STATUS != DocConfig.ACCOUNT_STATUS.AUTHED)
            {
                return ResponseValue;
            }

            if (result)
            {
                // The fresh result is serialized so a bookshelf reply can replace the cached
                // bookshelf JSON used by the fallbacks above.
                var source = JParser.SerializeObject(ResponseValue);
                if (ResponseValue is Model.WebResponse.BookShelfResponse)
                {
                    SessionManager.UpdateBookShelf(source);
                }
                callback(ResponseValue);
            }
            else
            {
                // On failure only the cached bookshelf is passed on; other types get no callback
                // here because onFail already ran.
                if (ResponseValue is Model.WebResponse.BookShelfResponse)
                {
                    callback(ResponseValue);
                }
                
            }
            return ResponseValue;
        }

        /// <summary>
        /// Same flow as CallAPIToObjectBackgroundAsync, with an online switch: when online is false
        /// no request is sent and a bookshelf comes straight from the session cache.
        /// </summary>
        public static async Task<T> CallAPIToObjectBackgroundAsyncForReflesh<T>(CustomMetroForm context, List<Parameter> parameters, Action<T> callback, Action<string, string> onFail, string URL, Method CallMethod, string ContentType, bool online) where T : new()
        {
            //Update ExpirationTimer to lasted server time (offline but other running app has got new server time)
            TimerManager.updateExpirationTimer(context);
            var result = false;
            var request = GetDefaulRestRequest(CallMethod, ContentType);
            var client = CreateRestClientWithProxy(URL);
            if (parameters != null)
                foreach (var param in parameters)
                    request.AddParameter(param);
            var cancelTokenSource = new CancellationTokenSource();
            T ResponseValue = new T();

            // The request is still built when offline, but it is only sent here.
            if (online)
            {
                IRestResponse<T> response = await client.ExecuteTaskAsync<T>(request, cancelTokenSource.Token);

                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    Model.WebResponse.AccessRespone accessResponse =
                        JParser.toObject<Model.WebResponse.AccessRespone>(response.Content, true);
                    if (accessResponse != null)
                        ShowErrorMessage(context, accessResponse);
                    if (accessResponse == null || accessResponse.code < 900 || accessResponse.code > 902)
                    {
                        if (ResponseValue is Model.WebResponse.BookShelfResponse)
                            ResponseValue =
                                JParser.toObject<T>(SessionManager.CurrentSession.bookShelfResult, true);
                        else
                            onFail(URL, response.ErrorMessage);
                    }
                }
                else
                {
                    AccountManager.UpdateAccountStatus(DocConfig.ACCOUNT_STATUS.AUTHED);
                    //user_expired case 
                    if (response.Data is Model.WebResponse.BookShelfResponse &&
                        (response.Data as Model.WebResponse.BookShelfResponse).user_expired)
                        AccountManager.UpdateAccountStatus(DocConfig.ACCOUNT_STATUS.EXPIRED);

                    if (AccountManager.STATUS != DocConfig.ACCOUNT_STATUS.AUTHED)
                    {
                        return ResponseValue;
                    }

                    ResponseValue = JParser.toObject<T>(response.Content, true);
                    result = true;
                }
            }
            else
            {
                // Offline and not a bookshelf: ResponseValue stays a fresh T and result stays
                // false, so no callback is made.
                if (ResponseValue is Model.WebResponse.BookShelfResponse)
                    ResponseValue =
                         JParser.toObject<T>(SessionManager.CurrentSession.bookShelfResult, true);
            }
            if (AccountManager.STATUS != DocConfig.ACCOUNT_STATUS.AUTHED)
            {
                return ResponseValue;
            }

            if (result)
            {
                var source = JParser.SerializeObject(ResponseValue);
                if (ResponseValue is Model.WebResponse.BookShelfResponse)
                {
                    SessionManager.UpdateBookShelf(source);
                    // Differs from CallAPIToObjectBackgroundAsync: a fresh bookshelf also starts
                    // DataSyncService's sync thread after the cache is updated.
                    DataSyncService.StartSyncThread(ResponseValue as Model.WebResponse.BookShelfResponse);
                }

                callback(ResponseValue);
            }
            else
            {
                if (ResponseValue is Model.WebResponse.BookShelfResponse)
                {
                    callback(ResponseValue);
                }
            }
            return ResponseValue;
        }

        /// <summary>
        /// Merge-account call that reads the reply body as an AccessRespone whatever the HTTP
        /// status, so callback receives server error codes as well as success.
        /// </summary>
        public static async Task CallAPIToMergeAccountAsync<T>(List<Parameter> parameters, Action<DocDrive_Windows.Model.WebResponse.AccessRespone> callback, Action<string, string> onFail, string URL, Method CallMethod)
        {
            //Update ExpirationTimer to lasted server time (offline but other running app has got new server time)
            TimerManager.updateExpirationTimer(null);

            var request = GetDefaulRestRequest(CallMethod, null);
            var client = CreateRestClientWithProxy(URL);
            // A shorter client-level timeout of 3000 ms is set for this call only.
            client.Timeout = 3000;
            if (parameters != null)
                foreach (var param in parameters)
                    request.AddParameter(param);
            var cancelTokenSource = new CancellationTokenSource();
            // T only selects the generic execute; the body is parsed separately below.
            IRestResponse<T> response = await client.ExecuteTaskAsync<T>(request, cancelTokenSource.Token);
                            
            var responseValue = JParser.toObject<Model.WebResponse.AccessRespone>(response.Content, true);

            // Exceptions thrown by the callback are caught and written to the console so they do
            // not escape this method.
            if (responseValue != null)
            {
                try
                {
                    callback(responseValue);
                }
                catch(Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
            else
                onFail(URL, response.ErrorMessage);
           
        }

        /// <summary>
        /// Builds the request every call here uses: the optional content type, client and API
        /// version headers, session auth key, device UDID, utf-8 charset, identity encoding and the
        /// 30-second timeout.
        /// </summary>
        public static RestRequest GetDefaulRestRequest(Method CallMethod, string ContentType)
        {
            var request = new RestRequest(CallMethod);
            // A null ContentType adds no content-type header, as the merge call relies on.
            if (ContentType != null)
               request.AddHeader("content-type", ContentType);
            request.AddHeader("us-clientversion", CLIENT_VERSION);
            request.AddHeader("us-apiversion", API_VERSION);
            request.AddHeader("us-token", "xxx-xxxx");
            // The auth key is read from the current session on each request, so a changed session
            // key takes effect on the next call.
            var authKey = SessionManager.CurrentSession.AuthKey;
            request.AddHeader("us-auth", authKey);
            request.AddHeader("us-uuid", DeviceInfoUtils.GetUDID());            
            request.AddHeader("charset","utf-8");
            // Asks the server for an uncompressed body.
            request.AddHeader("accept-encoding", "identity");
            request.Timeout = TIMEOUT;
            return request;
        }
        /// <summary>
        /// Returns one form field with a leading ampersand and a URL-encoded value; for example key
        /// "name" and value "a b" give "&amp;name=a+b".
        /// </summary>
        public static string GetRequestParameterString(string key,string value)
        {
            StringBuilder paramString = new StringBuilder();
            paramString.Append("&");
            paramString.Append(key);
            paramString.Append("=");
            paramString.Append(System.Web.HttpUtility.UrlEncode(value));
            return paramString.ToString();
        }

        /// <summary>
        /// Concatenates the fragments as they are into one request body; for example "&amp;a=1" and
        /// "&amp;b=2" give "&amp;a=1&amp;b=2", leading ampersand included.
        /// </summary>
        public static Parameter BuildBodyParameter(List<string> parameters)
        {
            StringBuilder builder = new StringBuilder();             
            foreach (var p in parameters)
            {
                builder.Append(p); 
            }
            // For a RequestBody parameter RestSharp takes Name as the body's content type, so this
            // sends the string as a form-urlencoded body.
            return new Parameter() { 
                Type = ParameterType.RequestBody,
                Name = "application/x-www-form-urlencoded",
                Value = builder.ToString()
            };
        }

        /// <summary>
        /// Instance method, unlike the rest; a UrlSegment parameter replaces the {key} placeholder
        /// in the request resource.
        /// </summary>
        public Parameter BuildRequestParameter(string key, string value)
        {
            return new Parameter()
            {
                Value = value,
                Name = key,
                Type = ParameterType.UrlSegment
            };
        }
        public static string BuildStringRequestURL(string ServerURL, string QueryParam)
        {
            StringBuilder requestURL = new StringBuilder();
            requestURL.Append(ServerURL);
            requestURL.Append(QueryParam);
            return requestURL.ToString();
        }



        /// <summary>
        /// Chooses the About page by configured target; Taltavik reuses the main URL and unknown
        /// targets get an empty string.
        /// </summary>
        public static string GetAboutURL()
        {
            var target = DocConfig.DocConfigValue.GetTargetDoc();
            switch (target)
            {
                case DocConfig.Target.Main:
                    return ABOUT_MAIN_URL;
                case DocConfig.Target.Zalvozo:
                    return ABOUT_ZALVOZO_URL;
                case DocConfig.Target.eTextService:
                    return ABOUT_ETEXTSERVICE_URL;
                case DocConfig.Target.TorsaRo:
                    return ABOUT_TORSARO_URL;
                case DocConfig.Target.Taltavik:
                    return ABOUT_MAIN_URL; //Taltavik CASE working will be same as MAINLINE
                default:
                    return "";

            }

        }

        /// <summary>
        /// Chooses the user guide URL by configured target, with the same Taltavik and default
        /// rules as GetAboutURL.
        /// </summary>
        public static string GetUserGuildURL()
        {
            var os = System.IO.Directory.GetCurrentDirectory();
            var target = DocConfig.DocConfigValue.GetTargetDoc();
            switch (target)
            {
                case DocConfig.Target.Main:
                    return USERGUILD_MAIN_URL;
                case DocConfig.Target.Zalvozo:
                    return USERGUILD_ZALVOZO_URL;
                case DocConfig.Target.eTextService:
                    return USERGUILD_ETEXTSERVICE_URL;
                case DocConfig.Target.TorsaRo:
                    return USERGUID_TORSARO_URL;
		        case DocConfig.Target.Taltavik:
                    return USERGUILD_MAIN_URL; //Taltavik CASE working will be same as MAINLINE
                default:
                    return "";

            }

        }

        /// <summary>
        /// Any exception while reading the proxy settings, such as a missing or malformed
        /// proxy.ini, is swallowed and the client connects without a proxy.
        /// </summary>
        internal static RestClient CreateRestClientWithProxy(string URL)
        {
            var restClient = new RestClient(URL);
            try
            {
                var ProxySetting = GetProxySetting();
                if (ProxySetting != null)
                    restClient.Proxy = ProxySetting;
            }
            catch
            {
            }
            return restClient;
        }
        
        /// <summary>
        /// Reads proxy.ini relative to the current working directory and returns null when no
        /// username is set; otherwise the system proxy is returned with the ini credentials
        /// attached.
        /// </summary>
        public static IWebProxy GetProxySetting()
        {
            var parser = new FileIniDataParser();
            IniData readProperties = parser.ReadFile("proxy.ini");
            var username = readProperties["ProxyConfiguration"]["username"];
            var password = readProperties["ProxyConfiguration"]["password"];
            var domain = readProperties["ProxyConfiguration"]["domain"];
            // The username alone decides whether a proxy is configured; password and domain may be
            // null or empty.
            if (string.IsNullOrEmpty(username))
                return null;
            var proxy = WebRequest.GetSystemWebProxy();
            proxy.Credentials = new NetworkCredential(username, password, domain);
            return proxy;
        }

        /// <summary>
        /// Untyped call that returns the raw reply on HTTP 200 and null otherwise, after passing
        /// any parseable error body to ShowErrorMessage.
        /// </summary>
        public static async Task<IRestResponse> CallAPIToSortOrder(CustomMetroForm context, List<Parameter> parameters, string url, Method CallMethod, string ContentType)
        {
            var request = GetDefaulRestRequest(CallMethod, ContentType);
            var client = CreateRestClientWithProxy(url);
            if (parameters != null)
                foreach (var param in parameters)
                    request.AddParameter(param);
            var cancelTokenSource = new CancellationTokenSource();
            IRestResponse response = await client.ExecuteTaskAsync(request, cancelTokenSource.Token);
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                Model.WebResponse.AccessRespone accessResponse = JParser.toObject<Model.WebResponse.AccessRespone>(response.Content, true);
                if (accessResponse != null)
                {
                    ShowErrorMessage(context, accessResponse);
                }
                return null;
            }
            else
            { 
                return response;
            }
        }

        /// <summary>
        /// Same contract as CallAPIToSortOrder: raw reply on success, null on any other status with
        /// the account status updated from the error body.
        /// </summary>
        public static async Task<IRestResponse> CallAPIToCustomizeShelf(CustomMetroForm context, List<Parameter> parameters, string url, Method CallMethod, string ContentType)
        {
            var request = GetDefaulRestRequest(CallMethod, ContentType);
            var client = CreateRestClientWithProxy(url);
            if (parameters != null)
                foreach (var param in parameters)
                    request.AddParameter(param);
            var cancelTokenSource = new CancellationTokenSource();
            IRestResponse response = await client.ExecuteTaskAsync(request, cancelTokenSource.Token);
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                Model.WebResponse.AccessRespone accessResponse = JParser.toObject<Model.WebResponse.AccessRespone>(response.Content, true);
                if (accessResponse != null)
                {
                    ShowErrorMessage(context, accessResponse);
                }
                return null;
            }
            else
            {
                return response;
            }
        }

        /// <summary>
        /// Common method for customizing without dialog
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="url"></param>
        /// <param name="CallMethod"></param>
        /// <param name="ContentType"></param>
        /// <returns></returns>
        public static async Task<IRestResponse> CallAPIToCustomizeShelfLessDialog(List<Parameter> parameters, string url, Method CallMethod, string ContentType)
        {
            // Same request path as CallAPIToCustomizeShelf, but needs no form.
            var request = GetDefaulRestRequest(CallMethod, ContentType);
            var client = CreateRestClientWithProxy(url);
            if (parameters != null)
                foreach (var param in parameters)
                    request.AddParameter(param);
            var cancelTokenSource = new CancellationTokenSource();
            IRestResponse response = await client.ExecuteTaskAsync(request, cancelTokenSource.Token);
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                // The error body is parsed but not used, so a failure here returns null without
                // changing the account status.
                Model.WebResponse.AccessRespone accessResponse = JParser.toObject<Model.WebResponse.AccessRespone>(response.Content, true);
                return null;
            }
            else
            {
                return response;
            }
        }
        #endregion
    }
}
