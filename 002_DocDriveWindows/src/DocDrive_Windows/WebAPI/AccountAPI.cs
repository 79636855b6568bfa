/*
 * Builds the form-encoded requests for the account endpoints: login with or without a tenant,
 * guest access and account merge. Each method collects name/value strings, merges them into one
 * body parameter through APIManager and hands the request plus the caller's success and failure
 * callbacks to an APIManager call method. Results reach the caller only through these callbacks;
 * the returned Task completes when that call does.
 */
using System.Collections.Generic;
using System;
using DocDrive_Windows.Database;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Utils;
using RestSharp;
using System.Threading.Tasks;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.CustomControl;
using System.Windows.Forms;

namespace DocDrive_Windows.WebAPI
{
    class AccountAPI
    {
        /// <summary>
        /// Endpoint paths and form field names; they are public static fields rather than
        /// constants, so any code can change them.
        /// </summary>
        public static string LOGIN_PATH = "login";
        public static string LOGIN_ID_PARAM = "loginid";
        public static string LOGIN_KEY_PARAM = "loginkey";
        public static string ORG_CODE_PARAM = "org_code";
        public static string NAME_PARAM = "name";
        public static string APP_ID_PARAM = "appid";
        public static string GCM_TOKEN_PARAM = "token";
        public static string LOGOUT_PATH = "logout";
        public static string FORM_CONTENT_TYPE = "application/x-www-form-urlencoded";
        //GuestAccess
        public static string GUEST_ACCESS_PATH = "guest";
        //merged account
        public static string MERGEACC_PATH = "mergeaccount";
        /// <summary>
        /// The merge request reuses the same field names as login.
        /// </summary>
        public static string MERGED_ID_PARAM = "loginid";
        public static string MERGED_KEY_PARAM = "loginkey";

        /// <summary>
        /// Sends credentials plus device name, app id, a token field, a value derived from the key
        /// and the client's UTC time. A blank LoginID leaves out the loginid field, and the login
        /// key is always sent.
        /// </summary>
        public async Task Login(CustomMetroForm context, string LoginID, string LoginKey, Action<AuthKeyRespone> callback, Action<string, string> onFail)
        {
            List<string> arr = new List<string>();
            if (!string.IsNullOrEmpty(LoginID))
            {
                string loginid = APIManager.GetRequestParameterString(LOGIN_ID_PARAM, LoginID);
                arr.Add(loginid);
            }

            string loginkey = APIManager.GetRequestParameterString(LOGIN_KEY_PARAM, LoginKey);
            arr.Add(loginkey);

            string name = APIManager.GetRequestParameterString(NAME_PARAM, DeviceInfoUtils.GetDeviceName());
            arr.Add(name);

            string appid = APIManager.GetRequestParameterString(APP_ID_PARAM, DeviceInfoUtils.GetAppID());
            arr.Add(appid);

            // The token field always carries this fixed literal.
            string token = APIManager.GetRequestParameterString(GCM_TOKEN_PARAM, "xxx-xxxx");
            arr.Add(token);

            // The "docdrive" field holds the value DeviceInfoUtils derives from the login key, so
            // both fields depend on LoginKey.
            string loginpw = APIManager.GetRequestParameterString("docdrive", DeviceInfoUtils.GetKeychain(LoginKey));
            arr.Add(loginpw);

            DateTime utc_now = DateTime.UtcNow;
            utc_now = DateTime.SpecifyKind(utc_now, DateTimeKind.Utc);
            // Client time is sent as UTC, day-month-year with a 24-hour clock, independent of the
            // machine's time zone.
            String date_utc_now = APIManager.GetRequestParameterString("client_time", utc_now.ToString("dd-MM-yyyy HH:mm:ss"));
            arr.Add(date_utc_now);

            Parameter p = APIManager.BuildBodyParameter(arr);
            List<Parameter> ListPs = new List<Parameter>();
            ListPs.Add(p);
            await APIManager.CallAPIToObjectBackgroundAsync<AuthKeyRespone>(context, ListPs, callback, onFail, APIManager.GetServerURL() + LOGIN_PATH, Method.POST, FORM_CONTENT_TYPE);
        }

        /// <summary>
        /// Same body as Login plus org_code, posted to a path chosen by DeviceInfoUtils instead of
        /// LOGIN_PATH.
        /// </summary>
        public async Task LoginWithTenant(CustomMetroForm context, string LoginID, string LoginKey, string org_code, Action<AuthKeyRespone> callback, Action<string, string> onFail)
        {
            List<string> arr = new List<string>();
            if (!string.IsNullOrEmpty(LoginID))
            {
                string loginid = APIManager.GetRequestParameterString(LOGIN_ID_PARAM, LoginID);
                arr.Add(loginid);
            }

            string loginkey = APIManager.GetRequestParameterString(LOGIN_KEY_PARAM, LoginKey);
            arr.Add(loginkey);

            string org = APIManager.GetRequestParameterString(ORG_CODE_PARAM, org_code);
            arr.Add(org);

            string name = APIManager.GetRequestParameterString(NAME_PARAM, DeviceInfoUtils.GetDeviceName());
            arr.Add(name);

            string appid = APIManager.GetRequestParameterString(APP_ID_PARAM, DeviceInfoUtils.GetAppID());
            arr.Add(appid);

            string token = APIManager.GetRequestParameterString(GCM_TOKEN_PARAM, "xxx-xxxx");
            arr.Add(token);

            string loginpw = APIManager.GetRequestParameterString("docdrive", DeviceInfoUtils.GetKeychain(LoginKey));
            arr.Add(loginpw);

            DateTime utc_now = DateTime.UtcNow;
            utc_now = DateTime.SpecifyKind(utc_now, DateTimeKind.Utc);
            String date_utc_now = APIManager.GetRequestParameterString("client_time", utc_now.ToString("dd-MM-yyyy HH:mm:ss"));
            arr.Add(date_utc_now);

            Parameter p = APIManager.BuildBodyParameter(arr);
            List<Parameter> ListPs = new List<Parameter>();
            ListPs.Add(p);
            await APIManager.CallAPIToObjectBackgroundAsync<AuthKeyRespone>(context, ListPs, callback, onFail, APIManager.GetServerURL() + DeviceInfoUtils.GetLoginTenantPath(), Method.POST, FORM_CONTENT_TYPE);
        }

        /// <summary>
        /// A GET with no parameters; unlike both login methods it uses CallAPIToObjectAsync instead
        /// of the background variant.
        /// </summary>
        public async Task LoginAsQuest(CustomMetroForm context, Action<GuestAccessResponse> onSuccess, Action<string, string> onFail)
        {
            string url = APIManager.GetServerURL() + GUEST_ACCESS_PATH;
            await APIManager.CallAPIToObjectAsync<GuestAccessResponse>(context, null, onSuccess, onFail, url, Method.GET, FORM_CONTENT_TYPE);
        }

        /// <summary>
        /// Takes no form context and goes through a dedicated APIManager merge call; as in login, a
        /// blank mergeID is left out and the key is always sent.
        /// </summary>
        public async Task MergeAccount(string mergeID, string mergeKey, Action<AccessRespone> callbackSuccess, Action<string, string> callbackFail)
        {
            List<string> arr = new List<string>();
            if (!string.IsNullOrEmpty(mergeID))
            {
                string mergedId = APIManager.GetRequestParameterString(MERGED_ID_PARAM, mergeID);
                arr.Add(mergedId);
            }
            string mergedKey = APIManager.GetRequestParameterString(MERGED_KEY_PARAM, mergeKey);
            arr.Add(mergedKey);

            Parameter postData = APIManager.BuildBodyParameter(arr);
            await APIManager.CallAPIToMergeAccountAsync<AccessRespone>(new List<Parameter>() { postData }, callbackSuccess, callbackFail, APIManager.GetServerURL() + MERGEACC_PATH, Method.POST);
        }
    }
}
