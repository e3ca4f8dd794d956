/*
 * Tests drive the iAqualink extension through a Host built from configuration items, with the stub
 * iAqualinkService acting as the controller on the other end. InitializeAsync saves and removes
 * this machine's trial file, then starts the stub. DisposeAsync disposes the host and the stub,
 * then restores the saved trial file. start builds the Host and, in its setup callback, reaches
 * the driver's client to shorten polling and to capture console text into log. Tests then change
 * the stub's Controller state or set host controls, and wait for the other side to follow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Example;
using SOLNOTEC.BaseClass.EntityModel;
using SOLNOTEC.Devices;
using SOLNOTEC.License;
using SOLNOTEC.SDK;
using SOLNOTEC.SDK.Jandy.iAqualink;
using SOLNOTEC.Support;
using Stubs.iAqualink;
using Xunit;

// The plug-in as the host drives it (example/Host.cs), against the iAqualink stand-in on a free 127.0.0.1 port.
// Each test starts as on a new processor: no trial start is stored yet (this machine's is put back after). The client
// polls every second here.
public class ExtensionTests : IAsyncLifetime
{
    /// <summary>
    /// The key the stub is started with and the key start sends as "apikey" by default; the
    /// empty-key test passes an empty string and then "wrong" instead.
    /// </summary>
    const string key = "test-key";
    /// <summary>
    /// Trial-start file for this extension's licence key, built from LicenseKey's directory and
    /// trial extension each time it is read.
    /// </summary>
    static string trialFile => Path.Combine(LicenseKey.licenseDirectory, Definitions.licenseKey + LicenseKey.trialExtension);

    iAqualinkService service;
    string storedTrial;
    Host host;
    CPLLCiAqualink client;
    readonly List<string> log = new List<string>();

    public async Task InitializeAsync()
    {
        // Read before the delete so DisposeAsync can write it back; null means there was no file,
        // and none is restored.
        storedTrial = File.Exists(trialFile) ? File.ReadAllText(trialFile) : null;
        // With no stored start the licence begins a fresh trial, so the extension is licensed
        // unless a test writes an older start.
        File.Delete(trialFile);
        // Port 0 lets the stub take a free port; its Url is what start passes as "server".
        service = await iAqualinkService.StartAsync(0, key);
    }

    public async Task DisposeAsync()
    {
        // host is null when a test never made one, or when DisposeStopsPolling has already
        // disposed it and cleared the field.
        host?.Dispose();
        await service.DisposeAsync();
        // Removes any start a test wrote, such as the one three hours back, before the saved start
        // is put back.
        File.Delete(trialFile);
        if (storedTrial != null) File.WriteAllText(trialFile, storedTrial);
    }

    /// <summary>
    /// Each extra item is a "name=value" string split on '=': the first part is the id and the
    /// second the value, overriding or adding to server and apikey.
    /// </summary>
    Host start(string apikey = key, params string[] more)
    {
        var items = new Dictionary<string, string> { ["server"] = service.Url, ["apikey"] = apikey };
        foreach (var item in more) items[item.Split('=')[0]] = item.Split('=')[1];
        // The callback gets the driver the Host creates; the private "aqualink" field is read by
        // reflection so tests can poll every second and check isLoaded and isOnline. Console text
        // goes into log under the same lock that logged takes.
        host = new Host(items, driver =>
        {
            client = (CPLLCiAqualink)typeof(Extension).GetField("aqualink", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(driver);
            client.pollingSeconds = 1;
            driver.onConsole = text => { lock (log) log.Add(text); };
        });
        return host;
    }

    /// <summary>
    /// Always uses the valid key, and returns only after WaitFor reports the device available with
    /// at least one control; it fails the test if that never happens.
    /// </summary>
    Host started(params string[] more)
    {
        start(key, more);
        Assert.True(host.WaitFor(() => host.isAvailable && host.Controls().Count > 0));
        return host;
    }

    /// <summary>
    /// Substring match over every captured console line.
    /// </summary>
    bool logged(string text) { lock (log) return log.Any(j => j.Contains(text)); }

    // a command queued after the one under test: once it is through, the earlier one would be too
    void spaPumpOnThrough()
    {
        host.Set("Spa Pump", "true");
        // Waits for both ends: the stub's pump is on, and the host control shows "true" after a
        // poll.
        Assert.True(host.WaitFor(() => service.Controller.SpaPump && host.Find("Spa Pump").Value == "true"));
    }

    [Fact]
    public void OffersItsConfigurationItemsAndTileProperties()
    {
        // No server or key are given; the test reads only the offered item definitions and the
        // tile's values.
        host = new Host(new Dictionary<string, string>());
        var items = host.Configuration.Args.Definition.Items.Select(j => j.Id).ToList();
        // Subset, so the extension may offer more items than these.
        Assert.Subset(items.ToHashSet(), new HashSet<string> { "server", "apikey", "deviceId", "ScreenHome", "ScreenRoom", "TileOnly", "Pin", "Enabled", "LicenseKey" });
        Assert.Equal("iAqualink", host.Value("lblPool"));
        Assert.NotNull(host.Value("uiOnline"));
    }

    [Fact]
    public void AppliedServerAndKeyMakeTheDeviceAvailableWithOneControlPerValue()
    {
        started();
        Assert.Equal("true", host.Find("Pool Pump").Value);
        Assert.Equal("toggle", host.Find("Pool Pump").Kind);
        // The stub starts with the pool pump on and a set point of 82.
        Assert.Equal("82", host.Find("Pool Desired Water Temperature °F").Value);
        Assert.Equal("slider", host.Find("Pool Desired Water Temperature °F").Kind);
        Assert.Equal("drop-down", host.Find("Pool Light Effect").Kind);
        // Fifteen controls, one per value the stub reports.
        Assert.Equal(15, host.Controls().Count);
        // Controls are saved under "SDKDevicePool Keys"; the restart test depends on that saved
        // list.
        Assert.Contains("S|pool_pump|value|Pool Pump", host.Configuration.SavedValues["SDKDevicePool Keys"].Value.StringValue);
    }

    [Fact]
    public void TileStatusLinesAndControlsFollowTheServiceByPolling()
    {
        started();
        // The tile reads water temperature to set point: 78 and 82 at start.
        Assert.Equal("78°F to 82°F", host.Tile);
        service.Controller.PoolHeater = true;
        service.Controller.PoolTemp = 80;
        // Water at 80 and the heater on: the tile gains "<br>Heating", the heater control turns
        // true and a status line reports the change.
        Assert.True(host.WaitFor(() => host.Tile == "80°F to 82°F<br>Heating" && host.Find("Pool Heater").Value == "true"
            && host.StatusLines().Contains("Pool Heater set to: ON")));
        Assert.Contains("Jandy iAqualink 1.0", host.StatusLines());
    }

    [Fact]
    public void ToggleAndSequenceSwitchAPartAtTheService()
    {
        started();
        spaPumpOnThrough();
        // Sequence takes "label STATE" text; the pump was switched on first, so switching it off
        // is a real change at the stub.
        host.Sequence("Spa Pump OFF");
        Assert.True(host.WaitFor(() => !service.Controller.SpaPump && host.Find("Spa Pump").Value == "false"));
    }

    [Fact]
    public void SetPointInRangeIsSentAndOutOfRangeIsNot()
    {
        started();
        host.Set("Pool Desired Water Temperature °F", "86");
        Assert.True(host.WaitFor(() => service.Controller.PoolSetPoint == 86 && host.Find("Pool Desired Water Temperature °F").Value == "86"));
        // 200 is out of range, so it must not be sent. Once the later Spa Pump command has passed,
        // nothing failed and the stub still holds 86.
        host.Set("Pool Desired Water Temperature °F", "200");
        spaPumpOnThrough();
        Assert.False(logged("request failed"));
        Assert.Equal(86, service.Controller.PoolSetPoint);
    }

    [Fact]
    public void OfferedChoiceIsSentAndOneNotOfferedIsNot()
    {
        started();
        host.Set("Pool Light Effect", "Blue");
        // In the stub, "Blue" is light value 2 on Aux[2].
        Assert.True(host.WaitFor(() => service.Controller.Aux[2].Light == 2 && host.Find("Pool Light Effect").Value == "Blue"));
        // "Bl" is not one of the offered choices, so it must stop before the service and must not
        // log "unknown light effect".
        host.Set("Pool Light Effect", "Bl");
        spaPumpOnThrough();
        Assert.False(logged("unknown light effect"));
        Assert.Equal(2, service.Controller.Aux[2].Light);
    }

    [Fact]
    public void RestartRestoresTheSavedControlsBeforeTheServiceAnswers()
    {
        started();
        var before = host.Controls().Select(j => j.Group + " " + j.Label).ToList();
        // An empty server leaves nothing to answer, so the controls compared below can only come
        // from the saved list.
        host.Restart(new Dictionary<string, string> { ["server"] = string.Empty });
        Assert.Equal(before, host.Controls().Select(j => j.Group + " " + j.Label).ToList());
        Assert.False(host.isAvailable);
    }

    [Fact]
    public async Task OnlineOfflineAndOnOffEventsFire()
    {
        started();
        // "Pool Pump On" fires because the stub's pump starts on, while no offline event is
        // expected.
        Assert.True(host.WaitFor(() => host.Fired("iAqualink Online") && host.Fired("Pool Pump On")));
        Assert.False(host.Fired("Pool Pump Offline"));
        spaPumpOnThrough();
        Assert.True(host.WaitFor(() => host.Fired("Spa Pump On")));
        // With the stub stopped, polls get no answer; the host shows the device unavailable and
        // "iAqualink Offline" fires.
        await service.StopAsync();
        Assert.True(host.WaitFor(() => !host.isAvailable && host.Fired("iAqualink Offline")));
    }

    [Fact]
    public void DisabledHidesThePageAndTheTile()
    {
        started();
        // Disabling is also saved: the "Enabled" item becomes "false".
        host.Enable(false);
        Assert.False(host.isPageShown);
        Assert.Equal("hidden", host.Tile);
        Assert.Equal("false", host.Configuration.SavedValues["Enabled"].Value.StringValue);
        host.Enable(true);
        Assert.True(host.isPageShown);
        Assert.Equal("78°F to 82°F", host.Tile);
    }

    [Fact]
    public void PinLocksThePageUntilTheRightPinIsEntered()
    {
        // The PIN is passed as an extra item, so the page starts locked.
        started("Pin=1234");
        Assert.True(host.isLocked);
        host.EnterPin("1111");
        Assert.True(host.isLocked);
        Assert.Equal("Invalid PIN", host.Value(Host.pinGroup + "Message"));
        host.EnterPin("1234");
        Assert.False(host.isLocked);
    }

    [Fact]
    public void UnlicensedStopsUpdatesAndShowsTheDeviceUnavailable()
    {
        started();
        // A start three hours back, applied again, ends the trial while the extension is running.
        File.WriteAllText(trialFile, DateTime.UtcNow.AddHours(-3).ToString("o"));
        host.Apply();
        Assert.False(host.Driver.isLicensed);
        Assert.True(host.WaitFor(() => !host.isAvailable));
        service.Controller.PoolTemp = 70;
        // The device model still follows polling while unlicensed; this waits for its water
        // temperature to reach 70.
        var water = ((SOLNOTECPoolControllerDevice)host.Driver.Device).Capabilities.poolController.pools[0].Capabilities.pool.parts[0].Capabilities.poolPart.value("waterTemperature");
        Assert.True(host.WaitFor(() => water.number == 70));
        // A forced update shows the host controls keep the licensed value of 78.
        host.Driver.onUpdate();
        Assert.Equal("78", host.Find("Pool Water Temperature °F").Value);
    }

    [Fact]
    public void StartAfterTheTrialHasRunOutShowsTheDeviceUnavailable()
    {
        // Written before start, so the extension starts with a trial that has already run out.
        File.WriteAllText(trialFile, DateTime.UtcNow.AddHours(-3).ToString("o"));
        start();
        // The client still loads and reaches the stub; only the licence and the device's
        // availability are false.
        Assert.True(host.WaitFor(() => client.isLoaded && client.isOnline));
        Assert.False(host.Driver.isLicensed);
        Assert.False(host.Driver.Device.isAvailable);
    }

    [Fact]
    public void DebugSwitchTurnsLoggingOnAndOffWhileRunning()
    {
        host = new Host(new Dictionary<string, string>());
        string module = Definitions.namespaceExtension, logFile = Path.Combine(SOLNOTECFile.getSOLNOTECLogger, module + ".log");
        try
        {
            File.Delete(logFile);
            // The debug flag is picked up while running: isTesting follows it without a restart.
            SOLNOTECFile.SetFlag(SOLNOTECFile.getSOLNOTECDirectory, module + SOLNOTECDebugSwitch.flagExtension, true);
            Assert.True(host.WaitFor(() => host.Driver.isTesting));
            // While testing, an apply writes the loading text to the log. After the flag is
            // cleared, a second apply must leave the file's length unchanged.
            host.Apply("deviceId", "on");
            Assert.Contains(Definitions.textLoadingAttributes, File.ReadAllText(logFile));
            SOLNOTECFile.SetFlag(SOLNOTECFile.getSOLNOTECDirectory, module + SOLNOTECDebugSwitch.flagExtension, false);
            Assert.True(host.WaitFor(() => !host.Driver.isTesting));
            long length = new FileInfo(logFile).Length;
            host.Apply("deviceId", "off");
            Assert.Equal(length, new FileInfo(logFile).Length);
        }
        finally
        {
            // Clears the flag even when an assertion failed, so later tests do not log.
            SOLNOTECFile.SetFlag(SOLNOTECFile.getSOLNOTECDirectory, module + SOLNOTECDebugSwitch.flagExtension, false);
        }
    }

    [Fact]
    public void EmptyKeyStartsNothingAndAWrongKeyIsReportedAsInvalidLogin()
    {
        // An empty key makes no controls and logs the iAqualink text. A wrong key then reaches the
        // stub and is logged as an invalid login.
        start(string.Empty);
        Assert.True(logged(Definitions.textiAqualink));
        Assert.Empty(host.Controls());
        host.Apply("apikey", "wrong");
        Assert.True(host.WaitFor(() => logged(Definitions.textInvalidLogin)));
        Assert.False(host.isAvailable);
    }

    [Fact]
    public void DisposeStopsPolling()
    {
        started();
        // The device is kept before Dispose so its value can still be read afterwards.
        var device = (SOLNOTECPoolControllerDevice)host.Driver.Device;
        host.Dispose();
        // Cleared so DisposeAsync does not dispose it again.
        host = null;
        service.Controller.PoolTemp = 70;
        // 2.5 seconds spans two one-second polls, yet the water temperature must stay 78.
        Thread.Sleep(2500);
        Assert.Equal(78, device.Capabilities.poolController.pools[0].Capabilities.pool.parts[0].Capabilities.poolPart.value("waterTemperature").number);
    }
}
