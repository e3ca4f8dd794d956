/*
 * Each test builds a device's capability objects, wraps them in a device model, links it to a
 * fresh extension hub, and then reads the hub's entity state and runs commands as the host would.
 * Handlers on the capabilities record what reaches the device, and PropertyChanged records what
 * Update pushes back. link collects each exception the model reports, so most tests end by
 * asserting that none came. Areas, zones, parts, pools and banks appear as child entities keyed by
 * controller id and device id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Crestron.DeviceDrivers.EntityModel.Data;
using Crestron.DeviceDrivers.SDK;
using Crestron.DeviceDrivers.SDK.EntityModel;
using SOLNOTEC.BaseClass;
using SOLNOTEC.BaseClass.EntityModel;
using SOLNOTEC.License;
using SOLNOTEC.SDK;
using SOLNOTEC.SDK.EntityModel;
using SOLNOTEC.SDK.Host;
using Xunit;

// The entity-model bridge: device models over devices with several capabilities, on a driver that runs
// within its trial, played against the host stand-in.
public class EntityModelTests : IDisposable
{
    /// <summary>
    /// The test's unique id serves as both entity id and license key, so each test runs its own
    /// trial, whose file Dispose deletes.
    /// </summary>
    class Hub : CPLLCSDKExtension
    {
        public Hub(string id) : base(new DriverControllerCreationArgs(), new DriverImplementationResources(), new SOLNOTECBaseDevice(),
            new CPLLCSDKDeviceSettings { isExtension = true, licenseKey = id }, id) { }
    }

    private readonly string id = "test." + Guid.NewGuid().ToString("N");
    private readonly Hub hub;
    private readonly List<Exception> faults = new List<Exception>();

    public EntityModelTests() { hub = new Hub(id); }

    public void Dispose()
    {
        hub.Dispose();
        File.Delete(Path.Combine(LicenseKey.licenseDirectory, id + LicenseKey.trialExtension));
    }

    /// <summary>
    /// onException is set before Link so that faults raised while linking are collected too.
    /// </summary>
    private T link<T>(T model) where T : CPLLCSDKDeviceModel
    {
        model.onException = (area, ex) => faults.Add(ex);
        model.Link();
        return model;
    }

    /// <summary>
    /// Child keys are ControllerId-deviceId; a nested child, such as a zone under an area, takes
    /// one call per level.
    /// </summary>
    private static ReflectedAttributeDriverEntity child(ReflectedAttributeDriverEntity parent, string deviceId)
        => (ReflectedAttributeDriverEntity)parent.Children[parent.ControllerId + "-" + deviceId].Entity;

    private static DriverEntityValue value(ReflectedAttributeDriverEntity entity, string name) => entity.GetState().PropertyValues[name];

    private static Dictionary<string, DriverEntityValue> parameters(string name, object value) => new Dictionary<string, DriverEntityValue> { [name] = new DriverEntityValue(value) };

    [Fact]
    public void CapabilitiesReachTheHostUnderTheirOwnIdsAndChildrenBecomeEntities()
    {
        var alarm = new SOLNOTECSecuritySystemDevice { ID = "alarm", Name = "Alarm" };
        alarm.Capabilities.devicePower = new SOLNOTECDevicePower();
        alarm.Capabilities.indicatorLight = new SOLNOTECIndicatorLight();
        alarm.Capabilities.securitySystem.customArmingOperations = new List<string> { "Night", "Away" };
        var area = new SOLNOTECSecurityAreaDevice { ID = "area" };
        var zone = new SOLNOTECSecurityZoneDevice { ID = "door" };
        area.Capabilities.securitySystemArea.zones.Add(zone);
        alarm.Capabilities.securitySystemAreaContainer.areas.Add(area);
        var calls = new List<string>();
        alarm.Capabilities.devicePower.onOn = () => calls.Add("power");
        alarm.Capabilities.indicatorLight.onOn = () => calls.Add("light");
        zone.Capabilities.securitySystemZone.onBypass = code => calls.Add("bypass " + code);

        var model = link(new CPLLCSDKDeviceSecuritySystem(hub, alarm));

        // isReady starts false. Custom arming operations are published as available values keyed
        // by the names given, in their order.
        Assert.False(value(hub, "securitySystem:isReady").GetValueAs<bool>());
        Assert.Equal(new[] { "Night", "Away" }, value(hub, "securitySystem:customArmingOperations").GetValueAsList<DriverEntityAvailableValue>().Select(v => v.Key));
        // devicePower:on is only checked to exist and is never run, so power is absent from calls.
        Assert.Contains("devicePower:on", hub.Commands);
        hub.ExecuteCommand("indicatorLight:on");
        var door = child(child(hub, "area"), "door");
        // The password parameter reaches onBypass as its code.
        door.ExecuteCommand("securitySystemZone:bypass", parameters("password", "1234"));
        Assert.Equal(new[] { "light", "bypass 1234" }, calls);

        var pushed = new List<string>();
        hub.PropertyChanged += (name, v) => pushed.Add(name + "=" + v);
        alarm.Capabilities.securitySystem.isReady = true;
        model.Update();
        // Only isReady changed before Update, and exactly that one property is pushed.
        Assert.Equal(new[] { "securitySystem:isReady=true" }, pushed);

        model.Dispose();
        // Disposing the model removes its children from the hub.
        Assert.Empty(hub.Children);
        Assert.Empty(faults);
    }

    [Fact]
    public void PoolAndPowerControllersPublishTheirPartsPoolsAndBanks()
    {
        var controller = new SOLNOTECPoolControllerDevice { ID = "aqualink" };
        var heater = new SOLNOTECPoolPartDevice { ID = "heater" };
        // A number value with range 10..40 and value 28. The host sees the range in the property's
        // type definition.
        var setPoint = heater.Capabilities.poolPart.addValue("setPoint", SOLNOTECPoolValueKind.Number, SOLNOTECPoolPartRenderHint.SetpointTarget, null, true);
        setPoint.range = new SOLNOTECRange { min = 10, max = 40 };
        setPoint.number = 28;
        var mode = heater.Capabilities.poolPart.addValue("mode", SOLNOTECPoolValueKind.Text, SOLNOTECPoolPartRenderHint.OnOff);
        mode.available = new List<string> { "heat", "off" };
        double? sent = null;
        setPoint.onSetNumber = n => sent = n;
        controller.Capabilities.poolController.parts.Add(heater);
        controller.Capabilities.poolController.pools.Add(new SOLNOTECPoolDevice { ID = "spa" });
        link(new CPLLCSDKDevicePoolController(hub, controller));

        var part = child(hub, "heater");
        var range = part.PropertyDefinitions["poolPart:setPoint"].Definition.TypeDefinition.Range;
        Assert.Equal((10.0, 40.0, 28.0), (range.Min.Value, range.Max.Value, value(part, "poolPart:setPoint").GetValueAs<double>()));
        Assert.Equal(new[] { "heat", "off" }, value(part, "poolPart:modeAvailable").GetValueAsList<DriverEntityAvailableValue>().Select(v => v.Key));
        // setSetPoint carries its number in cvValueParameter, and onSetNumber receives 30.5.
        part.ExecuteCommand("poolPart:setSetPoint", parameters(SOLNOTECPoolPartValue.cvValueParameter, 30.5));
        Assert.Equal(30.5, sent);
        Assert.Contains(hub.ControllerId + "-spa", hub.Children.Keys);

        var power = new SOLNOTECPowerControllerDevice { ID = "pdu" };
        power.Capabilities.powerFaults = new SOLNOTECPowerFaults();
        power.Capabilities.powerBankContainer.banks.Add(new SOLNOTECPowerBankDevice { ID = "bank1" });
        var model = link(new CPLLCSDKDevicePowerController(hub, power));
        Assert.Contains(hub.PropertyDefinitions.Keys, name => name.StartsWith("powerFaults:"));
        Assert.Contains(child(hub, "bank1").Commands, name => name.StartsWith("powerBank:"));
        var pushed = new List<string>();
        hub.PropertyChanged += (name, v) => pushed.Add(name + "=" + v);
        power.Capabilities.powerFaults.overCurrentThreshold = 15.5;
        model.Update();
        // Changing one fault threshold and updating pushes exactly one powerFaults property, with
        // the value 15.5.
        Assert.Single(pushed, p => p.StartsWith("powerFaults:") && p.EndsWith("=15.5"));
        Assert.Empty(faults);
    }

    [Fact]
    public void DeviceWithoutPollingStillHandsTheHostItsConfiguration()
    {
        var model = new CPLLCSDKDeviceSecuritySystem(hub, new SOLNOTECSecuritySystemDevice { ID = "alarm" });
        // establishAttributes runs without Link, with a callback that answers null, and the hub
        // still gets a configuration controller.
        model.establishAttributes((action, step, values) => null);
        Assert.NotNull(hub.ConfigurationController);
    }

    [Fact]
    public void CommandWithAValueOfTheWrongKindDoesNotReachTheDevice()
    {
        var controller = new SOLNOTECPoolControllerDevice { ID = "aqualink" };
        var heater = new SOLNOTECPoolPartDevice { ID = "heater" };
        var setPoint = heater.Capabilities.poolPart.addValue("setPoint", SOLNOTECPoolValueKind.Number, SOLNOTECPoolPartRenderHint.SetpointTarget, null, true);
        var sent = false;
        setPoint.onSetNumber = n => sent = true;
        controller.Capabilities.poolController.parts.Add(heater);
        link(new CPLLCSDKDevicePoolController(hub, controller));

        // A string where a number is expected: ExecuteCommand returns null, onSetNumber never
        // runs, and the FormatException reaches onException once.
        var result = child(hub, "heater").ExecuteCommand("poolPart:setSetPoint", parameters(SOLNOTECPoolPartValue.cvValueParameter, "warm"));

        Assert.Null(result);
        Assert.False(sent);
        Assert.IsType<FormatException>(Assert.Single(faults));
    }
}
