// Stand-in of an Azure AD B2C sign-in (user flow) for SOLNOTECAzureB2C, served over TLS, with one user whose name
// and password are given. The pages and answers follow the shape the client reads:
//   GET  /{tenant}/{policy}/oauth2/v2.0/authorize  (code flow, PKCE S256) -> 200 page with "var SETTINGS = {csrf,
//        transId, api:{self, confirmed}, policy}" and the transaction's cookies
//   POST {api.self}?tx=&p=  (form signInName, password; X-CSRF-TOKEN header and cookie checked)
//        -> 200 {"status":"200"}, or 400 {"status":"400"} for a wrong name or password
//   GET  {api.self}/{api.confirmed}?rememberMe=&csrf_token=&tx=&p=  -> 302 to redirect_uri?state=&code=
//   POST /{tenant}/{policy}/oauth2/v2.0/token  (authorization_code with code_verifier, or refresh_token)
//        -> id_token and access_token (signed JWTs with exp), refresh_token, expires_in; 400 invalid_grant
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace NetServers
{
    /// <summary>
    /// Runs a one-user B2C-style user flow. /authorize stores a transaction under a StateProperties
    /// id with a CSRF value and sets both as cookies. SelfAsserted checks the name and password,
    /// the confirmed step trades the transaction for a one-time code, and the token endpoint
    /// redeems the code with its PKCE verifier, or a refresh token. Any client_id and redirect_uri
    /// are accepted, where B2C refuses apps and reply URLs that are not registered.
    /// </summary>
    public sealed class AzureB2CSignIn : StandIn
    {
        private sealed class Transaction
        {
            public string Tenant, Policy, ClientId, RedirectUri, Scope, State, Challenge, Csrf, User;
        }

        private const string ConfirmSegment = "confirmed";
        private readonly string user, password;
        private readonly ConcurrentDictionary<string, Transaction> transactions = new ConcurrentDictionary<string, Transaction>();
        private readonly ConcurrentDictionary<string, Transaction> codes = new ConcurrentDictionary<string, Transaction>();
        private readonly ConcurrentDictionary<string, Transaction> refreshTokens = new ConcurrentDictionary<string, Transaction>();

        public AzureB2CSignIn(string user, string password, X509Certificate2 certificate, int port = 0)
        {
            this.user = user;
            this.password = password;
            Start(port, certificate);
        }

        protected override void Map(WebApplication app)
        {
            app.MapGet("/{tenant}/{policy}/oauth2/v2.0/authorize", Authorize);
            app.MapPost("/{tenant}/{policy}/SelfAsserted", SelfAsserted);
            app.MapGet("/{tenant}/{policy}/SelfAsserted/" + ConfirmSegment, Confirmed);
            app.MapPost("/{tenant}/{policy}/oauth2/v2.0/token", Token);
        }

        private IResult Authorize(HttpContext context, string tenant, string policy)
        {
            var query = context.Request.Query;
            if (query["response_type"] != "code" || string.IsNullOrEmpty(query["client_id"]) || string.IsNullOrEmpty(query["redirect_uri"])
                || string.IsNullOrEmpty(query["code_challenge"]) || query["code_challenge_method"] != "S256")
                return Results.BadRequest("AADB2C90000: the authorization request is incomplete.");
            var transaction = new Transaction
            {
                Tenant = tenant, Policy = policy, ClientId = query["client_id"], RedirectUri = query["redirect_uri"], Scope = query["scope"],
                State = query["state"], Challenge = query["code_challenge"], Csrf = Tokens.Random()
            };
            var transId = "StateProperties=" + Tokens.Random();
            transactions[transId] = transaction;
            context.Response.Cookies.Append("x-ms-cpim-trans", transId, new CookieOptions { Path = "/", Secure = true, HttpOnly = true });
            context.Response.Cookies.Append("x-ms-cpim-csrf", transaction.Csrf, new CookieOptions { Path = "/", Secure = true });
            var settings = new JsonObject
            {
                ["csrf"] = transaction.Csrf,
                ["transId"] = transId,
                ["api"] = new JsonObject { ["self"] = "/" + tenant + "/" + policy + "/SelfAsserted", ["confirmed"] = ConfirmSegment },
                ["policy"] = policy
            };
            return Results.Content("<!DOCTYPE html><html><head><title>Sign in</title><script>var SETTINGS = " + settings.ToJsonString() + ";</script></head>"
                + "<body><form id=\"localAccountForm\"><input id=\"signInName\"/><input id=\"password\" type=\"password\"/></form></body></html>", "text/html");
        }

        /// <summary>The transaction named by tx, when p, the CSRF value and the transaction cookie agree with it.</summary>
        private Transaction Find(HttpContext context, string tenant, string policy, string csrf)
        {
            var query = context.Request.Query;
            string transId = query["tx"];
            if (transId == null || !transactions.TryGetValue(transId, out var transaction))
                return null;
            if (transaction.Tenant != tenant || transaction.Policy != policy || query["p"] != policy || csrf != transaction.Csrf
                || context.Request.Cookies["x-ms-cpim-trans"] != transId)
                return null;
            return transaction;
        }

        private async Task<IResult> SelfAsserted(HttpContext context, string tenant, string policy)
        {
            var transaction = Find(context, tenant, policy, context.Request.Headers["X-CSRF-TOKEN"]);
            if (transaction == null)
                return Results.Json(new JsonObject { ["status"] = "403", ["message"] = "The request is not part of a sign-in." }, statusCode: 403);
            var fields = await Tokens.Fields(context.Request);
            if (fields.Get("request_type") != "RESPONSE" || fields.Get("signInName") != user || fields.Get("password") != password)
                return Results.Json(new JsonObject { ["status"] = "400", ["message"] = "Your password is incorrect." }, statusCode: 400);
            transaction.User = user;
            return Results.Json(new JsonObject { ["status"] = "200" });
        }

        private IResult Confirmed(HttpContext context, string tenant, string policy)
        {
            var transaction = Find(context, tenant, policy, context.Request.Query["csrf_token"]);
            if (transaction == null)
                return Results.BadRequest("AADB2C90000: the request is not part of a sign-in.");
            transactions.TryRemove(context.Request.Query["tx"], out _);
            var back = transaction.RedirectUri + (transaction.RedirectUri.Contains('?') ? "&" : "?") + "state=" + Uri.EscapeDataString(transaction.State ?? "");
            if (transaction.User == null)
                return Results.Redirect(back + "&error=access_denied");
            var code = Tokens.Random(32);
            codes[code] = transaction;
            return Results.Redirect(back + "&code=" + code);
        }

        private async Task<IResult> Token(HttpContext context, string tenant, string policy)
        {
            var fields = await Tokens.Fields(context.Request);
            Transaction transaction;
            switch (fields.Get("grant_type"))
            {
                case "authorization_code":
                    if (!codes.TryRemove(fields.Get("code"), out transaction) || transaction.Tenant != tenant || transaction.Policy != policy
                        || transaction.ClientId != fields.Get("client_id") || transaction.RedirectUri != fields.Get("redirect_uri")
                        || !Tokens.Pkce(fields.Get("code_verifier"), transaction.Challenge))
                        return Tokens.Error(400, "invalid_grant", "AADB2C90080: The provided grant is not valid.");
                    break;
                case "refresh_token":
                    if (!refreshTokens.TryRemove(fields.Get("refresh_token"), out transaction) || transaction.ClientId != fields.Get("client_id"))
                        return Tokens.Error(400, "invalid_grant", "AADB2C90129: The provided grant has been revoked.");
                    break;
                default:
                    return Tokens.Error(400, "unsupported_grant_type", "AADB2C90086: The supplied grant_type is not supported.");
            }
            const int lifetime = 3600;
            var issuer = "https://" + context.Request.Host + "/" + tenant + "/v2.0/";
            var refresh = Tokens.Random(48);
            // A new refresh token comes with every answer, whether or not the scope asked for
            // offline_access, which B2C requires before it issues one.
            refreshTokens[refresh] = transaction;
            return Results.Json(new JsonObject
            {
                ["id_token"] = Tokens.Jwt(new JsonObject { ["iss"] = issuer, ["sub"] = transaction.User, ["aud"] = transaction.ClientId, ["tfp"] = policy,
                    ["emails"] = new JsonArray(transaction.User), ["iat"] = Tokens.Now, ["exp"] = Tokens.Now + lifetime }),
                ["access_token"] = Tokens.Jwt(new JsonObject { ["iss"] = issuer, ["sub"] = transaction.User, ["aud"] = transaction.ClientId, ["tfp"] = policy,
                    ["scp"] = transaction.Scope, ["iat"] = Tokens.Now, ["exp"] = Tokens.Now + lifetime }),
                ["token_type"] = "Bearer",
                ["expires_in"] = lifetime,
                ["refresh_token"] = refresh
            });
        }
    }
}
