/*
 * Checks the file size text, the stored settings and the POST helper, the last against a local
 * listener.
 */
using BravaRix.Class;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace BravaRix.Tests
{
    public class ClassTests
    {
        [Fact]
        public void FileToolsGivesTheSizeAndItsText()
        {
            string path = Path.GetTempFileName();
            // 1536 zero bytes give a length of 1536, and the same count formats as 1.50 KB.
            File.WriteAllBytes(path, new byte[1536]);
            Assert.Equal(1536, FileTools.GetFileSize(path));
            File.Delete(path);

            Assert.Equal("1023 B", FileTools.FileSizeFormat(1023));
            Assert.Equal("1.50 KB", FileTools.FileSizeFormat(1536));
            Assert.Equal("2.00 MB", FileTools.FileSizeFormat(2 * 1024 * 1024));
        }

        [Fact]
        public void ConfigToolsStoresValuesInConfigJson()
        {
            ConfigTools config = ConfigTools.GetInstance();
            // Writes the real config.json in the test's base directory, then checks both the
            // in-memory value and the JSON on disk; a key that was never set reads as empty.
            config.SetValue("Config.outputDir", "/tmp/BravaRix");

            Assert.Equal("/tmp/BravaRix", config.GetValue("Config.outputDir"));
            string file = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.json"));
            Assert.Equal("/tmp/BravaRix", (string)JObject.Parse(file)["Config.outputDir"]);
            Assert.Equal("", config.GetValue("Config.neverSet"));
        }

        [Fact]
        public async Task HttpClientPostGivesCodeAndBody()
        {
            // A random port between 20000 and 40000 lowers the chance of clashing with another
            // listener.
            int port = new Random().Next(20000, 40000);
            string url = "http://127.0.0.1:" + port + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            string posted = null;
            Task server = Task.Run(() =>
            {
                // The server answers exactly two requests, first with 200 and then with 404, each
                // with a body that holds the code, and records the text last posted.
                foreach (int code in new[] { 200, 404 })
                {
                    HttpListenerContext context = listener.GetContext();
                    using (StreamReader reader = new StreamReader(context.Request.InputStream))
                    {
                        posted = reader.ReadToEnd();
                    }
                    byte[] answer = Encoding.UTF8.GetBytes("{\"ret\":" + code + "}");
                    context.Response.StatusCode = code;
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
            });

            HttpClient client = new HttpClient();
            string body;
            Assert.Equal(200, client.Post(url, "{\"app_name\":\"BravaRix\"}", out body));
            // posted is set before the response is sent, so it is ready once Post returns.
            Assert.Equal("{\"app_name\":\"BravaRix\"}", posted);
            Assert.Equal("{\"ret\":200}", body);
            // The 404 still yields its body, since Post reads the response that the exception
            // carries.
            Assert.Equal(404, client.Post(url, "{}", out body));
            Assert.Equal("{\"ret\":404}", body);
            await server;
            listener.Stop();

            // With the listener stopped nothing answers, so Post returns 0 and an empty body.
            Assert.Equal(0, client.Post(url, "{}", out body));
            Assert.Equal("", body);
        }
    }
}
