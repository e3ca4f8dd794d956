/*
 * Hosts a device driver extension that sets up debug logging and licensing for the module and
 * applies configuration on top of the base class. The constructor builds the debug switch first,
 * because toConsole logs through it. It then copies the testing flag into the settings, sets up
 * the license, and finally starts the debug switch with its handlers. Licensing is skipped for the
 * license manager module, which counts as always licensed; other modules create a LicenseKey whose
 * callback updates isLicensed and raises the licensed or expired hooks. Configuration applies a
 * changed LicenseKey attribute only when eDict is empty.
 */
#region

using System;
using System.Collections.Generic;
using System.Reflection;
using Crestron.DeviceDrivers.EntityModel;
using Crestron.DeviceDrivers.EntityModel.Data;
using Crestron.DeviceDrivers.SDK;
using Crestron.DeviceDrivers.SDK.EntityModel;
using SOLNOTEC.BaseClass;
using SOLNOTEC.License;
using SOLNOTEC.SDK.Extension;
using SOLNOTEC.Support;
using static Crestron.DeviceDrivers.SDK.EntityModel.DataDrivenConfigurationController;
using static Crestron.DeviceDrivers.SDK.EntityModel.DelegateDataDrivenConfigurationController;

#endregion

namespace SOLNOTEC.SDK.Host;

/// <summary>
/// CPLLCSDKExtension
/// </summary>
public class CPLLCSDKExtension : CPLLCSDKExtensionBase
{
    /// <summary>
    /// _license
    /// </summary>
    private LicenseKey _license;

    /// <summary>
    /// _debugSwitch
    /// </summary>
    private SOLNOTECDebugSwitch _debugSwitch;

    /// <summary>
    /// _isLicenseManager
    /// </summary>
    private Boolean _isLicenseManager;

    /// <summary>
    /// CPLLCSDKExtension
    /// </summary>
    /// <param name="args"></param>
    /// <param name="resources"></param>
    /// <param name="device"></param>
    /// <param name="settings"></param>
    /// <param name="module"></param>
    protected CPLLCSDKExtension(DriverControllerCreationArgs args,
                    DriverImplementationResources resources,
                    SOLNOTECBaseDevice? device,
                    CPLLCSDKDeviceSettings settings,
                    string module) : base(args, resources, "solnotec.sdk")
    {
        // Any exception is passed to onException rather than thrown, and the remaining steps are
        // skipped, so fields set later, such as the license key, may stay unset.
        try
        {
            Entity = this;
            Base = this;
            Device = device!;
            Settings = settings;
            _module = module;
            
            // Must come before onConsole is assigned and used, because toConsole logs through this
            // switch.
            setDebugSwitch(new SOLNOTECDebugSwitch(Assembly.GetExecutingAssembly(), module, CPLLCIO.isTesting()));
            
            onConsole = toConsole;

            // Testing state starts from the switch and is mirrored into Settings;
            // onDebuggingChanged keeps both in step later.
            isTesting = GetDebugSwitch().isOn;

            Settings.isTesting = isTesting;
            
            // When the settings have no UI, the UI properties are removed before license and
            // debugging setup.
            if (!Settings.hasUi)
            {
                removePropertiesUI();
            }

            onConsole?.Invoke($"CPLLCSDKExtension -> isTesting={isTesting}");

            establishLicense();
            
            establishDebugging();
        }
        catch (System.Exception ex)
        {
            onException("CPLLCSDKExtension", ex);
        }
    }

    /// <summary>
    /// GetLicenseKey
    /// </summary>
    /// <returns></returns>
    internal LicenseKey GetLicenseKey()
    {
        return _license;
    }

    /// <summary>
    /// setLicenseKey
    /// </summary>
    /// <param name="value"></param>
    internal void setLicenseKey(LicenseKey value)
    {
        _license = value;
    }

    /// <summary>
    /// GetDebugSwitch
    /// </summary>
    /// <returns></returns>
    internal SOLNOTECDebugSwitch GetDebugSwitch()
    {
        return _debugSwitch;
    }

    /// <summary>
    /// setDebugSwitch
    /// </summary>
    /// <param name="value"></param>
    internal void setDebugSwitch(SOLNOTECDebugSwitch value)
    {
        _debugSwitch = value;
    }

    /// <summary>
    /// GetLogger
    /// </summary>
    /// <returns></returns>
    internal SOLNOTECLogger GetLogger()
    {
        return GetDebugSwitch().Logger;
    }

    /// <summary>
    /// isLicenseManager
    /// </summary>
    public Boolean isLicenseManager
    {
        get
        {
            return _isLicenseManager;
        }
    }

    /// <summary>
    /// setIsLicenseManager
    /// </summary>
    /// <param name="value"></param>
    private void setIsLicenseManager(Boolean value)
    {
        _isLicenseManager = value;
    }

    /// <summary>
    /// Dispose
    /// </summary>
    public override void Dispose()
    {
        onConsole?.Invoke("CPLLCSDKExtension -> Dispose");
        // Null-conditional because the license manager module never creates a license key, and
        // either object may be missing if the constructor failed early.
        GetLicenseKey()?.Dispose();
        GetDebugSwitch()?.Dispose();
        base.Dispose();
    }

    /// <summary>
    /// establishDebugging
    /// </summary>
    protected void establishDebugging()
    {
        onConsole?.Invoke("CPLLCSDKExtension -> establishDebugging");
        // Handlers are attached before Start so they are in place when the switch runs; console
        // output is routed only while testing.
        GetDebugSwitch().onException = onException;
        GetDebugSwitch().onConsole = isTesting ? toConsole : null;
        GetDebugSwitch().onChanged = onDebuggingChanged;
        GetDebugSwitch().Start();
    }


    /// <summary>
    /// onDebuggingChanged
    /// </summary>
    /// <param name="on"></param>
    private void onDebuggingChanged(bool on)
    {
        // Propagates the new state to this object, Settings, the switch and nd's console before
        // calling the overridable debuggingChanged hook.
        isTesting = on;
        Settings.isTesting = on;
        GetDebugSwitch().onConsole = on ? toConsole : null;
        onConsole?.Invoke($"CPLLCSDKExtension -> onDebuggingChanged -> isTesting={on} -> (nd != null) = {nd != null}");
        if (nd != null) nd.onConsole = on ? toConsole : null;
        debuggingChanged(on);
    }

    /// <summary>
    /// debuggingChanged
    /// </summary>
    /// <param name="on"></param>
    public virtual void debuggingChanged(bool on)
    {
    }

    /// <summary>
    /// Establish a valid license for this device
    /// </summary>
    protected void establishLicense()
    {
        var moduleName = Assembly.GetExecutingAssembly().GetName().Name;
        // This is an exact assembly name match. The license manager is treated as licensed and
        // creates no LicenseKey, so GetLicenseKey returns null for it.
        setIsLicenseManager(moduleName == "SOLNOTEC.DMModule.License");
        onConsole?.Invoke($"CPLLCSDKExtension -> establishLicense -> module={moduleName} -> isLicenseManager={isLicenseManager}");

        if (isLicenseManager)
        {
            isLicensed = true;
            return;
        }

        // The key ID and bundle are set from Settings before isLicensed is first read.
        setLicenseKey(new LicenseKey(Assembly.GetExecutingAssembly(), 7200));
        GetLicenseKey().setID(Settings.licenseKey);
        GetLicenseKey().setBundle(Settings.licenseBundle);
        isLicensed = GetLicenseKey().isLicensed;
        // The callback is attached after the first read, and licenseOnLicensed compares against
        // that stored value, so only real changes raise the hooks.
        GetLicenseKey().onLicensed = licenseOnLicensed;
    }

    /// <summary>
    /// onEnd
    /// </summary>
    /// <param name="reset"></param>
    public override void onEnd(bool reset)
    {
        onConsole?.Invoke($"CPLLCSDKExtension -> onEnd -> reset={reset} -> isLicensed={isLicensed}");
        base.onEnd(reset);

        // After the base shutdown, an unlicensed device also gets the expired handling.
        if (!isLicensed) onLicenseExpired();
    }

    /// <summary>
    /// ApplyConfigurationItems
    /// </summary>
    /// <param name="action"></param>
    /// <param name="stepId"></param>
    /// <param name="values"></param>
    /// <returns></returns>
    protected override ConfigurationItemErrors ApplyConfigurationItems(ApplyConfigurationAction action, string stepId, IDictionary<string, DriverEntityValue?> values)
    {
        onConsole?.Invoke($"CPLLCSDKExtension -> ApplyConfigurationItems -> action={action} -> stepId={stepId}");
        // The model step skips the base apply and the license check and returns null.
        if (stepId == "model")
        {
            return null!;
        }

        base.ApplyConfigurationItems(action, stepId, values);

        // The key is applied only when eDict is empty and this is not the license manager, which
        // has no LicenseKey.
        if (eDict.Count == 0 && !isLicenseManager)
        {
            bool found = Attributes.ContainsKey("LicenseKey");
            bool changed = found && Attributes["LicenseKey"].Changed;
            if (changed)
            {
                // Only a changed attribute refreshes _licenseKey; otherwise the previously stored
                // key is passed on, with found and changed telling applyKey which case applies.
                _licenseKey = nd.getString("LicenseKey");
            }

            GetLicenseKey().applyKey(found, changed, _licenseKey);
        }

        onConsole?.Invoke("CPLLCSDKExtension -> ApplyConfigurationItems -> DONE");

        return handleApplyConfigurationItemsReturn();
    }

    /// <summary>
    /// establishConfiguration
    /// </summary>
    /// <param name="func"></param>
    protected void establishConfiguration(ApplyConfigurationItemValuesFunc func)
    {
        onConsole?.Invoke($"CPLLCSDKExtension -> establishConfiguration");
        // fillIn runs on the definition items before the controller is built from the same args,
        // and the controller is then shared with nd.
        CPLLCIO.fillIn(nd.Args.Definition.Items);
        ConfigurationController = new DelegateDataDrivenConfigurationController(nd.Args, func, null, null);
        nd.ConfigurationController = ConfigurationController;
    }

    /// <summary>
    /// invalidIPAddress
    /// </summary>
    protected void invalidIPAddress()
    {
        onConsole?.Invoke($"CPLLCSDKExtension -> invalidIPAddress");
        // Each invalid helper hands eDict and nd to CPLLCIO; ApplyConfigurationItems checks eDict
        // before applying the license key.
        CPLLCIO.invalidIPAddress(eDict, nd);
    }

    /// <summary>
    /// invalidUsernamePassword
    /// </summary>
    protected void invalidUsernamePassword()
    {
        onConsole?.Invoke($"CPLLCSDKExtension -> invalidUsernamePassword");
        CPLLCIO.invalidUsernamePassword(eDict, nd);
    }

    /// <summary>
    /// invalidToken
    /// </summary>
    protected void invalidToken()
    {
        onConsole?.Invoke($"CPLLCSDKExtension -> invalidToken");
        CPLLCIO.invalidToken(eDict, nd);
    }

    /// <summary>
    /// invalidURL
    /// </summary>
    protected void invalidURL()
    {
        onConsole?.Invoke($"CPLLCSDKExtension -> invalidURL");
        CPLLCIO.invalidURL(eDict,nd);
    }

    /// <summary>
    /// toConsole
    /// </summary>
    /// <param name="text"></param>
    protected new void toConsole(String text)
    {
        // Hides the base toConsole and logs through the debug switch, so the switch must be set
        // first.
        GetDebugSwitch().Log(text);
    }

    /// <summary>
    /// licenseOnLicensed
    /// </summary>
    private void licenseOnLicensed()
    {
        onConsole?.Invoke($"CPLLCSDKExtension -> licenseOnLicensed -> GetLicenseKey().isLicensed={GetLicenseKey().isLicensed} -> isLicensed={isLicensed}");
        // Repeated callbacks with an unchanged state return early, so hooks fire only on a
        // transition: onIsLicensed when the license is gained, onLicenseExpired when it is lost,
        // then licenseStateChanged either way.
        if (isLicensed == GetLicenseKey().isLicensed) return;
        isLicensed = GetLicenseKey().isLicensed;
        if (isLicensed) onIsLicensed(); else onLicenseExpired();
        licenseStateChanged(isLicensed);
    }
}
