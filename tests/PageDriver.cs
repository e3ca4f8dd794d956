/*
 * Wraps one device page in a CPLLCSDKExtension driver and plays the host's part, so page tests can
 * apply configuration, run commands and read properties. The base driver is built first, and then
 * the page is created through the factory with this driver. Page lifecycle methods are found by
 * name and argument count through reflection, so a page that lacks one skips that step. The
 * constructor runs establishAttributes, establishProperties and Link. apply runs the host's
 * configuration step, which reaches ApplyConfigurationItems and the page's retrieve, establish and
 * initialisation steps, and then runs the UI update calls. Dispose removes the trial file and
 * fails the test if the page reported any exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Crestron.DeviceDrivers.EntityModel.Data;
using Crestron.DeviceDrivers.SDK;
using Crestron.DeviceDrivers.SDK.EntityModel;
using SOLNOTEC.BaseClass;
using SOLNOTEC.License;
using SOLNOTEC.SDK;
using SOLNOTEC.SDK.Host;
using Xunit;
using static Crestron.DeviceDrivers.SDK.EntityModel.DataDrivenConfigurationController;

// A driver as a driver author builds one on CPLLCSDKExtension over one device page, run against the host stand-in
// (shared by the device page tests).
class PageDriver : CPLLCSDKExtension
{
    /// <summary>
    /// Declared dynamic because page types differ. It is used only through reflection and
    /// onException.
    /// </summary>
    public readonly dynamic page;
    public readonly List<string> errors = new List<string>();
    public readonly List<string> raised = new List<string>();
    private readonly string id;

    public PageDriver(SOLNOTECBaseDevice device, Func<PageDriver, object> create, Action<CPLLCSDKDeviceSettings> configure = null)
        : this(device, create, settings(configure, "test." + Guid.NewGuid().ToString("N"))) { }

    private PageDriver(SOLNOTECBaseDevice device, Func<PageDriver, object> create, CPLLCSDKDeviceSettings settings)
        : base(new DriverControllerCreationArgs(), new DriverImplementationResources(), device, settings, settings.licenseKey)
    {
        id = settings.licenseKey;
        EventRaised += raised.Add;
        page = create(this);
        // The cast gives the lambda a delegate type, which assignment to a dynamic member needs.
        page.onException = (Action<string, Exception>)((area, e) => errors.Add(area + ": " + e));
        // Hands the page this driver's ApplyConfigurationItems as the apply callback, which is how
        // apply below reaches the page's later steps.
        call("establishAttributes", (DelegateDataDrivenConfigurationController.ApplyConfigurationItemValuesFunc)ApplyConfigurationItems);
        call("establishProperties");
        call("Link");
    }

    // the licence key names the driver's own trial
    private static CPLLCSDKDeviceSettings settings(Action<CPLLCSDKDeviceSettings> configure, string id)
    {
        var s = new CPLLCSDKDeviceSettings { isExtension = true, isDevice = true, hasActions = true, hasEvents = true, hasEnableDisable = true, licenseKey = id };
        configure?.Invoke(s);
        return s;
    }

    // what a page has of the life cycle (the entity-only pages lack the user interface part)
    private void call(string name, params object[] args) =>
        ((object)page).GetType().GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length)?.Invoke((object)page, args);

    protected override ConfigurationItemErrors ApplyConfigurationItems(ApplyConfigurationAction action, string stepId, IDictionary<string, DriverEntityValue?> values)
    {
        // The base class applies the values before the page reads its attributes back and builds
        // actions, events and its initial state.
        base.ApplyConfigurationItems(action, stepId, values);
        call("RetrieveAttributes");
        call("establishActions");
        call("establishEvents");
        call("handleInitialization");
        onEnd(false);
        return handleApplyConfigurationItemsReturn();
    }

    /// <summary>The host applies the driver's step (with the given values) and initialises the page.</summary>
    public ConfigurationItemErrors apply(IDictionary<string, object> values = null)
    {
        // The driver's id is the step id. A null values argument is sent as an empty dictionary,
        // and every value is wrapped in a DriverEntityValue.
        var errors = ((DelegateDataDrivenConfigurationController)ConfigurationController).ApplyConfigurationItemValues(ApplyConfigurationAction.Apply, id,
            (values ?? new Dictionary<string, object>()).ToDictionary(v => v.Key, v => (DriverEntityValue?)new DriverEntityValue(v.Value)));
        call("updateUIInitialize");
        call("updateUI");
        return errors;
    }

    public IEnumerable<string> items => ((DelegateDataDrivenConfigurationController)ConfigurationController).Args.Definition.Items.Select(i => i.Id);

    public object value(string property) => GetState().PropertyValues[property].RawValue;

    /// <summary>
    /// A null value sends no parameters at all. Otherwise the value is sent as a single entry under
    /// parameter, which defaults to "value".
    /// </summary>
    public void run(string command, object value = null, string parameter = "value") =>
        ExecuteCommand(command, value == null ? null : new Dictionary<string, DriverEntityValue> { [parameter] = new DriverEntityValue(value) });

    /// <summary>The page's markup (the string property holding a whole page) parses as XML.</summary>
    public XDocument markup(string property) => XDocument.Parse((string)value(property));

    public override void Dispose()
    {
        call("Dispose");
        base.Dispose();
        // The trial file is deleted after base.Dispose, and the error check comes last, so the
        // cleanup still happens when the assertion fails.
        File.Delete(Path.Combine(LicenseKey.licenseDirectory, id + LicenseKey.trialExtension));
        Assert.Empty(errors);
    }
}
