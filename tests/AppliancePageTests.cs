/*
 * Checks device pages by building each one over a small subclass of its SDK device type whose
 * overrides append every outgoing call to a sent list. A test applies configuration through
 * PageDriver, runs page actions by name, and compares the sent list with the calls it expects, in
 * order. It then edits the device's fields, calls page.update, and checks the pushed values or the
 * names collected in driver.raised. The configuration given to apply, or set in the driver's
 * settings callback, decides which controls exist and what reaches the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SOLNOTEC.BaseClass;
using SOLNOTEC.SDK.Device;
using Xunit;

// Device pages, each created by a driver over its device and run against the host stand-in.
public class AppliancePageTests
{
    /// <summary>
    /// Each override records its call as id, id=value or id=choice, so an expected list shows both
    /// which control fired and the text that bool, double or string formatting gave its value.
    /// </summary>
    class Washer : SOLNOTECApplianceDevice
    {
        public readonly List<string> sent = new List<string>();
        public override void setCommand(string id) => sent.Add(id);
        public override void setSetting(string id, bool on) => sent.Add(id + "=" + on);
        public override void setSettingValue(string id, double value) => sent.Add(id + "=" + value);
        public override void setMode(string id, string choice) => sent.Add(id + "=" + choice);
    }

    [Fact]
    public void ApplianceControlsReachTheDeviceAndItsCycleFiresEvents()
    {
        var device = new Washer { Name = "Washer", hasStart = true };
        device.settings.Add(new SOLNOTECApplianceSetting { id = "eco", name = "Eco" });
        device.settings.Add(new SOLNOTECApplianceSetting { id = "temp", name = "Temperature", isNumber = true, min = 20, max = 90, step = 10 });
        device.commands.Add(new SOLNOTECApplianceCommand { id = "rinse", name = "Rinse" });
        device.modes.Add(new SOLNOTECApplianceMode { id = "spin", name = "Spin", choices = new List<string> { "Low", "High" } });
        using var driver = new PageDriver(device, d => new CPLLCSDKDeviceAppliance(d, device));
        driver.apply();
        Assert.DoesNotContain("UI41", driver.markup("CC_UI_Device").ToString()); // no Stop button without hasStop
        Assert.DoesNotContain("UI41Press", driver.Commands);
        // The four actions cover one command, one on/off setting, one number setting and one mode.
        // 60.0 is recorded as temp=60 and true as eco=True, the default string forms of double and
        // bool.
        driver.run("UI42Press");
        driver.run("UI60Toggle", true);
        driver.run("UI70Set", 60.0);
        driver.run("UI50Select", "High");
        Assert.Equal(new[] { "rinse", "eco=True", "temp=60", "spin=High" }, device.sent);
        // Only the status changes before update, and that alone is expected to raise ceStarted.
        device.status = SOLNOTECApplianceStatus.running;
        driver.page.update();
        Assert.Contains(CPLLCSDKDeviceAppliance.ceStarted, driver.raised);
    }

    [Fact]
    public void GeneratorBatteryLowFiresBelowItsThresholdAndClearsAboveItsMargin()
    {
        var device = new SOLNOTECGeneratorDevice { Name = "Generator", status = SOLNOTECGeneratorStatus.ready, hasBattery = true, batteryVolts = 12.6 };
        using var driver = new PageDriver(device, d => new CPLLCSDKDeviceGenerator(d, device));
        // The 12.0 setting is the threshold from the test's name; the device starts at 12.6, above
        // it.
        driver.apply(new Dictionary<string, object> { [SOLNOTECGeneratorDevice.ndBatteryVolts] = "12.0" });
        driver.markup("uiCommands");
        // The Ok event must come while the device still reads 12.6, and 11.8 then gives Low. 12.2
        // is above 12.0, yet only one Ok may follow the Low, so clearing waits for the margin that
        // 12.4 passes.
        foreach (var volts in new[] { 11.8, 12.2, 12.4 })
        {
            device.batteryVolts = volts;
            driver.page.update();
        }
        Assert.Equal(new[] { CPLLCSDKDeviceGenerator.ceBatteryOk, CPLLCSDKDeviceGenerator.ceBatteryLow, CPLLCSDKDeviceGenerator.ceBatteryOk },
            driver.raised.Where(e => e.StartsWith("ceBattery")));
    }

    class Mount : SOLNOTECMountDevice
    {
        public readonly List<string> sent = new List<string>();
        public override void setJogUp() => sent.Add("up");
        public override void setStop() => sent.Add("stop");
        public override void setPreset(int number) => sent.Add("preset" + number);
        public override void savePreset(int number) => sent.Add("save" + number);
        public override void setPosition(long elevation, long azimuth) => sent.Add(elevation + "/" + azimuth);
    }

    /// <summary>
    /// Both mount tests use this device: two presets with saving, jog, stop, and a position of
    /// elevation 30 (max 90) and azimuth 120 (max 360).
    /// </summary>
    static Mount mount() => new Mount
    {
        Name = "Dish", isInitialized = true, hasJog = true, hasStop = true, hasPosition = true, presets = 2, hasPresetSave = true,
        elevation = new SOLNOTECRange { max = 90, step = 1, value = 30 }, azimuth = new SOLNOTECRange { max = 360, step = 1, value = 120 },
    };

    [Fact]
    public void MountButtonsJogAndSlidersReachTheDeviceAndItsPositionTheTile()
    {
        var device = mount();
        using var driver = new PageDriver(device, d => new CPLLCSDKDeviceMount(d, device));
        driver.apply();
        driver.markup("DEVICE.MAIN.UI.ENABLE");
        // UI101Press yields preset2 and UI120Press yields save1, so the expected list pins the
        // button numbering. Setting elevation to 45 sends it with the unchanged azimuth as 45/120.
        driver.run("UI30Up");
        driver.run("UI40Press");
        driver.run("UI101Press");
        driver.run("UI120Press");
        driver.run("UI50Set", 45L);
        Assert.Equal(new[] { "up", "stop", "preset2", "save1", "45/120" }, device.sent);
        // The tile shows elevation/azimuth as the device reports them, so elevation 60 reads
        // 60/120 after update.
        device.elevation.value = 60;
        driver.page.update();
        Assert.Equal("60/120", driver.value("DEVICE.MAIN.UI.OPEN.VALUE"));
    }

    [Fact]
    public void MountSendsNothingWhenItIsNotTheDevice()
    {
        var device = mount();
        // The settings callback clears isDevice, and after that neither the stop press nor the
        // preset press reaches the device.
        using var driver = new PageDriver(device, d => new CPLLCSDKDeviceMount(d, device), s => s.isDevice = false);
        driver.apply();
        driver.run("UI40Press");
        driver.run("UI100Press");
        Assert.Empty(device.sent);
    }

    class Shower : SOLNOTECShowerDevice
    {
        public readonly List<string> sent = new List<string>();
        public override void setOn(int preset) => sent.Add("on");
        public override void setPreset(int preset) => sent.Add("preset" + preset);
        public override void setTargetTemp(double temp) => sent.Add("target" + temp);
    }

    [Fact]
    public void ShowerPresetsOnAndTargetReachTheDeviceAndItsModeFiresItsEvent()
    {
        var device = new Shower { Name = "Shower", presets = new List<string> { "Morning", "Evening" }, targetTemp = new SOLNOTECRange { min = 30, max = 45, value = 38 } };
        using var driver = new PageDriver(device, d => new CPLLCSDKDeviceShower(d, device));
        driver.apply();
        driver.markup(EntityProperty.UserInterface);
        // The label of UI101 is the second preset, Evening, the same button whose press sends
        // preset2.
        Assert.Equal("Evening", driver.value("UI101Label"));
        driver.run("UI40Press");
        driver.run("UI101Press");
        driver.run("UI50Set", 40L);
        Assert.Equal(new[] { "on", "preset2", "target40" }, device.sent);
        (device.mode, device.isRunning, device.currentTemp, device.hasTimer, device.timeRemaining) = (SOLNOTECShowerMode.ready, true, 37, true, 125);
        driver.page.update();
        Assert.Equal("Ready 37°C", driver.value(EntityProperty.StatusMain));
        Assert.Equal("2:05 left", driver.value("UI30Line4"));
        Assert.Contains("Shower ready", driver.raised);
    }

    class SnowMelt : SOLNOTECSnowMeltDevice
    {
        public readonly List<string> sent = new List<string>();
        public override void setStart() => sent.Add("start");
        public override void setMeltGroup(int group) => sent.Add("group" + group);
    }

    // the page's names are hidden strings: the test asks for their tokens as the page does
    static string ji(int n) => (string)typeof(CPLLCSDKDeviceSnowMelt).Assembly.GetType("ac").GetMethod("ji", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { n });

    /// <summary>
    /// The device's own group is 3 within 1..8; the two tests apply 5 and 9 against it.
    /// </summary>
    static SnowMelt snowMelt() => new SnowMelt { Name = "Drive", hasStartStop = true, hasMeltGroup = true, meltGroup = new SOLNOTECRange { min = 1, max = 8, value = 3 } };

    [Fact]
    public void SnowMeltStartAndGroupReachTheDeviceAndMeltingFiresItsEvent()
    {
        var device = snowMelt();
        using var driver = new PageDriver(device, d => new CPLLCSDKDeviceSnowMelt(d, device));
        // The applied 5 lies within 1..8, so the device gets group5, and it gets it before the
        // press sends start.
        driver.apply(new Dictionary<string, object> { [ji(-1638822110)] = 5L });
        driver.markup(ji(-1638830483));
        driver.run("UI40Press");
        Assert.Equal(new[] { "group5", "start" }, device.sent);
        (device.mode, device.isMelting) = (SOLNOTECSnowMeltMode.melting, true);
        driver.page.update();
        Assert.Contains(ji(-1638822166), driver.raised);
        // Clearing between the two updates makes sure the second check sees only an event raised
        // by the change to off.
        driver.raised.Clear();
        (device.mode, device.isMelting) = (SOLNOTECSnowMeltMode.off, false);
        driver.page.update();
        Assert.Contains(ji(-1638822146), driver.raised);
    }

    [Fact]
    public void SnowMeltKeepsItsGroupOutOfRangeAndIgnoresPressesUnlicensed()
    {
        var device = snowMelt();
        using var driver = new PageDriver(device, d => new CPLLCSDKDeviceSnowMelt(d, device));
        // 9 lies outside 1..8, so the device's own 3 is sent instead. With isLicensed false the
        // press sends no start.
        driver.apply(new Dictionary<string, object> { [ji(-1638822110)] = 9L });
        driver.isLicensed = false;
        driver.run("UI40Press");
        Assert.Equal(new[] { "group3" }, device.sent);
    }
}
