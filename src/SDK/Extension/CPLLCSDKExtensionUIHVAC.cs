/*
 * Puts a device's thermostat on a page and keeps it in step with the device. establishProperties
 * publishes the label, status, icon, temperature, humidity, mode list, fan and the Heat, Cool and
 * Auto ranges. updateDeviceValues writes the same keys again, fires a mode's event when the mode
 * has changed and then calls onStateChanged. Every action runs through press, so onButtonPressed
 * is raised before the command reaches the device. establishEvents must run before
 * updateDeviceValues, or modeEvents stays empty and no mode event fires.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SOLNOTEC.BaseClass;

#endregion

namespace SOLNOTEC.SDK.Extension;

/// <summary>
/// CPLLCSDKExtensionUIHVAC: a thermostat over a CPLLCHVACDevice. A mode, set point, fan or sync from
/// the page or the host is sent to the device and reaches onButtonPressed; updateDeviceValues shows
/// the device's values and hands its label and feedback to onStateChanged.
/// </summary>
public class CPLLCSDKExtensionUIHVAC : CPLLCSDKExtensionUIBase
{
    /// <summary>
    /// onButtonPressed, onStateChanged (label, feedback)
    /// </summary>
    public Action onButtonPressed;
    public Action<string, string> onStateChanged;

    /// <summary>
    /// device, the last mode shown and the events of the modes
    /// </summary>
    private readonly CPLLCHVACDevice device;
    /// <summary>
    /// The device mode seen at the last updateDeviceValues. It starts null, so the first update
    /// with a known mode fires that mode's event.
    /// </summary>
    private string mode;
    /// <summary>
    /// Keyed by the device's mode key and rebuilt by establishEvents.
    /// </summary>
    private readonly Dictionary<string, SOLNOTECEvent> modeEvents = new Dictionary<string, SOLNOTECEvent>();

    public CPLLCSDKExtensionUIHVAC(ICPLLCOwner owner, CPLLCHVACDevice device, CPLLCSDKDeviceSettings settings, int group, bool flag) : base(owner, device?.Name, group)
    {
        this.device = device;
    }

    public override void establishProperties()
    {
        base.establishProperties();
        addProperty("Label", getLabel());
        addProperty("Status", getFB());
        addProperty("Icon", getIcon());
        addProperty("Temp", device.currentTemp);
        addProperty("Humidity", device.humidity);
        addProperty("Mode", device.currentMode ?? string.Empty);
        // Each entry pairs a mode key with its display text.
        addProperty("Modes", device.modes.Select(m => CPLLCIO.CreateAvailableValue(m.Key, m.Value)).ToList());
        addProperty("Fan", device.currentFanMode ?? string.Empty);
        // Each name gives three properties, for example "Heat", "HeatMin" and "HeatMax". range
        // supplies an empty SOLNOTECRange when the device has none.
        foreach (var p in new[] { "Heat", "Cool", "Auto" })
        {
            addProperty(p, range(p).value);
            addProperty(p + "Min", range(p).min);
            addProperty(p + "Max", range(p).max);
        }
    }

    public override void establishActions()
    {
        addAction("Mode", args => press(() => device.sendModeCommand(parameter(args, device.currentMode))));
        addAction("Heat", args => press(() => device.setHeatTemp(parameter(args, device.heat.value))));
        addAction("Cool", args => press(() => device.setCoolTemp(parameter(args, device.cool.value))));
        addAction("Auto", args => press(() => device.setAutoTemp(parameter(args, device.auto.value))));
        addAction("Fan", args => press(() => device.sendFanCommand(parameter(args, device.currentFanMode))));
        // This is registered only when the device syncs, like the button from createSyncUI.
        if (device.hasSync) addAction("Sync", args => press(device.sync));
    }

    public override void establishEvents()
    {
        // Old events are dropped before the dictionary is refilled, so no event stays from an
        // earlier mode list.
        removeEvents();
        modeEvents.Clear();
        // Names count up as ModeEvent0, ModeEvent1 and so on, in the order of device.modes. A mode
        // "heat" with empty text on a device named Lobby gives "Lobby: heat".
        foreach (var m in device.modes) modeEvents[m.Key] = addEvent("ModeEvent" + modeEvents.Count, name + ": " + (string.IsNullOrEmpty(m.Value) ? m.Key : m.Value));
    }

    public override void initializeUI()
    {
        updateModes();
        updateDeviceValues();
    }

    public override string createUI(int space = 15)
    {
        // A range's action uses the same key as its value, for example key("Heat"). The humidity
        // binding is added only when the device reports humidity.
        return uiElement("Thermostat", space, CPLLCSDKUIX.uiLabel(key("Label")) + CPLLCSDKUIX.uiStatus(key("Status")) + CPLLCSDKUIX.uiIcon(key("Icon")) + CPLLCSDKUIX.uiValue(key("Temp")) + CPLLCSDKUIX.uiBound("Mode", key("Mode")) + CPLLCSDKUIX.uiBound("Items", key("Modes")) + CPLLCSDKUIX.uiBound("Fan", key("Fan")) + (device.hasHumidity ? CPLLCSDKUIX.uiBound("Humidity", key("Humidity")) : string.Empty) + string.Concat(new[] { "Heat", "Cool", "Auto" }.Select(p => CPLLCSDKUIX.uiBound(p + "Value", key(p)) + CPLLCSDKUIX.uiBound(p + "Min", key(p + "Min")) + CPLLCSDKUIX.uiBound(p + "Max", key(p + "Max")) + CPLLCSDKUIX.uiDNAVAction(p + "Action", key(p)))) + CPLLCSDKUIX.uiDNAVAction("ModeAction", key("Mode")) + CPLLCSDKUIX.uiDNAVAction("FanAction", key("Fan")));
    }

    /// <summary>
    /// createUI: the thermostat, in a control group of its own when grouped
    /// </summary>
    public string createUI(int space, bool grouped)
    {
        // When grouped, the thermostat is indented 3 further than its group markers.
        return grouped ? CPLLCSDKUIX.uiControlGroupBegin(space) + CPLLCSDKUIX.cEOL + createUI(space + 3) + CPLLCSDKUIX.uiControlGroupEnd(space) + CPLLCSDKUIX.cEOL : createUI(space);
    }

    /// <summary>
    /// createSyncUI: the sync button, where the device syncs
    /// </summary>
    public string createSyncUI(int space)
    {
        if (!device.hasSync) return string.Empty;
        return CPLLCSDKUIX.uiButtonGroupBegin(space) + CPLLCSDKUIX.cEOL + CPLLCSDKUIX.uiBeginOfLine("ButtonElement", space + 3) + CPLLCSDKUIX.uiId(key("Sync")) + CPLLCSDKUIX.uiAttribute("Label", "Sync") + CPLLCSDKUIX.uiAction(key("Sync")) + CPLLCSDKUIX.uiEnabled(key("Enabled")) + CPLLCSDKUIX.uiEndofLine() + CPLLCSDKUIX.uiButtonGroupEnd(space) + CPLLCSDKUIX.cEOL;
    }

    /// <summary>
    /// getFB: the label of the current mode
    /// </summary>
    public string getFB()
    {
        // An unavailable device shows "Offline" whatever its mode.
        if (!device.isAvailable) return "Offline";
        var mode = device.currentMode ?? string.Empty;
        // If the mode "cool" maps to an empty text, the result is "cool".
        return device.modes.TryGetValue(mode, out var label) && !string.IsNullOrEmpty(label) ? label : mode;
    }

    /// <summary>
    /// getLabel: the temperature and the mode
    /// </summary>
    public string getLabel()
    {
        var unit = device.isCentigrade ? "°C" : "°F";
        // 21.5 on a centigrade device gives "21.5°C Heat", and 21.0 gives "21°C Heat". Without a
        // current temperature only the feedback is returned.
        return (device.hasCurrentTemp ? device.currentTemp.ToString("0.#", CultureInfo.InvariantCulture) + unit + " " : string.Empty) + getFB();
    }

    /// <summary>
    /// getIcon: the icon of the current mode
    /// </summary>
    public string getIcon()
    {
        // The match ignores case. A null or unknown mode gives "Thermostat".
        switch ((device.currentMode ?? string.Empty).ToLower())
        {
            case "heat": return "Heat";
            case "cool": return "Cool";
            case "off": return "Off";
            default: return "Thermostat";
        }
    }

    /// <summary>
    /// updateDeviceValues: shows the device's values
    /// </summary>
    public void updateDeviceValues()
    {
        setProperty("Label", getLabel());
        setProperty("Status", getFB());
        setProperty("Icon", getIcon());
        setProperty("Temp", device.currentTemp);
        setProperty("Humidity", device.humidity);
        setProperty("Mode", device.currentMode ?? string.Empty);
        setProperty("Fan", device.currentFanMode ?? string.Empty);
        foreach (var p in new[] { "Heat", "Cool", "Auto" })
        {
            setProperty(p, range(p).value);
            setProperty(p + "Min", range(p).min);
            setProperty(p + "Max", range(p).max);
        }
        // The event fires only when the mode differs from the last one seen and has an entry. mode
        // is updated in either case.
        if (device.currentMode != mode && modeEvents.TryGetValue(device.currentMode ?? string.Empty, out var modeEvent)) modeEvent.Trigger();
        mode = device.currentMode;
        // This runs after every property is written, so handlers see the new values.
        onStateChanged?.Invoke(getLabel(), getFB());
    }

    /// <summary>
    /// updateModes: shows the device's modes
    /// </summary>
    public void updateModes()
    {
        setProperty("Modes", device.modes.Select(m => CPLLCIO.CreateAvailableValue(m.Key, m.Value)).ToList());
    }

    private SOLNOTECRange range(string which)
    {
        // Any name other than "Heat" or "Cool" selects the auto range.
        var r = which == "Heat" ? device.heat : which == "Cool" ? device.cool : device.auto;
        return r ?? new SOLNOTECRange();
    }

    private void press(Action send)
    {
        onButtonPressed?.Invoke();
        send();
    }
}
