// A stand-in of the Unity engine's web requests and JSON: each request goes over HTTP, as a form, to
// PORTAL_URL (default http://localhost:5080) in place of the URL's scheme and host, done before SendWebRequest returns.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new();

        public void AddField(string fieldName, string value) => fields.Add(new(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Public properties are set too and no Serializable attribute is needed, where Unity's
        /// JsonUtility fills only serializable fields.
        /// </summary>
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }
}

namespace UnityEngine.Networking
{
    public sealed class UnityWebRequestAsyncOperation { }

    public sealed class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public sealed class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        /// <summary>
        /// A fixed 10 second timeout applies here, where a UnityWebRequest has none unless its
        /// timeout is set.
        /// </summary>
        static readonly HttpClient client = new() { Timeout = TimeSpan.FromSeconds(10) };
        readonly HttpRequestMessage request;

        UnityWebRequest(HttpRequestMessage request) => this.request = request;

        public Result result { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new();

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            string portal = Environment.GetEnvironmentVariable("PORTAL_URL") ?? "http://localhost:5080";
            return new UnityWebRequest(new HttpRequestMessage(HttpMethod.Post, portal.TrimEnd('/') + new Uri(uri).PathAndQuery)
            {
                Content = new FormUrlEncodedContent(formData.fields)
            });
        }

        public void SetRequestHeader(string name, string value) => request.Headers.TryAddWithoutValidation(name, value);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                using HttpResponseMessage response = client.Send(request);
                downloadHandler.text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
                result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
                if (!response.IsSuccessStatusCode) error = $"HTTP/1.1 {(int)response.StatusCode} {response.ReasonPhrase}";
            }
            catch (Exception e) when (e is HttpRequestException || e is OperationCanceledException)
            {
                result = Result.ConnectionError;
                error = "Cannot connect to destination host (" + e.Message + ")";
            }
            return new UnityWebRequestAsyncOperation();
        }

        public void Dispose() => request.Dispose();
    }
}
