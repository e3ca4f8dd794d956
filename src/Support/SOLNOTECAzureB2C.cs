/*
 * Obtains and caches OAuth tokens from an Azure AD B2C tenant for one user by scripting the hosted
 * sign-in page with the authorization-code flow and PKCE. Callers set the credentials and an
 * optional saved refresh token with Link, then call access. access returns the cached access or id
 * token while it is unexpired, otherwise tries the refresh-token grant, and finally a full login.
 * One lock guards all token state, so concurrent access calls queue behind a single network
 * exchange. Every token response goes through applyTokens, which sets the expiry, decodes the
 * claims and raises onToken when the refresh token changes.
 */
using System;
using System.Net;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace SOLNOTEC.Support
{
    public class SOLNOTECAzureB2C : IDisposable
    {
        /// <summary>
        /// Content type for every token and sign-in POST; the bodies are built with form.
        /// </summary>
        public const string cForm = "application/x-www-form-urlencoded";

        /// <summary>
        /// Taken by Link, access, invalidate and claim; the token fields are read and written under
        /// it, including during the network calls made from access.
        /// </summary>
        private readonly object sync = new object();
        private readonly string hostName, authorizeUrl, tokenUrl, clientIdentifier, redirect, scopes;
        /// <summary>
        /// Credentials kept in memory so login can run again whenever refresh fails; refreshToken
        /// is the value sent in the refresh grant.
        /// </summary>
        private string loginName = string.Empty, loginPassword = string.Empty, refreshToken = string.Empty;
        /// <summary>
        /// Claims decoded from the latest id token, or from the access token when no id token came
        /// back; read by claim.
        /// </summary>
        private JObject tokenClaims = new JObject();
        /// <summary>
        /// Sent as User-Agent on every request unless pageAgent is set to empty.
        /// </summary>
        private string agent = "Mozilla/5.0 (Linux; Android 9.0.0; Crestron App Build/PPRXS33.115-13-30-5) iAqualink/8.2.0-225 Cresta/217142 AppleWebKit/537.36 (KHTML, like Gecko) Chrome/92.0.4515.115 Mobile Safari/537.36";
        /// <summary>
        /// Seconds, passed to each HTTP client in createClient.
        /// </summary>
        private int timeoutSeconds = 20;
        private string accessTokenValue = string.Empty;
        private string idTokenValue = string.Empty;
        private DateTime expiresValue = DateTime.MinValue;
        /// <summary>
        /// Last refresh token reported through onToken; comparing it with refreshToken stops
        /// onToken from firing for an unchanged value.
        /// </summary>
        private string tokenValue = string.Empty;

        /// <summary>
        /// onToken receives the new refresh token so the caller can store it and pass it back to
        /// Link as saved.
        /// </summary>
        public Action<string> onConsole, onError, onToken;
        public Action<string, Exception> onException;
        /// <summary>
        /// Raised only through failLogin: for missing or rejected credentials, or a sign-in that
        /// produced no authorization code. Server and parsing failures do not raise it.
        /// </summary>
        public Action onInvalidLogin;

        public SOLNOTECAzureB2C(string host, string tenant, string policy, string clientId, string redirectUri, string scope)
        {
            hostName = host;
            authorizeUrl = "https://" + host + "/" + tenant + "/" + policy + "/oauth2/v2.0/authorize";
            tokenUrl = "https://" + host + "/" + tenant + "/" + policy + "/oauth2/v2.0/token";
            clientIdentifier = clientId;
            redirect = redirectUri;
            scopes = scope;
        }

        public string pageAgent { get => agent; set => agent = value; }
        public int timeout { get => timeoutSeconds; set => timeoutSeconds = value; }
        public string accessToken { get => accessTokenValue; private set => accessTokenValue = value; }
        public string idToken { get => idTokenValue; private set => idTokenValue = value; }
        public DateTime expires { get => expiresValue; private set => expiresValue = value; }
        public string token { get => tokenValue; private set => tokenValue = value; }

        /// <summary>
        /// Drops the access and id tokens; the refresh token and credentials are left as they are.
        /// </summary>
        public void Dispose()
        {
            onConsole?.Invoke("SOLNOTECAzureB2C::Dispose");
            accessToken = string.Empty;
            idToken = string.Empty;
        }

        /// <summary>
        /// Replaces the credentials and discards any cached tokens, so the next access must refresh
        /// or log in. Setting token to the saved value means onToken fires only when the server
        /// issues a different refresh token.
        /// </summary>
        public void Link(string username, string password, string saved = "")
        {
            onConsole?.Invoke($"SOLNOTECAzureB2C::Link username={username} saved={!string.IsNullOrEmpty(saved)}");
            lock (sync)
            {
                loginName = (username ?? string.Empty).Trim();
                loginPassword = password ?? string.Empty;
                refreshToken = (saved ?? string.Empty).Trim();
                token = refreshToken;
                accessToken = string.Empty;
                idToken = string.Empty;
                expires = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Returns the current bearer token, or empty when all three routes fail. applyTokens sets
        /// expires 60 seconds early, so a token near its end is renewed rather than sent.
        /// </summary>
        public string access()
        {
            onConsole?.Invoke("SOLNOTECAzureB2C::access");
            lock (sync)
            {
                if (currentToken().Length > 0 && DateTime.UtcNow < expires)
                    return currentToken();
                // A refresh failing with 400, 401 or 403 has already cleared the refresh token;
                // either way control falls through to a full login within the same call.
                if (refreshToken.Length > 0 && refresh())
                    return currentToken();
                if (login())
                    return currentToken();
                return string.Empty;
            }
        }

        /// <summary>
        /// Forces the next access to renew the token but keeps the refresh token, so the refresh
        /// grant is tried before a full login.
        /// </summary>
        public void invalidate()
        {
            onConsole?.Invoke("SOLNOTECAzureB2C::invalidate");
            lock (sync)
                expires = DateTime.MinValue;
        }

        /// <summary>
        /// Returns a claim from the last decoded token as text, or empty when the claim is absent
        /// or JSON null; the local named token hides the token property.
        /// </summary>
        public string claim(string name)
        {
            lock (sync)
            {
                JToken token = tokenClaims[name];
                return token == null || token.Type == JTokenType.Null ? string.Empty : token.ToString();
            }
        }

        /// <summary>
        /// Prefers the access token and falls back to the id token, because applyTokens also
        /// accepts a response that carries only an id token.
        /// </summary>
        private string currentToken()
        {
            if (accessToken.Length > 0)
                return accessToken;
            else
                return idToken;
        }

        /// <summary>
        /// Callers hold sync; resets all token state except the credentials and the value already
        /// reported through token.
        /// </summary>
        private void clear()
        {
            onConsole?.Invoke("SOLNOTECAzureB2C::clear");
            refreshToken = string.Empty;
            accessToken = string.Empty;
            idToken = string.Empty;
            expires = DateTime.MinValue;
        }

        /// <summary>
        /// Returns false and leaves the existing state untouched when the answer is not JSON or has
        /// neither token.
        /// </summary>
        private bool applyTokens(string answer)
        {
            onConsole?.Invoke("SOLNOTECAzureB2C::applyTokens");
            JObject columns = null;
            try { columns = JObject.Parse(answer ?? string.Empty); } catch { }
            string newIdToken = (string)columns?["id_token"] ?? string.Empty;
            string newAccessToken = (string)columns?["access_token"] ?? string.Empty;
            if (newIdToken.Length == 0 && newAccessToken.Length == 0)
                return false;
            // The parse must have succeeded to reach here, so columns is non-null below.
            idToken = newIdToken;
            accessToken = newAccessToken;
            tokenClaims = claims(newIdToken.Length > 0 ? newIdToken : newAccessToken);
            // Expiry is the token's exp claim minus 60 seconds when present. Otherwise it is now
            // plus expires_in (or expiresIn, default 3600) minus 60, never under 60 seconds:
            // expires_in 3600 gives 3540 s, and expires_in 90 gives max(60, 30) = 60 s.
            long expSeconds = ((long?)tokenClaims["exp"]).GetValueOrDefault();
            int expiresIn = (int?)columns["expires_in"] ?? ((int?)columns["expiresIn"]).GetValueOrDefault(3600);
            expires = expSeconds > 0 ? new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(expSeconds - 60) : DateTime.UtcNow.AddSeconds(Math.Max(60, expiresIn - 60));
            // The previous refresh token is kept when the response has none.
            string newRefreshToken = (string)columns["refresh_token"] ?? string.Empty;
            if (newRefreshToken.Length > 0)
                refreshToken = newRefreshToken;
            if (refreshToken != token)
            {
                token = refreshToken;
                onToken?.Invoke(token);
            }
            return true;
        }

        /// <summary>
        /// Decodes a JWT payload without checking its signature. It takes the second dot-separated
        /// part, turns base64url into base64 and pads it to a multiple of 4: a 10-char body gets
        /// two '=' and a 12-char body none. Malformed input yields an empty object.
        /// </summary>
        public static JObject claims(string jwt)
        {
            try
            {
                string[] parts = (jwt ?? string.Empty).Split('.');
                if (parts.Length < 2)
                    return new JObject();
                string body = parts[1].Replace('-', '+').Replace('_', '/');
                body += new string('=', (4 - body.Length % 4) % 4);
                return JObject.Parse(System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(body)));
            }
            catch
            {
                return new JObject();
            }
        }

        /// <summary>
        /// Runs the refresh-token grant. Only 400, 401 and 403 discard the tokens; other failures,
        /// including no response at all (code 0), keep the refresh token for the next attempt.
        /// </summary>
        private bool refresh()
        {
            onConsole?.Invoke("SOLNOTECAzureB2C::refresh");
            string answer;
            using (SOLNOTECHttp client = createClient())
            {
                answer = client.postString(tokenUrl, form("grant_type", "refresh_token", "client_id", clientIdentifier, "refresh_token", refreshToken, "scope", scopes), null, cForm);
                if (applyTokens(answer))
                    return true;
                int code = (int)(client.Response?.StatusCode ?? 0);
                if (code == 400 || code == 401 || code == 403)
                {
                    onConsole?.Invoke($"SOLNOTECAzureB2C::refresh status={code}");
                    clear();
                }
            }
            return false;
        }

        /// <summary>
        /// Random bytes from the cryptographic generator, base64url-encoded; used for the PKCE
        /// verifier and the state value.
        /// </summary>
        private static string randomString(int byteCount)
        {
            byte[] bytes = new byte[byteCount];
            using (var random = new RNGCryptoServiceProvider())
                random.GetBytes(bytes);
            return CPLLCP256.base64Url(bytes);
        }

        public static string form(params string[] pairs)
        {
            return SOLNOTECAuth0.form(pairs);
        }

        /// <summary>
        /// Builds a fresh client for each refresh or login, rooted at the tenant host with the
        /// configured timeout and user agent; callers dispose it.
        /// </summary>
        private SOLNOTECHttp createClient()
        {
            SOLNOTECHttp client = new SOLNOTECHttp(true, false);
            client.onConsole = onConsole;
            client.onException = onException;
            client.Link("https://" + hostName + "/", timeout, "*/*");
            if (pageAgent.Length > 0)
                client.AddDefaultHeader("User-Agent", pageAgent);
            return client;
        }

        /// <summary>
        /// Reports the error and signals an invalid login; always returns false, so callers can
        /// return its result directly.
        /// </summary>
        private bool failLogin(string error)
        {
            onError?.Invoke(error);
            onInvalidLogin?.Invoke();
            return false;
        }

        /// <summary>
        /// Finds a SETTINGS assignment and returns the object literal after it by matching braces.
        /// Characters inside double-quoted strings, and the character after a backslash there, are
        /// skipped. For SETTINGS = {"a":"}"}; the quoted brace is ignored and {"a":"}"} is parsed.
        /// Returns null when the assignment is absent or the text is not valid JSON.
        /// </summary>
        private static JObject findSettings(string html)
        {
            Match match = Regex.Match(html ?? string.Empty, @"\b(?:var\s+)?SETTINGS\s*=");
            if (!match.Success)
                return null;
            int start = match.Index + match.Length;
            int depth = 0;
            bool inString = false;
            for (int i = start; i < html.Length; i++)
            {
                char ch = html[i];
                if (inString)
                {
                    if (ch == '\\')
                        i++;
                    else if (ch == '"')
                        inString = false;
                }
                else if (ch == '"')
                    inString = true;
                else if (ch == '{')
                    depth++;
                else if (ch == '}' && --depth == 0)
                {
                    try { return JObject.Parse(html.Substring(start, i - start + 1)); }
                    catch { return null; }
                }
            }
            return null;
        }

        /// <summary>
        /// Full sign-in. It loads the authorize page, reads the page settings, posts the
        /// credentials to the self endpoint, then calls the confirmed endpoint to get the redirect
        /// carrying the authorization code. Finally it redeems the code with the PKCE verifier. One
        /// client serves every step.
        /// </summary>
        private bool login()
        {
            onConsole?.Invoke("SOLNOTECAzureB2C::login email=" + loginName);
            try
            {
                // Starts from empty token state, so any failure below leaves access returning
                // empty rather than stale tokens.
                clear();
                if (loginName.Length == 0 || loginPassword.Length == 0)
                    return failLogin("The saved credentials are unavailable.");
                string verifier = randomString(64);
                string state = randomString(32);
                string challenge;
                // S256 challenge: the SHA-256 of the ASCII verifier, base64url-encoded. The
                // verifier itself is sent only at the token step.
                using (SHA256 sha = SHA256.Create())
                    challenge = CPLLCP256.base64Url(sha.ComputeHash(System.Text.Encoding.ASCII.GetBytes(verifier)));
                using (SOLNOTECHttp client = createClient())
                {
                    string auth = authorizeUrl + "?" + form("client_id", clientIdentifier, "response_type", "code", "redirect_uri", redirect, "scope", scopes, "state", state, "code_challenge", challenge, "code_challenge_method", "S256", "prompt", "select_account");
                    JObject settings = findSettings(client.getString(auth, 1));
                    string csrf = (string)settings?["csrf"] ?? string.Empty;
                    string transId = (string)settings?["transId"] ?? string.Empty;
                    string self = (string)settings?["api"]?["self"] ?? string.Empty;
                    string confirm = (string)settings?["api"]?["confirmed"] ?? string.Empty;
                    string policy = (string)settings?["policy"] ?? string.Empty;
                    // All five values are needed to build the later requests; a page without them
                    // is reported as an error, not as bad credentials.
                    if (csrf.Length == 0 || transId.Length == 0 || self.Length == 0 || confirm.Length == 0 || policy.Length == 0)
                    {
                        onError?.Invoke($"SOLNOTECAzureB2C::login login configuration status={(int?)client.Response?.StatusCode}");
                        return false;
                    }
                    // transId is escaped once and reused in both the self and the confirmed
                    // request.
                    string transIdEscaped = Uri.EscapeDataString(transId).Replace("%2f", "%2F");
                    // The CSRF value from the page settings goes in a header, along with
                    // browser-style request headers and the authorize URL as referer.
                    var headers = new System.Collections.Generic.Dictionary<string, string>
                    {
                        { "X-CSRF-TOKEN", csrf }, { "X-Requested-With", "XMLHttpRequest" }, { "Sec-Fetch-Mode", "cors" },
                        { "Origin", "https://" + hostName }, { "Referer", auth }
                    };
                    string answer = client.postString("https://" + hostName + self + "?tx=" + transIdEscaped + "&p=" + policy, form("request_type", "RESPONSE", "signInName", loginName, "password", loginPassword), headers, cForm);
                    HttpStatusCode? status = client.Response?.StatusCode;
                    int code = (int)(status ?? 0);
                    string signIn = "";
                    // The sign-in answer carries its own status field as a string; an answer that
                    // cannot be parsed leaves it empty, which fails the check below.
                    try { signIn = (string)JObject.Parse(answer ?? string.Empty)["status"] ?? string.Empty; } catch { }
                    // Only these two outcomes count as wrong credentials and raise onInvalidLogin;
                    // any other non-success just reports the status and the answer.
                    if (code == 400 || signIn == "password_incorrect")
                        return failLogin("Invalid username or password.");
                    if (code != 200 || signIn != "200")
                    {
                        onError?.Invoke($"SOLNOTECAzureB2C::login login status={code} answer={answer}");
                        return false;
                    }
                    // The body is ignored; what matters is the redirect location the client
                    // records from this request.
                    client.getString("https://" + hostName + self + "/" + confirm + "?rememberMe=true&csrf_token=" + Uri.EscapeDataString(csrf) + "&tx=" + transIdEscaped + "&p=" + policy, 1);
                    Uri location = client.Location;
                    if (location == null)
                        return failLogin("Login did not return authorization redirect.");
                    string query = location.Query;
                    // Code and state are pulled from the redirect query by regex and URL-unescaped
                    // before use; any error parameter is added to the failure message.
                    string redirectedCode = Regex.Match(query, @"[?&]code=([^&#]+)").Groups[1].Value;
                    string returnedState = Regex.Match(query, @"[?&]state=([^&#]+)").Groups[1].Value;
                    if (redirectedCode.Length == 0)
                        return failLogin("Login redirect did not contain an authorization code: " + Regex.Match(query, @"[?&]error=([^&#]+)").Groups[1].Value + ".");
                    // The state must echo the random value sent in the authorize request;
                    // otherwise the code is not redeemed.
                    if (Uri.UnescapeDataString(returnedState) != state)
                    {
                        onError?.Invoke("SOLNOTECAzureB2C::login OAuth state did not match.");
                        return false;
                    }
                    // Up to three token requests, retrying only on 5xx; any lower status,
                    // including 0 when no response was recorded, stops at once.
                    for (int tokenTry = 0; tokenTry < 3; tokenTry++)
                    {
                        answer = client.postString(tokenUrl, form("grant_type", "authorization_code", "client_id", clientIdentifier, "code", Uri.UnescapeDataString(redirectedCode), "redirect_uri", redirect, "code_verifier", verifier), null, cForm);
                        if (applyTokens(answer))
                            return true;
                        status = client.Response?.StatusCode;
                        if ((int)(status ?? 0) < 500)
                            break;
                    }
                    onError?.Invoke($"SOLNOTECAzureB2C::login token status={(int?)client.Response?.StatusCode} answer={answer}");
                }
            }
            catch (Exception ex) { onException?.Invoke("SOLNOTECAzureB2C::login", ex); }
            return false;
        }
    }
}
