using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Galremex;
using Newtonsoft.Json.Linq;

namespace Galremex.Tests
{
    /// <summary>
    /// Listens on 127.0.0.1 on a free port, records each request's path and body, and answers
    /// with the status and body that the test gives it.
    /// </summary>
    sealed class FakeService : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly List<Tuple<string, JObject>> Requests = new List<Tuple<string, JObject>>();
        public Func<string, string> Answer = verb => "{}";
        public int Status = 200;
        public readonly string Address;
        public readonly string Folder = Directory.CreateTempSubdirectory().FullName;

        public FakeService()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Address = string.Format("http://127.0.0.1:{0}/v1/", ((IPEndPoint)probe.LocalEndpoint).Port);
            probe.Stop();
            listener.Prefixes.Add(Address);
            listener.Start();
            Task.Run(Serve);
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string path = context.Request.Url.AbsolutePath;
                lock (Requests)
                    Requests.Add(Tuple.Create(path, JObject.Parse(new StreamReader(context.Request.InputStream).ReadToEnd())));
                byte[] body = Encoding.UTF8.GetBytes(Answer(path.Substring("/v1/".Length)));
                context.Response.StatusCode = Status;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public const string Settings = "<APIKey>K1</APIKey><APISecret>S1</APISecret><Version>v1</Version><BrokerCode>demo.</BrokerCode>";

        /// <summary>
        /// Writes an api.config with these elements into Folder and gives its path.
        /// </summary>
        public string WriteConfig(string elements)
        {
            string path = Path.Combine(Folder, "api.config");
            File.WriteAllText(path, "<Config>" + elements + "</Config>");
            return path;
        }

        /// <summary>
        /// Builds the API as TestApplication does, from an api.config that points here.
        /// </summary>
        public API NewApi()
        {
            return new API(Config.ReadFromFile(WriteConfig(Settings + "<URL>" + Address + "</URL>")));
        }

        public void Dispose()
        {
            listener.Close();
            Directory.Delete(Folder, true);
        }
    }
}
