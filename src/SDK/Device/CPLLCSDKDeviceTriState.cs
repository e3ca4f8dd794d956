/*
 * Wraps an open/close/stop device in a set of UI modules (an optional enable switch, a screen
 * module, a PIN lock, the open/close/stop control and an optional selector drop-down) and turns
 * their events into device commands. The constructor builds the modules from the owner's settings.
 * Link wires their logging, exception and value events to this class. Each establish and retrieve
 * method then forwards the same call to every module that exists, in a fixed order. update and
 * updateUI push the device state into the owner's Properties dictionary inside batched updates,
 * and run a one-time UI initialization once the owner is free of errors, not initializing and
 * licensed.
 */
using System;
using Crestron.DeviceDrivers.SDK.EntityModel;
using Crestron.DeviceDrivers.SDK.EntityModel.Data;
using Newtonsoft.Json;
using SOLNOTEC.Support;
using SOLNOTEC.SDK.Extension;
using SOLNOTEC.BaseClass;

namespace SOLNOTEC.SDK.Device
{
        public class CPLLCSDKDeviceTriState : ICPLLCDevice, ICPLLCDeviceExtension , IDisposable
	{
		Action<string> _console = null;
		/// <summary>
		/// The getter returns the stored logger only when the owner reports testing, or when there
		/// is no owner; otherwise it returns null, so every onConsole?.Invoke call in this class
		/// does nothing.
		/// </summary>
		public Action<string> onConsole { get => (_owner?.isTesting ?? true) ? _console : null ; set => _console = value; }
		/// <summary>
		/// Link combines the handlers present at that moment into each module's own onException, so
		/// handlers added after Link reach only this class's catch blocks.
		/// </summary>
		public Action<string, Exception> onException;

		protected SOLNOTECTriStateDevice	_device       = null;
		protected ICPLLCOwner			_owner        = null;
		protected CPLLCSDKDeviceSettings		_settings = null;

		protected CPLLCSDKExtensionUIScreen   _uiScreen      = null;
		protected CPLLCSDKExtensionUIEnableDisable _uiEnable = null;
		protected CPLLCSDKExtensionUIPinCode  _uiPin         = null;
		protected CPLLCSDKExtensionUITriState _uiTriState    = null;
		protected CPLLCSDKExtensionUIDropDown _uiDropDown    = null;

		/**
		 * The action used to add additional attributes are add UI.
		 */
		public Action addAttributes;
		/// <summary>
		/// Raised from uiSelectorDidChange with the chosen value, after the PIN timer has been
		/// extended.
		/// </summary>
		public Action<string> onSelectorChanged;

		// plugin state management
		protected bool _firstUpdate = false;
		protected long _firstUpdateValue;

		protected SOLNOTECTimer _limitTimer = null;

		/**
		 *	Device constructor. Processes builder class containing all settings for the device.
		 */
		public CPLLCSDKDeviceTriState(ICPLLCOwner owner, SOLNOTECTriStateDevice device)
		{
			try
			{                
                this._device = device;
                this._owner = owner;                
                this._settings = owner.Settings;
                
                // The three buttons are only handed to the tri-state module; the stop button is
                // also built from the device, the other two only from settings.
                CPLLCSDKUIXButton close = CPLLCSDKUIX.closeButton(_settings);
                CPLLCSDKUIXButton open  = CPLLCSDKUIX.openButton(_settings);
                CPLLCSDKUIXButton stop  = CPLLCSDKUIX.stopButton(_device, _settings);
                // Without this module, Link renders the UI as enabled straight away.
                if (_settings.hasEnableDisable)
                {
                    _uiEnable = new CPLLCSDKExtensionUIEnableDisable(_owner, "Enable", 0);
                }
                _uiScreen   = new CPLLCSDKExtensionUIScreen(_owner, _device, _settings, 10);
				_uiPin      = new CPLLCSDKExtensionUIPinCode(_owner, _device, _settings, 20);
                _uiTriState = new CPLLCSDKExtensionUITriState(_owner, _device, _settings, 100, close, open, stop);
                // The drop-down needs both a non-empty label and at least one choice; a null
                // choice list gives a null comparison, which is false, so it is skipped too.
                if (!string.IsNullOrEmpty(_settings.selectorLabel))
                {
                    if (_settings.selectorChoices?.Count > 0)
                    {
                        // Choice events are on and saving is off; for a label of Mode the sequence
                        // name becomes "Set Mode".
                        _uiDropDown = new CPLLCSDKExtensionUIDropDown(_owner, _settings.selectorLabel, 110, _settings) { SequenceName = "Set " + _settings.selectorLabel, hasSave = false, hasChoiceEvents = true };
                    }
                }
			}
			catch (Exception e)
			{
				onException?.Invoke("device(" + _device.Name + ") constructor", e);
				throw;
			}
		}

		/// <summary>
		/// Each module is disposed only if it was created; the handlers attached in Link are not
		/// removed here.
		/// </summary>
		public void Dispose()
		{
			onConsole?.Invoke("device(" + _device.Name + ") Dispose");
			_uiEnable?.Dispose();
			_uiScreen?.Dispose();
			_uiPin?.Dispose();
			_uiTriState?.Dispose();
			_uiDropDown?.Dispose();
		}

		bool _licStateChg = false;
		/**
		 * Link the device to the UI.
		 * This action has an implied calling hierarchy, all instantiated user interface
		 * modules are chained together.
		 */
		public void Link()
		{
	    	try
			{
				onConsole?.Invoke($"device({_device.Name}) Device.Link testing: {_settings.isTesting} status: {_device.isOn}");

				// link UI components together
				if (_uiEnable != null)
				{
					// The raw backing field is passed on, so modules receive the logger whether or
					// not the owner is testing.
					_uiEnable.onConsole = _console;
					_uiEnable.onException += onException;
                    _uiEnable.onValueChanged += uiEnableChanged;

				}
				else
				{
					// Writes the enabled page and tri-state feedback at once, because no enable
					// event will ever arrive to do it.
					enableDisableUI(true);
				}
				_uiScreen.onConsole = _console;
				_uiScreen.onException += onException;

				_uiPin.onConsole = _console;
				_uiPin.onException += onException;
				_uiPin.Link(_settings.isTesting);
				_uiPin.onPinLocked += uiPinLocked;
				_uiPin.onPinUnLocked += uiPinUnLocked;
				
				_uiTriState.onConsole = _console;
				_uiTriState.onException += onException;
				_uiTriState.onButtonPressed += uiButtonPressed;
				_uiTriState.onStopPressed += buttonStop;
				_uiTriState.onStateChanged += buttonStateChanged;
				_uiTriState.onValueChanged += buttonToggled;
				_uiTriState.onTiltPressed += buttonTilted;
				// The tri-state module is linked first and then seeded with the device's current
				// isOn value.
				_uiTriState.Link(_settings.isTesting);
				_uiTriState.setValue(_device.isOn);

				if (_uiDropDown != null)
				{
					_uiDropDown.onConsole = _console;
					_uiDropDown.onException += onException;
					// Assignment, not +=, so any handler already on the drop-down is replaced.
					_uiDropDown.onValueChanged = uiSelectorDidChange;
				}
			}
			catch (Exception e)
		    {
				onException?.Invoke("device(" + _device.Name + ") Device.Link", e);
			}
		}

		public void licenseStateChanged(bool state)
		{
			onConsole?.Invoke($"device({_device.Name}) licenseStateChanged {state}");
			licensedDevice(state);
		}

		/// <summary>
		/// Availability is the licence state AND the device's own isAvailable: licensed but device
		/// unavailable publishes false. It returns quietly until establishProperties has created
		/// the property.
		/// </summary>
		void licensedDevice(bool state)
		{
			onConsole?.Invoke($"device({_device.Name}) licensedDevice {state} isAvailable: {_device.isAvailable}");
			if (!_owner.Properties.ContainsKey(CPLLCSDKProperties.kPropIsAvailable))
			{
				return;
			}
			((SOLNOTECProperty<bool>)_owner.Properties[CPLLCSDKProperties.kPropIsAvailable]).Value = state && _device.isAvailable;
   		}

		public void establishAttributes(Crestron.DeviceDrivers.SDK.EntityModel.DelegateDataDrivenConfigurationController.ApplyConfigurationItemValuesFunc func)
		{
			try
			{
				onConsole?.Invoke($"device({_device.Name}) Device.establishAttributes isTesting: {_owner.isTesting}");

				// Every module's attributes, and any added through addAttributes, are registered
				// between this begin and the endExtension call that applies them with func.
				_owner.beginExtension(true, false);
				_uiEnable?.establishAttributes();
				_uiScreen?.establishAttributes();
				_uiPin?.establishAttributes();
				_uiTriState?.establishAttributes();
				_uiDropDown?.establishAttributes();

				addAttributes?.Invoke();

				_owner.endExtension(func);
			}
			catch (Exception e)
		    {
				onException?.Invoke("device(" + _device.Name + ") establishAttributes", e);
			}
		}

		/**
		 *	Create the devices user interface configuration. This starts by defining the base UI elements,
		 *	then adds the module specific user interface elements.
		 */
		public void establishProperties()
		{
			try
			{
				_owner.Base.establishPropertiesUI();
				_owner.Base.establishPropertiesMain();
				CPLLCSDKDeviceProperties.establish(_owner, CPLLCSDKProperties.kPropUIEnabled, CPLLCSDKProperties.kPropClearChoices, CPLLCSDKProperties.kPropOpenCloseStop, CPLLCSDKProperties.kPropStringFB, CPLLCSDKProperties.kPropTriStateGetFB, CPLLCSDKProperties.kPropCoverType);
				// Starts as true; licensedDevice overwrites it on every update and updateUI.
				_owner.Properties[CPLLCSDKProperties.kPropIsAvailable] = new SOLNOTECProperty<bool>(_owner, CPLLCSDKProperties.kPropIsAvailable)
				{
					Value = true,
				};
				_uiEnable?.establishProperties();
				_uiPin?.establishProperties();
				// The screen module takes part here through its actions, not its properties.
				_uiScreen?.establishActions();
				_uiTriState?.establishProperties();

				// The choices must be set before the drop-down builds its properties.
				_uiDropDown?.setAvailable(_settings.selectorChoices);
                _uiDropDown?.establishProperties();
			}
			catch (Exception e)
		    {
				onException?.Invoke("device(" + _device.Name + ") Device.establishProperties", e);
			}        
        }

		public void RetrieveAttributes()
		{
			onConsole?.Invoke("device(" + _device.Name + ") Device.RetrieveAttributes");

			_uiPin?.retrieveAttributes();
			// Copied from the PIN module after it has read its attributes; it is false when there
			// is no PIN module.
			_settings.hasPin = _uiPin?.hasPinCode ?? false;

			_uiScreen?.retrieveAttributes();

			// Not null-checked, because the constructor always creates the tri-state module unless
			// it threw.
			_uiTriState.retrieveAttributes();
			_uiEnable?.retrieveAttributes();
			if (_uiEnable != null)
			{
				// Re-renders the page to match the stored enable state.
				enableDisableUI(_uiEnable.State);
			}         
		}

		public void establishActions()
		{
            onConsole?.Invoke("device(" + _device.Name + ") Device.establishActions");

			// Opens an action group with an empty name that each module then adds to; the screen
			// module adds no actions.
			_owner.beginActions(String.Empty);
			_uiEnable?.establishActions();
			_uiPin?.establishActions();
			_uiTriState?.establishActions();
			_uiDropDown?.establishActions();     
        }

        public void establishEvents()
		{
			onConsole?.Invoke("device(" + _device.Name + ") Device.establishEvents");

			// Opens an event group with an empty name; the screen module adds no events.
			_owner.beginEvents(String.Empty);
			_uiEnable?.establishEvents();
			_uiPin?.establishEvents();
			_uiTriState?.establishEvents();
			_uiDropDown?.establishEvents();     
        }

		public void handleInitialization()
		{
			try
			{
                // Only logs; no initialization work happens here.
                onConsole?.Invoke("device(" + _device.Name + ") Device.handleInitialization");
            }
			catch (Exception e)
		    {
				onException?.Invoke("device(" + _device.Name + ") Device.handleInitialization", e);
			}
		}

		/**
		 * UI enable state management. This is controlled by enable disable
		 * UI element.
		 */
		public void enableDisableUI(bool state)
		{
            onConsole?.Invoke("device(" + _device.Name + ") Device.enableDisableUI");

			// Enabled gives the full page, empty clear-choices text and the tri-state's feedback.
			// Disabled gives an empty page, the text "Disabled" and the PIN module's disabled
			// value. All four properties change in one batch.
			string ui = state ? uiEnabled() : uiDisabled();
			string disabledText = state ? string.Empty : "Disabled";	// default text is empty
			string feedback = state ? _uiTriState.getFB() : CPLLCSDKExtensionUIPinCode.disabledP;

			using (_owner.Base.PropertyChangeTracker.StartBatchedUpdate())
			{
				((SOLNOTECProperty<string>)_owner.Properties[CPLLCSDKProperties.kPropUIEnabled]).Value = ui;
				((SOLNOTECProperty<string>)_owner.Properties[CPLLCSDKProperties.kPropClearChoices]).Value = disabledText;
				((SOLNOTECProperty<string>)_owner.Properties[CPLLCSDKProperties.kPropOpenCloseStop]).Value = feedback;
				((SOLNOTECProperty<string>)_owner.Properties[CPLLCSDKProperties.kPropStringFB]).Value = feedback;

			}
			onConsole?.Invoke("enableDisableUI Changed UI state: " + ui + " end");
		}

		/**
		 * UI text enabled
		 */
		string uiEnabled()
		{
            onConsole?.Invoke("device(" + _device.Name + ") Device.uiEnabled");
			// Modules that were not created add nothing, because C# string concatenation treats
			// null as empty. The drop-down sits inside the same control group as the open/close
			// control.
			return CPLLCSDKUIX.uiHeader(_settings.hasHome, _settings.hasRoom, _settings.hasClick, _settings.hasTileOnly, _settings.hasPin) +	// standard header
				   CPLLCSDKUIX.uiPageBegin(CPLLCSDKConstants.kUIMainPageName, true) +            // start of html page
					_uiPin?.createUI(15) +
						CPLLCSDKUIX.uiControlGroupBegin("Open|Close", 12) +
							_uiTriState?.createUI(15) +
							_uiDropDown?.createUI(15) +
						CPLLCSDKUIX.uiControlGroupEnd(12) +
				   CPLLCSDKUIX.uiPageEnd() +
				   CPLLCSDKUIX.uiFooter(String.Empty);                // footer

		}

		/**
		 * UI text disabled
		 */
		string uiDisabled()
		{
            onConsole?.Invoke("device(" + _device.Name + ") Device.uiDisabled");
			// Only the home and room flags go to the header here, and the page body stays empty.
			return CPLLCSDKUIX.uiHeader(_settings.hasHome, _settings.hasRoom) +        // standard header
				   CPLLCSDKUIX.uiPageBegin(CPLLCSDKConstants.kUIMainPageName, true) +            // page container
				   CPLLCSDKUIX.uiPageEnd() +                                   // end of body
				   CPLLCSDKUIX.uiFooter(String.Empty);                                    // footer
		}

		public void setSelector(string value)
		{
			onConsole?.Invoke("device(" + _device.Name + ") Device.setSelector " + value);
			// Ignored when no drop-down was created.
			_uiDropDown?.setValue(value);
		}

        /**
		 *	Thread accessed update function. Triggers synchronous update action (run in main program loop). 
		 */
		public void update()
		{
			// Refreshes availability outside the try, so a failure here is not routed to
			// onException.
			licensedDevice(_owner.isLicensed);
			try
			{
				onConsole?.Invoke("device(" + _device.Name + ") Device.update - synchronized call " + _device.isOn);

				_uiTriState?.setValue(_device.isOn);

				// updateUI refreshes availability again and applies its own guards before writing
				// anything.
				updateUI();
			}
			catch (Exception e)
			{
				onException?.Invoke("device(" + _device.Name + ") Device.update", e);
			}
		}

		public void updateUIInitialize()
		{
            onConsole?.Invoke("device(" + _device.Name + ") Device.updateUIInitialize " + _settings.iconClose + "," + _settings.uiClose);
            onConsole?.Invoke("device(" + _device.Name + ") Device.updateUIInitialize " + _settings.iconOpen + "," + _settings.uiOpen);

            using (_owner.Base.PropertyChangeTracker.StartBatchedUpdate())
			{
				((SOLNOTECProperty<string>)_owner.Properties[CPLLCSDKProperties.kPropCoverType]).Value = _settings.coverType;

				_uiEnable?.initializeUI();

				// make sure UI initializes button images and text
				_uiTriState?.initializeUI();

				_uiDropDown?.initializeUI( _settings.selectorLabel );

				_uiPin?.initializeUI();
			}

			// Set after the batch closes; updateUI runs this method only while the flag is false.
			_owner.isInitialized = true;
		}

        /**
		 * UI update synchronizes with program thread since running from Update().
		 */
		public void updateUI()
		{
			licensedDevice(_owner.isLicensed);
			try
			{
				onConsole?.Invoke($"device({_device.Name}) Device.updateUI Error: {_owner.Base._hasError} Initialize: {_owner.initializing} License: {_owner.isLicensed} Online: {_owner.isEnabled} state: {_device.isOn}");

				// block UI calls during device inialization
				if (_owner.Base._hasError || _owner.initializing || !_owner.isLicensed)
				{
					return;
				}      

				if (!_owner.isInitialized)
				{
					// The first pass past the guard sets cover type, button images and texts,
					// selector label and PIN state before the regular refresh below.
					updateUIInitialize();
				}

				// UI should be updated to show actual state. UI feedback will confirm state.
				onConsole?.Invoke("device(" + _device.Name + ") Device.updateUI feedback close" + _settings.uiCloseFeedback + " open" + _settings.uiOpenFeedback);

				using (_owner.Base.PropertyChangeTracker.StartBatchedUpdate())
				{
					// The three module refreshes are published as one batched change.
					_uiPin?.updateUI(true, true);
					_uiTriState?.updateUI(true, true);
					_uiDropDown?.updateUI(true, true);
				}
			}
			catch (Exception e)
		    {
				onException?.Invoke("device(" + _device.Name + ") Device.updateUI", e);
			}
		}

		void uiEnableChanged(bool state)
		{
            onConsole?.Invoke($"device({_device.Name}) Device.uiEnableChanged b {state}");
			// Re-renders the whole page: the full UI for true, the empty disabled page for false.
			enableDisableUI(state);
		}

		void uiPinLocked()
		{
            onConsole?.Invoke("device(" + _device.Name + ") Device.uiPinLocked");
			// Re-reads whether a PIN is set and resets the tri-state control.
			_settings.hasPin = _uiPin.hasPinCode;
			_uiTriState?.resetUi();
		}

		void uiPinUnLocked()
		{
            onConsole?.Invoke("device(" + _device.Name + ") Device.uiPinUnLocked");
			((SOLNOTECProperty<string>)_owner.Properties[CPLLCSDKProperties.kPropStringFB]).Value = _uiTriState.getFB();

			_settings.hasPin = _uiPin.hasPinCode;
			_uiTriState?.resetUi();
		}

		void uiButtonPressed()
		{
            onConsole?.Invoke("device(" + _device.Name + ") Device.uiCounterCheck");
			// Every open/close button press extends the PIN timer.
			_uiPin?.timerExtend();
		}

		void buttonStop()
		{
			onConsole?.Invoke($"device({_device.Name}) Device.buttonStop device: {_settings.isDevice}, hasStop {_device.hasStop}");

			// A stop is sent only when the device supports stop and the settings mark this as a
			// device.
			if (!_device.hasStop)
			{
				return;
			}

			if (_settings.isDevice)
			{
				_device?.setStop();
			}
		}

		/**
		   * Update the UI to display the device open close state. Called only from Update.
		   */
		void buttonStateChanged(string uiState, string fbState)
		{
			onConsole?.Invoke($"device({_device.Name}) Device.buttonStateChanged open {uiState} close {fbState} device {_settings.isDevice} value {_uiTriState.Value}");

			using (_owner.Base.PropertyChangeTracker.StartBatchedUpdate())
			{
				((SOLNOTECProperty<string>)_owner.Properties[CPLLCSDKProperties.kPropTriStateGetFB]).Value = uiState;
				((SOLNOTECProperty<string>)_owner.Properties[CPLLCSDKProperties.kPropOpenCloseStop]).Value = fbState;
				((SOLNOTECProperty<string>)_owner.Properties[CPLLCSDKProperties.kPropStringFB]).Value = fbState;
			}
		}

		/*
		 * Called when user manually opens or closes the button.
		 */
		void buttonToggled(bool state)
		{
			onConsole?.Invoke($"device({_device.Name}) Device.buttonToggled new {state} device {_settings.isDevice}");
			// Toggles from the UI are ignored unless the settings mark this as a device.
			if (!_settings.isDevice)
			{
				return;
			}

			// A true state closes the device and false opens it.
			if (state)
			{
				_device.setClose();
			}
			else
			{
				_device.setOpen();
			}
		}

		void buttonTilted(bool state)
		{
			onConsole?.Invoke($"device({_device.Name}) Device.buttonTilted new {state}");
			// Unlike open and close, tilt commands are sent without checking isDevice: true tilts
			// open, false tilts closed.
			if(state)
			{
				_device.setTiltOpen();
			}
			else
			{
				_device.setTiltClose();
			}
		}

		/**
		 * Delegate user dropdown selections to implementing UI
		 */
		void uiSelectorDidChange(string value)
		{
			onConsole?.Invoke("device(" + _device.Name + ") Device.uiSelectorDidChange " + value);
			// Selector changes also extend the PIN timer before they are forwarded.
			_uiPin?.timerExtend();
			onSelectorChanged?.Invoke(value);
		}
	}
}
