/*
 * Tests build HeaterDriver, a small driver on CPLLCSDKExtension, and reach it through its
 * configuration controller the way a host does. The constructor declares configuration items
 * between beginExtension and endExtension, then adds properties, a change event and an action. The
 * tests apply items, read definitions and state, and execute the action. Each instance takes a
 * fresh GUID-based id as its licence key, and Dispose deletes the trial file that id creates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Crestron.DeviceDrivers.EntityModel.Data;
using Crestron.DeviceDrivers.SDK;
using Crestron.DeviceDrivers.SDK.EntityModel;
using SOLNOTEC.BaseClass;
using SOLNOTEC.License;
using SOLNOTEC.SDK;
using SOLNOTEC.SDK.Host;
using Xunit;
using static Crestron.DeviceDrivers.SDK.EntityModel.DataDrivenConfigurationController;

// A driver built on CPLLCSDKExtension as a driver author builds one, played against the host stand-in.
public class FrameworkCoreTests : IDisposable
{
    /// <summary>
    /// Declares a saved counter "Runs", an IP step, a set point limited to 40–104 in steps of 1, a
    /// mode limited to heat or off, and a setSetPoint action.
    /// </summary>
    class HeaterDriver : CPLLCSDKExtension
    {
        public readonly SOLNOTECProperty<long> setPoint;

        public HeaterDriver(string id) : base(new DriverControllerCreationArgs(), new DriverImplementationResources(),
            new SOLNOTECBaseDevice { Model = "Heater" }, new CPLLCSDKDeviceSettings { isExtension = true, licenseKey = id }, id)
        {
            // Item declarations must sit between beginExtension and endExtension; the override
            // handed to endExtension is the one the host's applies then reach.
            beginExtension(true, false);
            nd.addSaved("Runs", 0L);
            // Adds the "ip" step with address, port, ipuser and ippassword, in the order the first
            // test checks.
            nd.establishIP(string.Empty, 80, string.Empty, string.Empty);
            endExtension(ApplyConfigurationItems);

            Properties["setPointRange"] = new SOLNOTECProperty<DriverEntityValueRange>(this, "setPointRange") { Value = new DriverEntityValueRange(40, 104, 1) };
            Properties["modes"] = new SOLNOTECProperty<IEnumerable<DriverEntityAvailableValue>>(this, "modes")
                { Value = new[] { CPLLCIO.CreateAvailableValue("heat", "Heat"), CPLLCIO.CreateAvailableValue("off", "Off") } };
            Properties["mode"] = new SOLNOTECProperty<string>(this, "mode", avail: "modes") { Value = "off" };
            Properties["setPoint"] = setPoint = new SOLNOTECProperty<long>(this, "setPoint", "setPointRange") { Value = 84 };
            // The event has two names: Heating, which Update(true) raised in the tests, and Idle.
            var heating = new SOLNOTECChangeEvent(this, "Heating", "Heater on", "Idle", "Heater off");
            var set = new SOLNOTECAction(this, "setSetPoint");
            set.AddParameter<long>("value", null, "setPointRange");
            set.Create(true, false);
            // The parameter is stored in setPoint, then the event gets whether it exceeds 84: for
            // example 90 gives true, which raises Heating.
            set.onExecuted += (name, parameters) => heating.Update((setPoint.Value = SOLNOTECAction.getLong(parameters, "value")) > 84);
        }

        protected override ConfigurationItemErrors ApplyConfigurationItems(ApplyConfigurationAction action, string stepId, IDictionary<string, DriverEntityValue?> values)
        {
            base.ApplyConfigurationItems(action, stepId, values);
            // The address is checked only when the base apply recorded no error; "pool.local" does
            // not parse as an IP and is reported as invalid.
            if (eDict.Count == 0 && !IPAddress.TryParse(nd.getString("address"), out _))
                invalidIPAddress();
            return handleApplyConfigurationItemsReturn();
        }
    }

    /// <summary>
    /// A unique id per test object, so trial files and licence state do not collide between tests.
    /// </summary>
    private readonly string id = "test." + Guid.NewGuid().ToString("N");
    private readonly HeaterDriver driver;
    private readonly DelegateDataDrivenConfigurationController host;

    public FrameworkCoreTests()
    {
        driver = new HeaterDriver(id);
        host = (DelegateDataDrivenConfigurationController)driver.ConfigurationController;
    }

    public void Dispose()
    {
        driver.Dispose();
        File.Delete(Path.Combine(LicenseKey.licenseDirectory, id + LicenseKey.trialExtension));
    }

    /// <summary>
    /// Applies the "ip" step with the given address, port 8080 and user "pool"; the port is boxed
    /// as a long to match its item type.
    /// </summary>
    private ConfigurationItemErrors apply(string address) => host.ApplyConfigurationItemValues(ApplyConfigurationAction.Apply, "ip",
        new Dictionary<string, DriverEntityValue?> { ["address"] = new DriverEntityValue(address), ["port"] = new DriverEntityValue((object)8080L), ["ipuser"] = new DriverEntityValue("pool") });

    [Fact]
    public void ConfigurationItemsReachTheHostAndTheirValuesComeBack()
    {
        var steps = host.Args.Definition;
        // The driver's own step, named by its id, comes first, then ip, then license.
        Assert.Equal(new[] { id, "ip", "license" }, steps.Steps.Select(s => s.StepId));
        var items = steps.Items.ToDictionary(i => i.Id);
        Assert.Equal(new[] { "address", "port", "ipuser", "ippassword" }, steps.Steps[1].Items);
        Assert.Equal(("Network address of the device", UsageContexts.UIVisible), (items["address"].Description, items["address"].UsageContext));
        Assert.True(items["ippassword"].Masked);
        Assert.Contains("LicenseKey", steps.Steps[2].Items);

        Assert.Null(apply("127.0.0.1"));
        Assert.Equal(("127.0.0.1", 8080L, "pool"), (driver.nd.getString("address"), driver.nd.getLong("port"), driver.nd.getString("ipuser")));

        driver.nd.storeSaved("Runs", 3L);
        // A value stored by the driver appears in the host's saved values as text.
        Assert.Equal("3", host.SavedValues["Runs"].Value.StringValue);
    }

    [Fact]
    public void BadAddressComesBackAsTheItemsError()
    {
        var errors = apply("pool.local");
        Assert.Equal("Invalid IP Address", Assert.Single(errors.Errors, e => e.Key == "address").Value);
        // The error is also recorded on the driver as _hasError.
        Assert.True(driver._hasError);
    }

    [Fact]
    public void PropertiesReachTheHostAndHostCommandsAndEventsReachTheDriver()
    {
        var definitions = driver.PropertyDefinitions;
        var range = definitions["setPoint"].Definition.TypeDefinition.Range;
        Assert.Equal((40.0, 104.0), (range.Min, range.Max));
        Assert.Equal(new[] { "heat", "off" }, definitions["mode"].Definition.TypeDefinition.AvailableValues.Select(v => v.Key));
        Assert.Equal(84L, driver.GetState().PropertyValues["setPoint"].GetValueAs<long>());

        var raised = new List<string>();
        driver.EventRaised += raised.Add;
        Assert.Equal(new[] { "Heating", "Idle" }, driver.EventDefinitions.Keys);
        // The value is boxed as a long to match the action's long parameter; 90 is above 84, so
        // exactly one Heating event is expected.
        driver.ExecuteCommand("setSetPoint", new Dictionary<string, DriverEntityValue> { ["value"] = new DriverEntityValue((object)90L) });
        Assert.Equal(90L, driver.GetState().PropertyValues["setPoint"].GetValueAs<long>());
        Assert.Equal(new[] { "Heating" }, raised);
    }
}
