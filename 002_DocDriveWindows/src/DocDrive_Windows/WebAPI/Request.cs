using System;
using RestSharp;

namespace DocDrive_Windows.WebAPI
{
    public class Request
    {
        /// <summary>
        /// Sends a call with the default API headers to url (through the proxy of proxy.ini when
        /// one is set) and returns the response; method is a RestSharp Method name such as "GET".
        /// </summary>
        public static IRestResponse GetDefaulRestRequest(string url, string method)
        {
            var request = APIManager.GetDefaulRestRequest((Method)Enum.Parse(typeof(Method), method, true), null);
            return APIManager.CreateRestClientWithProxy(url).Execute(request);
        }
    }
}
