// Tokens of the sign-in stand-ins (AzureB2CSignIn, Auth0SignIn): JWTs signed HS256 with a key made at run time,
// random opaque values, base64url, PKCE S256 and form/query reading.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace NetServers
{
    public static class Tokens
    {
        private static readonly byte[] signingKey = RandomNumberGenerator.GetBytes(32);

        public static string Base64Url(byte[] data) => Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        public static byte[] FromBase64Url(string text)
        {
            var b64 = text.Replace('-', '+').Replace('_', '/');
            return Convert.FromBase64String(b64 + new string('=', (4 - b64.Length % 4) % 4));
        }

        public static string Random(int bytes = 24) => Base64Url(RandomNumberGenerator.GetBytes(bytes));

        public static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        /// <summary>A signed JWT carrying the claims.</summary>
        public static string Jwt(JsonObject claims)
        {
            var input = Base64Url(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}")) + "." + Base64Url(Encoding.UTF8.GetBytes(claims.ToJsonString()));
            return input + "." + Base64Url(HMACSHA256.HashData(signingKey, Encoding.ASCII.GetBytes(input)));
        }

        /// <summary>PKCE S256: does the verifier hash to the challenge?</summary>
        public static bool Pkce(string verifier, string challenge)
        {
            return !string.IsNullOrEmpty(verifier) && Base64Url(SHA256.HashData(Encoding.ASCII.GetBytes(verifier))) == challenge;
        }

        /// <summary>A request's body fields: a form, or a flat JSON object.</summary>
        public static async Task<Dictionary<string, string>> Fields(HttpRequest request)
        {
            var fields = new Dictionary<string, string>();
            if (request.HasFormContentType)
            {
                foreach (var field in await request.ReadFormAsync())
                    fields[field.Key] = field.Value.ToString();
            }
            else
            {
                JsonNode json = null;
                try { json = await JsonSerializer.DeserializeAsync<JsonNode>(request.Body); } catch (JsonException) { }
                if (json is JsonObject fieldsObject)
                    foreach (var field in fieldsObject)
                        fields[field.Key] = field.Value?.ToString();
            }
            return fields;
        }

        public static string Get(this Dictionary<string, string> fields, string name) => fields.TryGetValue(name, out var value) ? value ?? "" : "";

        public static IResult Error(int status, string error, string description)
        {
            return Results.Json(new JsonObject { ["error"] = error, ["error_description"] = description }, statusCode: status);
        }
    }
}
