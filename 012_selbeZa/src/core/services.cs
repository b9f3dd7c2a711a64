/*
 * Wraps a remote JSON service that reports a user's credit and authorizes, describes and pays for
 * named services. init replaces the starting base endpoint with the server field of a downloaded
 * configuration. Each of the four POST methods appends a path to that shared static field, sends a
 * JSON body with a fixed Authorization header and, except payService, deserializes the reply. Each
 * POST method catches every exception and returns 0, null or false instead.
 */
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;

namespace selbeZa.core
{
    public class services
    {
        /// <summary>
        /// Shared by the four POST methods. init overwrites it and stores null when the
        /// configuration cannot be fetched.
        /// </summary>
        public static string baseEndpoint = "http://203.0.113.10/ExternalServices";
        /// <summary>
        /// Shape of the downloaded configuration; getServicesEndpoint reads only server.
        /// </summary>
        public class ServicesConfig { public string server { get; set; } public string server_aux { get; set; } public string server_aux2 { get; set; } }
        /// <summary>
        /// Sent unchanged as the Authorization header on every POST in this class.
        /// </summary>
        private const string token = "YOUR_API_TOKEN";
        public class CreditResponse { public string email { get; set; } public int credit { get; set; } }
        public class ServiceResponse { public string service { get; set; } public string apiKey { get; set; } public int credit { get; set; } }
        /// <summary>
        /// Sends a HEAD request with a 1.2-second timeout and reports whether a response arrived.
        /// HttpWebRequest throws WebException for error statuses and timeouts, so those give false.
        /// WebRequest.Create runs outside the try, so a malformed URL or an unsupported scheme
        /// throws to the caller.
        /// </summary>
        public static bool URLExists(string url)
        {
            bool result = false;

            WebRequest webRequest = WebRequest.Create(url);
            webRequest.Timeout = 1200; // miliseconds
            webRequest.Method = "HEAD";

            HttpWebResponse response = null;

            try
            {
                response = (HttpWebResponse)webRequest.GetResponse();
                result = true;
            }
            catch (WebException webException)
            {
            }
            finally
            {
                if (response != null) response.Close();
            }

            return result;
        }
        public static void init()
        {
            // Must run before the POST methods if they are to use the configured server rather
            // than the starting value.
            baseEndpoint = getServicesEndpoint();
        }
        public static string getServicesEndpoint()
        {
            string jsonResult = "";
            using (var client = new WebClient())
            {
                try
                {
                    client.Headers.Add(HttpRequestHeader.ContentType, "application/json");
                    jsonResult = client.DownloadString("http://licensing.example/license/services.json");
                }
                catch (Exception err)
                {
                    // Any download failure, network or HTTP, gives null instead of an exception.
                    return null;
                }
            }
            // Deserialization sits outside the try, so a malformed JSON body throws through to the
            // caller and through init. An empty body, or one without server, ends in null.
            ServicesConfig config = JsonConvert.DeserializeObject<ServicesConfig>(jsonResult);
            if (config == null) return null;
            return config.server;
        }
        /// <summary>
        /// Posts {"user": ...} to /credit and returns the credit field. 0 covers a null reply, any
        /// exception and a real zero credit alike, so callers cannot tell them apart.
        /// </summary>
        public static int getCredit(string user)
        {
            try
            {
                var data = new { user = user }; // Anonymous type 
                using (var client = new WebClient())
                {
                    var address = baseEndpoint + "/credit";
                    client.Headers.Add(HttpRequestHeader.ContentType, "application/json");
                    client.Headers.Add(HttpRequestHeader.Authorization, token);
                    var json = (JsonConvert.SerializeObject(data));

                    string orderResultString = client.UploadString(new Uri(address), "POST", json);
                    CreditResponse orderResult = JsonConvert.DeserializeObject<CreditResponse>(orderResultString);
                    if (orderResult != null)
                        return orderResult.credit;
                    else return 0;
                }
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Returns the deserialized reply, which may itself be null, or null on any exception.
        /// </summary>
        public static ServiceResponse getAuthService(string user, string service)
        {
            try
            {
                var data = new { user = user, service = service }; // Anonymous type 
                using (var client = new WebClient())
                {
                    var address = baseEndpoint + "/serviceAuth";
                    client.Headers.Add(HttpRequestHeader.ContentType, "application/json");
                    client.Headers.Add(HttpRequestHeader.Authorization, token);
                    var json = (JsonConvert.SerializeObject(data));

                    string orderResultString = client.UploadString(new Uri(address), "POST", json);
                    ServiceResponse orderResult = JsonConvert.DeserializeObject<ServiceResponse>(orderResultString);
                    return orderResult;
                }
            }
            catch
            {
                return null;
            }
        }
        public static ServiceResponse getInfoService(string service)
        {
            try
            {
                var data = new { user = "", service = service }; // Anonymous type 
                using (var client = new WebClient())
                {
                    var address = baseEndpoint + "/serviceInfo";
                    client.Headers.Add(HttpRequestHeader.ContentType, "application/json");
                    client.Headers.Add(HttpRequestHeader.Authorization, token);
                    var json = (JsonConvert.SerializeObject(data));

                    string orderResultString = client.UploadString(new Uri(address), "POST", json);
                    ServiceResponse orderResult = JsonConvert.DeserializeObject<ServiceResponse>(orderResultString);
                    return orderResult;
                }
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Returns true once UploadString completes. WebClient throws for HTTP error statuses, so
        /// those land in the catch. The reply text is never inspected.
        /// </summary>
        public static bool payService(string user, string service)
        {
            try
            {
                var data = new { user = user, service = service }; // Anonymous type 
                using (var client = new WebClient())
                {
                    var address = baseEndpoint + "/servicePay";
                    client.Headers.Add(HttpRequestHeader.ContentType, "application/json");
                    client.Headers.Add(HttpRequestHeader.Authorization, token);
                    var json = (JsonConvert.SerializeObject(data));

                    string orderResultString = client.UploadString(new Uri(address), "POST", json);
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
