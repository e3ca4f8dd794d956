// Stand-in for the licence server (stubs/License). It takes key checks on 127.0.0.1 and refuses every key, always:
// no key is ever accepted here, so the driver's licence check stays in force.
// Request:  POST /license  {"id": "...", "bundle": "...", "key": "..."}
// Answer:   200 {"licensed": false, "reason": "..."}; 400 when the request is not such an object or lacks id or key.
using System;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace Stubs.License
{
    public static class LicenseServer
    {
        // Starts the stand-in on 127.0.0.1:port (0 picks a free port); baseUrl tells where it listens.
        public static WebApplication Start(int port, out string baseUrl)
        {
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
            var app = builder.Build();
            app.MapPost("/license", Check);
            app.StartAsync().GetAwaiter().GetResult();
            baseUrl = app.Urls.First().TrimEnd('/') + "/";
            return app;
        }

        private static async Task Check(HttpContext context)
        {
            JsonObject request;
            try
            {
                request = await JsonNode.ParseAsync(context.Request.Body) as JsonObject;
            }
            catch (JsonException)
            {
                request = null;
            }
            string id = request?["id"] is JsonValue idValue && idValue.TryGetValue(out string idText) ? idText : null;
            string key = request?["key"] is JsonValue keyValue && keyValue.TryGetValue(out string keyText) ? keyText : null;
            if (string.IsNullOrEmpty(id) || key == null)
            {
                context.Response.StatusCode = StatusCodes.Status400BadRequest;
                return;
            }
            string reason = key.Trim().Length == 0 ? "no key" : "key refused";
            context.Response.ContentType = "application/json";
            await context.Response.WriteAsync(new JsonObject { ["licensed"] = false, ["reason"] = reason }.ToJsonString());
        }
    }
}
