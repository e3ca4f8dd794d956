/*
 * The Crestron Home host's part, played through the host stand-in (stubs/Crestron), and no more: it creates the
 * plug-in, applies its configuration step by step (the installer's values, else what the host saved for it), tells
 * it the user interface is up, refreshes it, reads what a user would see (the tile, the controls, the status lines,
 * the events fired) and runs what a user or a sequence runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Crestron.DeviceDrivers.EntityModel.Data;
using Crestron.DeviceDrivers.SDK;
using Crestron.DeviceDrivers.SDK.EntityModel;
using SOLNOTEC.SDK.Jandy.iAqualink;

namespace Example
{
    public sealed class Host : IDisposable
    {
        public const string pinGroup = "UI20";
        public const string enableGroup = "UI0";

        private readonly Dictionary<string, string> items;
        private readonly Action<Extension> created;
        private IDictionary<string, DriverEntityValue?> saved = new Dictionary<string, DriverEntityValue?>();

        public Extension Driver { get; private set; }
        public List<string> Events { get; } = new List<string>();
        public bool Fired(string text) { lock (Events) return Events.Contains(text); }

        // created: what else the host does with each new plug-in before configuring it
        public Host(IDictionary<string, string> items, Action<Extension> created = null)
        {
            this.items = new Dictionary<string, string>(items);
            this.created = created;
            Start();
        }

        public DataDrivenConfigurationController Configuration => Driver.ConfigurationController;

        public void Start()
        {
            var driver = Driver = new Extension(new DriverControllerCreationArgs(), new DriverImplementationResources());
            driver.EventRaised += name => { lock (Events) Events.Add(driver.EventDefinitions[name]); };
            created?.Invoke(driver);
            foreach (var value in saved) Configuration.SavedValues[value.Key] = value.Value;
            Apply();
            driver.onInitialize();
            driver.onUpdate();
        }

        // the host keeps what it saved for the plug-in and starts it again with it
        public void Restart(IDictionary<string, string> changed = null)
        {
            saved = new Dictionary<string, DriverEntityValue?>(Configuration.SavedValues);
            Driver.Dispose();
            foreach (var item in changed ?? new Dictionary<string, string>()) items[item.Key] = item.Value;
            Start();
        }

        // every step in turn, with the installer's values, else the saved ones
        public ConfigurationItemErrors Apply(string item = null, string value = null)
        {
            if (item != null) items[item] = value;
            ConfigurationItemErrors errors = null;
            foreach (var step in Configuration.Args.Definition.Steps)
            {
                var values = new Dictionary<string, DriverEntityValue?>();
                foreach (var id in step.Items)
                {
                    if (items.TryGetValue(id, out var given)) values[id] = new DriverEntityValue(given);
                    else if (Configuration.SavedValues.TryGetValue(id, out var kept)) values[id] = kept;
                }
                errors = ((DelegateDataDrivenConfigurationController)Configuration).ApplyConfigurationItemValues(DataDrivenConfigurationController.ApplyConfigurationAction.Apply, step.StepId, values) ?? errors;
            }
            return errors;
        }

        // the host refreshes the page until the condition holds, at most the given seconds
        public bool WaitFor(Func<bool> condition, double seconds = 10)
        {
            for (var end = DateTime.UtcNow.AddSeconds(seconds); !condition() && DateTime.UtcNow < end; Thread.Sleep(100))
                Driver.onUpdate();
            return condition();
        }

        public string Value(string property)
        {
            return Driver.GetState().PropertyValues.TryGetValue(property, out var v) ? v.StringValue : null;
        }

        public bool isAvailable => Value("Device Licensed") == "true";
        public bool isPageShown => Value("uiPool") != "hidden";
        public string Tile => Value("fbbPool");

        public sealed class Control
        {
            public string Group, Kind, Label, Value, Choices;
            public bool Enabled, Visible;
            public override string ToString() => string.Format("{0,-10} {1} = {2}{3}{4}", Kind, Label, Value, Choices, Enabled ? string.Empty : " (disabled)");
        }

        // the page's controls: toggles (UI2xx), drop-downs (UI3xx) and sliders (UI4xx)
        public List<Control> Controls()
        {
            var state = Driver.GetState().PropertyValues;
            return state.Keys.Select(k => System.Text.RegularExpressions.Regex.Match(k, "^(UI[234]\\d\\d)Label$")).Where(m => m.Success).Select(m => m.Groups[1].Value)
                .OrderBy(g => g, StringComparer.Ordinal)
                .Select(g => new Control
                {
                    Group = g,
                    Kind = Driver.Commands.Contains(g + "Toggle") ? "toggle" : Driver.Commands.Contains(g + "Select") ? "drop-down" : "slider",
                    Label = state[g + "Label"].StringValue,
                    Value = state.TryGetValue(g + "Value", out var v) ? v.StringValue : null,
                    Choices = state.TryGetValue(g + "Choices", out var c) ? " of " + string.Join(", ", c.GetValueAsList<DriverEntityAvailableValue>().Select(a => a.Key)) : state.TryGetValue(g + "Min", out var min) ? " in " + min + ".." + state[g + "Max"] : string.Empty,
                    Enabled = state.TryGetValue(g + "Enabled", out var e) && e.StringValue == "true",
                    Visible = state.TryGetValue(g + "Visible", out var s) && s.StringValue == "true",
                }).ToList();
        }

        public Control Find(string label) => Controls().FirstOrDefault(c => c.Label == label) ?? throw new ArgumentException("no control " + label);

        // the error log's rows that show (UI100001Line1 ...)
        public List<string> StatusLines()
        {
            var state = Driver.GetState().PropertyValues;
            return Enumerable.Range(1, 30).Select(i => "UI" + (100000 + i)).Where(r => state.TryGetValue(r + "Visible", out var v) && v.StringValue == "true")
                .Select(r => state[r + "Line1"].StringValue).ToList();
        }

        public object Run(string command, string value = null)
        {
            var parameters = new Dictionary<string, DriverEntityValue>();
            if (value != null) parameters["value"] = new DriverEntityValue(value);
            return Driver.ExecuteCommand(command, parameters);
        }

        // a user sets a control on the page
        public void Set(string label, string value)
        {
            var control = Find(label);
            Run(control.Group + (control.Kind == "toggle" ? "Toggle" : control.Kind == "drop-down" ? "Select" : "Set"), value);
        }

        // a sequence runs an action that the plug-in offers under this name
        public void Sequence(string name, string value = null)
        {
            Run(Driver.CommandDefinitions.First(c => c.Value.Metadata?.Programmable == true && c.Value.Description == name).Key, value);
        }

        public void EnterPin(string pin) => Run(pinGroup + "Unlock", pin);
        public void Enable(bool on) => Run(enableGroup + "Set", on ? "true" : "false");
        public bool isLocked => Value(pinGroup + "Locked") == "true";

        public void Print(System.IO.TextWriter o)
        {
            o.WriteLine("available: " + (isAvailable ? "yes" : "no") + ", page: " + (isPageShown ? "shown" : "hidden") + (Value(pinGroup + "Visible") == "true" ? ", PIN: " + (isLocked ? "locked" : "unlocked") + " " + Value(pinGroup + "Message") : string.Empty));
            o.WriteLine("tile: " + Value("lblPool") + " | " + Tile);
            o.WriteLine("controls:");
            foreach (var c in Controls().Where(c => c.Visible)) o.WriteLine("  " + c);
            o.WriteLine("status:");
            foreach (var line in StatusLines()) o.WriteLine("  " + line);
            lock (Events)
            {
                o.WriteLine("events fired: " + string.Join("; ", Events));
                Events.Clear();
            }
        }

        public void Dispose() => Driver.Dispose();
    }
}
