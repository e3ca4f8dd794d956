/*
 * Connects one pulse-style button device to touch-panel UI extensions and keeps the owner's shared
 * property table in step with them. The constructor builds a close button, an optional
 * enable/disable extension, a screen extension and a button extension. The host's establish and
 * retrieve calls pass through to each extension, and Link then wires callbacks and fills in the
 * UI. The UIHeader, UIFooter and button-text properties switch between an online layout and an
 * offline layout. A panel press or the trigger action pulses the device with a press followed at
 * once by a release.
 */
namespace SOLNOTEC.SDK.Device
{
	using SOLNOTEC.BaseClass;
	using SOLNOTEC.SDK.Device.Commands;
	using SOLNOTEC.SDK.Extension;
	using Crestron.DeviceDrivers.SDK.EntityModel;
	using Crestron.DeviceDrivers.EntityModel.Data;
	using System;

	public class CPLLCSDKDeviceButton : ICPLLCDevice, ICPLLCDeviceExtension, IDisposable
	{
		Action<string> console;
		public Action<string> onConsole
		{
			// When the owner is testing, or there is no owner at all (the `?? true` case), the
			// stored delegate is returned; otherwise callers get null and every
			// `onConsole?.Invoke` is skipped.
			get => (getOwner()?.isTesting ?? true) ? console : null;
			set => console = value;
		}
		public Action<string, Exception> onException;
		public Action addAttributes;

		CPLLCSDKExtensionUIScreen screen;
		CPLLCSDKExtensionUIEnableDisable enableDisable;
		CPLLCSDKExtensionUIButton button;
		CPLLCSDKUIXButton closeButton;

		SOLNOTECButtonDevice device;
		ICPLLCOwner owner;
		CPLLCSDKDeviceSettings settings;

		/// <summary>
		/// .Ctor
		/// </summary>
		/// <param name="device">High-level device driver instance for the device.</param>
		public CPLLCSDKDeviceButton(ICPLLCOwner owner, SOLNOTECButtonDevice device)
		{
			try
			{
				// The device is assigned first because the catch block reads `getDevice().Name`.
				assign(device);
				assign(owner);
				assign(owner.Settings);
				assign(CPLLCSDKUIX.closeButton(getSettings()));

				getCloseButton().id = string.Empty;

				// Without this setting the enable/disable extension stays null, which is why every
				// later use of it is null-checked or branches on null.
				if (getSettings().hasEnableDisable)
				{
					assign(new CPLLCSDKExtensionUIEnableDisable(getOwner(), "Enable", 0));
				}

				assign(new CPLLCSDKExtensionUIScreen(getOwner(), getDevice(), getSettings(), 10));
				assign(new CPLLCSDKExtensionUIButton(getOwner(), null, 30, getCloseButton()));
			}
			catch (Exception exception)
			{
				onException?.Invoke("Ctor Exception[" + getDevice().Name + "]", exception);
				throw;
			}
		}

		CPLLCSDKExtensionUIScreen getScreen() => screen;
		void assign(CPLLCSDKExtensionUIScreen v) => screen = v;
		CPLLCSDKExtensionUIEnableDisable getEnableDisable() => enableDisable;
		void assign(CPLLCSDKExtensionUIEnableDisable v) => enableDisable = v;
		CPLLCSDKExtensionUIButton getButton() => button;
		void assign(CPLLCSDKExtensionUIButton v) => button = v;
		CPLLCSDKUIXButton getCloseButton() => closeButton;
		void assign(CPLLCSDKUIXButton v) => closeButton = v;
		internal SOLNOTECButtonDevice getDevice() => device;
		internal void assign(SOLNOTECButtonDevice v) => device = v;
		internal ICPLLCOwner getOwner() => owner;
		internal void assign(ICPLLCOwner v) => owner = v;
		internal CPLLCSDKDeviceSettings getSettings() => settings;
		internal void assign(CPLLCSDKDeviceSettings v) => settings = v;

		/// <summary>
		/// Performs Ctor cleanup.
		/// </summary>
		public void Dispose()
		{
			getEnableDisable()?.Dispose();
			getScreen()?.Dispose();
			getButton()?.Dispose();
		}

		/// <summary>
		/// Links Runtime Instance to Ctor Instance
		/// </summary>
		public void Link()
		{
			try
			{
				onConsole?.Invoke($"{CPLLCSDK.ua()}{getDevice().Name}:Link()-Testing[{getSettings().isTesting}]");

				// With an enable/disable extension, the layout follows its value-changed event.
				// Without one, the online layout is applied at once and never changes.
				if (getEnableDisable() != null)
				{
					// Children get the raw `console` field rather than `onConsole`, so their
					// logging is not gated by the testing check above.
					getEnableDisable().onConsole = console;
					getEnableDisable().onException += onException;
					getEnableDisable().onValueChanged += enableDisableChanged;
				}
				else
				{
					enableDisableUI(true);
				}

				getScreen().onConsole = console;
				getScreen().onException += onException;
				getButton().onConsole = console;
				getButton().onException += onException;
				getButton().onButtonPressed = buttonPressed;

				// The button is linked before initialization and update, because both of those
				// call into the button.
				getButton().Link(getSettings().isTesting);

				updateUIInitialize();
				updateUI();
			}
			catch (Exception exception)
			{
				onException?.Invoke("LinkerException[" + getDevice().Name + "]", exception);
			}
		}

		public void licenseStateChanged(bool state)
		{
			onConsole?.Invoke($"{CPLLCSDK.ua()}{getDevice().Name}:licenseStateChanged()[{state}]");
			updateLicenseStateProperty(state);
		}

		/// <summary>
		/// Publishes licensed AND available. For example, a licensed owner with an unavailable
		/// device gives false.
		/// </summary>
		void updateLicenseStateProperty(bool extensionLicenseState)
		{
			onConsole?.Invoke($"{CPLLCSDK.ua()}{getDevice().Name}:LicenseStateProperty[{extensionLicenseState}][{getDevice().isAvailable}]");

			// Before `establishProperties` has created the property, this returns silently instead
			// of throwing.
			if (!getOwner().Properties.ContainsKey("DriverLicenseState"))
			{
				return;
			}

			((SOLNOTECProperty<bool>)getOwner().Properties["DriverLicenseState"]).Value = extensionLicenseState && getDevice().isAvailable;
		}

		/// <summary>
		/// Establishes Driver Attributes
		/// </summary>
		/// <param name="func"></param>
		public void establishAttributes(DelegateDataDrivenConfigurationController.ApplyConfigurationItemValuesFunc func)
		{
			try
			{
				onConsole?.Invoke($"{CPLLCSDK.ua()}{getDevice().Name}:establishAttributes()[{getOwner().isTesting}][{getSettings().hasUi}]");

				// Attributes from the screen, button, enable/disable extension and the
				// `addAttributes` callback are collected between `beginExtension` and
				// `endExtension`, which applies them through `func`.
				getOwner().beginExtension(true, false);

				getScreen()?.establishAttributes();
				getButton()?.establishAttributes();
				getEnableDisable()?.establishAttributes();

				addAttributes?.Invoke();

				getOwner().endExtension(func);
			}
			catch (Exception exception)
			{
				onException?.Invoke("EAException[" + getDevice().Name + "]", exception);
			}
		}

		/// <summary>
		/// Retrieves Driver Attributes
		/// </summary>
		public void RetrieveAttributes()
		{
			onConsole?.Invoke($"{CPLLCSDK.ua()}{getDevice().Name}:RetrieveAttributes()");

			getScreen()?.retrieveAttributes();
			getButton()?.retrieveAttributes();
			getEnableDisable()?.retrieveAttributes();

			// Re-applies the online or offline layout from the restored enable/disable state.
			if (getEnableDisable() != null)
				enableDisableUI(getEnableDisable().State);
		}

		/// <summary>
		/// Establishes Driver Properties
		/// </summary>
		public void establishProperties()
		{
			try
			{
				onConsole?.Invoke($"{CPLLCSDK.ua()}{getDevice().Name}:establishProperties()");

				getOwner().Base.establishPropertiesUI();
				getOwner().Base.establishPropertiesMain();
				CPLLCSDKDeviceProperties.establish(getOwner(), "UIHeader", "UIFooter", "UIButtonOne", "UIButtonTwo", "UIIconClose", "BackgroundType");

				// Created with true, so the UI starts out as licensed until
				// `updateLicenseStateProperty` writes the real value.
				getOwner().Properties["DriverLicenseState"] = new SOLNOTECProperty<bool>(getOwner(), "DriverLicenseState") { Value = true };

				getEnableDisable()?.establishProperties();
				getButton()?.establishProperties();
			}
			catch (Exception exception)
			{
				onException?.Invoke("EPException[" + getDevice().Name + "]", exception);
			}
		}

		/// <summary>
		/// Establishes Driver Actions
		/// </summary>
		public void establishActions()
		{
			onConsole?.Invoke($"{CPLLCSDK.ua()}{getDevice().Name}:establishActions()");

			getEnableDisable()?.establishActions();
			getButton()?.establishActions();

			// The trigger action is routed to `triggerEventExecuted`, which both pulses the device
			// and fires the button's event.
			SOLNOTECAction.UI(getOwner(), "BUTTON-TRIGGER-EVENT").onExecuted += triggerEventExecuted;
		}

		void buttonPressed()
		{
			// The label says "update", but the log line comes from a press.
			onConsole?.Invoke($"{CPLLCSDK.ua()}{getDevice().Name}:update[{getSettings().isDevice}]");

			// When the settings do not mark this as a device, a press changes nothing on the
			// device.
			if (!getSettings().isDevice)
			{
				return;
			}

			try
			{
				// Press and release are sent back to back, so the device sees a single momentary
				// pulse.
				getDevice().setPress();
				getDevice().setRelease();
			}
			catch (Exception exception)
			{
				onException?.Invoke("TPUCException[" + getDevice().Name + "]Pressed", exception);
			}
		}

		/// <summary>
		/// Establishes Driver Events
		/// </summary>
		public void establishEvents()
		{
			try
			{
				onConsole?.Invoke($"{CPLLCSDK.ua()}{getDevice().Name}:establishEvents()");

				getEnableDisable()?.establishEvents();

				// When events are disabled, enable/disable events are still set up, but the
				// button's events are skipped.
				if (!getSettings().hasEvents)
				{
					return;
				}

				getButton()?.establishEvents();
			}
			catch (Exception exception)
			{
				onException?.Invoke($"{CPLLCSDK.ua()}{getDevice().Name}:establishEvents()", exception);
			}
		}

		public void triggerEvent()
		{
			onConsole?.Invoke($"{CPLLCSDK.ua()}{getDevice().Name}:triggerEvent()");

			getButton()?.triggerEvent();
		}

		public void handleInitialization()
		{
			try
			{
				onConsole?.Invoke($"{CPLLCSDK.ua()}{getDevice().Name}:handleInitialization()");
			}
			catch (Exception exception)
			{
				onException?.Invoke("HIException[" + getDevice().Name + "]", exception);
			}
		}

		public void enableDisableUI(bool state)
		{
			onConsole?.Invoke($"{CPLLCSDK.ua()}{getDevice().Name}:enableDisableUI");

			// Online gives the full layout, no footer and the configured button text. Offline
			// gives a bare page, the fixed footer and the text "RS-OFFLINE".
			string header = state ? onlineUI() : offlineUI();
			string footer = state ? string.Empty : CPLLCSDKDefinesUX.UI_HTML_FOOTER;
			string button = state ? getButton().Value.text : "RS-OFFLINE";

			// The batch sends the four property changes together, so the panel never shows a mixed
			// layout. Both button properties receive the same text.
			using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
			{
				((SOLNOTECProperty<string>)getOwner().Properties["UIHeader"]).Value = header;
				((SOLNOTECProperty<string>)getOwner().Properties["UIFooter"]).Value = footer;
				((SOLNOTECProperty<string>)getOwner().Properties["UIButtonOne"]).Value = button;
				((SOLNOTECProperty<string>)getOwner().Properties["UIButtonTwo"]).Value = button;
			}

			onConsole?.Invoke("EnabledDisabled UI for [" + header + "]");
		}

		string onlineUI()
		{
			onConsole?.Invoke($"{CPLLCSDK.ua()}{getDevice().Name}:{nameof(onlineUI)}[{getSettings().hasHome}][{getSettings().hasRoom}][{getSettings().hasClick}][{getSettings().hasTileOnly}][{getSettings().hasPin}]");

			// If the button is null, `createUI` yields null, and string concatenation treats it as
			// empty, leaving an empty control group.
			return CPLLCSDKUIX.uiHeader(getSettings().hasHome, getSettings().hasRoom, getSettings().hasClick, getSettings().hasTileOnly, getSettings().hasPin)
				+ CPLLCSDKUIX.uiPageBegin("main", true)
				+ CPLLCSDKUIX.uiControlGroupBegin("buttons", 12)
					+ getButton()?.createUI(15)
				+ CPLLCSDKUIX.uiControlGroupEnd(12)
				+ CPLLCSDKUIX.uiPageEnd()
				+ CPLLCSDKUIX.uiFooter(string.Empty);
		}

		string offlineUI()
		{
			onConsole?.Invoke($"{CPLLCSDK.ua()}{getDevice().Name}:offlineUI()");

			// Only the home and room flags are passed, and the page has no controls.
			return CPLLCSDKUIX.uiHeader(getSettings().hasHome, getSettings().hasRoom)
				+ CPLLCSDKUIX.uiPageBegin("main", true)
				+ CPLLCSDKUIX.uiPageEnd()
				+ CPLLCSDKUIX.uiFooter(string.Empty);
		}

		public void update()
		{
			// The licence property is refreshed outside the try, and `updateUI` refreshes it
			// again.
			updateLicenseStateProperty(getOwner().isLicensed);

			try
			{
				onConsole?.Invoke($"{CPLLCSDK.ua()}{getDevice().Name}:update()");

				updateUI();
			}
			catch (Exception exception)
			{
				onException?.Invoke("UException[" + getDevice().Name + "]", exception);
			}
		}

		public void updateUIInitialize()
		{
			// Initialization values are batched along with each extension's `initializeUI`, so
			// they reach the panel as one update.
			using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
			{
				((SOLNOTECProperty<string>)getOwner().Properties["UIIconClose"]).Value = getSettings().iconClose;
				((SOLNOTECProperty<string>)getOwner().Properties["BackgroundType"]).Value = getSettings().coverType;

				getEnableDisable()?.initializeUI();
				getButton()?.initializeUI();
			}

			// `updateUI` checks this flag, so initialization runs lazily only while the flag is
			// false.
			getOwner().isInitialized = true;
		}

		public void updateUI()
		{
			updateLicenseStateProperty(getOwner().isLicensed);

			try
			{
				onConsole?.Invoke($"{CPLLCSDK.ua()}{getDevice().Name}:updateUI[{getOwner().Base._hasError}][{getOwner().initializing}][{getOwner().isLicensed}][{getOwner().isEnabled}][{getDevice().isOn}]");

				// An error, an initialization in progress or a missing licence stops the UI update
				// here. For example, an unlicensed owner gets only the DriverLicenseState write
				// made above.
				if (getOwner().Base._hasError || getOwner().initializing || !getOwner().isLicensed)
				{
					return;
				}

				if (!getOwner().isInitialized)
				{
					updateUIInitialize();
				}

				onConsole?.Invoke($"{CPLLCSDK.ua()}{getDevice().Name}:updateUIButtonOK[{getSettings().uiCloseFeedback}][{getSettings().uiOpenFeedback}]");

				using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
				{
					// Both flags passed to `updateUI` are always true here.
					getButton()?.updateUI(true, true);
				}
			}
			catch (Exception exception)
			{
				onException?.Invoke("UUIException[" + getDevice().Name + "]", exception);
			}
		}

		void enableDisableChanged(bool state)
		{
			onConsole?.Invoke($"{CPLLCSDK.ua()}{getDevice().Name}:enableDisable[{state}]");

			// Each enable/disable change rebuilds the whole header, footer and button text.
			enableDisableUI(state);
		}

		/// <summary>
		/// The action's name and arguments are ignored. Every execution pulses the device (when it
		/// is a device) and then fires the button's trigger event.
		/// </summary>
		void triggerEventExecuted(string name, System.Collections.Generic.IDictionary<string, DriverEntityValue> parameters)
		{
			onConsole?.Invoke($"{CPLLCSDK.ua()}{getDevice().Name}:triggerEvent()");

			buttonPressed();
			triggerEvent();
		}
	}
}
