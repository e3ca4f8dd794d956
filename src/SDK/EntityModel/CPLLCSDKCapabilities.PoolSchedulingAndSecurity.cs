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
	private void det(SOLNOTECPool pool)
	{
		onConsole?.Invoke("["+Name+"] Setting capabilities for Pool model...");
		if (pool.hasIsEnabled)
		{
			deu("isEnabled", pool.isEnabled);
		}
		if (pool.hasParts)
		{
			det("parts", pool.parts);
		}
		if (pool.hasSections)
		{
			deu("sections", pool.sections);
		}
		if (pool.hasType)
		{
			deu("type", pool.type);
		}
	}

	private void des(SOLNOTECPoolController controller)
	{
		onConsole?.Invoke("["+Name+"] Adding capabilities for Pool Controller model...");
		if (controller.hasIsPoolController)
		{
			des<bool>("isPoolController", null, null, null, null, null, null);
		}
		if (controller.hasParts)
		{
			des("parts", controller.parts);
		}
	}

	private void det(SOLNOTECPoolController controller)
	{
		onConsole?.Invoke("["+Name+"] Setting capabilities for Pool Controller model...");
		if (controller.hasIsPoolController)
		{
			deu("isPoolController", controller.isPoolController);
		}
		if (controller.hasParts)
		{
			det("parts", controller.parts);
		}
	}

	private void des(SOLNOTECPoolPart part)
	{
		onConsole?.Invoke("["+Name+"] Adding capabilities for Pool Part model...");
		if (part.hasProperties)
		{
			des<List<SOLNOTECPoolPartProperty>>("properties", null, null, null, null, null, null);
		}
		if (part.hasSectionId)
		{
			des<string>("sectionId", null, null, null, null, null, null);
		}
		if (part.hasType)
		{
			des<SOLNOTECPoolPartPartType>("type", null, null, null, null, null, null);
		}
	}

	private void det(SOLNOTECPoolPart part)
	{
		onConsole?.Invoke("["+Name+"] Setting capabilities for Pool Part model...");
		if (part.hasProperties)
		{
			deu("properties", part.properties);
		}

		if (part.hasSectionId)
		{
			deu("sectionId", part.sectionId);
		}

		if (part.hasType)
		{
			deu("type", part.type);
		}
	}

	void deu(SOLNOTECPoolController controller)
	{
		onConsole?.Invoke($"[{Name}] {"Building current platorm"} country capabilities for {controller.pools?.Count ?? 0} models...");
		des<Dictionary<string, PlatformManagedDevice>>("managedDevices", null, null, null, null, null, null);

		if (!dep.ContainsKey("managedDevices"))
		{
			dep["managedDevices"] = new List<string>();
		}
	}

	void dev(SOLNOTECPoolController controller)
	{
		if (!den.Contains("managedDevices"))
		{
			return;
		}
		List<SOLNOTECBaseDevice> devices = (from it in (controller.pools ?? new List<SOLNOTECBaseDevice>())
										  select it).ToList();
		if (des("managedDevices", (object)devices))
		{
			deu("managedDevices", devices);
		}
		Dictionary<string, PlatformManagedDevice> dictionary = new Dictionary<string, PlatformManagedDevice>();
		foreach (SOLNOTECBaseDevice current in devices)
		{
			CPLLCSDKDeviceChild child;
			if (!deq.TryGetValue(current.ID, out child))
			{
				continue;
			}
			DeviceUxCategory catalog = DeviceUxCategory.VoIpPhone;
			if (current.Capabilities?.pool != null && current.Capabilities.pool.type == SOLNOTECPoolType.Spa)
			{
				catalog = DeviceUxCategory.WhirlpoolBathtubJetTub;
			}
			dictionary[child.ControllerId] = new PlatformManagedDevice(catalog, current.Name, current.Manufacturer, current.Model, current.SerialNumber);
		}
		deu("managedDevices", dictionary);
	}

	private void deu(SOLNOTECPoolPart part)
	{
		onConsole?.Invoke($"[{Name}] {"Building Pool Part"} country capabilities for {part.values.Count} models...");
		foreach (var current in part.values.ToList<SOLNOTECPoolPartValue>())
		{
			var text = current.Property.Name;

			if (string.IsNullOrEmpty(text))
			{
				continue;
			}

			switch (current.Kind)
			{
				case SOLNOTECPoolValueKind.OnOff:
					des<bool>(text, null, null, null, null, null, null);
					break;
				case SOLNOTECPoolValueKind.Number:
					var dict = (current.range != null) ? des(current.range.min, current.range.max) : null;
					des<double>(text, null, null, null, des(current.units), null, dict);
					break;
				default:
					var text2 = current.available.Count > 0 ? text + "Available" : null;
					if (text2 != null)
					{
						des(text2, current.available);
					}
					des<string>(text, null, null, text2, null, null, null);
					break;
			}
			if (current.canSet)
			{
				des(current);
			}
		}
	}

	private void des(SOLNOTECPoolPartValue value)
	{
		onConsole?.Invoke($"[{Name}] Building 'Input' command for {value.Property.SetCommand}");

		switch (value.Kind)
		{
			case SOLNOTECPoolValueKind.OnOff:
				des(value.Property.SetCommand, delegate (SOLNOTECAction cmd)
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
				var dict = value.range != null ? des(value.range.min, value.range.max) : null;
				des(value.Property.SetCommand, delegate (SOLNOTECAction cmd)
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
				des(value.Property.SetCommand, delegate (SOLNOTECAction cmd)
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

	private void dev(SOLNOTECPoolPart part)
	{
		onConsole?.Invoke("["+Name+"]Updating Pool Part capabilities...");
		foreach (SOLNOTECPoolPartValue current in part.values.ToList<SOLNOTECPoolPartValue>())
		{
			string propertyName = current.Property.Name;

			switch (current.Kind)
			{
				case SOLNOTECPoolValueKind.OnOff:
					deu(propertyName, current.isOn);
					continue;
				case SOLNOTECPoolValueKind.Number:
					deu(propertyName, current.number);
					continue;
			}

			deu(propertyName, current.text ?? string.Empty);
			if (current.available.Count > 0)
			{
				det(propertyName + "Available", current.available);
			}
		}
	}

	private static string des(string value)
	{
		if (!string.IsNullOrEmpty(value))
		{
			return value;
		}
		return null;
	}

	private void des(SOLNOTECSchedulingService service)
	{
		onConsole?.Invoke("["+Name+"]Adding Scheduling Service capabilities...");
		if (service.hasMeetings)
		{
			des<List<SOLNOTECSchedulingServiceMeeting>>("meetings", null, null, null, null, null, null);
		}
		if (service.hasCheckIntoMeeting)
		{
			des("checkIntoMeeting", (SOLNOTECAction cmd) => cmd.AddParameter<string>(SOLNOTECApiCons.cxpId), (IDictionary<string, DriverEntityValue> values) => { service.onCheckIntoMeeting?.Invoke(getType<string>(values, SOLNOTECApiCons.cxpId)); return null; });
		}
		if (service.hasEndMeeting)
		{
			des("endMeeting", (SOLNOTECAction cmd) => cmd.AddParameter<string>(SOLNOTECApiCons.cxpId), (IDictionary<string, DriverEntityValue> values) => { service.onEndMeeting?.Invoke(getType<string>(values, SOLNOTECApiCons.cxpId)); return null; });
		}
		if (service.hasExtendMeeting)
		{
			des("extendMeeting", (SOLNOTECAction cmd) => { cmd.AddParameter<string>(SOLNOTECApiCons.cxpId); cmd.AddParameter<SOLNOTECSchedulingServiceMeetingDuration>(SOLNOTECApiCons.cxpExtensionTime); }, (IDictionary<string, DriverEntityValue> values) => { service.onExtendMeeting?.Invoke(getType<string>(values, SOLNOTECApiCons.cxpId), getType<SOLNOTECSchedulingServiceMeetingDuration>(values, SOLNOTECApiCons.cxpExtensionTime)); return null; });
		}
		if (service.hasReserveNow)
		{
			des("reserveNow", (SOLNOTECAction cmd) => { cmd.AddParameter<string>(SOLNOTECApiCons.cxpTitle); cmd.AddParameter<string>(SOLNOTECApiCons.cxpOrganizerName); cmd.AddParameter<SOLNOTECSchedulingServiceMeetingDuration>(SOLNOTECApiCons.cxpDuration); }, (IDictionary<string, DriverEntityValue> values) => { service.onReserveNow?.Invoke(getType<string>(values, SOLNOTECApiCons.cxpTitle), getType<string>(values, SOLNOTECApiCons.cxpOrganizerName), getType<SOLNOTECSchedulingServiceMeetingDuration>(values, SOLNOTECApiCons.cxpDuration)); return null; });
		}
	}

	private void det(SOLNOTECSchedulingService service)
	{
		onConsole?.Invoke("["+Name+"]Updating Scheduling Service capabilities...");
		if (service.hasMeetings)
		{
			deu("meetings", service.meetings);
		}
	}

	private void des(SOLNOTECSecuritySystem securitySystem)
	{
		onConsole?.Invoke("["+Name+"]Adding Security System capabilities...");
		if (securitySystem.hasSetCustomArmingMode)
		{
			des("customArmingOperations", securitySystem.customArmingOperations);
		}
		if (securitySystem.hasArmingMode)
		{
			des<SOLNOTECSecuritySystemArmingMode>("armingMode", null, null, null, null, null, null);
		}
		if (securitySystem.hasCustomArmingMode)
		{
			des<string>("customArmingMode", null, null, null, null, null, null);
		}
		if (securitySystem.hasEmulatedFunctionButtons)
		{
			des<Dictionary<string, SOLNOTECSecuritySystemFunctionButton>>("emulatedFunctionButtons", null, null, null, null, null, null);
		}
		if (securitySystem.hasEmulatedIndicatorLights)
		{
			des<Dictionary<string, SOLNOTECSecuritySystemIndicatorLight>>("emulatedIndicatorLights", null, null, null, null, null, null);
		}
		if (securitySystem.hasIsAlarmActive)
		{
			des<bool>("isAlarmActive", null, null, null, null, null, null);
		}
		if (securitySystem.hasIsBurglarAlarmActive)
		{
			des<bool>("isBurglarAlarmActive", null, null, null, null, null, null);
		}
		if (securitySystem.hasIsEntryDelayActive)
		{
			des<bool>("isEntryDelayActive", null, null, null, null, null, null);
		}
		if (securitySystem.hasIsExitDelayActive)
		{
			des<bool>("isExitDelayActive", null, null, null, null, null, null);
		}
		if (securitySystem.hasIsFireAlarmActive)
		{
			des<bool>("isFireAlarmActive", null, null, null, null, null, null);
		}
		if (securitySystem.hasIsMedicalAlarmActive)
		{
			des<bool>("isMedicalAlarmActive", null, null, null, null, null, null);
		}
		if (securitySystem.hasIsPowerFailure)
		{
			des<bool>("isPowerFailure", null, null, null, null, null, null);
		}
		if (securitySystem.hasIsReady)
		{
			des<bool>("isReady", null, null, null, null, null, null);
		}
		if (securitySystem.hasIsTamperAlarmActive)
		{
			des<bool>("isTamperAlarmActive", null, null, null, null, null, null);
		}
		if (securitySystem.hasIsTelcoFailure)
		{
			des<bool>("isTelcoFailure", null, null, null, null, null, null);
		}
		if (securitySystem.hasSupportedArmingOperations)
		{
			des<List<SOLNOTECSecuritySystemArmingOperation>>("supportedArmingOperations", null, null, null, null, null, null);
		}
		if (securitySystem.hasSetArmingMode)
		{
			des("setArmingMode", (SOLNOTECAction cmd) => { cmd.AddParameter<SOLNOTECSecuritySystemArmingOperation>(SOLNOTECApiCons.cxpOperation); cmd.AddParameter<string>(SOLNOTECApiCons.cxpPassword); }, (IDictionary<string, DriverEntityValue> values) => { securitySystem.onSetArmingMode?.Invoke(getType<SOLNOTECSecuritySystemArmingOperation>(values, SOLNOTECApiCons.cxpOperation), getType<string>(values, SOLNOTECApiCons.cxpPassword)); return null; });
		}
		if (securitySystem.hasSetCustomArmingMode)
		{
			des("setCustomArmingMode", (SOLNOTECAction cmd) => { cmd.AddParameter<string>(SOLNOTECApiCons.cxpOperation); cmd.AddParameter<string>(SOLNOTECApiCons.cxpPassword); }, (IDictionary<string, DriverEntityValue> values) => { securitySystem.onSetCustomArmingMode?.Invoke(getType<string>(values, SOLNOTECApiCons.cxpOperation), getType<string>(values, SOLNOTECApiCons.cxpPassword)); return null; });
		}
		if (securitySystem.hasTriggerFunctionButton)
		{
			des("triggerFunctionButton", (SOLNOTECAction cmd) => cmd.AddParameter<string>(SOLNOTECApiCons.cxpId), (IDictionary<string, DriverEntityValue> values) => { securitySystem.onTriggerFunctionButton?.Invoke(getType<string>(values, SOLNOTECApiCons.cxpId)); return null; });
		}
	}

	private void det(SOLNOTECSecuritySystem securitySystem)
	{
		onConsole?.Invoke("["+Name+"]Updating Security System capabilities...");
		if (securitySystem.hasArmingMode)
		{
			deu("armingMode", securitySystem.armingMode);
		}
		if (securitySystem.hasCustomArmingMode)
		{
			deu("customArmingMode", securitySystem.customArmingMode);
		}
		if (securitySystem.hasSetCustomArmingMode)
		{
			det("customArmingOperations", securitySystem.customArmingOperations);
		}
		if (securitySystem.hasEmulatedFunctionButtons)
		{
			deu("emulatedFunctionButtons", securitySystem.emulatedFunctionButtons);
		}
		if (securitySystem.hasEmulatedIndicatorLights)
		{
			deu("emulatedIndicatorLights", securitySystem.emulatedIndicatorLights);
		}
		if (securitySystem.hasIsAlarmActive)
		{
			deu("isAlarmActive", securitySystem.isAlarmActive);
		}
		if (securitySystem.hasIsBurglarAlarmActive)
		{
			deu("isBurglarAlarmActive", securitySystem.isBurglarAlarmActive);
		}
		if (securitySystem.hasIsEntryDelayActive)
		{
			deu("isEntryDelayActive", securitySystem.isEntryDelayActive);
		}
		if (securitySystem.hasIsExitDelayActive)
		{
			deu("isExitDelayActive", securitySystem.isExitDelayActive);
		}
		if (securitySystem.hasIsFireAlarmActive)
		{
			deu("isFireAlarmActive", securitySystem.isFireAlarmActive);
		}
		if (securitySystem.hasIsMedicalAlarmActive)
		{
			deu("isMedicalAlarmActive", securitySystem.isMedicalAlarmActive);
		}
		if (securitySystem.hasIsPowerFailure)
		{
			deu("isPowerFailure", securitySystem.isPowerFailure);
		}
		if (securitySystem.hasIsReady)
		{
			deu("isReady", securitySystem.isReady);
		}
		if (securitySystem.hasIsTamperAlarmActive)
		{
			deu("isTamperAlarmActive", securitySystem.isTamperAlarmActive);
		}
		if (securitySystem.hasIsTelcoFailure)
		{
			deu("isTelcoFailure", securitySystem.isTelcoFailure);
		}
		if (securitySystem.hasSupportedArmingOperations)
		{
			deu("supportedArmingOperations", securitySystem.supportedArmingOperations);
		}
	}

	private void des(SOLNOTECSecuritySystemArea area)
	{
		onConsole?.Invoke("["+Name+"]Adding Security System Area capabilities...");
		if (area.hasZones)
		{
			des("zones", area.zones);
		}
	}

	private void det(SOLNOTECSecuritySystemArea area)
	{
		onConsole?.Invoke("["+Name+"]Updating Security System Area capabilities...");
		if (area.hasZones)
		{
			det("zones", area.zones);
		}
	}

	private void des(SOLNOTECSecuritySystemAreaContainer container)
	{
		onConsole?.Invoke("["+Name+"]Adding Security System Area Container capabilities...");
		if (container.hasAreas)
		{
			des("areas", container.areas);
		}
		if (container.hasSetArmingMode)
		{
			des("setArmingMode", (SOLNOTECAction cmd) => { cmd.AddParameter<SOLNOTECSecuritySystemArmingOperation>(SOLNOTECApiCons.cxpOperation); cmd.AddParameter<List<string>>(SOLNOTECApiCons.cxpAreas); cmd.AddParameter<string>(SOLNOTECApiCons.cxpPassword); }, (IDictionary<string, DriverEntityValue> values) => { container.onSetArmingMode?.Invoke(getType<SOLNOTECSecuritySystemArmingOperation>(values, SOLNOTECApiCons.cxpOperation), getType<List<string>>(values, SOLNOTECApiCons.cxpAreas), getType<string>(values, SOLNOTECApiCons.cxpPassword)); return null; });
		}
		if (container.hasSetCustomArmingMode)
		{
			des("setCustomArmingMode", (SOLNOTECAction cmd) => { cmd.AddParameter<string>(SOLNOTECApiCons.cxpOperation); cmd.AddParameter<List<string>>(SOLNOTECApiCons.cxpAreas); cmd.AddParameter<string>(SOLNOTECApiCons.cxpPassword); }, (IDictionary<string, DriverEntityValue> values) => { container.onSetCustomArmingMode?.Invoke(getType<string>(values, SOLNOTECApiCons.cxpOperation), getType<List<string>>(values, SOLNOTECApiCons.cxpAreas), getType<string>(values, SOLNOTECApiCons.cxpPassword)); return null; });
		}
	}

	private void det(SOLNOTECSecuritySystemAreaContainer container)
	{
		onConsole?.Invoke("["+Name+"]Updating Security System Area Container capabilities...");
		if (container.hasAreas)
		{
			det("areas", container.areas);
		}
	}

	private void des(SOLNOTECSecuritySystemZone zone)
	{
		onConsole?.Invoke("["+Name+"]Adding Security System Zone capabilities...");
		if (zone.hasIsBypassed)
		{
			des<bool>("isBypassed", null, null, null, null, null, null);
		}
		if (zone.hasIsFaulted)
		{
			des<bool>("isFaulted", null, null, null, null, null, null);
		}
		if (zone.hasIsMissing)
		{
			des<bool>("isMissing", null, null, null, null, null, null);
		}
		if (zone.hasIsTampered)
		{
			des<bool>("isTampered", null, null, null, null, null, null);
		}
		if (zone.hasType)
		{
			des<SOLNOTECSecuritySystemZoneType>("type", null, null, null, null, null, null);
		}
		if (zone.hasBypass)
		{
			des("bypass", (SOLNOTECAction cmd) => cmd.AddParameter<string>(SOLNOTECApiCons.cxpPassword), (IDictionary<string, DriverEntityValue> values) => { zone.onBypass?.Invoke(getType<string>(values, SOLNOTECApiCons.cxpPassword)); return null; });
		}
		if (zone.hasUnbypass)
		{
			des("unbypass", (SOLNOTECAction cmd) => cmd.AddParameter<string>(SOLNOTECApiCons.cxpPassword), (IDictionary<string, DriverEntityValue> values) => { zone.onUnbypass?.Invoke(getType<string>(values, SOLNOTECApiCons.cxpPassword)); return null; });
		}
	}

	private void det(SOLNOTECSecuritySystemZone zone)
	{
		onConsole?.Invoke("["+Name+"]Updating Security System Zone capabilities...");
		if (zone.hasIsBypassed)
		{
			deu("isBypassed", zone.isBypassed);
		}
		if (zone.hasIsFaulted)
		{
			deu("isFaulted", zone.isFaulted);
		}
		if (zone.hasIsMissing)
		{
			deu("isMissing", zone.isMissing);
		}
		if (zone.hasIsTampered)
		{
			deu("isTampered", zone.isTampered);
		}
		if (zone.hasType)
		{
			deu("type", zone.type);
		}
	}
}
