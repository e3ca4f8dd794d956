/*
 * Stand-in for the iAqualink web service (started by Program.cs, or in-process by the tests).
 * An HTTP server bound to 127.0.0.1 that holds one pool-and-spa controller in memory and speaks
 * the service's public interface:
 *   GET /devices.json?api_key=KEY                          the account's devices
 *   GET /v1/mobile/session.json?actionID=command&command=C&serial=SERIAL&api_key=KEY
 *       get_home, get_devices                              read the controller
 *       set_pool_pump, set_spa_pump, set_pool_heater,
 *       set_spa_heater, set_aux_N                          toggle
 *       set_temps&temp1=SPA&temp2=POOL                     set points
 *       set_light&aux=N&light=EFFECT                       colour light effect (turns it on)
 * Every command changes the state and the next read shows it. A wrong key gets 401, an unknown
 * serial 404, a bad command or value 400. A heater reports "1" (heating) while it is enabled,
 * its pump runs and the water is below the set point, "3" enabled and idle, "0" off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Stubs.iAqualink
{
    /// <summary>
    /// Holds one controller in memory, changed under the lock by each command and read back by
    /// get_home and get_devices. A request is checked only against api_key. The real iAqualink
    /// service also expects credentials from its login: an authentication token and user id, or a
    /// session id.
    /// </summary>
    public sealed class iAqualinkAux
    {
        public string Label { get; set; }
        public int Type { get; set; }          // 0 relay, 2 colour light
        public bool isOn { get; set; }
        public int Light { get; set; }         // colour light effect, 0 = none chosen yet
    }

    public sealed class iAqualinkController
    {
        public string Serial { get; set; } = "SN-STANDIN-0001";
        public string Name { get; set; } = "Pool and Spa";
        public string DeviceType { get; set; } = "iaqua";
        public string FirmwareVersion { get; set; } = "1.0";
        public string TempScale { get; set; } = "F";
        public int PoolTemp { get; set; } = 78;
        public int SpaTemp { get; set; } = 80;
        public int AirTemp { get; set; } = 72;
        public int PoolSetPoint { get; set; } = 82;
        public int SpaSetPoint { get; set; } = 100;
        public bool PoolPump { get; set; } = true;
        public bool SpaPump { get; set; }
        public bool PoolHeater { get; set; }
        public bool SpaHeater { get; set; }
        public List<iAqualinkAux> Aux { get; } = new List<iAqualinkAux>
        {
            new iAqualinkAux { Label = "Cleaner" },
            new iAqualinkAux { Label = "Waterfall" },
            new iAqualinkAux { Label = "Pool Light", Type = 2 },
        };
    }

    public sealed class iAqualinkService : IAsyncDisposable
    {
        readonly WebApplication app;
        readonly string apiKey;
        readonly object gate = new object();

        public iAqualinkController Controller { get; } = new iAqualinkController();

        public string Url { get; private set; }

        iAqualinkService(WebApplication app, string apiKey)
        {
            this.app = app;
            this.apiKey = apiKey;
        }

        /// <summary>Starts listening on http://127.0.0.1:port (0 picks a free port, see Url).</summary>
        public static async Task<iAqualinkService> StartAsync(int port, string apiKey)
        {
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls("http://127.0.0.1:" + port);
            var app = builder.Build();
            var service = new iAqualinkService(app, apiKey);
            app.MapGet("/devices.json", service.devices);
            app.MapGet("/v1/mobile/session.json", service.session);
            await app.StartAsync();
            service.Url = app.Urls.First();
            return service;
        }

        public Task WaitForShutdownAsync() => app.WaitForShutdownAsync();

        public Task StopAsync() => app.StopAsync();

        public async ValueTask DisposeAsync()
        {
            await app.StopAsync();
            await app.DisposeAsync();
        }

        // ------------------------

        IResult devices(HttpRequest request)
        {
            if (request.Query["api_key"] != apiKey) return answer(401, message("invalid api key"));
            lock (gate)
            {
                var c = Controller;
                return answer(200, new JsonArray(new JsonObject
                {
                    ["serial_number"] = c.Serial,
                    ["name"] = c.Name,
                    ["device_type"] = c.DeviceType,
                    ["firmware_version"] = c.FirmwareVersion,
                }));
            }
        }

        IResult session(HttpRequest request)
        {
            var query = request.Query;
            if (query["api_key"] != apiKey) return answer(401, message("invalid api key"));
            if (query["actionID"] != "command") return answer(400, message("actionID=command expected"));
            lock (gate)
            {
                var c = Controller;
                if (query["serial"] != c.Serial) return answer(404, message("unknown serial"));
                string command = query["command"];
                switch (command)
                {
                    case "get_home": return answer(200, home());
                    case "get_devices": return answer(200, devicesScreen());
                    case "set_pool_pump": c.PoolPump = !c.PoolPump; return answer(200, home());
                    case "set_spa_pump": c.SpaPump = !c.SpaPump; return answer(200, home());
                    case "set_pool_heater": c.PoolHeater = !c.PoolHeater; return answer(200, home());
                    case "set_spa_heater": c.SpaHeater = !c.SpaHeater; return answer(200, home());
                    case "set_temps": return setTemps(query["temp1"], query["temp2"]);
                    case "set_light": return setLight(query["aux"], query["light"]);
                }
                var aux = command != null && command.StartsWith("set_aux_") ? auxAt(command.Substring(8)) : null;
                if (aux == null) return answer(400, message("unknown command"));
                aux.isOn = !aux.isOn;
                return answer(200, devicesScreen());
            }
        }

        IResult setTemps(string temp1, string temp2)
        {
            var c = Controller;
            int min = c.TempScale == "C" ? 1 : 34, max = c.TempScale == "C" ? 40 : 104;
            if (!int.TryParse(temp1, out int spa) || !int.TryParse(temp2, out int pool)
                || spa < min || spa > max || pool < min || pool > max)
                return answer(400, message(string.Format("temp1 and temp2 must be {0}..{1}", min, max)));
            c.SpaSetPoint = spa;
            c.PoolSetPoint = pool;
            return answer(200, home());
        }

        IResult setLight(string auxNumber, string light)
        {
            var aux = auxAt(auxNumber);
            if (aux == null || aux.Type != 2 || !int.TryParse(light, out int effect) || effect < 1)
                return answer(400, message("aux must be a colour light and light an effect number"));
            aux.Light = effect;
            aux.isOn = true;
            return answer(200, devicesScreen());
        }

        iAqualinkAux auxAt(string number)
        {
            return int.TryParse(number, out int n) && n >= 1 && n <= Controller.Aux.Count ? Controller.Aux[n - 1] : null;
        }

        // ------------------------

        JsonObject home()
        {
            var c = Controller;
            return new JsonObject
            {
                ["message"] = "",
                ["home_screen"] = list(
                    ("status", "Online"), ("response", ""), ("system_type", "0"), ("temp_scale", c.TempScale),
                    ("spa_temp", c.SpaTemp.ToString()), ("pool_temp", c.PoolTemp.ToString()), ("air_temp", c.AirTemp.ToString()),
                    ("spa_set_point", c.SpaSetPoint.ToString()), ("pool_set_point", c.PoolSetPoint.ToString()),
                    ("spa_pump", flag(c.SpaPump)), ("pool_pump", flag(c.PoolPump)),
                    ("spa_heater", heater(c.SpaHeater, c.SpaPump, c.SpaTemp, c.SpaSetPoint)),
                    ("pool_heater", heater(c.PoolHeater, c.PoolPump, c.PoolTemp, c.PoolSetPoint))),
            };
        }

        JsonObject devicesScreen()
        {
            var screen = list(("status", "Online"), ("response", ""), ("group", "1"));
            for (int i = 0; i < Controller.Aux.Count; i++)
            {
                var aux = Controller.Aux[i];
                var entry = list(("state", flag(aux.isOn)), ("label", aux.Label), ("type", aux.Type.ToString()));
                if (aux.Type == 2) entry.Add(new JsonObject { ["light"] = aux.Light.ToString() });
                screen.Add(new JsonObject { ["aux_" + (i + 1)] = entry });
            }
            return new JsonObject { ["message"] = "", ["devices_screen"] = screen };
        }

        static string heater(bool enabled, bool pump, int temp, int setPoint)
        {
            return !enabled ? "0" : pump && temp < setPoint ? "1" : "3";
        }

        static string flag(bool on) => on ? "1" : "0";

        static JsonArray list(params (string key, string value)[] items)
        {
            var array = new JsonArray();
            foreach (var (key, value) in items) array.Add(new JsonObject { [key] = value });
            return array;
        }

        static JsonObject message(string text) => new JsonObject { ["message"] = text };

        static IResult answer(int status, JsonNode body)
        {
            return Results.Content(body.ToJsonString(), "application/json", null, status);
        }
    }
}
