/*
 * Each request's body is read as UTF-8 and offered in turn to the ActiveCampaign, Pipedrive and
 * Odoo handlers until one reports it handled. A request that none of them handles gets a
 * plain-text 404, and an exception while reading or handling gets a plain-text 500 carrying the
 * exception's message. Stopping the listener in Dispose ends the loop thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace CrmServer
{
    /// <summary>
    /// Stand-in for the CRM services (ActiveCampaign API v3, Pipedrive API v1, Odoo XML-RPC), not
    /// the services themselves: an HttpListener on 127.0.0.1 with an in-memory store seeded from a
    /// JSON file that holds one section per CRM. Requests are answered one at a time.
    /// </summary>
    public class Server : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly List<IApi> _apis = new List<IApi>();
        private Thread _thread;

        public int Port { get; }
        public string Url => "http://127.0.0.1:" + Port;

        public Server(int port, string seedFile)
        {
            Port = port;
            JObject seed = JObject.Parse(File.ReadAllText(seedFile));
            _apis.Add(new ActiveCampaignApi(seed["activecampaign"]));
            _apis.Add(new PipedriveApi(seed["pipedrive"]));
            _apis.Add(new OdooApi(seed["odoo"]));
            _listener.Prefixes.Add(Url + "/");
        }

        /// <summary>A port that nothing listens on now.</summary>
        public static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Loop) { IsBackground = true };
            _thread.Start();
        }

        private void Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                try
                {
                    string body;
                    using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                        body = reader.ReadToEnd();
                    bool handled = false;
                    foreach (IApi api in _apis)
                        if (handled = api.Handle(context, body)) break;
                    if (!handled) Write(context, 404, "text/plain", "Not Found");
                }
                catch (Exception e)
                {
                    try { Write(context, 500, "text/plain", e.Message); } catch (Exception) { }
                }
            }
        }

        /// <summary>The request's query parameters, decoded; a repeated name keeps its last value.</summary>
        public static Dictionary<string, string> Query(HttpListenerContext context)
        {
            Dictionary<string, string> query = new Dictionary<string, string>();
            foreach (string pair in context.Request.Url.Query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split(new[] { '=' }, 2);
                query[Uri.UnescapeDataString(kv[0].Replace('+', ' '))] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
            }
            return query;
        }

        /// <summary>Writes a whole response and closes it.</summary>
        public static void Write(HttpListenerContext context, int status, string contentType, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType + "; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.OutputStream.Close();
        }

        public void Dispose()
        {
            if (_listener.IsListening) _listener.Stop();
            _listener.Close();
        }
    }
}
