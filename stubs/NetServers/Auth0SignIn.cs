// Stand-in of an Auth0 tenant's sign-in for SOLNOTECAuth0, served over TLS, with one user whose name and password
// are given: the authorization code flow with PKCE S256 through Universal Login pages, as Auth0 documents it:
//   GET  /authorize?response_type=code&client_id&redirect_uri&audience&scope&state&code_challenge&code_challenge_method
//        -> 302 /u/login/identifier?state=T
//   GET|POST /u/login/identifier  (form state, username)            -> page | 302 /u/login/password?state=T
//   GET|POST /u/login/password    (form state, username, password)  -> page | 302 /authorize/resume?state=T,
//        a wrong password -> 400 and the page again
//   GET  /authorize/resume?state=T -> 302 redirect_uri?code=&state=
//   POST /oauth/token  (JSON or form: authorization_code with code_verifier, or refresh_token)
//        -> access_token (a signed JWT for the audience), refresh_token when the scope asks offline_access, id_token,
//        expires_in, token_type; a "DPoP" proof header (ES256, jwk in its header) is checked and binds the token.
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace NetServers
{
    /// <summary>
    /// Runs a one-user Auth0-style sign-in. /authorize records a transaction under a fresh state.
    /// The identifier and password pages fill that transaction and mark it authenticated.
    /// /authorize/resume trades it for a one-time code, and /oauth/token turns the code with its
    /// PKCE verifier, or a refresh token, into tokens, binding them to a DPoP key when a proof is
    /// sent. Any client_id, redirect_uri and audience are accepted, where Auth0 refuses those not
    /// registered for the tenant, and transactions never expire here.
    /// </summary>
    public sealed class Auth0SignIn : StandIn
    {
        private sealed class Transaction
        {
            public string ClientId, RedirectUri, Audience, Scope, State, Challenge, User;
            public bool Authenticated;
        }

        private readonly string user, password;
        private readonly ConcurrentDictionary<string, Transaction> transactions = new ConcurrentDictionary<string, Transaction>();
        private readonly ConcurrentDictionary<string, Transaction> codes = new ConcurrentDictionary<string, Transaction>();
        private readonly ConcurrentDictionary<string, Transaction> refreshTokens = new ConcurrentDictionary<string, Transaction>();

        public Auth0SignIn(string user, string password, X509Certificate2 certificate, int port = 0)
        {
            this.user = user;
            this.password = password;
            Start(port, certificate);
        }

        protected override void Map(WebApplication app)
        {
            app.MapGet("/authorize", (Delegate)Authorize);
            app.MapGet("/u/login/{step}", (HttpContext context, string step) => Page(context, step, null, 200));
            app.MapPost("/u/login/{step}", Login);
            app.MapGet("/authorize/resume", (Delegate)Resume);
            app.MapPost("/oauth/token", (Delegate)Token);
        }

        private IResult Authorize(HttpContext context)
        {
            var query = context.Request.Query;
            if (query["response_type"] != "code" || string.IsNullOrEmpty(query["client_id"]) || string.IsNullOrEmpty(query["redirect_uri"])
                || string.IsNullOrEmpty(query["code_challenge"]) || query["code_challenge_method"] != "S256")
                return Tokens.Error(400, "invalid_request", "The authorization request is incomplete.");
            var state = Tokens.Random();
            transactions[state] = new Transaction
            {
                ClientId = query["client_id"], RedirectUri = query["redirect_uri"], Audience = query["audience"], Scope = query["scope"],
                State = query["state"], Challenge = query["code_challenge"]
            };
            return Results.Redirect("/u/login/identifier?state=" + state);
        }

        private IResult Page(HttpContext context, string step, string error, int status)
        {
            string state = context.Request.Query["state"];
            if (state == null || !transactions.TryGetValue(state, out var transaction) || (step != "identifier" && step != "password"))
                return Results.BadRequest("Invalid state.");
            var html = new StringBuilder("<!DOCTYPE html><html><body><form method=\"POST\">")
                .Append("<input type=\"hidden\" name=\"state\" value=\"").Append(WebUtility.HtmlEncode(state)).Append("\"/>")
                .Append("<input name=\"username\" value=\"").Append(WebUtility.HtmlEncode(transaction.User ?? "")).Append("\"/>");
            if (step == "password")
                html.Append("<input type=\"password\" name=\"password\"/>");
            if (error != null)
                html.Append("<span id=\"error-element-password\">").Append(WebUtility.HtmlEncode(error)).Append("</span>");
            return Results.Content(html.Append("<button type=\"submit\" name=\"action\" value=\"default\">Continue</button></form></body></html>").ToString(), "text/html", null, status);
        }

        private async Task<IResult> Login(HttpContext context, string step)
        {
            var fields = await Tokens.Fields(context.Request);
            if (!transactions.TryGetValue(fields.Get("state"), out var transaction) || fields.Get("state") != context.Request.Query["state"])
                return Results.BadRequest("Invalid state.");
            transaction.User = fields.Get("username");
            if (step == "identifier")
                return Results.Redirect("/u/login/password?state=" + fields.Get("state"));
            if (step != "password")
                return Results.NotFound();
            if (transaction.User != user || fields.Get("password") != password)
                return Page(context, step, "Wrong email or password", 400);
            transaction.Authenticated = true;
            return Results.Redirect("/authorize/resume?state=" + fields.Get("state"));
        }

        private IResult Resume(HttpContext context)
        {
            string state = context.Request.Query["state"];
            if (state == null || !transactions.TryRemove(state, out var transaction) || !transaction.Authenticated)
                return Results.BadRequest("Invalid state.");
            var code = Tokens.Random(32);
            codes[code] = transaction;
            return Results.Redirect(transaction.RedirectUri + (transaction.RedirectUri.Contains('?') ? "&" : "?") + "code=" + code
                + "&state=" + Uri.EscapeDataString(transaction.State ?? ""));
        }

        private async Task<IResult> Token(HttpContext context)
        {
            string thumbprint = null;
            string proof = context.Request.Headers["DPoP"];
            if (proof != null && (thumbprint = DPoP(proof, "POST", "https://" + context.Request.Host + "/oauth/token")) == null)
                return Tokens.Error(400, "invalid_dpop_proof", "The DPoP proof is not valid.");
            var fields = await Tokens.Fields(context.Request);
            Transaction transaction;
            switch (fields.Get("grant_type"))
            {
                case "authorization_code":
                    if (!codes.TryRemove(fields.Get("code"), out transaction) || transaction.ClientId != fields.Get("client_id")
                        || transaction.RedirectUri != fields.Get("redirect_uri") || !Tokens.Pkce(fields.Get("code_verifier"), transaction.Challenge))
                        return Tokens.Error(403, "invalid_grant", "Invalid authorization code");
                    break;
                case "refresh_token":
                    if (!refreshTokens.TryRemove(fields.Get("refresh_token"), out transaction) || transaction.ClientId != fields.Get("client_id"))
                        return Tokens.Error(403, "invalid_grant", "Unknown or invalid refresh token.");
                    break;
                default:
                    return Tokens.Error(403, "unsupported_grant_type", "Grant type not allowed for the client.");
            }
            const int lifetime = 86400;
            var issuer = "https://" + context.Request.Host + "/";
            var access = new JsonObject { ["iss"] = issuer, ["sub"] = "auth0|" + transaction.User, ["aud"] = transaction.Audience,
                ["scope"] = transaction.Scope, ["iat"] = Tokens.Now, ["exp"] = Tokens.Now + lifetime };
            if (thumbprint != null)
                access["cnf"] = new JsonObject { ["jkt"] = thumbprint };
            // An id_token is returned whatever the scope, where Auth0 gives one only when the
            // scope includes openid.
            var answer = new JsonObject
            {
                ["access_token"] = Tokens.Jwt(access),
                ["id_token"] = Tokens.Jwt(new JsonObject { ["iss"] = issuer, ["sub"] = "auth0|" + transaction.User, ["aud"] = transaction.ClientId,
                    ["name"] = transaction.User, ["iat"] = Tokens.Now, ["exp"] = Tokens.Now + lifetime }),
                ["scope"] = transaction.Scope,
                ["expires_in"] = lifetime,
                ["token_type"] = thumbprint != null ? "DPoP" : "Bearer"
            };
            // A refresh token is issued whenever the scope names offline_access, with no check
            // that the API allows offline access as Auth0 does. Each one works only once, because
            // the refresh grant above removes it, unlike a non-rotating Auth0 refresh token, which
            // stays reusable.
            if ((" " + transaction.Scope + " ").Contains(" offline_access "))
            {
                var refresh = Tokens.Random(48);
                refreshTokens[refresh] = transaction;
                answer["refresh_token"] = refresh;
            }
            return Results.Json(answer);
        }

        /// <summary>Checks a DPoP proof (RFC 9449: ES256 over its header's jwk, htm and htu); returns the key's thumbprint, or null.</summary>
        private static string DPoP(string proof, string method, string url)
        {
            try
            {
                var parts = proof.Split('.');
                var header = JsonNode.Parse(Tokens.FromBase64Url(parts[0]));
                var payload = JsonNode.Parse(Tokens.FromBase64Url(parts[1]));
                var jwk = header["jwk"];
                if ((string)header["typ"] != "dpop+jwt" || (string)header["alg"] != "ES256" || (string)jwk["kty"] != "EC" || (string)jwk["crv"] != "P-256"
                    || (string)payload["htm"] != method || (string)payload["htu"] != url || Math.Abs(Tokens.Now - (long)payload["iat"]) > 300)
                    return null;
                using (var key = ECDsa.Create(new ECParameters
                {
                    Curve = ECCurve.NamedCurves.nistP256,
                    Q = new ECPoint { X = Tokens.FromBase64Url((string)jwk["x"]), Y = Tokens.FromBase64Url((string)jwk["y"]) }
                }))
                {
                    if (!key.VerifyData(Encoding.ASCII.GetBytes(parts[0] + "." + parts[1]), Tokens.FromBase64Url(parts[2]), HashAlgorithmName.SHA256))
                        return null;
                }
                var canonical = "{\"crv\":\"P-256\",\"kty\":\"EC\",\"x\":\"" + (string)jwk["x"] + "\",\"y\":\"" + (string)jwk["y"] + "\"}";
                return Tokens.Base64Url(SHA256.HashData(Encoding.UTF8.GetBytes(canonical)));
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
