// Stand-in of an outside HTTP(S) service for SOLNOTECHttp: it answers each request from what the request carries.
//   /echo[/...]          any method -> 200 JSON {method, path, query, headers, cookies, body, json}
//   /cookie?name=value   sets each query pair as a cookie (path /), then echoes
//   /redirect?to=path    -> 302 Location: path
//   /secure              -> echo with "Authorization: Bearer <token>", else 401 with WWW-Authenticate: Bearer
//   /delay/{seconds}     -> waits, then echoes
//   /events?count=n      -> text/event-stream: a comment, then n events (id: i, event: tick, data: tick i), then ends
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace NetServers
{
    public sealed class EchoServer : StandIn
    {
        private readonly string token;

        /// <param name="token">The bearer token /secure asks for.</param>
        public EchoServer(string token, int port = 0, X509Certificate2 certificate = null)
        {
            this.token = token;
            Start(port, certificate);
        }

        protected override void Map(WebApplication app)
        {
            app.Map("/echo/{**rest}", (Delegate)Echo);
            app.Map("/cookie", (Func<HttpContext, Task<IResult>>)(context =>
            {
                foreach (var pair in context.Request.Query)
                    context.Response.Cookies.Append(pair.Key, pair.Value.ToString(), new CookieOptions { Path = "/" });
                return Echo(context);
            }));
            app.Map("/redirect", (HttpContext context) => Results.Redirect(context.Request.Query["to"].ToString()));
            app.Map("/secure", (Func<HttpContext, Task<IResult>>)(context =>
            {
                if (context.Request.Headers.Authorization == "Bearer " + token)
                    return Echo(context);
                context.Response.Headers.WWWAuthenticate = "Bearer";
                return Task.FromResult(Results.StatusCode(401));
            }));
            app.Map("/delay/{seconds:int}", async (HttpContext context, int seconds) =>
            {
                await Task.Delay(TimeSpan.FromSeconds(seconds), context.RequestAborted);
                return await Echo(context);
            });
            app.MapGet("/events", (Delegate)Events);
        }

        private static async Task<IResult> Echo(HttpContext context)
        {
            var request = context.Request;
            var headers = new JsonObject();
            foreach (var header in request.Headers)
                headers[header.Key] = header.Value.ToString();
            var cookies = new JsonObject();
            foreach (var cookie in request.Cookies)
                cookies[cookie.Key] = cookie.Value;
            var body = await new StreamReader(request.Body).ReadToEndAsync();
            JsonNode json = null;
            try { json = body.Length > 0 ? JsonNode.Parse(body) : null; } catch (JsonException) { }
            return Results.Json(new JsonObject
            {
                ["method"] = request.Method, ["path"] = request.Path.Value, ["query"] = request.QueryString.Value,
                ["headers"] = headers, ["cookies"] = cookies, ["body"] = body, ["json"] = json
            });
        }

        private async Task Events(HttpContext context)
        {
            int.TryParse(context.Request.Query["count"], out var count);
            context.Response.ContentType = "text/event-stream";
            context.Response.Headers.CacheControl = "no-cache";
            await context.Response.WriteAsync(": stream of " + count + " events\n\n", context.RequestAborted);
            for (var i = 1; i <= count; i++)
            {
                await context.Response.WriteAsync("id: " + i + "\nevent: tick\ndata: tick " + i + "\n\n", context.RequestAborted);
                await context.Response.Body.FlushAsync(context.RequestAborted);
            }
        }
    }
}
