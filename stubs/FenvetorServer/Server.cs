// Stand-in for the conferencing/PBX server: the HTTP side (System.Net.HttpListener on loopback).
// POST /v11/Request/<Name> carries Req<Name> as gzipped XML (application/zip) or plain XML
// (text/xml) and gets Res<Name> back the same way; GET /s/<code> follows a short URL.
// Tests start it in-process with Server.Start(dataFile, url) and stop it with Dispose().
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace FenvetorServer
{
    public sealed class Server : IDisposable
    {
        public const string DefaultUrl = "http://127.0.0.1:8711/";

        readonly HttpListener listener = new HttpListener();
        readonly Endpoints endpoints;
        Thread loop;

        /// <summary>The state the server works on. Each request runs under lock (Data); readers lock it too.</summary>
        public ServerData Data { get; }

        /// <summary>The listening prefix, ending with "/".</summary>
        public string Url { get; }

        /// <summary>Receives one line per request when set.</summary>
        public Action<string> Log { get; set; }

        Server(ServerData data, string url)
        {
            Data = data;
            Url = url.EndsWith("/") ? url : url + "/";
            endpoints = new Endpoints(data, Url);
        }

        /// <summary>Loads the data file and starts answering at url (e.g. http://127.0.0.1:8711/).</summary>
        public static Server Start(string dataFile, string url = DefaultUrl, Action<string> log = null)
        {
            Server server = new Server(ServerData.Load(dataFile), url ?? DefaultUrl);
            server.Log = log;
            server.listener.Prefixes.Add(server.Url);
            server.listener.Start();
            server.loop = new Thread(server.Loop) { IsBackground = true, Name = "FenvetorServer" };
            server.loop.Start();
            return server;
        }

        void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch
                {
                    break;
                }
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        void Serve(HttpListenerContext ctx)
        {
            HttpListenerResponse resp = ctx.Response;
            try
            {
                string path = ctx.Request.Url.AbsolutePath;
                const string prefix = "/v11/Request/";
                if (ctx.Request.HttpMethod == "POST" && path.StartsWith(prefix))
                {
                    string name = path.Substring(prefix.Length);
                    byte[] body;
                    using (MemoryStream ms = new MemoryStream())
                    {
                        ctx.Request.InputStream.CopyTo(ms);
                        body = ms.ToArray();
                    }
                    bool zip = (ctx.Request.ContentType ?? "").StartsWith("application/zip", StringComparison.OrdinalIgnoreCase);
                    Endpoints.Answer answer;
                    lock (Data)
                    {
                        answer = endpoints.Handle(name, body, zip);
                    }
                    if (answer == null)
                    {
                        resp.StatusCode = (int)HttpStatusCode.NotFound;
                        Log?.Invoke("POST " + name + " -> unknown");
                        return;
                    }
                    Log?.Invoke("POST " + name + (zip ? " [zip] " : " [xml] ") + answer.Summary);
                    resp.ContentType = answer.ContentType;
                    resp.ContentLength64 = answer.Body.Length;
                    resp.OutputStream.Write(answer.Body, 0, answer.Body.Length);
                }
                else if (ctx.Request.HttpMethod == "GET" && path.StartsWith("/s/"))
                {
                    string target;
                    lock (Data)
                    {
                        target = endpoints.ResolveShortUrl(path.Substring(3));
                    }
                    Log?.Invoke("GET " + path + " -> " + (target ?? "unknown"));
                    if (target == null)
                    {
                        resp.StatusCode = (int)HttpStatusCode.NotFound;
                    }
                    else
                    {
                        resp.Redirect(target);
                    }
                }
                else
                {
                    resp.StatusCode = (int)HttpStatusCode.NotFound;
                }
            }
            catch (Exception ex)
            {
                Log?.Invoke("error: " + ex.Message);
                try { resp.StatusCode = (int)HttpStatusCode.InternalServerError; } catch { }
            }
            finally
            {
                try { resp.Close(); } catch { }
            }
        }

        public void Dispose()
        {
            try
            {
                listener.Stop();
                listener.Close();
            }
            catch
            {
            }
            loop?.Join(5000);
        }
    }
}
