/*
 * Obtains and caches an access token from an authorization server by signing in with a username
 * and password through its web login pages, then exchanging the returned code at the token
 * endpoint. Callers set options and handlers, call Link with credentials and an optional saved
 * string, then call access whenever a token is needed. access returns the cached token, renews it
 * with the stored refresh token, or falls back to a full login, all under one lock. When useDPoP
 * is on, a key object signs a proof for each token request and its private key is saved together
 * with the refresh token. Each change to that saved string is reported through onToken, so the
 * caller can store it and pass it back to Link later.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

using Newtonsoft.Json;

namespace SOLNOTEC.Support
{
	public class SOLNOTECAuth0 : IDisposable
	{
		public const string cForm = "application/x-www-form-urlencoded";
		private readonly string _authUrl;
		private readonly string _clientId;
		private readonly string _redirectUri;
		private readonly string _audience;
		private readonly string _scope;
		private string _username = string.Empty;
		private string _password = string.Empty;
		private string _refreshToken = string.Empty;
		/// <summary>
		/// Signing key for DPoP proofs; it is replaced on every login and restored from the saved
		/// string by loadSaved.
		/// </summary>
		private CPLLCP256 _key = null;
		/// <summary>
		/// Serialises Link, access and invalidate, so a refresh or login never runs twice at once
		/// on the same instance.
		/// </summary>
		private readonly object _lock = new object();
		public Action<string> onConsole;
		public Action<string, Exception> onException;
		public Action<string> onError;
		public Action onInvalidLogin;
		public Action<string> onToken;
		private bool _useDPoP = false;
		private string _pageAgent = string.Empty;
		private string _tokenAgent = string.Empty;
		private int _timeout = 20;
		/// <summary>
		/// Pairs appended unchanged to the authorize query during login.
		/// </summary>
		private Dictionary<string, string> _authorizeExtra = new Dictionary<string, string>();

		public SOLNOTECAuth0(string authUrl, string clientId, string redirectUri, string audience, string scope)
		{
			// The suffix is appended only when it is missing, so later concatenations such as the
			// token URL never double it.
			_authUrl = authUrl.EndsWith(ac.ji(-1638847106)) ? authUrl : (authUrl + ac.ji(-1638847106));
			_clientId = clientId;
			_redirectUri = redirectUri;
			_audience = audience;
			_scope = scope;
		}

		public bool useDPoP
		{
			get { return _useDPoP; }
			set { _useDPoP = value; }
		}

		public string pageAgent
		{
			get { return _pageAgent; }
			set { _pageAgent = value; }
		}

		public string tokenAgent
		{
			get { return _tokenAgent; }
			set { _tokenAgent = value; }
		}

		public int timeout
		{
			get { return _timeout; }
			set { _timeout = value; }
		}

		public Dictionary<string, string> authorizeExtra
		{
			get { return _authorizeExtra; }
		}

		private void setAuthorizeExtra(Dictionary<string, string> value)
		{
			_authorizeExtra = value;
		}

		private string _accessToken = string.Empty;
		public string accessToken
		{
			get { return _accessToken; }
		}

		private void setAccessToken(string value)
		{
			_accessToken = value;
		}

		private DateTime _expires = DateTime.MinValue;
		public DateTime expires
		{
			get { return _expires; }
		}

		private void setExpires(DateTime value)
		{
			_expires = value;
		}

		private string _token = string.Empty;
		public string token
		{
			get { return _token; }
		}

		private void setToken(string value)
		{
			_token = value;
		}

		/// <summary>
		/// Clears only the access token; the refresh token, key and saved string stay in memory.
		/// </summary>
		public void Dispose()
		{
			if (onConsole != null) onConsole(ac.ji(-1638903368));
			setAccessToken(string.Empty);
		}

		/// <summary>
		/// Replaces the credentials and forces the next access to refresh or log in, because the
		/// cached token and expiry are reset before the saved refresh token is loaded.
		/// </summary>
		public void Link(string username, string password, string saved = "")
		{
			if (onConsole != null) onConsole(string.Format(ac.ji(-1638903348), username, !string.IsNullOrEmpty(saved)));

			lock (_lock)
			{
				_username = (username ?? string.Empty).Trim();
				_password = password ?? string.Empty;
				setAccessToken(string.Empty);
				setExpires(DateTime.MinValue);
				loadSaved(saved);
			}
		}

		public string access()
		{
			if (onConsole != null) onConsole(ac.ji(-1638903315));

			lock (_lock)
			{
				// The cached token is used only while it has not expired; invalidate and
				// clearTokens set expires to MinValue, which makes this test fail.
				if (accessToken.Length > 0 && DateTime.UtcNow < expires)
					return accessToken;
				if (_refreshToken.Length > 0 && refresh())
					return accessToken;
				if (login())
					return accessToken;
				return string.Empty;
			}
		}

		/// <summary>
		/// Keeps the token string but expires it, so the next access renews it.
		/// </summary>
		public void invalidate()
		{
			if (onConsole != null) onConsole(ac.ji(-1638903298));

			lock (_lock)
			{
				setExpires(DateTime.MinValue);
			}
		}

		/// <summary>
		/// The saved string holds the refresh token first and, in DPoP mode, a private key after a
		/// '|'; it is kept only if the whole string is usable.
		/// </summary>
		private void loadSaved(string saved)
		{
			if (onConsole != null) onConsole(ac.ji(-1638903529));

			_refreshToken = string.Empty;
			_key = null;
			setToken(string.Empty);
			// Split always returns at least one element, so parts[0] exists even for empty input.
			var parts = (saved ?? string.Empty).Trim().Split(new char[] { '|' });
			if (parts[0].Length == 0)
				return;
			if (useDPoP)
			{
				// In DPoP mode a refresh token without a readable key is dropped, since its proofs
				// could not be signed.
				_key = parts.Length > 1 ? CPLLCP256.fromPrivate(parts[1]) : null;
				if (_key == null)
					return;
			}
			_refreshToken = parts[0];
			setToken(saved.Trim());
		}

		private void clearTokens()
		{
			if (onConsole != null) onConsole(ac.ji(-1638903509));

			_refreshToken = string.Empty;
			setAccessToken(string.Empty);
			setExpires(DateTime.MinValue);
		}

		/// <summary>
		/// Returns false when the JSON does not parse or has no access token, leaving the current
		/// state unchanged in that case.
		/// </summary>
		private bool parseToken(string json)
		{
			if (onConsole != null) onConsole(ac.ji(-1638903492));

			SOLNOTECAuth0Token result = null;
			try
			{
				result = JsonConvert.DeserializeObject<SOLNOTECAuth0Token>(json ?? string.Empty);
			}
			catch
			{
			}
			if (string.IsNullOrEmpty(result == null ? null : result.access_token))
				return false;
			setAccessToken(result.access_token);
			// Expiry is set 60 seconds early but never under 60 seconds: 3600 gives 3540, a
			// missing value also gives 3540, and 30 gives 60.
			setExpires(DateTime.UtcNow.AddSeconds(Math.Max(60, (result.expires_in ?? 3600) - 60)));
			// A response without a new refresh token keeps the previous one.
			if (!string.IsNullOrEmpty(result.refresh_token))
				_refreshToken = result.refresh_token;
			var saved = (useDPoP && _key != null) ? (_refreshToken + ac.ji(-1638852533) + _key.privateKey) : _refreshToken;
			// onToken fires only when the saved string actually changes.
			if (saved != token)
			{
				setToken(saved);
				if (onToken != null)
					onToken(token);
			}
			return true;
		}

		private bool refresh()
		{
			if (onConsole != null) onConsole(ac.ji(-1638903474));

			using (var http = createHttp())
			{
				var body = new Dictionary<string, string>
				{
					{ ac.ji(-1638903456), ac.ji(-1638847680) },
					{ ac.ji(-1638903437), _clientId },
					{ ac.ji(-1638847680), _refreshToken }
				};
				var response = postToken(http, body);
				if (parseToken(response))
					return true;
				// Only rejections (400, 401, 403) discard the refresh token; a missing response
				// (status 0) or a server error keeps it for a later retry.
				var status = http.Response == null ? 0 : (int)http.Response.StatusCode;
				if (status == 400 || status == 401 || status == 403)
				{
					if (onConsole != null) onConsole(string.Format(ac.ji(-1638903677), status));
					clearTokens();
				}
			}
			return false;
		}

		/// <summary>
		/// Sends the body as JSON to the token URL; in DPoP mode it retries once when the server
		/// answers 400 with a marker text and supplies a nonce header, and the second proof then
		/// carries that nonce.
		/// </summary>
		private string postToken(SOLNOTECHttp http, Dictionary<string, string> body)
		{
			if (onConsole != null) onConsole(ac.ji(-1638903624) + body[ac.ji(-1638903456)]);

			var url = _authUrl + ac.ji(-1638903598);
			var json = JsonConvert.SerializeObject(body);
			var nonce = string.Empty;
			var response = string.Empty;
			for (var attempt = 0; attempt < 2; attempt++)
			{
				var headers = new Dictionary<string, string>
				{
					{ ac.ji(-1638903580), ac.ji(-1638847239) }
				};
				// tokenAgent is set on the same header name that createHttp fills from pageAgent,
				// so it takes precedence for token requests.
				if (tokenAgent.Length > 0)
					headers[ac.ji(-1638903565)] = tokenAgent;
				if (useDPoP)
					headers[ac.ji(-1638903806)] = dpopProof(ac.ji(-1638903793), url, nonce);
				response = http.postString(url, json, headers, ac.ji(-1638847239));
				if (!useDPoP)
					break;
				var status = http.Response == null ? 0 : (int)http.Response.StatusCode;
				if (status != 400 || !response.Contains(ac.ji(-1638903784)))
					break;
				nonce = responseHeader(http, ac.ji(-1638903761));
				if (nonce.Length == 0)
					break;
			}
			return response;
		}

		/// <summary>
		/// Returns the first value of the named header, or empty when there is no response or no
		/// such header.
		/// </summary>
		private static string responseHeader(SOLNOTECHttp http, string name)
		{
			IEnumerable<string> values;
			return http.Response != null && http.Response.Headers.TryGetValues(name, out values) ? (System.Linq.Enumerable.FirstOrDefault<string>(values) ?? string.Empty) : string.Empty;
		}

		/// <summary>
		/// Builds the public key text from the base64url x and y values; jwkThumbprint hashes
		/// exactly this text, so both must stay in step.
		/// </summary>
		private string jwk()
		{
			return ac.ji(-1638903746) + CPLLCP256.base64Url(_key.x) + ac.ji(-1638903708) + CPLLCP256.base64Url(_key.y) + ac.ji(-1638903694);
		}

		private string jwkThumbprint()
		{
			using (var sha = SHA256.Create())
				return CPLLCP256.base64Url(sha.ComputeHash(Encoding.UTF8.GetBytes(jwk())));
		}

		/// <summary>
		/// Signs a proof with _key, so _key must be set; login creates it, and loadSaved only
		/// accepts a saved token in DPoP mode when a key loads.
		/// </summary>
		private string dpopProof(string method, string url, string nonce)
		{
			if (onConsole != null) onConsole(ac.ji(-1638903683) + method + ac.ji(-1638848864) + url + ac.ji(-1638899826) + nonce);

			// Issued-at is the number of whole seconds since the Unix epoch.
			var issuedAt = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
			var header = ac.ji(-1638899812) + jwk() + ac.ji(-1638837841);
			var payload = string.Format(ac.ji(-1638899765), Guid.NewGuid(), method, url, issuedAt) + (nonce.Length > 0 ? (ac.ji(-1638899967) + nonce + ac.ji(-1638899952)) : string.Empty) + ac.ji(-1638837841);
			// The header and payload are base64url-encoded and joined; the signature covers the
			// ASCII bytes of that joined text and is appended with the same separator.
			var signingInput = CPLLCP256.base64Url(Encoding.UTF8.GetBytes(header)) + ac.ji(-1638899944) + CPLLCP256.base64Url(Encoding.UTF8.GetBytes(payload));
			var signature = _key.sign(Encoding.ASCII.GetBytes(signingInput));
			return signingInput + ac.ji(-1638899944) + CPLLCP256.base64Url(signature);
		}

		private static string randomString(int length)
		{
			var bytes = new byte[length];
			using (var rng = new RNGCryptoServiceProvider())
				rng.GetBytes(bytes);
			return CPLLCP256.base64Url(bytes);
		}

		/// <summary>
		/// Builds a URL-encoded string from alternating names and values; a null value becomes
		/// empty and an odd last item is dropped, so form("a", "1", "b") gives "a=1".
		/// </summary>
		public static string form(params string[] pairs)
		{
			var sb = new StringBuilder();
			for (var i = 0; i + 1 < pairs.Length; i += 2)
			{
				if (sb.Length > 0)
					sb.Append('&');
				sb.Append(Uri.EscapeDataString(pairs[i])).Append('=').Append(Uri.EscapeDataString(pairs[i + 1] ?? string.Empty));
			}
			return sb.ToString();
		}

		/// <summary>
		/// The URL query is searched first and is unescaped; otherwise the page markup is searched
		/// and HTML-decoded. The name is inserted into both patterns as given.
		/// </summary>
		private static string formValue(Uri uri, string page, string name)
		{
			var match = Regex.Match((uri == null ? null : uri.Query) ?? string.Empty, ac.ji(-1638899936) + name + ac.ji(-1638899923));
			if (match.Success)
				return Uri.UnescapeDataString(match.Groups[1].Value);
			match = Regex.Match(page ?? string.Empty, ac.ji(-1638899910) + name + ac.ji(-1638899895));
			return match.Success ? WebUtility.HtmlDecode(match.Groups[1].Value) : string.Empty;
		}

		private SOLNOTECHttp createHttp()
		{
			var http = new SOLNOTECHttp(true, false);
			http.onConsole = onConsole;
			http.onException = onException;

			// Each client is bound to the auth URL and the configured timeout.
			http.Link(_authUrl, timeout, ac.ji(-1638899867));
			if (pageAgent.Length > 0)
				http.AddDefaultHeader(ac.ji(-1638903565), pageAgent);
			return http;
		}

		/// <summary>
		/// Adds two headers, one from the scheme and host and one from the full page address, then
		/// posts the form back to that same address.
		/// </summary>
		private string postForm(SOLNOTECHttp http, Uri uri, string body)
		{
			var headers = new Dictionary<string, string>
			{
				{ ac.ji(-1638899851), uri.Scheme + ac.ji(-1638900096) + uri.Host },
				{ ac.ji(-1638900086), uri.AbsoluteUri }
			};
			return http.postString(uri.AbsoluteUri, body, headers, ac.ji(-1638900072));
		}

		/// <summary>
		/// Reports a credential problem through both handlers and always returns false, so callers
		/// can return its result directly.
		/// </summary>
		private bool loginFailed(string message)
		{
			if (onError != null)
				onError(message);
			if (onInvalidLogin != null)
				onInvalidLogin();
			return false;
		}

		private bool login()
		{
			if (onConsole != null) onConsole(ac.ji(-1638900032) + _username);
			try
			{
				// Any earlier refresh token is discarded first, so a failed login leaves nothing
				// to renew.
				clearTokens();

				if (_username.Length == 0 || _password.Length == 0)
					return loginFailed(ac.ji(-1638900011));

				if (useDPoP)
					_key = CPLLCP256.create();

				// The verifier stays local and is sent only in the final token request; the
				// authorize request carries just its SHA-256 digest.
				var verifier = randomString(32);
				string challenge;
				using (var sha = SHA256.Create())
					challenge = CPLLCP256.base64Url(sha.ComputeHash(Encoding.ASCII.GetBytes(verifier)));

				Uri landed;
				string path;
				using (var http = createHttp())
				{
					// form reads this list two items at a time, so entries without a visible value
					// pair with the item that follows them.
					var query = new List<string>
					{
						ac.ji(-1638899978),
						ac.ji(-1638900214),
						ac.ji(-1638903437), _clientId,
						ac.ji(-1638900201), _redirectUri,
						ac.ji(-1638900184), _audience,
						ac.ji(-1638900167), _scope,
						ac.ji(-1638848458), randomString(32),
						ac.ji(-1638900155), challenge,
						ac.ji(-1638900136),
						ac.ji(-1638900108)
					};
					// The thumbprint ties the authorization to the key created above, which must
					// then sign the token request.
					if (useDPoP)
						query.AddRange(new string[] { ac.ji(-1638900351), jwkThumbprint() });
					foreach (var extra in authorizeExtra)
						query.AddRange(new string[] { extra.Key, extra.Value });
					var page = http.getString(ac.ji(-1638900338) + form(query.ToArray()), 1);
					landed = http.landed(ref page, 10);
					// The first page must land on an expected path; otherwise the flow stops
					// without calling onInvalidLogin.
					if (landed == null || !landed.AbsolutePath.Contains(ac.ji(-1638900319)))
					{
						if (onError != null)
							onError(ac.ji(-1638900293) + ((landed == null ? null : landed.AbsolutePath) ?? ac.ji(-1638900254)) + ac.ji(-1638852504));
						return false;
					}
					// The one-time value is read back from the landed page and echoed in each form
					// post.
					page = postForm(http, landed, form(new string[]
					{
						ac.ji(-1638848458), formValue(landed, page, ac.ji(-1638848458)),
						ac.ji(-1638858118), _username,
						ac.ji(-1638900238),
						ac.ji(-1638842781),
						ac.ji(-1638900473),
						ac.ji(-1638842781),
						ac.ji(-1638900450),
						ac.ji(-1638852406),
						ac.ji(-1638900433),
						ac.ji(-1638842781),
						ac.ji(-1638828471),
						ac.ji(-1638900399)
					}));
					landed = http.landed(ref page, 10);
					if (landed == null || !landed.AbsolutePath.Contains(ac.ji(-1638900385)))
						return loginFailed(ac.ji(-1638900361));
					page = postForm(http, landed, form(new string[]
					{
						ac.ji(-1638848458), formValue(landed, page, ac.ji(-1638848458)),
						ac.ji(-1638858118), _username,
						ac.ji(-1638847563), _password,
						ac.ji(-1638828471),
						ac.ji(-1638900399)
					}));
					landed = http.landed(ref page, 10);
					var steps = 0;
					// Up to three intermediate pages whose path matches are confirmed with a plain
					// post before the result is judged.
					while (steps < 3 && (landed == null ? string.Empty : landed.AbsolutePath ?? string.Empty).Contains(ac.ji(-1638900538)))
					{
						if (onConsole != null) onConsole(ac.ji(-1638900578) + landed.AbsolutePath + ac.ji(-1638852504));
						page = postForm(http, landed, form(new string[]
						{
							ac.ji(-1638848458), formValue(landed, page, ac.ji(-1638848458)),
							ac.ji(-1638828471),
							ac.ji(-1638900399)
						}));
						landed = http.landed(ref page, 10);
						steps++;
					}
					path = landed == null ? string.Empty : (landed.AbsolutePath ?? string.Empty);
					// The code is read only from the final URL query, never from the page body.
					var code = formValue(landed, null, ac.ji(-1638900214));
					if (path.Contains(ac.ji(-1638900513)))
						return loginFailed(ac.ji(-1638900499));
					// Still being on the password page means the password was refused; the status
					// and page text choose between the two messages.
					if (path.Contains(ac.ji(-1638900385)))
					{
						var status = http.Response == null ? 0 : (int)http.Response.StatusCode;
						return loginFailed(status != 400 || (page ?? string.Empty).Contains(ac.ji(-1638900685)) ? ac.ji(-1638900663) : ac.ji(-1638900627));
					}
					if (path.Contains(ac.ji(-1638900790)))
						return loginFailed(ac.ji(-1638900780) + path + ac.ji(-1638900987));
					if (code.Length == 0)
					{
						if (onError != null)
							onError(ac.ji(-1638900954) + path + ac.ji(-1638852504));
						return false;
					}
					var body = new Dictionary<string, string>
					{
						{ ac.ji(-1638903456), ac.ji(-1638900912) },
						{ ac.ji(-1638903437), _clientId },
						{ ac.ji(-1638900214), code },
						{ ac.ji(-1638900885), verifier },
						{ ac.ji(-1638900201), _redirectUri }
					};
					// The token request reuses the same client and exchanges the code together
					// with the original verifier.
					var response = postToken(http, body);
					if (parseToken(response))
						return true;
					var errorHandler = onError;
					if (errorHandler != null)
					{
						var format = ac.ji(-1638900865);
						// The status is null when there was no response at all.
						var status = http.Response == null ? (int?)null : (int)http.Response.StatusCode;
						errorHandler(string.Format(format, status, response));
					}
				}
			}
			catch (Exception ex)
			{
				if (onException != null)
					onException(ac.ji(-1638901079), ex);
			}
			return false;
		}
	}

	/// <summary>
	/// JSON shape of the token response read by parseToken; expires_in is nullable so that a
	/// missing value can default to 3600 seconds.
	/// </summary>
	public class SOLNOTECAuth0Token
	{
		public SOLNOTECAuth0Token()
		{
		}

		private string _accessToken;
		[JsonProperty("access_token")]
		public string access_token
		{
			get { return _accessToken; }
			set { _accessToken = value; }
		}

		private string _refreshToken;
		[JsonProperty("refresh_token")]
		public string refresh_token
		{
			get { return _refreshToken; }
			set { _refreshToken = value; }
		}

		private int? _expiresIn;
		[JsonProperty("expires_in")]
		public int? expires_in
		{
			get { return _expiresIn; }
			set { _expiresIn = value; }
		}

		private string _tokenType;
		[JsonProperty("token_type")]
		public string token_type
		{
			get { return _tokenType; }
			set { _tokenType = value; }
		}
	}
}
