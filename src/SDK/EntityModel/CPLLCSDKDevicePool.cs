/*
 * Exposes a pool controller as a driver UI made of one control per settable pool value: on/off
 * values become toggle switches, text values become drop-downs, and other values become sliders.
 * Controls come from two sources: the saved key string, restored once in RetrieveAttributes, and
 * live discovery in update(), which also saves keys, rebuilds the page and raises a
 * definition-changed event. Link, establishProperties, establishActions, establishEvents and
 * updateUIInitialize each set a flag and apply their step to existing controls, and addControl
 * replays whichever steps already ran for a late control. update() then pushes current part values
 * into the controls, the error log, the tile and the change events. The shared controls list and
 * those flags are guarded by controlsLock.
 */
using SOLNOTEC.BaseClass;
using SOLNOTEC.BaseClass.EntityModel;
using SOLNOTEC.SDK.Extension;
using SOLNOTEC.Support;
using Crestron.DeviceDrivers.EntityModel;
using Crestron.DeviceDrivers.SDK.EntityModel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SOLNOTEC.SDK.EntityModel
{
    public partial class CPLLCSDKDevicePool : ICPLLCDevice, ICPLLCDeviceExtension, IDisposable
    {
        public const string csLayout = "poolLayout";
        /// <summary>
        /// Names of the two device-availability events; establishEvents removes both before it
        /// recreates the availability event, so repeated calls do not stack duplicates.
        /// </summary>
        public const string ceOffline = "ceOffline";
        public const string ceOnline = "ceOnline";
        public const string ceSwitch = "cePool";

        /// <summary>
        /// Raw console handler. Link, linkControl and createChangeEvent hand this field to child
        /// objects directly, bypassing the isTesting gate in the onConsole getter.
        /// </summary>
        private Action<string> consoleHandler;

        /// <summary>
        /// Subscribers are copied into child extensions with += when they are linked, so the
        /// delegate value present at Link or addControl time is the one children keep.
        /// </summary>
        public Action<string, Exception> onException;
        /// <summary>
        /// Invoked inside establishAttributes between beginExtension and endExtension, the only
        /// window in which extra attributes can join the same configuration batch.
        /// </summary>
        public Action addAttributes;

        private SOLNOTECPoolControllerDevice device;
        private ICPLLCOwner owner;
        private CPLLCSDKDeviceSettings settings;
        private CPLLCSDKExtensionUIScreen screen;
        private CPLLCSDKExtensionUIEnableDisable enableDisable;
        private CPLLCSDKExtensionUIPinCode pinCode;
        private CPLLCSDKExtensionUITextList errorLog;

        /// <summary>
        /// Null unless settings.hasEvents was true when establishEvents last ran; Update receives
        /// true when the device is unavailable, matching the offline event passed as the first
        /// event name.
        /// </summary>
        private SOLNOTECChangeEvent availabilityEvent;

        /// <summary>
        /// These flags record which lifecycle steps have run so addControl can replay them for
        /// controls created afterwards; each is set inside controlsLock, so a concurrent addControl
        /// either is iterated by the step or sees the flag, never both or neither.
        /// </summary>
        private bool isLinked;
        private bool hasProperties;
        private bool hasActions;
        private bool hasEventsEstablished;
        private bool isRetrieved;
        private bool isUIInitialized;

        /// <summary>
        /// Replaced on each definition change, with the previous instance disposed first, so at
        /// most one pending republish is held.
        /// </summary>
        private SOLNOTECTimer republishTimer;
        /// <summary>
        /// Insertion order matters: a control's Index is the count of earlier controls of the same
        /// type, and saveKeys writes them in this order, so reloading reproduces the same indices,
        /// event names and UI numbers.
        /// </summary>
        private readonly List<PoolControl> controls = new List<PoolControl>();
        private readonly object controlsLock = new object();

        /// <summary>
        /// Delay passed to the timer that re-raises the definition-changed event after the first
        /// raise.
        /// </summary>
        public const int republishSeconds = 5;

        public CPLLCSDKDevicePool(ICPLLCOwner owner, SOLNOTECPoolControllerDevice device)
        {
            try
            {
                setDevice(device);
                setOwner(owner);
                // Settings come from the owner, so a null owner fails here and the exception is
                // reported and rethrown.
                setSettings(owner.Settings);

                // When no enable/disable extension is created, enableDisable stays null and every
                // `enableDisable?.State ?? true` elsewhere treats the pool as enabled.
                if (getSettings().hasEnableDisable)
                {
                    enableDisable = new CPLLCSDKExtensionUIEnableDisable(getOwner(), "Enable/Disable", 0);
                }

                screen = new CPLLCSDKExtensionUIScreen(getOwner(), getDevice(), getSettings(), 10);
                pinCode = new CPLLCSDKExtensionUIPinCode(getOwner(), getDevice(), getSettings(), 20);
                errorLog = new CPLLCSDKExtensionUITextList(getOwner(), "Error Log", 100, 30, false, false);
            }
            catch (Exception ex)
            {
                onException?.Invoke("Could not construct SDKDevicePool \"" + getDevice()?.Name + "\"", ex);
                // Rethrown after reporting so a half-built instance never reaches the caller.
                throw;
            }
        }

        public Action<string> onConsole
        {
            get
            {
                // Returns the handler only when the owner is testing or not yet set: a null owner
                // gives `?? true`, so the negation is false and the handler is returned; an owner
                // with isTesting false gives null and silences logging.
                if (!(getOwner()?.isTesting ?? true))
                    return null;

                return consoleHandler;
            }
            set
            {
                consoleHandler = value;
            }
        }

        internal SOLNOTECPoolControllerDevice getDevice()
        {
            return device;
        }

        internal void setDevice(SOLNOTECPoolControllerDevice value)
        {
            device = value;
        }

        internal ICPLLCOwner getOwner()
        {
            return owner;
        }

        internal void setOwner(ICPLLCOwner value)
        {
            owner = value;
        }

        internal CPLLCSDKDeviceSettings getSettings()
        {
            return settings;
        }

        internal void setSettings(CPLLCSDKDeviceSettings value)
        {
            settings = value;
        }

        public void Dispose()
        {
            // Disposes the fixed extensions and the timer, then each control's single extension
            // under the lock so the list cannot change during the loop.
            enableDisable?.Dispose();
            screen?.Dispose();
            pinCode?.Dispose();
            errorLog?.Dispose();
            republishTimer?.Dispose();

            lock (controlsLock)
            {
                foreach (var control in controls)
                {
                    control.getExtension()?.Dispose();
                }
            }
        }

        public void Link()
        {
            try
            {
                onConsole?.Invoke(string.Format("{0} {1} - isTesting: {2}", "Pool", getDevice().Name, getSettings().isTesting));

                // With an enable/disable extension, its value changes drive enableDisableUI;
                // without one, the owner is forced enabled and the full UI is built at once.
                if (enableDisable != null)
                {
                    enableDisable.onConsole = consoleHandler;
                    enableDisable.onException += onException;
                    enableDisable.onValueChanged += processValueChanged;
                }
                else
                {
                    getOwner().isEnabled = true;
                    enableDisableUI(true);
                }

                screen.onConsole = consoleHandler;
                screen.onException += onException;
                errorLog.onConsole = consoleHandler;
                errorLog.onException = onException;
                // errorLog takes onException by assignment while the other extensions use +=, so
                // any earlier errorLog subscriber is replaced.
                errorLog.Link(getSettings().isTesting);
                pinCode.onConsole = consoleHandler;
                pinCode.onException += onException;
                pinCode.Link(getSettings().isTesting);
                pinCode.onPinLocked += handlePinLocked;
                pinCode.onPinUnLocked += handlePinUnLocked;

                // Setting isLinked and linking existing controls under one lock keeps addControl
                // from linking a control twice or missing it.
                lock (controlsLock)
                {
                    isLinked = true;

                    foreach (var control in controls)
                    {
                        linkControl(control);
                    }
                }

                // updateUIInitialize sets owner.isInitialized, so the updateUI that follows skips
                // its own initialization branch.
                updateUIInitialize();
                updateUI();
            }
            catch (Exception ex)
            {
                onException?.Invoke("Could not link SDKDevicePool \"" + getDevice().Name + "\"", ex);
            }
        }

        private void linkControl(PoolControl control)
        {
            var extension = control.getExtension();
            extension.onConsole = consoleHandler;
            extension.onException += onException;

            // Each UI change is wrapped into postValue, which re-resolves the part value and
            // checks canSet; the toggle also checks canSet again on the value it is given.
            if (control.ToggleSwitch != null) control.ToggleSwitch.onValueChanged += obj => postValue(control, p => { if (p.canSet) p.set(obj); }, "[Post bool]");
            // Assigned rather than added, so linking replaces any earlier drop-down handler; text
            // is written only when it is one of the value's current available options.
            if (control.DropDown != null) control.DropDown.onValueChanged = obj => postValue(control, p => { if (p.available.Contains(obj)) p.setText(obj); }, "[Post string]");
            // A slider value is written only inside the value's inclusive range, for example with
            // min 60 and max 104, 104 is sent and 105 is dropped; no range means nothing is
            // written.
            if (control.Slider != null) control.Slider.onValueChanged += obj => postValue(control, p => { if (p.range != null && obj >= p.range.min && obj <= p.range.max) p.setNumber(obj); }, "[Post ushort]");
        }

        private void postValue(PoolControl control, Action<SOLNOTECPoolPartValue> action, string opDesc)
        {
            onConsole?.Invoke(string.Format("{0} {1} - SDKDevicePool: {2} {3} - isDevice: {4}", "Pool", getDevice().Name, control.Name, opDesc, getSettings().isDevice));

            // Any interaction extends the PIN timer, even when isDevice is false and nothing is
            // written.
            pinCode?.timerExtend();

            if (!getSettings().isDevice)
                return;

            // The value is looked up fresh by DeviceId and Key on every post, so a part that
            // disappeared or became read-only is skipped instead of written.
            var value = getPartValue(control);
            if (value == null || !value.canSet)
                return;

            try
            {
                // Failures from the device write are reported through onException and not rethrown
                // into the UI handler.
                action(value);
            }
            catch (Exception ex)
            {
                onException?.Invoke("Could not post value on SDKDevicePool \"" + getDevice().Name + "\" " + control.Name, ex);
            }
        }

        /// <summary>
        /// Writes the property created in establishProperties, so it depends on that step having
        /// run.
        /// </summary>
        public void licenseStateChanged(bool state)
        {
            onConsole?.Invoke(string.Format("{0} {1} - licenseStateChanged: {2}", "Pool", getDevice().Name, state));

            ((SOLNOTECProperty<bool>)getOwner().Properties["Device Licensed"]).Value = state;
        }

        public void establishAttributes(DelegateDataDrivenConfigurationController.ApplyConfigurationItemValuesFunc func)
        {
            try
            {
                onConsole?.Invoke(string.Format("{0} {1} - establishAttributes isTesting: {2}", "Pool", getDevice().Name, getOwner().isTesting));

                // All attribute registrations must sit between beginExtension and endExtension,
                // which receives the apply function.
                getOwner().beginExtension(true, false);

                screen.establishAttributes();
                pinCode.establishAttributes();
                enableDisable?.establishAttributes();
                // Registers the saved slot with an empty default so the control key string
                // persists across restarts.
                getOwner().nd.addSaved("SDKDevicePool Keys", string.Empty);

                addAttributes?.Invoke();

                getOwner().endExtension(func);
            }
            catch (Exception ex)
            {
                onException?.Invoke("Could not establish Attributes on SDKDevicePool \"" + getDevice().Name + "\"", ex);
            }
        }

        public void RetrieveAttributes()
        {
            onConsole?.Invoke("RetrieveAttributes on SDKDevicePool \"" + getDevice().Name + "\"");

            // The PIN extension is read first so settings.hasPin is current before anything builds
            // a UI header from it.
            pinCode?.retrieveAttributes();
            getSettings().hasPin = pinCode?.hasPinCode??false;
            screen?.retrieveAttributes();
            enableDisable?.retrieveAttributes();

            // Saved controls are restored only on the first call; isRetrieved also enables
            // discovery in update() and addControls, so restored controls claim their indices
            // before new ones are added.
            if (!isRetrieved)
            {
                isRetrieved = true;

                var keys = getOwner().nd.getSaved("SDKDevicePool Keys", string.Empty);
                if (keys is null) keys = string.Empty;
                var hasAttributes = false;
                // Entries are '§'-separated; malformed entries parse to null and addControl
                // rejects them, so one bad entry does not stop the rest.
                foreach (var i in keys.Split(new[] { '§' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    hasAttributes |= addControl(parseControl(i));
                }

                if (hasAttributes)
                {
                    onConsole?.Invoke(string.Format("{0} {1} - RetrieveAttributes - {2} Controls found", "Pool", getDevice().Name, controls.Count));
                }
            }

            enableDisableUI(enableDisable?.State ?? true);

            // Change events are reset before the update() below feeds them current values.
            availabilityEvent?.Reset();
            lock (controlsLock)
            {
                foreach (var i in controls)
                {
                    i.ChangeEvent?.Reset();
                }
            }

            update();
        }

        /// <summary>
        /// Parses "Type|DeviceId|Key|Name", for example "S|12|pump|Pump" gives Type 'S', DeviceId
        /// "12", Key "pump", Name "Pump"; fewer than four fields or a type other than S, D or N
        /// gives null, and fields past the fourth are ignored.
        /// </summary>
        private static PoolControl parseControl(string s)
        {
            var sp = s.Split('|');

            if (sp.Length < 4 || sp[0].Length != 1 || "SDN".IndexOf(sp[0][0]) < 0)
                return null;

            return new PoolControl
            {
                Type = sp[0][0],
                DeviceId = sp[1],
                Key = sp[2],
                Name = sp[3]
            };
        }

        /// <summary>
        /// The string is built under the lock, then stored outside it through the configuration
        /// controller.
        /// </summary>
        private void saveKeys()
        {
            string saveKeys;

            lock (controlsLock)
            {
                saveKeys = string.Join("§", controls.Select(i => i.toKey()).ToArray());
            }

            onConsole?.Invoke(string.Format("{0} {1} - saveKeys - {2} Controls to save", "Pool", getDevice().Name, controls.Count));

            getOwner().nd.storeSaved("SDKDevicePool Keys", saveKeys, getOwner().ConfigurationController);
        }

        public void establishProperties()
        {
            try
            {
                onConsole?.Invoke("Establishing properties on SDKDevicePool \"" + getDevice().Name + "\"");

                // The base UI and main properties are created first; the properties set later by
                // enableDisableUI and updateTile, such as uiOnline and lblPool, are not created in
                // this file.
                getOwner().Base.establishPropertiesUI();
                getOwner().Base.establishPropertiesMain();

                //**** Device Main ****
                getOwner().Properties["Device Licensed"] = new SOLNOTECProperty<bool>(getOwner(), "Device Licensed", null, null, null, null, false, true, false, null, null, null, null, null) { Value = true };
                //**** Device Main ****

                enableDisable?.establishProperties();
                pinCode?.establishProperties();
                errorLog.establishProperties();

                lock (controlsLock)
                {
                    // Flag and loop share the lock with addControl so every control gets its
                    // properties exactly once.
                    hasProperties = true;

                    foreach (var control in controls)
                    {
                        control.getExtension().establishProperties();
                    }
                }
            }
            catch (Exception ex)
            {
                onException?.Invoke("Could not establish Properties on SDKDevicePool \"" + getDevice().Name + "\"", ex);
            }
        }

        public void establishActions()
        {
            onConsole?.Invoke("Establishing actions on SDKDevicePool \"" + getDevice().Name + "\"");

            enableDisable?.establishActions();
            pinCode?.establishActions();

            lock (controlsLock)
            {
                // Same flag-and-replay pattern as establishProperties, for actions.
                hasActions = true;

                foreach (var control in controls)
                {
                    control.getExtension().establishActions();
                }
            }
        }

        public void establishEvents()
        {
            try
            {
                onConsole?.Invoke("Establishing events on SDKDevicePool \"" + getDevice().Name + "\"");

                enableDisable?.establishEvents();
                pinCode?.establishEvents();

                // Old availability events are removed and the field cleared before anything is
                // recreated, so turning hasEvents off leaves no availability event behind.
                SOLNOTECEvent.Remove(getOwner(), ceOffline);
                SOLNOTECEvent.Remove(getOwner(), ceOnline);

                //**** Device Availability ****
                availabilityEvent = null;
                //**** Device Availability ****

                lock (controlsLock)
                {
                    // Per-control events are re-established even when hasEvents is false, so their
                    // old ON/OFF events are removed.
                    hasEventsEstablished = true;

                    foreach (var control in controls)
                    {
                        establishControlEvents(control);
                    }
                }

                if (!getSettings().hasEvents)
                    return;

                //**** Device Availability ****
                var label = string.IsNullOrEmpty(getSettings().ui) ? "Pool" : getSettings().ui;
                // The label falls back to "Pool" when settings.ui is empty; with ui "Spa" the
                // events read "Spa Offline" and "Spa Online".
                availabilityEvent = createChangeEvent(ceOffline, label + " Offline", ceOnline, label + " Online");
                //**** Device Availability ****
            }
            catch (Exception ex)
            {
                onException?.Invoke("Could not establish Events on SDKDevicePool \"" + getDevice().Name + "\"", ex);
            }
        }

        private void establishControlEvents(PoolControl control)
        {
            // Only toggle switches get ON/OFF change events; sliders get none, and drop-downs
            // establish their own when hasEvents is set.
            if (control.ToggleSwitch != null)
            {
                SOLNOTECEvent.Remove(getOwner(), eventName(control, "ON"));
                SOLNOTECEvent.Remove(getOwner(), eventName(control, "OFF"));

                control.ChangeEvent = null;

                if (getSettings().hasEvents)
                {
                    control.ChangeEvent = createChangeEvent(eventName(control, "ON"), control.Name + " On", eventName(control, "OFF"), control.Name + " Off");
                }
            }

            if (control.DropDown != null && getSettings().hasEvents)
            {
                control.DropDown.establishEvents();
            }
        }

        private SOLNOTECChangeEvent createChangeEvent(string eventOn, string textOn, string eventOff, string textOff)
        {
            return new SOLNOTECChangeEvent(getOwner(), eventOn, textOn, eventOff, textOff) { onConsole = consoleHandler, onException = onException };
        }

        /// <summary>
        /// Uses the 1-based per-type index, so the second toggle, Index 1, gives "SDKDevicePool 2:
        /// ON"; indices are reproduced from saved order, so names stay stable across restarts.
        /// </summary>
        private static string eventName(PoolControl control, string state)
        {
            return string.Format("{0} {1}: {2}", "SDKDevicePool", control.Index + 1, state);
        }

        /// <summary>
        /// Yields every part value with a non-empty key, paired with its part: parts of each pool
        /// first, then the controller's own parts, and only parts with a poolPart capability. This
        /// order decides the order in which new controls are created.
        /// </summary>
        private IEnumerable<KeyValuePair<SOLNOTECBaseDevice, SOLNOTECPoolPartValue>> getPartValues()
        {
            var controller = getDevice().Capabilities.poolController;
            return controller.pools.SelectMany(j => j.Capabilities.pool.parts)
                   .Concat(controller.parts)
                   .Where(j => j.Capabilities.poolPart != null)
                   .SelectMany(j =>
                       j.Capabilities.poolPart.values
                        .Where(p => !string.IsNullOrEmpty(p.Key))
                        .Select(p => new KeyValuePair<SOLNOTECBaseDevice, SOLNOTECPoolPartValue>(j, p)));
        }

        /// <summary>
        /// Rebuilt on every call with no cache, so lookups always reflect the controller's current
        /// parts.
        /// </summary>
        private List<SOLNOTECBaseDevice> getParts()
        {
            var controller = getDevice().Capabilities.poolController;
            return controller.pools.SelectMany(j => j.Capabilities.pool.parts).Concat(controller.parts).Where(j => j.Capabilities.poolPart != null).ToList();
        }

        private SOLNOTECPoolPartValue getPartValue(PoolControl control)
        {
            // Returns null when the part ID is no longer present, when it lacks a poolPart
            // capability, or when the part's value lookup returns null for the key.
            return getParts().FirstOrDefault(j => j.ID == control.DeviceId)?.Capabilities.poolPart?.value(control.Key);
        }

        private static char controlType(SOLNOTECPoolPartValue value)
        {
            // OnOff maps to 'S' (toggle), Text to 'D' (drop-down), and every other kind to 'N'
            // (slider), matching the letters parseControl accepts.
            switch (value.Kind)
            {
                case SOLNOTECPoolValueKind.OnOff: return 'S';
                case SOLNOTECPoolValueKind.Text: return 'D';
                default: return 'N';
            }
        }

        /// <summary>
        /// The name falls back to the part ID; key "value" gives the part name alone. Otherwise,
        /// with part "Heater", key "desiredWaterTemperature", units "°F" and a Number kind, the
        /// result is "Heater Desired Water Temperature °F".
        /// </summary>
        private static string controlName(SOLNOTECBaseDevice j, SOLNOTECPoolPartValue p)
        {
            var name = string.IsNullOrEmpty(j.Name) ? j.ID : j.Name;
            if (p.Key == "value") return name;

            var desc = name + " " + splitKey(p.Key);
            var units = formatUnits(p.units);
            if (p.Kind == SOLNOTECPoolValueKind.Number && units.Length > 0)
            {
                desc += " " + units.Trim();
            }

            return desc;
        }

        /// <summary>
        /// Capitalises the first character and puts a space before each later uppercase letter:
        /// "desiredWaterTemperature" becomes "Desired Water Temperature", and "pH" becomes "P H".
        /// </summary>
        private static string splitKey(string keyText)
        {
            var sb = new System.Text.StringBuilder();
            var key = keyText ?? string.Empty;
            for (int i = 0; i < key.Length; i++)
            {
                char c = key[i];
                if (sb.Length == 0)
                {
                    sb.Append(char.ToUpperInvariant(c));
                }
                else if (char.IsUpper(c))
                {
                    sb.Append(' ').Append(c);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Known units attach with no space, "percent" becomes "%", and other units gain a leading
        /// space, so 20 with "gpm" reads "20 gpm" while 82 with "°F" reads "82°F".
        /// </summary>
        private static string formatUnits(string units)
        {
            switch (units ?? string.Empty)
            {
                case "°F": return "°F";
                case "°C": return "°C";
                case "deg": return "deg";
                case "percent": return "%";
                case "ph": return "pH";
                case "": return string.Empty;
                default: return " " + units;
            }
        }

        private bool addControl(PoolControl control)
        {
            if (control == null) return false;

            lock (controlsLock)
            {
                // Identity is DeviceId plus Key only; a second entry for the same value is
                // rejected whatever its type or name.
                if (controls.Any(j => j.DeviceId == control.DeviceId && j.Key == control.Key)) return false;

                // Index counts existing controls of the same type only, so each type numbers from
                // zero on its own.
                control.Index = controls.Count(j => j.Type == control.Type);

                //**** Main Controls ****
                switch (control.Type)
                {
                    case 'D':
                        // Caps are 20 drop-downs, 30 toggles and 20 sliders; a control over its
                        // cap is not stored and returns false, so later calls retry it and are
                        // rejected again.
                        if (control.Index >= 20) return false;
                        // The number passed is a per-type base plus Index, so controls of one type
                        // get distinct numbers, for example the third drop-down gets 302.
                        control.DropDown = new CPLLCSDKExtensionUIDropDown(getOwner(), control.Name, 300 + control.Index, getSettings()) { SequenceName = "pool control " + control.Name, hasChoiceEvents = true, hasSave = false };
                        break;
                    case 'S':
                        if (control.Index >= 30) return false;
                        control.ToggleSwitch = new CPLLCSDKExtensionUIToggleSwitch(getOwner(), control.Name, 200 + control.Index, "ON", "OFF") { hasSequence = true, hasSave = false };
                        break;
                    default:
                        if (control.Index >= 20) return false;
                        control.Slider = new CPLLCSDKExtensionUISlider<double>(getOwner(), control.Name, 400 + control.Index, string.Empty) { SequenceName = "pool control " + control.Name, hasSave = false, useGroup = false };
                        break;
                }

                var value = getPartValue(control);
                if (control.DropDown != null)
                {
                    // A drop-down with no known options gets a single empty option; Signature
                    // stores the options joined with '§' so updateControls only pushes real option
                    // changes.
                    var available = (value != null && value.available.Count > 0) ? value.available : new List<string> { string.Empty };
                    control.DropDown.setAvailable(available);
                    control.Signature = string.Join("§", available.ToArray());
                }

                if (control.Slider != null)
                {
                    var range = value?.range;
                    // An unknown range falls back to 0 to 100 with step 1, and Signature stays
                    // empty, so the first real range differs and triggers updateRange.
                    control.Slider.setRange(range?.min ?? 0, range?.max ?? 100, rangeStep(range));
                    control.Signature = rangeKey(range);
                }

                controls.Add(control);
                //**** Main Controls ****

                if (isLinked)
                {
                    linkControl(control);
                }

                if (hasProperties)
                {
                    control.getExtension().establishProperties();
                }
                if (hasActions)
                {
                    control.getExtension().establishActions();
                }
                if (hasEventsEstablished)
                {
                    establishControlEvents(control);
                }
                if (isUIInitialized)
                {
                    initializeControlUI(control);
                }
            }

            return true;
        }

        private static double rangeStep(SOLNOTECRange range)
        {
            // A missing or non-positive step becomes 1.
            return (range != null && range.step > 0) ? range.step : 1;
        }

        private static string rangeKey(SOLNOTECRange range)
        {
            // For min 60, max 104 and step 0 this gives "/60/104/1"; null gives an empty string.
            // It is only compared with Signature.
            return range == null ? string.Empty : string.Format("/{0}/{1}/{2}", range.min, range.max, rangeStep(range));
        }

        private void initializeControlUI(PoolControl control)
        {
            // addControl creates exactly one of the three, so only one branch runs per control.
            if (control.ToggleSwitch != null)
            {
                control.ToggleSwitch.initializeUI(control.Name);
            }
            if (control.DropDown != null)
            {
                control.DropDown.initializeUI(control.Name);
            }
            if (control.Slider != null)
            {
                control.Slider.initializeUI(control.Name);
            }
        }

        private bool addPartControls()
        {
            bool changed = false;

            foreach (var i in getPartValues())
            {
                // Returns true only if at least one control was newly stored; duplicates and
                // controls over a cap add nothing.
                changed |= addControl(new PoolControl { Type = controlType(i.Value), DeviceId = i.Key.ID, Key = i.Value.Key, Name = controlName(i.Key, i.Value) });
            }

            return changed;
        }

        private void updateControls()
        {
            // Availability is read once before the loop, so every control in this pass uses the
            // same value.
            bool available = getDevice().isAvailable;
            lock (controlsLock)
            {
                foreach (var control in controls)
                {
                    var value = getPartValue(control);
                    // Commands are enabled only while the device is available and the value exists
                    // and is settable; a missing value keeps the last shown value but disables the
                    // control.
                    var cmdEnable = available && value != null && value.canSet;

                    //**** Main Controls ****
                    if (control.ToggleSwitch != null)
                    {
                        if (value != null)
                            control.ToggleSwitch.setValue(value.isOn);
                        control.ToggleSwitch.updateUI(true, cmdEnable);
                    }

                    if (control.DropDown != null)
                    {
                        var available_key = value != null ? string.Join("§", value.available.ToArray()) : string.Empty;
                        // Options are replaced only when the new list is non-empty and differs
                        // from the stored signature, so an empty list never wipes existing
                        // options.
                        if (value != null && value.available.Count > 0 && available_key != control.Signature)
                        {
                            control.Signature = available_key;
                            control.DropDown.updateAvailable(value.available);
                        }

                        if (value != null)
                            control.DropDown.setValue(value.text??string.Empty);
                        control.DropDown.updateUI(true, cmdEnable);
                    }

                    if (control.Slider != null)
                    {
                        var range = value?.range;
                        // The range is pushed only when its key changed, so sliders are not
                        // reconfigured on every update.
                        if (range != null && rangeKey(range) != control.Signature)
                        {
                            control.Signature = rangeKey(range);
                            control.Slider.updateRange(range.min, range.max, rangeStep(range));
                        }

                        if (value != null)
                            control.Slider.setValue(value.number);
                        control.Slider.updateUI(true, cmdEnable);
                    }
                    //**** Main Controls ****
                }
            }
        }

        public void handleInitialization()
        {
            onConsole?.Invoke("HandleInitialization on SDKDevicePool \"" + getDevice().Name + "\"");

            update();
        }

        public void enableDisableUI(bool state)
        {
            onConsole?.Invoke(string.Format("{0} {1} - enableDisableUI: {2}", "Pool", getDevice().Name, state));

            // Enabled shows the full page and an empty uiPool; disabled shows an empty page
            // skeleton and sets uiPool to "hidden".
            var uiOnline = state ? createUI() : createUIDisabled();
            var uiPool = state ? string.Empty : "hidden";

            // Both properties are written in one batched update, so observers see the page and its
            // visibility change together.
            using (var updater = getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
            {
                ((SOLNOTECProperty<string>)getOwner().Properties["uiOnline"]).Value = uiOnline;
                ((SOLNOTECProperty<string>)getOwner().Properties["uiPool"]).Value = uiPool;
            }

            updateTile(state);
        }

        private string createUI()
        {
            onConsole?.Invoke(string.Format("{0} {1} - createUI - hasHome: {2} - hasRoom: {3} - hasTileOnly: {4} - hasPin: {5}", "Pool", getDevice().Name, getSettings().hasHome, getSettings().hasRoom, getSettings().hasTileOnly, getSettings().hasPin));

            var result = string.Empty;

            lock (controlsLock)
            {
                var dropDowns = controls.Where(j => j.DropDown != null).Select(j => j.DropDown).ToList();
                // Drop-downs are placed two per button group, so three drop-downs give two groups
                // holding two and one.
                for (int i = 0; i < dropDowns.Count; i += 2)
                {
                    result += CPLLCSDKUIX.uiButtonGroupBegin(15) + string.Concat(dropDowns.Skip(i).Take(2).Select(d => d.createUI(15)).ToArray()) + CPLLCSDKUIX.uiButtonGroupEnd(15);
                }
                foreach (var toggle in controls.Where(j => j.ToggleSwitch != null))
                {
                    result += toggle.ToggleSwitch.createUI(12);
                }
                foreach (var slider in controls.Where(j => j.Slider != null))
                {
                    result += slider.Slider.createUI(12);
                }
            }

            // The "Controls" group wrapper is added only when at least one control produced
            // markup.
            if (result.Length > 0)
            {
                result = CPLLCSDKUIX.uiControlGroupBegin("Controls", 12) + result + CPLLCSDKUIX.uiControlGroupEnd(12);
            }

            return CPLLCSDKUIX.uiHeader(getSettings().hasHome, getSettings().hasRoom, false, getSettings().hasTileOnly, getSettings().hasPin)
                + CPLLCSDKUIX.uiPageBegin("poolLayout", true)
                + pinCode?.createUI(15)
                + result
                + errorLog.createUI(12)
                + CPLLCSDKUIX.uiPageEnd()
                + CPLLCSDKUIX.uiFooter(string.Empty);
        }

        private string createUIDisabled()
        {
            onConsole?.Invoke("Create disabled UI on SDKDevicePool \"" + getDevice().Name + "\"");

            return CPLLCSDKUIX.uiHeader(getSettings().hasHome, getSettings().hasRoom)
                + CPLLCSDKUIX.uiPageBegin("poolLayout", true)
                + CPLLCSDKUIX.uiPageEnd()
                + CPLLCSDKUIX.uiFooter(string.Empty);
        }

        private void updateTile(bool enabled)
        {
            // A disabled pool hides both the status label and the control label on the tile.
            var uiIcon = enabled ? tileStatus() : "hidden";

            onConsole?.Invoke("Update tile on SDKDevicePool \"" + getDevice().Name + "\" - uiIcon: " + uiIcon);

            using (var updater = getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
            {
                ((SOLNOTECProperty<string>)getOwner().Properties["imgPool"]).Value = getSettings().iconOpen;
                ((SOLNOTECProperty<string>)getOwner().Properties["lblPool"]).Value = getSettings().uiTitle;
                ((SOLNOTECProperty<string>)getOwner().Properties["fbbPool"]).Value = uiIcon;
                ((SOLNOTECProperty<string>)getOwner().Properties["lblCtrl"]).Value = uiIcon;
            }
        }

        private string tileStatus()
        {
            if (!getDevice().isAvailable)
                return "hidden";

            // Only the first part with a poolPart capability is read for the tile.
            var part = getParts().Select(j => j.Capabilities.poolPart).FirstOrDefault(j => j != null);
            if (part == null)
                return "Pool<br>Not configured";

            var readings = part.value("waterTemperature");
            var desired = part.value("desiredWaterTemperature");
            var status = part.value("poolControllerStatus");
            // With water 82 °F, desired 84.5 °F and status text "requesting heat", the tile reads
            // "82°F to 84.5°F<br>Heating"; a missing reading leaves the "to" part alone.
            var desc = readings != null ? formatNumber(readings.number) + formatUnits(readings.units) : string.Empty;
            if (desired != null)
            {
                desc += " to " + formatNumber(desired.number) + formatUnits(desired.units);
            }
            if (status != null && status.text == "requesting heat")
            {
                desc += "<br>Heating";
            }

            return desc;
        }

        private static string keyLabel(string k)
        {
            // "waterTemperature" becomes "Water"; any other key is uppercased, so "ph" becomes
            // "PH".
            return k == "waterTemperature" ? "Water" : k.ToUpperInvariant();
        }

        private static string formatNumber(double n)
        {
            // Whole numbers print without decimals and others with one decimal, using the
            // invariant culture so the separator is always '.'; 82 gives "82" and 7.5 gives "7.5".
            return n.ToString(n % 1 == 0 ? "0" : "0.0", CultureInfo.InvariantCulture);
        }

        public void update()
        {
            onConsole?.Invoke("Update SDKDevicePool \"" + getDevice().Name + "\"");
            // Does nothing while the base has an error, the owner is initializing or the device is
            // unlicensed.
            if (getOwner().Base._hasError || getOwner().initializing || !getOwner().isLicensed)
                return;

            try
            {
                // Discovery runs only after RetrieveAttributes, so restored controls keep their
                // saved indices; new controls are saved, the page is rebuilt and the definition
                // change is announced.
                if (isRetrieved && addPartControls())
                {
                    saveKeys();
                    enableDisableUI(enableDisable?.State??true);
                    raiseDefinitionChanged();
                }

                using (var updater = getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
                {
                    ((SOLNOTECProperty<bool>)getOwner().Properties["Device Licensed"]).Value = getDevice().isAvailable;
                    errorLog.setLines(getStatusLines());
                    updateControls();
                }

                updateTile(enableDisable?.State??true);

                // Events are updated last, after controls and tile reflect the current values.
                updateEvents();
            }
            catch (Exception ex)
            {
                onException?.Invoke("Could not update SDKDevicePool \"" + getDevice().Name + "\"", ex);
            }
        }

        /// <summary>
        /// Same discovery as update() but without raising a definition change; it returns false
        /// before RetrieveAttributes or when nothing new was added.
        /// </summary>
        public bool addControls()
        {
            onConsole?.Invoke(string.Format("{0} {1} - addControls - {2}", "Pool", getDevice().Name, isRetrieved));

            if (!isRetrieved)
                return false;

            try
            {
                if (!addPartControls())
                    return false;

                saveKeys();

                enableDisableUI(enableDisable?.State??true);
                return true;
            }
            catch (Exception ex)
            {
                onException?.Invoke("Could not add Controls on SDKDevicePool \"" + getDevice().Name + "\"", ex);
                return false;
            }
        }

        private void raiseDefinitionChanged()
        {
            onConsole?.Invoke("SDKDevicePool \"" + getDevice().Name + "\" raises definition changed event...");

            getOwner().Entity.RaiseDefinitionChangedEvent();

            republishTimer?.Dispose();
            // The definition-changed event is raised now and again after republishSeconds through
            // republish.
            republishTimer = new SOLNOTECTimer(republish, republishSeconds, false, false);
        }

        private List<string> getStatusLines()
        {
            var result = new List<string>();

            // Sends "hidden" as the first line while the device is unavailable.
            if (!getDevice().isAvailable)
            {
                result.Add("hidden");
            }

            foreach (var j in getParts())
            {
                var part = j.Capabilities.poolPart;
                if (part != null)
                {
                    // Lists only settable values with non-empty text: a part "Heater" with mode
                    // "heat" and setpoint 84 °F gives "Heater set to: heat, 84°F".
                    var texts = part.values.Where(k => k.canSet).Select(valueText).Where(k => !string.IsNullOrEmpty(k)).ToArray();
                    if (texts.Length > 0)
                    {
                        result.Add(j.Name + " set to: " + string.Join(", ", texts));
                    }
                }
            }

            // Adds a manufacturer, model and firmware line only when at least one of them is
            // non-empty.
            var name = (getDevice().Manufacturer + " " + getDevice().Model).Trim();
            if (!string.IsNullOrEmpty(getDevice().FirmwareVersion))
            {
                name = (name + " " + getDevice().FirmwareVersion).Trim();
            }
            if (name.Length > 0)
            {
                result.Add(name);
            }

            return result;
        }

        private static string valueText(SOLNOTECPoolPartValue k)
        {
            switch (k.Kind)
            {
                case SOLNOTECPoolValueKind.OnOff: return k.isOn ? "ON" : "OFF";
                case SOLNOTECPoolValueKind.Text: return k.text??string.Empty;
                // Unitless numbers with keys of three characters or fewer are labelled, for
                // example key "ph" with 7.5 gives "PH 7.5"; all other numbers show value plus
                // units.
                default: return string.IsNullOrEmpty(k.units) && (k.Key??string.Empty).Length <= 3 ? keyLabel(k.Key) + " " + formatNumber(k.number) : formatNumber(k.number) + formatUnits(k.units);
            }
        }

        private void updateEvents()
        {
            // While disabled, no events are raised, not even availability.
            if (!(enableDisable?.State ?? true))
                return;

            // Availability is updated before the early return, so going offline is still signalled
            // while control events pause until the device is back.
            availabilityEvent?.Update(!getDevice().isAvailable);

            if (!getDevice().isAvailable)
                return;

            lock (controlsLock)
            {
                foreach (var control in controls.Where(k => k.ChangeEvent != null))
                {
                    var value = getPartValue(control);
                    if (value != null)
                    {
                        control.ChangeEvent.Update(value.isOn);
                    }
                }
            }
        }

        public void updateUIInitialize()
        {
            onConsole?.Invoke("Initialize UI SDKDevicePool \"" + getDevice().Name + "\" - UI Title: " + getSettings().uiTitle);

            using (var updater = getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
            {
                ((SOLNOTECProperty<string>)getOwner().Properties["lblPool"]).Value = getSettings().uiTitle;

                //**** Enable Disable ****
                enableDisable?.initializeUI();
                //**** Enable Disable ****

                pinCode?.initializeUI();

                //**** Main Controls ****
                errorLog.initializeUI();

                // isUIInitialized is set under the lock after the existing controls are
                // initialized, so controls added later initialize themselves in addControl.
                lock (controlsLock)
                {
                    foreach (var control in controls)
                    {
                        initializeControlUI(control);
                    }
                    isUIInitialized = true;
                }
                //**** Main Controls ****

                updateControls();
            }

            updateTile(enableDisable?.State??true);

            // Marks the owner initialized so updateUI does not run this again.
            getOwner().isInitialized = true;
        }

        public void updateUI()
        {
            // This runs before the guards below and only when the property exists, so it works
            // before establishProperties and for an unlicensed owner; the property becomes
            // licensed and available combined.
            var hiddenGroup = getOwner().isLicensed && getDevice().isAvailable;
            if (getOwner().Properties.ContainsKey("Device Licensed") && ((SOLNOTECProperty<bool>)getOwner().Properties["Device Licensed"]).Value != hiddenGroup) 
                ((SOLNOTECProperty<bool>)getOwner().Properties["Device Licensed"]).Value = hiddenGroup;

            try
            {
                onConsole?.Invoke(string.Format("{0} {1} - updateUI - HasError: {2} - initializing: {3} - isLicensed: {4} - isEnabled: {5}", "Pool", getDevice().Name, getOwner().Base._hasError, getOwner().initializing, getOwner().isLicensed, getOwner().isEnabled));

                if (getOwner().Base._hasError || getOwner().initializing || !getOwner().isLicensed)
                    return;

                if (!getOwner().isInitialized)
                {
                    updateUIInitialize();
                }

                using (var updater = getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
                {
                    //**** PIN Code ****
                    pinCode?.updateUI(true, true);
                    //**** PIN Code ****
                }

                // update() repeats the same guard and then performs discovery, values, tile and
                // events.
                update();
            }
            catch (Exception ex)
            {
                onException?.Invoke("Could not update UI on SDKDevicePool \"" + getDevice().Name + "\"", ex);
            }
        }

        private void processValueChanged(bool state)
        {
            onConsole?.Invoke(string.Format("{0} {1} - processValueChanged - enableDisableUI: {2}", "Pool", getDevice().Name, state));

            // Raised by the enable/disable extension; rebuilds the page and tile in the new state.
            enableDisableUI(state);
        }

        private void handlePinLocked()
        {
            onConsole?.Invoke("PIN Locked handled on SDKDevicePool \"" + getDevice().Name + "\"");

            // Keeps settings.hasPin in step with the PIN extension, because createUI passes it to
            // the page header.
            getSettings().hasPin = pinCode.hasPinCode;
        }

        private void handlePinUnLocked()
        {
            onConsole?.Invoke("PIN UnLocked handled on SDKDevicePool \"" + getDevice().Name + "\"");

            getSettings().hasPin = pinCode.hasPinCode;
        }

        private void republish()
        {
            try
            {
                onConsole?.Invoke("Definition changed event finished on SDKDevicePool \"" + getDevice().Name + "\" - Publish configuration...");

                // Failures are reported rather than thrown back into the timer.
                getOwner().Entity.RaiseDefinitionChangedEvent();
            }
            catch (Exception ex)
            {
                onException?.Invoke("Could not raise Definition Changed Event on SDKDevicePool \"" + getDevice().Name + "\"", ex);
            }
        }

        /// <summary>
        /// One entry per pool part value. Type is 'S', 'D' or 'N', addControl sets exactly one of
        /// ToggleSwitch, DropDown or Slider to match it, and Signature holds the options or range
        /// last applied so changes can be detected.
        /// </summary>
        private sealed class PoolControl
        {
            internal char Type;
            internal string DeviceId;
            internal string Key;
            internal string Name;
            internal int Index;
            internal CPLLCSDKExtensionUIToggleSwitch ToggleSwitch;
            internal CPLLCSDKExtensionUIDropDown DropDown;
            internal CPLLCSDKExtensionUISlider<double> Slider;
            internal SOLNOTECChangeEvent ChangeEvent;
            internal string Signature = string.Empty;

            internal string toKey()
            {
                // Produces the same "Type|DeviceId|Key|Name" layout that parseControl reads back.
                return string.Format("{0}|{1}|{2}|{3}", this.Type, this.DeviceId, this.Key, this.Name);
            }

            internal CPLLCSDKExtensionUIBase getExtension()
            {
                // Returns whichever of the three extensions is set; the casts give the ?? chain a
                // common base type.
                return (CPLLCSDKExtensionUIBase)this.ToggleSwitch ?? this.DropDown ?? (CPLLCSDKExtensionUIBase)this.Slider;
            }
        }
    }
}
