using System.Collections.Generic;
using Crestron.DeviceDrivers.SDK.EntityModel;
using SOLNOTEC.SDK.Extension;

namespace SOLNOTEC.SDK
{
    /// <summary>
    /// What a device page, a widget, a property, an action or an event sees of the driver that owns it.
    /// </summary>
    public interface ICPLLCOwner
    {
        /// <summary>
        /// The entity the host reads properties from and runs commands on
        /// </summary>
        ReflectedAttributeDriverEntity Entity { get; }

        /// <summary>
        /// The driver itself
        /// </summary>
        CPLLCSDKExtensionBase Base { get; }

        /// <summary>
        /// The driver's settings
        /// </summary>
        CPLLCSDKDeviceSettings Settings { get; }

        /// <summary>
        /// The configuration: steps, items, attributes and saved values
        /// </summary>
        CPLLCIO nd { get; }

        /// <summary>
        /// The host's configuration controller
        /// </summary>
        DataDrivenConfigurationController ConfigurationController { get; }

        /// <summary>
        /// Published properties by name
        /// </summary>
        Dictionary<string, ICPLLCProperty> Properties { get; }

        /// <summary>
        /// Published actions by name
        /// </summary>
        Dictionary<string, SOLNOTECAction> Actions { get; }

        /// <summary>
        /// Published events by name
        /// </summary>
        Dictionary<string, SOLNOTECEvent> Events { get; }

        bool isTesting { get; }

        bool isLicensed { get; }

        bool isEnabled { get; set; }

        bool isInitialized { get; set; }

        /// <summary>
        /// True until the host has applied the configuration for the first time
        /// </summary>
        bool initializing { get; }

        /// <summary>
        /// Opens the configuration; items added until endExtension belong to it
        /// </summary>
        /// <param name="doLink">add the driver's step, so items can be added at once</param>
        /// <param name="doClear">start the configuration anew</param>
        void beginExtension(bool doLink = true, bool doClear = false);

        /// <summary>
        /// Closes the configuration and hands the host the function that applies its values
        /// </summary>
        void endExtension(DelegateDataDrivenConfigurationController.ApplyConfigurationItemValuesFunc func);

        /// <summary>
        /// Adds the configuration items the settings prompt for
        /// </summary>
        void standardPromptsExtension();

        /// <summary>
        /// Adds the polling items of the device
        /// </summary>
        void pollingExtension();

        /// <summary>
        /// Starts the actions named with the prefix afresh
        /// </summary>
        void beginActions(string name);

        /// <summary>
        /// Starts the events named with the prefix afresh
        /// </summary>
        void beginEvents(string name);

        void startPolling();

        void stopPolling();
    }
}
