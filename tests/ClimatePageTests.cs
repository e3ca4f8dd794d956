/*
 * Drives thermostat, relay, tri-state, cover, sensor, shade and weather pages through PageDriver,
 * using small device subclasses that record each call they receive. Each test applies
 * configuration, runs page actions or host commands, and checks the device calls in order. It then
 * changes device fields and calls update to check pushed values and events. Two tests wait on
 * timed moves with a five-second limit: one polls until two events arrive, the other waits for a
 * PropertyChanged signal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Crestron.DeviceDrivers.EntityModel.Data;
using SOLNOTEC.BaseClass;
using SOLNOTEC.SDK;
using SOLNOTEC.SDK.Device;
using SOLNOTEC.SDK.Extension;
using Xunit;

// Device pages, each created by a driver over its device and run against the host stand-in.
public class ClimatePageTests
{
    class Thermostat : CPLLCHVACDevice
    {
        public double heatSet;
        public override void setHeatTemp(double temp) => heatSet = temp;
    }

    class Relay : SOLNOTECRelayDevice
    {
        public readonly List<string> sent = new List<string>();
        public override void setOn() => sent.Add("on");
        public override void setOff() => sent.Add("off");
        public override void pulse(int seconds) => sent.Add("pulse");
    }

    /// <summary>
    /// A Celsius device at 25 in heat mode with heat range 10..40; both thermostat tests start from
    /// it.
    /// </summary>
    static Thermostat spa() => new Thermostat
    {
        Name = "Spa", isCentigrade = true, currentTemp = 25, currentMode = "heat",
        modes = new Dictionary<string, string> { ["heat"] = "Heat", ["off"] = "Off" }, heat = new SOLNOTECRange { min = 10, max = 40, value = 30 },
    };

    [Fact]
    public void ThermostatShownInFahrenheitSetsItsCelsiusDevice()
    {
        var device = spa();
        CPLLCSDKHVACScaled shown = null;
        // The factory stores the scaled view in shown so the test can refresh it later.
        using var driver = new PageDriver(device, d => new CPLLCSDKDeviceHVAC(d, shown = new CPLLCSDKHVACScaled(d, device, false)));
        driver.apply();
        driver.markup(EntityProperty.CPLLCUI);
        // 25°C shows as 77°F: 25 × 9 / 5 + 32.
        Assert.Equal(77.0, driver.value("UI100Temp"));
        // 72°F converts to about 22.2°C, and the device receives 22.0, a whole degree.
        driver.run("UI100Heat", 72.0);
        Assert.Equal(22.0, device.heatSet);
        (device.currentTemp, device.currentMode) = (20, "off");
        // The scaled view is refreshed before the page updates. 20°C then shows as 68°F, next to
        // the Off label.
        shown.refresh();
        driver.page.update();
        Assert.Equal("68°F Off", driver.value(EntityProperty.Body));
        // EventDefinitions turns each raised name into device name and mode label, one for heat
        // and one for off.
        Assert.Equal(new[] { "Spa: Heat", "Spa: Off" }, driver.raised.Select(e => driver.EventDefinitions[e]));
    }

    [Fact]
    public void ThermostatRelayActionsReachTheChosenRelay()
    {
        var device = spa();
        var relays = new[] { new Relay { Name = "Jets" }, new Relay { Name = "Blower" } };
        using var driver = new PageDriver(device, d => { var page = new CPLLCSDKDeviceHVAC(d, device); page.setRelays(relays); return page; });
        driver.apply();
        // Relays are named by their 1-based position in the list given to setRelays, so 2 is
        // Blower and 1 is Jets.
        void run(string action, string relay, double? value = null)
        {
            var parameters = new Dictionary<string, DriverEntityValue> { [ApiParameters.RelayDeviceName] = new DriverEntityValue(relay) };
            // The cast picks the object overload of DriverEntityValue; a non-null double? boxes as
            // a plain double.
            if (value != null) parameters[ApiParametersActions.RelayDeviceValue] = new DriverEntityValue((object)value);
            driver.ExecuteCommand(action, parameters);
        }
        // On-for sends only on to Blower, and clearing its timers adds nothing. Pulse 1 reaches
        // Jets, and 3, past the two relays, reaches none.
        run(ApiActions.RelayOnFor, "2", 600);
        run(ApiActions.ClearRelayTimers, "2");
        run(ApiActions.RelayPulse, "1");
        run(ApiActions.RelayPulse, "3");
        Assert.Equal(new[] { "pulse" }, relays[0].sent);
        Assert.Equal(new[] { "on" }, relays[1].sent);
    }

    class Gate : SOLNOTECTriStateDevice
    {
        public readonly List<string> sent = new List<string>();
        public override void setOpen() => sent.Add("open");
        public override void setClose() => sent.Add("close");
        public override void setStop() => sent.Add("stop");
    }

    [Fact]
    public void TriStateButtonsAndSelectorReachTheDevice()
    {
        var device = new Gate { Name = "Gate", hasStop = true };
        var chosen = new List<string>();
        // The selector's choice goes to onSelectorChanged rather than to the device, which is why
        // chosen and device.sent are checked apart.
        using var driver = new PageDriver(device, d => new CPLLCSDKDeviceTriState(d, device) { onSelectorChanged = chosen.Add }, s =>
        {
            (s.hasOpen, s.hasClose, s.textOpen, s.textClose, s.textStop, s.selectorLabel) = (true, true, "Open", "Close", "Stop", "Speed");
            s.selectorChoices.AddRange(new[] { "Slow", "Fast" });
        });
        driver.apply();
        driver.markup(CPLLCSDKProperties.kPropUIEnabled);
        driver.run("UI100Close");
        driver.run("UI100Stop");
        driver.run("UI110Select", "Fast");
        Assert.Equal(new[] { "close", "stop" }, device.sent);
        Assert.Equal(new[] { "Fast" }, chosen);
        // With the gate off, the feedback text is textOpen.
        device.isOn = false;
        driver.page.update();
        Assert.Equal("Open", driver.value(CPLLCSDKProperties.kPropStringFB));
    }

    class Door : SOLNOTECCoverDevice
    {
        public readonly List<string> sent = new List<string>();
        public override void setOpen() => sent.Add("open");
        public override void setClose() => sent.Add("close");
    }

    [Fact]
    public void CoverCloseReachesTheDeviceAndItsMoveEndsAfterTheTravelTime()
    {
        var device = new Door { Name = "Garage", Category = SOLNOTECCoverCat.garagedoor, transitionClose = 50 };
        using var driver = new PageDriver(device, d => new SOLNOTEC.SDK.Device.CPLLCSDKDeviceCover(d, device));
        driver.apply();
        // The close runs as a timed move, so the test polls up to 5000 ms for its Closing and
        // Close events before reading the Closed state.
        driver.run("Close");
        Assert.Equal(new[] { "close" }, device.sent);
        Assert.True(SpinWait.SpinUntil(() => driver.raised.Count == 2, 5000));
        Assert.Equal(new[] { "Closing", "Close" }, driver.raised);
        Assert.Equal("Closed", driver.value("EntryStates").ToString());
        // Once the move has ended, an open command still reaches the device.
        driver.run("Open");
        Assert.Equal(new[] { "close", "open" }, device.sent);
    }

    class Meter : SOLNOTECSensorDevice
    {
        public int resets;
        public override void setResetEnergy() => resets++;
    }

    [Fact]
    public void SensorReadingsReachTheHostAndItsActionsTheSensor()
    {
        var device = new Meter { Name = "Room", hasPolling = true, hasTemperature = true, temperature = 21.5, isCelsius = true, hasLightLevel = true, lightLevel = 300 };
        (device.powerMeter.isPresent, device.powerMeter.canResetEnergy, device.powerMeter.hasPower, device.powerMeter.power) = (true, true, true, 60);
        // hasSetState is what lets the host's open command set occupied.
        using var driver = new PageDriver(device, d => new CPLLCSDKDeviceSensor(d, device, SOLNOTECSensorKind.occupancy) { hasSetState = true });
        driver.apply();
        // hasPolling adds a Polling item, and temperature takes its units from the
        // temperatureScale property.
        Assert.Contains("Polling", driver.items);
        Assert.Equal("temperatureScale", driver.PropertyDefinitions["temperature"].Definition.UnitsProperty);
        // 300L expects the light level back as a long, while temperature and power come back as
        // doubles.
        Assert.Equal((21.5, 300L, 60.0), (driver.value("temperature"), driver.value("lightLevel"), driver.value("power")));
        driver.run("resetEnergy");
        driver.run("open");
        Assert.Equal((1, true), (device.resets, driver.value("occupied")));
        device.temperature = 23;
        driver.page.Update();
        Assert.Equal(23.0, driver.value("temperature"));
    }

    class Blind : SOLNOTECCoverDevice
    {
        public readonly List<string> sent = new List<string>();
        public override void setOpen() => sent.Add("open");
        public override void setStop() => sent.Add("stop");
    }

    [Fact]
    public void ShadeLevelOpensPartwayAndStopsOnArrival()
    {
        var device = new Blind { Name = "Blind", Category = SOLNOTECCoverCat.shade, transitionOpen = 100 };
        using var driver = new PageDriver(device, d => new CPLLCSDKDeviceShade(d, device), s => (s.promptShadeStop, s.promptShadeTime, s.promptDrapeType, s.canLeftToRight) = (true, true, true, "Left"));
        // With Stop true the page sends stop once the level is reached. ShadeTime 2, not
        // transitionOpen, sets the travel time, and DrapeType Left gives direction LeftToRight.
        driver.apply(new Dictionary<string, object> { ["DrapeType"] = "Left", ["Stop"] = true, ["ShadeTime"] = 2L });
        var arrived = new ManualResetEventSlim();
        long took = 0;
        // Sets arrived when the target reports 0.5, and keeps the duration of any LevelTransition
        // value pushed.
        driver.PropertyChanged += (name, value) => { if (name == "{!transitional_level_target!}" && value?.RawValue is 0.5) arrived.Set(); if (value?.RawValue is LevelTransition t) took = t.Duration; };
        driver.run("{!transitional_level_target!}", 0.5, "{!Value!}");
        Assert.True(arrived.Wait(5000));
        Assert.Equal(1000, took); // half of ShadeTime's 2 s, not of transitionOpen
        Assert.Equal(new[] { "open", "stop" }, device.sent);
        Assert.Equal(("Shade", "LeftToRight"), (driver.value("{!type!}").ToString(), driver.value("{!direction!}").ToString()));
        driver.run("{!open!}");
        driver.run("{!stop!}");
        Assert.Equal(new[] { "open", "stop", "open", "stop" }, device.sent);
        device.state = SOLNOTECMoveState.closing; // moving on its own, with no timed move running
        driver.run("{!stop!}");
        Assert.Equal(new[] { "open", "stop", "open", "stop", "stop" }, device.sent);
    }

    [Fact]
    public void WeatherShowsTheConfiguredScaleAndFiresAliasedAlertsAndLeaks()
    {
        var device = new SOLNOTECWeatherDevice { Name = "Station", hasTemperature = true, temperature = 95, hasAlerts = true, hasSensors = true };
        device.alerts.Add(new SOLNOTECWeatherAlert { id = "1", eventName = "AlertAlias01", severity = "Warning" });
        device.sensors.Add(new SOLNOTECWeatherSensor { id = "s1", name = "Basement", kind = SOLNOTECWeatherSensorKind.leak, isPresent = true, isWet = true });
        using var driver = new PageDriver(device, d => new CPLLCSDKDeviceWeather(d, device));
        driver.apply(new Dictionary<string, object> { ["TempScale"] = "Celsius" });
        driver.markup(Protocol.SRLOUT_UI_STATE);
        // The device reports Fahrenheit: 95°F in the Celsius setting is 35.0, from (95 − 32) × 5 /
        // 9, and 104°F later gives 40.0.
        Assert.Equal("35.0°C", driver.value(Protocol.IO_UI_FBCK));
        Assert.Contains("Basement Wet", driver.GetState().PropertyValues.Values.Select(v => v.RawValue));
        // The alert is raised as alert.AlertType16, not under its event name AlertAlias01. The wet
        // leak sensor is raised as leak.s1 and shows as Basement Wet.
        Assert.Contains("alert.AlertType16", driver.raised);
        Assert.Contains("leak.s1", driver.raised);
        device.temperature = 104;
        driver.page.update();
        Assert.Equal("40.0°C", driver.value(Protocol.IO_UI_FBCK));
    }
}
