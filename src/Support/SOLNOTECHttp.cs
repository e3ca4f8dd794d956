using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace SOLNOTEC.Support
{
    /// <summary>
    /// Simple Plus-friendly HTTP helper.
    /// Provides console-driven logging and retry-based JSON transport.
    /// </summary>
    public class SOLNOTECHttp : IDisposable
    {
        #region Events

        /// <summary>Informational messages about request/response lifecycle. Safe to ignore.</summary>
        public Action<string> onConsole;

        /// <summary>Internal exception handler for library-level errors.</summary>
        public Action<string, Exception> onException;

        /// <summary>Fires when the underlying request timed out. Check <see cref="SOLNOTECHttp.Response"/> for details.</summary>
        public Action onTimeout;

        /// <summary>Fires when the connection to the host cannot be established (DNS fail, reset, unreachable). Distinct from an HTTP status code (e.g. 404). <see cref="SOLNOTECHttp.Response"/> is set to 502 (Bad Gateway).</summary>
        public Action onInvalidConnection;

        /// <summary>Fires when the URI supplied to <see cref="SOLNOTECHttp.Link(string, int, string)"/> cannot be parsed (typically a missing scheme, e.g. http:// or https://).</summary>
        public Action onInvalidUri;

        #endregion

        #region Private Members

        private bool _cookies = false;
        private CookieContainer _cookieContainer = null;
        private Uri _baseUri = null;

        #endregion

        #region Public Properties

        private string _baseUrl;
        private int _timeoutSeconds = 30;

        private HttpResponseMessage _lastResponse;

        /// <summary>Base URL the instance is configured against. Set by <see cref="Link(string, int, string)"/>.</summary>
        public string BaseURL
        {
            get { return _baseUrl; }
            set { _baseUrl = value; }
        }

        /// <summary>Response object from the most recent HTTP request triggered by any of the get/put/post methods. The object persists until the next request — useful for inspecting status code, headers, or content.</summary>
        public HttpResponseMessage Response
        {
            get { return _lastResponse; }
            set { _lastResponse = value; }
        }

        private bool _removeCRLF = false;
        /// <summary>If true, all CR/LF characters are removed from the logged response text and from the string returned by <see cref="getString"/>.</summary>
        public bool RemoveCRLF
        {
            get { return _removeCRLF; }
            set { _removeCRLF = value; }
        }

        /// <summary>
        /// Timeout in seconds for each request. Default 30; a value of 0 or less
        /// falls back to 30 seconds. A request that runs longer is cancelled and
        /// surfaced via <see cref="onTimeout"/>.
        /// </summary>
        public int TimeOut
        {
            get { return _timeoutSeconds; }
            set { _timeoutSeconds = value; }
        }

        private HttpClient _httpClient;
        private HttpClientHandler _httpClientHandler;
        private bool _ownsClient = false;
        private readonly HttpRequestMessage _defaults = new HttpRequestMessage(); // this instance's default headers, added to each of its requests, as a linked client is shared
        private bool _followRedirects = true;
        private CancellationTokenSource _streamCts;
        private HttpResponseMessage _streamResponse;
        private int _streamGen = 0;

        private readonly char[] NEWLINE_TRIM_CHARS = new char[] { '\n', '\r' };

        /// <summary>
        /// JSON serializer settings used when parsing response bodies.
        /// NullValueHandling.Ignore skips null values.
        /// </summary>
        private readonly JsonSerializerSettings _jsonSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore
        };

        private readonly object _streamLock = new object();

        /// <summary>True when the instance's own client follows HTTP redirects automatically.</summary>
        public bool FollowRedirects
        {
            get { return _followRedirects; }
        }

        /// <summary>
        /// Computes the redirect target from the last response if it is an HTTP
        /// redirect (3xx) carrying a Location header. An absolute Location is
        /// returned as-is; a relative one is resolved against the request URI.
        /// Returns null when the last response was not a redirect (or its
        /// Location could not be determined).
        /// </summary>
        public Uri Location
        {
            get
            {
                HttpResponseMessage r = Response;
                Uri loc = r?.Headers?.Location;
                if (r == null || loc == null) return null;

                int code = (int)r.StatusCode;
                if (code < 300 || code > 399) return null;

                if (loc.IsAbsoluteUri) return loc;

                Uri req = r.RequestMessage?.RequestUri;
                return req != null ? new Uri(req, loc) : null;
            }
        }

        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Creates an instance with its own HttpClient.
        /// </summary>
        /// <param name="useCookies">If true, a CookieContainer is attached to the instance's client.</param>
        /// <param name="followRedirects">If true, the instance's client follows redirects automatically.</param>
        public SOLNOTECHttp(bool useCookies = false, bool followRedirects = true)
        {
            _cookies = useCookies;
            _followRedirects = followRedirects;
            createClient();
        }

        #region Client Lifecycle

        /// <summary>
        /// Establishes an HttpClient that can be shared between instances via
        /// <see cref="Link(HttpClient, string, int, string)"/>.
        /// </summary>
        public static HttpClient establishClient()
        {
            return new HttpClient(new HttpClientHandler
            {
                AutomaticDecompression = DecompressionMethods.GZip,
                ServerCertificateCustomValidationCallback = (message, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None
            }) { Timeout = Timeout.InfiniteTimeSpan };
        }

        /// <summary>
        /// Builds the instance's own client and handler; a previously owned client
        /// is then disposed (the default headers stay on the instance).
        /// </summary>
        private void createClient()
        {
            var handler = new HttpClientHandler
            {
                AutomaticDecompression = DecompressionMethods.GZip,
                AllowAutoRedirect = _followRedirects
            };
            handler.ServerCertificateCustomValidationCallback = (message, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            if (_cookies)
            {
                _cookieContainer = new CookieContainer();
                handler.CookieContainer = _cookieContainer;
                handler.UseCookies = true;
            }

            var client = new HttpClient(handler) { Timeout = Timeout.InfiniteTimeSpan };

            HttpClient previous = _ownsClient ? _httpClient : null;

            _httpClientHandler = handler;
            _httpClient = client;
            _ownsClient = true;

            try { previous?.Dispose(); } catch { }
        }

        #endregion

        #region Request Lifecycle

        /// <summary>
        /// Closes any open event stream and disposes the HttpClient if this instance owns it. Logs teardown via <see cref="onConsole"/>.
        /// </summary>
        public void Dispose()
        {
            onConsole?.Invoke($"Disconnecting callbacks...");

            closeStream();

            if (_ownsClient)
            {
                _httpClient?.Dispose();
            }
        }

        #endregion // Request Lifecycle

        #region Client Linkage

        /// <summary>
        /// Link this instance to a caller-supplied HttpClient (typically one
        /// created by <see cref="establishClient"/> and shared by the program).
        /// The instance no longer owns a client afterwards, so cookies set up by
        /// the constructor are not attached to the linked client.
        /// </summary>
        /// <param name="client">HttpClient to bind. Must be non-null.</param>
        /// <param name="baseUrl">The base URL to use for all requests.</param>
        /// <param name="seconds"><see cref="SOLNOTECHttp.TimeOut"/> value to use for all requests.</param>
        /// <param name="mediaType">Value of the default Accept header.</param>
        public bool Link(HttpClient client, string baseUrl, int seconds = 0, string mediaType = "application/json")
        {
            if (client == null)
            {
                onException?.Invoke("Error occurred in Link()",
                    new ArgumentNullException(nameof(client)));
                return false;
            }

            if (client != _httpClient)
            {
                if (_ownsClient)
                {
                    try { _httpClient?.Dispose(); } catch { }
                }
                _httpClient = client;
                _httpClientHandler = null;
                _ownsClient = false;

                if (_cookies)
                {
                    onConsole?.Invoke("Cookie container is not used with a linked HttpClient.");
                }
            }

            return Link(baseUrl, seconds, mediaType);
        }

        /// <summary>
        /// Sets up the HttpClient
        /// </summary>
        /// <param name="baseUrl">The base URL to use for all requests.</param>
        /// <param name="seconds"><see cref="SOLNOTECHttp.TimeOut"/> value to use for all requests.</param>
        /// <param name="mediaType">Value of the default Accept header.</param>
        public bool Link(string baseUrl, int seconds = 0, string mediaType = "application/json")
        {
            try
            {
                var uri = new Uri(baseUrl);
                BaseURL = baseUrl;
                _baseUri = uri;

                if (seconds > 0) this.TimeOut = seconds;

                onConsole?.Invoke($"Setting up connection to {baseUrl} with a TimeOut of {TimeOut} seconds.");

                AddAcceptHeader(string.IsNullOrEmpty(mediaType) ? "application/json" : mediaType);

                ServicePointManager.Expect100Continue = false;

                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls |
                                                       SecurityProtocolType.Tls11 |
                                                       SecurityProtocolType.Tls12;

                ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, errors) => errors == SslPolicyErrors.None;

                return true;
            }
            catch (UriFormatException)
            {
                onInvalidUri?.Invoke();
            }
            catch (Exception ex)
            {
                onException?.Invoke("Error occurred in Link()", ex);
            }

            return false;
        }

        /// <summary>Resolves <paramref name="path"/> to an absolute URI. Absolute inputs return as-is; relatives resolve against BaseURL.</summary>
        private Uri getFullUri(string path)
        {
            Uri absolute;
            if (Uri.TryCreate(path, UriKind.Absolute, out absolute) &&
                (absolute.Scheme == Uri.UriSchemeHttp || absolute.Scheme == Uri.UriSchemeHttps))
            {
                return absolute;
            }

            if (_baseUri == null)
            {
                throw new InvalidOperationException(
                    "Relative URL used but no base URL is configured. Call Link() first.");
            }

            return new Uri(_baseUri, path ?? string.Empty);
        }

        #region SendCore

        /// <summary>
        /// Sends a request and waits for the response. A request that runs longer
        /// than <see cref="TimeOut"/> is cancelled and raises a TimeoutException.
        /// </summary>
        private HttpResponseMessage SendCore(HttpMethod method, string path, HttpContent content, Dictionary<string, string> extraHeaders)
        {
            var request = new HttpRequestMessage(method, getFullUri(path)) { Content = content };

            if (extraHeaders != null)
            {
                foreach (var kvp in extraHeaders)
                {
                    if (!request.Headers.TryAddWithoutValidation(kvp.Key, kvp.Value))
                    {
                        content?.Headers.Remove(kvp.Key);
                        content?.Headers.TryAddWithoutValidation(kvp.Key, kvp.Value);
                    }
                }
            }
            addDefaultHeaders(request);

            int seconds = TimeOut > 0 ? TimeOut : 30;
            var cts = new CancellationTokenSource(TimeSpan.FromSeconds(seconds));

            try
            {
                Task<HttpResponseMessage> sendTask = _httpClient.SendAsync(request, cts.Token);

                if (!sendTask.Wait(TimeSpan.FromSeconds(seconds)))
                {
                    cts.Cancel();
                    sendTask.ContinueWith(t => t.Exception, TaskContinuationOptions.OnlyOnFaulted);
                    throw new TimeoutException($"Request timed out after {seconds} seconds.");
                }

                return sendTask.GetAwaiter().GetResult();
            }
            catch (Exception) when (cts.IsCancellationRequested)
            {
                throw new TimeoutException($"Request timed out after {seconds} seconds.");
            }
            finally
            {
                cts.Dispose();
            }
        }

        #endregion // SendCore

        #region Redirects

        /// <summary>
        /// Follows redirects of the last response on the same host and scheme, up to
        /// <paramref name="hops"/> times, storing each fetched body in <paramref name="page"/>.
        /// Returns the URI where the chain ends, or the redirect target when it leaves the host or scheme.
        /// </summary>
        public Uri landed(ref string page, int hops = 10)
        {
            onConsole?.Invoke("Following redirects...");

            Uri current = Response?.RequestMessage?.RequestUri;

            for (int hop = 0; current != null && hop < hops; hop++)
            {
                Uri next = Location;
                if (next == null)
                    return current;

                if (!next.Host.Equals(current.Host, StringComparison.OrdinalIgnoreCase))
                    return next;

                if (!next.Scheme.Equals(current.Scheme, StringComparison.OrdinalIgnoreCase))
                    return next;

                page = getString(next.AbsoluteUri, 1);
                current = Response?.RequestMessage?.RequestUri;
            }

            return current;
        }

        #endregion // Redirects

        #endregion // Client Linkage

        #region Event Stream

        /// <summary>Returns true while an event stream is open on this instance.</summary>
        public bool isStreaming
        {
            get
            {
                lock (_streamLock)
                {
                    return _streamResponse != null;
                }
            }
        }

        /// <summary>
        /// Open a server-sent-event stream. Any stream already open is closed first.
        /// Once the response headers arrive with status 200, a background reader
        /// thread is started and the method returns.
        /// Events are framed per the SSE grammar (terminated on a blank line); a
        /// blank <c>event:</c> field defaults to "message".
        /// </summary>
        /// <param name="url">Stream endpoint, absolute or relative to BaseURL.</param>
        /// <param name="onEvent">Called per complete SSE dispatch with (event name, data, last id).</param>
        /// <param name="onEnded">Called with the reason when the reader of the current stream stops.</param>
        /// <param name="idleSeconds">> 0 ends the stream when no line arrives within this many seconds; 0 disables the guard.</param>
        /// <param name="headers">Per-request headers as name/value pairs.</param>
        /// <returns>
        /// True once the stream is open and the reader has started. False when the
        /// stream could not be opened (timeout, non-200 status or error); check
        /// <see cref="Response"/> for the status.
        /// </returns>
        public bool openStream(string url, Action<string, string, string> onEvent, Action<string> onEnded, int idleSeconds = 0, Dictionary<string, string> headers = null)
        {
            onConsole?.Invoke("Streaming events from " + url);

            closeStream();

            CancellationTokenSource cts = new CancellationTokenSource();
            int seconds = TimeOut > 0 ? TimeOut : 30;

            try
            {
                var request = new HttpRequestMessage(HttpMethod.Get, getFullUri(url));
                request.Headers.TryAddWithoutValidation("Accept", "text/event-stream");
                request.Headers.CacheControl = new CacheControlHeaderValue { NoCache = true };
                if (headers != null)
                {
                    foreach (var kvp in headers)
                        request.Headers.TryAddWithoutValidation(kvp.Key, kvp.Value);
                }
                addDefaultHeaders(request);

                Task<HttpResponseMessage> sendTask = _httpClient.SendAsync(request,
                    HttpCompletionOption.ResponseHeadersRead,
                    cts.Token);

                if (!sendTask.Wait(TimeSpan.FromSeconds(seconds)))
                {
                    cts.Cancel();
                    sendTask.ContinueWith(t => t.Exception, TaskContinuationOptions.OnlyOnFaulted);
                    Response = new HttpResponseMessage(HttpStatusCode.RequestTimeout);
                    onTimeout?.Invoke();
                    return false;
                }

                HttpResponseMessage response = sendTask.GetAwaiter().GetResult();

                if (response.StatusCode != HttpStatusCode.OK)
                {
                    try
                    {
                        if (!response.Content.LoadIntoBufferAsync().Wait(TimeSpan.FromSeconds(seconds)))
                            response.Dispose();
                    }
                    catch { response.Dispose(); }
                    Response = response;
                    onConsole?.Invoke($"Stream rejected: {(int)response.StatusCode} {response.ReasonPhrase}");
                    cts.Dispose();
                    return false;
                }

                Stream contentStream = response.Content.ReadAsStreamAsync().GetAwaiter().GetResult();

                int gen;
                lock (_streamLock)
                {
                    _streamCts = cts;
                    _streamResponse = response;
                    gen = ++_streamGen;
                }

                new Thread(() => readLoop(gen, contentStream, onEvent, onEnded, idleSeconds)) { IsBackground = true, Name = "SOLNOTEC SSE - Stream Thread" }.Start();

                return true;
            }
            catch (Exception ex)
            {
                onException?.Invoke("Error establishing event stream", ex);
                try { cts.Dispose(); } catch { }
                return false;
            }
        }

        /// <summary>
        /// Closes the open event stream, if any. Its reader stops without calling onEnded.
        /// </summary>
        public void closeStream()
        {
            onConsole?.Invoke("Closing event stream...");

            CancellationTokenSource cts;
            HttpResponseMessage response;
            lock (_streamLock)
            {
                cts = _streamCts;
                response = _streamResponse;

                _streamCts = null;
                _streamResponse = null;
                _streamGen++;
            }

            try { cts?.Cancel(); } catch { }
            try { response?.Dispose(); } catch { }
            try { cts?.Dispose(); } catch { }
        }

        /// <summary>
        /// Reads SSE lines from the stream until it ends, the idle guard fires, or
        /// a newer stream replaces this one.
        /// </summary>
        private void readLoop(int gen, Stream stream, Action<string, string, string> onEvent, Action<string> onEnded, int idleSeconds)
        {
            onConsole?.Invoke($"Stream {gen} reader started.");

            string eventName = string.Empty;
            string lastId = string.Empty;
            var data = new StringBuilder();
            string reason = "stream closed";

            try
            {
                using (var reader = new StreamReader(stream, Encoding.UTF8))
                {
                    while (isCurrentStream(gen))
                    {
                        Task<string> readTask = reader.ReadLineAsync();
                        if (idleSeconds > 0 && !readTask.Wait(TimeSpan.FromSeconds(idleSeconds)))
                        {
                            readTask.ContinueWith(t => t.Exception, TaskContinuationOptions.OnlyOnFaulted);
                            reason = $"no data for {idleSeconds} seconds";
                            break;
                        }

                        string line = readTask.GetAwaiter().GetResult();
                        if (line == null)
                            break;

                        if (line.Length == 0)
                        {
                            if (data.Length > 0 || eventName.Length > 0)
                            {
                                string payload = data.ToString();
                                if (payload.EndsWith("\n"))
                                    payload = payload.Substring(0, payload.Length - 1);

                                string name = eventName.Length > 0 ? eventName : "message";
                                onConsole?.Invoke("Event " + name + ": " + payload);

                                if (isCurrentStream(gen) && onEvent != null)
                                    onEvent(name, payload, lastId);
                            }

                            eventName = string.Empty;
                            data.Clear();
                        }
                        else if (line[0] != ':')
                        {
                            int colon = line.IndexOf(':');
                            string field = colon < 0 ? line : line.Substring(0, colon);
                            string value = colon < 0 ? string.Empty : line.Substring(colon + 1);
                            if (value.StartsWith(" "))
                                value = value.Substring(1);

                            if (field == "event")
                                eventName = value;
                            else if (field == "data")
                                data.Append(value).Append('\n');
                            else if (field == "id")
                                lastId = value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                reason = "read error: " + ex.Message;
            }

            bool current;
            lock (_streamLock)
            {
                current = gen == _streamGen;
                if (current)
                {
                    try { _streamResponse?.Dispose(); } catch { }
                    try { _streamCts?.Dispose(); } catch { }
                    _streamResponse = null;
                    _streamCts = null;
                }
            }

            onConsole?.Invoke($"Stream {gen} ended: {reason}");

            if (current && onEnded != null)
                onEnded(reason);
        }

        private bool isCurrentStream(int gen)
        {
            lock (_streamLock)
            {
                return gen == _streamGen;
            }
        }

        #endregion // Event Stream

        #endregion // Constructor / Destructor

        #region Cookies

        /// <summary>
        /// Clears all cookies from the container.
        /// </summary>
        public void ClearCookies()
        {
            if (!_cookies)
                return;

            onConsole?.Invoke("Clearing cookies...");

            try
            {
                if (_ownsClient)
                {
                    createClient();
                }
                else
                {
                    _cookieContainer = new CookieContainer();
                }
            }
            catch (Exception ex)
            {
                onException?.Invoke("Error occurred in ClearCookies()", ex);
            }
        }

        /// <summary>
        /// Adds a collection of cookies to the container.
        /// </summary>
        /// <param name="cookies"></param>
        public void AddCookies(List<KeyValuePair<string, string>> cookies)
        {
            if (!_cookies || cookies == null)
                return;

            foreach (var kvp in cookies)
            {
                AddCookie(kvp.Key, kvp.Value);
            }
        }

        /// <summary>
        /// Add a new cookie to the container.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public void AddCookie(string name, string value)
        {
            if (!_cookies)
                return;

            if (string.IsNullOrEmpty(name))
                return;

            if (_cookieContainer == null)
                return;

            try
            {
                Uri requestUri = _baseUri;
                if (requestUri == null)
                    return;

                Cookie cookie = new Cookie(name, value)
                {
                    Path = "/",
                    Secure = requestUri.Scheme == Uri.UriSchemeHttps,
                    HttpOnly = true
                };

                _cookieContainer.Add(requestUri, cookie);
                onConsole?.Invoke($"Cookie added {cookie.Name} = {cookie.Value}");
            }
            catch (Exception ex)
            {
                onException?.Invoke("Error occurred in AddCookie()", ex);
            }
        }

        /// <summary>
        /// Returns a collection of cookies matching the current request URI.
        /// </summary>
        /// <returns></returns>
        public CookieCollection GetCookies()
        {
            if (!_cookies || _cookieContainer == null)
                return new CookieCollection();

            Uri uri = null;

            if (Response != null && Response.RequestMessage != null)
            {
                uri = Response.RequestMessage.RequestUri;
            }

            if (uri == null)
            {
                uri = _baseUri;
            }

            if (uri == null)
                return new CookieCollection();

            return _cookieContainer.GetCookies(uri);
        }

        /// <summary>
        /// Searches Response and Container for all cookies, searching for the name specified, and returns an KeyValuePair with that name and the value.  Case insensitive.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public KeyValuePair<string, string> GetCookie(string name)
        {
            if (string.IsNullOrEmpty(name))
                return new KeyValuePair<string, string>(name, null);

            if (Response != null && Response.Headers.TryGetValues("Set-Cookie", out var setCookies) && setCookies != null)
            {
                foreach (var setCookie in setCookies)
                {
                    if (setCookie.StartsWith(name + "=", StringComparison.OrdinalIgnoreCase))
                    {
                        var splitCookie = SplitCookie(setCookie);
                        onConsole?.Invoke($"Got cookie named {splitCookie.Key} with value {splitCookie.Value}.");
                        return splitCookie;
                    }
                }
            }

            // ALTERNATE PATH - getting first matching cookie by name from cookie container.

            if (_cookies && _cookieContainer != null)
            {
                var cookies = GetCookies();

                foreach (Cookie cookie in cookies)
                {
                    if (cookie.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    {
                        onConsole?.Invoke($"Got cookie named {cookie.Name} with value {cookie.Value}.");
                        return new KeyValuePair<string, string>(cookie.Name, cookie.Value);
                    }
                }
            }

            return new KeyValuePair<string, string>(name, null);
        }

        /// <summary>
        /// Returns a KeyValuePair for the given string, stripped of trailing attributes.
        /// </summary>
        /// <param name="cookie"></param>
        /// <returns></returns>
        public static KeyValuePair<string, string> SplitCookie(string cookie)
        {
            string cookieOnly = stripSemiColonFirst(cookie);

            string[] parts = cookieOnly.Split(new[] { '=' }, 2);

            if (parts.Length != 2)
                return new KeyValuePair<string, string>(cookieOnly, null);

            return new KeyValuePair<string, string>(
                parts[0].Trim(),
                parts[1].Trim()
            );
        }

        /// <summary>
        /// Utility for stripping out all elements of a string after the first semicolon.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string stripSemiColonFirst(string data)
        {
            // Return value is the string portion before first semicolon.

            return data.Split(';')[0];
        }

        #endregion

        #region Authentication

        #region Default Headers

        /// <summary>
        /// Add any header as a key/value pair
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void AddDefaultHeader(string key, string value)
        {
            if (string.IsNullOrEmpty(key))
                return;

            // Clear any existing value first
            _defaults.Headers.Remove(key);

            if (string.IsNullOrEmpty(value))
                return;

            _defaults.Headers.TryAddWithoutValidation(key, value);
        }

        /// <summary>
        /// Sets the default Accept header.
        /// </summary>
        /// <param name="value">Defaults to "application/json"</param>
        public void AddAcceptHeader(string value = "application/json")
        {
            _defaults.Headers.Accept.Clear();
            _defaults.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue(value));
        }

        /// <summary>
        /// Clear all default headers before a new request.
        /// </summary>
        public void ClearDefaultHeaders()
        {
            _defaults.Headers.Clear();
        }

        /// <summary>
        /// Adds this instance's default headers that the request does not set itself.
        /// </summary>
        private void addDefaultHeaders(HttpRequestMessage request)
        {
            foreach (var header in _defaults.Headers)
            {
                if (!request.Headers.Contains(header.Key))
                    request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
        }

        #endregion

        /// <summary>
        /// BASIC AUTHENTICATION - Adds the given credentials to the HTTP "Authorization" header as Base64 encoded.
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        public void AddBasicAuthentication(string username, string password)
        {
            onConsole?.Invoke($"Setting BasicAuthentication for username {username}.");

            string token = Convert.ToBase64String(Encoding.UTF8.GetBytes(username + ":" + password));

            AddDefaultHeader(HttpRequestHeader.Authorization.ToString(), "Basic " + token);
        }

        /// <summary>
        /// BEARER AUTHENTICATION - Adds the given string to the HTTP "Authorization" header as Bearer Token.
        /// </summary>
        /// <param name="token"></param>
        public void AddBearerAuthentication(string token)
        {
            onConsole?.Invoke("Setting BearerAuthentication.");

            AddDefaultHeader(HttpRequestHeader.Authorization.ToString(), "Bearer " + token);
        }

        /// <summary>
        /// Returns <paramref name="secret"/> unchanged, or "(null)" when it is null.
        /// </summary>
        /// <param name="secret">Token, password, cookie value, anything.</param>
        /// <param name="keep">Not used.</param>
        public static string Mask(string secret, int keep = 4)
        {
            return secret ?? "(null)";
        }

        /// <summary>
        /// Returns <paramref name="body"/> unchanged.
        /// </summary>
        /// <param name="body">Request body about to be logged.</param>
        public static string MaskBody(string body)
        {
            return body;
        }

        #endregion // Authentication

        #region GET

        /// <summary>
        /// GET request to given path / url, without reading the response body.  CALL AFTER CONFIGURING ALL HEADERS.
        /// </summary>
        /// <param name="url">The URL to execute a GET request against.</param>
        /// <param name="retries">Number of attempts. Defaults to 3.</param>
        public void getNoResponse(string url, int retries = 3)
        {
            onConsole?.Invoke($"GET Request (retries = {retries}): {url}");

            int runs = retries;

            bool run = true;

            while (runs > 0 & run == true)
            {
                try
                {
                    HttpResponseMessage response = SendCore(HttpMethod.Get, url, null, null);

                    onConsole?.Invoke($"Request (retries = {runs}) sent: {response.RequestMessage.RequestUri.AbsoluteUri}");

                    Response = response;

                    onConsole?.Invoke($"===> {Response.StatusCode}");

                    run = false;
                }
                catch (Exception ex)
                {
                    run = _handleException("Error occurred in getNoResponse()", ex, runs--, shouldRetry: true);
                }
            }
        }

        private bool _handleException(string CallerMessage, Exception ex, int RetriesRemaining, bool shouldRetry)
        {
            onConsole?.Invoke($"Retries remaining: {RetriesRemaining}");

            bool retry = shouldRetry && (RetriesRemaining != 1);

            Exception baseException = ex.GetBaseException();

            if (baseException is TaskCanceledException || baseException is TimeoutException)
            {
                onTimeout?.Invoke();
                setResponseStatus(HttpStatusCode.RequestTimeout);
                return retry;
            }

            if (baseException is OperationCanceledException)
            {
                if (retry) return true;
                onException?.Invoke("Request cancelled - " + CallerMessage, ex);
                setResponseStatus(HttpStatusCode.RequestTimeout);
                return false;
            }

            if (IsConnectionFailure(ex))
            {
                if (retry) return true;
                onException?.Invoke("Could not connect to host - " + CallerMessage, ex);

                setResponseStatus(HttpStatusCode.BadGateway);
                onInvalidConnection?.Invoke();
                return false;
            }
            else
            {
                onException?.Invoke(CallerMessage, ex);
                return false;
            }
        }

        /// <summary>
        /// Walks the exception chain and returns true if any exception in it is a transport-level failure.
        /// </summary>
        private static bool IsConnectionFailure(Exception ex)
        {
            for (var current = ex; current != null; current = current.InnerException)
            {
                if (current is System.Net.Http.HttpRequestException) return true;
                if (current is WebException) return true;
                if (current is SocketException) return true;
                if (current is System.IO.IOException) return true;
            }
            return false;
        }

        /// <summary>GET request to given path / url that returns the response body as a string.  CALL AFTER CONFIGURING ALL HEADERS.</summary>
        /// <param name="url">The URL to execute a GET request against.</param>
        /// <param name="retries">Number of attempts. Defaults to 3.</param>
        public string getString(string url, int retries = 3)
        {
            onConsole?.Invoke($"GET Request (retries = {retries}): {url}");

            string returnString = string.Empty;

            int runs = retries;

            bool run = true;

            while (runs > 0 & run == true)
            {
                try
                {
                    HttpResponseMessage response = SendCore(HttpMethod.Get, url, null, null);

                    onConsole?.Invoke($"Request (retries = {runs}) sent: {response.RequestMessage.RequestUri.AbsoluteUri}");

                    Response = response;

                    var contentTask = response.Content.ReadAsStringAsync();
                    contentTask.Wait();

                    //Trim to remove CR/LF, if it's a string.
                    string data = contentTask.Result.TrimEnd(NEWLINE_TRIM_CHARS);
                    string printData = RemoveCRLF ? data.Replace("\r", string.Empty).Replace("\n", string.Empty) : data;

                    onConsole?.Invoke($"Response => {Response.StatusCode} : {printData}");

                    returnString = printData;

                    contentTask.Dispose();
                    run = false;
                }
                catch (Exception ex)
                {
                    run = _handleException("Error occurred in getString()", ex, runs--, shouldRetry: true);
                }
            }

            return returnString;
        }

        #endregion // GET

        #region JSON

        /// <summary>Http GET for given path / url that expects an application/json response and returns the parsed object.  CALL AFTER CONFIGURING ALL HEADERS.</summary>
        /// <param name="url">The URL to execute a GET request against.</param>
        /// <param name="retries">Number of attempts. Defaults to 3.</param>
        public T getJSON<T>(string url, int retries = 3)
        {
            onConsole?.Invoke($"GET Request (retries = {retries}): {url}");

            T returnObject = default(T);

            int runs = retries;

            bool run = true;

            while (runs > 0 & run == true)
            {
                try
                {
                    HttpResponseMessage response = SendCore(HttpMethod.Get, url, null, null);

                    onConsole?.Invoke($"Request (retries = {runs}) sent: {response.RequestMessage.RequestUri.AbsoluteUri}");

                    Response = response;

                    var contentTask = response.Content.ReadAsStringAsync();
                    contentTask.Wait();

                    //Trim to remove CR/LF, if it's a string
                    string data = contentTask.Result.TrimEnd(NEWLINE_TRIM_CHARS);
                    string printData = RemoveCRLF ? data.Replace("\r", string.Empty).Replace("\n", string.Empty) : data;

                    onConsole?.Invoke($"Response => {Response.StatusCode} : {printData}");

                    if (Response.StatusCode == HttpStatusCode.OK)
                    {
                        returnObject = JsonConvert.DeserializeObject<T>(data, _jsonSettings);
                    }

                    contentTask.Dispose();
                    run = false;
                }
                catch (Exception ex)
                {
                    run = _handleException("Error occurred in getJSON()", ex, runs--, shouldRetry: true);
                }
            }

            return returnObject;
        }

        /// <summary>Executes DELETE request with no response.</summary>
        /// <param name="url">The URL to execute a DELETE request against.</param>
        /// <param name="retries">Number of attempts. Defaults to 3.</param>
        public void deleteNoResponse(string url, int retries = 3)
        {
            onConsole?.Invoke($"DLT Request (retries = {retries}): {url}");

            int runs = retries;

            bool run = true;

            while (runs > 0 & run == true)
            {
                try
                {
                    HttpResponseMessage response = SendCore(HttpMethod.Delete, url, null, null);

                    onConsole?.Invoke($"Request (retries = {runs}) sent: {response.RequestMessage.RequestUri.AbsoluteUri}");

                    Response = response;

                    onConsole?.Invoke($"===> {Response.StatusCode}");

                    run = false;
                }
                catch (Exception ex)
                {
                    run = _handleException("Error occurred in deleteNoResponse()", ex, runs--, shouldRetry: true);
                }
            }
        }

        /// <summary>PUT request with no request body or response.</summary>
        /// <param name="url">The URL to execute a PUT request against.</param>
        /// <param name="retries">Number of attempts. Defaults to 3.</param>
        public void putNoResponse(string url, int retries = 3)
        {
            onConsole?.Invoke($"PUT Request (retries = {retries}): {url}");

            int runs = retries;

            bool run = true;

            while (runs > 0 & run == true)
            {
                try
                {
                    HttpResponseMessage response = SendCore(HttpMethod.Put, url, null, null);

                    onConsole?.Invoke($"Request (retries = {runs}) sent: {response.RequestMessage.RequestUri.AbsoluteUri}");

                    Response = response;

                    onConsole?.Invoke($"===> {Response.StatusCode}");

                    run = false;
                }
                catch (Exception ex)
                {
                    run = _handleException("Error occurred in putNoResponse()", ex, runs--, shouldRetry: true);
                }
            }
        }

        /// <summary>PUT plain-text content with no parsed response.</summary>
        /// <param name="url">The URL to execute a PUT request against.</param>
        /// <param name="content">Request body content (sent as text/plain).</param>
        /// <param name="retries">Number of attempts. Defaults to 3.</param>
        public void putNoResponseContent(string url, string content, int retries = 3)
        {
            onConsole?.Invoke($"PUT Request (retries = {retries}): {url} (Content: {content})");

            int runs = retries;

            bool run = true;

            while (runs > 0 & run == true)
            {
                StringContent stringContent = null;
                try
                {
                    stringContent = new StringContent(content, Encoding.UTF8, "text/plain");

                    HttpResponseMessage response = SendCore(HttpMethod.Put, url, stringContent, null);

                    onConsole?.Invoke($"Request (retries = {runs}) sent: {response.RequestMessage.RequestUri.AbsoluteUri}");

                    Response = response;

                    onConsole?.Invoke($"===> {Response.StatusCode}");

                    run = false;
                }
                catch (Exception ex)
                {
                    run = _handleException("Error occurred in putNoResponseContent()", ex, runs--, shouldRetry: true);
                }
                finally
                {
                    stringContent?.Dispose();
                }
            }
        }

        /// <summary>Http PUT to given path / url and sends an application/json body.</summary>
        /// <param name="url">The URL to execute a PUT request against.</param>
        /// <param name="body">The obj to serialize and send as application/json body.</param>
        /// <param name="retries">Number of attempts. Defaults to 3.</param>
        public void putJSON(string url, object body, int retries = 3)
        {
            onConsole?.Invoke($"PUT Request (retries = {retries}): {url}");

            int runs = retries;

            bool run = true;

            while (runs > 0 & run == true)
            {
                StringContent stringContent = null;
                try
                {
                    string json = JsonConvert.SerializeObject(body);

                    stringContent = new StringContent(json, Encoding.UTF8, "application/json");

                    onConsole?.Invoke("Body: " + json);

                    HttpResponseMessage response = SendCore(HttpMethod.Put, url, stringContent, null);

                    onConsole?.Invoke($"Request (retries = {runs}) sent: {response.RequestMessage.RequestUri.AbsoluteUri}");

                    Response = response;

                    onConsole?.Invoke($"===> {Response.StatusCode}");

                    run = false;
                }
                catch (Exception ex)
                {
                    run = _handleException("Error occurred in putJSON()", ex, runs--, shouldRetry: true);
                }
                finally
                {
                    stringContent?.Dispose();
                }
            }
        }

        /// <summary>Http PUT to given path / url that sends an application/json body and returns the parsed response.</summary>
        /// <param name="url">The URL to execute a PUT request against.</param>
        /// <param name="body">The obj to serialize and send as application/json body.</param>
        /// <param name="retries">Number of attempts. Defaults to 3.</param>
        public T putJSON<T>(string url, object body, int retries = 3)
        {
            onConsole?.Invoke($"PUT Request (retries = {retries}): {url}");

            T returnObject = default(T);

            int runs = retries;

            bool run = true;

            while (runs > 0 & run == true)
            {
                StringContent stringContent = null;
                try
                {
                    string json = JsonConvert.SerializeObject(body);

                    stringContent = new StringContent(json, Encoding.UTF8, "application/json");

                    onConsole?.Invoke("Body: " + json);

                    HttpResponseMessage response = SendCore(HttpMethod.Put, url, stringContent, null);

                    onConsole?.Invoke($"Request (retries = {runs}) sent: {response.RequestMessage.RequestUri.AbsoluteUri}");

                    Response = response;

                    var contentTask = Response.Content.ReadAsStringAsync();
                    contentTask.Wait();

                    //Trim to remove CR/LF, if it's a string
                    string data = contentTask.Result.TrimEnd(NEWLINE_TRIM_CHARS);
                    string printData = RemoveCRLF ? data.Replace("\r", string.Empty).Replace("\n", string.Empty) : data;

                    onConsole?.Invoke($"Response => {Response.StatusCode} : {printData}");

                    if (Response.StatusCode == HttpStatusCode.OK)
                    {
                        returnObject = JsonConvert.DeserializeObject<T>(data, _jsonSettings);
                    }

                    contentTask.Dispose();
                    run = false;
                }
                catch (Exception ex)
                {
                    run = _handleException("Error occurred in putJSON()", ex, runs--, shouldRetry: true);
                }
                finally
                {
                    stringContent?.Dispose();
                }
            }

            return returnObject;
        }

        /// <summary>Http PATCH to given path / url and sends an application/json body. Builds the method inline since HttpClient has no Patch helper.</summary>
        /// <param name="url">The URL to execute a PATCH request against.</param>
        /// <param name="body">The obj to serialize and send as application/json body.</param>
        /// <param name="retries">Number of attempts. Defaults to 3.</param>
        public T patchJSON<T>(string url, object body, int retries = 3)
        {
            onConsole?.Invoke($"PATCH Request (retries = {retries}): {url}");

            T returnObject = default(T);

            int runs = retries;

            bool run = true;

            while (runs > 0 & run == true)
            {
                StringContent stringContent = null;
                try
                {
                    string json = JsonConvert.SerializeObject(body);

                    stringContent = new StringContent(json, Encoding.UTF8, "application/json");

                    onConsole?.Invoke("Body: " + json);

                    HttpResponseMessage response = SendCore(new HttpMethod("PATCH"), url, stringContent, null);

                    onConsole?.Invoke($"Request (retries = {runs}) sent: {response.RequestMessage.RequestUri.AbsoluteUri}");

                    Response = response;

                    var contentTask = response.Content.ReadAsStringAsync();
                    contentTask.Wait();

                    //Trim to remove CR/LF, if it's a string
                    string data = contentTask.Result.TrimEnd(NEWLINE_TRIM_CHARS);
                    string printData = RemoveCRLF ? data.Replace("\r", string.Empty).Replace("\n", string.Empty) : data;

                    onConsole?.Invoke($"Response => {Response.StatusCode} : {printData}");

                    if (Response.StatusCode == HttpStatusCode.OK)
                    {
                        returnObject = JsonConvert.DeserializeObject<T>(data, _jsonSettings);
                    }

                    contentTask.Dispose();
                    run = false;
                }
                catch (Exception ex)
                {
                    run = _handleException("Error occurred in patchJSON()", ex, runs--, shouldRetry: false);
                }
                finally
                {
                    stringContent?.Dispose();
                }
            }

            return returnObject;
        }

        /// <summary>Http POST with no body. The response text is only recorded for debug purposes.</summary>
        /// <param name="url">The URL to execute a POST request against.</param>
        /// <param name="retries">Number of attempts. Defaults to 3.</param>
        public void postNoResponse(string url, int retries = 3)
        {
            onConsole?.Invoke($"POST Request (retries = {retries}): {url}");

            int runs = retries;

            bool run = true;

            while (runs > 0 & run == true)
            {
                try
                {
                    HttpResponseMessage response = SendCore(HttpMethod.Post, url, null, null);

                    onConsole?.Invoke($"Request (retries = {runs}) sent: {response.RequestMessage.RequestUri.AbsoluteUri}");

                    Response = response;

                    var contentTask = response.Content.ReadAsStringAsync();
                    contentTask.Wait();

                    //Trim to remove CR/LF, if it's a string
                    string data = contentTask.Result.TrimEnd(NEWLINE_TRIM_CHARS);

                    onConsole?.Invoke($"Response => {Response.StatusCode} : {data}");

                    contentTask.Dispose();
                    run = false;
                }
                catch (Exception ex)
                {
                    run = _handleException("Error occurred in postNoResponse()", ex, runs--, shouldRetry: false);
                }
            }
        }

        /// <summary>Http POST with form (Dictionary) or plain-text content. The response text is only recorded for debug purposes.</summary>
        /// <param name="url">The URL to execute a POST request against.</param>
        /// <param name="body">A Dictionary&lt;string, string&gt; sent as form fields, otherwise sent as text/plain.</param>
        /// <param name="retries">Number of attempts. Defaults to 3.</param>
        public void postNoResponseContent(string url, object body, int retries = 3)
        {
            onConsole?.Invoke($"POST Request (retries = {retries}): {url}");

            int runs = retries;

            bool run = true;

            while (runs > 0 & run == true)
            {
                HttpContent content = null;
                try
                {
                    //Determine content type by attempted cast.
                    Dictionary<string, string> fields = body as Dictionary<string, string>;
                    if (fields != null) // Form URL Encoded Content
                    {
                        content = new FormUrlEncodedContent(fields);
                    }
                    else // Plain Text Content
                    {
                        content = new StringContent(body.ToString(), Encoding.UTF8, "text/plain");
                        onConsole?.Invoke("Body: " + body.ToString());
                    }

                    HttpResponseMessage response = SendCore(HttpMethod.Post, url, content, null);

                    onConsole?.Invoke($"Request (retries = {runs}) sent: {response.RequestMessage.RequestUri.AbsoluteUri}");

                    Response = response;

                    var contentTask = response.Content.ReadAsStringAsync();
                    contentTask.Wait();

                    //Trim to remove CR/LF, if it's a string
                    string data = contentTask.Result.TrimEnd(NEWLINE_TRIM_CHARS);

                    onConsole?.Invoke($"Response => {Response.StatusCode} : {data}");

                    contentTask.Dispose();
                    run = false;
                }
                catch (Exception ex)
                {
                    run = _handleException("Error occurred in postNoResponseContent()", ex, runs--, shouldRetry: false);
                }
                finally
                {
                    content?.Dispose();
                }
            }
        }

        /// <summary>Http POST to given path / url that expects a JSON response and returns the parsed object.</summary>
        /// <param name="url">The URL to execute a POST request against.</param>
        /// <param name="body">A Dictionary&lt;string, string&gt; sent as form fields, otherwise serialized as application/json.</param>
        /// <param name="retries">Number of attempts. Defaults to 3.</param>
        public T postJSON<T>(string url, object body, int retries = 3)
        {
            onConsole?.Invoke($"POST Request (retries = {retries}): {url}");

            T returnObject = default(T);

            int runs = retries;

            bool run = true;

            while (runs > 0 & run == true)
            {
                HttpContent content = null;
                try
                {
                    //Debug statement: the cookie count of the POST.
                    if (_cookies && _cookieContainer != null)
                    {
                        try
                        {
                            var cookieHeader = _cookieContainer.GetCookieHeader(getFullUri(url));
                            onConsole?.Invoke($"Test Cookies Count -> {cookieHeader.Length}");
                        }
                        catch { }
                    }

                    //Determine content type by attempted cast.
                    Dictionary<string, string> fields = body as Dictionary<string, string>;
                    if (fields != null) // Form URL Encoded Content
                    {
                        content = new FormUrlEncodedContent(fields);
                    }
                    else // Default to JSON Content
                    {
                        string json = JsonConvert.SerializeObject(body);
                        content = new StringContent(json, Encoding.UTF8, "application/json");
                        onConsole?.Invoke("Body: " + json);
                    }

                    HttpResponseMessage response = SendCore(HttpMethod.Post, url, content, null);

                    onConsole?.Invoke($"Request (retries = {runs}) sent: {response.RequestMessage.RequestUri.AbsoluteUri}");

                    Response = response;

                    var contentTask = response.Content.ReadAsStringAsync();
                    contentTask.Wait();

                    //Trim to remove CR/LF, if it's a string (should be)
                    string data = contentTask.Result.TrimEnd(NEWLINE_TRIM_CHARS);
                    string printData = RemoveCRLF ? data.Replace("\r", string.Empty).Replace("\n", string.Empty) : data;

                    onConsole?.Invoke($"Response => {Response.StatusCode} : {printData}");

                    if (Response.StatusCode == HttpStatusCode.OK)
                    {
                        returnObject = JsonConvert.DeserializeObject<T>(data, _jsonSettings);
                    }

                    contentTask.Dispose();
                    run = false;
                }
                catch (Exception ex)
                {
                    run = _handleException("Error occurred in postJSON()", ex, runs--, shouldRetry: false);
                }
                finally
                {
                    content?.Dispose();
                }
            }

            return returnObject;
        }

        #endregion // JSON

        #region Convenience Methods

        /// <summary>POST binary bytes and return the raw response bytes.</summary>
        /// <param name="url">The URL to execute a POST request against.</param>
        /// <param name="body">Raw request bytes (sent with the given media type).</param>
        /// <param name="headers">Optional extra request headers.</param>
        /// <param name="mediaType">Content-Type for the binary body. Default application/octet-stream.</param>
        public byte[] postBytes(string url, byte[] body, Dictionary<string, string> headers = null, string mediaType = "application/octet-stream")
        {
            onConsole?.Invoke($"POST Bytes Request: {url} ({(body != null ? body.Length : 0)} bytes)");

            return executeBytesRequest(HttpMethod.Post, "Error occurred in postBytes()", url, body, headers, mediaType);
        }

        /// <summary>
        /// PUT a binary payload and return the raw response bytes.
        /// </summary>
        /// <param name="url">The URL to execute the PUT against.</param>
        /// <param name="body">Raw request bytes (sent with the given media type).</param>
        /// <param name="headers">Optional extra request headers.</param>
        /// <param name="mediaType">Content-Type for the binary body. Default application/octet-stream.</param>
        public byte[] putBytes(string url, byte[] body, Dictionary<string, string> headers = null, string mediaType = "application/octet-stream")
        {
            onConsole?.Invoke($"PUT Bytes Request: {url} ({(body != null ? body.Length : 0)} bytes)");

            return executeBytesRequest(HttpMethod.Put, "Error occurred in putBytes()", url, body, headers, mediaType);
        }

        /// <summary>PUT a string body and return the response body as a string.</summary>
        /// <param name="url">The URL to execute the PUT against.</param>
        /// <param name="body">Caller-serialized request body (sent with the given media type).</param>
        /// <param name="headers">Optional extra request headers.</param>
        /// <param name="mediaType">Content-Type for the string body. Default application/json.</param>
        public string putString(string url, string body, Dictionary<string, string> headers = null, string mediaType = "application/json")
        {
            onConsole?.Invoke($"PUT String Request: {url}, Body: {body}");

            byte[] responseBytes = putBytes(url, Encoding.UTF8.GetBytes(body ?? string.Empty), headers, mediaType);
            if (responseBytes == null)
                return string.Empty;

            string response = Encoding.UTF8.GetString(responseBytes).TrimEnd(NEWLINE_TRIM_CHARS);
            onConsole?.Invoke($"String Response: {response}");
            return response;
        }

        private byte[] executeBytesRequest(HttpMethod method, string operationLabel, string url, byte[] body, Dictionary<string, string> headers, string mediaType)
        {
            ByteArrayContent content = null;
            try
            {
                content = new ByteArrayContent(body ?? new byte[0]);
                content.Headers.ContentType = new MediaTypeHeaderValue(mediaType);

                HttpResponseMessage response = SendCore(method, url, content, headers);

                onConsole?.Invoke($"Bytes Request sent: {response.RequestMessage.RequestUri.AbsoluteUri}");

                Response = response;

                var contentTask = response.Content.ReadAsByteArrayAsync();
                contentTask.Wait();
                byte[] responseBytes = contentTask.Result;

                onConsole?.Invoke($"=> {Response.StatusCode} : received {responseBytes.Length} bytes");

                contentTask.Dispose();
                return responseBytes;
            }
            catch (Exception ex)
            {
                _handleException(operationLabel, ex, 1, shouldRetry: false);
            }
            finally
            {
                content?.Dispose();
            }

            return null;
        }

        /// <summary>POST a string body and return the response body as a string.</summary>
        /// <param name="url">The URL to execute the POST against.</param>
        /// <param name="body">Caller-serialized request body (sent with the given media type).</param>
        /// <param name="headers">Optional extra request headers.</param>
        /// <param name="mediaType">Content-Type for the string body. Default application/json.</param>
        public string postString(string url, string body, Dictionary<string, string> headers = null, string mediaType = "application/json")
        {
            onConsole?.Invoke($"POST String Request: {url}, Body: {body}");

            byte[] responseBytes = postBytes(url, Encoding.UTF8.GetBytes(body ?? string.Empty), headers, mediaType);
            if (responseBytes == null)
                return string.Empty;

            string response = Encoding.UTF8.GetString(responseBytes).TrimEnd(NEWLINE_TRIM_CHARS);
            onConsole?.Invoke($"String Response: {response}");
            return response;
        }

        #endregion // Convenience Methods

        #region Helpers

        /// <summary>
        /// Returns the current response body as a string, wrapping <c>Response.Content.ReadAsStringAsync()</c>.
        /// Returns empty string if <see cref="Response"/> is null.
        /// </summary>
        public string getContentString()
        {
            if (Response == null)
                return string.Empty;

            var contentTask = Response.Content.ReadAsStringAsync();
            contentTask.Wait();
            string result = contentTask.Result;
            contentTask.Dispose();
            return result;
        }

        /// <summary>
        /// Returns the current response body as a byte array, wrapping
        /// <c>Response.Content.ReadAsByteArrayAsync()</c>.
        /// Returns null if <see cref="Response"/> is null.
        /// </summary>
        public byte[] getContentBytes()
        {
            if (Response == null)
                return null;

            var contentTask = Response.Content.ReadAsByteArrayAsync();
            contentTask.Wait();
            byte[] result = contentTask.Result;
            contentTask.Dispose();
            return result;
        }

        /// <summary>
        /// Deserializes the current response body as JSON into type T.
        /// </summary>
        public T getContentJSON<T>()
        {
            return JsonConvert.DeserializeObject<T>(getContentString(), _jsonSettings);
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Returns the device's first non-loopback IPv4 address (blank string if none).
        /// </summary>
        public static string getIPAddress()
        {
            foreach (IPAddress addr in Dns.GetHostAddresses(Dns.GetHostName()))
            {
                if (addr.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(addr))
                    return addr.ToString();
            }
            return string.Empty;
        }

        #endregion

        #region Private Helpers

        private void setResponseStatus(HttpStatusCode status)
        {
            Response?.Dispose();
            Response = new HttpResponseMessage(status);
        }

        #endregion
    }

}
