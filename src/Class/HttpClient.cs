/*
 * Sends a JSON body by POST and hands back the status code and the response text, read as UTF-8.
 */
using System.IO;
using System.Net;
using System.Text;

namespace BravaRix.Class
{
    public class HttpClient
    {
        /// <summary>
        /// POST JSON，返回 HTTP 状态码与回应内容；没有回应时返回 0
        /// </summary>
        public int Post(string url, string json, out string body)
        {
            body = "";
            HttpWebResponse response;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "application/json";
                byte[] data = Encoding.UTF8.GetBytes(json);
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
                // A status outside success makes GetResponse throw a WebException, and the catch
                // below still takes the response it carries, so a 404 returns 404 with its body.
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex)
            {
                response = ex.Response as HttpWebResponse;
                // When there is no response at all, as when nothing listens at the address, the
                // method returns 0 and leaves body empty; other exception types are not caught.
                if (response == null)
                {
                    return 0;
                }
            }

            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                body = reader.ReadToEnd();
                return (int)response.StatusCode;
            }
        }
    }
}
