/*
 * Adapts one device to the CP-LLC device interface for an owner entity. The owner supplies
 * properties, settings, polling and extension building. Link prepares the availability and enabled
 * properties, fills in device information, links the capabilities, announces the definition,
 * pushes a first Update and starts polling. Update mirrors the device's availability into the
 * IS_AVAILABLE property inside a batched change, and only refreshes information and capabilities
 * while the owner is licensed and the device is available. Dispose stops polling and disposes the
 * capabilities.
 */
#region Using Statements

using System;
using System.Numerics;
using System.Reflection;
using SOLNOTEC.BaseClass;
using SOLNOTEC.BaseClass.EntityModel;
using SOLNOTEC.SDK.Extension;
using SOLNOTEC.SDK.EntityModel.EntityModel;
using SOLNOTEC.SDK.EntityModel.EntityModel.EntityModel;
using Crestron.DeviceDrivers.EntityModel;
using Crestron.DeviceDrivers.EntityModel.Data;
using Crestron.DeviceDrivers.SDK.Data;
using Crestron.DeviceDrivers.SDK.EntityModel;
using Newtonsoft.Json.Linq;

#endregion

namespace SOLNOTEC.SDK.EntityModel
{
    /// <summary>
    /// CP-LLC SDK.
    /// </summary>
    public class CPLLCSDKDeviceModel : ICPLLCDevice
    {
        /// <summary>
        /// Console Callback
        /// </summary>
        public Action<string> onConsole { get { return (owner?.isTesting ?? true) ? _onConsole : null; } set { _onConsole = value; } }
        /// <summary>
        /// The getter returns this callback only while the owner is testing, or while there is no
        /// owner. The field itself keeps whatever was assigned.
        /// </summary>
        private Action<string> _onConsole;

        /// <summary>
        /// Exception Callback
        /// </summary>
        public Action<string, Exception> onException;

        #region Capabilities

        /// <summary>
        /// CP-LLC SDK Capabilities.
        /// </summary>
        public CPLLCSDKCapabilities Capabilities { get; private set; }

        #endregion

        /// <summary>
        /// Device reference.
        /// </summary>
        internal SOLNOTECBaseDevice device { get; set; }

        /// <summary>
        /// Owner reference.
        /// </summary>
        internal ICPLLCOwner owner { get; set; }

        /// <summary>
        /// Settings reference.
        /// </summary>
        internal CPLLCSDKDeviceSettings settings { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="device"></param>
        public CPLLCSDKDeviceModel(ICPLLCOwner owner, SOLNOTECBaseDevice device)
        {
            this.owner = owner;
            settings = owner.Settings;
            this.device = device;
            // The shared owner settings are changed here, so every model built on the same owner
            // reports no UI.
            settings.hasUi = false;

            Capabilities = new CPLLCSDKCapabilities(owner, device);
        }

        #region Methods

        /// <inheritdoc/>
        public void Link()
        {
            onConsole?.Invoke($"{device.Name}:Link");

            try
            {
                // The raw field is passed rather than the onConsole property, so Capabilities
                // receives the callback whether or not the owner is testing.
                Capabilities.onConsole = _onConsole;
                Capabilities.onException = onException;

                // Both properties are added only when absent, so calling Link again keeps the
                // existing entries and values. IS_ENABLED starts as true, and IS_AVAILABLE starts
                // at its default.
                if (!owner.Properties.ContainsKey(DynamicProperty.IS_AVAILABLE))
                    owner.Properties[DynamicProperty.IS_AVAILABLE] = new SOLNOTECProperty<bool>(owner, DynamicProperty.IS_AVAILABLE);
                if (!owner.Properties.ContainsKey(DynamicProperty.IS_ENABLED))
                    owner.Properties[DynamicProperty.IS_ENABLED] = new SOLNOTECProperty<bool>(owner, DynamicProperty.IS_ENABLED) { Value = true };

                establishDeviceInformation();

                Capabilities.Link();

                // The definition-changed event is raised only after the capabilities are linked,
                // so the announced definition includes them.
                owner.Entity.RaiseDefinitionChangedEvent();

                // Update comes before polling starts, so availability is published once before the
                // first poll. If any earlier step throws, the later steps, including polling, are
                // skipped and the failure goes to onException.
                Update();
                owner.startPolling();
            }
            catch (Exception ex)
            {
                onException?.Invoke($"{device.Name}:Link", ex);
            }
        }

        /// <inheritdoc/>
        public void licenseStateChanged(bool state)
        {
            // This relies on the IS_AVAILABLE entry that Link creates. Availability needs both the
            // licence and the device: for example, state true with device.isAvailable false gives
            // false.
            onConsole?.Invoke($"{System.Reflection.MethodBase.GetCurrentMethod().Name}: {device.Name} State {state}");
            ((SOLNOTECProperty<bool>)owner.Properties[DynamicProperty.IS_AVAILABLE]).Value = state && device.isAvailable;
            Capabilities.licenseStateChanged(state);
        }

        /// <inheritdoc/>
        public void RetrieveAttributes()
        {
            onConsole?.Invoke($"{device.Name}:Retrieve Attributes");
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            onConsole?.Invoke($"{device.Name}:Dispose");
            // Polling is stopped before the capabilities are disposed, because disposing clears
            // the capabilities' owner and device references.
            owner.stopPolling();
            Capabilities.Dispose();
        }

        private void establishDeviceInformation()
        {
            // If either Capabilities or deviceInformation is null, the method just logs and
            // returns.
            var info = device.Capabilities?.deviceInformation;
            onConsole?.Invoke($"{System.Reflection.MethodBase.GetCurrentMethod().Name}: {device.Name} (_hasInformation {info != null})");
            if (info == null)
                return;

            // Only blank fields are filled, so values the information already holds are kept. A
            // null device value becomes an empty string, so a field that stays blank after one
            // call is filled again on the next.
            if (String.IsNullOrEmpty(info.manufacturer))
                info.manufacturer = device.Manufacturer ?? String.Empty;
            if (String.IsNullOrEmpty(info.model))
                info.model = device.Model ?? String.Empty;
            if (String.IsNullOrEmpty(info.serialNumber))
                info.serialNumber = device.SerialNumber ?? String.Empty;
        }

        /// <inheritdoc/>
        public void establishAttributes(DelegateDataDrivenConfigurationController.ApplyConfigurationItemValuesFunc func)
        {
            try
            {
                onConsole?.Invoke($"{System.Reflection.MethodBase.GetCurrentMethod().Name}: {device.Name} (Testing {owner.isTesting}) (Model {device.Model}) (ID {device.ID})");
                // Attribute building is bracketed by beginExtension and endExtension. The polling
                // step is added only for devices that report hasPolling, and func is handed to
                // endExtension.
                owner.beginExtension();
                if (device.hasPolling)
                {
                    owner.nd.addStep("Polling");
                    owner.nd.addPolling(device);
                }
                owner.endExtension(func);
            }
            catch (Exception ex)
            {
                onException?.Invoke($"{device.Name}:Establish Attributes", ex);
            }
        }

        /// <inheritdoc/>
        public void establishActions()
        {
            onConsole?.Invoke($"{device.Name}:Establish Actions");
        }

        /// <inheritdoc/>
        public void establishEvents()
        {
            onConsole?.Invoke($"{device.Name}:Establish Events");
        }

        /// <inheritdoc/>
        public void handleInitialization()
        {
            try
            {
                onConsole?.Invoke($"{device.Name}:Handle Initialization");
                // Polling is started here as well as in Link, so either entry point brings polling
                // up.
                owner.startPolling();
            }
            catch (Exception ex)
            {
                onException?.Invoke($"{device.Name}:Handle Initialization", ex);
            }
        }

        /// <inheritdoc/>
        public void Update()
        {
            onConsole?.Invoke($"{MethodBase.GetCurrentMethod().Name}: {device.Name} Owner {owner.isLicensed} Child {device.isAvailable}");

            // When the owner is unlicensed, nothing is touched, not even IS_AVAILABLE. Licence
            // changes set that property themselves through licenseStateChanged.
            if (!owner.isLicensed)
                return;

            try
            {
                // Every property change inside this block is grouped into one batched update.
                // Disposing the tracker ends the batch, including on the early return.
                using (var tracker = owner.Entity.PropertyChangeTracker.StartBatchedUpdate())
                {
                    ((SOLNOTECProperty<bool>)owner.Properties[DynamicProperty.IS_AVAILABLE]).Value = device.isAvailable;

                    // Availability is written before this check, so an unavailable device still
                    // reports false. Information and capabilities are then left unrefreshed until
                    // the device returns.
                    if (!device.isAvailable)
                        return;

                    establishDeviceInformation();

                    Capabilities.Update();
                }
            }
            catch (Exception ex)
            {
                onException?.Invoke($"{device.Name}:Update Entity", ex);
            }
        }

        #endregion
    }
}
