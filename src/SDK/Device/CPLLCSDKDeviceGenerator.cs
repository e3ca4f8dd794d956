/*
 * Wraps a generator device as a driver extension. It builds a runtime status page with an optional
 * enable/disable switch and a pin code gate, and raises paired change events as the generator
 * state moves. The host calls establishProperties, establishAttributes, establishActions and
 * establishEvents to register members, then RetrieveAttributes to read stored settings, and Link
 * to wire the UI children. After that, update and updateUI push device values into properties, the
 * text list and the events. The flags on _settings and on the device decide which UI parts,
 * attributes and events exist at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Crestron.DeviceDrivers.SDK.EntityModel;
using Crestron.DeviceDrivers.SDK.EntityModel.Data;
using Crestron.DeviceDrivers.SDK.EntityModel.Custom;
using SOLNOTEC.SDK.Extension;
using SOLNOTEC.BaseClass;
using System.Globalization;

// Generic iAqualink generator device helper.
// Provides a runtime/status UI, a Pin gate using the standard Pin Code
// extension, and status/fault/battery events.

namespace SOLNOTEC.SDK.Device
{
	public class CPLLCSDKDeviceGenerator : ICPLLCDevice, ICPLLCDeviceExtension, IDisposable
	{
		/* Start Events */
		public const string ceRunning = "ceRunning";
		/// <summary>
		/// Events come in pairs: one name is raised for a true condition and its partner for false.
		/// establishEvents removes all sixteen names before recreating only the pairs this device
		/// supports.
		/// </summary>
		public const string ceStopped = "ceStopped";
		public const string ceExerciseStarted = "ceExerciseStarted";
		public const string ceExerciseEnded = "ceExerciseEnded";
		public const string ceReady = "ceReady";
		public const string ceNotReady = "ceNotReady";
		public const string ceUtilityLost = "ceUtilityLost";
		public const string ceUtilityRestored = "ceUtilityRestored";
		public const string ceAlarm = "ceAlarm";
		public const string ceAlarmCleared = "ceAlarmCleared";
		public const string ceMaintenanceDue = "ceMaintenanceDue";
		public const string ceMaintenanceDone = "ceMaintenanceDone";
		public const string ceBatteryLow = "ceBatteryLow";
		public const string ceBatteryOk = "ceBatteryOk";
		public const string ceOffline = "ceOffline";
		public const string ceOnline = "ceOnline";
		/* End Events */

		/* Start IO Names */
		public const string ioLowBattery = "lowBattery";
		/* End IO Names */

		public Action<string, Exception> onException;
		/// <summary>
		/// Invoked inside establishAttributes between beginExtension and endExtension, so any
		/// attributes it adds are registered with the extension's own.
		/// </summary>
		public Action addAttributes; // Driver-supplied action and event attributes.

		/// <summary>
		/// Source of every status value shown or evented here; each public method dereferences it
		/// without a null check, so the constructor must receive a non-null device.
		/// </summary>
		private SOLNOTEC.BaseClass.SOLNOTECGeneratorDevice _solnotecDevice;
		
		// 💫 Start Extension and Device Implementation UI Attributes. 💫
		private ICPLLCOwner _owner;
		private CPLLCSDKDeviceSettings _settings;
		private CPLLCSDKExtensionUIScreen _uiScreen;
		private CPLLCSDKExtensionUIEnableDisable _uiEnableDisable;
		private CPLLCSDKExtensionUIPinCode _uiPinCode;
		private CPLLCSDKExtensionUITextList _uiTextList;
		// 💫 End Extension and Device Implementation UI Attributes. 💫

		/* Start Event Attributes */
		private SOLNOTECChangeEvent _ceRunning;
		private SOLNOTECChangeEvent _ceExercising;
		private SOLNOTECChangeEvent _ceReady;
		private SOLNOTECChangeEvent _ceUtilityLost;
		private SOLNOTECChangeEvent _ceAlarm;
		private SOLNOTECChangeEvent _ceMaintenanceDue;
		private SOLNOTECChangeEvent _ceBatteryLow;
		private SOLNOTECChangeEvent _ceOffline;
		/// <summary>
		/// Low battery threshold read back from the stored Battery Volts attribute; null when there
		/// is no battery or the stored text is empty or unparseable, which turns the low battery
		/// test off.
		/// </summary>
		private double? _batteryThresholdVolts;
		/// <summary>
		/// Latched low battery state used for hysteresis; it survives between updates and is
		/// cleared only by RetrieveAttributes or by a recovery reading.
		/// </summary>
		private bool _batteryIsLow;
		/* End Event Attributes */

		public Action<string> onConsole
		{
			// The ?? binds before ?:, so the action is returned when the owner is null or testing,
			// and null otherwise, which silences every onConsole?.Invoke call outside testing.
			get { return _owner?.isTesting ?? true ? _consoleAction : null; }
			set { _consoleAction = value; }
		}
		private Action<string> _consoleAction;

		// Main constructor.
		public CPLLCSDKDeviceGenerator(ICPLLCOwner owner, SOLNOTEC.BaseClass.SOLNOTECGeneratorDevice device)
		{
			// If any child extension fails to build, the exception is rethrown after reporting so
			// the caller never receives a half-built device.
			try
			{
				_solnotecDevice = device;
				_owner = owner;
				_settings = owner.Settings;

				if (_settings.hasEnableDisable)
				{
					// The enable/disable control exists only when the settings ask for it;
					// elsewhere a null _uiEnableDisable is treated as permanently enabled via
					// "?.State ?? true".
					_uiEnableDisable = new CPLLCSDKExtensionUIEnableDisable(_owner, "Property_Label_Enable_Disable", 0);
				}

				// The trailing numbers passed to the child extensions appear to order or identify
				// them; the text list uses 100 to keep its id apart from the others.
				_uiScreen = new CPLLCSDKExtensionUIScreen(_owner, _solnotecDevice, _settings, 10);

				_uiPinCode = new CPLLCSDKExtensionUIPinCode(_owner, _solnotecDevice, _settings, 20);

				// Initialize with unique control ID 100 to prevent collision.
				_uiTextList = new CPLLCSDKExtensionUITextList(_owner, "Property_Label_Runtime_Data", 100, 20, false, false);
			}
			catch(Exception e)
			{
				onException?.Invoke("System.Exception CPLLCSDKDeviceGenerator " + _solnotecDevice?.Name + " Constructor Error: ", e);
				throw;
			}
		}

		/// <summary>
		/// Disposes only the child extensions; the enable/disable child may be null, hence the
		/// null-conditional calls.
		/// </summary>
		public void Dispose()
		{
			_uiEnableDisable?.Dispose();
			_uiScreen?.Dispose();
			_uiPinCode?.Dispose();
			_uiTextList?.Dispose();
		}

		/// <summary>
		/// Must run after establishProperties, because updateUIInitialize and updateUI write into
		/// owner properties by name and cast them.
		/// </summary>
		public void Link()
		{
			try
			{
				// Children get the raw stored action, not the testing-gated getter.
				onConsole?.Invoke(string.Format("{0} CPLLCSDKDeviceGenerator Device {1} Link Device, Testing {2}", "💫", _solnotecDevice.Name, _settings.isTesting));

				// With no enable/disable control the UI is forced into its enabled layout once
				// here, since nothing else will ever call enableDisableUI with a state.
				if (_uiEnableDisable != null)
				{
					_uiEnableDisable.onConsole = _consoleAction;
					_uiEnableDisable.onException += onException;
					_uiEnableDisable.onValueChanged += on_uiEnableDisable_valueChanged;
				}
				else enableDisableUI(true);

				_uiScreen.onConsole = _consoleAction;
				_uiScreen.onException += onException;

				_uiTextList.onConsole = _consoleAction;
				_uiTextList.onException = onException;
				// The text list and pin code are linked before updateUIInitialize so their
				// initializeUI calls find them wired.
				_uiTextList.Link(_settings.isTesting);

				_uiPinCode.onConsole = _consoleAction;
				_uiPinCode.onException += onException;
				_uiPinCode.Link(_settings.isTesting);

				// Lock and unlock both just resync _settings.hasPin from the pin extension.
				_uiPinCode.onPinLocked += on_uiPinCode_locked;
				_uiPinCode.onPinUnLocked += on_uiPinCode_unLocked;

				// Initialization runs first so isInitialized is set; updateUI then skips its own
				// initialization call and goes straight to refreshing values.
				updateUIInitialize();
				updateUI();
			}
			catch(Exception e)
			{
				onException?.Invoke("System.Exception CPLLCSDKDeviceGenerator " + _solnotecDevice.Name + " Link Error: ", e);
			}
		}

		/// <summary>
		/// Depends on establishProperties having created the isLicensed property; the next update
		/// overwrites this value with device availability.
		/// </summary>
		public void licenseStateChanged(bool state)
		{
			onConsole?.Invoke(string.Format("{0} CPLLCSDKDeviceGenerator Device {1} licenseStateChanged {2}", "💫", _solnotecDevice.Name, state));
			((SOLNOTECProperty<bool>)_owner.Properties["isLicensed"]).Value = state;
		}

		// Add device and extension attributes.
		public void establishAttributes(DelegateDataDrivenConfigurationController.ApplyConfigurationItemValuesFunc func)
		{
			try
			{
				onConsole?.Invoke(string.Format("{0} CPLLCSDKDeviceGenerator Device {1} establishAttributes, Testing {2}", "💫", _solnotecDevice.Name, _owner.isTesting));
				// beginExtension and endExtension bracket all attribute registration; attributes
				// added outside this pair, including those from addAttributes, would not be part
				// of the applied configuration.
				_owner.beginExtension(doLink: true, doClear: false);

				_uiScreen.establishAttributes();
				_uiPinCode.establishAttributes();
				_uiEnableDisable?.establishAttributes();

				// The Battery Volts attribute is the user-entered low battery threshold, read back
				// in RetrieveAttributes, and exists only for battery-equipped devices.
				if (_solnotecDevice.hasBattery)
				{
					_owner.nd.addString(SOLNOTECGeneratorDevice.ndBatteryVolts, "Battery Volts", "*x", string.Empty, false, false);
				}

				addAttributes?.Invoke();

				_owner.endExtension(func);
			}
			catch(Exception e)
			{
				onException?.Invoke("System.Exception CPLLCSDKDeviceGenerator " + _solnotecDevice.Name + " establishAttributes Error: ", e);
			}
		}

		/// <summary>
		/// Reads stored attribute values back into runtime state and then refreshes everything
		/// through update.
		/// </summary>
		public void RetrieveAttributes()
		{
			onConsole?.Invoke("⚡" + _solnotecDevice.Name + " CPLLCSDKDeviceGenerator RetrieveAttributes");

			// The pin code attributes are retrieved before hasPin is read so the flag reflects the
			// stored pin rather than a stale one.
			_uiPinCode?.retrieveAttributes();
			_settings.hasPin = _uiPinCode?.hasPinCode ?? false;
			_uiScreen?.retrieveAttributes();
			_uiEnableDisable?.retrieveAttributes();
			// Reapplies the stored enabled state, defaulting to enabled when there is no control,
			// which rebuilds uiCommands with the fresh hasPin flag.
			enableDisableUI(_uiEnableDisable?.State ?? true);

			// Re-read the persisted battery low threshold and reset the
			// low-battery hysteresis state.
			_batteryThresholdVolts = _solnotecDevice.hasBattery ? ParseStoredDouble(_owner.nd.getString(SOLNOTECGeneratorDevice.ndBatteryVolts)) : null;
			// Clearing the latch means a new threshold is judged from scratch; a reading between
			// the threshold and threshold plus 0.3 then reports not low.
			_batteryIsLow = false;
			onConsole?.Invoke(string.Format("{0} {1} CPLLCSDKDeviceGenerator establishAttributes, battery threshold volts {2}", "💫", _solnotecDevice.Name, _batteryThresholdVolts));

			// Events not created by establishEvents are still null here, so the null-conditional
			// Reset skips them.
			foreach (SOLNOTECChangeEvent e in new SOLNOTECChangeEvent[] { _ceRunning, _ceExercising, _ceReady, _ceUtilityLost, _ceAlarm, _ceMaintenanceDue, _ceBatteryLow, _ceOffline })
			{
				e?.Reset();
			}

			// update does nothing while the owner is initializing, unlicensed or in error, so this
			// refresh can be silently skipped.
			update();
		}

		// Parse a stored numeric value, returns null for empty/unparseable.
		private static double? ParseStoredDouble(string value)
		{
			// Whitespace-only input also yields null rather than an exception.
			if (string.IsNullOrWhiteSpace(value)) return null;
			double parsed;
			// Parsing uses invariant culture with Float style, so "11.8" gives 11.8 and "1.2e1"
			// gives 12, but "11,8" fails because thousands separators are not allowed, and the
			// threshold becomes null.
			return double.TryParse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out parsed) ? parsed : (double?)null;
		}

		public void establishProperties()
		{
			try
			{
				onConsole?.Invoke("⚡" + _solnotecDevice.Name + " CPLLCSDKDeviceGenerator Device establishProperties");
				_owner.Base.establishPropertiesUI();
				_owner.Base.establishPropertiesMain();
				CPLLCSDKDeviceProperties.establish(_owner, "uiCommands", "uiDeviceName", "uiDisableReason", "uiIconTile", "uiTile", "uiTitle");

				// Created already true, so update and updateUI are not blocked by the isLicensed
				// guard before the first license or availability value arrives.
				_owner.Properties["isLicensed"] = new SOLNOTECProperty<bool>(_owner, "isLicensed", null, null, null, null, false, true) { Value = true };

				_uiEnableDisable?.establishProperties();
				_uiPinCode?.establishProperties();
				// _uiTextList is always built by the constructor, so it is called without a null
				// check, unlike the optional children above.
				_uiTextList.establishProperties();
			}
			catch(Exception e)
			{
				onException?.Invoke("System.Exception CPLLCSDKDeviceGenerator " + _solnotecDevice.Name + " establishProperties Error: ", e);
			}
		}

		public void establishActions()
		{			
			onConsole?.Invoke("" + _solnotecDevice.Name + " CPLLCSDKDeviceGenerator Device establishActions");
			_uiEnableDisable?.establishActions();
			_uiPinCode?.establishActions();
		}

		public void establishEvents()
		{
			try
			{
				onConsole?.Invoke("⚡" + _solnotecDevice.Name + " CPLLCSDKDeviceGenerator Device establishEvents");

				// Child extension events are registered before this class's own so removal below
				// only touches the generator event names.
				_uiEnableDisable?.establishEvents();
				_uiPinCode?.establishEvents();

				// Each event is held in its own private member so we can Reset()
				// and Update() it directly. Also remove any events left behind
				// on a previous link.
				var eventNames = new string[] { CPLLCSDKDeviceGenerator.ceRunning, CPLLCSDKDeviceGenerator.ceStopped,
					CPLLCSDKDeviceGenerator.ceExerciseStarted, CPLLCSDKDeviceGenerator.ceExerciseEnded, CPLLCSDKDeviceGenerator.ceReady,
					CPLLCSDKDeviceGenerator.ceNotReady, CPLLCSDKDeviceGenerator.ceUtilityLost, CPLLCSDKDeviceGenerator.ceUtilityRestored,
					CPLLCSDKDeviceGenerator.ceAlarm, CPLLCSDKDeviceGenerator.ceAlarmCleared, CPLLCSDKDeviceGenerator.ceMaintenanceDue,
					CPLLCSDKDeviceGenerator.ceMaintenanceDone, CPLLCSDKDeviceGenerator.ceBatteryLow, CPLLCSDKDeviceGenerator.ceBatteryOk,
					CPLLCSDKDeviceGenerator.ceOffline, CPLLCSDKDeviceGenerator.ceOnline };
				foreach (string name in eventNames)
				{
					SOLNOTECEvent.Remove(_owner, name);
				}
				// Fields are nulled after removal so that, if events are disabled or creation
				// throws part way, later Update and Reset calls skip them instead of touching
				// removed events.
				_ceRunning = _ceExercising = _ceReady = null;
				_ceUtilityLost = _ceAlarm = _ceMaintenanceDue = _ceBatteryLow = _ceOffline = null;

				// Without events in the settings every event field stays null and updateEvents
				// becomes a no-op for all of them.
				if (!_settings.hasEvents) return;

				_ceRunning = MakeEvent(CPLLCSDKDeviceGenerator.ceRunning, "Property_Event_Display_Name_Running", CPLLCSDKDeviceGenerator.ceStopped, "Property_Event_Display_Name_Stopped");
				_ceExercising = MakeEvent(CPLLCSDKDeviceGenerator.ceExerciseStarted, "Property_Event_Display_Name_Exercise_Started", CPLLCSDKDeviceGenerator.ceExerciseEnded, "Property_Event_Display_Name_Exercise_Ended");
				_ceReady = MakeEvent(CPLLCSDKDeviceGenerator.ceReady, "Property_Event_Display_Name_Ready", CPLLCSDKDeviceGenerator.ceNotReady, "Property_Event_Display_Name_Not_Ready");
				_ceAlarm = MakeEvent(CPLLCSDKDeviceGenerator.ceAlarm, "Property_Event_Display_Name_Alarm", CPLLCSDKDeviceGenerator.ceAlarmCleared, "Property_Event_Display_Name_Alarm_Cleared");
				_ceOffline = MakeEvent(CPLLCSDKDeviceGenerator.ceOffline, "Property_Event_Display_Name_Offline", CPLLCSDKDeviceGenerator.ceOnline, "Property_Event_Display_Name_Online");

				// Capability flags gate the optional pairs; for example a device with no battery
				// never gets _ceBatteryLow, so updateEvents cannot raise a battery event for it.
				if (_solnotecDevice.hasUtility)
				{
					_ceUtilityLost = MakeEvent(CPLLCSDKDeviceGenerator.ceUtilityLost, "Property_Event_Display_Name_Utility_Lost", CPLLCSDKDeviceGenerator.ceUtilityRestored, "Property_Event_Display_Name_Utility_Restored");
				}
				if (_solnotecDevice.hasMaintenance)
				{
					_ceMaintenanceDue = MakeEvent(CPLLCSDKDeviceGenerator.ceMaintenanceDue, "Property_Event_Display_Name_Maintenance_Due", CPLLCSDKDeviceGenerator.ceMaintenanceDone, "Property_Event_Display_Name_Maintenance_Completed");
				}
				if (_solnotecDevice.hasBattery)
				{
					_ceBatteryLow = MakeEvent(CPLLCSDKDeviceGenerator.ceBatteryLow, "Property_Event_Display_Name_Battery_Low", CPLLCSDKDeviceGenerator.ceBatteryOk, "Property_Event_Display_Name_Battery_Restored");
				}
			}
			catch(Exception e)
			{
				onException?.Invoke("System.Exception CPLLCSDKDeviceGenerator " + _solnotecDevice.Name + " establishEvents Error: ", e);
			}
		}

		/// <summary>
		/// Builds one paired event whose first name stands for the true state and second for the
		/// false state; the console and exception actions are copied as they are at this moment.
		/// </summary>
		private SOLNOTECChangeEvent MakeEvent(string nameChange, string labelChange, string nameNoChange, string labelNoChange)
		{
			return new SOLNOTECChangeEvent(_owner, nameChange, labelChange, nameNoChange, labelNoChange) { onConsole = _consoleAction,  onException = onException };
		}

		// 💫 Main initialization point. Runs before property subscriptions created. 💫
		public void handleInitialization()
		{
			onConsole?.Invoke("⚡" + _solnotecDevice.Name + " CPLLCSDKDeviceGenerator Device handleInitialization");
			// Same guard applies as in update, so during initialization this call may return
			// before touching any property.
			update();
		}

		// Enable/Disable the device User Interface and ui extension.
		public void enableDisableUI(bool state)
		{
			onConsole?.Invoke(string.Format("{0} CPLLCSDKDeviceGenerator Device {1} enableDisableUI, Enabled {2}", "💫", _solnotecDevice.Name, state));
			// The enabled layout includes the pin code panel and runtime list; the disabled layout
			// is only header, empty page and footer.
			var txtUICommands = state ? uiCommands() : uiCommandsDisable();
			var txtUILabel = state ? string.Empty : "Property_Label_Disabled_By_Programmer";
			
			// Batched so the commands and disable reason are applied together rather than as two
			// separate property changes.
			using (_owner.Base.PropertyChangeTracker.StartBatchedUpdate())
			{
				((SOLNOTECProperty<string>)_owner.Properties["uiCommands"]).Value = txtUICommands;
				((SOLNOTECProperty<string>)_owner.Properties["uiDisableReason"]).Value = txtUILabel;
			}

			// The tile text is recomputed even when disabled, where it becomes the fixed disabled
			// title instead of the device state.
			updateUITitle(state);
		}

		private string uiCommands()
		{
			onConsole?.Invoke(string.Format("{0} CPLLCSDKDeviceGenerator Device uiHeader Home {1} Room {2} Tile {3} Pin {4}", "💫", _solnotecDevice.Name, _settings.hasHome, _settings.hasRoom, _settings.hasTileOnly, _settings.hasPin));
			// hasPin is read at build time, so a pin lock change appears in the header only after
			// the next enableDisableUI rebuild.
			return CPLLCSDKUIX.uiHeader(_settings.hasHome, _settings.hasRoom, false, _settings.hasTileOnly, _settings.hasPin) +
				CPLLCSDKUIX.uiPageBegin("Iqconnect Generator", true) +
				_uiPinCode?.createUI(15) +
				_uiTextList.createUI(12) +
				CPLLCSDKUIX.uiPageEnd() +
				CPLLCSDKUIX.uiFooter(string.Empty);
		}

		private string uiCommandsDisable()
		{
			onConsole?.Invoke("💫" + _solnotecDevice.Name + " CPLLCSDKDeviceGenerator Device uiCommandsDisable");
			// Only the home and room flags are passed, leaving the header's other options at
			// whatever defaults uiHeader has.
			return CPLLCSDKUIX.uiHeader(_settings.hasHome, _settings.hasRoom) +
				CPLLCSDKUIX.uiPageBegin("Iqconnect Generator", true) +
				CPLLCSDKUIX.uiPageEnd() +
				CPLLCSDKUIX.uiFooter(string.Empty);
		}

		private void updateUITitle(bool state)
		{
			// The same text goes to both uiTile and uiDeviceName below.
			string txtTile = state ? tileState() : "Tile_Title_Generator_Disabled";
			onConsole?.Invoke("💫" + _solnotecDevice.Name + " CPLLCSDKDeviceGenerator Device updateUITitle, Tile Title " + txtTile);

			using (_owner.Base.PropertyChangeTracker.StartBatchedUpdate())
			{
				((SOLNOTECProperty<string>)_owner.Properties["uiIconTile"]).Value = _settings.iconOpen;
				((SOLNOTECProperty<string>)_owner.Properties["uiTitle"]).Value = _settings.uiTitle;
				((SOLNOTECProperty<string>)_owner.Properties["uiTile"]).Value = txtTile;
				((SOLNOTECProperty<string>)_owner.Properties["uiDeviceName"]).Value = txtTile;
			}
		}

		/// <summary>
		/// Picks the highest-priority condition: offline, then utility lost, then fault, then
		/// normal status. A reachable device with utility lost and fault code "E12" shows the
		/// utility lost title, not the fault.
		/// </summary>
		private string tileState()
		{
			if (!_solnotecDevice.isAvailable || _solnotecDevice.status == SOLNOTECGeneratorStatus.offline) return "Tile_Title_Generator_Offline";
			if (_solnotecDevice.hasUtility && _solnotecDevice.isUtilityLost) return "Tile_Title_Generator_Utility_Lost";
			// The fault code is appended after a space, so the result is the title key followed by
			// the code.
			if (_solnotecDevice.hasFault && !string.IsNullOrEmpty(_solnotecDevice.faultCode)) return "Tile_Title_Generator_Fault " + _solnotecDevice.faultCode;
			return tileStatus();
		}

		// The cleaned up, plain english status for the tile title and the
		// status line at the top of the runtime list.
		private string tileStatus()
		{
			// Device-supplied status text always wins over the status enum, even when it disagrees
			// with it.
			if (!string.IsNullOrEmpty(_solnotecDevice.statusText)) return _solnotecDevice.statusText;

			switch (_solnotecDevice.status)
			{
				case SOLNOTECGeneratorStatus.ready: return "Generator_Ready_Status_Tile";
				case SOLNOTECGeneratorStatus.running: return "Generator_Running_Status_Tile";
				case SOLNOTECGeneratorStatus.exercising: return "Generator_Exercising_Status_Tile";
				case SOLNOTECGeneratorStatus.warning: return "Generator_Warning_Status_Tile";
				case SOLNOTECGeneratorStatus.stopped: return "Generator_Stopped_Status_Tile";
				case SOLNOTECGeneratorStatus.offline: return "Tile_Title_Generator_Offline";
				default: return "Generator_Unknown_Status_Tile";
			}
		}

		// 💫 Update from controller. 💫
		/* Start Event Code Property Updates */
		public void update()
		{
			onConsole?.Invoke(string.Format("{0} CPLLCSDKDeviceGenerator Device {1} update", "💫", _solnotecDevice.Name, _solnotecDevice));
			// Skips all work while the owner is in error, initializing or unlicensed; no property,
			// list or event is touched in those states.
			if (_owner.Base._hasError || _owner.initializing || !_owner.isLicensed) return;

			try
			{
				using (_owner.Base.PropertyChangeTracker.StartBatchedUpdate())
				{
					((SOLNOTECProperty<bool>)_owner.Properties["isLicensed"]).Value = _solnotecDevice.isAvailable;
					_uiTextList.setLines(statusLines());
				}

				// Title and events are updated outside the batch, after the list lines have been
				// applied.
				updateUITitle(_uiEnableDisable?.State ?? true);
				updateEvents();
			}
			catch(Exception e)
			{
				onException?.Invoke("System.Exception CPLLCSDKDeviceGenerator " + _solnotecDevice.Name + " update Error: ", e);
			}
		}
		/* End Event Code Property Updates */

		// A friendly date / time string for the status display.
		private static string friendlyDate(DateTime value)
		{
			// Uses the current culture and a 12 hour clock: a time today shows only hour, minute
			// and AM/PM, any other day adds month, day and year.
			return value.Date == DateTime.Today ? string.Format("{0:hh:mm tt}", value) : string.Format("{0:MMM dd, yyyy hh:mm tt}", value);
		}

		// Build the runtime, status and data text lines.
		private List<string> statusLines()
		{
			var lines = new List<string>();
			var device = _solnotecDevice;

			// An unavailable device shows the offline title even if its status enum says
			// otherwise.
			lines.Add("Current State : " + (device.isAvailable ? tileStatus() : "Tile_Title_Generator_Offline"));

			if (device.hasUtility && device.isUtilityLost) lines.Add("Utility power is lost");
			// Trim drops the trailing space when faultText is empty, giving just "Fault" and the
			// code.
			if (device.hasFault && !string.IsNullOrEmpty(device.faultCode)) lines.Add(("Fault " + device.faultCode + " " + device.faultText).Trim());
			if (device.hasMaintenance && device.maintenanceDue) lines.Add(string.IsNullOrEmpty(device.maintenanceText) ? "Maintenance Due" : "Maintenance Due " + device.maintenanceText);
			// Battery, fuel, utility volts and signal are shown whenever their flag is set, even
			// when the value is zero or not yet read.
			if (device.hasBattery) lines.Add(string.Format("Battery {0:0.0}V", device.batteryVolts));
			if (device.hasRunHours) lines.Add(string.Format("Run Hours {0}", device.runHours));
			if (device.hasHoursProtected) lines.Add(string.Format("Hours Protected {0}", device.hoursProtected));
			if (device.hasExerciseTime) lines.Add(string.Format("Exercise Time {0}", device.exerciseMinutes));
			if (device.hasFuel) lines.Add(string.Format("Fuel {0:0}%", device.fuelLevel));
			if (device.hasUtilityVolts) lines.Add(string.Format("Utility {0:0}V", device.utilityVolts));
			if (device.hasSignal) lines.Add(string.Format("Signal {0:0}dBm", device.signalStrength));

			// With empty manufacturer and model and serial "123", id starts as "" and the comma
			// trim turns ", SN: 123" into "SN: 123".
			var id = (device.Manufacturer + " " + device.Model).Trim();
			if (!string.IsNullOrEmpty(device.SerialNumber)) id = (id + ", SN: " + device.SerialNumber).Trim(new char[] { ',', ' ' });
			if (id.Length > 0) lines.Add(id);
			// DateTime.MinValue marks a device that has never reported, so no Last Seen line is
			// added.
			if (device.lastSeen != DateTime.MinValue) lines.Add("Last Seen : " + friendlyDate(device.lastSeen));

			return lines;
		}

		// Fire the change events based on the current state.
		/* Start Event Code Event Updates */
		private void updateEvents()
		{
			// A disabled device raises nothing, so event state is frozen until it is enabled
			// again.
			if (!(_uiEnableDisable?.State ?? true)) return;

			// Offline is always evaluated first and matches the offline test in tileState.
			bool offline = !_solnotecDevice.isAvailable || _solnotecDevice.status == SOLNOTECGeneratorStatus.offline;
			_ceOffline?.Update(offline);
			// When offline or unknown the other events keep their last state, so a dropout does
			// not look like the generator stopping or clearing an alarm.
			if (offline || _solnotecDevice.status == SOLNOTECGeneratorStatus.unknown) return;

			_ceRunning?.Update(_solnotecDevice.isRunning);
			_ceExercising?.Update(_solnotecDevice.status == SOLNOTECGeneratorStatus.exercising);
			_ceReady?.Update(_solnotecDevice.status == SOLNOTECGeneratorStatus.ready);
			// Alarm is true for a warning status or for any fault with a non-empty code.
			_ceAlarm?.Update(_solnotecDevice.status == SOLNOTECGeneratorStatus.warning || (_solnotecDevice.hasFault && !string.IsNullOrEmpty(_solnotecDevice.faultCode)));

			if (_solnotecDevice.hasUtility) _ceUtilityLost?.Update(_solnotecDevice.isUtilityLost);
			if (_solnotecDevice.hasMaintenance) _ceMaintenanceDue?.Update(_solnotecDevice.maintenanceDue);

			// Low battery, only tested when a battery reading and a threshold
			// are available, with a small hysteresis so battery event change
			// isn't constant event notifications.
			if (_solnotecDevice.hasBattery && _batteryThresholdVolts.HasValue && _solnotecDevice.batteryVolts > 0)
			{
				if (_solnotecDevice.batteryVolts < _batteryThresholdVolts.Value) _batteryIsLow = true;
				else if (_solnotecDevice.batteryVolts >= _batteryThresholdVolts.Value + 0.3) _batteryIsLow = false;
				_ceBatteryLow?.Update(_batteryIsLow);
			}
		}
		/* End Event Code Event Updates */

		// 💫 Update UI panels and properties and retrieved attributes in Link. 💫
		public void updateUIInitialize()
		{
			// Sets the stored title and initializes each child panel once, then marks the owner
			// initialized so updateUI does not repeat this.
			onConsole?.Invoke("💫 " + _solnotecDevice.Name + " CPLLCSDKDeviceGenerator Device updateUIInitialize Title " + _settings.uiTitle);
			using (_owner.Base.PropertyChangeTracker.StartBatchedUpdate())
			{
				((SOLNOTECProperty<string>)_owner.Properties["uiTitle"]).Value = _settings.uiTitle;
				_uiEnableDisable?.initializeUI();
				_uiPinCode?.initializeUI();
				_uiTextList.initializeUI();
			}

			updateUITitle(_uiEnableDisable?.State ?? true);
			// Set last, after the title has been written, so updateUI only sees the owner as
			// initialized once the panels are ready.
			_owner.isInitialized = true;
		}

		// 💫 Updates all UI panels, properties and event subscriptions. 💫
		public void updateUI()
		{
			try
			{
				onConsole?.Invoke(string.Format("{0} CPLLCSDKDeviceGenerator Device {1} updateUI _hasError {2} initializing {3} isLicensed {4} isEnabled {5}", "💫", _solnotecDevice.Name, _owner.Base._hasError, _owner.initializing, _owner.isLicensed, _owner.isEnabled));
				// The device element may not be available during initialization, so exit until it is.
				if (_owner.Base._hasError || _owner.initializing || !_owner.isLicensed) return;
				if (_owner.isInitialized == false) updateUIInitialize();

				// 💫 Begin UI Groups of code. 💫
				using (_owner.Base.PropertyChangeTracker.StartBatchedUpdate())
				{
					// The pin panel is refreshed inside its own batch before update pushes the
					// status values.
					_uiPinCode?.updateUI(true, true);
				}

				// 💫 Update Property Value Change GUI. No user interaction needed. 💫
				update();
			}
			catch (Exception e)
			{
				onException?.Invoke("System.Exception CPLLCSDKDeviceGenerator " + _solnotecDevice.Name + " updateUI: ", e);
			}
		}

		// 💫 UI Event Implementations Start Here. 💫
		/* Start Event Code Event Handlers */

		private void on_uiEnableDisable_valueChanged(bool state)
		{
			onConsole?.Invoke(string.Format("{0} CPLLCSDKDeviceGenerator Device {1} on_uiEnableDisable_valueChanged {2}", "💫", _solnotecDevice.Name, state));
			// Rebuilds the commands, disable reason and tile title; events resume on the next
			// update because updateEvents reads the same state.
			enableDisableUI(state);
		}

		private void on_uiPinCode_locked()
		{
			onConsole?.Invoke("💫" + _solnotecDevice.Name + " CPLLCSDKDeviceGenerator Device on_uiPinCode_locked");
			// Only the flag is refreshed; the header showing it is rebuilt later by
			// enableDisableUI.
			_settings.hasPin = _uiPinCode.hasPinCode;
		}

		private void on_uiPinCode_unLocked()
		{
			onConsole?.Invoke("💫" + _solnotecDevice.Name + " CPLLCSDKDeviceGenerator Device on_uiPinCode_unLocked");
			_settings.hasPin = _uiPinCode.hasPinCode;
		}

		/* End Event Code Event Handlers */
	}
}
