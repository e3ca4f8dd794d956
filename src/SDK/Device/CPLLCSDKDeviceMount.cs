/*
 * Builds and drives the touch-panel screen for a motorized mount and turns operator input into
 * mount commands. The constructor creates only the controls the device supports. Link then wires
 * their console, exception and input handlers. The establish* methods register each control's
 * properties, actions and events with the owner, and the update methods refresh the screen from
 * device state. Every property write goes through the owner's Properties map, so
 * establishProperties must run before any method that writes those properties. Screen markup is
 * rebuilt whenever the enable state or PIN state changes.
 */
namespace SOLNOTEC.SDK.Device
{
	using System;
	using System.Collections.Generic;

	using SOLNOTEC.BaseClass;
	using SOLNOTEC.SDK.Extension;
	using Crestron.DeviceDrivers.SDK.EntityModel;
	using Crestron.DeviceDrivers.SDK.EntityModel.Data;

	public partial class CPLLCSDKDeviceMount : ICPLLCDevice, ICPLLCDeviceExtension, IDisposable
	{
		private Action<String> console;
		public Action<String, Exception> onException;
		public Action addAttributes;

		private SOLNOTECMountDevice device;
		private ICPLLCOwner owner;
		private CPLLCSDKDeviceSettings settings;

		private CPLLCSDKExtensionUIScreen screen;
		private CPLLCSDKExtensionUIEnableDisable enableDisable;
		private CPLLCSDKExtensionUIPinCode pinCode;
		private CPLLCSDKExtensionUIDNAV dnav;
		private CPLLCSDKExtensionUIButton buttonStop;
		private CPLLCSDKExtensionUIButton buttonHome;
		private CPLLCSDKExtensionUISlider<long> sliderElevation;
		private CPLLCSDKExtensionUISlider<long> sliderAzimuth;
		private List<CPLLCSDKExtensionUIButton> buttonsPreset = new List<CPLLCSDKExtensionUIButton>();
		private List<CPLLCSDKExtensionUIButton> buttonsPresetSave = new List<CPLLCSDKExtensionUIButton>();

		/// <summary>
		/// Each control gets a fixed slot number: 0 enable, 10 screen, 20 PIN, 30 jog, 40/41
		/// stop/home, 50/60 sliders, 100+ presets, 120+ preset saves. The preset count is clamped
		/// to 0..10, so 12 presets gives buttons 100..109 (and saves 120..129), and a negative
		/// count gives none.
		/// </summary>
		public CPLLCSDKDeviceMount(ICPLLCOwner owner, SOLNOTECMountDevice device)
		{
			try
			{
				this.device = device;
				this.owner = owner;
				settings = owner.Settings;
				if (settings.hasEnableDisable)
				{
					enableDisable = new CPLLCSDKExtensionUIEnableDisable(this.owner, "Power", 0);
				}
				screen = new CPLLCSDKExtensionUIScreen(this.owner, this.device, settings, 10);
				pinCode = new CPLLCSDKExtensionUIPinCode(this.owner, this.device, settings, 20);
				if (this.device.hasJog)
				{
					dnav = new CPLLCSDKExtensionUIDNAV(this.owner, "Jog", 30);
					dnav.hasEvent = true;
				}
				if (this.device.hasStop)
				{
					buttonStop = GetButton(40, "Stop", "##icon:stop##");
				}
				if (this.device.hasHome)
				{
					buttonHome = GetButton(41, "Home", "##icon:arrow-circle-up##");
				}
				if(this.device.hasPosition)
				{
					sliderElevation = GetSlider(50, "Elevation", this.device.elevation);
					sliderAzimuth = GetSlider(60, "Orientation", this.device.azimuth);
				}
				for (Int32 i = 1, j = Math.Min(Math.Max(this.device.presets, 0), 10); i <= j; i++)
				{
					buttonsPreset.Add(GetButton(100 + (i - 1), String.Format("Preset {0}", i), String.Empty));
					if(this.device.hasPresetSave)
					{
						buttonsPresetSave.Add(GetButton(120 + (i - 1), String.Format("Save Preset {0}", i), String.Empty));
					}
				}
			}
			catch (Exception e)
			{
				onException?.Invoke("CPLLCSDKDeviceMount: " + this.device?.Name + " [Error]", e);
				throw;
			}
		}

		/// <summary>
		/// Returns the console callback only while the owner is testing, or when there is no owner.
		/// Otherwise it returns null, so every onConsole?.Invoke in this class is skipped in normal
		/// operation.
		/// </summary>
		public Action<String> onConsole
		{
			get
			{
				if (!(owner?.isTesting ?? true))
				{
					return null;
				}
				return console;
			}
			set
			{
				console = value;
			}
		}

		/// <summary>
		/// Each button is created active with an action and without attributes of its own. The
		/// label serves as both the stored text and the displayed text.
		/// </summary>
		private CPLLCSDKExtensionUIButton GetButton(Int32 index, String label, String icon)
		{
			return new CPLLCSDKExtensionUIButton(owner, null, index, new CPLLCSDKUIXButton()
			{
				text = label,
				uiText = label,
				icon = icon,
				active = true,
				hasAction = true,
				noAttributes = true
			});
		}

		/// <summary>
		/// The device range is cast to Int64, and the step is raised to at least 1, so a range with
		/// step 0 becomes step 1. Saving and grouping are turned off for both sliders.
		/// </summary>
		private CPLLCSDKExtensionUISlider<long> GetSlider(Int32 index, String label, SOLNOTECRange range)
		{
			CPLLCSDKExtensionUISlider<long> slider = new CPLLCSDKExtensionUISlider<long>(owner, label, index, device.positionUnits)
			{
				Label = label,
				hasSave = false,
				useGroup = false
			};
			slider.setRange((Int64)range.min, (Int64)range.max, Math.Max((Int64)range.step, 1L));
			return slider;
		}

		/// <summary>
		/// Yields stop, home, the presets and then the preset-save buttons, skipping any that were
		/// not created. Dispose and every establish/initialize loop rely on this to reach only
		/// existing buttons.
		/// </summary>
		private IEnumerable<CPLLCSDKExtensionUIButton> Buttons()
		{
			if (buttonStop != null)
			{
				yield return buttonStop;
			}
			if (buttonHome != null)
			{
				yield return buttonHome;
			}
			foreach (CPLLCSDKExtensionUIButton button in buttonsPreset)
			{
				yield return button;
			}
			foreach (CPLLCSDKExtensionUIButton button in buttonsPresetSave)
			{
				yield return button;
			}
		}

		/// <summary>
		/// Yields only the sliders that exist, which is both or neither, since they are created
		/// together when the device has position.
		/// </summary>
		private IEnumerable<CPLLCSDKExtensionUISlider<long>> Sliders()
		{
			if (sliderElevation != null)
			{
				yield return sliderElevation;
			}
			if (sliderAzimuth != null)
			{
				yield return sliderAzimuth;
			}
		}

		#region IDisposable

		public void Dispose()
		{
			enableDisable?.Dispose();
			screen?.Dispose();
			pinCode?.Dispose();
			dnav?.Dispose();
			foreach (CPLLCSDKExtensionUIButton button in Buttons())
			{
				button.Dispose();
			}
			foreach (CPLLCSDKExtensionUISlider<long> slider in Sliders())
			{
				slider.Dispose();
			}
		}

		#endregion

		/// <summary>
		/// Console and exception handlers are attached before the UI is first built. Without an
		/// enable switch, the full screen is shown at once, because nothing will later raise
		/// EnableDisableValueChanged.
		/// </summary>
		public void Link()
		{
			try
			{
				onConsole?.Invoke($"CPLLCSDKDeviceMount: {this.device.Name} [Link]->{settings.isTesting}");
				if (enableDisable != null)
				{
					enableDisable.onConsole = console;
					enableDisable.onException += onException;
					enableDisable.onValueChanged += EnableDisableValueChanged;
				}
				else
				{
					enableDisableUI(true);
				}
				screen.onConsole = console;
				screen.onException += onException;
				pinCode.onConsole = console;
				pinCode.onException += onException;
				pinCode.Link(settings.isTesting);
				pinCode.onPinLocked += PinLocked;
				pinCode.onPinUnLocked += PinUnLocked;
				if (dnav != null)
				{
					dnav.onConsole = console;
					dnav.onException += onException;
					dnav.onKeyPressed = DNAV;
				}
				Button(buttonStop, ButtonStop);
				Button(buttonHome, ButtonHome);
				// j is copied inside the loop so each lambda captures its own preset number.
				// buttonsPreset[0] then recalls preset 1, instead of every lambda seeing the loop
				// variable's final value.
				for (Int32 i = 0; i < buttonsPreset.Count; i++)
				{
					Int32 j = i + 1;
					Button(buttonsPreset[i], () => ButtonPreset(j));
				}
				for (Int32 i = 0; i < buttonsPresetSave.Count; i++)
				{
					Int32 j = i + 1;
					Button(buttonsPresetSave[i], () => ButtonPresetSave(j));
				}
				if (sliderElevation != null)
				{
					sliderElevation.onConsole = console;
					sliderElevation.onException += onException;
					sliderElevation.onValueChanged = ElevationChanged;
				}
				if (sliderAzimuth != null)
				{
					sliderAzimuth.onConsole = console;
					sliderAzimuth.onException += onException;
					sliderAzimuth.onValueChanged = AzimuthChanged;
				}
				// The UI is initialized first so that updateUI finds owner.isInitialized already
				// set and only refreshes the PIN state.
				updateUIInitialize();
				updateUI();
			}
			catch (Exception e)
			{
				onException?.Invoke($"CPLLCSDKDeviceMount: {device.Name} [Link] [Exception]", e);
			}
		}

		/// <summary>
		/// Null buttons (features the device lacks) are skipped. A press hands the action to the
		/// one-argument Button overload rather than invoking it directly.
		/// </summary>
		private void Button(CPLLCSDKExtensionUIButton button, Action action)
		{
			if (button == null)
			{
				return;
			}
			button.onConsole = console;
			button.onException += onException;
			button.onButtonPressed = () => Button(() => action());
		}

		/// <summary>
		/// Any key press extends the PIN timer, even when commands are not sent because isDevice is
		/// false. Keys 1–4 jog up/down/left/right and key 5 homes; any other key does nothing.
		/// </summary>
		private void DNAV(Int64 key)
		{
			onConsole?.Invoke($"CPLLCSDKDeviceMount: {device.Name} [DNAV] Key->{key} isDevice->{settings.isDevice}");
			pinCode?.timerExtend();
			if (!settings.isDevice)
			{
				return;
			}
			switch (key)
			{
				case 1: device.setJogUp(); break;
				case 2: device.setJogDown(); break;
				case 3: device.setJogLeft(); break;
				case 4: device.setJogRight(); break;
				case 5: device.setHome(); break;
			}
		}

		/// <summary>
		/// The PIN timer is extended first, and the target is sent to the mount only when isDevice
		/// is set.
		/// </summary>
		private void Position(Int64 elevation, Int64 azimuth)
		{
			onConsole?.Invoke($"CPLLCSDKDeviceMount: {device.Name} [Position] Elevation->{elevation} Azimuth->{azimuth} isDevice->{settings.isDevice}");
			pinCode?.timerExtend();
			if (settings.isDevice)
			{
				device.setPosition(elevation, azimuth);
			}
		}

		public void licenseStateChanged(bool state)
		{
			onConsole?.Invoke($"CPLLCSDKDeviceMount: {device.Name} [licenseStateChanged]-> {state}");
			setEnable(state);
		}

		/// <summary>
		/// Returns quietly until establishProperties has created DEVICE.MAIN.ENABLE. The result
		/// requires both the incoming state and device availability, so a licensed but unavailable
		/// device still writes false.
		/// </summary>
		private void setEnable(bool state)
		{
			onConsole?.Invoke($"CPLLCSDKDeviceMount: {device.Name} [Enable/Disable], State->{state}, isAvailable->{device.isAvailable}");
			if (!owner.Properties.ContainsKey("DEVICE.MAIN.ENABLE"))
			{
				return;
			}
			SOLNOTECProperty<Boolean>	enableProperty = (SOLNOTECProperty<Boolean>) owner.Properties["DEVICE.MAIN.ENABLE"];
			enableProperty.Value = state && device.isAvailable;
		}

		/// <summary>
		/// Attribute registration happens between beginExtension and endExtension. addAttributes
		/// runs last, inside that window, so extra attributes are included when func applies the
		/// configuration.
		/// </summary>
		public void establishAttributes(DelegateDataDrivenConfigurationController.ApplyConfigurationItemValuesFunc func)
		{
			try
			{
				onConsole?.Invoke($"CPLLCSDKDeviceMount: {device.Name} EstablishAttributes->{owner.isTesting}");
				owner.beginExtension(true, false);
				screen.establishAttributes();
				pinCode.establishAttributes();
				enableDisable?.establishAttributes();
				addAttributes?.Invoke();
				owner.endExtension(func);
				
			}
			catch (Exception e)
			{
				onException?.Invoke($"CPLLCSDKDeviceMount: {device.Name} [EstablishAttributes] [Exception]", e);
			}
		}

		/// <summary>
		/// The PIN attributes are read first so that settings.hasPin is current before
		/// enableDisableUI rebuilds the header that depends on it. A missing enable switch counts
		/// as enabled.
		/// </summary>
		public void RetrieveAttributes()
		{
			onConsole?.Invoke($"CPLLCSDKDeviceMount: {device.Name} [RetrieveAttributes]");
			pinCode?.retrieveAttributes();
			settings.hasPin = pinCode?.hasPinCode ?? false;
			screen?.retrieveAttributes();
			enableDisable?.retrieveAttributes();
			enableDisableUI(enableDisable?.State ?? true);
		}

		#region ICPLLCDeviceExtension

		public void establishProperties()
		{
			try
			{
				onConsole?.Invoke($"CPLLCSDKDeviceMount: {device.Name} [establishProperties]");
				owner.Base.establishPropertiesUI();
				owner.Base.establishPropertiesMain();
				CPLLCSDKDeviceProperties.establish(owner, "DEVICE.MAIN.UI.ENABLE", "DEVICE.MAIN.UI.HIDDEN", "DEVICE.MAIN.UI.OPEN.ICON", "DEVICE.MAIN.UI.OPEN.LABEL", "DEVICE.MAIN.UI.OPEN.VALUE", "DEVICE.MAIN.UI.URL");
				// This property must exist before setEnable or updateUI run, and it starts true.
				owner.Properties["DEVICE.MAIN.ENABLE"] = new SOLNOTECProperty<Boolean>(owner, "DEVICE.MAIN.ENABLE", null, null, null, null, false, true, false, null, null, null, null, null) { Value = true };
				enableDisable?.establishProperties();
				pinCode?.establishProperties();
				dnav?.establishProperties();
				foreach (CPLLCSDKExtensionUIButton button in Buttons())
				{
					button.establishProperties();
				}
				foreach (CPLLCSDKExtensionUISlider<long> slider in Sliders())
				{
					slider.establishProperties();
				}
			}
			catch (Exception e)
			{
				onException?.Invoke($"CPLLCSDKDeviceMount: {device.Name} [establishProperties]", e);
			}
		}

		public void establishActions()
		{
			onConsole?.Invoke($"CPLLCSDKDeviceMount: {device.Name} [establishActions]");
			enableDisable?.establishActions();
			pinCode?.establishActions();
			dnav?.establishActions();
			foreach (CPLLCSDKExtensionUIButton button in Buttons())
			{
				button.establishActions();
			}
			foreach (CPLLCSDKExtensionUISlider<long> slider in Sliders())
			{
				slider.establishActions();
			}
		}

		/// <summary>
		/// Enable and PIN events are always registered. Jog and button events are registered only
		/// when settings.hasEvents is set, and slider events are never registered here.
		/// </summary>
		public void establishEvents()
		{
			try
			{
				onConsole?.Invoke($"CPLLCSDKDeviceMount: {device.Name} [establishEvents]");
				enableDisable?.establishEvents();
				pinCode?.establishEvents();
				if (!settings.hasEvents)
				{
					return;
				}
				dnav?.establishEvents();
				foreach (CPLLCSDKExtensionUIButton button in Buttons())
				{
					button.establishEvents();
				}
			}
			catch (Exception e)
			{
				onException?.Invoke($"CPLLCSDKDeviceMount: {device.Name} [establishEvents]", e);
			}
		}

		public void handleInitialization()
		{
			onConsole?.Invoke($"CPLLCSDKDeviceMount: {device.Name} [handleInitialization]");
			update();
		}

		/// <summary>
		/// setEnable runs before the guard, so the enable flag follows the license even while the
		/// owner has an error or is initializing. Slider positions are pushed only when neither
		/// condition holds and the owner is licensed.
		/// </summary>
		public void update()
		{
			setEnable(owner.isLicensed);
			onConsole?.Invoke($"CPLLCSDKDeviceMount: {device.Name} [update] Elevation->{device.elevation.value} Azimuth->{device.azimuth.value}");
			if (owner.Base._hasError || owner.initializing || !owner.isLicensed)
			{
				return;
			}
			using (owner.Base.PropertyChangeTracker.StartBatchedUpdate())
			{
				sliderElevation?.setValue((Int64)device.elevation.value);
				sliderAzimuth?.setValue((Int64)device.azimuth.value);
			}
			updateUIControl((enableDisable?.State ?? true));
		}

		/// <summary>
		/// Sets owner.isInitialized at the end, which stops updateUI from running this again.
		/// </summary>
		public void updateUIInitialize()
		{
			onConsole?.Invoke($"CPLLCSDKDeviceMount: {device.Name} [updateUIInitialize] {settings.uiTitle}");
			using (owner.Base.PropertyChangeTracker.StartBatchedUpdate())
			{
				((SOLNOTECProperty<String>) owner.Properties["DEVICE.MAIN.UI.OPEN.LABEL"]).Value = settings.uiTitle;
				enableDisable?.initializeUI();
				pinCode?.initializeUI();
				dnav?.initializeUI();
				foreach (CPLLCSDKExtensionUIButton button in Buttons())
				{
					button.initializeUI();
				}
				foreach (CPLLCSDKExtensionUISlider<long> slider in Sliders())
				{
					slider.initializeUI();
				}
			}
			updateUIControl((enableDisable?.State ?? true));
			owner.isInitialized = true;
		}

		/// <summary>
		/// After the guard, only the PIN state is refreshed here. Slider values are refreshed by
		/// update.
		/// </summary>
		public void updateUI()
		{
			setEnable(owner.isLicensed);
			try
			{
				onConsole?.Invoke($"CPLLCSDKDeviceMount: {device.Name} [updateUI]->hasError:{owner.Base._hasError} initializing:{owner.initializing} isLicensed:{owner.isLicensed} isEnabled:{owner.isEnabled}");
				if (owner.Base._hasError || owner.initializing || !owner.isLicensed)
				{
					return;
				}
				if (!owner.isInitialized)
				{
					updateUIInitialize();
				}
				using (owner.Base.PropertyChangeTracker.StartBatchedUpdate())
				{
					pinCode?.updateUI(true, true);
				}
			}
			catch (Exception e)
			{
				onException?.Invoke($"CPLLCSDKDeviceMount: {device.Name} [updateUI] [Exception]", e);
			}
		}

		private void EnableDisableValueChanged(bool state)
		{
			onConsole?.Invoke($"CPLLCSDKDeviceMount: {device.Name} [EnableDisableValueChanged]->State:{state}");
			enableDisableUI(state);
		}
		/// <summary>
		/// PinLocked and PinUnLocked copy the current PIN flag into settings. The header built by
		/// UIScreen reads that flag the next time the screen markup is generated.
		/// </summary>
		private void PinLocked()
		{
			onConsole?.Invoke($"CPLLCSDKDeviceMount: {device.Name} [PinLocked]");
			settings.hasPin = pinCode.hasPinCode;
			enableDisableUI(enableDisable?.State ?? true);
		}

		private void PinUnLocked()
		{
			onConsole?.Invoke($"CPLLCSDKDeviceMount: {device.Name} [PinUnLocked]");
			settings.hasPin = pinCode.hasPinCode;
			enableDisableUI(enableDisable?.State ?? true);
		}

		/// <summary>
		/// When enabled, the full control page is published and the HIDDEN marker is cleared. When
		/// disabled, an empty page is published and the marker is set to "HIDDEN". The open button
		/// is refreshed either way.
		/// </summary>
		public void enableDisableUI(bool state)
		{
			onConsole?.Invoke($"CPLLCSDKDeviceMount: {device.Name} [enableDisableUI]->State:{state}");
			String uiEnable = (state ? UIScreen() : UIScreenEmpty());
			String uiHidden = (state ? String.Empty : "HIDDEN");
			using (owner.Base.PropertyChangeTracker.StartBatchedUpdate())
			{
				((SOLNOTECProperty<String>) owner.Properties["DEVICE.MAIN.UI.ENABLE"]).Value = uiEnable;
				((SOLNOTECProperty<String>) owner.Properties["DEVICE.MAIN.UI.HIDDEN"]).Value = uiHidden;
			}
			updateUIControl(state);
		}

		#endregion

		/// <summary>
		/// The page is assembled in this order: header, PIN pad, jog pad, stop/home row, preset
		/// rows, elevation and orientation sliders, then save rows. Absent controls contribute
		/// nothing, because a null string concatenates as empty.
		/// </summary>
		private String UIScreen()
		{
			onConsole?.Invoke($"CPLLCSDKDeviceMount: {device.Name} [UIScreen]->hasHome:{settings.hasHome} hasRoom:{settings.hasRoom} hasTileOnly:{settings.hasTileOnly} hasPin:{settings.hasPin}");
			String stopHomeButtons = CPLLCSDKUIX.uiButtonGroupBegin(18) +
							buttonStop?.createUI(21) +
							buttonHome?.createUI(21) +
							CPLLCSDKUIX.uiButtonGroupEnd(18);
			String presetButtons = uiButtons(buttonsPreset);
			String saveButtons = uiButtons(buttonsPresetSave);
			return CPLLCSDKUIX.uiHeader(settings.hasHome, settings.hasRoom, false, settings.hasTileOnly, settings.hasPin) +
				   CPLLCSDKUIX.uiPageBegin("DEVICE.MAIN.UI.HIDDEN", true) +
				   pinCode?.createUI(15) +
				   CPLLCSDKUIX.uiControlGroupBegin("DEVICE.MAIN.UI.HIDDEN", 12) +
				   dnav?.createUI(15) +
				   ((buttonHome != null || buttonStop != null) ? stopHomeButtons : String.Empty) +
				   ((buttonsPreset.Count != 0) ? presetButtons : String.Empty) +
				   sliderElevation?.createUI(15) +
				   sliderAzimuth?.createUI(15) +
				   ((buttonsPresetSave.Count != 0) ? saveButtons : String.Empty) +
				   CPLLCSDKUIX.uiControlGroupEnd(12) +
				  CPLLCSDKUIX.uiPageEnd() +
				  CPLLCSDKUIX.uiFooter();
		}

		/// <summary>
		/// Lays buttons out in rows of up to five. For example, 7 buttons produce one group of
		/// indices 0–4 and a second group of 5–6, since GetRange(5, Math.Min(5, 2)) takes two.
		/// </summary>
		private static string uiButtons(List<CPLLCSDKExtensionUIButton> buttons)
		{
			String	result = String.Empty;
			for (Int32 i = 0; i < buttons.Count; i = i + 5)
			{
				result = result + 
						 CPLLCSDKUIX.uiButtonGroupBegin(18) +
						 String.Concat(buttons.GetRange(i, Math.Min(5, buttons.Count - i)).ConvertAll(b => b.createUI(21))) +
						 CPLLCSDKUIX.uiButtonGroupEnd(18);
			}
			return result;
		}

		private String UIScreenEmpty()
		{
			onConsole?.Invoke($"CPLLCSDKDeviceMount: {device.Name} [UIScreenEmpty]");
			return CPLLCSDKUIX.uiHeader(settings.hasHome, settings.hasRoom) +
				   CPLLCSDKUIX.uiPageBegin("DEVICE.MAIN.UI.HIDDEN", true) +
				   CPLLCSDKUIX.uiPageEnd() +
				   CPLLCSDKUIX.uiFooter();
		}

		/// <summary>
		/// When value is false, the fixed asset path stands in for the control text. The same
		/// string is written to both OPEN.VALUE and URL.
		/// </summary>
		private void updateUIControl(Boolean value)
		{
			String uiValue = (value ? UIControl() : "archive:///assets/Press-Me.svg");
			onConsole?.Invoke($"CPLLCSDKDeviceMount: {device.Name} [updateUIControl]->{uiValue}");
			using (owner.Base.PropertyChangeTracker.StartBatchedUpdate())
			{
				((SOLNOTECProperty<String>) owner.Properties["DEVICE.MAIN.UI.OPEN.ICON"]).Value = settings.iconClose;
				((SOLNOTECProperty<String>) owner.Properties["DEVICE.MAIN.UI.OPEN.LABEL"]).Value = settings.uiTitle;
				((SOLNOTECProperty<String>) owner.Properties["DEVICE.MAIN.UI.OPEN.VALUE"]).Value = uiValue;
				((SOLNOTECProperty<String>) owner.Properties["DEVICE.MAIN.UI.URL"]).Value = uiValue;
			}
		}

		/// <summary>
		/// Shows the position as "elevation/azimuth", so elevation 30 and azimuth 120 give
		/// "30/120". Until the device has position support and is initialized, the UI title is
		/// shown instead.
		/// </summary>
		private String UIControl()
		{
			if (!device.hasPosition || !device.isInitialized)
			{
				return settings.uiTitle;
			}
			return String.Format("{0}/{1}", device.elevation.value, device.azimuth.value);
		}

		private void ButtonStop()
		{
			device.setStop();
		}

		private void ButtonHome()
		{
			device.setHome();
		}

		/// <summary>
		/// A press extends the PIN timer, and the command is sent only when isDevice is set, the
		/// same gate as the jog pad and the position sliders.
		/// </summary>
		private void Button(Action action)
		{
			pinCode?.timerExtend();
			if (settings.isDevice)
			{
				action();
			}
		}

		/// <summary>
		/// Presets are numbered from 1.
		/// </summary>
		private void ButtonPreset(Int32 number)
		{
			device.setPreset(number);
		}

		private void ButtonPresetSave(Int32 number)
		{
			device.savePreset(number);
		}

		/// <summary>
		/// The new elevation is paired with the orientation slider's current value, falling back to
		/// the device's azimuth. For example, 45 with the slider at 90 sends Position(45, 90).
		/// </summary>
		private void ElevationChanged(Int64 value)
		{
			Position(value, sliderAzimuth?.Value ?? (Int64)device.azimuth.value);
		}

		/// <summary>
		/// This mirrors ElevationChanged: the new orientation is sent with the elevation slider's
		/// current value, falling back to the device's elevation.
		/// </summary>
		private void AzimuthChanged(Int64 value)
		{
			Position(sliderElevation?.Value ?? (Int64)device.elevation.value, value);
		}
	}
}
