/*
 * Turns pool, pool controller, pool part, scheduling service and security system models into
 * driver properties, child device lists and commands on the shared capabilities object. Each model
 * has a create method that declares names according to its has* flags, and an update method that
 * writes current values under the same names and the same flags. Pool part values and the
 * controller's managed device map are built from the model's own collections rather than from
 * fixed names. Every command handler reads its parameters back from the value dictionary by the
 * keys used to declare them, forwards them to the model's callback and returns null.
 */
using SOLNOTEC.BaseClass;
using SOLNOTEC.BaseClass.EntityModel;
using SOLNOTEC.SDK.Definitions;
using Crestron.DeviceDrivers.EntityModel.Data;
using Crestron.DeviceDrivers.SDK.EntityModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SOLNOTEC.SDK.EntityModel;

public partial class CPLLCSDKCapabilities : IDisposable
{
	/// <summary>
	/// Writes only the fields whose has* flag is set; nothing is written for a field whose flag is
	/// clear. Parts go through setDevices as a device list, while sections and type are sent as
	/// plain property values.
	/// </summary>
	private void updateCapabilities(SOLNOTECPool pool)
	{
		onConsole?.Invoke("["+Name+"] Setting capabilities for Pool model...");
		if (pool.hasIsEnabled)
		{
			setProperty("isEnabled", pool.isEnabled);
		}
		if (pool.hasParts)
		{
			setDevices("parts", pool.parts);
		}
		if (pool.hasSections)
		{
			setProperty("sections", pool.sections);
		}
		if (pool.hasType)
		{
			setProperty("type", pool.type);
		}
	}

	/// <summary>
	/// isPoolController becomes a bool property with every optional argument null, and parts become
	/// a device list built from controller.parts. The update method below writes the same two names
	/// under the same two flags.
	/// </summary>
	private void createCapabilities(SOLNOTECPoolController controller)
	{
		onConsole?.Invoke("["+Name+"] Adding capabilities for Pool Controller model...");
		if (controller.hasIsPoolController)
		{
			addProperty<bool>("isPoolController", null, null, null, null, null, null);
		}
		if (controller.hasParts)
		{
			addDevices("parts", controller.parts);
		}
	}

	/// <summary>
	/// Mirrors the create method above: same flags and names, with values taken from the
	/// controller.
	/// </summary>
	private void updateCapabilities(SOLNOTECPoolController controller)
	{
		onConsole?.Invoke("["+Name+"] Setting capabilities for Pool Controller model...");
		if (controller.hasIsPoolController)
		{
			setProperty("isPoolController", controller.isPoolController);
		}
		if (controller.hasParts)
		{
			setDevices("parts", controller.parts);
		}
	}

	/// <summary>
	/// Declares the fixed part properties: a list of part properties, a string section id and a
	/// part type enum. The per-value properties come from createDynamicCapabilities instead.
	/// </summary>
	private void createCapabilities(SOLNOTECPoolPart part)
	{
		onConsole?.Invoke("["+Name+"] Adding capabilities for Pool Part model...");
		if (part.hasProperties)
		{
			addProperty<List<SOLNOTECPoolPartProperty>>("properties", null, null, null, null, null, null);
		}
		if (part.hasSectionId)
		{
			addProperty<string>("sectionId", null, null, null, null, null, null);
		}
		if (part.hasType)
		{
			addProperty<SOLNOTECPoolPartPartType>("type", null, null, null, null, null, null);
		}
	}

	/// <summary>
	/// Writes the three fixed part properties; each one is skipped when its has* flag is false.
	/// </summary>
	private void updateCapabilities(SOLNOTECPoolPart part)
	{
		onConsole?.Invoke("["+Name+"] Setting capabilities for Pool Part model...");
		if (part.hasProperties)
		{
			setProperty("properties", part.properties);
		}

		if (part.hasSectionId)
		{
			setProperty("sectionId", part.sectionId);
		}

		if (part.hasType)
		{
			setProperty("type", part.type);
		}
	}

	/// <summary>
	/// Declares managedDevices as a map from string to PlatformManagedDevice and makes sure
	/// childDeviceIds has a list under the same name. The logged count falls back to 0 when
	/// controller.pools is null.
	/// </summary>
	void createDynamicCapabilities(SOLNOTECPoolController controller)
	{
		onConsole?.Invoke($"[{Name}] {"Building current platorm"} country capabilities for {controller.pools?.Count ?? 0} models...");
		addProperty<Dictionary<string, PlatformManagedDevice>>("managedDevices", null, null, null, null, null, null);

		// An existing list is kept, so a second call does not drop child ids gathered earlier.
		if (!childDeviceIds.ContainsKey("managedDevices"))
		{
			childDeviceIds["managedDevices"] = new List<string>();
		}
	}

	/// <summary>
	/// Rebuilds the managedDevices map from controller.pools on each call. Child device
	/// registration is refreshed only when hasChanged reports a difference.
	/// </summary>
	void updateDynamicCapabilities(SOLNOTECPoolController controller)
	{
		// Nothing is written unless createdNames holds managedDevices; in that case the child list
		// and the map are left as they were.
		if (!createdNames.Contains("managedDevices"))
		{
			return;
		}
		// Copies the pools into a new list, treating a null collection as empty, in which case the
		// map below is written empty.
		List<SOLNOTECBaseDevice> devices = (from it in (controller.pools ?? new List<SOLNOTECBaseDevice>())
										  select it).ToList();
		// setChildDevices runs only when hasChanged reports a new list, but the map below is
		// rebuilt and written on every call either way.
		if (hasChanged("managedDevices", devices))
		{
			setChildDevices("managedDevices", devices);
		}
		Dictionary<string, PlatformManagedDevice> dictionary = new Dictionary<string, PlatformManagedDevice>();
		foreach (SOLNOTECBaseDevice current in devices)
		{
			CPLLCSDKDeviceChild child;
			// A pool with no childDevices entry under its ID is left out of the map until a child
			// device exists for it.
			if (!childDevices.TryGetValue(current.ID, out child))
			{
				continue;
			}
			// Every pool starts with this category. Only a pool whose Capabilities hold a non-null
			// pool entry of type Spa switches to the other one; a null Capabilities or pool entry
			// keeps this one.
			DeviceUxCategory catalog = DeviceUxCategory.VoIpPhone;
			if (current.Capabilities?.pool != null && current.Capabilities.pool.type == SOLNOTECPoolType.Spa)
			{
				catalog = DeviceUxCategory.WhirlpoolBathtubJetTub;
			}
			// Keyed by the child's ControllerId, not the pool ID; two children with the same
			// ControllerId leave only the later entry in the map.
			dictionary[child.ControllerId] = new PlatformManagedDevice(catalog, current.Name, current.Manufacturer, current.Model, current.SerialNumber);
		}
		setProperty("managedDevices", dictionary);
	}

	/// <summary>
	/// Declares one property per pool part value, named after the value's Property.Name, with its
	/// type picked from the value kind. A set command is added for each value whose canSet is true.
	/// </summary>
	private void createDynamicCapabilities(SOLNOTECPoolPart part)
	{
		onConsole?.Invoke($"[{Name}] {"Building Pool Part"} country capabilities for {part.values.Count} models...");
		// ToList takes a copy, so the loop walks the values present when it starts.
		foreach (var current in part.values.ToList<SOLNOTECPoolPartValue>())
		{
			var text = current.Property.Name;

			// A value with a null or empty name gets neither a property nor a set command.
			if (string.IsNullOrEmpty(text))
			{
				continue;
			}

			switch (current.Kind)
			{
				case SOLNOTECPoolValueKind.OnOff:
					addProperty<bool>(text, null, null, null, null, null, null);
					break;
				case SOLNOTECPoolValueKind.Number:
					// A range with min 0 and max 40 gives numberRange(0, 40); a null range gives
					// null.
					var dict = (current.range != null) ? numberRange(current.range.min, current.range.max) : null;
					// unitsOrNull turns an empty units string into null, so the property carries
					// either units text or nothing.
					addProperty<double>(text, null, null, null, unitsOrNull(current.units), null, dict);
					break;
				default:
					// Text values with choices get a companion list property. For a value named
					// mode with three choices, the list is called modeAvailable and that name is
					// passed to the string property; with no choices, no list is added and null is
					// passed.
					var text2 = current.available.Count > 0 ? text + "Available" : null;
					if (text2 != null)
					{
						addPropertyList(text2, current.available);
					}
					addProperty<string>(text, null, null, text2, null, null, null);
					break;
			}
			// The set command is added after the property, whatever the kind.
			if (current.canSet)
			{
				createSetCommand(current);
			}
		}
	}

	/// <summary>
	/// Builds a command named by the value's SetCommand with one parameter under cvValueParameter,
	/// typed bool, double or string by kind. Each handler reads that parameter back and passes it
	/// to the matching onSet callback on the value instance it closes over; when no callback is set
	/// the command does nothing and still returns null.
	/// </summary>
	private void createSetCommand(SOLNOTECPoolPartValue value)
	{
		onConsole?.Invoke($"[{Name}] Building 'Input' command for {value.Property.SetCommand}");

		switch (value.Kind)
		{
			case SOLNOTECPoolValueKind.OnOff:
				// The first delegate declares the parameter; the second runs when the command is
				// invoked.
				addCommand(value.Property.SetCommand, delegate (SOLNOTECAction cmd)
				{
					cmd.AddParameter<bool>(SOLNOTECPoolPartValue.cvValueParameter);
				},
				delegate (IDictionary<string, DriverEntityValue> values)
				{
					bool capability = getType<bool>(values, SOLNOTECPoolPartValue.cvValueParameter);
					value.onSetOn?.Invoke(capability);
					return null;
				});
				break;
			case SOLNOTECPoolValueKind.Number:
				var dict = value.range != null ? numberRange(value.range.min, value.range.max) : null;
				addCommand(value.Property.SetCommand, delegate (SOLNOTECAction cmd)
				{
					cmd.AddParameter<double>(SOLNOTECPoolPartValue.cvValueParameter);
				},
				delegate (IDictionary<string, DriverEntityValue> values)
				{
					double capability = getType<double>(values, SOLNOTECPoolPartValue.cvValueParameter);
					value.onSetNumber?.Invoke(capability);
					return null;
				});
				break;
			default:
				var text2 = value.available.Count > 0 ? value.Property.Name + "Available" : null;
				addCommand(value.Property.SetCommand, delegate (SOLNOTECAction cmd)
				{
					cmd.AddParameter<string>(SOLNOTECPoolPartValue.cvValueParameter);
				},
				delegate (IDictionary<string, DriverEntityValue> values)
				{
					string capability = getType<string>(values, SOLNOTECPoolPartValue.cvValueParameter);
					value.onSetText?.Invoke(capability);
					return null;
				});
				break;
		}
	}

	/// <summary>
	/// Writes the current state of each part value under its Property.Name: the bool or number for
	/// OnOff and Number kinds, and text for the rest.
	/// </summary>
	private void updateDynamicCapabilities(SOLNOTECPoolPart part)
	{
		onConsole?.Invoke("["+Name+"]Updating Pool Part capabilities...");
		foreach (SOLNOTECPoolPartValue current in part.values.ToList<SOLNOTECPoolPartValue>())
		{
			string propertyName = current.Property.Name;

			switch (current.Kind)
			{
				case SOLNOTECPoolValueKind.OnOff:
					setProperty(propertyName, current.isOn);
					// continue skips the text handling below, which applies only to the remaining
					// kinds.
					continue;
				case SOLNOTECPoolValueKind.Number:
					setProperty(propertyName, current.number);
					continue;
			}

			// A null text is sent as an empty string.
			setProperty(propertyName, current.text ?? string.Empty);
			// An empty choice list is not written, so a list sent earlier is left as it was.
			if (current.available.Count > 0)
			{
				setPropertyList(propertyName + "Available", current.available);
			}
		}
	}

	/// <summary>
	/// Returns null for null or empty input and returns the input otherwise: "°C" stays "°C", and
	/// "" becomes null.
	/// </summary>
	private static string unitsOrNull(string value)
	{
		if (!string.IsNullOrEmpty(value))
		{
			return value;
		}
		return null;
	}

	/// <summary>
	/// Declares the meetings property and up to four commands. Each command's first lambda declares
	/// parameters, and the second reads them back by the same SOLNOTECApiCons keys, forwards them
	/// to the service callback and returns null.
	/// </summary>
	private void createCapabilities(SOLNOTECSchedulingService service)
	{
		onConsole?.Invoke("["+Name+"]Adding Scheduling Service capabilities...");
		if (service.hasMeetings)
		{
			addProperty<List<SOLNOTECSchedulingServiceMeeting>>("meetings", null, null, null, null, null, null);
		}
		if (service.hasCheckIntoMeeting)
		{
			addCommand("checkIntoMeeting", (SOLNOTECAction cmd) => cmd.AddParameter<string>(SOLNOTECApiCons.cxpId), (IDictionary<string, DriverEntityValue> values) => { service.onCheckIntoMeeting?.Invoke(getType<string>(values, SOLNOTECApiCons.cxpId)); return null; });
		}
		if (service.hasEndMeeting)
		{
			addCommand("endMeeting", (SOLNOTECAction cmd) => cmd.AddParameter<string>(SOLNOTECApiCons.cxpId), (IDictionary<string, DriverEntityValue> values) => { service.onEndMeeting?.Invoke(getType<string>(values, SOLNOTECApiCons.cxpId)); return null; });
		}
		if (service.hasExtendMeeting)
		{
			// extendMeeting passes the meeting id and an extension duration to onExtendMeeting, in
			// that order.
			addCommand("extendMeeting", (SOLNOTECAction cmd) => { cmd.AddParameter<string>(SOLNOTECApiCons.cxpId); cmd.AddParameter<SOLNOTECSchedulingServiceMeetingDuration>(SOLNOTECApiCons.cxpExtensionTime); }, (IDictionary<string, DriverEntityValue> values) => { service.onExtendMeeting?.Invoke(getType<string>(values, SOLNOTECApiCons.cxpId), getType<SOLNOTECSchedulingServiceMeetingDuration>(values, SOLNOTECApiCons.cxpExtensionTime)); return null; });
		}
		if (service.hasReserveNow)
		{
			// reserveNow passes title, organizer name and duration to onReserveNow in the order
			// they are declared.
			addCommand("reserveNow", (SOLNOTECAction cmd) => { cmd.AddParameter<string>(SOLNOTECApiCons.cxpTitle); cmd.AddParameter<string>(SOLNOTECApiCons.cxpOrganizerName); cmd.AddParameter<SOLNOTECSchedulingServiceMeetingDuration>(SOLNOTECApiCons.cxpDuration); }, (IDictionary<string, DriverEntityValue> values) => { service.onReserveNow?.Invoke(getType<string>(values, SOLNOTECApiCons.cxpTitle), getType<string>(values, SOLNOTECApiCons.cxpOrganizerName), getType<SOLNOTECSchedulingServiceMeetingDuration>(values, SOLNOTECApiCons.cxpDuration)); return null; });
		}
	}

	/// <summary>
	/// Only meetings has a value to refresh; the commands need no update.
	/// </summary>
	private void updateCapabilities(SOLNOTECSchedulingService service)
	{
		onConsole?.Invoke("["+Name+"]Updating Scheduling Service capabilities...");
		if (service.hasMeetings)
		{
			setProperty("meetings", service.meetings);
		}
	}

	/// <summary>
	/// Alarm, delay, failure and ready states become bool properties; arming mode is an enum and
	/// custom arming mode a string. Commands are added after all the properties.
	/// </summary>
	private void createCapabilities(SOLNOTECSecuritySystem securitySystem)
	{
		onConsole?.Invoke("["+Name+"]Adding Security System capabilities...");
		// The customArmingOperations list is keyed on the setCustomArmingMode flag. The same flag
		// adds the command below and refreshes the list in the update method.
		if (securitySystem.hasSetCustomArmingMode)
		{
			addPropertyList("customArmingOperations", securitySystem.customArmingOperations);
		}
		if (securitySystem.hasArmingMode)
		{
			addProperty<SOLNOTECSecuritySystemArmingMode>("armingMode", null, null, null, null, null, null);
		}
		if (securitySystem.hasCustomArmingMode)
		{
			addProperty<string>("customArmingMode", null, null, null, null, null, null);
		}
		if (securitySystem.hasEmulatedFunctionButtons)
		{
			addProperty<Dictionary<string, SOLNOTECSecuritySystemFunctionButton>>("emulatedFunctionButtons", null, null, null, null, null, null);
		}
		if (securitySystem.hasEmulatedIndicatorLights)
		{
			addProperty<Dictionary<string, SOLNOTECSecuritySystemIndicatorLight>>("emulatedIndicatorLights", null, null, null, null, null, null);
		}
		if (securitySystem.hasIsAlarmActive)
		{
			addProperty<bool>("isAlarmActive", null, null, null, null, null, null);
		}
		if (securitySystem.hasIsBurglarAlarmActive)
		{
			addProperty<bool>("isBurglarAlarmActive", null, null, null, null, null, null);
		}
		if (securitySystem.hasIsEntryDelayActive)
		{
			addProperty<bool>("isEntryDelayActive", null, null, null, null, null, null);
		}
		if (securitySystem.hasIsExitDelayActive)
		{
			addProperty<bool>("isExitDelayActive", null, null, null, null, null, null);
		}
		if (securitySystem.hasIsFireAlarmActive)
		{
			addProperty<bool>("isFireAlarmActive", null, null, null, null, null, null);
		}
		if (securitySystem.hasIsMedicalAlarmActive)
		{
			addProperty<bool>("isMedicalAlarmActive", null, null, null, null, null, null);
		}
		if (securitySystem.hasIsPowerFailure)
		{
			addProperty<bool>("isPowerFailure", null, null, null, null, null, null);
		}
		if (securitySystem.hasIsReady)
		{
			addProperty<bool>("isReady", null, null, null, null, null, null);
		}
		if (securitySystem.hasIsTamperAlarmActive)
		{
			addProperty<bool>("isTamperAlarmActive", null, null, null, null, null, null);
		}
		if (securitySystem.hasIsTelcoFailure)
		{
			addProperty<bool>("isTelcoFailure", null, null, null, null, null, null);
		}
		if (securitySystem.hasSupportedArmingOperations)
		{
			addProperty<List<SOLNOTECSecuritySystemArmingOperation>>("supportedArmingOperations", null, null, null, null, null, null);
		}
		// setArmingMode takes an arming operation enum and a password; setCustomArmingMode below
		// takes the operation as a string instead.
		if (securitySystem.hasSetArmingMode)
		{
			addCommand("setArmingMode", (SOLNOTECAction cmd) => { cmd.AddParameter<SOLNOTECSecuritySystemArmingOperation>(SOLNOTECApiCons.cxpOperation); cmd.AddParameter<string>(SOLNOTECApiCons.cxpPassword); }, (IDictionary<string, DriverEntityValue> values) => { securitySystem.onSetArmingMode?.Invoke(getType<SOLNOTECSecuritySystemArmingOperation>(values, SOLNOTECApiCons.cxpOperation), getType<string>(values, SOLNOTECApiCons.cxpPassword)); return null; });
		}
		if (securitySystem.hasSetCustomArmingMode)
		{
			addCommand("setCustomArmingMode", (SOLNOTECAction cmd) => { cmd.AddParameter<string>(SOLNOTECApiCons.cxpOperation); cmd.AddParameter<string>(SOLNOTECApiCons.cxpPassword); }, (IDictionary<string, DriverEntityValue> values) => { securitySystem.onSetCustomArmingMode?.Invoke(getType<string>(values, SOLNOTECApiCons.cxpOperation), getType<string>(values, SOLNOTECApiCons.cxpPassword)); return null; });
		}
		// triggerFunctionButton passes only the button id.
		if (securitySystem.hasTriggerFunctionButton)
		{
			addCommand("triggerFunctionButton", (SOLNOTECAction cmd) => cmd.AddParameter<string>(SOLNOTECApiCons.cxpId), (IDictionary<string, DriverEntityValue> values) => { securitySystem.onTriggerFunctionButton?.Invoke(getType<string>(values, SOLNOTECApiCons.cxpId)); return null; });
		}
	}

	/// <summary>
	/// Writes current security values under the names declared by the create method; commands are
	/// not touched here.
	/// </summary>
	private void updateCapabilities(SOLNOTECSecuritySystem securitySystem)
	{
		onConsole?.Invoke("["+Name+"]Updating Security System capabilities...");
		if (securitySystem.hasArmingMode)
		{
			setProperty("armingMode", securitySystem.armingMode);
		}
		if (securitySystem.hasCustomArmingMode)
		{
			setProperty("customArmingMode", securitySystem.customArmingMode);
		}
		// Uses setPropertyList, matching the addPropertyList declaration, rather than setProperty.
		if (securitySystem.hasSetCustomArmingMode)
		{
			setPropertyList("customArmingOperations", securitySystem.customArmingOperations);
		}
		if (securitySystem.hasEmulatedFunctionButtons)
		{
			setProperty("emulatedFunctionButtons", securitySystem.emulatedFunctionButtons);
		}
		if (securitySystem.hasEmulatedIndicatorLights)
		{
			setProperty("emulatedIndicatorLights", securitySystem.emulatedIndicatorLights);
		}
		if (securitySystem.hasIsAlarmActive)
		{
			setProperty("isAlarmActive", securitySystem.isAlarmActive);
		}
		if (securitySystem.hasIsBurglarAlarmActive)
		{
			setProperty("isBurglarAlarmActive", securitySystem.isBurglarAlarmActive);
		}
		if (securitySystem.hasIsEntryDelayActive)
		{
			setProperty("isEntryDelayActive", securitySystem.isEntryDelayActive);
		}
		if (securitySystem.hasIsExitDelayActive)
		{
			setProperty("isExitDelayActive", securitySystem.isExitDelayActive);
		}
		if (securitySystem.hasIsFireAlarmActive)
		{
			setProperty("isFireAlarmActive", securitySystem.isFireAlarmActive);
		}
		if (securitySystem.hasIsMedicalAlarmActive)
		{
			setProperty("isMedicalAlarmActive", securitySystem.isMedicalAlarmActive);
		}
		if (securitySystem.hasIsPowerFailure)
		{
			setProperty("isPowerFailure", securitySystem.isPowerFailure);
		}
		if (securitySystem.hasIsReady)
		{
			setProperty("isReady", securitySystem.isReady);
		}
		if (securitySystem.hasIsTamperAlarmActive)
		{
			setProperty("isTamperAlarmActive", securitySystem.isTamperAlarmActive);
		}
		if (securitySystem.hasIsTelcoFailure)
		{
			setProperty("isTelcoFailure", securitySystem.isTelcoFailure);
		}
		if (securitySystem.hasSupportedArmingOperations)
		{
			setProperty("supportedArmingOperations", securitySystem.supportedArmingOperations);
		}
	}

	/// <summary>
	/// Zones are exposed as a child device list, which setDevices refreshes in the update method.
	/// </summary>
	private void createCapabilities(SOLNOTECSecuritySystemArea area)
	{
		onConsole?.Invoke("["+Name+"]Adding Security System Area capabilities...");
		if (area.hasZones)
		{
			addDevices("zones", area.zones);
		}
	}

	private void updateCapabilities(SOLNOTECSecuritySystemArea area)
	{
		onConsole?.Invoke("["+Name+"]Updating Security System Area capabilities...");
		if (area.hasZones)
		{
			setDevices("zones", area.zones);
		}
	}

	/// <summary>
	/// Adds the areas device list and two arming commands. These match the security system's
	/// commands, with a list of area ids between the operation and the password.
	/// </summary>
	private void createCapabilities(SOLNOTECSecuritySystemAreaContainer container)
	{
		onConsole?.Invoke("["+Name+"]Adding Security System Area Container capabilities...");
		if (container.hasAreas)
		{
			addDevices("areas", container.areas);
		}
		if (container.hasSetArmingMode)
		{
			addCommand("setArmingMode", (SOLNOTECAction cmd) => { cmd.AddParameter<SOLNOTECSecuritySystemArmingOperation>(SOLNOTECApiCons.cxpOperation); cmd.AddParameter<List<string>>(SOLNOTECApiCons.cxpAreas); cmd.AddParameter<string>(SOLNOTECApiCons.cxpPassword); }, (IDictionary<string, DriverEntityValue> values) => { container.onSetArmingMode?.Invoke(getType<SOLNOTECSecuritySystemArmingOperation>(values, SOLNOTECApiCons.cxpOperation), getType<List<string>>(values, SOLNOTECApiCons.cxpAreas), getType<string>(values, SOLNOTECApiCons.cxpPassword)); return null; });
		}
		if (container.hasSetCustomArmingMode)
		{
			addCommand("setCustomArmingMode", (SOLNOTECAction cmd) => { cmd.AddParameter<string>(SOLNOTECApiCons.cxpOperation); cmd.AddParameter<List<string>>(SOLNOTECApiCons.cxpAreas); cmd.AddParameter<string>(SOLNOTECApiCons.cxpPassword); }, (IDictionary<string, DriverEntityValue> values) => { container.onSetCustomArmingMode?.Invoke(getType<string>(values, SOLNOTECApiCons.cxpOperation), getType<List<string>>(values, SOLNOTECApiCons.cxpAreas), getType<string>(values, SOLNOTECApiCons.cxpPassword)); return null; });
		}
	}

	private void updateCapabilities(SOLNOTECSecuritySystemAreaContainer container)
	{
		onConsole?.Invoke("["+Name+"]Updating Security System Area Container capabilities...");
		if (container.hasAreas)
		{
			setDevices("areas", container.areas);
		}
	}

	/// <summary>
	/// Declares zone state flags and the zone type, plus bypass and unbypass commands that each
	/// take only a password and pass it to onBypass or onUnbypass.
	/// </summary>
	private void createCapabilities(SOLNOTECSecuritySystemZone zone)
	{
		onConsole?.Invoke("["+Name+"]Adding Security System Zone capabilities...");
		if (zone.hasIsBypassed)
		{
			addProperty<bool>("isBypassed", null, null, null, null, null, null);
		}
		if (zone.hasIsFaulted)
		{
			addProperty<bool>("isFaulted", null, null, null, null, null, null);
		}
		if (zone.hasIsMissing)
		{
			addProperty<bool>("isMissing", null, null, null, null, null, null);
		}
		if (zone.hasIsTampered)
		{
			addProperty<bool>("isTampered", null, null, null, null, null, null);
		}
		if (zone.hasType)
		{
			addProperty<SOLNOTECSecuritySystemZoneType>("type", null, null, null, null, null, null);
		}
		if (zone.hasBypass)
		{
			addCommand("bypass", (SOLNOTECAction cmd) => cmd.AddParameter<string>(SOLNOTECApiCons.cxpPassword), (IDictionary<string, DriverEntityValue> values) => { zone.onBypass?.Invoke(getType<string>(values, SOLNOTECApiCons.cxpPassword)); return null; });
		}
		if (zone.hasUnbypass)
		{
			addCommand("unbypass", (SOLNOTECAction cmd) => cmd.AddParameter<string>(SOLNOTECApiCons.cxpPassword), (IDictionary<string, DriverEntityValue> values) => { zone.onUnbypass?.Invoke(getType<string>(values, SOLNOTECApiCons.cxpPassword)); return null; });
		}
	}

	/// <summary>
	/// Writes the five zone values under the same flags; the bypass commands are left untouched.
	/// </summary>
	private void updateCapabilities(SOLNOTECSecuritySystemZone zone)
	{
		onConsole?.Invoke("["+Name+"]Updating Security System Zone capabilities...");
		if (zone.hasIsBypassed)
		{
			setProperty("isBypassed", zone.isBypassed);
		}
		if (zone.hasIsFaulted)
		{
			setProperty("isFaulted", zone.isFaulted);
		}
		if (zone.hasIsMissing)
		{
			setProperty("isMissing", zone.isMissing);
		}
		if (zone.hasIsTampered)
		{
			setProperty("isTampered", zone.isTampered);
		}
		if (zone.hasType)
		{
			setProperty("type", zone.type);
		}
	}
}
