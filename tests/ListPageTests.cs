/*
 * Each test builds a device, wraps it in a PageDriver with a factory for one page type and,
 * optionally, a change to its settings. It then applies configuration items, renders markup, runs
 * host commands and checks values and raised events. Button and Relay subclasses record what the
 * page sends to the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SOLNOTEC.BaseClass;
using SOLNOTEC.SDK;
using SOLNOTEC.SDK.Device;
using Xunit;

// Device pages, each created by a driver over its device and run against the host stand-in.
public class ListPageTests
{
    class Button : SOLNOTECButtonDevice
    {
        public int presses;
        /// <summary>
        /// Counts calls, so a test can tell how many paths reached the device.
        /// </summary>
        public override void setPress() => presses++;
    }

    [Fact]
    public void ButtonPressReachesTheDeviceAndFiresItsEvent()
    {
        var device = new Button { Name = "Doorbell" };
        using var driver = new PageDriver(device, d => new CPLLCSDKDeviceButton(d, device), s => s.textClose = "Press");
        driver.apply();
        Assert.Contains("UI30Text", driver.items);
        driver.apply(new Dictionary<string, object> { ["UI30Text"] = "Ring" });
        Assert.Equal("Ring", driver.value("UI30Label"));
        // Both entries below call setPress, so presses reaches 2. Only the UI press raises
        // "UI30Pressed".
        driver.apply(new Dictionary<string, object> { ["UI30Text"] = "" }); // cleared: the button's own text again
        Assert.Equal("Press", driver.value("UI30Label"));
        driver.markup("UIHeader");
        driver.run("UI30Press");
        driver.run("BUTTON-TRIGGER-EVENT");
        Assert.Equal(2, device.presses);
        Assert.Equal(new[] { "UI30Pressed" }, driver.raised);
        device.isAvailable = false;
        driver.page.update();
        // After the device goes unavailable, an update reports the licence state as false.
        Assert.Equal(false, driver.value("DriverLicenseState"));
    }

    [Fact]
    public void ButtonListPressReachesTheDriverAndItsEntryTheTile()
    {
        var device = new SOLNOTECListButtonsDevice { Name = "Scenes" };
        var pressed = new List<int>();
        // onButtonPressed gets the zero-based index: Scene2 is pressed as UI100Press1 and arrives
        // as 1.
        using var driver = new PageDriver(device, d => new CPLLCSDKDeviceButtonList(d, device, "Scene", 3) { onButtonPressed = pressed.Add });
        // An entry is "label|icon"; Scene2 has no icon, and Scene3 is left empty.
        driver.apply(new Dictionary<string, object> { ["Scene1"] = "Movie|icMovie", ["Scene2"] = "Dinner" });
        Assert.Contains(Keys.Attribute.UI_ICON, driver.items);
        driver.markup(Keys.Property.UI_DRIVER);
        Assert.Equal("Dinner", driver.value("UI100Label1"));
        Assert.Equal("Scene: Movie", driver.EventDefinitions["UI100Pressed0"]);
        // Only configured entries get events, so the empty third entry has none.
        Assert.False(driver.EventDefinitions.ContainsKey("UI100Pressed2"));
        driver.run("UI100Press1");
        Assert.Equal(new[] { 1 }, pressed);
        Assert.Equal(new[] { "Scene: Dinner" }, driver.raised.Select(e => driver.EventDefinitions[e]));
        // The tile label follows the entry pressed last.
        Assert.Equal("Dinner", driver.value(Keys.Property.UI_LABEL));
    }

    [Fact]
    public void ListInterlockShowsTheModeTheDeviceSets()
    {
        var device = new SOLNOTECListButtonsDevice { Name = "Modes" };
        // With fromDevice set, the current mode comes from the device through setMode, not from a
        // host press.
        using var driver = new PageDriver(device, d => new CPLLCSDKDeviceListInterlock(d, device, "Mode", 2) { fromDevice = true });
        driver.apply();
        driver.page.setItems(new[] { new[] { "Heat", "icHeat" }, new[] { "Cool", "icCool" } });
        driver.page.setMode("Cool");
        Assert.Equal("Cool", driver.page.Current);
        Assert.Equal(("Cool", "icCool"), (driver.value(Keys.Property.UI_LABEL), driver.value(Keys.Property.UI_ICON)));
    }

    [Fact]
    public void EventListRaisesTheNamedEventsAndShowsTheLast()
    {
        var device = new SOLNOTECBaseDevice { Name = "Scenes" };
        using var driver = new PageDriver(device, d => new CPLLCSDKDeviceEventList(d, device, 4));
        // Event3's value is trimmed to "Lights"; unset entries get no event.
        driver.apply(new Dictionary<string, object> { ["EventList.Event1"] = "Spa On", ["EventList.Event3"] = " Lights " });
        driver.markup("EventListUI");
        Assert.Equal(new[] { "EventList.Event1", "EventList.Event3" }, driver.EventDefinitions.Keys.Where(k => k.StartsWith("EventList")));
        // "1,3-4" names events 1, 3 and 4; event 4 is not configured, so only 2 fire.
        Assert.Equal(2, driver.page.trigger("1,3-4"));
        Assert.Equal(new[] { "EventList.Event1", "EventList.Event3" }, driver.raised);
        // The status shows the last event raised, with its number.
        Assert.Equal("3. Lights", driver.value("EventListStatus"));
    }

    [Fact]
    public void EventListTriggersNothingOutOfRangeOrUnlicensed()
    {
        var device = new SOLNOTECBaseDevice { Name = "Scenes" };
        using var driver = new PageDriver(device, d => new CPLLCSDKDeviceEventList(d, device, 4));
        driver.apply(new Dictionary<string, object> { ["EventList.Event1"] = "Spa On", ["EventList.Event4"] = "Off" });
        // Numbers run from 1 to 4 here, so 0 and 5 trigger nothing.
        Assert.False(driver.page.trigger(0));
        Assert.False(driver.page.trigger(5));
        driver.isLicensed = false;
        // Event 1 is configured, but an unlicensed driver triggers nothing.
        Assert.False(driver.page.trigger(1));
        Assert.Empty(driver.raised);
    }

    [Fact]
    public void LogicGateFollowsItsSignalsAndFiresOnAndOff()
    {
        var device = new SOLNOTECBaseDevice { Name = "Gate" };
        var outputs = new List<bool>();
        using var driver = new PageDriver(device, d => new CPLLCSDKDeviceLogic(d, device, SOLNOTECLogicType.And, 2) { onOutputChanged = outputs.Add });
        driver.apply(new Dictionary<string, object> { ["UI100Name1"] = "Pump", ["UI100Name2"] = "Heater" });
        driver.markup("ui_cover");
        driver.run("UI100Signal1", true);
        // Signal 1 is set from the host and again from code; with signal 2 from the next command,
        // the AND output is on.
        driver.page.setSignal(1, true);
        Assert.True(driver.page.Active);
        Assert.Equal(true, driver.value("UI100State2"));
        driver.run("UI100Signal2", false);
        // Output went on, then off when signal 2 dropped, and each change raised its event.
        Assert.Equal(new[] { true, false }, outputs);
        Assert.Equal(new[] { "[ON] CPLLCSDK Event", "[OFF] CPLLCSDK Event" }, driver.raised);
        // Disabling the gate means that a later signal leaves its text at "off".
        driver.run("UI0Set", false);
        driver.run("UI100Signal2", true);
        Assert.Equal("off", driver.value("secondary_text"));
    }

    class Relay : SOLNOTECRelayDevice
    {
        public readonly List<string> sent = new List<string>();
        public override void setClose() => sent.Add("close");
        public override void setOpen() => sent.Add("open");
        public override void setOn() => sent.Add("on");
        public override void setOff() => sent.Add("off");
        public override void pulse(int seconds) => sent.Add("pulse");
    }

    /// <summary>
    /// Relay pages with open and close buttons labelled "Off" and "On", and a PIN prompt.
    /// </summary>
    static void relaySettings(CPLLCSDKDeviceSettings s)
    {
        (s.hasOpen, s.hasClose, s.textOpen, s.textClose, s.promptPin) = (true, true, "Off", "On", true);
    }

    [Fact]
    public void RelayToggleReachesTheDeviceAndItsStateTheHost()
    {
        var device = new Relay { Name = "Lights" };
        using var driver = new PageDriver(device, d => new CPLLCSDKDeviceRelay(d, device), relaySettings);
        driver.apply();
        driver.markup("SDKBiscuitHTML");
        driver.run("UI100Close");
        Assert.Equal(new[] { "close" }, device.sent);
        // A close shows "On", the settings' close text.
        Assert.Equal("On", driver.value("SDKBiscuitValue"));
        Assert.Equal(new[] { "UI100Closed" }, driver.raised);
        // update reads the device again; Relay never sets isOn, so the value goes back to "Off".
        driver.page.update();
        Assert.Equal("Off", driver.value("SDKBiscuitValue"));
    }

    [Fact]
    public void RelayDisabledShowsOnlyTheDisabledPage()
    {
        var device = new Relay { Name = "Lights" };
        using var driver = new PageDriver(device, d => new CPLLCSDKDeviceRelay(d, device), relaySettings);
        driver.apply();
        // Disabling raises the disabled event and drops the relay's UI100 controls from the
        // markup.
        driver.run("UI0Set", false);
        Assert.Equal(new[] { "Enable Disabled" }, driver.raised.Select(e => driver.EventDefinitions[e]));
        Assert.Equal(("disabled", "Disabled"), (driver.value("SDKBiscuitDetailed"), driver.value("SDKBiscuitValue")));
        Assert.DoesNotContain("UI100", (string)driver.value("SDKBiscuitHTML"));
    }

    [Fact]
    public void RelayPageUnlocksWithItsPin()
    {
        var device = new Relay { Name = "Lights" };
        using var driver = new PageDriver(device, d => new CPLLCSDKDeviceRelay(d, device), relaySettings);
        driver.apply(new Dictionary<string, object> { ["Pin"] = "1234" });
        Assert.True(driver.Settings.hasPin);
        // A wrong PIN leaves the page locked; the right one unlocks it, and UI20Lock raises the
        // locked event.
        driver.run("UI20Unlock", "4321");
        Assert.True(driver.Settings.hasPin);
        driver.run("UI20Unlock", "1234");
        Assert.False(driver.Settings.hasPin);
        Assert.Equal("Off", driver.value("SDKBiscuitSimple"));
        driver.run("UI20Lock");
        Assert.Equal(new[] { "Lights Unlocked", "Lights Locked" }, driver.raised.Select(e => driver.EventDefinitions[e]));
    }

    [Fact]
    public void RelayListCommandReachesItsRelayAndTheRelayTheList()
    {
        var device = new SOLNOTECBaseDevice { Name = "Panel" };
        var pump = new Relay { Name = "Pump" };
        var done = new ManualResetEventSlim();
        // The test waits on done for up to 5 seconds, so it does not count the command as handled
        // when run returns.
        using var driver = new PageDriver(device, d => new CPLLCSDKDeviceListRelays(d, device, "Relay", 2) { onCommand = (i, c) => done.Set() });
        driver.apply();
        driver.markup(SOLNOTECOwnerProperty.CONTENT);
        driver.page.setRelay(0, pump);
        driver.run("UI100On0");
        Assert.True(done.Wait(5000));
        Assert.Equal(new[] { "on" }, pump.sent);
        pump.isOn = true;
        driver.page.update();
        // "1/2 On" is the relays that are on over the list's size of two.
        Assert.Equal((true, "1/2 On"), (driver.value("UI100On0"), driver.value(SOLNOTECOwnerProperty.VALUE)));
        Assert.Equal(new[] { "Relay 1 On" }, driver.raised.Select(e => driver.EventDefinitions[e]));
        driver.page.setDeviceName(1, "Jets");
        driver.page.refreshNames();
        // Event labels take the new name only after refreshNames: entry 1 becomes "Jets Off".
        Assert.Equal("Jets Off", driver.EventDefinitions["UI100OffEvent1"]);
    }

    [Fact]
    public void RelayListStandbySwitchReachesTheDriver()
    {
        var device = new SOLNOTECBaseDevice { Name = "Panel" };
        var standby = new List<bool>();
        using var driver = new PageDriver(device, d => new CPLLCSDKDeviceListRelays(d, device, "Relay", 2) { hasStandby = true, onStandby = standby.Add }, s => s.isDevice = false);
        driver.apply();
        // With hasStandby, the toggle reaches onStandby and raises "iStandby".
        driver.run("UI90Toggle", true);
        Assert.Equal(new[] { true }, standby);
        Assert.Contains("iStandby", driver.raised);
    }

    [Fact]
    public void RelayListThermostatKeepsHeatAndCoolAndDrivesTheHeatRelay()
    {
        var device = new SOLNOTECBaseDevice { Name = "Panel" };
        var sensor = new CPLLCHVACDevice { Name = "Thermostat", currentMode = "heat", currentTemp = 60, modes = new Dictionary<string, string> { ["heat"] = "Heat", ["cool"] = "Cool", ["standby"] = "Standby", ["off"] = "Off" } };
        sensor.heat.value = 70;
        var heater = new Relay { Name = "Heater" };
        // With an HVAC sensor, the page adds heat and cool relay state items.
        using var driver = new PageDriver(device, d => new CPLLCSDKDeviceListRelays(d, device, "Relay", 2, sensor));
        driver.page.setRelay(0, heater);
        Assert.Contains("stateHeatRelay", driver.items);
        Assert.Contains("stateCoolRelay", driver.items);
        // Turning the standby relay off leaves heat, cool and off as the sensor's modes.
        driver.apply(new Dictionary<string, object> { ["modeOn"] = true, ["modeHeat"] = "1", ["stateStandbyRelay"] = false });
        Assert.Equal(new[] { "heat", "cool", "off" }, sensor.modes.Keys);
        driver.page.update();
        // The sensor is in heat mode at 60, below its heat point of 70, so the heater relay is
        // switched on.
        Assert.Equal(new[] { "on" }, heater.sent);
    }
}
