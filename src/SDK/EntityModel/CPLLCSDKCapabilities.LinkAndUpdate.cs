/*
 * Mirrors a device's capability objects into the owner's property and action tables and into child
 * device entities, pushing a value only when it differs from the last one sent. Link walks every
 * set capability field once to create entries, and Update walks the same fields to refresh them
 * and then updates each child device. Every create helper qualifies the name, refuses a name
 * already present in the owner's Properties or Actions, and records it in createdNames. Every
 * update helper ignores unrecorded names and compares a string fingerprint of the new value with
 * the one last stored for that name in sentHashes, so creation must come before updates. Device
 * list properties reconcile childDevices, report additions and removals in one batch, and link new
 * children afterwards, while Dispose removes all children.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using SOLNOTEC.BaseClass;
using SOLNOTEC.BaseClass.EntityModel;
using SOLNOTEC.SDK;
using SOLNOTEC.SDK.Extension;
using Crestron.DeviceDrivers.EntityModel.Data;
using Crestron.DeviceDrivers.SDK.EntityModel;
namespace SOLNOTEC.SDK.EntityModel
{
    public partial class CPLLCSDKCapabilities : IDisposable
    {
        /// <summary>
        /// The getter hands out the stored handler only while the owner's isTesting flag is true,
        /// or when no owner is set yet (the null case falls back to true), so logging is silent in
        /// normal running; the setter always stores the handler.
        /// </summary>
        public Action<string> onConsole
        {
            // Every onConsole?.Invoke call in this class goes through this check, so a cleared
            // testing flag turns off all of its logging without touching consoleHandler.
            get { return (getOwner()?.isTesting ?? true) ? consoleHandler : null; }
            set { consoleHandler = value; }
        }

        /// <summary>
        /// Falls back to an empty string before a device is set, so the log and exception labels
        /// built from Name never throw.
        /// </summary>
        public string Name
        {
            get { return getDevice()?.Name ?? string.Empty; }
        }

        // Internal methods for interacting with outside world..
        internal ICPLLCOwner getOwner() { return owner; }

        /// <summary>
        /// Most helpers below dereference getOwner() without a null check, so the owner has to be
        /// set before Link, Update or any create/update helper runs.
        /// </summary>
        internal void setOwner(ICPLLCOwner value) { owner = value; }

        internal SOLNOTECBaseDevice getDevice() { return device; }

        /// <summary>
        /// Link and Update read getDevice().Capabilities directly; with no device set they throw,
        /// and their catch blocks report the error through onException instead.
        /// </summary>
        internal void setDevice(SOLNOTECBaseDevice value) { device = value; }

        /// <summary>
        /// Calls linkCapability for each capability field that is set, in a fixed order; fields
        /// left null are skipped, so a device only gets entries for the capabilities it actually
        /// carries.
        /// </summary>
        private void linkBaseCapabilities(SOLNOTECCapabilities capabilities)
        {
            onConsole?.Invoke($"{Name}.linkBaseCapabilities()");
            if (capabilities.batteryInformation != null)
                linkCapability(capabilities.batteryInformation);
            if (capabilities.cameraBrightness != null)
                linkCapability(capabilities.cameraBrightness);
            if (capabilities.cameraExposure != null)
                linkCapability(capabilities.cameraExposure);
            if (capabilities.cameraPrivacy != null)
                linkCapability(capabilities.cameraPrivacy);
            if (capabilities.cameraTrackingFraming != null)
                linkCapability(capabilities.cameraTrackingFraming);
            if (capabilities.controlPanel != null)
                linkCapability(capabilities.controlPanel);
            if (capabilities.customCommand != null)
                linkCapability(capabilities.customCommand);
            if (capabilities.deviceAutoPowerOff != null)
                linkCapability(capabilities.deviceAutoPowerOff);
            if (capabilities.deviceComponentLabel != null)
                linkCapability(capabilities.deviceComponentLabel);
            if (capabilities.deviceConfiguration != null)
                linkCapability(capabilities.deviceConfiguration);
            if (capabilities.deviceIdentification != null)
                linkCapability(capabilities.deviceIdentification);
            if (capabilities.deviceInformation != null)
                linkCapability(capabilities.deviceInformation);
            if (capabilities.deviceName != null)
                linkCapability(capabilities.deviceName);
            if (capabilities.devicePower != null)
                linkCapability(capabilities.devicePower);
            if (capabilities.devicePowerSaving != null)
                linkCapability(capabilities.devicePowerSaving);
            if (capabilities.errorIndicator != null)
                linkCapability(capabilities.errorIndicator);
            if (capabilities.imageConfiguration != null)
                linkCapability(capabilities.imageConfiguration);
            if (capabilities.imageFocus != null)
                linkCapability(capabilities.imageFocus);
            if (capabilities.imageZoom != null)
                linkCapability(capabilities.imageZoom);
            if (capabilities.indicatorLight != null)
                linkCapability(capabilities.indicatorLight);
            if (capabilities.lightDimmerConfiguration != null)
                linkCapability(capabilities.lightDimmerConfiguration);
            if (capabilities.mediaContentContext != null)
                linkCapability(capabilities.mediaContentContext);
            if (capabilities.mediaDevice != null)
                linkCapability(capabilities.mediaDevice);
            if (capabilities.mediaSignal != null)
                linkCapability(capabilities.mediaSignal);
            if (capabilities.mediaStream != null)
                linkCapability(capabilities.mediaStream);
            if (capabilities.menuButton != null)
                linkCapability(capabilities.menuButton);
            if (capabilities.networkAdapterInformation != null)
                linkCapability(capabilities.networkAdapterInformation);
            if (capabilities.networkPort != null)
                linkCapability(capabilities.networkPort);
            if (capabilities.networkPortContainer != null)
                linkCapability(capabilities.networkPortContainer);
            if (capabilities.numericKeypad != null)
                linkCapability(capabilities.numericKeypad);
            if (capabilities.occupancySensorConfiguration != null)
                linkCapability(capabilities.occupancySensorConfiguration);
            if (capabilities.pingDeviceMonitoring != null)
                linkCapability(capabilities.pingDeviceMonitoring);
            if (capabilities.platformEthernetController != null)
                linkCapability(capabilities.platformEthernetController);
            if (capabilities.platformPairing != null)
                linkCapability(capabilities.platformPairing);
            if (capabilities.platformWirelessController != null)
                linkCapability(capabilities.platformWirelessController);
            // pool, poolController and poolPart are linked here and again by the dedicated link
            // methods in Link, so both paths run for those three.
            if (capabilities.pool != null)
                linkCapability(capabilities.pool);
            if (capabilities.poolController != null)
                linkCapability(capabilities.poolController);
            if (capabilities.poolPart != null)
                linkCapability(capabilities.poolPart);
            if (capabilities.powerBank != null)
                linkCapability(capabilities.powerBank);
            if (capabilities.powerBankContainer != null)
                linkCapability(capabilities.powerBankContainer);
            if (capabilities.powerFaults != null)
                linkCapability(capabilities.powerFaults);
            if (capabilities.powerOverEthernetPort != null)
                linkCapability(capabilities.powerOverEthernetPort);
            if (capabilities.rebootController != null)
                linkCapability(capabilities.rebootController);
            if (capabilities.reporting != null)
                linkCapability(capabilities.reporting);
            if (capabilities.sceneController != null)
                linkCapability(capabilities.sceneController);
            if (capabilities.schedulingService != null)
                linkCapability(capabilities.schedulingService);
            if (capabilities.securitySystem != null)
                linkCapability(capabilities.securitySystem);
            if (capabilities.securitySystemArea != null)
                linkCapability(capabilities.securitySystemArea);
            if (capabilities.securitySystemAreaContainer != null)
                linkCapability(capabilities.securitySystemAreaContainer);
            if (capabilities.securitySystemZone != null)
                linkCapability(capabilities.securitySystemZone);
            if (capabilities.shadeAdvancedMotorControls != null)
                linkCapability(capabilities.shadeAdvancedMotorControls);
            if (capabilities.shadeErrorStatus != null)
                linkCapability(capabilities.shadeErrorStatus);
            if (capabilities.shadeLimitAutomaticAdjustment != null)
                linkCapability(capabilities.shadeLimitAutomaticAdjustment);
            if (capabilities.shadeLimitJog != null)
                linkCapability(capabilities.shadeLimitJog);
            if (capabilities.shadeLimitSettings != null)
                linkCapability(capabilities.shadeLimitSettings);
            if (capabilities.shadeTiltLimitJog != null)
                linkCapability(capabilities.shadeTiltLimitJog);
            if (capabilities.shadeTiltLimitSettings != null)
                linkCapability(capabilities.shadeTiltLimitSettings);
            if (capabilities.shadeTiltPosition != null)
                linkCapability(capabilities.shadeTiltPosition);
            if (capabilities.signalStrength != null)
                linkCapability(capabilities.signalStrength);
            if (capabilities.softwareUpdate != null)
                linkCapability(capabilities.softwareUpdate);
            if (capabilities.systemDiagnostics != null)
                linkCapability(capabilities.systemDiagnostics);
            if (capabilities.webConfigurable != null)
                linkCapability(capabilities.webConfigurable);
        }

        /// <summary>
        /// Walks the same fields in the same order as linkBaseCapabilities; a capability added to
        /// one list and not the other is either linked but never refreshed, or refreshed without
        /// having been linked.
        /// </summary>
        private void updateBaseCapabilities(SOLNOTECCapabilities capabilities)
        {
            onConsole?.Invoke($"{Name}.updateBaseCapabilities()");
            if (capabilities.batteryInformation != null)
                updateCapability(capabilities.batteryInformation);
            if (capabilities.cameraBrightness != null)
                updateCapability(capabilities.cameraBrightness);
            if (capabilities.cameraExposure != null)
                updateCapability(capabilities.cameraExposure);
            if (capabilities.cameraPrivacy != null)
                updateCapability(capabilities.cameraPrivacy);
            if (capabilities.cameraTrackingFraming != null)
                updateCapability(capabilities.cameraTrackingFraming);
            if (capabilities.controlPanel != null)
                updateCapability(capabilities.controlPanel);
            if (capabilities.customCommand != null)
                updateCapability(capabilities.customCommand);
            if (capabilities.deviceAutoPowerOff != null)
                updateCapability(capabilities.deviceAutoPowerOff);
            if (capabilities.deviceComponentLabel != null)
                updateCapability(capabilities.deviceComponentLabel);
            if (capabilities.deviceConfiguration != null)
                updateCapability(capabilities.deviceConfiguration);
            if (capabilities.deviceIdentification != null)
                updateCapability(capabilities.deviceIdentification);
            if (capabilities.deviceInformation != null)
                updateCapability(capabilities.deviceInformation);
            if (capabilities.deviceName != null)
                updateCapability(capabilities.deviceName);
            if (capabilities.devicePower != null)
                updateCapability(capabilities.devicePower);
            if (capabilities.devicePowerSaving != null)
                updateCapability(capabilities.devicePowerSaving);
            if (capabilities.errorIndicator != null)
                updateCapability(capabilities.errorIndicator);
            if (capabilities.imageConfiguration != null)
                updateCapability(capabilities.imageConfiguration);
            if (capabilities.imageFocus != null)
                updateCapability(capabilities.imageFocus);
            if (capabilities.imageZoom != null)
                updateCapability(capabilities.imageZoom);
            if (capabilities.indicatorLight != null)
                updateCapability(capabilities.indicatorLight);
            if (capabilities.lightDimmerConfiguration != null)
                updateCapability(capabilities.lightDimmerConfiguration);
            if (capabilities.mediaContentContext != null)
                updateCapability(capabilities.mediaContentContext);
            if (capabilities.mediaDevice != null)
                updateCapability(capabilities.mediaDevice);
            if (capabilities.mediaSignal != null)
                updateCapability(capabilities.mediaSignal);
            if (capabilities.mediaStream != null)
                updateCapability(capabilities.mediaStream);
            if (capabilities.menuButton != null)
                updateCapability(capabilities.menuButton);
            if (capabilities.networkAdapterInformation != null)
                updateCapability(capabilities.networkAdapterInformation);
            if (capabilities.networkPort != null)
                updateCapability(capabilities.networkPort);
            if (capabilities.networkPortContainer != null)
                updateCapability(capabilities.networkPortContainer);
            if (capabilities.numericKeypad != null)
                updateCapability(capabilities.numericKeypad);
            if (capabilities.occupancySensorConfiguration != null)
                updateCapability(capabilities.occupancySensorConfiguration);
            if (capabilities.pingDeviceMonitoring != null)
                updateCapability(capabilities.pingDeviceMonitoring);
            if (capabilities.platformEthernetController != null)
                updateCapability(capabilities.platformEthernetController);
            if (capabilities.platformPairing != null)
                updateCapability(capabilities.platformPairing);
            if (capabilities.platformWirelessController != null)
                updateCapability(capabilities.platformWirelessController);
            if (capabilities.pool != null)
                updateCapability(capabilities.pool);
            if (capabilities.poolController != null)
                updateCapability(capabilities.poolController);
            if (capabilities.poolPart != null)
                updateCapability(capabilities.poolPart);
            if (capabilities.powerBank != null)
                updateCapability(capabilities.powerBank);
            if (capabilities.powerBankContainer != null)
                updateCapability(capabilities.powerBankContainer);
            if (capabilities.powerFaults != null)
                updateCapability(capabilities.powerFaults);
            if (capabilities.powerOverEthernetPort != null)
                updateCapability(capabilities.powerOverEthernetPort);
            if (capabilities.rebootController != null)
                updateCapability(capabilities.rebootController);
            if (capabilities.reporting != null)
                updateCapability(capabilities.reporting);
            if (capabilities.sceneController != null)
                updateCapability(capabilities.sceneController);
            if (capabilities.schedulingService != null)
                updateCapability(capabilities.schedulingService);
            if (capabilities.securitySystem != null)
                updateCapability(capabilities.securitySystem);
            if (capabilities.securitySystemArea != null)
                updateCapability(capabilities.securitySystemArea);
            if (capabilities.securitySystemAreaContainer != null)
                updateCapability(capabilities.securitySystemAreaContainer);
            if (capabilities.securitySystemZone != null)
                updateCapability(capabilities.securitySystemZone);
            if (capabilities.shadeAdvancedMotorControls != null)
                updateCapability(capabilities.shadeAdvancedMotorControls);
            if (capabilities.shadeErrorStatus != null)
                updateCapability(capabilities.shadeErrorStatus);
            if (capabilities.shadeLimitAutomaticAdjustment != null)
                updateCapability(capabilities.shadeLimitAutomaticAdjustment);
            if (capabilities.shadeLimitJog != null)
                updateCapability(capabilities.shadeLimitJog);
            if (capabilities.shadeLimitSettings != null)
                updateCapability(capabilities.shadeLimitSettings);
            if (capabilities.shadeTiltLimitJog != null)
                updateCapability(capabilities.shadeTiltLimitJog);
            if (capabilities.shadeTiltLimitSettings != null)
                updateCapability(capabilities.shadeTiltLimitSettings);
            if (capabilities.shadeTiltPosition != null)
                updateCapability(capabilities.shadeTiltPosition);
            if (capabilities.signalStrength != null)
                updateCapability(capabilities.signalStrength);
            if (capabilities.softwareUpdate != null)
                updateCapability(capabilities.softwareUpdate);
            if (capabilities.systemDiagnostics != null)
                updateCapability(capabilities.systemDiagnostics);
            if (capabilities.webConfigurable != null)
                updateCapability(capabilities.webConfigurable);
        }

        /// <summary>
        /// Links the base capabilities first and then the dedicated ones; a null capability set
        /// ends the call quietly, and any exception is reported through onException and not
        /// rethrown, so an exception partway through leaves the remaining capabilities unlinked.
        /// </summary>
        public void Link()
        {
            onConsole?.Invoke($"{Name}.Link()");
            try
            {
                var cap = getDevice().Capabilities;
                if (cap == null)
                    return;
                linkBaseCapabilities(cap);
                // powerMetering is handled only here and is not part of the base list above.
                if (cap.powerMetering != null)
                    linkPowerMeteringCapability(cap.powerMetering);
                if (cap.poolController != null)
                    linkPoolControllerCapability(cap.poolController);
                if (cap.poolPart != null)
                    linkPoolPartCapability(cap.poolPart);
            }
            catch (Exception ex)
            {
                onException?.Invoke($"{Name}.Link()", ex);
            }
        }

        /// <summary>
        /// Refreshes this device's capabilities in the same order Link created them, then updates
        /// every child; an exception stops the pass and is reported, not rethrown.
        /// </summary>
        public void Update()
        {
            onConsole?.Invoke($"{Name}.Update()");
            try
            {
                var cap = getDevice().Capabilities;
                if (cap == null)
                    return;
                updateBaseCapabilities(cap);
                if (cap.powerMetering != null)
                    updatePowerMeteringCapability(cap.powerMetering);
                if (cap.poolController != null)
                    updatePoolControllerCapability(cap.poolController);
                if (cap.poolPart != null)
                    updatePoolPartCapability(cap.poolPart);
                // for children
                foreach (var child in childDevices.Values.ToList())
                {
                    // The testing flag is copied from the owner on every pass, so children follow
                    // changes to it from the next Update on.
                    child.isTesting = getOwner().isTesting;
                    child.Update();
                }
            }
            catch (Exception ex)
            {
                onException?.Invoke($"{Name}.Update()", ex);
            }
        }

        /// <summary>
        /// Only logs and forwards the new state to each child; nothing in this method changes this
        /// object's own properties or actions.
        /// </summary>
        public void licenseStateChanged(bool state)
        {
            onConsole?.Invoke($"Extension({Name}).licenseStateChanged({state})");
            // for children
            foreach (var child in childDevices.Values.ToList())
                child.licenseStateChanged(state);
        }

        /// <summary>
        /// Removes every child entity and reports their controller ids as removed; with no children
        /// it returns before reporting anything, so no empty batch is sent.
        /// </summary>
        public void Dispose()
        {
            onConsole?.Invoke($"Extension({Name}).Dispose({childDevices.Count})");
            if (childDevices.Count == 0)
                return;
            // The controller ids are collected before Remove and Clear, because afterwards the
            // children are no longer reachable.
            var keys = childDevices.Values.Select(c => c.ControllerId).ToList();
            foreach (var child in childDevices.Values)
                child.Remove();
            childDevices.Clear();
            // Reports the removal in one batch with an empty list of additions.
            updateDevices(new List<ConfigurableDriverEntity>(), keys);
        }

        /// <summary>
        /// The first creator of a name wins: a name already in the owner's Properties or Actions is
        /// refused and not recorded, so later update calls for it here are ignored. Recording the
        /// name in createdNames is what allows the update helpers to touch it.
        /// </summary>
        private bool createProperty(string name)
        {
            if (getOwner().Properties.ContainsKey(name) || getOwner().Actions.ContainsKey(name))
                return false;
            createdNames.Add(name);
            return true;
        }

        /// <summary>
        /// Every name-like argument, including the range, relative-range, available-values and
        /// units property names, is qualified so that the created property refers to its companion
        /// properties by their qualified names; the units string itself is passed unchanged.
        /// </summary>
        private void createNumericProperty<T>(string name, string rangeProperty, string relativeRangeProperty, string availableValues, string units,
            string unitsProperty, DriverEntityValueRange range)
        {
            name = qualify(name); rangeProperty = qualify(rangeProperty); relativeRangeProperty = qualify(relativeRangeProperty); availableValues = qualify(availableValues); unitsProperty = qualify(unitsProperty);
            onConsole?.Invoke($"{Name}.createNumericProperty({name})");
            if (!createProperty(name))
                return;
            string itemTypeRef = null;
            // When the key/value type derived from T is an enum or counts as an object, a type
            // definition is registered with the owner and its reference is passed to the property;
            // otherwise itemTypeRef stays null.
            var type = SOLNOTECEntityConvert.keyValueType(typeof(T));
            if (type != null)
            {
                if (type.IsEnum || SOLNOTECEntityConvert.isObject(type))
                    itemTypeRef = SOLNOTECTypeDefinition.FromType(getOwner(), type, null);
            }
            getOwner().Properties[name] = new SOLNOTECProperty<T>(getOwner(), name, rangeProperty, availableValues, units, null, false, true, false, itemTypeRef, relativeRangeProperty,
                unitsProperty, range, null);
        }

        /// <summary>
        /// Creates the property and immediately fills it; because createProperty has just recorded
        /// the name, the first update passes the createdNames check, and the initial fingerprint is
        /// stored so an identical later range is skipped.
        /// </summary>
        private void createRangeProperty(string name, SOLNOTECRange range)
        {
            name = qualify(name);
            onConsole?.Invoke($"{Name}.createRangeProperty({name})");
            if (!createProperty(name))
                return;
            getOwner().Properties[name] = new SOLNOTECProperty<DriverEntityValueRange>(getOwner(), name, null, null, null, null, false, true, false, null, null, null,
                null, null);
            updateRangeProperty(name, range);
        }

        /// <summary>
        /// Same create-then-fill sequence as createRangeProperty, but the stored value is a
        /// relative range built from the range's step only.
        /// </summary>
        private void createRelativeRangeProperty(string name, SOLNOTECRange range)
        {
            name = qualify(name);
            onConsole?.Invoke($"{Name}.createRelativeRangeProperty({name})");
            if (!createProperty(name))
                return;
            getOwner().Properties[name] = new SOLNOTECProperty<DriverEntityValueRelativeRange>(getOwner(), name, null, null, null, null, false, true, false, null, null,
                null, null, null);
            updateRelativeRangeProperty(name, range);
        }

        /// <summary>
        /// Creates a property holding a list of available values and fills it at once from the
        /// given strings.
        /// </summary>
        private void createPropertyList(string name, List<string> values)
        {
            name = qualify(name);
            onConsole?.Invoke($"{Name}.createPropertyList({name})");
            if (!createProperty(name))
                return;
            getOwner().Properties[name] = new SOLNOTECProperty<IEnumerable<DriverEntityAvailableValue>>(getOwner(), name, null, null, null, null, false, true, false, null, null, null, null, null);
            updatePropertyList(name, values);
        }

        /// <summary>
        /// Nothing is created when the name is taken. The optional setup callback configures the
        /// action before onExecute is attached and Create is called, and the action is added to the
        /// owner's Actions only after Create returns.
        /// </summary>
        private void createAction(string name, Action<SOLNOTECAction> setup, Func<IDictionary<string, DriverEntityValue>, object> executor)
        {
            name = qualify(name);
            onConsole?.Invoke($"{Name}.createAction({name})");
            if (!createProperty(name))
                return;
            var action = new SOLNOTECAction(getOwner(), name, null);
            // The raw consoleHandler field is passed here rather than the onConsole getter, so the
            // action receives the handler regardless of the owner's testing flag at this moment.
            action.onConsole = consoleHandler;
            action.onException = onException;
            if (setup != null)
                setup(action);
            // The executor receives only the parameter dictionary; the action name passed by the
            // caller is dropped.
            action.onExecute = (actionName, parameters) => executor(parameters);
            action.Create(false, false);
            getOwner().Actions[name] = action;
        }

        /// <summary>
        /// True only when the owner is licensed and the device reports itself available.
        /// </summary>
        private bool hasProperty() { return getOwner().isLicensed && getDevice().isAvailable; }

        /// <summary>
        /// Reads a typed parameter value by delegating to SOLNOTECAction.getType, so parameter
        /// conversion follows the same rules as the action class.
        /// </summary>
        private static T getType<T>(IDictionary<string, DriverEntityValue> parameters, string key)
        {
            return SOLNOTECAction.getType<T>(parameters, key);
        }

        /// <summary>
        /// Builds a value range from the given bounds with its third argument left null; either
        /// bound may be null.
        /// </summary>
        private static DriverEntityValueRange getRange(double? min, double? max)
        {
            return new DriverEntityValueRange(min, max, null);
        }

        /// <summary>
        /// Names not created through this class are ignored silently. The type check runs before
        /// the fingerprint is stored, so a call with the wrong T is reported as an
        /// InvalidCastException through onException, records nothing, and a later call with the
        /// right type is still sent.
        /// </summary>
        private void updateProperty<T>(string name, T value)
        {
            name = qualify(name);
            if (!createdNames.Contains(name))
                return;
            var property = getOwner().Properties[name] as SOLNOTECProperty<T>;
            if (property == null)
            {
                onException?.Invoke($"{Name}.updateProperty({name})",
                    new InvalidCastException($"{name} does not match {typeof(T).Name}."));
                return;
            }

            // The fingerprint is stored before the value is assigned; if the assignment throws, an
            // identical value is not sent again until it changes.
            if (!shouldUpdate(name, value))
                return;
            property.Value = value;
        }

        /// <summary>
        /// Unlike updateProperty, the fingerprint is stored before the property type is checked,
        /// and a property of another type is skipped without any report.
        /// </summary>
        private void updateRangeProperty(string name, SOLNOTECRange range)
        {
            name = qualify(name);
            if (!createdNames.Contains(name))
                return;
            if (!shouldUpdate(name, range))
                return;
            var property = getOwner().Properties[name] as SOLNOTECProperty<DriverEntityValueRange>;
            if (property != null)
                property.Value = SOLNOTECEntityConvert.toRange(range);
        }

        /// <summary>
        /// Only the step survives into the stored value: a range with step 0.5 becomes a relative
        /// range with step 0.5, while a null range or a step of 0 or less gives a null step.
        /// </summary>
        private void updateRelativeRangeProperty(string name, SOLNOTECRange range)
        {
            name = qualify(name);
            if (!createdNames.Contains(name))
                return;
            if (!shouldUpdate(name, range))
                return;
            double? step = null;
            if (range != null && range.step > 0.0)
                step = range.step;
            var property = getOwner().Properties[name] as SOLNOTECProperty<DriverEntityValueRelativeRange>;
            if (property != null)
                property.Value = new DriverEntityValueRelativeRange(step);
        }

        /// <summary>
        /// A null list is sent as an empty list. Each string is passed as both arguments of
        /// CreateAvailableValue, so ["A", "B"] becomes two entries built from ("A", "A") and ("B",
        /// "B").
        /// </summary>
        private void updatePropertyList(string name, List<string> values)
        {
            name = qualify(name);
            if (!createdNames.Contains(name))
                return;
            if (!shouldUpdate(name, values))
                return;
            var list = new List<DriverEntityAvailableValue>();
            foreach (var value in values ?? new List<string>())
                list.Add(CPLLCIO.CreateAvailableValue(value, value));
            var property = getOwner().Properties[name] as SOLNOTECProperty<IEnumerable<DriverEntityAvailableValue>>;
            if (property != null)
                property.Value = list;
        }

        // Used to check if a property value needs to be updated, and update cache..
        private bool shouldUpdate(string name, object newValue)
        {
            // The first call for a name always returns true; after that, true is returned only
            // when the fingerprint differs from the stored one, and the new fingerprint is then
            // stored at once, before the caller writes the value.
            var hash = hashObject(newValue);
            string oldValue;
            if (sentHashes.TryGetValue(name, out oldValue) && oldValue == hash)
                return false;
            sentHashes[name] = hash;
            return true;
        }

        // Used to determine if a complex structure has changed......
        private static string hashObject(object value)
        {
            // The result is a structural string, not a digest: two values count as unchanged
            // exactly when they flatten to the same text.
            var builder = new StringBuilder();
            appendValue(value, builder, 0);
            return builder.ToString();
        }

        /// <summary>
        /// Depth is counted per nesting level; anything below level 10 is replaced by '~', so a
        /// difference only that deep is not seen as a change.
        /// </summary>
        private static void appendValue(object value, StringBuilder result, int depth)
        {
            if (depth > 10)
            {
                result.Append('~');
                return;
            }

            // A null appends "null" with no trailing separator, so a null and the string "null"
            // give different text ("null" versus "null|").
            if (value == null)
            {
                result.Append("null");
                return;
            }

            var type = value.GetType();
            // Enums and decimal are treated like primitives so that they are written as their own
            // text and not flattened through reflection.
            var isPrimitive = type.IsPrimitive || type.IsEnum || value is decimal;
            if (value is string || isPrimitive)
            {
                // Invariant culture keeps the text stable across locales, so 1.5 is always "1.5|".
                // The trailing '|' keeps adjacent items apart: ["ab", "c"] gives "[ab|c|]" while
                // ["a", "bc"] gives "[a|bc|]".
                result.Append(Convert.ToString(value, CultureInfo.InvariantCulture)).Append('|');
                return;
            }

            // Extra optimization for SOLNOTECRange, so that we don't carry the reflection hit
            var range = value as SOLNOTECRange;
            // A range is compared through its ToString text, so a change is only detected if it
            // shows up in that text.
            if (range != null)
            {
                result.Append(range.ToString()).Append('|');
                return;
            }

            // Extra optimization for device, so that we don't end up hashing a bunch of random stuff from the device..
            var device = value as SOLNOTECBaseDevice;
            // Only the device ID is written, so a device list counts as changed only when its IDs
            // or their order change, not when something inside a device changes.
            if (device != null)
            {
                result.Append(device.ID).Append('|');
                return;
            }

            var dict = value as IDictionary;
            // Dictionaries are checked before IEnumerable because they are enumerable too; keys
            // are written through their ToString, values are flattened recursively, and the text
            // follows the dictionary's enumeration order.
            if (dict != null)
            {
                result.Append('{');
                foreach (DictionaryEntry entry in dict)
                {
                    result.Append(entry.Key).Append(':');
                    appendValue(entry.Value, result, depth + 1);
                }
                result.Append('}');
                return;
            }

            var enumerable = value as IEnumerable;
            // Strings were handled above, so they are never flattened here as sequences of
            // characters; sequences in a different order produce different text.
            if (enumerable != null)
            {
                result.Append('[');
                foreach (var child in enumerable)
                    appendValue(child, result, depth + 1);
                result.Append(']');
                return;
            }

            // General object case, lets flatten its property values
            result.Append('(');
            // Only public readable instance properties without index parameters contribute, taken
            // from getProperties; fields are ignored, and a property getter that throws ends the
            // whole fingerprinting call with that exception.
            foreach (var property in getProperties(type))
                appendValue(property.GetValue(value, null), result, depth + 1);
            result.Append(')');
        }

        /// <summary>
        /// The property list for each type is computed once and cached; the lock guards the static
        /// cache because it is shared by every instance.
        /// </summary>
        private static PropertyInfo[] getProperties(Type type)
        {
            lock (propertyCache)
            {
                PropertyInfo[] properties;
                if (propertyCache.TryGetValue(type, out properties))
                    return properties;
                // Indexers are excluded because they cannot be read without arguments.
                properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                    .ToArray();
                propertyCache[type] = properties;
                return properties;
            }
        }

        #region Device Management

        // Needed for child device management.
        private string getEntityDeviceId(SOLNOTECBaseDevice device) { return $"{getOwner().Entity.ControllerId}-{device.ID}"; }

        /// <summary>
        /// Creates a CSV string-list property for a device list and starts an empty id list for it
        /// in childDeviceIds; the device list passed in is not read here, so updateDevices has to
        /// follow to fill it.
        /// </summary>
        private void createDevices(string name, List<SOLNOTECBaseDevice> value)
        {
            name = qualify(name);
            onConsole?.Invoke($"{Name}.createDevices({name})");
            if (!createProperty(name))
                return;
            getOwner().Properties[name] = new SOLNOTECPropertyList<string>(getOwner(), name, null, DriverEntityValueType.CSV);
            childDeviceIds[name] = new List<string>();
        }

        /// <summary>
        /// The fingerprint of a device list is built from device IDs only, so an unchanged list of
        /// IDs skips the child reconciliation entirely.
        /// </summary>
        private void updateDevices(string name, List<SOLNOTECBaseDevice> devices)
        {
            name = qualify(name);
            if (!createdNames.Contains(name))
                return;
            if (!shouldUpdate(name, devices))
                return;
            onConsole?.Invoke($"{Name}.updateDevices({name}) {devices?.Count ?? 0}");
            // Children are reconciled before the property is written, so the list written next
            // reflects the ids just recorded for this name.
            updateChildDevices(name, devices);
            var property = getOwner().Properties[name] as SOLNOTECPropertyList<string>;
            if (property != null)
                property.Value = childDeviceIds[name].Where(isChildDevice).Select(getChildDeviceKey).ToList();
        }

        /// <summary>
        /// Null entries are dropped and the remaining IDs are stored, without duplicates, as this
        /// name's list. Only IDs with no existing child get a new child; existing children are kept
        /// as they are. Any exception is reported through onException and may leave the
        /// reconciliation half done.
        /// </summary>
        private void updateChildDevices(string name, List<SOLNOTECBaseDevice> deviceList)
            {
                onConsole?.Invoke($"{Name}.updateDevices({name}) {deviceList?.Count ?? 0}");
                try
                {
                    deviceList = (deviceList ?? new List<SOLNOTECBaseDevice>()).Where(d => d != null).ToList();
                    childDeviceIds[name] = deviceList.Select(d => d.ID).Distinct().ToList();
                    var adds = new List<ConfigurableDriverEntity>();
                    var removes = new List<string>();
                    var linkers = new List<CPLLCSDKDeviceChild>();
                    foreach (var device in deviceList)
                    {
                        if (!childDevices.ContainsKey(device.ID))
                        {
                            // When createDevice returns null the device gets no child, but its ID
                            // stays in this name's id list.
                            var child = createDevice(device);
                            if (child != null)
                            {
                                childDevices[device.ID] = child;
                                linkers.Add(child);
                                adds.Add(new ConfigurableDriverEntity(child.ControllerId, child, NoConfigurationController.Instance));
                            }
                        }
                    }
                    // A child survives while any device list property still names it. For example,
                    // if list A holds [1, 2] and list B holds [2], updating A to [1] keeps child
                    // 2, and only updating B to [] as well removes it.
                    var kept = new HashSet<string>(childDeviceIds.Values.SelectMany(l => l));
                    foreach (var key in childDevices.Keys.Where(k => !kept.Contains(k)).ToList())
                    {
                        removes.Add(childDevices[key].ControllerId);
                        childDevices[key].Remove();
                        childDevices.Remove(key);
                    }
                    // Additions and removals are reported in one batch, and only when there is at
                    // least one.
                    if (adds.Count > 0 || removes.Count > 0)
                    {
                        updateDevices(adds, removes);
                    }
                    // New children are linked only after the batch above has reported them.
                    foreach (var linker in linkers)
                        linker.Link();
                }
                catch (Exception ex)
                {
                    onException?.Invoke($"{Name}.updateDevices({name})", ex);
                }
            }

            /// <summary>
            /// Needs the owner's entity to be a CPLLCSDKExtensionBase; otherwise an
            /// InvalidOperationException is reported and null returned, so no child is made. The id
            /// passed to the child joins the owner entity's ControllerId and the device ID with a
            /// hyphen, so controller "X" and device "7" give "X-7".
            /// </summary>
            private CPLLCSDKDeviceChild createDevice(SOLNOTECBaseDevice child)
            {
                onConsole?.Invoke($"{Name}.createDevice({child.ID})");
                var extension = getOwner().Entity as CPLLCSDKExtensionBase;
                if (extension == null)
                {
                    onException?.Invoke($"{Name}.createDevice({child.ID})", new InvalidOperationException("getOwner().Entity is not an CPLLCSDKExtensionBase"));
                    return null;
                }

                var device = new CPLLCSDKDeviceChild(extension, child, getEntityDeviceId(child));
                // As with actions, the raw handler is passed, not the gated onConsole getter, and
                // the child's exceptions are sent to this object's onException.
                device.onConsole = consoleHandler;
                device.onChildException = onException;
                return device;
            }
            #endregion
    }
}
