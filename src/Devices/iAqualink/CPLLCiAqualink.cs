/*
 * The plug-in's client for the iAqualink web service. It reads the account's controller
 * (devices.json, then get_home and get_devices through v1/mobile/session.json), builds the
 * controller's pools (pool and spa) and parts on the SOLNOTECPoolControllerDevice once, then
 * keeps their values up to date by polling, and sends the part values' onSetOn/onSetNumber/
 * onSetText as service commands. All HTTP runs on one worker queue; no caller is blocked.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading;
using Newtonsoft.Json.Linq;
using SOLNOTEC.BaseClass;
using SOLNOTEC.BaseClass.EntityModel;
using SOLNOTEC.Support;

namespace SOLNOTEC.Devices
{
    /// <summary>
    /// Data flows in from polling: poll reads home and devices, build creates the parts when the
    /// aux list first appears or changes, and apply copies the values into them. Commands flow out
    /// from part-value callbacks through the queue, and each one that succeeds is followed by a
    /// fresh poll.
    /// </summary>
    public class CPLLCiAqualink : SOLNOTECBaseActions
    {
        /// <summary>
        /// These two strings are both the status text that apply writes and the whole available
        /// list of each poolControllerStatus value.
        /// </summary>
        private const string statusHeating = "requesting heat";
        private const string statusIdle = "idle";

        // colour light effects, sent as their 1-based number
        private static readonly string[] lightEffects =
        {
            "White", "Blue", "Green", "Red", "Magenta", "Colour Cycle", "Colour Fade"
        };

        private readonly SOLNOTECPoolControllerDevice device;
        private readonly PCQueue<Action> queue;
        private readonly object startLock = new object();
        private SOLNOTECTimer timer;
        private SOLNOTECHttp http;
        private CPLLCiAqualinkConfiguration running;
        /// <summary>
        /// start and Dispose raise it; every queued action and timer tick carries the value it saw
        /// and returns once it no longer matches, so work for a replaced configuration or a
        /// disposed client is dropped.
        /// </summary>
        private volatile int generation;
        /// <summary>
        /// Either 0 or 1, swapped with Interlocked, so that at most one timer-driven poll waits on
        /// the queue.
        /// </summary>
        private int pollQueued;
        private volatile bool loaded;
        /// <summary>
        /// Null until selectDevice succeeds; connect resets it so each connection looks the device
        /// up again, and request sends nothing while it is null.
        /// </summary>
        private string serial;
        private string auxSignature;
        /// <summary>
        /// Maps a part id to its pool part and is replaced whole by build. apply and number index
        /// it by the fixed ids build creates (pool_water, spa_pump, air_temp and so on) and by the
        /// aux keys, so renaming an id on one side makes the other throw.
        /// </summary>
        private Dictionary<string, SOLNOTECPoolPart> parts = new Dictionary<string, SOLNOTECPoolPart>();

        public CPLLCiAqualink(SOLNOTECPoolControllerDevice device)
        {
            this.device = device;
            // start is handed to the configuration object; nothing connects until start runs,
            // since connect is enqueued only there.
            Configuration = new CPLLCiAqualinkConfiguration(start);
            queue = new PCQueue<Action>("iAqualink");
            queue.onDequeued = action => action();
            // The lambda reads onException when an error happens, so a handler assigned after
            // construction still gets queue errors.
            queue.onException = (s, e) => onException?.Invoke(s, e);
        }

        public CPLLCiAqualinkConfiguration Configuration { get; private set; }

        public bool isLoaded
        {
            get { return loaded; }
        }

        public void setConsole(Action<string> console)
        {
            // The http client's console lambda reads onConsole at call time, so a console set
            // after connecting still receives its lines.
            onConsole = console;
        }

        public override void Dispose()
        {
            lock (startLock)
            {
                // Raising the generation first makes any queued action or timer tick return at its
                // gen check before the queue and client are disposed.
                generation++;
                timer?.Dispose();
                timer = null;
            }
            queue.Dispose();
            http?.Dispose();
        }

        // ------------------------ connection

        private void start(CPLLCiAqualinkConfiguration configuration)
        {
            int gen;
            lock (startLock)
            {
                gen = ++generation;
                timer?.Dispose();
                timer = null;
                // Drops the pending polls and commands of the old configuration.
                queue.Clear();
                // Needed after the clear: a poll removed from the queue never runs its own reset,
                // and a flag left at 1 would block every later poll.
                pollQueued = 0;
                // Forces the next poll to build the parts again and raise onAdd.
                loaded = false;
            }
            setOnline(false);
            queue.Enqueue(() => connect(gen, configuration));
        }

        private void connect(int gen, CPLLCiAqualinkConfiguration configuration)
        {
            if (gen != generation) return;
            onConsole?.Invoke("CPLLCiAqualink.connect: " + configuration.Server);
            http?.Dispose();
            http = new SOLNOTECHttp();
            http.onConsole = s => onConsole?.Invoke(s);
            http.onException = (s, e) => onException?.Invoke(s, e);
            running = configuration;
            serial = null;
            auxSignature = null;
            if (!http.Link(configuration.Server.TrimEnd('/') + "/", 10))
            {
                onError?.Invoke("invalid server: " + configuration.Server);
                return;
            }
            http.AddDefaultHeader("X-Proof", configuration.Proof);
            lock (startLock)
            {
                // Checked again under the lock because start or Dispose may have run while
                // linking; a timer stored for a stale generation after they cleared the field
                // would outlive them.
                if (gen != generation) return;
                timer = new SOLNOTECTimer(() => queuePoll(gen), pollingSeconds, true);
                timer.onException = (s, e) => onException?.Invoke(s, e);
            }
            // The first poll runs now, inside this action, rather than on a timer tick.
            poll(gen);
        }

        private void queuePoll(int gen)
        {
            // Exchange returns the old flag, and 1 means a poll is already waiting, so this tick
            // is skipped.
            if (Interlocked.Exchange(ref pollQueued, 1) == 1) return;
            // The queued action clears the flag before polling, so a tick during a long poll can
            // queue the next one; if the queue refuses the action, the flag is cleared here
            // instead.
            if (!queue.TryEnqueue(() => { pollQueued = 0; poll(gen); })) pollQueued = 0;
        }

        private void poll(int gen)
        {
            if (gen != generation) return;
            // A failed lookup has already reported itself and leaves serial null, so the next tick
            // tries again.
            if (serial == null && !selectDevice()) return;
            var home = screen(request("get_home"), "home_screen");
            var devices = home == null ? null : screen(request("get_devices"), "devices_screen");
            if (devices == null) return;
            var aux = devices.Where(j => j.Key.StartsWith("aux_") && j.Value is JArray)
                .ToDictionary(j => j.Key, j => flatten((JArray)j.Value));
            // For example, aux_1 "Cleaner" of type 0 and aux_2 "Lights" of type 2 give
            // "aux_1|Cleaner|0\naux_2|Lights|2". The state is left out, so switching a relay does
            // not rebuild, while adding, renaming or retyping an aux does.
            string signature = string.Join("\n", aux.Select(j => j.Key + "|" + text(j.Value, "label") + "|" + text(j.Value, "type")));
            bool built = !loaded || signature != auxSignature;
            if (built)
            {
                build(aux);
                auxSignature = signature;
            }
            // apply must follow build, because it looks up parts by the ids that build creates.
            bool changed = apply(home, aux);
            bool online = text(home, "status") == "Online";
            bool onlineChanged = online != isOnline;
            // Written directly rather than through setOnline, so the change is reported once below
            // along with any value change.
            isOnline = online;
            if (built)
            {
                loaded = true;
                // onAdd fires on every rebuild, not only the first, and hands over the device with
                // its new parts already filled in.
                onAdd?.Invoke(device);
            }
            // After a rebuild onUpdate fires only if the online state changed, since onAdd has
            // already delivered the values.
            if (onlineChanged || (changed && !built)) onUpdate?.Invoke(device);
        }

        private bool selectDevice()
        {
            string url = "devices.json?api_key=" + Uri.EscapeDataString(running.Apikey);
            var list = http.getJSON<JArray>(url);
            if (!answered(list)) return false;
            // An empty DeviceId takes the first device object on the account; otherwise
            // serial_number must match exactly.
            var entry = list.OfType<JObject>().FirstOrDefault(j => running.DeviceId.Length == 0 || (string)j["serial_number"] == running.DeviceId);
            if (entry == null)
            {
                failed(running.DeviceId.Length == 0 ? "no device on the account" : "no device " + running.DeviceId + " on the account");
                return false;
            }
            serial = (string)entry["serial_number"] ?? string.Empty;
            SerialNumber = device.SerialNumber = serial;
            FirmwareVersion = device.FirmwareVersion = (string)entry["firmware_version"] ?? string.Empty;
            Model = (string)entry["device_type"] ?? string.Empty;
            return true;
        }

        // one session command; null when it failed (already reported)
        private JObject request(string command, string arguments = "", int retries = 3)
        {
            if (serial == null) return null;
            // command and arguments are appended unescaped, so arguments must already start with &
            // and be encoded; e.g. set_temps with "&temp1=102&temp2=85" gives
            // ...&command=set_temps&temp1=102&temp2=85&serial=...&api_key=....
            string url = "v1/mobile/session.json?actionID=command&command=" + command + arguments
                + "&serial=" + Uri.EscapeDataString(serial) + "&api_key=" + Uri.EscapeDataString(running.Apikey);
            var answer = http.getJSON<JObject>(url, retries);
            return answered(answer) ? answer : null;
        }

        private bool answered(JToken answer)
        {
            // The status is taken from the client's last response, so this must run right after
            // the request it judges; with no response it is null.
            var status = http.Response?.StatusCode;
            // A rejected login stops the polling timer, since every later poll would fail the same
            // way; polling resumes only when start runs again.
            if (status == HttpStatusCode.Unauthorized || status == HttpStatusCode.Forbidden)
            {
                lock (startLock)
                {
                    timer?.Dispose();
                    timer = null;
                }
                setOnline(false);
                onInvalidLogin?.Invoke();
                return false;
            }
            if (status != HttpStatusCode.OK || answer == null)
            {
                // For example, a 500 reports "request failed: 500"; an OK status with a null
                // answer fails as well.
                failed("request failed: " + (status == null ? "no answer" : ((int)status).ToString()));
                return false;
            }
            return true;
        }

        private void failed(string text)
        {
            setOnline(false);
            onError?.Invoke(text);
        }

        private void setOnline(bool online)
        {
            // Only a real change reaches onUpdate, so repeated failures do not repeat the update.
            if (isOnline == online) return;
            isOnline = online;
            onUpdate?.Invoke(device);
        }

        // ------------------------ commands

        private void send(string command, string arguments = "")
        {
            if (running == null) return;
            // Captured when the command is issued, so a restart before the worker reaches it drops
            // the command.
            int gen = generation;
            enqueue(() =>
            {
                // Sends with a single retry, and a successful command is followed by a full poll
                // so the values show its effect without waiting for the timer.
                if (gen != generation || request(command, arguments, 1) == null) return;
                poll(gen);
            });
        }

        private void enqueue(Action command)
        {
            // A full queue drops the command and reports it; nothing is retried.
            if (!queue.TryEnqueue(command)) onError?.Invoke("command not sent: the queue is full");
        }

        // the service's set commands toggle, so a switch is sent only when it differs
        private void toggle(SOLNOTECPoolPartValue value, string command, bool on)
        {
            int gen = generation;
            enqueue(() =>
            {
                // isOn is read when the action runs, so it reflects the latest poll; if the switch
                // already matches, nothing is sent, because sending would flip it back.
                if (gen != generation || value.isOn == on || request(command, string.Empty, 1) == null) return;
                poll(gen);
            });
        }

        private void setTemperatures(string partId, double target)
        {
            int gen = generation;
            enqueue(() =>
            {
                if (gen != generation) return;
                // set_temps always carries both setpoints, temp1 for the spa and temp2 for the
                // pool, so the one not being changed is resent from its last polled value. For
                // example, pool 84.6 with spa 102 sends &temp1=102&temp2=85, because the 0 format
                // rounds to whole degrees.
                double spa = partId == "spa_water" ? target : number("spa_water", "desiredWaterTemperature");
                double pool = partId == "pool_water" ? target : number("pool_water", "desiredWaterTemperature");
                string arguments = string.Format(CultureInfo.InvariantCulture, "&temp1={0:0}&temp2={1:0}", spa, pool);
                if (request("set_temps", arguments, 1) == null) return;
                poll(gen);
            });
        }

        private void setEffect(string auxId, string effect)
        {
            // The name must match exactly, since Array.IndexOf compares strings case-sensitively.
            int index = Array.IndexOf(lightEffects, effect);
            if (index < 0)
            {
                onError?.Invoke("unknown light effect: " + effect);
                return;
            }
            // Effects are numbered from 1 and the aux by the text after "aux_"; e.g. Red on aux_3
            // sends &aux=3&light=4.
            send("set_light", "&aux=" + auxId.Substring(4) + "&light=" + (index + 1));
        }

        // ------------------------ the pool controller

        private void build(Dictionary<string, Dictionary<string, string>> aux)
        {
            // Everything is built into new collections and swapped in at the end, so parts and
            // both device lists always come from the same build.
            var built = new Dictionary<string, SOLNOTECPoolPart>();
            var pools = new List<SOLNOTECBaseDevice>
            {
                body("pool", "Pool", SOLNOTECPoolType.Pool, built),
                body("spa", "Spa", SOLNOTECPoolType.Spa, built),
            };
            var others = new List<SOLNOTECBaseDevice>();
            var air = part("air_temp", "Air Temperature", SOLNOTECPoolPartPartType.AirTemperature, built, others);
            air.Capabilities.poolPart.addValue(SOLNOTECPoolPartValue.cvValueParameter, SOLNOTECPoolValueKind.Number, SOLNOTECPoolPartRenderHint.SetpointActual);
            foreach (var entry in aux)
            {
                // Type "2" marks a light; any other type, including a missing one, becomes a plain
                // relay.
                bool light = text(entry.Value, "type") == "2";
                var p = part(entry.Key, text(entry.Value, "label"), light ? SOLNOTECPoolPartPartType.PoolLights : SOLNOTECPoolPartPartType.Relay, built, others).Capabilities.poolPart;
                string id = entry.Key;
                var on = p.addValue(SOLNOTECPoolPartValue.cvValueParameter, SOLNOTECPoolValueKind.OnOff, SOLNOTECPoolPartRenderHint.OnOff, null, true);
                on.onSetOn = b => toggle(on, "set_" + id, b);
                if (light)
                {
                    var effect = p.addValue("effect", SOLNOTECPoolValueKind.Text, SOLNOTECPoolPartRenderHint.OnOffValues, null, true);
                    effect.available = new List<string>(lightEffects);
                    effect.onSetText = s => setEffect(id, s);
                }
            }
            parts = built;
            device.Capabilities.poolController.pools = pools;
            device.Capabilities.poolController.parts = others;
        }

        private SOLNOTECPoolDevice body(string id, string name, SOLNOTECPoolType type, Dictionary<string, SOLNOTECPoolPart> built)
        {
            var pool = new SOLNOTECPoolDevice { ID = id, Name = name };
            pool.Capabilities.pool.type = type;
            pool.Capabilities.pool.isEnabled = true;
            var list = new List<SOLNOTECBaseDevice>();
            var water = part(id + "_water", name, SOLNOTECPoolPartPartType.WaterTemperature, built, list).Capabilities.poolPart;
            water.addValue("waterTemperature", SOLNOTECPoolValueKind.Number, SOLNOTECPoolPartRenderHint.SetpointActual);
            // Only the target has a setter, and it goes through setTemperatures, which sends both
            // bodies' setpoints together.
            var target = water.addValue("desiredWaterTemperature", SOLNOTECPoolValueKind.Number, SOLNOTECPoolPartRenderHint.SetpointTarget, "waterTemperature", true);
            target.onSetNumber = n => setTemperatures(id + "_water", n);
            var status = water.addValue("poolControllerStatus", SOLNOTECPoolValueKind.Text, SOLNOTECPoolPartRenderHint.Status);
            status.available = new List<string> { statusIdle, statusHeating };
            // The pool gets a filter pump and the spa another pump; their commands are
            // set_pool_pump, set_pool_heater, set_spa_pump and set_spa_heater, and these parts go
            // into the body's own list, not the controller's.
            foreach (var (suffix, label, kind) in new[] { ("_pump", " Pump", id == "pool" ? SOLNOTECPoolPartPartType.FilterPump : SOLNOTECPoolPartPartType.OtherPump), ("_heater", " Heater", SOLNOTECPoolPartPartType.Heater) })
            {
                string command = "set_" + id + suffix;
                var on = part(id + suffix, name + label, kind, built, list).Capabilities.poolPart
                    .addValue(SOLNOTECPoolPartValue.cvValueParameter, SOLNOTECPoolValueKind.OnOff, SOLNOTECPoolPartRenderHint.OnOff, null, true);
                on.onSetOn = b => toggle(on, command, b);
            }
            pool.Capabilities.pool.parts = list;
            return pool;
        }

        private static SOLNOTECPoolPartDevice part(string id, string name, SOLNOTECPoolPartPartType type, Dictionary<string, SOLNOTECPoolPart> built, List<SOLNOTECBaseDevice> list)
        {
            var device = new SOLNOTECPoolPartDevice { ID = id, Name = name };
            device.Capabilities.poolPart.type = type;
            // A repeated id replaces the earlier entry in built, while list keeps both devices.
            built[id] = device.Capabilities.poolPart;
            list.Add(device);
            return device;
        }

        // copies the service's state into the values; true when something changed
        private bool apply(Dictionary<string, JToken> home, Dictionary<string, Dictionary<string, string>> aux)
        {
            // Only "C" selects Celsius; any other or missing temp_scale means Fahrenheit.
            bool celsius = text(home, "temp_scale") == "C";
            isCentigrade = celsius;
            string units = celsius ? "°C" : "°F";
            // One reading range instance is passed to both water readings and the air temperature
            // here, so values filled by the same call share it.
            var reading = celsius ? range(-30, 60) : range(-20, 140);
            var target = celsius ? range(1, 40) : range(34, 104);
            bool changed = false;
            foreach (var id in new[] { "pool", "spa" })
            {
                var water = parts[id + "_water"];
                // The single | keeps every setter running, so all values update even after a
                // change has been found.
                changed |= setNumber(water.value("waterTemperature"), text(home, id + "_temp"), units, reading);
                changed |= setNumber(water.value("desiredWaterTemperature"), text(home, id + "_set_point"), units, target);
                string heater = text(home, id + "_heater");
                // The status shows heating only for "1", while the heater switch treats any
                // non-empty value other than "0" as on; e.g. "3" gives heater on with status idle.
                changed |= setText(water.value("poolControllerStatus"), heater == "1" ? statusHeating : statusIdle);
                changed |= setOn(parts[id + "_pump"].value(SOLNOTECPoolPartValue.cvValueParameter), text(home, id + "_pump") == "1");
                changed |= setOn(parts[id + "_heater"].value(SOLNOTECPoolPartValue.cvValueParameter), heater.Length > 0 && heater != "0");
            }
            changed |= setNumber(parts["air_temp"].value(SOLNOTECPoolPartValue.cvValueParameter), text(home, "air_temp"), units, reading);
            foreach (var entry in aux)
            {
                // Every aux key has a part, because build runs first whenever the aux list
                // changes.
                var p = parts[entry.Key];
                changed |= setOn(p.value(SOLNOTECPoolPartValue.cvValueParameter), text(entry.Value, "state") == "1");
                var effect = p.value("effect");
                if (effect != null)
                {
                    // A failed parse leaves n at 0, so an unparsable or out-of-range light clears
                    // the effect text; e.g. "4" gives Red and "9" gives empty.
                    int.TryParse(text(entry.Value, "light"), out int n);
                    changed |= setText(effect, n >= 1 && n <= lightEffects.Length ? lightEffects[n - 1] : string.Empty);
                }
            }
            return changed;
        }

        private static bool setOn(SOLNOTECPoolPartValue value, bool on)
        {
            if (value.isOn == on) return false;
            value.isOn = on;
            return true;
        }

        private static bool setText(SOLNOTECPoolPartValue value, string text)
        {
            if (value.text == text) return false;
            value.text = text;
            return true;
        }

        private static bool setNumber(SOLNOTECPoolPartValue value, string text, string units, SOLNOTECRange range)
        {
            // A units change, as on a scale switch, also swaps in the matching range and counts as
            // a change; the range is also filled on the first call, because a value's range starts
            // null.
            bool changed = value.units != units;
            if (changed)
            {
                value.units = units;
                value.range = range;
            }
            if (value.range == null) value.range = range;
            // Empty or unparsable text leaves the old number in place, so a missing reading keeps
            // its last value.
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double n) && n != value.number)
            {
                value.number = n;
                changed = true;
            }
            return changed;
        }

        private static SOLNOTECRange range(double min, double max)
        {
            return new SOLNOTECRange { min = min, max = max, step = 1 };
        }

        private double number(string partId, string key)
        {
            // Reads the value as of the last apply; the dictionary indexer throws for an unknown
            // part id.
            return parts[partId].value(key).number;
        }

        // ------------------------ the service's lists of one-key objects

        private static Dictionary<string, JToken> screen(JObject answer, string name)
        {
            if (answer == null) return null;
            // The answer is an array of one-key objects, e.g.
            // [{"status":"Online"},{"pool_temp":"82"}], merged here into one map in which a later
            // duplicate key wins. A missing or non-array field gives an empty map; only a null
            // answer gives null.
            var list = answer[name] as JArray;
            var result = new Dictionary<string, JToken>();
            foreach (var property in (list ?? new JArray()).OfType<JObject>().SelectMany(j => j.Properties()))
            {
                result[property.Name] = property.Value;
            }
            return result;
        }

        private static Dictionary<string, string> flatten(JArray list)
        {
            // Merges one aux's array the same way, with Last keeping the final duplicate;
            // non-string tokens become their text, so a numeric 2 and the string "2" both pass the
            // type check.
            return list.OfType<JObject>().SelectMany(j => j.Properties()).GroupBy(j => j.Name)
                .ToDictionary(j => j.Key, j => j.Last().Value.Type == JTokenType.String ? (string)j.Last().Value : j.Last().Value.ToString());
        }

        private static string text(Dictionary<string, string> values, string key)
        {
            return values.TryGetValue(key, out string value) ? value ?? string.Empty : string.Empty;
        }

        private static string text(Dictionary<string, JToken> values, string key)
        {
            // A missing key or a JSON null reads as empty; a string token's ToString gives its
            // text without quotes.
            return values.TryGetValue(key, out JToken value) && value.Type != JTokenType.Null ? value.ToString() : string.Empty;
        }
    }
}
