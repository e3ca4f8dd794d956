using System;
using System.Collections.Generic;
using System.Linq;
using Crestron.DeviceDrivers.EntityModel.Data;
using Crestron.DeviceDrivers.SDK;
using Crestron.DeviceDrivers.SDK.EntityModel;
using Crestron.SimplSharp;
using SOLNOTEC.BaseClass;
using SOLNOTEC.Support;
using static Crestron.DeviceDrivers.SDK.EntityModel.DataDrivenConfigurationController;
using static Crestron.DeviceDrivers.SDK.EntityModel.DelegateDataDrivenConfigurationController;

namespace SOLNOTEC.SDK.Extension
{
    /// <summary>
    /// The host entity that a driver extends. It joins the driver to the host: the configuration items (nd) become the
    /// host's configuration steps, the host's apply reaches ApplyConfigurationItems, and the properties, actions and
    /// events the driver creates are published on this entity.
    /// </summary>
    public class CPLLCSDKExtensionBase : ReflectedAttributeDriverEntity, ICPLLCOwner, IDisposable
    {
        // the page's properties (its markup and whether it shows) and the tile's (icon, label, status)
        private static readonly string[] propertiesUI = { "uiOnline", "uiPool" };
        private static readonly string[] propertiesMain = { "imgPool", "lblPool", "fbbPool", "lblCtrl" };

        private bool hasPropertiesUI = true;
        private readonly object pollingLock = new object();
        private SOLNOTECTimer pollingTimer;

        protected string _module;
        protected string _licenseKey;

        /// <summary>
        /// The last apply of the configuration gave errors
        /// </summary>
        public bool _hasError;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="args">what the host created the driver with</param>
        /// <param name="resources">the host's resources</param>
        /// <param name="id">controller identifier</param>
        protected CPLLCSDKExtensionBase(DriverControllerCreationArgs args, DriverImplementationResources resources, string id)
        {
            Args = args;
            Resources = resources;
            ControllerId = id;
            Entity = this;
            Base = this;
            Settings = new CPLLCSDKDeviceSettings();
            isEnabled = true;
            initializing = true;
        }

        // construction and identity
        public DriverControllerCreationArgs Args { get; }
        public DriverImplementationResources Resources { get; }
        public ReflectedAttributeDriverEntity Entity { get; set; }
        public CPLLCSDKExtensionBase Base { get; set; }
        public SOLNOTECBaseDevice Device { get; set; }
        public CPLLCSDKDeviceSettings Settings { get; set; }

        // state
        public bool isTesting { get; set; }
        public bool isLicensed { get; set; }
        public bool isEnabled { get; set; }
        public bool isInitialized { get; set; }

        /// <summary>
        /// True until the host has applied the configuration for the first time
        /// </summary>
        public bool initializing { get; set; }

        // callbacks
        public Action<string> onConsole { get; set; }

        /// <summary>
        /// Writes to the console
        /// </summary>
        protected void toConsole(string text)
        {
            CrestronConsole.PrintLine(text);
        }

        /// <summary>
        /// Writes an exception to the error log
        /// </summary>
        public virtual void onException(string area, Exception ex)
        {
            ErrorLog.Exception(area, ex);
        }

        // configuration
        public CPLLCIO nd { get; set; }

        /// <summary>
        /// Errors of the current apply, by configuration item
        /// </summary>
        public Dictionary<string, string> eDict { get; } = new Dictionary<string, string>();

        /// <summary>
        /// The configuration values, shared with nd
        /// </summary>
        public Dictionary<string, ICPLLCAttribute> Attributes { get; } = new Dictionary<string, ICPLLCAttribute>();

        public DataDrivenConfigurationController ConfigurationController { get; set; }

        /// <summary>
        /// The host applies a step's values: they reach the attributes
        /// </summary>
        protected virtual ConfigurationItemErrors ApplyConfigurationItems(ApplyConfigurationAction action, string stepId, IDictionary<string, DriverEntityValue?> values)
        {
            onConsole?.Invoke($"CPLLCSDKExtensionBase -> ApplyConfigurationItems -> action={action} -> stepId={stepId}");
            eDict.Clear();
            nd?.Update(values);
            return handleApplyConfigurationItemsReturn();
        }

        /// <summary>
        /// Ends an apply: the errors in eDict go back to the host, or none
        /// </summary>
        protected ConfigurationItemErrors handleApplyConfigurationItemsReturn()
        {
            initializing = false;
            _hasError = eDict.Count > 0;
            if (!_hasError)
            {
                return null;
            }
            ConfigurationItemErrors errors = new ConfigurationItemErrors();
            foreach (KeyValuePair<string, string> error in eDict)
            {
                errors.Errors[error.Key] = error.Value;
            }
            return errors;
        }

        /// <summary>
        /// Opens the configuration; items added until endExtension belong to it
        /// </summary>
        /// <param name="doLink">add the driver's step, so items can be added at once</param>
        /// <param name="doClear">start the configuration anew</param>
        public void beginExtension(bool doLink = true, bool doClear = false)
        {
            onConsole?.Invoke($"CPLLCSDKExtensionBase -> beginExtension -> doLink={doLink} -> doClear={doClear}");
            if (nd == null || doClear)
            {
                Attributes.Clear();
                nd = new CPLLCIO(Attributes, Device?.Model ?? _module, ControllerId, null);
                nd.onConsole = isTesting ? onConsole : null;
                nd.onException = onException;
            }
            if (doLink)
            {
                nd.addStep(_module ?? ControllerId);
            }
        }

        /// <summary>
        /// Closes the configuration (an extension's last step holds its licence key) and hands the host the function
        /// that applies its values
        /// </summary>
        public void endExtension(ApplyConfigurationItemValuesFunc func)
        {
            onConsole?.Invoke("CPLLCSDKExtensionBase -> endExtension");
            if (Settings.isExtension)
            {
                nd.establishLM();
            }
            CPLLCIO.fillIn(nd.Args.Definition.Items);
            ConfigurationController = new DelegateDataDrivenConfigurationController(nd.Args, func, null, null);
            nd.ConfigurationController = ConfigurationController;
        }

        /// <summary>
        /// Adds the configuration items the settings prompt for, with their defaults
        /// </summary>
        public void standardPromptsExtension()
        {
            onConsole?.Invoke("CPLLCSDKExtensionBase -> standardPromptsExtension");
            if (Settings.promptScreen) nd.addScreen(Settings.defHome, Settings.defRoom);
            if (Settings.promptTileOnly) nd.addTileOnly(Settings.defTileOnly);
            if (Settings.promptClick) nd.addClick(Settings.defClick);
            if (Settings.promptFeedback) nd.addFeedback(Settings.defFeedback);
            if (Settings.promptPin) nd.addPinCode();
            if (Settings.promptFields) nd.addControlsTitle(Settings.uiTitle);
            if (Settings.promptIcons)
            {
                nd.addControlsOpen(Settings.iconOpen, Settings.textOpen, Settings.uiOpen, Settings.uiOpenFeedback);
                nd.addControlsClose(Settings.iconClose, Settings.textClose, Settings.uiClose, Settings.uiCloseFeedback);
            }
            if (Settings.promptAuto) nd.addAuto(Settings.textClose);
            if (Settings.promptPolling) pollingExtension();
            if (Settings.isTcp) nd.establishIP(Settings.defHost, Settings.defPort);
        }

        /// <summary>
        /// Adds the polling items of the device
        /// </summary>
        public void pollingExtension()
        {
            nd.addPolling(Device);
        }

        /// <summary>
        /// Starts the actions named with the prefix afresh
        /// </summary>
        public void beginActions(string name)
        {
            foreach (string key in Actions.Keys.Where(k => k.StartsWith(name ?? string.Empty, StringComparison.Ordinal)).ToList())
            {
                SOLNOTECAction.Remove(this, key);
            }
        }

        /// <summary>
        /// Starts the events named with the prefix afresh
        /// </summary>
        public void beginEvents(string name)
        {
            foreach (string key in Events.Keys.Where(k => k.StartsWith(name ?? string.Empty, StringComparison.Ordinal)).ToList())
            {
                SOLNOTECEvent.Remove(this, key);
            }
        }

        // entity model
        public Dictionary<string, ICPLLCProperty> Properties { get; } = new Dictionary<string, ICPLLCProperty>();
        public Dictionary<string, SOLNOTECAction> Actions { get; } = new Dictionary<string, SOLNOTECAction>();
        public Dictionary<string, SOLNOTECEvent> Events { get; } = new Dictionary<string, SOLNOTECEvent>();

        /// <summary>
        /// Creates the page's properties, unless they were removed
        /// </summary>
        public void establishPropertiesUI()
        {
            if (!hasPropertiesUI)
            {
                return;
            }
            foreach (string name in propertiesUI)
            {
                establishProperty(name);
            }
        }

        /// <summary>
        /// Creates the tile's properties
        /// </summary>
        public void establishPropertiesMain()
        {
            foreach (string name in propertiesMain)
            {
                establishProperty(name);
            }
        }

        /// <summary>
        /// A driver without a page: its page properties go and are not created again
        /// </summary>
        public void removePropertiesUI()
        {
            hasPropertiesUI = false;
            foreach (string name in propertiesUI)
            {
                if (Properties.TryGetValue(name, out ICPLLCProperty property))
                {
                    property.Remove();
                    Properties.Remove(name);
                }
            }
        }

        private void establishProperty(string name)
        {
            if (!Properties.ContainsKey(name))
            {
                Properties[name] = new SOLNOTECProperty<string>(this, name);
            }
        }

        /// <summary>
        /// Polls the device at the configured interval while polling is enabled
        /// </summary>
        public void startPolling()
        {
            lock (pollingLock)
            {
                stopPolling();
                long seconds = nd != null && nd.getBool("Polling") ? nd.getLong("PollingSeconds") : 0;
                if (Device == null || seconds <= 0)
                {
                    return;
                }
                pollingTimer = new SOLNOTECTimer(Device.pollingUpdate, seconds, true);
            }
        }

        public void stopPolling()
        {
            lock (pollingLock)
            {
                pollingTimer?.Dispose();
                pollingTimer = null;
            }
        }

        /// <summary>
        /// The host published or took away child entities
        /// </summary>
        public void publishChildren(List<ConfigurableDriverEntity> children, List<string> childrenIds)
        {
            UpdateChildren(children, childrenIds);
        }

        // life cycle
        public virtual void Dispose()
        {
            stopPolling();
        }

        /// <summary>
        /// Ends an apply; with reset the pages initialise their user interface again
        /// </summary>
        public virtual void onEnd(bool reset)
        {
            initializing = false;
            if (reset)
            {
                isInitialized = false;
            }
        }

        public virtual void licenseStateChanged(bool state)
        {
        }

        public virtual void onIsLicensed()
        {
        }

        public virtual void onLicenseExpired()
        {
        }

        /// <summary>
        /// The host initialised the user interface
        /// </summary>
        public virtual void onInitialize()
        {
        }

        /// <summary>
        /// The host refreshes the user interface
        /// </summary>
        public virtual void onUpdate()
        {
        }
    }
}
