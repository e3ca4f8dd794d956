/*
 * Drives a weather station's touch-panel page and its event set. The constructor builds the UI
 * extensions. Link wires their console, exception and change callbacks, and the establish* methods
 * register configuration, outputs, actions and events with the owner. RetrieveAttributes then
 * reads the configured limits back into fields. update is the refresh path: it writes the readout
 * and list rows in one batched property update, then runs updateEvents, which compares readings
 * with the limits and drives the change and trigger events. Unit helpers convert reported units
 * into the metric or imperial display that the settings choose. Limits, the wind latch, seen alert
 * ids and the last lightning time are shared fields that RetrieveAttributes resets.
 */
using SOLNOTEC.BaseClass;
using SOLNOTEC.SDK.Device;
using SOLNOTEC.SDK.Extension;
using Crestron.DeviceDrivers.SDK.EntityModel;
using Crestron.DeviceDrivers.SDK.Typeless;
using System.Collections.Generic;
using System.Linq;

namespace SOLNOTEC.SDK.Device
{
    public partial class CPLLCSDKDeviceWeather
        : ICPLLCDevice, ICPLLCDeviceExtension, System.IDisposable
    {
        /// <summary>
        /// Event ids. nameof makes each value equal its own constant name, so ceRainStarted holds
        /// "ceRainStarted"; establishEvents removes and recreates events under these ids.
        /// </summary>
        public const string ceRainStarted = nameof(ceRainStarted);
        public const string ceRainStopped = nameof(ceRainStopped);
        public const string ceLightning = nameof(ceLightning);
        public const string ceWindAbove = nameof(ceWindAbove);
        public const string ceWindBelow = nameof(ceWindBelow);
        public const string ceTempAboveHigh = nameof(ceTempAboveHigh);
        public const string ceTempBelowHigh = nameof(ceTempBelowHigh);
        public const string ceTempBelowLow = nameof(ceTempBelowLow);
        public const string ceTempAboveLow = nameof(ceTempAboveLow);
        public const string ceAlertIssued = nameof(ceAlertIssued);
        public const string ceAlertActive = nameof(ceAlertActive);
        public const string ceAlertsEnded = nameof(ceAlertsEnded);
        public const string ioAlertSeverity = "alertSeverity";
        public const string ioAlertEvents = "alertEvents";
        public const string ioLightningDistance = "lightningDistance";
        public const string ioWindLimit = "windLimit";
        public const string ioTempHigh = "tempHigh";
        public const string ioTempLow = "tempLow";
        public const string ioElevation = "elevation";

        // The optional threshold rules on numeric readings - see getSensorRules().
        private List<ThresholdRule> sensorRules;
        // Configured station elevation in meters - see RetrieveAttributes.
        private double? stationElevation;
        /// <summary>
        /// Console output is handed out only while the owner reports testing, or while no owner is
        /// set yet. Otherwise the getter returns null, and every onConsole?.Invoke in this class
        /// does nothing. Link gives extensions the raw consoleHandler, so their output is not gated
        /// by this getter.
        /// </summary>
        public System.Action<string> onConsole
        {
            get => (getOwner()?.isTesting ?? true ? consoleHandler : null);
            set => consoleHandler = value;
        }
        private System.Action<string> consoleHandler;

        /// <summary>
        /// Receives each exception caught in this class, with a context string naming the method;
        /// when null, the exception is swallowed by the catch, except the constructor's, which rethrows.
        /// </summary>
        public System.Action<string, System.Exception> onException;
        /// <summary>
        /// Invoked near the end of establishAttributes, before endExtension, so callers can add
        /// their own attributes inside the same extension block.
        /// </summary>
        public System.Action addAttributes;

        internal SOLNOTECWeatherDevice getDevice()
        {
            return device;
        }
        internal void setDevice(SOLNOTECWeatherDevice b)
        {
            device = b;
        }
        /// <summary>
        /// The station whose readings are shown; set once in the constructor and read on every
        /// refresh and event check.
        /// </summary>
        private SOLNOTECWeatherDevice device;

        internal ICPLLCOwner getOwner()
        {
            return owner;
        }
        internal void setOwner(ICPLLCOwner b)
        {
            owner = b;
        }
        /// <summary>
        /// Supplies properties, the configuration store (nd), licensing and the
        /// initializing/initialized flags that gate update and updateUI.
        /// </summary>
        private ICPLLCOwner owner;

        internal CPLLCSDKDeviceSettings getSettings()
        {
            return settings;
        }
        internal void setSettings(CPLLCSDKDeviceSettings b)
        {
            settings = b;
        }
        /// <summary>
        /// Shared settings; tempScale and hasPin are written back into it by RetrieveAttributes and
        /// the PIN lock handlers.
        /// </summary>
        private CPLLCSDKDeviceSettings settings;

        CPLLCSDKExtensionUIScreen getScreen()
        {
            return screen;
        }
        void setScreen(CPLLCSDKExtensionUIScreen b)
        {
            screen = b;
        }
        private CPLLCSDKExtensionUIScreen screen;

        CPLLCSDKExtensionUIEnableDisable getEnableDisable()
        {
            return enableDisable;
        }
        void setEnableDisable(CPLLCSDKExtensionUIEnableDisable b)
        {
            enableDisable = b;
        }
        /// <summary>
        /// Null when the settings have no enable/disable. Every use goes through ?. and treats a
        /// missing extension as enabled.
        /// </summary>
        private CPLLCSDKExtensionUIEnableDisable enableDisable;

        CPLLCSDKExtensionUIPinCode getPinCode()
        {
            return pinCode;
        }
        void setPinCode(CPLLCSDKExtensionUIPinCode b)
        {
            pinCode = b;
        }
        private CPLLCSDKExtensionUIPinCode pinCode;

        CPLLCSDKExtensionUITextDisplay getTextDisplay()
        {
            return textDisplay;
        }
        void setTextDisplay(CPLLCSDKExtensionUITextDisplay b)
        {
            textDisplay = b;
        }
        private CPLLCSDKExtensionUITextDisplay textDisplay;

        CPLLCSDKExtensionUITextList getTextList()
        {
            return textList;
        }
        void setTextList(CPLLCSDKExtensionUITextList b)
        {
            textList = b;
        }
        private CPLLCSDKExtensionUITextList textList;

        SOLNOTECChangeEvent getRainEvent()
        {
            return rainEvent;
        }
        void setRainEvent(SOLNOTECChangeEvent b)
        {
            rainEvent = b;
        }
        /// <summary>
        /// The change events stay null until establishEvents creates them, and again after a
        /// rebuild with events turned off. Callers use ?. so those updates are then skipped.
        /// </summary>
        private SOLNOTECChangeEvent rainEvent;

        SOLNOTECChangeEvent getWindEvent()
        {
            return windEvent;
        }
        void setWindEvent(SOLNOTECChangeEvent b)
        {
            windEvent = b;
        }
        private SOLNOTECChangeEvent windEvent;

        SOLNOTECChangeEvent getTempHighEvent()
        {
            return tempHighEvent;
        }
        void setTempHighEvent(SOLNOTECChangeEvent b)
        {
            tempHighEvent = b;
        }
        private SOLNOTECChangeEvent tempHighEvent;

        SOLNOTECChangeEvent getTempLowEvent()
        {
            return tempLowEvent;
        }
        void setTempLowEvent(SOLNOTECChangeEvent b)
        {
            tempLowEvent = b;
        }
        private SOLNOTECChangeEvent tempLowEvent;

        // One change-event per alert name, keyed case-insensitively.
        private readonly Dictionary<string, SOLNOTECChangeEvent> alertEvents = new Dictionary<string, SOLNOTECChangeEvent>(System.StringComparer.OrdinalIgnoreCase);

        SOLNOTECEvent getLightningEvent()
        {
            return lightningEvent;
        }
        void setLightningEvent(SOLNOTECEvent b)
        {
            lightningEvent = b;
        }
        /// <summary>
        /// Lightning and Alert Issued are plain triggers fired once per occurrence, not
        /// active/inactive pairs.
        /// </summary>
        private SOLNOTECEvent lightningEvent;

        SOLNOTECEvent getAlertIssuedEvent()
        {
            return alertIssuedEvent;
        }
        void setAlertIssuedEvent(SOLNOTECEvent b)
        {
            alertIssuedEvent = b;
        }
        private SOLNOTECEvent alertIssuedEvent;

        SOLNOTECChangeEvent getAlertActiveEvent()
        {
            return alertActiveEvent;
        }
        void setAlertActiveEvent(SOLNOTECChangeEvent b)
        {
            alertActiveEvent = b;
        }
        /// <summary>
        /// Active while at least one alert at or above the configured severity is present; see
        /// updateAlerts.
        /// </summary>
        private SOLNOTECChangeEvent alertActiveEvent;

        // Ids of the per-alert and per-sensor events, removed again when events are rebuilt.
        private readonly List<string> eventIds = new List<string>();

        // Per-sensor change events, keyed by the sensor id.
        private readonly Dictionary<string, SOLNOTECChangeEvent> sensorEvents = new Dictionary<string, SOLNOTECChangeEvent>();
        // The configured alert names (ioAlertEvents).
        private List<string> alertEventNames = new List<string>();

        // Ids of the alerts already seen; null until the feed is first evaluated.
        private HashSet<string> seenAlertIds;
        // Resolved value of ioAlertSeverity - see RetrieveAttributes.
        private int alertSeverityIndex;
        // Resolved value of ioLightningDistance - see RetrieveAttributes.
        private long lightningDistance;
        // Resolved value of ioWindLimit - see RetrieveAttributes.
        private long windLimit;
        // Resolved values of ioTempHigh / ioTempLow - see RetrieveAttributes.
        private double? tempHigh;
        private double? tempLow;
        // Latched "at or above the wind limit" state - see updateEvents.
        private bool windAboveLimit;
        // The last lightning time seen, so an established state isn't fired.
        private System.DateTime lastLightningTime = System.DateTime.MinValue;

        /// <summary>
        /// Settings must be set before hasEnableDisable is read. onException is a field with no
        /// initializer, and object initializers run only after the constructor body, so a failure
        /// caught here is not reported anywhere.
        /// </summary>
        public CPLLCSDKDeviceWeather(ICPLLCOwner owner, SOLNOTECWeatherDevice device)
        {
            try
            {
                // set attributes
                setDevice(device);
                setOwner(owner);
                // owner.Settings is read directly, so a null owner throws here and lands in the
                // catch.
                setSettings(owner.Settings);
                // create extensions
                if (getSettings().hasEnableDisable)
                    setEnableDisable(new CPLLCSDKExtensionUIEnableDisable(getOwner(), Attribute.IO_ENABLE, 0));
                // After a successful constructor, the screen, PIN code, text display and text list
                // always exist, which is why later code calls most of them without ?.
                setScreen(new CPLLCSDKExtensionUIScreen(getOwner(), getDevice(), getSettings(), 10));
                setPinCode(new CPLLCSDKExtensionUIPinCode(getOwner(), getDevice(), getSettings(), 20));
                setTextDisplay(new CPLLCSDKExtensionUITextDisplay(getOwner(), Attribute.IO_CONTROLS, 30, 3));
                setTextList(new CPLLCSDKExtensionUITextList(getOwner(), Attribute.IO_CONTENT, 100, 40, false, false));
            }
            catch (System.Exception e) { onException?.Invoke("CPLLCSDKDeviceWeather (" + getDevice()?.Name + ") constructor", e); throw; }
        }

        // Alert names that each get their own change event.
        private static readonly string[] alertNames =
        {
            "AlertType01", "AlertType02", "AlertType03", "AlertType04", "AlertType05", "AlertType06", "AlertType07",
            "AlertType08", "AlertType09", "AlertType10", "AlertType11", "AlertType12", "AlertType13", "AlertType14",
            "AlertType15", "AlertType16", "AlertType17", "AlertType18", "AlertType19", "AlertType20", "AlertType21",
        };

        // Alternative alert names mapped to their entry in alertNames.
        private static readonly Dictionary<string, string> alertAliases = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase)
        {
            { "AlertAlias01", "AlertType16" },
            { "AlertAlias02", "AlertType15" },
            { "AlertAlias03", "AlertType13" },
            { "AlertAlias04", "AlertType16" },
            { "AlertAlias05", "AlertType11" },
            { "AlertAlias06", "AlertType21" },
        };

        // The alert severities the ioAlertSeverity selector offers, in ranking order.
        private static readonly string[] alertSeverities = { "Advisory", "Watch", "Warning" };

        // Compass directions, ordered; compassPoint cuts them into 22.5-degree wedges.
        private static readonly string[] compassPoints = { "N", "NNE", "NE", "ENE", "E", "ESE", "SE", "SSE", "S", "SSW", "SW", "WSW", "W", "WNW", "NW", "NNW" };

        /// <summary>
        /// Each extension is null-checked because enableDisable is optional and construction may
        /// have stopped part way.
        /// </summary>
        public void Dispose()
        {
            getEnableDisable()?.Dispose();
            getScreen()?.Dispose();
            getPinCode()?.Dispose();
            getTextDisplay()?.Dispose();
            getTextList()?.Dispose();
        }

        /// <summary>
        /// Attaches callbacks, links the text list and PIN code, then initializes and refreshes the
        /// UI. The extensions it touches must already exist from the constructor.
        /// </summary>
        public void Link()
        {
            try
            {
                onConsole?.Invoke(
                    $"{Constants.ConsoleDisplayInformationEngineering} " +
                    $"Device extension Link {getDevice().Name} " +
                    $"isTesting {getSettings().isTesting}");
                // link extensions
                if (getEnableDisable() != null)
                {
                    getEnableDisable().onConsole = consoleHandler;
                    getEnableDisable().onException += onException;
                    getEnableDisable().onValueChanged += onFeedbackEnableDisableValueChanged;
                }
                else
                {
                    // Without an enable/disable extension no value-changed callback will ever call
                    // enableDisableUI, so the enabled page is drawn here once.
                    enableDisableUI(true);
                }
                getScreen().onConsole = consoleHandler;
                getScreen().onException += onException;
                getTextDisplay().onConsole = consoleHandler;
                getTextDisplay().onException += onException;
                getTextList().onConsole = consoleHandler;
                getTextList().onException = onException;
                getTextList().Link(getSettings().isTesting);
                // link user extensions
                getPinCode().onConsole = consoleHandler;
                getPinCode().onException += onException;
                getPinCode().Link(getSettings().isTesting);
                // Lock and unlock only refresh settings.hasPin; the header picks it up the next
                // time uiEnable builds the page markup.
                getPinCode().onPinLocked += pinCodeLocked;
                getPinCode().onPinUnLocked += pinCodeUnLocked;
                // UI routines
                updateUIInitialize();
                updateUI();
            }
            catch (System.Exception e) { onException?.Invoke("CPLLCSDKDeviceWeather (" + getDevice().Name + ") Link", e); }
        }

        /// <summary>
        /// Writes the license state to the license output. update later overwrites the same output
        /// with the device's availability.
        /// </summary>
        public void licenseStateChanged(bool state)
        {
            onConsole?.Invoke($"{Constants.ConsoleDisplayInformationEngineering} Device extension licenseStateChanged {getDevice().Name} state {state}");
            ((SOLNOTECProperty<bool>)getOwner().Properties[Protocol.SIMPLSHARPOUT_LICENSE]).Value = state;
        }

        /**
         * Attributes:
         *   tempScale          : display scale for all temperature variables
         *   ioLightningDistance: furthest strike that triggers the lightning event
         *   ioWindLimit        : wind gust limit of the wind above/below events
         *   ioTempHigh         : temperature above which the high temperature event is active
         *   ioTempLow          : temperature below which the low temperature event is active
         *   ioAlertSeverity    : minimum alert severity that counts for the alert events
         *   ioAlertEvents      : additional alert names, comma separated, that get their own event
         */
        public void establishAttributes(Crestron.DeviceDrivers.SDK.EntityModel.DelegateDataDrivenConfigurationController.ApplyConfigurationItemValuesFunc func)
        {
            try
            {
                onConsole?.Invoke($"{Constants.ConsoleDisplayInformationEngineering} Device extension establishAttributes {getDevice().Name} isTesting {getOwner().isTesting}");
                // initialize extension attributes
                getOwner().beginExtension(true, false);
                // core attributes
                getScreen().establishAttributes();
                getPinCode().establishAttributes();
                getEnableDisable()?.establishAttributes();
                // device attributes
                getOwner().nd.addTempScale(false, Attribute.ATTR_TEMPSCALE);
                // Each reading group adds its limit attributes only when the device reports that
                // group. RetrieveAttributes applies the same has-flags when reading them back, so
                // limits for missing readings fall to 0 or null.
                if (getDevice().hasLightning)
                {
                    getOwner().nd.addNumber(Attribute.IO_LIGHTNING_DISTANCE, Attribute._LightningDistance, Attribute._LightningInfo, 10, 0, 100, false, false);
                }
                if (getDevice().hasWind)
                {
                    getOwner().nd.addNumber(Attribute.IO_WIND_LIMIT, Attribute._GustLimit, Attribute._WindLimitInfo, 0, 0, 200, false, false);
                }
                if (getDevice().hasAlerts)
                {
                    // The severity list defaults to its first entry, Advisory, which ranks 0 and
                    // so admits every alert.
                    getOwner().nd.addList(Attribute.IO_ALERT_SEVERITY, Attribute._AlertSeverity, Attribute._AlertSeverityInfo, alertSeverities[0], alertSeverities, false);
                    getOwner().nd.addString(Attribute.IO_ALERT_EVENTS, Attribute._AlertEvents, Attribute._AlertEventsInfo, string.Empty, false, false);
                }
                if (getDevice().hasTemperature)
                {
                    // Temperature limits are free text so that a blank means no limit; parseNumber
                    // turns blank or unreadable text into null.
                    getOwner().nd.addString(Attribute.IO_TEMP_HIGH, Attribute._TempHigh, Attribute._TempInfo, string.Empty, false, false);
                    getOwner().nd.addString(Attribute.IO_TEMP_LOW, Attribute._TempLow, Attribute._TempInfo, string.Empty, false, false);
                }
                // Only rules whose reading exists get an attribute; getSensorRules builds and
                // caches the list on first use.
                foreach (var rule in getSensorRules().Where(rule => rule.isSupported()))
                {
                    getOwner().nd.addString(rule.attributeId, rule.attributeName, rule.attributeInfo, string.Empty, false, false);
                }
                // Elevation is asked for only when the device reports station pressure, the only
                // case formatPressure corrects.
                if (getDevice().hasPressure && getDevice().isStationPressure)
                {
                    getOwner().nd.addString(Attribute.IO_ELEVATION, Attribute._Elevation, Attribute._ElevationInfo, string.Empty, false, false);
                }
                addAttributes?.Invoke();
                // terminate extension attributes and call back function
                getOwner().endExtension(func);
            }
            catch (System.Exception e) { onException?.Invoke("CPLLCSDKDeviceWeather (" + getDevice().Name + ") establishAttributes", e); }
        }

        /// <summary>
        /// Reads all configuration back into fields, clears every event state and latch, then calls
        /// update, so events re-evaluate against the new limits from a clean start. Must follow
        /// establishAttributes.
        /// </summary>
        public void RetrieveAttributes()
        {
            onConsole?.Invoke("CPLLCSDKDeviceWeather (" + getDevice().Name + ") RetrieveAttributes");
            getPinCode()?.retrieveAttributes();
            // hasPin is copied after the PIN extension reloads, so the header that uiEnable builds
            // reflects the stored PIN.
            getSettings().hasPin = getPinCode()?.hasPinCode ?? false;
            getScreen()?.retrieveAttributes();
            getEnableDisable()?.retrieveAttributes();
            // A missing enable/disable extension counts as enabled.
            enableDisableUI(getEnableDisable()?.State ?? true);
            getSettings().tempScale = getOwner().nd.getString("TempScale");
            // A lightning distance of 0 admits strikes at any distance, and a wind limit of 0
            // turns the wind check off; see updateEvents.
            lightningDistance = getDevice().hasLightning ? getOwner().nd.getLong(Attribute.IO_LIGHTNING_DISTANCE) : 0;
            windLimit = getDevice().hasWind ? getOwner().nd.getLong(Attribute.IO_WIND_LIMIT) : 0;
            tempHigh = getDevice().hasTemperature ? parseNumber(getOwner().nd.getString(Attribute.IO_TEMP_HIGH)) : null;
            tempLow = getDevice().hasTemperature ? parseNumber(getOwner().nd.getString(Attribute.IO_TEMP_LOW)) : null;
            // the elevation is configured in feet unless the display is metric
            double? elevation = getDevice().isStationPressure ? parseNumber(getOwner().nd.getString(Attribute.IO_ELEVATION)) : null;
            // Stored in meters. With an imperial display the entry is taken as feet, so 1000
            // becomes 304.8; with a metric display it is used as entered.
            stationElevation = elevation.HasValue ? (double?)(isCelsiusDisplay() ? elevation.Value : elevation.Value * 0.3048) : null;
            onConsole?.Invoke($"{Constants.ConsoleDisplayInformationEngineering} Device extension RetrieveAttributes {getDevice().Name} tempScale {getSettings().tempScale} lightningDistance {lightningDistance} windLimit {windLimit} tempHigh {tempHigh} tempLow {tempLow}");
            // IndexOf gives -1 for a missing or unknown value, which is clamped to 0 (Advisory).
            // Watch gives 1 and Warning gives 2, the same numbers rankSeverity returns.
            alertSeverityIndex = getDevice().hasAlerts ? System.Math.Max(0, System.Array.IndexOf(alertSeverities, getOwner().nd.getString(Attribute.IO_ALERT_SEVERITY) ?? string.Empty)) : 0;
            // With the seen ids cleared, the next updateAlerts records every current alert as
            // known instead of firing Alert Issued for each.
            seenAlertIds = null;
            // Split on commas, trimmed, blanks dropped and duplicates removed ignoring case, so "
            // a, ,A,Storm" yields "a" and "Storm". The list is only used when establishEvents next
            // builds the per-name events.
            alertEventNames = getDevice().hasAlerts
                ? (getOwner().nd.getString(Attribute.IO_ALERT_EVENTS) ?? string.Empty).Split(',')
                    .Select(name => name.Trim())
                    .Where(name => name.Length > 0)
                    .Distinct(System.StringComparer.OrdinalIgnoreCase)
                    .ToList()
                : new List<string>();
            // Resetting clears the state left under the old configuration before update
            // re-evaluates every event.
            foreach (var changeEvent in alertEvents.Values)
            {
                changeEvent.Reset();
            }
            foreach (var changeEvent in sensorEvents.Values)
            {
                changeEvent.Reset();
            }
            getAlertActiveEvent()?.Reset();
            foreach (var rule in getSensorRules())
            {
                // A rule whose reading is unsupported gets a null limit, which updateEvents treats
                // as no check.
                rule.limit = rule.isSupported() ? parseNumber(getOwner().nd.getString(rule.attributeId)) : null;
                rule.changeEvent?.Reset();
            }
            getTempHighEvent()?.Reset();
            getTempLowEvent()?.Reset();
            getWindEvent()?.Reset();
            // The wind latch is cleared with the events, so a gust that was above the old limit
            // cannot hold the new one active.
            windAboveLimit = false;
            // Refreshes with the new scale and limits; update returns early while the owner is in
            // error, initializing or unlicensed.
            update();
        }

        // The threshold rules on numeric readings: the attribute holding the limit, whether
        // the reading is supported, how it is read and the events of the rule.
        private List<ThresholdRule> getSensorRules()
        {
            // Built once and cached. The same rule objects carry limit (set by RetrieveAttributes)
            // and changeEvent (set by establishEvents), so the list must not be rebuilt between
            // those calls.
            if (sensorRules != null) return sensorRules;
            string units = "n.";
            sensorRules = new List<ThresholdRule>
            {
                new ThresholdRule { attributeId = Attribute.IO_USE_HUMIDITY, attributeName = Attribute._UseHumidity, isSupported = hasHumidity, getValue = getHumidity, attributeInfo = Attribute._UseHumidityInfo, activeEventId = Discrete.UI_EVENT_HUMIDITY_ABOVE, activeEventName = Discrete.UI_EVENT_HUMIDITY_ABOVE_NAME, inactiveEventId = Discrete.UI_EVENT_HUMIDITY_BELOW, inactiveEventName = Discrete.UI_EVENT_HUMIDITY_BELOW_NAME },
                new ThresholdRule { attributeId = "humidityLow", attributeName = "Humidity Low Limit", isSupported = hasHumidityLow, getValue = getHumidityLow, isBelow = true, attributeInfo = "Humidity below which the humidity low event is active", activeEventId = "ceHumidityBelowLow", activeEventName = "Humidity Below Low", inactiveEventId = "ceHumidityAboveLow", inactiveEventName = "Humidity Above Low" },
                new ThresholdRule { attributeId = Attribute.IO_USE_UV, attributeName = Attribute._UseUV, isSupported = hasUV, getValue = getUV, attributeInfo = Attribute._UseUVInfo, activeEventId = Discrete.UI_EVENT_UV_ABOVE, activeEventName = Discrete.UI_EVENT_UV_ABOVE_NAME, inactiveEventId = Discrete.UI_EVENT_UV_BELOW, inactiveEventName = Discrete.UI_EVENT_UV_BELOW_NAME },
                new ThresholdRule { attributeId = Attribute.IO_USE_RAIN_RATE, attributeName = Attribute._UseRainRate, isSupported = hasRainRate, getValue = getRainRate, attributeInfo = Attribute._UseRainRateInfo + units + Attribute._UseRainTodayInfo1, activeEventId = Discrete.UI_EVENT_RAIN_RATE_ABOVE, activeEventName = Discrete.UI_EVENT_RAIN_RATE_ABOVE_NAME, inactiveEventId = Discrete.UI_EVENT_RAIN_RATE_BELOW, inactiveEventName = Discrete.UI_EVENT_RAIN_RATE_BELOW_NAME },
                new ThresholdRule { attributeId = Attribute.IO_USE_RAIN_TODAY, attributeName = Attribute._UseRainToday, isSupported = hasRainToday, getValue = getRainToday, attributeInfo = Attribute._UseRainTodayInfo + units + Attribute._UseRainTodayInfo1, activeEventId = Discrete.UI_EVENT_RAIN_TODAY_ABOVE, activeEventName = Discrete.UI_EVENT_RAIN_TODAY_ABOVE_NAME, inactiveEventId = Discrete.UI_EVENT_RAIN_TODAY_BELOW, inactiveEventName = Discrete.UI_EVENT_RAIN_TODAY_BELOW_NAME },
            };
            return sensorRules;
        }

        /**
         * Reads a number from a configured value.  Returns null for a blank or
         * non-numeric value.
         */
        private static double? parseNumber(string text)
        {
            // Blank or whitespace-only text yields null, so an empty limit switches its check off.
            if (string.IsNullOrWhiteSpace(text))
                return null;
            // Invariant culture with the Float style: "72.5", " -3 " and "1e3" parse, while "72,5"
            // or a number with a unit suffix returns null.
            return double.TryParse(text.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double value) ? (double?)value : null;
        }

        /// <summary>
        /// Registers the owner's UI and main properties, the license output (starting true), then
        /// the extension outputs. The license property must exist before licenseStateChanged or
        /// update casts and writes it.
        /// </summary>
        public void establishProperties()
        {
            try
            {
                onConsole?.Invoke("CPLLCSDKDeviceWeather (" + getDevice().Name + ") establishProperties");
                // core properties
                getOwner().Base.establishPropertiesUI();
                getOwner().Base.establishPropertiesMain();
                CPLLCSDKDeviceProperties.establish(getOwner(), Protocol.SRLOUT_UI_STATE, Protocol.SRLOUT_UI_CLCK, Protocol.IO_UI_ICON, Protocol.IO_UI_NAME, Protocol.IO_UI_FBCK, Protocol.IO_UI_ULOW);
                getOwner().Properties[Protocol.SIMPLSHARPOUT_LICENSE] = new SOLNOTECProperty<bool>(getOwner(), Protocol.SIMPLSHARPOUT_LICENSE, null, null, null, null, false, true, false, null, null, null, null, null) { Value = true };
                // extension properties
                getEnableDisable()?.establishProperties();
                getPinCode()?.establishProperties();
                getTextDisplay().establishProperties();
                getTextList().establishProperties();
            }
            catch (System.Exception e) { onException?.Invoke("CPLLCSDKDeviceWeather (" + getDevice().Name + ") establishProperties", e); }
        }

        /// <summary>
        /// Only the optional extensions contribute actions; the weather readout itself has none.
        /// </summary>
        public void establishActions()
        {
            onConsole?.Invoke("CPLLCSDKDeviceWeather (" + getDevice().Name + ") establishActions");
            getEnableDisable()?.establishActions();
            getPinCode()?.establishActions();
        }

        public void establishEvents()
        {
            // every event is rebuilt from scratch on each call
            try
            {
                onConsole?.Invoke("CPLLCSDKDeviceWeather (" + getDevice().Name + ") establishEvents");
                // core events
                getEnableDisable()?.establishEvents();
                getPinCode()?.establishEvents();
                // device events; remove first so repeated calls don't stack duplicates
                foreach (var id in new[] {
                    CPLLCSDKDeviceWeather.ceRainStarted, CPLLCSDKDeviceWeather.ceRainStopped,
                    CPLLCSDKDeviceWeather.ceLightning,
                    CPLLCSDKDeviceWeather.ceWindAbove, CPLLCSDKDeviceWeather.ceWindBelow,
                    CPLLCSDKDeviceWeather.ceTempAboveHigh, CPLLCSDKDeviceWeather.ceTempBelowHigh,
                    CPLLCSDKDeviceWeather.ceTempBelowLow, CPLLCSDKDeviceWeather.ceTempAboveLow,
                    CPLLCSDKDeviceWeather.ceAlertIssued, CPLLCSDKDeviceWeather.ceAlertActive, CPLLCSDKDeviceWeather.ceAlertsEnded })
                {
                    // Removing by id first lets this method run any number of times without
                    // stacking duplicate events.
                    SOLNOTECEvent.Remove(getOwner(), id);
                }
                // The fields are nulled before the hasEvents check, so with events off the ?.
                // calls in updateEvents do nothing.
                setRainEvent(null);
                setWindEvent(null);
                setTempHighEvent(null);
                setTempLowEvent(null);
                setLightningEvent(null);
                // eventIds holds the generated per-alert and per-sensor ids from the previous run;
                // it is cleared only after each id is removed.
                foreach (var id in eventIds)
                {
                    SOLNOTECEvent.Remove(getOwner(), id);
                }
                foreach (var rule in getSensorRules())
                {
                    SOLNOTECEvent.Remove(getOwner(), rule.activeEventId);
                    SOLNOTECEvent.Remove(getOwner(), rule.inactiveEventId);
                    rule.changeEvent = null;
                }
                eventIds.Clear();
                alertEvents.Clear();
                sensorEvents.Clear();
                setAlertIssuedEvent(null);
                setAlertActiveEvent(null);
                // With events turned off the method stops here, leaving every event field null and
                // the dictionaries empty.
                if (!getSettings().hasEvents) return;
                if (getDevice().hasRain)
                { setRainEvent(createChangeEvent(ceRainStarted, Attribute._RainStarted, ceRainStopped, Attribute._RainStopped)); }
                if (getDevice().hasWind)
                { setWindEvent(createChangeEvent(ceWindAbove, Attribute._WindAbove, ceWindBelow, Attribute._WindBelow)); }
                if (getDevice().hasTemperature)
                { setTempHighEvent(createChangeEvent(ceTempAboveHigh, Attribute._TempAboveHigh, ceTempBelowHigh, Attribute._TempBelowHigh));
                  setTempLowEvent(createChangeEvent(ceTempBelowLow, Attribute._TempBelowLow, ceTempAboveLow, Attribute._TempAboveLow)); }
                // the alert events - alert issued (a trigger), alert active/ended, and one pair per alert name
                if (getDevice().hasAlerts)
                {
                    setAlertActiveEvent(createChangeEvent(ceAlertActive, Attribute._AlertActive, ceAlertsEnded, Attribute._AlertsEnded));
                    setAlertIssuedEvent(new SOLNOTECEvent(getOwner(), ceAlertIssued, Attribute._AlertIssued, true) { onConsole = consoleHandler, onException = onException });
                    // The fixed names come first; configured names are added only when they are
                    // not already in alertNames, ignoring case.
                    foreach (var name in alertNames.Concat(alertEventNames.Where(extra => !alertNames.Contains(extra, System.StringComparer.OrdinalIgnoreCase))))
                    {
                        // The id is the prefix plus only the letters and digits of the name, so
                        // "Flood Watch" gives the prefix plus "FloodWatch". The inactive id
                        // appends Protocol.eDelimDot.
                        string id = Protocol.eUiAlertPrefix + new string(name.Where(char.IsLetterOrDigit).ToArray());
                        alertEvents[name] = createChangeEvent(id, name + Attribute._AlertSeveritySuffix, id + Protocol.eDelimDot, name + Attribute._AlertSeveritySuffixName);
                        eventIds.Add(id);
                        eventIds.Add(id + Protocol.eDelimDot);
                    }
                }
                // leak sensors - a wet/dry pair per sensor
                if (getDevice().hasSensors)
                {
                    // Only leak sensors get events. A null sensor id maps to the empty string both
                    // here and in updateEvents, so the lookups match.
                    foreach (var s in getDevice().sensors.Where(sensor => sensor.kind == SOLNOTECWeatherSensorKind.leak))
                    {
                        string id = Protocol.eUiSensorPrefix + new string((s.id ?? string.Empty).Where(char.IsLetterOrDigit).ToArray());
                        sensorEvents[s.id ?? string.Empty] = createChangeEvent(id, s.name + Attribute._SensorMovedName, id + Attribute._LeakDry, s.name + Attribute._SensorMovedInfo);
                        eventIds.Add(id);
                        eventIds.Add(id + Attribute._LeakDry);
                    }
                }
                // Rules get events only when supported, matching the attributes added in
                // establishAttributes.
                foreach (var rule in getSensorRules().Where(rule => rule.isSupported()))
                {
                    rule.changeEvent = createChangeEvent(rule.activeEventId, rule.activeEventName, rule.inactiveEventId, rule.inactiveEventName);
                }
                if (getDevice().hasLightning)
                {
                    // Fired by updateEvents only for a newly reported strike within the configured
                    // distance.
                    setLightningEvent(new SOLNOTECEvent(getOwner(), ceLightning, Attribute._Lightning, true) { onConsole = consoleHandler, onException = onException });
                }
            }
            catch (System.Exception e) { onException?.Invoke("CPLLCSDKDeviceWeather (" + getDevice().Name + ") establishEvents", e); }
        }

        // A change event with an active and an inactive id and name.
        private SOLNOTECChangeEvent createChangeEvent(string activeId, string activeName, string inactiveId, string inactiveName)
        {
            // Callers pass the active id and name, then the inactive id and name. The raw console
            // and exception handlers are copied so the event reports through this device.
            return new SOLNOTECChangeEvent(getOwner(), activeId, activeName, inactiveId, inactiveName) { onConsole = consoleHandler, onException = onException };
        }

        public void handleInitialization()
        {
            onConsole?.Invoke("CPLLCSDKDeviceWeather (" + getDevice().Name + ") handleInitialization");
            // Refreshes outputs and events; update returns early while owner.initializing is still
            // set.
            update();
        }

        public void enableDisableUI(bool state)
        {
            onConsole?.Invoke($"{Constants.ConsoleDisplayInformationEngineering} Device extension enableDisableUI {getDevice().Name} state {state}");
            // The disabled page omits the PIN and list controls entirely, and the lock image is
            // shown only in the disabled state.
            string uiPage = (state ? uiEnable() : uiDisable());
            string uiLock = (state ? string.Empty : Protocol.KLOCK_IMAGE);
            // Page markup and lock indicator are written in one batch, so the panel never sees one
            // updated without the other.
            using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate())
            {
                ((SOLNOTECProperty<string>)getOwner().Properties[Protocol.SRLOUT_UI_STATE]).Value = uiPage;
                ((SOLNOTECProperty<string>)getOwner().Properties[Protocol.SRLOUT_UI_CLCK]).Value = uiLock;
            }
            setUiIconState(state);
        }

        private string uiEnable()
        {
            onConsole?.Invoke($"{Constants.ConsoleDisplayInformationEngineering} Device extension uiEnable {getDevice().Name} hasHome {getSettings().hasHome} hasRoom {getSettings().hasRoom} hasTileOnly {getSettings().hasTileOnly} hasPin {getSettings().hasPin}");
            // A null PIN extension adds nothing here, since string concatenation treats null as
            // empty.
            return CPLLCSDKUIX.uiHeader(getSettings().hasHome, getSettings().hasRoom, false, getSettings().hasTileOnly, getSettings().hasPin)
                + CPLLCSDKUIX.uiPageBegin(Protocol.z4, true)
                + getPinCode()?.createUI(15)
                + getTextList().createUI(12)
                + CPLLCSDKUIX.uiPageEnd()
                + CPLLCSDKUIX.uiFooter();
        }

        private string uiDisable()
        {
            onConsole?.Invoke("CPLLCSDKDeviceWeather (" + getDevice().Name + ") uiDisable");
            return CPLLCSDKUIX.uiHeader(getSettings().hasHome, getSettings().hasRoom)
                + CPLLCSDKUIX.uiPageBegin(Protocol.z4, true)
                + CPLLCSDKUIX.uiPageEnd()
                + CPLLCSDKUIX.uiFooter();
        }

        private void setUiIconState(bool state)
        {
            // When enabled, both feedback outputs carry uiIconFeedback(); when disabled, both
            // carry Protocol.TRACK_IN. Icon and title are rewritten from the settings every time.
            string feedback = (state ? uiIconFeedback() : Protocol.TRACK_IN);
            onConsole?.Invoke("CPLLCSDKDeviceWeather (" + getDevice().Name + ") setUiIconState " + feedback);
            using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate())
            {
                ((SOLNOTECProperty<string>)getOwner().Properties[Protocol.IO_UI_ICON]).Value = getSettings().iconOpen;
                ((SOLNOTECProperty<string>)getOwner().Properties[Protocol.IO_UI_NAME]).Value = getSettings().uiTitle;
                ((SOLNOTECProperty<string>)getOwner().Properties[Protocol.IO_UI_FBCK]).Value = feedback;
                ((SOLNOTECProperty<string>)getOwner().Properties[Protocol.IO_UI_ULOW]).Value = feedback;
            }
        }

        // True when readings are displayed in metric units.
        private bool isCelsiusDisplay()
        {
            // The settings decide, given the device's own scale. Every conversion below keys off
            // this one answer, so temperature, speed, rain, distance, pressure and elevation
            // switch between metric and imperial together.
            return getSettings().isCelsius(getDevice().isCelsius);
        }

        // Formats a driver temperature (reported in the device's own scale) converted
        // to the configured display scale, e.g. "74.2F".
        private string formatTemperature(double value)
        {
            bool celsius = isCelsiusDisplay(); // Celsius display
            // No conversion happens when the device and display scales agree. With a Fahrenheit
            // device and Celsius display, 74.2 becomes 23.4 plus the Celsius symbol.
            if (celsius != getDevice().isCelsius)
                // convert between the device scale and the display scale
                value = (celsius ? (value - 32) * 5.0 / 9.0 : value * 9.0 / 5.0 + 32);
            return $"{value:F1}{(celsius ? Protocol.CELSIUS_SYMBOL : Protocol.FAHRENHEIT_SYMBOL)}";
        }

        // Converts a driver temperature to the display scale, the scale in which
        // ioTempHigh / ioTempLow are configured.
        private double toDisplayTemperature(double value)
        {
            // With a Fahrenheit device and Celsius display, 95 gives 35; tempHigh and tempLow are
            // compared in this scale.
            if (isCelsiusDisplay() == getDevice().isCelsius)
                return value;
            return isCelsiusDisplay() ? (value - 32) * 5.0 / 9.0 : value * 9.0 / 5.0 + 32;
        }

        // Wind speed is reported in m/s; convert to km/h or mph and format.
        private double convertSpeed(double speed)
        {
            // 10 m/s becomes 36 km/h, or about 22.4 mph. windLimit is compared against this
            // converted value.
            return isCelsiusDisplay() ? speed * 3.6 : speed * 2.23694;
        }

        private string formatSpeed(double speed)
        {
            return $"{convertSpeed(speed):F1}{(isCelsiusDisplay() ? Protocol.KILOMETERS_PER_HOUR_CODE : Protocol.MILES_PER_HOUR_CODE)}";
        }

        // Rain amounts are reported in millimeters; convert to inches unless metric.
        private double convertRain(double rain)
        {
            // Rounds to 0.1 mm or 0.01 in, so rule limits compare at the shown precision; 12.7 mm
            // becomes 0.5 in.
            return isCelsiusDisplay() ? System.Math.Round(rain, 1) : System.Math.Round(rain / 25.4, 2);
        }

        private string formatRain(double rain)
        {
            if (!isCelsiusDisplay())
            {
                // Formats rather than rounds first, so 12.7 mm shows as "0.50" followed by the
                // inch text.
                return $"{rain / 25.4:F2}{Protocol.INCH}";
            }
            return $"{rain:F1}{Protocol.MILLIMETER}";
        }

        // Lightning distance is reported in kilometers; convert to miles unless metric.
        private double convertDistance(long distance)
        {
            // 10 km gives about 6.21 mi; the configured lightning distance is in these display
            // units.
            return isCelsiusDisplay() ? distance : distance * 0.621371;
        }

        private string formatDistance(long distance)
        {
            return $"{convertDistance(distance):F1}{(isCelsiusDisplay() ? Protocol.KILOMETERS : Protocol.MILES)}";
        }

        // Atmosphere pressure: mbar/hPa readings are shown in inHg or mbar per the
        // display scale; other units are shown as reported.
        private string formatPressure()
        {
            // Only millibar or hectopascal readings (trimmed, case-insensitive) are converted; any
            // other unit text is shown with two decimals and the unit as reported.
            string units = (getDevice().pressureUnits ?? string.Empty).Trim();
            bool isMillibar = units.Equals(Protocol.MILLIBAR, System.StringComparison.OrdinalIgnoreCase) || units.Equals(Protocol.HECTOPASCAL, System.StringComparison.OrdinalIgnoreCase);
            double pressure = getDevice().pressure;
            // station pressure is converted to sea level when the elevation is known
            double? elevation = getElevation();
            // The sea-level correction needs mbar/hPa, a station-pressure device and a known
            // elevation; otherwise the raw reading is shown.
            if (isMillibar && getDevice().isStationPressure && elevation.HasValue)
                pressure = toSeaLevelPressure(pressure, elevation.Value);
            // 1013 mbar shows as about 29.91 inHg with the 0.02953 factor.
            if (isMillibar && !isCelsiusDisplay())
                return $"{pressure * 0.02953:F2}{Protocol.INCHES_OF_MERCURY}";
            return isMillibar ? $"{pressure:F0}{Protocol.MILLIBAR}" : (($"{pressure:F2}{units}").Trim());
        }

        // Station elevation in meters - an explicit ioElevation configuration wins;
        // otherwise the elevation the device reports, when present.
        private double? getElevation()
        {
            // A configured elevation, already converted to meters by RetrieveAttributes, wins over
            // the one the device reports.
            if (stationElevation.HasValue)
            {
                return stationElevation;
            }
            if (getDevice().hasElevation)
            {
                return getDevice().elevation;
            }
            return null;
        }

        // Station pressure -> sea-level pressure by the standard altimeter-setting
        // formula; 15 degC is used when there is no temperature.
        private double toSeaLevelPressure(double pressure, double elevation)
        {
            // The device temperature is brought to Celsius whatever the display scale. With an
            // elevation of 300 m at 15 degC the factor is about 1.036, so 980 hPa becomes about 1015 hPa.
            double celsius = !getDevice().hasTemperature ? 15.0 : (getDevice().isCelsius ? getDevice().temperature : (getDevice().temperature - 32.0) * 5.0 / 9.0);
            return pressure * System.Math.Pow(1.0 - 0.0065 * elevation / (celsius + 0.0065 * elevation + 273.15), -5.257);
        }

        // Compass point for a bearing, 22.5 degrees per point starting at north.
        private static string compassPoint(long bearing)
        {
            // Folds any bearing into 0 to 359, so -30 becomes 330, which is 14.67 wedges and
            // rounds to 15, NNW. 355 rounds to 16 and wraps to N. Math.Round sends halves to even,
            // so 11.25 degrees gives N.
            long degrees = (bearing % 360 + 360) % 360;
            return compassPoints[(int)System.Math.Round(degrees / 22.5) % compassPoints.Length];
        }

        public void update()
        {
            onConsole?.Invoke($"{Constants.ConsoleDisplayInformationEngineering} Device extension update {getDevice().Name} {getDevice()}");
            // Nothing is written while the owner is in error, still initializing or unlicensed.
            if (getOwner().Base._hasError || getOwner().initializing || !getOwner().isLicensed)
            {
                return;
            }
            try
            {
                // update driver exposed logical outputs
                using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate())
                {
                    ((SOLNOTECProperty<bool>)getOwner().Properties[Protocol.SIMPLSHARPOUT_LICENSE]).Value = getDevice().isAvailable;
                    // current conditions readout
                    updateTextDisplay();
                    // The list is rebuilt in full each time, so rows for readings that disappear
                    // drop out.
                    getTextList().setLines(getTextLines());
                }
                // Icon state is refreshed after the batch closes; setUiIconState opens its own
                // batch.
                setUiIconState(getEnableDisable()?.State ?? true);
                // driver exposed event updates
                updateEvents();
            }
            catch (System.Exception e) { onException?.Invoke("CPLLCSDKDeviceWeather (" + getDevice().Name + ") update", e); }
        }

        // Current conditions readout.
        private void updateTextDisplay()
        {
            if (!getDevice().isAvailable)
            {
                // While unavailable, the first line shows the unavailable text and the other three
                // are cleared.
                getTextDisplay().setText(Constants.Unavailable, string.Empty, string.Empty, string.Empty);
                return;
            }
            // Active rain overrides the conditions text on the first line; with no conditions
            // text, the line falls back to Attribute.IO_CONTROLS as given.
            string line1 = (getDevice().hasRain && getDevice().isRaining ? Attribute._AlertRain : (string.IsNullOrEmpty(getDevice().conditions) ? Attribute.IO_CONTROLS : getDevice().conditions));
            string line2 = (getDevice().hasTemperature ? formatTemperature(getDevice().temperature) : string.Empty);
            string line3 = (getDevice().hasHumidity ? $"{Attribute._LabHumidity}{getDevice().humidity:F0}%" : string.Empty);
            string line4 = (getDevice().hasWind
                ? $"{Attribute._LabWind}{formatSpeed(getDevice().windSpeed)} {compassPoint(getDevice().windDirection)}{Attribute._LabGusts}{formatSpeed(getDevice().windGust)}"
                : string.Empty);
            // Temperature and humidity share line two, joined by Attribute._RangeInfoJoin and
            // trimmed of surrounding whitespace when one half is missing.
            getTextDisplay().setText(line1, (line2 + Attribute._RangeInfoJoin + line3).Trim(), line4, string.Empty);
        }

        // Text list - one row per weather reading, rebuilt on every update.
        private List<string> getTextLines()
        {
            var list = new List<string>();
            if (!getDevice().isAvailable)
            {
                // An empty list clears every row while the device is unavailable.
                return list;
            }
            string temp = (getDevice().hasTemperature ? formatTemperature(getDevice().temperature) : string.Empty);
            if (getDevice().hasHumidity)
            {
                // Humidity joins temperature on one row, or stands alone with its label when there
                // is no temperature.
                temp = (temp == string.Empty ? $"{Attribute._LabHumidity}{getDevice().humidity:F0}%" : $"{temp} {getDevice().humidity:F0}%");
            }
            if (temp != string.Empty)
            {
                list.Add(string.IsNullOrEmpty(getDevice().conditions) ? temp : getDevice().conditions + Attribute._UseUnitSep + temp);
            }
            if (getDevice().hasWind)
            {
                // Calm means both speed and gust are below 1.0 in display units. 0.4 m/s is 1.44
                // km/h, which is not calm in metric, but 0.89 mph, which is calm in imperial.
                list.Add(convertSpeed(getDevice().windSpeed) < 1.0 && convertSpeed(getDevice().windGust) < 1.0
                    ? Attribute._CalmWind
                    : $"{Attribute._LabWind}{formatSpeed(getDevice().windSpeed)} {compassPoint(getDevice().windDirection)}{Attribute._LabGusts}{formatSpeed(getDevice().windGust)}");
            }
            if (getDevice().hasAlerts)
            {
                foreach (var alert in getDevice().alerts)
                {
                    // An alert with no end time (DateTime.MinValue) gets the info mark; otherwise
                    // its end time follows the name in brackets.
                    list.Add(alert.end == System.DateTime.MinValue ? Attribute._UseInfoMark + alert.eventName : $"{alert.eventName} [{alert.end}]");
                }
            }
            if (getDevice().hasRain)
            {
                list.Add(Attribute._UseInfoLight + formatRain(getDevice().rainToday));
                // The rate row appears only while the reported rate is positive.
                if (getDevice().rainRate > 0)
                {
                    list.Add(Attribute._UseInfoDrop + formatRain(getDevice().rainRate) + Attribute._UseInfoMax);
                }
            }
            if (getDevice().hasPressure)
            {
                // Station pressure without a known elevation is labelled as such, because
                // formatPressure then leaves it uncorrected.
                list.Add(!getDevice().isStationPressure || getElevation().HasValue
                    ? Attribute._UseInfoSpeed + formatPressure()
                    : "Station pressure " + formatPressure());
            }
            if (getDevice().hasUV)
            {
                list.Add($"{Attribute._UseInfoSun}{getDevice().uv}");
            }
            if (getDevice().hasSolarRadiation)
            {
                list.Add($"{Attribute._WxSolar}{getDevice().solarRadiation} {Attribute._WxSolarUnits}");
            }
            if (getDevice().hasLightLevel)
            {
                list.Add($"{Attribute._WxLight}{getDevice().lightLevel:F1} {Attribute._WxLightUnits}");
            }
            if (getDevice().hasLightning)
            {
                list.Add(getDevice().lightningTime == System.DateTime.MinValue ? Attribute._NoLightning : $"{formatDistance(getDevice().lightningDistance)} [{getDevice().lightningTime}{Attribute._UseUnitSep}{getDevice().lightningCount}]");
            }
            if (getDevice().hasBattery)
            {
                list.Add($"{Attribute._Battery} {getDevice().batteryVolts:F1}{Attribute._BatteryUnits}");
            }
            // one row per sensor with a reading, by kind
            if (getDevice().hasSensors)
            {
                // Sensors without a reading are skipped, and kinds not handled by the switch add
                // no row.
                foreach (var s in getDevice().sensors.Where(sensor => sensor.isPresent))
                {
                    switch (s.kind)
                    {
                        case SOLNOTECWeatherSensorKind.temperature:
                            // A negative humidity marks a temperature sensor without humidity, so
                            // only the temperature is shown.
                            list.Add(s.humidity >= 0
                                ? $"{s.name} {formatTemperature(s.temperature)} {s.humidity}{Attribute._HumidityUnits}"
                                : s.name + " " + formatTemperature(s.temperature));
                            break;
                        case SOLNOTECWeatherSensorKind.soilMoisture:
                            list.Add($"{s.name} {s.value:F0}{Attribute._HumidityUnits}");
                            break;
                        case SOLNOTECWeatherSensorKind.leak:
                            list.Add(s.name + " " + (s.isWet ? Attribute._LeakWet : Attribute._LeakDry));
                            break;
                        case SOLNOTECWeatherSensorKind.airQuality:
                            list.Add($"{s.name} {s.value:F0} {Attribute._AirQualityUnits}");
                            break;
                    }
                }
            }
            // MinValue means no update time is known; the manufacturer is appended when present.
            if (getDevice().updated != System.DateTime.MinValue)
            {
                list.Add(string.IsNullOrEmpty(getDevice().Manufacturer) ? $"{Attribute._SuffixUpdated}{getDevice().updated}" : $"{Attribute._SuffixUpdated}{getDevice().updated} {getDevice().Manufacturer}");
            }
            if (getDevice().hasForecast)
            {
                foreach (var forecast in getDevice().forecast)
                {
                    // Today's entry uses the Attribute._NoForecast text instead of a date; other
                    // days use the "ddd MMM d" pattern in the current culture.
                    string name = (forecast.date.Date == System.DateTime.Today ? Attribute._NoForecast : forecast.date.ToString("ddd MMM d"));
                    // A negative precipitation chance leaves the percentage off the row.
                    list.Add(forecast.precipChance < 0
                        ? name + " " + forecast.conditions + Attribute._UseUnitSep + formatTemperature(forecast.high) + Attribute._UseRangeSep + formatTemperature(forecast.low)
                        : $"{name} {forecast.conditions}{Attribute._UseUnitSep}{formatTemperature(forecast.high)}{Attribute._UseRangeSep}{formatTemperature(forecast.low)} {forecast.precipChance}%");
                }
            }
            return list;
        }

        // Weather events - nothing is evaluated while the device is unavailable or disabled.
        private void updateEvents()
        {
            // While the device is unavailable or disabled, every event holds its last state; a
            // missing enable/disable extension counts as enabled.
            if (!getDevice().isAvailable || !(getEnableDisable()?.State ?? true))
            {
                return;
            }
            if (getDevice().hasRain)
            { getRainEvent()?.Update(getDevice().isRaining); }
            if (getDevice().hasTemperature)
            {
                // Compared in display units because the limits are entered in that scale. The
                // tests are strict, so a reading equal to a limit counts as neither above nor
                // below it.
                double reading = toDisplayTemperature(getDevice().temperature);
                if (tempHigh.HasValue)
                { getTempHighEvent()?.Update(reading > tempHigh.Value); }
                if (tempLow.HasValue)
                { getTempLowEvent()?.Update(reading < tempLow.Value); }
            }
            foreach (var rule in getSensorRules().Where(rule => rule.isSupported()))
            {
                // Rule values come back already in display units, matching the configured limit; a
                // null limit skips the rule.
                double value = rule.getValue();
                if (rule.limit.HasValue)
                    rule.changeEvent?.Update(rule.isBelow ? value < rule.limit.Value : value > rule.limit.Value);
            }
            if (getDevice().hasWind && windLimit > 0)
            {
                // gust latched until it drops 20% below the limit, so gusts
                // hovering near the limit don't toggle the event
                double reading = convertSpeed(getDevice().windGust);
                // Worked example with a limit of 50: a gust of 50 latches the event, 45 keeps it,
                // and 39.9 (below 40) releases it.
                if (reading >= windLimit)
                { windAboveLimit = true; }
                else if (reading < windLimit * 0.8)
                { windAboveLimit = false; }
                getWindEvent()?.Update(windAboveLimit);
            }
            if (getDevice().hasAlerts)
            {
                updateAlerts();
            }
            // leak sensors
            if (getDevice().hasSensors)
            {
                foreach (var s in getDevice().sensors.Where(sensor => sensor.kind == SOLNOTECWeatherSensorKind.leak))
                {
                    if (sensorEvents.TryGetValue(s.id ?? string.Empty, out var sensorEvent))
                    {
                        sensorEvent.Update(s.isWet);
                    }
                }
            }
            // lightning report - keyed on the reported time, so the first time seen
            // only establishes the state
            if (getDevice().hasLightning && getDevice().lightningTime != lastLightningTime)
            {
                // The first lightning time seen only records the state, so a strike already
                // reported at startup or after a restart does not fire.
                bool establishing = (lastLightningTime == System.DateTime.MinValue);
                lastLightningTime = getDevice().lightningTime;
                // A configured distance of 0 admits any strike. Otherwise the distance in display
                // units must be within the limit; 15 km with an imperial display is 9.32 mi,
                // inside a limit of 10.
                bool eligible = (lightningDistance == 0 || convertDistance(getDevice().lightningDistance) <= lightningDistance);
                onConsole?.Invoke($"{Constants.ConsoleDisplayInformationEngineering} Device extension lightning {getDevice().Name} distance {getDevice().lightningDistance} eligible {eligible} establishing {establishing}");
                if (eligible && !establishing)
                { getLightningEvent()?.Trigger(); }
            }
        }

        // Alert events - alerts at or above the configured severity count; alerts present
        // at the first look are established, not fired. Each alert name event reflects
        // whether an alert of that name is in the feed.
        private void updateAlerts()
        {
            // The severity filter applies to Alert Issued and Alert Active only.
            var eligible = getDevice().alerts.Where(isAlertEligible).ToList();
            bool establishing = (seenAlertIds == null);
            if (establishing)
                seenAlertIds = new HashSet<string>();
            onConsole?.Invoke($"{Constants.ConsoleDisplayInformationEngineering} Device extension alerts {getDevice().Name} eligible {eligible.Count} of {getDevice().alerts.Count} at or above {alertSeverityIndex} establishing {establishing}");
            // a new alert fires Alert Issued
            foreach (var alert in eligible)
                if (seenAlertIds.Add(alert.id ?? string.Empty) && !establishing)
                    getAlertIssuedEvent()?.Trigger();
            getAlertActiveEvent()?.Update(eligible.Count > 0);
            // Per-name events look at every alert in the feed regardless of severity, an alias
            // counts as the name it stands for, and names match ignoring case.
            var present = new HashSet<string>(getDevice().alerts.Select(alert => normalizeAlertName(alert.eventName)), System.StringComparer.OrdinalIgnoreCase);
            foreach (var entry in alertEvents)
            { entry.Value.Update(present.Contains(entry.Key)); }
        }

        private static string normalizeAlertName(string name)
        {
            string trimmed = (name ?? string.Empty).Trim();
            return alertAliases.TryGetValue(trimmed, out string alias) ? alias : trimmed;
        }

        // Ranks an alert severity - the minimum threshold is in this same ordering.
        private static int rankSeverity(string severity)
        {
            // "Warning" or "warnings" ranks 2 and "watch" ranks 1. Anything else, including
            // "Advisory", blank or null, ranks 0, so such alerts count only at the Advisory
            // threshold.
            string text = (severity ?? string.Empty).Trim().ToLowerInvariant();
            return text == "warning" || text == "warnings" ? 2 : (text == "watch" ? 1 : 0);
        }

        /// <summary>
        /// Writes the title and the extensions' initial UI in one batch, sets the icon, then flags
        /// the owner as initialized so updateUI won't repeat this.
        /// </summary>
        public void updateUIInitialize()
        {
            onConsole?.Invoke("CPLLCSDKDeviceWeather (" + getDevice().Name + ") updateUIInitialize with " + getSettings().uiTitle);
            using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate())
            {
                // Set header title
                ((SOLNOTECProperty<string>)getOwner().Properties[Protocol.IO_UI_NAME]).Value = getSettings().uiTitle;
                getEnableDisable()?.initializeUI();
                getPinCode()?.initializeUI();
                getTextDisplay().initializeUI();
                getTextList().initializeUI();
            }
            setUiIconState(getEnableDisable()?.State ?? true);
            getOwner().isInitialized = true;
        }

        public void updateUI()
        {
            try
            {
                onConsole?.Invoke($"{Constants.ConsoleDisplayInformationEngineering} CPLLCSDKDeviceWeather.updateUI {getDevice().Name} hasError {getOwner().Base._hasError} initializing {getOwner().initializing} isLicensed {getOwner().isLicensed} isEnabled {getOwner().isEnabled}");
                // The same gate as update; it is checked here too so initialization is not
                // attempted too early.
                if (getOwner().Base._hasError || getOwner().initializing || !getOwner().isLicensed)
                {
                    return;
                }
                if (!getOwner().isInitialized)
                {
                    updateUIInitialize();
                }
                using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate())
                {
                    // extensions updateUI
                    getPinCode()?.updateUI(true, true);
                }
                // update runs its own gate and batch, then evaluates events.
                update();
            }
            catch (System.Exception e) { onException?.Invoke("CPLLCSDKDeviceWeather (" + getDevice().Name + ") updateUI", e); }
        }

        private void onFeedbackEnableDisableValueChanged(bool state)
        {
            onConsole?.Invoke($"{Constants.ConsoleDisplayInformationEngineering} Device extension onFeedbackEnableDisableValueChanged {getDevice().Name} state {state}");
            // Redraws the page, lock indicator and icon for the new enable state.
            enableDisableUI(state);
        }

        // CPLLCSDKExtensionUIPinCode
        private void pinCodeLocked()
        {
            onConsole?.Invoke("CPLLCSDKDeviceWeather (" + getDevice().Name + ") uiPinCode Locked");
            // Keeps settings.hasPin in step with the extension, so the next page header matches
            // the lock state.
            getSettings().hasPin = getPinCode().hasPinCode;
        }

        private void pinCodeUnLocked()
        {
            onConsole?.Invoke("CPLLCSDKDeviceWeather (" + getDevice().Name + ") uiPinCode UnLocked");
            getSettings().hasPin = getPinCode().hasPinCode;
        }

        // delegates
        private bool hasHumidity()
        {
            return getDevice().hasHumidity;
        }
        private double getHumidity()
        {
            return getDevice().humidity;
        }
        /// <summary>
        /// The low-humidity rule reads the same humidity as the high rule and checks it with
        /// isBelow set.
        /// </summary>
        private bool hasHumidityLow()
        {
            return getDevice().hasHumidity;
        }
        private double getHumidityLow()
        {
            return getDevice().humidity;
        }
        private bool hasUV()
        {
            return getDevice().hasUV;
        }
        private double getUV()
        {
            return getDevice().uv;
        }
        private bool hasRainRate()
        {
            return getDevice().hasRain;
        }
        /// <summary>
        /// Rain values are converted to display units before the rule compares them with its limit.
        /// </summary>
        private double getRainRate()
        {
            return convertRain(getDevice().rainRate);
        }
        private bool hasRainToday()
        {
            return getDevice().hasRain;
        }
        private double getRainToday()
        {
            return convertRain(getDevice().rainToday);
        }
        private bool isAlertEligible(SOLNOTECWeatherAlert alert)
        {
            // An alert counts when its ranked severity is at or above the configured index; with
            // index 0, every alert counts.
            return rankSeverity(alert.severity) >= alertSeverityIndex;
        }

        // A threshold rule on a numeric reading, with its limit and change event.
        private sealed class ThresholdRule
        {
            public string attributeId;
            public string attributeName;
            public string attributeInfo;
            /// <summary>
            /// When true, the rule is active below its limit instead of above it.
            /// </summary>
            public bool isBelow;
            /// <summary>
            /// Checked at attribute, event and update time, so an unsupported reading gets no
            /// attribute, event or comparison.
            /// </summary>
            public System.Func<bool> isSupported;
            public System.Func<double> getValue;
            public string activeEventId;
            public string activeEventName;
            public string inactiveEventId;
            public string inactiveEventName;
            /// <summary>
            /// Filled by RetrieveAttributes; null means no check.
            /// </summary>
            public double? limit;
            /// <summary>
            /// Created by establishEvents only when events are on; otherwise null, and updates are
            /// skipped.
            /// </summary>
            public SOLNOTECChangeEvent changeEvent;
        }
    }
}
