namespace Cylarel.Examples
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Threading;
    using System.Web;
    using System.Web.Hosting;

    /// <summary>
    ///   Part 002: does the web server's part for the example blog site (site/), whose web.config registers the
    ///   old-blog URL redirect module: it listens on 127.0.0.1 and hands each request to ASP.NET.
    /// </summary>
    public static class BlogExample
    {
        public static void Run(string[] args)
        {
            // args[0] is the example's name, so the port is the second argument; it is 8080 when
            // that argument is absent, and int.Parse throws on text that is not a number.
            int port = args.Length > 1 ? int.Parse(args[1]) : 8080;

            using (BlogServer server = new BlogServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site"), port))
            {
                Console.WriteLine("Blog site listening on http://127.0.0.1:" + port + "/ (Enter stops it)");
                Console.ReadLine();
            }
        }
    }

    /// <summary>
    ///   Listens on 127.0.0.1 and runs each request through the ASP.NET pipeline of a site folder.
    /// </summary>
    public sealed class BlogServer : IDisposable
    {
        /// <summary>
        /// ASP.NET's new application domain loads assemblies from the site's bin, and AspNetHost
        /// itself lives in Cylarel.Examples.exe, so all three must be there before
        /// CreateApplicationHost runs.
        /// </summary>
        private static readonly string[] SiteAssemblies = { "Cylarel.BlogEngine.Web.dll", "BlogEngine.Core.dll", "Cylarel.Examples.exe" };

        private readonly HttpListener _listener = new HttpListener();
        private readonly AspNetHost _host;
        private readonly Thread _loop;

        public BlogServer(string sitePath, int port)
        {
            // The start fills the site's bin/ with the module, the blog and this host.
            string bin = Directory.CreateDirectory(Path.Combine(sitePath, "bin")).FullName;
            foreach (string assembly in SiteAssemblies)
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assembly), Path.Combine(bin, assembly), true);
            }

            // The returned object is a proxy into the site's domain; the cast holds because
            // AspNetHost derives from MarshalByRefObject.
            _host = (AspNetHost)ApplicationHost.CreateApplicationHost(typeof(AspNetHost), "/", Path.GetFullPath(sitePath));
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            _loop = new Thread(Serve) { IsBackground = true };
            _loop.Start();
        }

        public void Dispose()
        {
            // Closing first makes the blocked GetContext throw, so Serve returns and Join can
            // finish.
            _listener.Close();
            _loop.Join();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // Either exception means the listener was closed while waiting, which is how
                    // the loop stops.
                    context = _listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }

                // SimpleWorkerRequest takes the page without its leading slash and the query
                // without '?'; for /post/a.aspx?x=1 this passes "post/a.aspx" and "x=1".
                AspNetResponse answer = _host.Process(context.Request.Url.AbsolutePath.TrimStart('/'), context.Request.Url.Query.TrimStart('?'));
                context.Response.StatusCode = answer.Status;
                for (int index = 0; index < answer.HeaderNames.Count; index++)
                {
                    // Content-Length is not copied; the listener's response frames the written
                    // body itself.
                    if (answer.HeaderNames[index] != "Content-Length")
                    {
                        context.Response.AddHeader(answer.HeaderNames[index], answer.HeaderValues[index]);
                    }
                }

                context.Response.OutputStream.Write(answer.Body, 0, answer.Body.Length);
                context.Response.Close();
            }
        }
    }

    /// <summary>
    ///   What ASP.NET answered to one request.
    /// </summary>
    [Serializable]
    public class AspNetResponse
    {
        public int Status { get; set; }

        public List<string> HeaderNames { get; set; }

        public List<string> HeaderValues { get; set; }

        public byte[] Body { get; set; }
    }

    /// <summary>
    ///   Lives in the site's application domain and runs requests through HttpRuntime.
    /// </summary>
    public class AspNetHost : MarshalByRefObject
    {
        public AspNetResponse Process(string page, string query)
        {
            WorkerRequest request = new WorkerRequest(page, query);
            HttpRuntime.ProcessRequest(request);
            // ProcessRequest can finish the request on another thread, so the wait on Done holds
            // the reply until EndOfRequest has filled Response.
            request.Done.WaitOne();
            return request.Response;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        ///   A request whose status, headers and body are kept for the listener to send.
        /// </summary>
        private class WorkerRequest : SimpleWorkerRequest
        {
            private readonly MemoryStream _body = new MemoryStream();
            private readonly string _path;
            private readonly string _query;

            public WorkerRequest(string page, string query)
                : base(page, query, TextWriter.Null)
            {
                // The page arrives without its leading slash, so the slash is put back for the
                // path getters below.
                _path = "/" + page;
                _query = query;
                Done = new ManualResetEvent(false);
                // Status stays 200 when ASP.NET never calls SendStatus.
                Response = new AspNetResponse { Status = 200, HeaderNames = new List<string>(), HeaderValues = new List<string>() };
            }

            public ManualResetEvent Done { get; private set; }

            public AspNetResponse Response { get; private set; }

            // Mono's SimpleWorkerRequest cuts a path at its first folder that does not exist; the whole path is the file's.
            public override string GetRawUrl()
            {
                return _query.Length > 0 ? _path + "?" + _query : _path;
            }

            public override string GetUriPath()
            {
                return _path;
            }

            public override string GetFilePath()
            {
                return _path;
            }

            public override string GetPathInfo()
            {
                return string.Empty;
            }

            public override void SendStatus(int statusCode, string statusDescription)
            {
                Response.Status = statusCode;
            }

            public override void SendKnownResponseHeader(int index, string value)
            {
                // Known headers are turned into their names so every header lands in the same pair
                // of lists, whose entries stay aligned by index.
                SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
            }

            public override void SendUnknownResponseHeader(string name, string value)
            {
                Response.HeaderNames.Add(name);
                Response.HeaderValues.Add(value);
            }

            public override void SendResponseFromMemory(byte[] data, int length)
            {
                // The body can arrive in several pieces, each appended in order.
                _body.Write(data, 0, length);
            }

            public override void EndOfRequest()
            {
                // Body is filled before Done is set; the other order could let Process return a
                // response whose Body is still null.
                Response.Body = _body.ToArray();
                Done.Set();
            }
        }
    }
}
