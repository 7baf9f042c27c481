using System.Net;
using System.Text;
using Brivavia.Settings;

namespace ObsaRex
{
    public static class RequestHandler
    {
        /// <summary>
        /// Posts the request's XML to the server address and reads the answer; a network failure
        /// throws.
        /// </summary>
        public static ResponseSettingsBase GetResponse(RequestSettingsBase request)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                return ResponseSettingsBase.Create(client.UploadString(AppPreferences.Parameter_HostToUpload, request.AsXML));
            }
        }
    }
}
