// Stand-in for the Unity engine: WWW, a GET request made for real through HttpClient (so the standard
// http_proxy setting applies), and WWWForm. A coroutine that yields a WWW resumes once the answer is in.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        readonly Task task;
        string body, failure;

        public WWW(string url)
        {
            task = Fetch(url);
        }

        async Task Fetch(string url)
        {
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                using (var response = await client.GetAsync(url))
                {
                    body = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e) { failure = e.Message; }
        }

        internal void WaitDone() { task.Wait(); }

        public bool isDone { get { return task.IsCompleted; } }
        public string text { get { WaitDone(); return body ?? ""; } }
        public string error { get { WaitDone(); return failure; } }

        /// <summary>Form encoding: a space becomes '+'.</summary>
        public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
    }

    public class WWWForm
    {
        internal readonly Dictionary<string, byte[]> binaryData = new Dictionary<string, byte[]>();
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { binaryData[fieldName] = contents; }
    }
}
