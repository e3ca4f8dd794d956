/*
 * Collects the fixed names, parameter declarations and command handlers that the capabilities
 * class uses when it registers entities and runs commands. Shade entity names are copied from
 * SOLNOTECApiCons, log format strings sit beside telemetry names and their units, and declaration
 * methods add typed parameters to a SOLNOTECAction. Each command class holds the entity whose
 * delegate it calls. A command reads its argument from the parameter dictionary under the key and
 * type that CachedCommandActions declares, invokes the delegate if one is assigned, and returns
 * null or, for adding an Ethernet device, the delegate's own result.
 */
using System;
using System.Collections.Generic;
using SOLNOTEC.BaseClass.EntityModel;
using Crestron.DeviceDrivers.EntityModel.Data;

namespace SOLNOTEC.SDK.EntityModel
{
    /// <summary>
    /// The names and command helpers that the pieces of the capabilities use: the entity names of
    /// CPLLCSDKCapabilities.Shade.cs, the telemetry names of CPLLCSDKCapabilities.Telemetry.cs, the parameter declarations of
    /// CPLLCSDKCapabilities_MediaStreams.cs, and the command classes of CPLLCSDKCapabilities.PowerAndPlatform.cs.
    /// </summary>
    public partial class CPLLCSDKCapabilities : IDisposable
    {
        /// <summary>
        /// The shade entities (see CPLLCSDKCapabilities.Shade.cs), under their host ids.
        /// </summary>
        private static class Entities
        {
            /// <summary>
            /// Each constant takes its SOLNOTECApiCons value at compile time, because C# inlines
            /// const values into every place that uses them, so a changed value there reaches this
            /// code only after a rebuild. Within a group, a reading, its Range name and its Set
            /// name are separate constants, such as JogTime, JogTimeRange and SetJogTime, and each
            /// is registered under its own name.
            /// </summary>
            public static class AdvancedMotorControls
            {
                public const string JogTime = SOLNOTECApiCons.cxShadeAdvancedMotorControlsJogTime;
                public const string JogTimeRange = SOLNOTECApiCons.cxShadeAdvancedMotorControlsJogTimeRange;
                public const string LockoutTime = SOLNOTECApiCons.cxShadeAdvancedMotorControlsLockoutTime;
                public const string LockoutTimeRange = SOLNOTECApiCons.cxShadeAdvancedMotorControlsLockoutTimeRange;
                public const string MaximumMovementTime = SOLNOTECApiCons.cxShadeAdvancedMotorControlsMaximumMovementTime;
                /// <summary>
                /// MovementTimeRange is the range name that goes with MaximumMovementTime and
                /// SetMaximumMovementTime, even though its name lacks the Maximum prefix.
                /// </summary>
                public const string MovementTimeRange = SOLNOTECApiCons.cxShadeAdvancedMotorControlsMovementTimeRange;
                public const string RemoteSwitchType = SOLNOTECApiCons.cxShadeAdvancedMotorControlsRemoteSwitchType;
                public const string SetJogTime = SOLNOTECApiCons.cxShadeAdvancedMotorControlsSetJogTime;
                public const string SetLockoutTime = SOLNOTECApiCons.cxShadeAdvancedMotorControlsSetLockoutTime;
                public const string SetMaximumMovementTime = SOLNOTECApiCons.cxShadeAdvancedMotorControlsSetMaximumMovementTime;
                public const string SetRemoteSwitchType = SOLNOTECApiCons.cxShadeAdvancedMotorControlsSetRemoteSwitchType;
            }

            public static class ErrorStatus
            {
                public const string FirmwareLoadError = SOLNOTECApiCons.cxShadeErrorStatusFirmwareLoadError;
                public const string FirmwareUpgradeInProgress = SOLNOTECApiCons.cxShadeErrorStatusFirmwareUpgradeInProgress;
                public const string LatchedOvercurrent = SOLNOTECApiCons.cxShadeErrorStatusLatchedOvercurrent;
                public const string MotorCommunicationError = SOLNOTECApiCons.cxShadeErrorStatusMotorCommunicationError;
                public const string MotorDriverOvercurrent = SOLNOTECApiCons.cxShadeErrorStatusMotorDriverOvercurrent;
                public const string MotorDriverOvertemperature = SOLNOTECApiCons.cxShadeErrorStatusMotorDriverOvertemperature;
                public const string MotorDriverOvervoltage = SOLNOTECApiCons.cxShadeErrorStatusMotorDriverOvervoltage;
                public const string MotorDriverUndervoltage = SOLNOTECApiCons.cxShadeErrorStatusMotorDriverUndervoltage;
                public const string ObstacleDetected = SOLNOTECApiCons.cxShadeErrorStatusObstacleDetected;
                public const string OvercurrentProtection = SOLNOTECApiCons.cxShadeErrorStatusOvercurrentProtection;
                public const string ThermalProtection = SOLNOTECApiCons.cxShadeErrorStatusThermalProtection;
                public const string TorqueExceeded = SOLNOTECApiCons.cxShadeErrorStatusTorqueExceeded;
            }

            public static class LimitAutomaticAdjustment
            {
                public const string FindLimits = SOLNOTECApiCons.cxShadeLimitAutomaticAdjustmentFindLimits;
                public const string IsFindingLimits = SOLNOTECApiCons.cxShadeLimitAutomaticAdjustmentIsFindingLimits;
            }

            public static class LimitJog
            {
                public const string Close = SOLNOTECApiCons.cxShadeLimitJogClose;
                public const string Open = SOLNOTECApiCons.cxShadeLimitJogOpen;
            }

            /// <summary>
            /// Open and close limits each have their own set, clear and is-set names, so the two
            /// limits are reported and changed independently of each other.
            /// </summary>
            public static class LimitSettings
            {
                public const string ClearCloseLimit = SOLNOTECApiCons.cxShadeLimitSettingsClearCloseLimit;
                public const string ClearOpenLimit = SOLNOTECApiCons.cxShadeLimitSettingsClearOpenLimit;
                public const string CloseIgnoringLimit = SOLNOTECApiCons.cxShadeLimitSettingsCloseIgnoringLimit;
                public const string IsCloseLimitSet = SOLNOTECApiCons.cxShadeLimitSettingsIsCloseLimitSet;
                public const string IsOpenLimitSet = SOLNOTECApiCons.cxShadeLimitSettingsIsOpenLimitSet;
                public const string OpenDirection = SOLNOTECApiCons.cxShadeLimitSettingsOpenDirection;
                public const string OpenIgnoringLimit = SOLNOTECApiCons.cxShadeLimitSettingsOpenIgnoringLimit;
                public const string SetCloseLimit = SOLNOTECApiCons.cxShadeLimitSettingsSetCloseLimit;
                public const string SetOpenDirection = SOLNOTECApiCons.cxShadeLimitSettingsSetOpenDirection;
                public const string SetOpenLimit = SOLNOTECApiCons.cxShadeLimitSettingsSetOpenLimit;
                public const string StopLimit = SOLNOTECApiCons.cxShadeLimitSettingsStopLimit;
            }

            public static class TiltLimitJog
            {
                public const string TiltDown = SOLNOTECApiCons.cxShadeTiltLimitJogTiltDown;
                public const string TiltUp = SOLNOTECApiCons.cxShadeTiltLimitJogTiltUp;
            }

            /// <summary>
            /// The tilt limits have an upper limit only: there is a set, clear and is-set name for
            /// it but no matching lower-limit names, unlike LimitSettings, which has both an open
            /// and a close limit.
            /// </summary>
            public static class TiltLimitSettings
            {
                public const string ClearUpperLimit = SOLNOTECApiCons.cxShadeTiltLimitSettingsClearUpperLimit;
                public const string IsUpperLimitSet = SOLNOTECApiCons.cxShadeTiltLimitSettingsIsUpperLimitSet;
                public const string SetUpperLimit = SOLNOTECApiCons.cxShadeTiltLimitSettingsSetUpperLimit;
                public const string StartTiltDown = SOLNOTECApiCons.cxShadeTiltLimitSettingsStartTiltDown;
                public const string StartTiltUp = SOLNOTECApiCons.cxShadeTiltLimitSettingsStartTiltUp;
                public const string StopTilt = SOLNOTECApiCons.cxShadeTiltLimitSettingsStopTilt;
            }

            /// <summary>
            /// Position and TiltAmount each come as a value name, a Range name and a Set name, so a
            /// reading, its bounds and its setter are three separate names that have to be kept
            /// together when one of them is renamed.
            /// </summary>
            public static class TiltPosition
            {
                public const string Close = SOLNOTECApiCons.cxShadeTiltPositionClose;
                public const string FullyOpenTiltAmount = SOLNOTECApiCons.cxShadeTiltPositionFullyOpenTiltAmount;
                public const string IsFullyClosed = SOLNOTECApiCons.cxShadeTiltPositionIsFullyClosed;
                public const string IsFullyOpen = SOLNOTECApiCons.cxShadeTiltPositionIsFullyOpen;
                public const string JogClosed = SOLNOTECApiCons.cxShadeTiltPositionJogClosed;
                public const string JogDown = SOLNOTECApiCons.cxShadeTiltPositionJogDown;
                public const string JogOpen = SOLNOTECApiCons.cxShadeTiltPositionJogOpen;
                public const string JogUp = SOLNOTECApiCons.cxShadeTiltPositionJogUp;
                public const string LevelTransition = SOLNOTECApiCons.cxShadeTiltPositionLevelTransition;
                public const string Open = SOLNOTECApiCons.cxShadeTiltPositionOpen;
                public const string Position = SOLNOTECApiCons.cxShadeTiltPositionPosition;
                public const string PositionRange = SOLNOTECApiCons.cxShadeTiltPositionPositionRange;
                public const string SetPosition = SOLNOTECApiCons.cxShadeTiltPositionSetPosition;
                public const string SetTiltAmount = SOLNOTECApiCons.cxShadeTiltPositionSetTiltAmount;
                public const string Stop = SOLNOTECApiCons.cxShadeTiltPositionStop;
                public const string SupportsTiltAtAnyPosition = SOLNOTECApiCons.cxShadeTiltPositionSupportsTiltAtAnyPosition;
                public const string TiltAmount = SOLNOTECApiCons.cxShadeTiltPositionTiltAmount;
                public const string TiltAmountRange = SOLNOTECApiCons.cxShadeTiltPositionTiltAmountRange;
                public const string TiltDown = SOLNOTECApiCons.cxShadeTiltPositionTiltDown;
                public const string TiltUp = SOLNOTECApiCons.cxShadeTiltPositionTiltUp;
            }
        }

        /// <summary>
        /// The format strings are filled with string.Format-style placeholders. Each telemetry name
        /// begins with powerMetering: and is followed by a matching _UNIT constant, so adding a new
        /// reading takes both a name and a unit.
        /// </summary>
        private static class Strings
        {
            public const string CCAPCOMMAND = "Capabilities";
            /// <summary>
            /// Needs four arguments. {0} and {1} form the prefix before the colon, and {2} and {3}
            /// are the values shown as added and removed. string.Format throws a FormatException if
            /// fewer arguments are passed than the highest placeholder needs.
            /// </summary>
            public const string CCAPCHILDRENSTATUS = "{0}({1}): children {2} added, {3} removed";
            /// <summary>
            /// Needs eight arguments, {0} through {7}: the prefix pair, then voltage, amperage,
            /// power, energy, frequency and reset energy, in that order. Passing them in a
            /// different order mislabels the logged values without raising any error.
            /// </summary>
            public const string CCAPPOWERMETER = "{0}({1}): power meter voltage {2}, amperage {3}, power {4}, energy {5}, frequency {6}, reset energy {7}";
            /// <summary>
            /// Needs two arguments: {0} inside the parentheses and {1} after them, for example
            /// "Update(level) 42" when "level" and 42 are passed.
            /// </summary>
            public const string CCAPUPDATE = "Update({0}) {1}";
            public const string INAME_TELEMETRY_VOLTAGE = "powerMetering:voltage";
            public const string INAME_TELEMETRY_VOLTAGE_UNIT = "V";
            public const string INAME_TELEMETRY_AMPERAGE = "powerMetering:amperage";
            public const string INAME_TELEMETRY_AMPERAGE_UNIT = "A";
            public const string INAME_TELEMETRY_POWER = "powerMetering:power";
            public const string INAME_TELEMETRY_POWER_UNIT = "W";
            public const string INAME_TELEMETRY_ENERGY = "powerMetering:energy";
            public const string INAME_TELEMETRY_ENERGY_UNIT = "kWh";
            public const string INAME_TELEMETRY_FREQUENCY = "powerMetering:frequency";
            public const string INAME_TELEMETRY_FREQUENCY_UNIT = "Hz";
            /// <summary>
            /// This is the only command name in the group, and unlike the reading names above it
            /// has no unit constant.
            /// </summary>
            public const string INAME_COMMAND_RESETENERGY = "powerMetering:resetEnergy";
        }

        /// <summary>
        /// Each method declares the parameters of one command by adding them to the given action in
        /// order. The names here are literal strings rather than SOLNOTECApiCons keys, so anything
        /// that reads these parameters back has to use exactly the same spelling and case.
        /// </summary>
        private static class Documentation
        {
            /// <summary>
            /// The location commands and StartEncoding and StopEncoding take four string
            /// parameters. StartDecoding and StopDecoding below take only three, leaving out
            /// destinationLocation.
            /// </summary>
            public static void SetDecodingLocation(SOLNOTECAction action) { action.AddParameter<string>("channelName"); action.AddParameter<string>("streamName"); action.AddParameter<string>("destinationLocation"); action.AddParameter<string>("media"); }
            public static void SetEncoderName(SOLNOTECAction action) { action.AddParameter<string>("name"); }
            public static void SetEncodingLocation(SOLNOTECAction action) { action.AddParameter<string>("channelName"); action.AddParameter<string>("streamName"); action.AddParameter<string>("destinationLocation"); action.AddParameter<string>("media"); }
            public static void StartDecoding(SOLNOTECAction action) { action.AddParameter<string>("channelName"); action.AddParameter<string>("streamName"); action.AddParameter<string>("media"); }
            public static void StartEncoding(SOLNOTECAction action) { action.AddParameter<string>("channelName"); action.AddParameter<string>("streamName"); action.AddParameter<string>("destinationLocation"); action.AddParameter<string>("media"); }
            public static void StopDecoding(SOLNOTECAction action) { action.AddParameter<string>("channelName"); action.AddParameter<string>("streamName"); action.AddParameter<string>("media"); }
            public static void StopEncoding(SOLNOTECAction action) { action.AddParameter<string>("channelName"); action.AddParameter<string>("streamName"); action.AddParameter<string>("destinationLocation"); action.AddParameter<string>("media"); }
            /// <summary>
            /// Number is declared as a string, so a value such as "0123" arrives with its leading
            /// zero. The level setters below use double, the time and timeout setters use long, and
            /// the operation and type setters use their own enum types.
            /// </summary>
            public static void Number(SOLNOTECAction action) { action.AddParameter<string>("number"); }
            public static void SetMaximumLevel(SOLNOTECAction action) { action.AddParameter<double>("level"); }
            public static void SetMinimumLevel(SOLNOTECAction action) { action.AddParameter<double>("level"); }
            public static void SetRaiseLowerTime(SOLNOTECAction action) { action.AddParameter<long>("raiseLowerTime"); }
            public static void SetIndicatorOperation(SOLNOTECAction action) { action.AddParameter<SOLNOTECOccupancySensorConfigurationIndicatorOperation>("operation"); }
            public static void SetProgrammaticTimeout(SOLNOTECAction action) { action.AddParameter<long>("timeout"); }
            public static void SetTimeoutType(SOLNOTECAction action) { action.AddParameter<SOLNOTECOccupancySensorConfigurationTimeoutType>("type"); }

            // Commands without parameters.
            public static void Back(SOLNOTECAction action) { }
            /// <summary>
            /// An empty body adds nothing, so the action has no parameters, yet each command still
            /// gets a method that fits Action&lt;SOLNOTECAction&gt; like the declaring methods
            /// above.
            /// </summary>
            public static void Clear(SOLNOTECAction action) { }
            public static void Down(SOLNOTECAction action) { }
            public static void Exit(SOLNOTECAction action) { }
            public static void Home(SOLNOTECAction action) { }
            public static void Info(SOLNOTECAction action) { }
            public static void Left(SOLNOTECAction action) { }
            public static void Menu(SOLNOTECAction action) { }
            public static void Options(SOLNOTECAction action) { }
            public static void PageDown(SOLNOTECAction action) { }
            public static void PageUp(SOLNOTECAction action) { }
            public static void PopupMenu(SOLNOTECAction action) { }
            public static void Right(SOLNOTECAction action) { }
            public static void Search(SOLNOTECAction action) { }
            public static void Select(SOLNOTECAction action) { }
            public static void Settings(SOLNOTECAction action) { }
            public static void TopMenu(SOLNOTECAction action) { }
            public static void Up(SOLNOTECAction action) { }
            public static void Asterisk(SOLNOTECAction action) { }
            public static void Backspace(SOLNOTECAction action) { }
            public static void Comma(SOLNOTECAction action) { }
            public static void Enter(SOLNOTECAction action) { }
            public static void Hyphen(SOLNOTECAction action) { }
            public static void Period(SOLNOTECAction action) { }
            public static void Pound(SOLNOTECAction action) { }
        }

        /// <summary>
        /// Adapts the ping monitoring entity's delegates to the command form, which takes the
        /// parameter dictionary and returns an object. pingDeviceMonitoring has to be set before
        /// any command runs, because every method dereferences it. If the particular delegate is
        /// unassigned, the null-conditional call skips both the invocation and the evaluation of
        /// its argument, so the parameter is not read at all and the command just returns null.
        /// </summary>
        private sealed class PingDeviceMonitoringCommands
        {
            public SOLNOTECPingDeviceMonitoring pingDeviceMonitoring;
            public CPLLCSDKCapabilities capabilities;
            public object ClearPingTargets(IDictionary<string, DriverEntityValue> parameters) { pingDeviceMonitoring.onClearPingTargets?.Invoke(); return null; }
            public object Disable(IDictionary<string, DriverEntityValue> parameters) { pingDeviceMonitoring.onDisable?.Invoke(); return null; }
            public object Enable(IDictionary<string, DriverEntityValue> parameters) { pingDeviceMonitoring.onEnable?.Invoke(); return null; }
            /// <summary>
            /// SetPingDelay reads cxpTime as a long. SetPingRetries and SetRebootAttempts both read
            /// cxpNumber, so one key carries a different meaning depending on which command is run.
            /// </summary>
            public object SetPingDelay(IDictionary<string, DriverEntityValue> parameters) { pingDeviceMonitoring.onSetPingDelay?.Invoke(getType<long>(parameters, SOLNOTECApiCons.cxpTime)); return null; }
            public object SetPingInterval(IDictionary<string, DriverEntityValue> parameters) { pingDeviceMonitoring.onSetPingInterval?.Invoke(getType<long>(parameters, SOLNOTECApiCons.cxpInterval)); return null; }
            public object SetPingRetries(IDictionary<string, DriverEntityValue> parameters) { pingDeviceMonitoring.onSetPingRetries?.Invoke(getType<long>(parameters, SOLNOTECApiCons.cxpNumber)); return null; }
            /// <summary>
            /// The targets are read in one piece as a List&lt;string&gt; under cxpTargets and
            /// handed to the delegate unchanged.
            /// </summary>
            public object SetPingTargets(IDictionary<string, DriverEntityValue> parameters) { pingDeviceMonitoring.onSetPingTargets?.Invoke(getType<List<string>>(parameters, SOLNOTECApiCons.cxpTargets)); return null; }
            public object SetPingTimeout(IDictionary<string, DriverEntityValue> parameters) { pingDeviceMonitoring.onSetPingTimeout?.Invoke(getType<long>(parameters, SOLNOTECApiCons.cxpTimeout)); return null; }
            public object SetRebootAttempts(IDictionary<string, DriverEntityValue> parameters) { pingDeviceMonitoring.onSetRebootAttempts?.Invoke(getType<long>(parameters, SOLNOTECApiCons.cxpNumber)); return null; }
            /// <summary>
            /// The reboot mode is read under cxpMode as the ping reboot-mode enum, and the power
            /// bank control mode below is read under the same key as a different enum.
            /// </summary>
            public object SetRebootMode(IDictionary<string, DriverEntityValue> parameters) { pingDeviceMonitoring.onSetRebootMode?.Invoke(getType<SOLNOTECPingDeviceMonitoringPingTargetRebootMode>(parameters, SOLNOTECApiCons.cxpMode)); return null; }
        }

        /// <summary>
        /// The power bank commands follow the same pattern. Cycle, on, off and toggle read no
        /// parameters, the control mode is read as an enum under cxpMode, and the cycle delay is
        /// read as a double.
        /// </summary>
        private sealed class PowerBankCommands
        {
            public SOLNOTECPowerBank powerBank;
            public CPLLCSDKCapabilities capabilities;
            public object CyclePower(IDictionary<string, DriverEntityValue> parameters) { powerBank.onCyclePower?.Invoke(); return null; }
            public object Off(IDictionary<string, DriverEntityValue> parameters) { powerBank.onOff?.Invoke(); return null; }
            public object On(IDictionary<string, DriverEntityValue> parameters) { powerBank.onOn?.Invoke(); return null; }
            public object SetControlMode(IDictionary<string, DriverEntityValue> parameters) { powerBank.onSetControlMode?.Invoke(getType<SOLNOTECPowerBankControlMode>(parameters, SOLNOTECApiCons.cxpMode)); return null; }
            /// <summary>
            /// This reads cxpTime as a double, while SetPingDelay reads the same key as a long. The
            /// type depends on the command, not on the key, and it has to match the declaration in
            /// OnSetCyclePowerDelay.
            /// </summary>
            public object SetCyclePowerDelay(IDictionary<string, DriverEntityValue> parameters) { powerBank.onSetCyclePowerDelay?.Invoke(getType<double>(parameters, SOLNOTECApiCons.cxpTime)); return null; }
            public object Toggle(IDictionary<string, DriverEntityValue> parameters) { powerBank.onToggle?.Invoke(); return null; }
        }

        private sealed class PowerBankContainerCommands
        {
            public SOLNOTECPowerBankContainer powerBankContainer;
            public CPLLCSDKCapabilities capabilities;
            /// <summary>
            /// Reads a List&lt;string&gt; under cxpSequence and passes the whole list to the
            /// container's delegate in the order it was received.
            /// </summary>
            public object SetPowerOnSequence(IDictionary<string, DriverEntityValue> parameters) { powerBankContainer.onSetPowerOnSequence?.Invoke(getType<List<string>>(parameters, SOLNOTECApiCons.cxpSequence)); return null; }
        }

        /// <summary>
        /// All five thresholds share the key cxpValue and the type double. Only the delegate
        /// differs, so the command chosen decides which threshold the value sets.
        /// </summary>
        private sealed class PowerFaultsCommands
        {
            public SOLNOTECPowerFaults powerFaults;
            public CPLLCSDKCapabilities capabilities;
            public object SetOverCurrentThreshold(IDictionary<string, DriverEntityValue> parameters) { powerFaults.onSetOverCurrentThreshold?.Invoke(getType<double>(parameters, SOLNOTECApiCons.cxpValue)); return null; }
            public object SetOverHumidityThreshold(IDictionary<string, DriverEntityValue> parameters) { powerFaults.onSetOverHumidityThreshold?.Invoke(getType<double>(parameters, SOLNOTECApiCons.cxpValue)); return null; }
            public object SetOverTemperatureThreshold(IDictionary<string, DriverEntityValue> parameters) { powerFaults.onSetOverTemperatureThreshold?.Invoke(getType<double>(parameters, SOLNOTECApiCons.cxpValue)); return null; }
            public object SetOverVoltageThreshold(IDictionary<string, DriverEntityValue> parameters) { powerFaults.onSetOverVoltageThreshold?.Invoke(getType<double>(parameters, SOLNOTECApiCons.cxpValue)); return null; }
            public object SetUnderVoltageThreshold(IDictionary<string, DriverEntityValue> parameters) { powerFaults.onSetUnderVoltageThreshold?.Invoke(getType<double>(parameters, SOLNOTECApiCons.cxpValue)); return null; }
        }

        /// <summary>
        /// Unlike the ping and power command classes, this class has no capabilities field.
        /// AddDevice returns whatever onAddDevice returns, and when the delegate is unassigned the
        /// null-conditional expression yields null, which is the same result every other command
        /// gives.
        /// </summary>
        private sealed class PlatformEthernetControllerCommands
        {
            public SOLNOTECPlatformEthernetController platformEthernetController;
            /// <summary>
            /// Reads the host string under cxpHost. When a delegate is assigned, its return value
            /// becomes the command's result, for example an identifier for the added device.
            /// </summary>
            public object AddDevice(IDictionary<string, DriverEntityValue> parameters) { return platformEthernetController.onAddDevice?.Invoke(getType<string>(parameters, SOLNOTECApiCons.cxpHost)); }
            /// <summary>
            /// Removal reads cxpDeviceKey rather than the cxpHost used by AddDevice, so the caller
            /// has to supply the key the device is known by, not its host.
            /// </summary>
            public object RemoveDevice(IDictionary<string, DriverEntityValue> parameters) { platformEthernetController.onRemoveDevice?.Invoke(getType<string>(parameters, SOLNOTECApiCons.cxpDeviceKey)); return null; }
        }

        private sealed class PlatformPairingCommands
        {
            public SOLNOTECPlatformPairing platformPairing;
            /// <summary>
            /// Both pairing commands ignore their parameter dictionary and only signal the matching
            /// delegate, returning null either way.
            /// </summary>
            public object DisablePairing(IDictionary<string, DriverEntityValue> parameters) { platformPairing.onDisablePairing?.Invoke(); return null; }
            public object EnablePairing(IDictionary<string, DriverEntityValue> parameters) { platformPairing.onEnablePairing?.Invoke(); return null; }
        }

        private sealed class PlatformWirelessControllerCommands
        {
            public SOLNOTECPlatformWirelessController platformWirelessController;
            /// <summary>
            /// Reads cxpDeviceKey as a string, exactly as the Ethernet removal does, so both
            /// controllers identify a device for removal in the same way.
            /// </summary>
            public object RemoveDevice(IDictionary<string, DriverEntityValue> parameters) { platformWirelessController.onRemoveDevice?.Invoke(getType<string>(parameters, SOLNOTECApiCons.cxpDeviceKey)); return null; }
        }

        /// <summary>
        /// Holds one instance method for each command that takes a parameter, declaring that
        /// parameter, plus static Action&lt;SOLNOTECAction&gt; slots named after the same commands.
        /// Each declaration uses the key and type that the matching command method reads:
        /// OnSetPingDelay adds a long under cxpTime, and SetPingDelay reads a long under cxpTime. A
        /// change to a key or type on one side has to be made on the other side too.
        /// </summary>
        private sealed class CachedCommandActions
        {
            /// <summary>
            /// The On... methods are instance methods, so a delegate bound to one of them needs an
            /// object, and this single shared instance can serve as that object.
            /// </summary>
            public static readonly CachedCommandActions Instance = new CachedCommandActions();
            /// <summary>
            /// These are static fields, shared across all instances rather than stored per object,
            /// and each one is null until something assigns it.
            /// </summary>
            public static Action<SOLNOTECAction> SetPingDelayAction;
            public static Action<SOLNOTECAction> SetPingIntervalAction;
            public static Action<SOLNOTECAction> SetPingRetriesAction;
            public static Action<SOLNOTECAction> SetPingTargetsAction;
            public static Action<SOLNOTECAction> SetPingTimeoutAction;
            public static Action<SOLNOTECAction> SetRebootAttemptsAction;
            public static Action<SOLNOTECAction> SetRebootModeAction;
            public static Action<SOLNOTECAction> SetControlModeAction;
            public static Action<SOLNOTECAction> SetCyclePowerDelayAction;
            public static Action<SOLNOTECAction> SetPowerOnSequenceAction;
            public static Action<SOLNOTECAction> SetOverCurrentThresholdAction;
            public static Action<SOLNOTECAction> SetOverHumidityThresholdAction;
            public static Action<SOLNOTECAction> SetOverTemperatureThresholdAction;
            public static Action<SOLNOTECAction> SetOverVoltageThresholdAction;
            public static Action<SOLNOTECAction> SetUnderVoltageThresholdAction;
            public static Action<SOLNOTECAction> EthernetAddDeviceAction;
            public static Action<SOLNOTECAction> EthernetRemoveDeviceAction;
            public static Action<SOLNOTECAction> WirelessRemoveDeviceAction;
            public void OnSetPingDelay(SOLNOTECAction action) { action.AddParameter<long>(SOLNOTECApiCons.cxpTime); }
            public void OnSetPingInterval(SOLNOTECAction action) { action.AddParameter<long>(SOLNOTECApiCons.cxpInterval); }
            public void OnSetPingRetries(SOLNOTECAction action) { action.AddParameter<long>(SOLNOTECApiCons.cxpNumber); }
            public void OnSetPingTargets(SOLNOTECAction action) { action.AddParameter<List<string>>(SOLNOTECApiCons.cxpTargets); }
            public void OnSetPingTimeout(SOLNOTECAction action) { action.AddParameter<long>(SOLNOTECApiCons.cxpTimeout); }
            /// <summary>
            /// This and OnSetPingRetries both declare cxpNumber as a long, matching the two
            /// commands that read that key.
            /// </summary>
            public void OnSetRebootAttempts(SOLNOTECAction action) { action.AddParameter<long>(SOLNOTECApiCons.cxpNumber); }
            public void OnSetRebootMode(SOLNOTECAction action) { action.AddParameter<SOLNOTECPingDeviceMonitoringPingTargetRebootMode>(SOLNOTECApiCons.cxpMode); }
            public void OnSetControlMode(SOLNOTECAction action) { action.AddParameter<SOLNOTECPowerBankControlMode>(SOLNOTECApiCons.cxpMode); }
            /// <summary>
            /// Declares cxpTime as a double, while OnSetPingDelay above declares the same key as a
            /// long, matching the two different reads of cxpTime.
            /// </summary>
            public void OnSetCyclePowerDelay(SOLNOTECAction action) { action.AddParameter<double>(SOLNOTECApiCons.cxpTime); }
            public void OnSetPowerOnSequence(SOLNOTECAction action) { action.AddParameter<List<string>>(SOLNOTECApiCons.cxpSequence); }
            /// <summary>
            /// The five threshold declarations are identical: each adds a double under cxpValue.
            /// </summary>
            public void OnSetOverCurrentThreshold(SOLNOTECAction action) { action.AddParameter<double>(SOLNOTECApiCons.cxpValue); }
            public void OnSetOverHumidityThreshold(SOLNOTECAction action) { action.AddParameter<double>(SOLNOTECApiCons.cxpValue); }
            public void OnSetOverTemperatureThreshold(SOLNOTECAction action) { action.AddParameter<double>(SOLNOTECApiCons.cxpValue); }
            public void OnSetOverVoltageThreshold(SOLNOTECAction action) { action.AddParameter<double>(SOLNOTECApiCons.cxpValue); }
            public void OnSetUnderVoltageThreshold(SOLNOTECAction action) { action.AddParameter<double>(SOLNOTECApiCons.cxpValue); }
            /// <summary>
            /// The Ethernet add declares cxpHost, and the two removals below declare cxpDeviceKey,
            /// matching what the controller commands read.
            /// </summary>
            public void OnEthernetAddDevice(SOLNOTECAction action) { action.AddParameter<string>(SOLNOTECApiCons.cxpHost); }
            public void OnEthernetRemoveDevice(SOLNOTECAction action) { action.AddParameter<string>(SOLNOTECApiCons.cxpDeviceKey); }
            public void OnWirelessRemoveDevice(SOLNOTECAction action) { action.AddParameter<string>(SOLNOTECApiCons.cxpDeviceKey); }
        }
    }

    /// <summary>
    /// Reads a command's parameter values and gives its result (CPLLCSDKCapabilities.SystemAndCamera.cs).
    /// </summary>
    public static class SOLNOTECActionHelpers
    {
        /// <summary>
        /// Returns null, the same value the command methods above return when they have nothing to
        /// report.
        /// </summary>
        public static object GetResultSuccess() { return null; }

        /// <summary>
        /// Converts a single parameter value to T through DriverEntityValue.GetValueAs&lt;T&gt;. It
        /// does not look up a key, so the caller takes the entry out of the dictionary first.
        /// </summary>
        public static T GetActionValues<T>(DriverEntityValue value) { return value.GetValueAs<T>(); }
    }
}
