/*
 * Forwards child-entity changes to the extension entity and maps controller ids to child entity
 * ids. It also publishes the power meter's telemetry entries and reset-energy command, then pushes
 * the meter's readings as feedback. _handlePowerMeter and _updateFeedback test the same has*
 * flags, so each value pushed matches an entry that was published. Lookups by name in childDevices
 * back _isPropertyAvailable and _getControllerId.
 */
using SOLNOTEC.BaseClass;
using SOLNOTEC.BaseClass.EntityModel;
using SOLNOTEC.SDK.Extension;
using Crestron.DeviceDrivers.EntityModel;
using Crestron.DeviceDrivers.EntityModel.Data;
using Crestron.DeviceDrivers.SDK.EntityModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SOLNOTEC.SDK.EntityModel
{
    public partial class CPLLCSDKCapabilities : IDisposable
    {
        #region Feature Publishing

        private void _handleChildrenStatusChanged(List<ConfigurableDriverEntity> sdkChildren, List<string> sdkChildrenIDs)
        {
            // Logs both list counts before the lists reach the extension entity; the cast yields
            // null when the extension is not a CPLLCSDKExtensionBase, and then nothing is
            // published.
            onConsole?.Invoke(string.Format(Strings.CCAPCHILDRENSTATUS, Strings.CCAPCOMMAND, Name, sdkChildren.Count, sdkChildrenIDs.Count));
            (GetExtension().Entity as CPLLCSDKExtensionBase)?.publishChildren(sdkChildren, sdkChildrenIDs);
        }

        private List<string> _convertSOLNOTECChildrenIDs(List<string> solnotecChildIDs)
        {
            var childrenIds = new List<string>();
            // A null list is treated as empty, so the result is then an empty list rather than
            // null.
            foreach (string item in solnotecChildIDs ?? new List<string>())
            {
                // The first child with a matching ControllerId wins; for example, "a" owned by a
                // child whose Child.ID is "b" becomes "b".
                var solnotecChild = childDevices.Values.FirstOrDefault(_ => _.ControllerId == item);
                // Ids that no child claims pass through unchanged, so the output always has the
                // same length and order as the input.
                childrenIds.Add(solnotecChild != null ? solnotecChild.Child.ID : item);
            }

            return childrenIds;
        }

        private void _handlePowerMeter(SOLNOTECPowerMeter resource)
        {
            onConsole?.Invoke(string.Format(Strings.CCAPPOWERMETER,
                Strings.CCAPCOMMAND, Name, resource.hasVoltage, resource.hasAmperage, resource.hasPower, resource.hasEnergy, resource.hasFrequency, resource.canResetEnergy));

            if (resource.hasVoltage) { PublishTelemetry<double>(Strings.INAME_TELEMETRY_VOLTAGE, null, null, null, Strings.INAME_TELEMETRY_VOLTAGE_UNIT, null, null); }
            if (resource.hasAmperage) { PublishTelemetry<double>(Strings.INAME_TELEMETRY_AMPERAGE, null, null, null, Strings.INAME_TELEMETRY_AMPERAGE_UNIT, null, null); }
            if (resource.hasPower) { PublishTelemetry<double>(Strings.INAME_TELEMETRY_POWER, null, null, null, Strings.INAME_TELEMETRY_POWER_UNIT, null, null); }
            if (resource.hasEnergy) { PublishTelemetry<double>(Strings.INAME_TELEMETRY_ENERGY, null, null, null, Strings.INAME_TELEMETRY_ENERGY_UNIT, null, null); }
            if (resource.hasFrequency) { PublishTelemetry<double>(Strings.INAME_TELEMETRY_FREQUENCY, null, null, null, Strings.INAME_TELEMETRY_FREQUENCY_UNIT, null, null); }

            // Telemetry entries ignore isPresent, but the reset command is only offered when the
            // meter is present and can reset.
            if (resource.isPresent && resource.canResetEnergy)
            {
                PublishCommand(Strings.INAME_COMMAND_RESETENERGY, null,
                    args =>
                    {
                        // The device is looked up each time the command runs, not when it is
                        // published.
                        var sensorDevice = GetAdvancedDevice() as SOLNOTECSensorDevice;
                        // The meter's own handler takes precedence; with neither a handler nor a
                        // sensor device, the command does nothing and still returns null.
                        if (resource.onResetEnergy != null) { resource.onResetEnergy(); }
                        else if (sensorDevice != null) { sensorDevice.setResetEnergy(); }

                        return null;
                    });
            }
        }

        private void _updateFeedback(SOLNOTECPowerMeter resource)
        {
            onConsole?.Invoke(string.Format(Strings.CCAPUPDATE, Name, "power meter"));

            if (resource.hasVoltage) { PushFeedbackUpdate<double>(Strings.INAME_TELEMETRY_VOLTAGE, resource.voltage); }
            if (resource.hasAmperage) { PushFeedbackUpdate<double>(Strings.INAME_TELEMETRY_AMPERAGE, resource.amperage); }
            if (resource.hasPower) { PushFeedbackUpdate<double>(Strings.INAME_TELEMETRY_POWER, resource.power); }
            if (resource.hasEnergy) { PushFeedbackUpdate<double>(Strings.INAME_TELEMETRY_ENERGY, resource.energy); }
            if (resource.hasFrequency) { PushFeedbackUpdate<double>(Strings.INAME_TELEMETRY_FREQUENCY, resource.frequency); }
        }

        private bool _isPropertyAvailable(string name)
        {
            return childDevices.ContainsKey(name);
        }

        private string _getControllerId(string name)
        {
            // Throws for an unknown name, so check _isPropertyAvailable first; an entry that is
            // not a BaseDriverEntity makes the cast null.
            return (childDevices[name] as BaseDriverEntity).ControllerId;
        }

        #endregion
    }
}
