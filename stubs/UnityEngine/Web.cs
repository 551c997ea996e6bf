// Part of the stand-in for the Unity engine: WWW and WWWForm (real HTTP, always through the EngineHost.ServerProxy proxy) and Ping.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    // GET without a form, POST of the form as application/x-www-form-urlencoded with one.
    public class WWW : IDisposable
    {
        static HttpClient client;
        static string clientProxy;
        readonly Task<(byte[] body, string error)> request;

        public string url { get; }
        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            request = Fetch(Client(), url, form);
        }

        static HttpClient Client()
        {
            if (client == null || clientProxy != EngineHost.ServerProxy)
            {
                clientProxy = EngineHost.ServerProxy;
                client = new HttpClient(new HttpClientHandler { Proxy = new WebProxy(clientProxy), UseProxy = true }) { Timeout = TimeSpan.FromSeconds(10) };
            }
            return client;
        }

        static async Task<(byte[], string)> Fetch(HttpClient c, string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage r = form == null ? await c.GetAsync(url) : await c.PostAsync(url, new FormUrlEncodedContent(form.fields));
                byte[] body = await r.Content.ReadAsByteArrayAsync();
                return (body, r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase);
            }
            catch (Exception e)
            {
                return (new byte[0], e.InnerException?.Message ?? e.Message);
            }
        }

        internal void Wait(int milliseconds) { request.Wait(milliseconds); }

        public bool isDone { get { return request.IsCompleted; } }
        public string error { get { return isDone ? request.Result.error : null; } }
        public byte[] bytes { get { return isDone ? request.Result.body : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }
        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                return t;
            }
        }
        /// <summary>
        /// Dispose does nothing here, so a running request goes on to its end, unlike Unity, whose
        /// Dispose aborts it.
        /// </summary>
        public void Dispose() { }
    }

    // Nothing is sent: the host is never pinged and the answer is at once "done".
    public class Ping
    {
        public Ping(string address) { }
        public bool isDone { get { return true; } }
    }
}
