// Stand-in for Unity's UnityWebRequest and DownloadHandlerScript (UnityEngine.Networking), done
// with .NET's HttpClient, and for the SceneManager type (UnityEngine.SceneManagement).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        protected virtual byte[] GetData()
        {
            return null;
        }

        protected virtual bool ReceiveData(byte[] data, int dataLength)
        {
            return true;
        }

        protected virtual void CompleteContent()
        {
        }

        protected virtual void ReceiveContentLength(int contentLength)
        {
        }

        internal byte[] m_Buffer;

        /// <summary>
        /// Nothing native is held here; a subclass releases what it holds.
        /// </summary>
        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Feeds a response: its length, then the body in chunks, then the end; false stops it.
        /// </summary>
        internal void Feed(long? length, Stream body)
        {
            if (length.HasValue)
                ReceiveContentLength((int)length.Value);
            byte[] buffer = m_Buffer ?? new byte[64 * 1024];
            int read;
            while ((read = body.Read(buffer, 0, buffer.Length)) > 0)
            {
                if (!ReceiveData(buffer, read))
                    return;
            }
            CompleteContent();
        }
    }

    public class DownloadHandlerScript : DownloadHandler
    {
        public DownloadHandlerScript()
        {
        }

        public DownloadHandlerScript(byte[] preallocatedBuffer)
        {
            m_Buffer = preallocatedBuffer;
        }
    }

    public class UnityWebRequest
    {
        readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        readonly string m_Url;

        /// <summary>
        /// chunkedTransfer is never read in this stub, while Unity uses it to choose chunked
        /// transfer encoding for the request.
        /// </summary>
        public bool chunkedTransfer;
        public bool disposeDownloadHandlerOnDispose;
        public DownloadHandler downloadHandler;
        public float downloadProgress;
        public long responseCode;

        public UnityWebRequest(string url)
        {
            m_Url = url;
        }

        public void SetRequestHeader(string name, string value)
        {
            m_Headers[name] = value;
        }

        /// <summary>
        /// Does the GET at once, headers included, and feeds the download handler; the operation
        /// it returns is done.
        /// </summary>
        public AsyncOperation Send()
        {
            try
            {
                using (HttpClient client = new HttpClient())
                using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, m_Url))
                {
                    foreach (var header in m_Headers)
                        request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    using (HttpResponseMessage response = client.Send(request, HttpCompletionOption.ResponseHeadersRead))
                    {
                        responseCode = (long)response.StatusCode;
                        if (downloadHandler != null)
                            downloadHandler.Feed(response.Content.Headers.ContentLength, response.Content.ReadAsStream());
                    }
                }
                downloadProgress = 1f;
            }
            catch (Exception e)
            {
                // A failed request is only logged here, and responseCode and downloadProgress keep
                // their earlier values. Unity reports a failure through the request's error
                // property without logging it.
                Debug.LogError("UnityWebRequest: " + e.Message);
            }
            return new AsyncOperation();
        }

        public void Dispose()
        {
            if (disposeDownloadHandlerOnDispose && downloadHandler != null)
                downloadHandler.Dispose();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// This SceneManager has no members, unlike Unity's, which loads scenes and reports on them.
    /// </summary>
    public class SceneManager
    {
    }
}
