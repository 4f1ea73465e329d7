// Stand-in for Unity's web requests (UnityEngine.Networking: UnityWebRequest,
// UnityWebRequestTexture, UnityWebRequestAsyncOperation, DownloadHandlerTexture). Requests are
// real: http:// and https:// through HttpClient, file:// from disk. Game time is simulated, so the
// request is made in full when it is sent (it takes no game time) and its operation is done at once.
using System;
using System.IO;
using System.Net.Http;

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        internal byte[] Body;
        internal Texture2D Texture;
        private readonly string _url;

        public string error { get; private set; }
        public bool isDone { get; private set; }
        /// <summary>The destination could not be reached (refused, unknown host, timeout, missing file).</summary>
        public bool isNetworkError { get; private set; }
        /// <summary>The server answered with a status that is not success.</summary>
        public bool isHttpError { get; private set; }

        public UnityWebRequest(string url)
        {
            _url = url;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (!isDone)
            {
                Fetch();
                isDone = true;
            }
            return new UnityWebRequestAsyncOperation(this);
        }

        private void Fetch()
        {
            Uri uri;
            if (_url == null || !Uri.TryCreate(_url, UriKind.Absolute, out uri))
            {
                FailNetwork("Malformed URL: " + _url);
                return;
            }
            if (uri.IsFile)
            {
                FetchFile(uri.LocalPath);
                return;
            }
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
            {
                FailNetwork("Unsupported protocol: " + uri.Scheme);
                return;
            }
            try
            {
                using (var response = Client.Send(new HttpRequestMessage(HttpMethod.Get, uri)))
                using (var stream = new MemoryStream())
                {
                    response.Content.ReadAsStream().CopyTo(stream);
                    Body = stream.ToArray();
                    if (!response.IsSuccessStatusCode)
                    {
                        isHttpError = true;
                        error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (HttpRequestException e)
            {
                FailNetwork("Cannot connect to destination host: " + e.Message);
            }
            catch (OperationCanceledException)
            {
                FailNetwork("Request timeout");
            }
            catch (IOException e)
            {
                FailNetwork("Connection lost: " + e.Message);
            }
        }

        private void FetchFile(string path)
        {
            try
            {
                Body = File.ReadAllBytes(path);
            }
            catch (IOException e)
            {
                FailNetwork("Cannot read file: " + e.Message);
            }
            catch (UnauthorizedAccessException e)
            {
                FailNetwork("Cannot read file: " + e.Message);
            }
        }

        private void FailNetwork(string message)
        {
            isNetworkError = true;
            error = message;
            Body = null;
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        private readonly UnityWebRequest _request;

        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            _request = request;
        }

        public override bool isDone
        {
            get { return _request.isDone; }
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            return new UnityWebRequest(uri);
        }
    }

    public static class DownloadHandlerTexture
    {
        /// <summary>The body decoded as a picture; null when the request failed or the body is not
        /// one.</summary>
        public static Texture2D GetContent(UnityWebRequest www)
        {
            if (www.Texture == null && www.isDone && !www.isNetworkError && !www.isHttpError && www.Body != null)
            {
                var texture = new Texture2D(0, 0);
                if (texture.LoadImage(www.Body)) www.Texture = texture;
            }
            return www.Texture;
        }
    }
}
