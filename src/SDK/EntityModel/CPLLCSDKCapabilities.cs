/*
 * Turns a device's capability objects into entity-model properties and commands. Each
 * CreateCapability overload registers one id for every feature whose has-flag is true, and the
 * matching UpdateCapability overload later sends current values for the same ids. Readable state
 * is registered through Add with a type and, where given, a unit and a Range. Commands are also
 * registered through Add: fixed operations such as on, off or toggle use ActionHandler, and
 * operations that carry a value, such as setName or configure, use PropertyHandler. Update
 * branches repeat the flag tests used at creation, so values go only to ids that the Create
 * overload registered.
 */
using System;
using Crestron.DeviceDrivers.EntityModel;
using Crestron.DeviceDrivers.EntityModel.Data;
using System.Collections.Generic;

namespace SOLNOTEC.SDK.EntityModel
{
	/// <summary>
	/// Instances of this class represent the capabilities of a managed device.
	/// </summary>
	public partial class CPLLCSDKCapabilities : IDisposable
	{
		/// <summary>
		/// A HashSet, so adding a name that is already present still leaves a single entry.
		/// </summary>
		private readonly HashSet<string> createdNames = new HashSet<string>();
		/// <summary>
		/// Keyed by string; assigning through the indexer replaces the value for an existing key,
		/// while Dictionary.Add with a duplicate key throws.
		/// </summary>
		private readonly Dictionary<string, string> sentHashes = new Dictionary<string, string>();
		/// <summary>
		/// Maps one string key to a list of string ids, so a single key can hold many entries,
		/// duplicates included.
		/// </summary>
		private readonly Dictionary<string, List<string>> childDeviceIds = new Dictionary<string, List<string>>();
		private readonly Dictionary<string, CPLLCSDKDeviceChild> childDevices = new Dictionary<string, CPLLCSDKDeviceChild>();
		private Action<string> consoleHandler;
		/// <summary>
		/// Public and assignable by callers; it takes a message string and the Exception it
		/// concerns. Because it is a plain field rather than an event, assigning it replaces any
		/// delegate set before.
		/// </summary>
		public Action<string, Exception> onException;
		private ICPLLCOwner owner;
		private SOLNOTEC.BaseClass.SOLNOTECBaseDevice device;

		/// <summary>
		/// Creates a new instance of the <see cref="CPLLCSDKCapabilities"/> class.
		/// </summary>
		public CPLLCSDKCapabilities(ICPLLCOwner owner, SOLNOTEC.BaseClass.SOLNOTECBaseDevice device)
		{
			// The owner is set before the device, so setDevice runs with the owner already in
			// place.
			setOwner(owner);
			setDevice(device);
		}

		/// <summary>
		/// Create capability for battery information systemt information.
		/// </summary>
		/// <param name="capability">The battery information systemt information being updated.</param>
		private void CreateCapability(SOLNOTEC.BaseClass.EntityModel.SOLNOTECBatteryInformation capability)
		{
			// The log line joins Name with the capability key; a Name of Panel gives "Creating
			// capability Panel.batteryInformation". The null-conditional call skips logging when
			// no console delegate is set.
			onConsole?.Invoke($"Creating capability " + Name + $".batteryInformation");

			// Each feature is registered only when its has-flag is true, so features the device
			// lacks get no id at all.
			if(capability.hasBatteryCount)
			{
				// Only a minimum of 0 is given, so the count has no declared upper bound.
				Add<long>("batteryCount", range : Range(min: 0));
			}
			if(capability.hasBatterySize)
			{
				// The property is typed by the battery-size enum itself rather than by a string
				// list of allowed values.
				Add<SOLNOTEC.BaseClass.EntityModel.SOLNOTECBatteryInformationBatterySize>("batterySize");
			}
			if(capability.hasCustomBatterySize)
			{
				Add<string>("customBatterySize");
			}
			if(capability.hasCycles)
			{
				Add<long>("cycles", range : Range(min: 0));
			}
			if(capability.hasHealth)
			{
				// Declared as a percentage with range 0 to 100, so a value of 85 reads as 85 %.
				Add<long>("health", unit : "%", range : Range(min: 0, max: 100));
			}
			if(capability.hasIsCharging)
			{
				Add<bool>("isCharging");
			}
			if(capability.hasIsRechargeable)
			{
				Add<bool>("isRechargeable");
			}
			if(capability.hasLevel)
			{
				Add<long>("level", unit : "%", range : Range(min: 0, max: 100));
			}
			if(capability.hasRemainingTimeToEmpty)
			{
				// Declared in the unit string "s" with a minimum of 0 and no maximum.
				Add<long>("remainingTimeToEmpty", unit : "s", range : Range(min: 0));
			}
			if(capability.hasState)
			{
				Add<SOLNOTEC.BaseClass.EntityModel.SOLNOTECBatteryInformationBatteryState>("state");
			}
		}

		/// <summary>
		/// Update battery information systemt information
		/// </summary>
		/// <param name="capability">The battery information systemt information being updated.</param>
		private void UpdateCapability(SOLNOTEC.BaseClass.EntityModel.SOLNOTECBatteryInformation capability)
		{
			onConsole?.Invoke($"Updating capability " + Name + $".batteryInformation");


			// Each branch repeats the flag test from CreateCapability, so only ids registered
			// there receive values.
			if(capability.hasBatteryCount)
			{
				Update("batteryCount", capability.batteryCount);
			}
			if(capability.hasBatterySize)
			{
				Update("batterySize", capability.batterySize);
			}
			if(capability.hasCustomBatterySize)
			{
				Update("customBatterySize", capability.customBatterySize);
			}
			if(capability.hasCycles)
			{
				Update("cycles", capability.cycles);
			}
			if(capability.hasHealth)
			{
				Update("health", capability.health);
			}
			if(capability.hasIsCharging)
			{
				Update("isCharging", capability.isCharging);
			}
			if(capability.hasIsRechargeable)
			{
				Update("isRechargeable", capability.isRechargeable);
			}
			if(capability.hasLevel)
			{
				Update("level", capability.level);
			}
			if(capability.hasRemainingTimeToEmpty)
			{
				Update("remainingTimeToEmpty", capability.remainingTimeToEmpty);
			}
			if(capability.hasState)
			{
				Update("state", capability.state);
			}
		}


		/// <summary>
		/// Static, so one cache keyed by runtime Type is shared by every instance of the class.
		/// </summary>
		private static readonly Dictionary<Type, System.Reflection.PropertyInfo[]> propertyCache = new Dictionary<Type, System.Reflection.PropertyInfo[]>();


		/// <summary>
		/// Create capability for control panel.
		/// </summary>
		/// <param name="capability">The control panel being updated.</param>
		private void CreateCapability(SOLNOTEC.BaseClass.EntityModel.SOLNOTECControlPanel capability)
		{
			onConsole?.Invoke($"Creating capability " + Name + $".controlPanel");

			if(capability.hasIsPanelLocked)
			{
				Add<bool>("isPanelLocked");
			}
			if(capability.hasDisablePanelLock)
			{
				// The lock commands carry no value and therefore use ActionHandler.
				Add(id: "disablePanelLock", handler: ActionHandler);
			}
			if(capability.hasEnablePanelLock)
			{
				Add(id: "enablePanelLock", handler: ActionHandler);
			}
		}

		/// <summary>
		/// Update control panel
		/// </summary>
		/// <param name="capability">The control panel being updated.</param>
		private void UpdateCapability(SOLNOTEC.BaseClass.EntityModel.SOLNOTECControlPanel capability)
		{
			onConsole?.Invoke($"Updating capability " + Name + $".controlPanel");


			// Only isPanelLocked holds state; the two lock commands are registered once and have
			// nothing to refresh.
			if(capability.hasIsPanelLocked)
			{
				Update("isPanelLocked", capability.isPanelLocked);
			}
		}

		/// <summary>
		/// Create capability for custom command.
		/// </summary>
		/// <param name="capability">The custom command being updated.</param>
		private void CreateCapability(SOLNOTEC.BaseClass.EntityModel.SOLNOTECCustomCommand capability)
		{
			onConsole?.Invoke($"Creating capability " + Name + $".customCommand");

			if(capability.hasSendData)
			{
				// sendData uses PropertyHandler, the same handler as the setX commands, rather
				// than ActionHandler.
				Add(id: "sendData", handler: PropertyHandler);
			}
		}

		/// <summary>
		/// Update custom command
		/// </summary>
		/// <param name="capability">The custom command being updated.</param>
		private void UpdateCapability(SOLNOTEC.BaseClass.EntityModel.SOLNOTECCustomCommand capability)
		{
			// This capability registers only the sendData command and no state, so the update does
			// nothing beyond logging.
			onConsole?.Invoke($"Updating capability " + Name + $".customCommand");

		}

		/// <summary>
		/// Create capability for device auto power off.
		/// </summary>
		/// <param name="capability">The device auto power off being updated.</param>
		private void CreateCapability(SOLNOTEC.BaseClass.EntityModel.SOLNOTECDeviceAutoPowerOff capability)
		{
			onConsole?.Invoke($"Creating capability " + Name + $".deviceAutoPowerOff");

			// The list of allowed configurations is registered when either the configuration
			// property or the configure command exists, so it is present for whichever of the two
			// the device offers. It is added before configuration, which names it through
			// enumeration.
			if(capability.hasConfiguration || capability.hasConfigure)
			{
				Add("supportedConfigurations", capability.supportedConfigurations);
			}
			if(capability.hasConfiguration)
			{
				// The property is a string whose allowed values come from the list registered
				// above under "supportedConfigurations".
				Add<string>("configuration", enumeration : "supportedConfigurations");
			}
			if(capability.hasRemainingTime)
			{
				Add<long>("remainingTime", unit : "s", range : Range(min: 0));
			}
			if(capability.hasTime)
			{
				Add<long>("time", unit : "s", range : Range(min: 0));
			}
			// configure and setTime take a value and so use PropertyHandler; neither has a value
			// to refresh in UpdateCapability.
			if(capability.hasConfigure)
			{
				Add(id: "configure", handler: PropertyHandler);
			}
			if(capability.hasSetTime)
			{
				Add(id: "setTime", handler: PropertyHandler);
			}
		}

		/// <summary>
		/// Update device auto power off
		/// </summary>
		/// <param name="capability">The device auto power off being updated.</param>
		private void UpdateCapability(SOLNOTEC.BaseClass.EntityModel.SOLNOTECDeviceAutoPowerOff capability)
		{
			onConsole?.Invoke($"Updating capability " + Name + $".deviceAutoPowerOff");

			if(capability.hasConfiguration)
			{
				Update("configuration", capability.configuration);
			}
			if(capability.hasRemainingTime)
			{
				Update("remainingTime", capability.remainingTime);
			}
			// Uses the same either-flag test as creation, so the list is resent even when only the
			// configure command is supported.
			if(capability.hasConfiguration || capability.hasConfigure)
			{
				Update("supportedConfigurations", capability.supportedConfigurations);
			}
			if(capability.hasTime)
			{
				Update("time", capability.time);
			}
		}

		/// <summary>
		/// Create capability for device component label.
		/// </summary>
		/// <param name="capability">The device component label being updated.</param>
		private void CreateCapability(SOLNOTEC.BaseClass.EntityModel.SOLNOTECDeviceComponentLabel capability)
		{
			onConsole?.Invoke($"Creating capability " + Name + $".deviceComponentLabel");

			if(capability.hasNumber)
			{
				// No range is given, so unlike the counters above this number has no declared
				// minimum.
				Add<long>("number");
			}
			if(capability.hasText)
			{
				Add<string>("text");
			}
		}

		/// <summary>
		/// Update device component label
		/// </summary>
		/// <param name="capability">The device component label being updated.</param>
		private void UpdateCapability(SOLNOTEC.BaseClass.EntityModel.SOLNOTECDeviceComponentLabel capability)
		{
			onConsole?.Invoke($"Updating capability " + Name + $".deviceComponentLabel");
			// Each value is sent only when its flag matches the one used to create the id.
			if(capability.hasNumber)
			{
				Update("number", capability.number);
			}
			if(capability.hasText)
			{
				Update("text", capability.text);
			}
		}

		/// <summary>
		/// Create capability for device configuration.
		/// </summary>
		/// <param name="capability">The device configuration being updated.</param>
		private void CreateCapability(SOLNOTEC.BaseClass.EntityModel.SOLNOTECDeviceConfiguration capability)
		{
			onConsole?.Invoke($"Creating capability " + Name + $".deviceConfiguration");

			// Both reset commands take no value and have no state, so the update overload only
			// logs.
			if(capability.hasFactoryReset)
			{
				Add(id: "factoryReset", handler: ActionHandler);
			}
			if(capability.hasResetToDefaults)
			{
				Add(id: "resetToDefaults", handler: ActionHandler);
			}
		}

		/// <summary>
		/// Update device configuration
		/// </summary>
		/// <param name="capability">The device configuration being updated.</param>
		private void UpdateCapability(SOLNOTEC.BaseClass.EntityModel.SOLNOTECDeviceConfiguration capability)
		{
			// No state exists for this capability, so only the log line runs.
			onConsole?.Invoke($"Updating capability " + Name + $".deviceConfiguration");

		}

		/// <summary>
		/// Create capability for device identification.
		/// </summary>
		/// <param name="capability">The device identification being updated.</param>
		private void CreateCapability(SOLNOTEC.BaseClass.EntityModel.SOLNOTECDeviceIdentification capability)
		{
			onConsole?.Invoke($"Creating capability " + Name + $".deviceIdentification");

			if(capability.hasIsIdentifying)
			{
				Add<bool>("isIdentifying");
			}
			if(capability.hasStartIdentifying)
			{
				Add(id: "startIdentifying", handler: ActionHandler);
			}
			if(capability.hasStopIdentifying)
			{
				Add(id: "stopIdentifying", handler: ActionHandler);
			}
		}

		/// <summary>
		/// Update device identification
		/// </summary>
		/// <param name="capability">The device identification being updated.</param>
		private void UpdateCapability(SOLNOTEC.BaseClass.EntityModel.SOLNOTECDeviceIdentification capability)
		{
			onConsole?.Invoke($"Updating capability " + Name + $".deviceIdentification");


			if(capability.hasIsIdentifying)
			{
				Update("isIdentifying", capability.isIdentifying);
			}
		}

		/// <summary>
		/// Create capability for device information.
		/// </summary>
		/// <param name="capability">The device information being updated.</param>
		private void CreateCapability(SOLNOTEC.BaseClass.EntityModel.SOLNOTECDeviceInformation capability)
		{
			onConsole?.Invoke($"Creating capability " + Name + $".deviceInformation");

			// Collection-typed properties take their generic type from Add<T>, here a list of
			// strings.
			if(capability.hasAdditionalProperties)
			{
				Add<List<string>>("additionalProperties");
			}
			if(capability.hasAdditionalUxCategories)
			{
				Add<List<string>>("additionalUxCategories");
			}
			if(capability.hasFirmwareVersion)
			{
				Add<string>("firmwareVersion");
			}
			if(capability.hasManufacturer)
			{
				Add<string>("manufacturer");
			}
			if(capability.hasModel)
			{
				Add<string>("model");
			}
			if(capability.hasSerialNumber)
			{
				Add<string>("serialNumber");
			}
			if(capability.hasSystemComponentVersions)
			{
				// Component versions are registered as a string-to-string dictionary.
				Add<Dictionary<string, string>>("systemComponentVersions");
			}
			if(capability.hasUxCategory)
			{
				Add<string>("uxCategory");
			}
		}

		/// <summary>
		/// Update device information
		/// </summary>
		/// <param name="capability">The device information being updated.</param>
		private void UpdateCapability(SOLNOTEC.BaseClass.EntityModel.SOLNOTECDeviceInformation capability)
		{
			onConsole?.Invoke($"Updating capability " + Name + $".deviceInformation");

			if(capability.hasAdditionalProperties)
			{
				// The generic argument is spelled out here, while the other calls let it be
				// inferred from the value.
				Update<List<string>>("additionalProperties", capability.additionalProperties);
			}
			if(capability.hasAdditionalUxCategories)
			{
				Update<List<string>>("additionalUxCategories", capability.additionalUxCategories);
			}
			if(capability.hasFirmwareVersion)
			{
				Update("firmwareVersion", capability.firmwareVersion);
			}
			if(capability.hasManufacturer)
			{
				Update("manufacturer", capability.manufacturer);
			}
			if(capability.hasModel)
			{
				Update("model", capability.model);
			}
			if(capability.hasSerialNumber)
			{
				Update("serialNumber", capability.serialNumber);
			}
			if(capability.hasSystemComponentVersions)
			{
				Update("systemComponentVersions", capability.systemComponentVersions);
			}
			if(capability.hasUxCategory)
			{
				Update("uxCategory", capability.uxCategory);
			}
		}

		/// <summary>
		/// Create capability for device name.
		/// </summary>
		/// <param name="capability">The device name being updated.</param>
		private void CreateCapability(SOLNOTEC.BaseClass.EntityModel.SOLNOTECDeviceName capability)
		{
			onConsole?.Invoke($"Creating capability " + Name + $".deviceName");

			if(capability.hasName)
			{
				Add<string>("name");
			}
			if(capability.hasSetName)
			{
				// setName takes the new name as its value, hence PropertyHandler.
				Add(id: "setName", handler: PropertyHandler);
			}
		}

		/// <summary>
		/// Update device name
		/// </summary>
		/// <param name="capability">The device name being updated.</param>
		private void UpdateCapability(SOLNOTEC.BaseClass.EntityModel.SOLNOTECDeviceName capability)
		{
			onConsole?.Invoke($"Updating capability " + Name + $".deviceName");
			// Only the name property is refreshed; setName is a command with no stored value.
			if(capability.hasName)
			{
				Update("name", capability.name);
			}
		}

		/// <summary>
		/// Create capability for device power.
		/// </summary>
		/// <param name="capability">The device power being updated.</param>
		private void CreateCapability(SOLNOTEC.BaseClass.EntityModel.SOLNOTECDevicePower capability)
		{
			onConsole?.Invoke($"Creating capability " + Name + $".devicePower");

			if(capability.hasDefaultReadyTimeAfterPowerOff)
			{
				// The four ready-time properties use the unit string "sec" with a minimum of 0.
				Add<long>("defaultReadyTimeAfterPowerOff", unit : "sec", range : Range(min: 0));
			}
			if(capability.hasDefaultReadyTimeAfterPowerOn)
			{
				Add<long>("defaultReadyTimeAfterPowerOn", unit : "sec", range : Range(min: 0));
			}
			if(capability.hasReadyTimeAfterPowerOff)
			{
				Add<long>("readyTimeAfterPowerOff", unit : "sec", range : Range(min: 0));
			}
			if(capability.hasReadyTimeAfterPowerOn)
			{
				Add<long>("readyTimeAfterPowerOn", unit : "sec", range : Range(min: 0));
			}
			if(capability.hasState)
			{
				Add<SOLNOTEC.BaseClass.EntityModel.SOLNOTECDevicePowerState>("state");
			}
			// off, on and toggle carry no value and use ActionHandler.
			if(capability.hasOff)
			{
				Add(id: "off", handler: ActionHandler);
			}
			if(capability.hasOn)
			{
				Add(id: "on", handler: ActionHandler);
			}
			// The two setReadyTime commands carry a value and use PropertyHandler.
			if(capability.hasSetReadyTimeAfterPowerOff)
			{
				Add(id: "setReadyTimeAfterPowerOff", handler: PropertyHandler);
			}
			if(capability.hasSetReadyTimeAfterPowerOn)
			{
				Add(id: "setReadyTimeAfterPowerOn", handler: PropertyHandler);
			}
			if(capability.hasToggle)
			{
				Add(id: "toggle", handler: ActionHandler);
			}
		}

		/// <summary>
		/// Update device power
		/// </summary>
		/// <param name="capability">The device power being updated.</param>
		private void UpdateCapability(SOLNOTEC.BaseClass.EntityModel.SOLNOTECDevicePower capability)
		{
			onConsole?.Invoke($"Updating capability " + Name + $".devicePower");

			// state and the four timing values are refreshed; the on, off, toggle and set commands
			// are not.
			if(capability.hasDefaultReadyTimeAfterPowerOff)
			{
				Update("defaultReadyTimeAfterPowerOff", capability.defaultReadyTimeAfterPowerOff);
			}
			if(capability.hasDefaultReadyTimeAfterPowerOn)
			{
				Update("defaultReadyTimeAfterPowerOn", capability.defaultReadyTimeAfterPowerOn);
			}
			if(capability.hasReadyTimeAfterPowerOff)
			{
				Update("readyTimeAfterPowerOff", capability.readyTimeAfterPowerOff);
			}
			if(capability.hasReadyTimeAfterPowerOn)
			{
				Update("readyTimeAfterPowerOn", capability.readyTimeAfterPowerOn);
			}
			if(capability.hasState)
			{
				Update("state", capability.state);
			}
		}

		/// <summary>
		/// Create capability for device power saving.
		/// </summary>
		/// <param name="capability">The device power saving being updated.</param>
		private void CreateCapability(SOLNOTEC.BaseClass.EntityModel.SOLNOTECDevicePowerSaving capability)
		{
			onConsole?.Invoke($"Creating capability " + Name + $".devicePowerSaving");

			// supportedModes is registered when either mode or setMode is offered, and before
			// mode, which refers to it through enumeration.
			if(capability.hasMode || capability.hasSetMode)
			{
				Add("supportedModes", capability.supportedModes);
			}
			if(capability.hasMode)
			{
				Add<string>("mode", enumeration : "supportedModes");
			}
			if(capability.hasSetMode)
			{
				Add(id: "setMode", handler: PropertyHandler);
			}
			// sleep and wake are value-free actions.
			if(capability.hasSleep)
			{
				Add(id: "sleep", handler: ActionHandler);
			}
			if(capability.hasWake)
			{
				Add(id: "wake", handler: ActionHandler);
			}
		}

		/// <summary>
		/// Update device power saving
		/// </summary>
		/// <param name="capability">The device power saving being updated.</param>
		private void UpdateCapability(SOLNOTEC.BaseClass.EntityModel.SOLNOTECDevicePowerSaving capability)
		{
			onConsole?.Invoke($"Updating capability " + Name + $".devicePowerSaving");

			if(capability.hasMode)
			{
				Update("mode", capability.mode);
			}
			// Same either-flag test as creation, so the mode list is resent even if only setMode
			// exists.
			if(capability.hasMode || capability.hasSetMode)
			{
				Update("supportedModes", capability.supportedModes);
			}
		}

		/// <summary>
		/// Create capability for error indicator.
		/// </summary>
		/// <param name="capability">The error indicator being updated.</param>
		private void CreateCapability(SOLNOTEC.BaseClass.EntityModel.SOLNOTECErrorIndicator capability)
		{
			onConsole?.Invoke($"Creating capability " + Name + $".errorIndicator");

			if(capability.hasErrorCodes)
			{
				// Error codes are a list of the error-code type and are replaced as a whole on
				// update.
				Add<List<SOLNOTEC.BaseClass.EntityModel.SOLNOTECErrorIndicatorDeviceErrorCode>>("errorCodes");
			}
		}

		/// <summary>
		/// Update error indicator
		/// </summary>
		/// <param name="capability">The error indicator being updated.</param>
		private void UpdateCapability(SOLNOTEC.BaseClass.EntityModel.SOLNOTECErrorIndicator capability)
		{
			onConsole?.Invoke($"Updating capability " + Name + $".errorIndicator");

			if(capability.hasErrorCodes)
			{
				Update("errorCodes", capability.errorCodes);
			}
		}

		/// <summary>
		/// Create capability for indicator light.
		/// </summary>
		/// <param name="capability">The indicator light being updated.</param>
		private void CreateCapability(SOLNOTEC.BaseClass.EntityModel.SOLNOTECIndicatorLight capability)
		{
			onConsole?.Invoke($"Creating capability " + Name + $".indicatorLight");

			// The intensity range goes through Initialize rather than Add, under an either-flag
			// test that covers both the property and the setIntensity command.
			if(capability.hasIntensity || capability.hasSetIntensity)
			{
				Initialize("intensityRange", capability.intensityRange);
			}
			// supportedColors follows the same pattern as the other enumeration lists: it is
			// present for either color or setColor and is added before color refers to it.
			if(capability.hasColor || capability.hasSetColor)
			{
				Add("supportedColors", capability.supportedColors);
			}
			if(capability.hasColor)
			{
				Add<string>("color", enumeration : "supportedColors");
			}
			// colorRgb is a free string with no enumeration, unlike color.
			if(capability.hasColorRgb)
			{
				Add<string>("colorRgb");
			}
			if(capability.hasIntensity)
			{
				// Intensity is a double tied to the "intensityRange" entry initialized above, with
				// a declared range of 0 to 1, so a half-bright light reads 0.5.
				Add<double>("intensity", null, "intensityRange", range : Range(min: 0, max: 1));
			}
			if(capability.hasIsBlinking)
			{
				Add<bool>("isBlinking");
			}
			if(capability.hasIsOn)
			{
				Add<bool>("isOn");
			}
			// Blink and on/off commands carry no value and use ActionHandler.
			if(capability.hasBlinkOff)
			{
				Add(id: "blinkOff", handler: ActionHandler);
			}
			if(capability.hasBlinkOn)
			{
				Add(id: "blinkOn", handler: ActionHandler);
			}
			if(capability.hasOff)
			{
				Add(id: "off", handler: ActionHandler);
			}
			if(capability.hasOn)
			{
				Add(id: "on", handler: ActionHandler);
			}
			// The three set commands carry a value each and use PropertyHandler.
			if(capability.hasSetColor)
			{
				Add(id: "setColor", handler: PropertyHandler);
			}
			if(capability.hasSetColorRgb)
			{
				Add(id: "setColorRgb", handler: PropertyHandler);
			}
			if(capability.hasSetIntensity)
			{
				Add(id: "setIntensity", handler: PropertyHandler);
			}
		}
	}
}
