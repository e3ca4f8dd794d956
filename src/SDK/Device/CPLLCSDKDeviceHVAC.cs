/*
 * Publishes a climate device to the automation system and builds its touch-panel screen. The class
 * gets the device, the owner and the owner's settings at construction. It then builds separate
 * components for enable/disable, screen, PIN code and HVAC, and sends each lifecycle call
 * (attributes, properties, actions, events, UI updates) to them in a fixed order. Component events
 * come back through the On* handlers, which rewrite the owner's shared header, subheader and body
 * properties inside batched updates. Relay actions are built from a list given through setRelays,
 * and the timed on-states run on per-index timers.
 */
using Crestron.DeviceDrivers.SDK.EntityModel;
using Crestron.DeviceDrivers.SDK.EntityModel.Constructs;
using Crestron.DeviceDrivers.EntityModel.Data;
using SOLNOTEC.BaseClass;
using SOLNOTEC.SDK.Extension;
using SOLNOTEC.Support;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SOLNOTEC.SDK.Device
{
    /// <summary>
    /// Glue between one HVAC device and its UI components; the components are created once in the
    /// constructor and are used by every later call, so most methods assume the screen, PIN and
    /// HVAC components exist.
    /// </summary>
    public class CPLLCSDKDeviceHVAC : ICPLLCDevice, ICPLLCDeviceExtension, IDisposable
    {
        private Action<string> _onConsole;
        /// <summary>
        /// The getter returns the stored callback only while the owner is in testing mode, or when
        /// there is no owner yet (the null owner falls back to true), so console output is muted in
        /// normal operation.
        /// </summary>
        public Action<string> onConsole
        {
            get
            {
                return (getOwner()?.isTesting ?? true) ? _onConsole : null;
            }
            set
            {
                _onConsole = value;
            }
        }
        public Action<string, Exception> onException;
        public Action addAttributes;

        private CPLLCHVACDevice device;
        internal CPLLCHVACDevice getDevice()
        {
            return device;
        }
        internal void setDevice(CPLLCHVACDevice dev)
        {
            device = dev;
        }

        private ICPLLCOwner owner;
        internal ICPLLCOwner getOwner()
        {
            return owner;
        }
        internal void setOwner(ICPLLCOwner o)
        {
            owner = o;
        }

        private CPLLCSDKDeviceSettings settings;
        internal CPLLCSDKDeviceSettings getSettings()
        {
            return settings;
        }
        internal void setSettings(CPLLCSDKDeviceSettings set)
        {
            settings = set;
        }

        private CPLLCSDKExtensionUIScreen UIScreen;
        private CPLLCSDKExtensionUIScreen getUIScreen()
        {
            return UIScreen;
        }
        private void setUIScreen(CPLLCSDKExtensionUIScreen ui)
        {
            UIScreen = ui;
        }

        private CPLLCSDKExtensionUIPrompts UIPrompts;
        private CPLLCSDKExtensionUIPrompts getUIPrompts()
        {
            return UIPrompts;
        }
        private void setUIPrompts(CPLLCSDKExtensionUIPrompts ui)
        {
            UIPrompts = ui;
        }

        private CPLLCSDKExtensionUIEnableDisable UIEnableDisable;
        private CPLLCSDKExtensionUIEnableDisable getUIEnableDisable()
        {
            return UIEnableDisable;
        }
        private void setUIEnableDisable(CPLLCSDKExtensionUIEnableDisable ui)
        {
            UIEnableDisable = ui;
        }

        private CPLLCSDKExtensionUIPinCode UIPinCode;
        private CPLLCSDKExtensionUIPinCode getUIPinCode()
        {
            return UIPinCode;
        }
        private void setUIPinCode(CPLLCSDKExtensionUIPinCode ui)
        {
            UIPinCode = ui;
        }

        private CPLLCSDKExtensionUIHVAC UIHVAC;
        private CPLLCSDKExtensionUIHVAC getUIHVAC()
        {
            return UIHVAC;
        }
        private void setUIHVAC(CPLLCSDKExtensionUIHVAC ui)
        {
            UIHVAC = ui;
        }

        /// <summary>
        /// Positions in this list are the relay indexes that the actions and RelayTimers use;
        /// setRelays replaces the whole list.
        /// </summary>
        private List<SOLNOTECRelayDevice> RelayDevices = new List<SOLNOTECRelayDevice>();
        private List<SOLNOTECRelayDevice> getRelayDevices()
        {
            return RelayDevices;
        }
        private void setRelayDevices(List<SOLNOTECRelayDevice> devs)
        {
            RelayDevices = devs;
        }

        /// <summary>
        /// Holds at most one pending off-timer per relay index, and is also the lock object for
        /// every timer change.
        /// </summary>
        private readonly Dictionary<int, SOLNOTECTimer> RelayTimers = new Dictionary<int, SOLNOTECTimer>();

        /// <summary>
        /// The enable/disable component is created only when the settings ask for it; elsewhere its
        /// absence is handled with null-conditional calls or by treating the UI as always enabled.
        /// </summary>
        public CPLLCSDKDeviceHVAC(ICPLLCOwner owner, CPLLCHVACDevice device)
        {
            try
            {
                setDevice(device);
                setOwner(owner);
                setSettings(owner.Settings);
                if (getSettings().hasEnableDisable) { setUIEnableDisable(new CPLLCSDKExtensionUIEnableDisable(getOwner(), CPLLCSDKDevice.getEntityName(), 0)); }
                setUIScreen(new CPLLCSDKExtensionUIScreen(getOwner(), getDevice(), getSettings(), 10));
                setUIPinCode(new CPLLCSDKExtensionUIPinCode(getOwner(), getDevice(), getSettings(), 20));
                setUIHVAC(new CPLLCSDKExtensionUIHVAC(getOwner(), getDevice(), getSettings(), 100, false));
            }
            catch (Exception ex) { onException?.Invoke(CPLLCSDKDevice.getEntityName() + "() " + getDevice().Name + " constructor", ex); throw; }
        }

        /// <summary>
        /// Disposes every component that may exist, then disposes and drops all pending relay
        /// timers under the same lock the timer callbacks take, so a callback cannot change the
        /// dictionary during the loop.
        /// </summary>
        public void Dispose()
        {
            getUIEnableDisable()?.Dispose();
            getUIScreen()?.Dispose();
            getUIPrompts()?.Dispose();
            getUIPinCode()?.Dispose();
            getUIHVAC()?.Dispose();
            lock (RelayTimers)
            {
                foreach (SOLNOTECTimer timer in RelayTimers.Values) { timer.Dispose(); }
                RelayTimers.Clear();
            }
        }

        private bool linked = false;
        private bool getLinked()
        {
            return linked;
        }
        private void setLinked(bool s)
        {
            linked = s;
        }
        /// <summary>
        /// Wires component callbacks and handlers; components that have their own Link get it after
        /// their console and exception handlers are attached.
        /// </summary>
        public void Link()
        {
            try
            {
                onConsole?.Invoke(string.Format("{0} {1} - Testing: {2} - Enable: {3}", CPLLCSDKDevice.getEntityName(), getDevice().Name, getSettings().isTesting, getUIEnableDisable()));

                // EnableDisable
                if (getUIEnableDisable() != null)
                {
                    // The raw stored callback is passed down, not the testing-gated getter;
                    // without an enable/disable component the UI is shown as enabled straight
                    // away.
                    getUIEnableDisable().onConsole = _onConsole;
                    getUIEnableDisable().onException += onException;
                    getUIEnableDisable().onValueChanged += OnDisableChanged;
                }
                else
                    enableDisableUI(true);

                // Screen
                getUIScreen().onConsole = _onConsole;
                getUIScreen().onException += onException;

                // Pin
                getUIPinCode().onConsole = _onConsole;
                getUIPinCode().onException += onException;
                // The PIN component links with the testing flag before the lock and unlock
                // handlers are attached.
                getUIPinCode().Link(getSettings().isTesting);
                getUIPinCode().onPinLocked += OnPinLocked;
                getUIPinCode().onPinUnLocked += OnPinUnlocked;

                // HVAC
                getUIHVAC().onConsole = _onConsole;
                getUIHVAC().onException += onException;
                // Button presses extend the PIN timer, and state changes rewrite the header and
                // body text (see OnHVACButton and OnHVACChanged).
                getUIHVAC().onButtonPressed += OnHVACButton;
                getUIHVAC().onStateChanged += OnHVACChanged;
				getUIHVAC().Link(getSettings().isTesting);
			}
            catch (Exception ex) { onException?.Invoke(CPLLCSDKDevice.getEntityName() + "() " + getDevice().Name + " link", ex); }
        }
        /// <summary>
        /// Entry point for licence changes; the stored licence flag also depends on device
        /// availability.
        /// </summary>
        public void licenseStateChanged(Boolean state)
        {
            onConsole?.Invoke(string.Format("{0}() - {1}, Licensed: {2}", CPLLCSDKDevice.getEntityName(), getDevice().Name, state));
            _setLicensed(state);
        }
        private void _setLicensed(bool license)
        {
            onConsole?.Invoke(string.Format("{0}() - {1} - license: {2} - state: {3}", CPLLCSDKDevice.getEntityName(), getDevice().Name, license, getDevice().isAvailable));
			// The IsLicensed property exists only after establishProperties, so earlier calls have
			// no effect.
			if (!getOwner().Properties.ContainsKey(EntityProperty.IsLicensed)) return;

            // Published as licensed only when both the licence and the device's availability are
            // true; for example licensed but unavailable gives false.
            ((SOLNOTECProperty<bool>)getOwner().Properties[EntityProperty.IsLicensed]).Value = (license && getDevice().isAvailable);
		}

		// =============================================================================================
		public void establishAttributes(DelegateDataDrivenConfigurationController.ApplyConfigurationItemValuesFunc func)
        {
            try
            {
                // All attribute registration must happen between beginExtension and endExtension;
                // endExtension receives the caller's apply function.
                onConsole?.Invoke(string.Format("{0}() - {1} - Testing: {2} - UI: {3}", CPLLCSDKDevice.getEntityName(), getDevice().Name, getOwner().isTesting, getSettings().hasUi));
                getOwner().beginExtension(true, false);
				getUIScreen().establishAttributes();
				getUIPinCode().establishAttributes();
				getUIHVAC().establishAttributes();
				getUIEnableDisable()?.establishAttributes();
                // The list-name attribute is added only when the settings ask for it;
                // RetrieveAttributes reads it back under the same flag.
                if (getSettings().promptListName) { getOwner().nd.addListName(); }
                // The optional addAttributes hook runs last, so extra attributes land after the
                // component ones and before the extension closes.
                addAttributes?.Invoke();
				getOwner().endExtension(func);
            }
            catch (Exception ex) { onException?.Invoke(CPLLCSDKDevice.getEntityName() + "() " + getDevice().Name + " attributes", ex); }
        }
        /// <summary>
        /// Reads configured values back from the components; the PIN component goes first so hasPin
        /// is current before any screen is built.
        /// </summary>
        public void RetrieveAttributes()
        {
            onConsole?.Invoke(CPLLCSDKDevice.getEntityName() + "() " + getDevice().Name + " retrieve attributes");
            getUIPinCode()?.retrieveAttributes();
            getSettings().hasPin = getUIPinCode()?.hasPinCode ?? false;
            getUIScreen()?.retrieveAttributes();
            getUIHVAC().retrieveAttributes();
			// With promptListName set, a missing list name becomes empty and surrounding spaces
			// are trimmed; without it, the name is always empty.
			getSettings().listName = getSettings().promptListName ? (getOwner().nd.getString(ApiParameters.ListName) ?? String.Empty).Trim() : String.Empty;
            getUIEnableDisable()?.retrieveAttributes();
            // Enable/Disable checking is done as attribute reads
            if (getUIEnableDisable() != null)
                enableDisableUI(getUIEnableDisable().State);
        }

        // Simpl+ API / Controller / Driver
        // =================================================
        public void establishProperties()
        {
            try
            {
                onConsole?.Invoke(CPLLCSDKDevice.getEntityName() + "() " + getDevice().Name + " properties");
                getOwner().Base.establishPropertiesUI();
                getOwner().Base.establishPropertiesMain();
                CPLLCSDKDeviceProperties.establish(getOwner(), EntityProperty.CPLLCUI, EntityProperty.ModalText, EntityProperty.Header, EntityProperty.Subheader, EntityProperty.Body, ApiProperties.CoverType);
                // IsLicensed is created with true; later _setLicensed calls overwrite it.
                getOwner().Properties[EntityProperty.IsLicensed] = new SOLNOTECProperty<Boolean>(getOwner(), EntityProperty.IsLicensed) { Value = true };
				getUIEnableDisable()?.establishProperties();
				getUIPinCode()?.establishProperties();
				getUIHVAC()?.establishProperties();
            }
            catch (Exception ex) { onException?.Invoke(CPLLCSDKDevice.getEntityName() + "() " + getDevice().Name + " properties", ex); }
        }

        // =============================================================================================
		private long lastFB = 0;
		private long getLastFB()
		{
			return lastFB;
		}
		private void setLastFB(long last)
		{
			lastFB = last;
		}

		private SOLNOTECTimer timerFB = null;
		private SOLNOTECTimer getTimerFB()
		{
			return timerFB;
		}
		private void setTimerFB(SOLNOTECTimer timer)
		{
			timerFB = timer;
		}
		/// <summary>
		/// Relay actions are rebuilt from whatever list setRelays last stored, so setRelays has to
		/// come before this call for relays to appear.
		/// </summary>
		public void establishActions()
        {
            onConsole?.Invoke(CPLLCSDKDevice.getEntityName() + "() " + getDevice().Name + " actions");
            getUIEnableDisable()?.establishActions();
            getUIPinCode()?.establishActions();
            getUIHVAC()?.establishActions();
            // special children
            _createRelayActions();
        }
        public void setRelays(IEnumerable<SOLNOTECRelayDevice> relays)
        {
            onConsole?.Invoke(CPLLCSDKDevice.getEntityName() + "() " + getDevice().Name + " relays");
            // Null entries are dropped and a null sequence becomes an empty list, so later code
            // never sees a null relay or a null list.
            setRelayDevices(relays?.Where(_ => _ != null)?.ToList() ?? new List<SOLNOTECRelayDevice>());
        }
        /// <summary>
        /// Removes any earlier relay actions and the RelayNames property first, so repeated calls
        /// rebuild from the current list instead of adding duplicates.
        /// </summary>
        private void _createRelayActions()
        {
            onConsole?.Invoke(string.Format("() {0} - Relays - setRelays - Count: {1}", CPLLCSDKDevice.getEntityName(), getDevice().Name, getRelayDevices().Count));
            SOLNOTECAction.Remove(getOwner(), ApiActions.RelayOnFor);
            SOLNOTECAction.Remove(getOwner(), ApiActions.RelayPulse);
            SOLNOTECAction.Remove(getOwner(), ApiActions.ClearRelayTimers);
            if (getOwner().Properties.ContainsKey(ApiProperties.RelayNames))
            {
                getOwner().Properties[ApiProperties.RelayNames].Remove();
                getOwner().Properties.Remove(ApiProperties.RelayNames);
            }
            // With no relays, or with actions turned off in settings, the method stops after the
            // removal and no relay actions exist.
            if (getRelayDevices().Count == 0 || !(getSettings().hasActions)) return;
            // get names into array
            var names = new List<DriverEntityAvailableValue>();
            // Choice values are one-based strings paired with relay names; for three relays the
            // values are "1", "2", "3".
            for (var i = 0; i < getRelayDevices().Count; i++) { names.Add(CPLLCIO.CreateAvailableValue($"{(i + 1)}", getRelayDevices()[i].Name)); };
            // create property with names for UI
            getOwner().Properties[ApiProperties.RelayNames] = new SOLNOTECProperty<IEnumerable<DriverEntityAvailableValue>>(getOwner(), ApiProperties.RelayNames) { Value = names };
            // This action takes the extra value parameter and sends it to relayDeviceOnAt.
            _createRelayAction(ApiActions.RelayOnFor, ApiParametersActions.RelayDeviceIndex, true, relayDeviceOnAt);
            // These two actions have no value parameter, so the delegate always receives 0.0 as
            // its timeout.
            _createRelayAction(ApiActions.RelayPulse, ApiParametersActions.RelayDeviceIndex, false, (relayDevice, timeout) => relayDevice.pulse((int)timeout));
            _createRelayAction(ApiActions.ClearRelayTimers, ApiParametersActions.RelayDeviceIndex, false, (relayDevice, timeout) => { lock (RelayTimers) { var _idx = getRelayDevices().IndexOf(relayDevice); if (RelayTimers.TryGetValue(_idx, out var _timer)) { _timer.Dispose(); RelayTimers.Remove(_idx); } } });
        }
        // apiName      : name of API function
        // name         : name of disaplay function
        // hasValue     : does the action take a value? (the index is 1..n)
        // relayDevice  : reference to delegate function
        private void _createRelayAction(string apiName, string name, bool hasValue, Action<SOLNOTECRelayDevice, double> delegateRelayDevice)
        {
            onConsole?.Invoke(CPLLCSDKDevice.getEntityName() + "() " + getDevice().Name + " _createRelayAction - " + apiName);
            // Builds one action whose relay parameter takes its choices from the RelayNames
            // property; the value parameter is added only when hasValue is true.
            var _act = new SOLNOTECAction(getOwner(), apiName, name);
			_act.AddParameter<string>(ApiParameters.RelayDeviceName, null, null, ApiProperties.RelayNames, false, false, null, null, null, null, default(DriverEntityValueType));
			if (hasValue)
				_act.AddParameter<double>(ApiParametersActions.RelayDeviceValue, null, null, null, false, false, null, null, null, null, default(DriverEntityValueType));
			_act.Create(true, false);
            _act.onExecuted += delegate (String _actionName, IDictionary<string, DriverEntityValue> _parameters)
            {
                // The selected choice comes back as a string and is parsed to an int; one-based
                // choices are shifted down, so "2" selects list position 1.
                var index = Convert.ToInt32(_parameters[ApiParameters.RelayDeviceName].ToString());
                index -= 1;
                // Out-of-range positions are ignored without error, which also covers a relay list
                // that changed after the names were published.
                if (!(index < 0 || index >= getRelayDevices().Count))
                {
                    // The raw value is divided by 10, so 25 becomes 2.5; actions without a value
                    // parameter pass 0.0.
                    var value = hasValue ? Convert.ToDouble(_parameters[ApiParametersActions.RelayDeviceValue].ToString()) / 10 : 0.0;
                    delegateRelayDevice(getRelayDevices()[index], value);
                }
            };
            getOwner().Actions[apiName] = _act;
        }
        /// <summary>
        /// Switches the relay on and arms a one-shot timer that switches it off again; a value of
        /// zero or less does nothing.
        /// </summary>
        private void relayDeviceOnAt(SOLNOTECRelayDevice device, double seconds)
        {
            onConsole?.Invoke(string.Format("{0} {1} - relayDeviceOnAt - {2} : {3}", CPLLCSDKDevice.getEntityName(), getDevice().Name, device.Name, seconds));
            if (seconds <= 0.0) return;
            var _idx = getRelayDevices().IndexOf(device);
            lock (RelayTimers)
            {
                // Re-triggering the same relay disposes its pending timer before starting a new
                // one, so only the newest duration applies.
                if (RelayTimers.TryGetValue(_idx, out _)) { RelayTimers[_idx].Dispose(); }
                device.setOn();
                // The timer callback takes the same lock, removes its own entry and then switches
                // the relay off, so an entry exists only while a relay is waiting to go off.
                RelayTimers[_idx] = new SOLNOTECTimer(delegate { lock (RelayTimers) { RelayTimers.Remove(_idx); device.setOff(); } }, seconds, false, false);
            }
        }

        // =============================================================================================
        public void establishEvents()
        {
            onConsole?.Invoke(CPLLCSDKDevice.getEntityName() + "() " + getDevice().Name + " events");
            getUIEnableDisable()?.establishEvents();
            getUIPinCode()?.establishEvents();

            if (!getSettings().hasEvents) { return; }
			getUIHVAC()?.establishEvents();
		}

        public void handleInitialization()
        {
            try
            {
                onConsole?.Invoke(CPLLCSDKDevice.getEntityName() + "() " + getDevice().Name + " initialization");
            }
            catch (Exception ex) { onException?.Invoke(CPLLCSDKDevice.getEntityName() + "() " + getDevice().Name + " initialization", ex); }
        }

        //
        // ==== UI ====
        //
        public void enableDisableUI(Boolean state)
        {
            onConsole?.Invoke(CPLLCSDKDevice.getEntityName() + "() " + getDevice().Name + " enable/disable UI");
            var ui = state ? _getUIEnable() : _getUIDisable();
            var label = state ? String.Empty : Labels.OutOfService;
            var onAir = state ? getUIHVAC().getFB() : Labels.Disconnected;
            // The four properties are written in one batched update so they change together.
            using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate())
            {
                ((SOLNOTECProperty<String>)getOwner().Properties[EntityProperty.CPLLCUI]).Value = ui;
                ((SOLNOTECProperty<String>)getOwner().Properties[EntityProperty.ModalText]).Value = label;
                ((SOLNOTECProperty<String>)getOwner().Properties[EntityProperty.Header]).Value = onAir;
                ((SOLNOTECProperty<String>)getOwner().Properties[EntityProperty.Subheader]).Value = onAir;
            }
            onConsole?.Invoke(Labels.UIPrefix + ui + Labels.UIPostfix);
        }
        /// <summary>
        /// The header flags come from settings, with hasPin taken from the last retrieve or lock
        /// event; in the string concatenation a null PIN or HVAC component adds nothing instead of
        /// throwing.
        /// </summary>
        private String _getUIEnable()
        {
            onConsole?.Invoke(string.Format("{0}() - {1} - home: {2} - room: {3} - click: {4} - tileOnly: {5} - pin: {6}", CPLLCSDKDevice.getEntityName(), getDevice().Name, getSettings().hasHome, getSettings().hasRoom, getSettings().hasClick, getSettings().hasTileOnly, getSettings().hasPin));
            return CPLLCSDKUIX.uiHeader(getSettings().hasHome, getSettings().hasRoom, getSettings().hasClick, getSettings().hasTileOnly, getSettings().hasPin) +
			       CPLLCSDKUIX.uiPageBegin(Labels.UIHVAC, true) +
			       getUIPinCode()?.createUI(15) +
			       CPLLCSDKUIX.uiControlGroupBegin(Labels.HVAC, 12) +
			       getUIHVAC()?.createUI(15) +
			       CPLLCSDKUIX.uiControlGroupEnd(12) +
			       CPLLCSDKUIX.uiPageEnd() +
			       CPLLCSDKUIX.uiFooter(String.Empty);
		}
        /// <summary>
        /// The disabled screen keeps only the home/room header and an empty page, with no PIN or
        /// HVAC controls.
        /// </summary>
        private String _getUIDisable()
        {
            onConsole?.Invoke(CPLLCSDKDevice.getEntityName() + "() " + getDevice().Name + " UI Disabled");
            return CPLLCSDKUIX.uiHeader(getSettings().hasHome, getSettings().hasRoom) +
			       CPLLCSDKUIX.uiPageBegin(Labels.UIHVAC, true) +
			       CPLLCSDKUIX.uiPageEnd() +
			       CPLLCSDKUIX.uiFooter(String.Empty);
		}

        //
        // ==== Update UI ====
        //
        public void update()
        {
            // Refreshes the licence flag, then runs the normal UI update; exceptions from the
            // update are sent to onException.
            _setLicensed(getOwner().isLicensed);
            try
            {
                onConsole?.Invoke(string.Format("{0} {1} - Update - Status: {2}", CPLLCSDKDevice.getEntityName(), getDevice().Name, getDevice().isOn));
                updateUI();
            }
            catch (Exception ex) { onException?.Invoke(CPLLCSDKDevice.getEntityName() + "() " + getDevice().Name + " - update", ex); }
        }

        /// <summary>
        /// Runs once per initialization, setting the cover type and each component's initial UI in
        /// one batch, then marks the owner initialized so updateUI will not call it again.
        /// </summary>
        public void updateUIInitialize()
        {
            onConsole?.Invoke(CPLLCSDKDevice.getEntityName() + "() " + getDevice().Name + " updateUIInitialize");
            // have to do this because some props are set in custom UI...
            using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate())
            {
                ((SOLNOTECProperty<String>)getOwner().Properties[ApiProperties.CoverType]).Value = getSettings().coverType;
                getUIEnableDisable()?.initializeUI();
                getUIPinCode()?.initializeUI();
                getUIHVAC()?.initializeUI();
            }
            // set initialized
            getOwner().isInitialized = true;
        }

        public void updateUI()
        {
            // Nothing is published while the base reports an error, while the owner is
            // initializing, or while unlicensed; the first update that gets past these checks runs
            // updateUIInitialize once.
            _setLicensed(getOwner().isLicensed);
            try
            {
                onConsole?.Invoke(string.Format("{0} {1} - UI - Error: {2} - Initial: {3} - Licensed: {4} - Enabled: {5} - Status: {6}", CPLLCSDKDevice.getEntityName(),
						getDevice().Name,
						getOwner().Base._hasError,
						getOwner().initializing,
						getOwner().isLicensed,
						getOwner().isEnabled,
						getDevice().isOn
					));
                // Do Nothing for these conditions
                if ((getOwner().Base._hasError ||
                     getOwner().initializing ||
                     !getOwner().isLicensed)) return;
                // Initial Update of UI
                if (!getOwner().isInitialized) { updateUIInitialize(); }
				// Update HVAC commands
				onConsole?.Invoke(CPLLCSDKDevice.getEntityName() + "() " + getDevice().Name + " HVAC - update commands");

                // Device values are refreshed from the HVAC component only when the settings mark
                // this as a device, before the PIN and HVAC UIs are redrawn together in one batch.
                if (getSettings().isDevice) { getUIHVAC()?.updateDeviceValues(); }

                using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate())
                {
                    getUIPinCode()?.updateUI(true, true);
                    getUIHVAC()?.updateUI(true, true);
                }
            }
            catch (Exception ex) { onException?.Invoke(CPLLCSDKDevice.getEntityName() + "() " + getDevice().Name + " HVAC - update commands", ex); }
        }

        /// <summary>
        /// Enable/disable switch changes go straight to enableDisableUI, which rebuilds the screen
        /// markup.
        /// </summary>
        private void OnDisableChanged(Boolean _value)
        {
            onConsole?.Invoke(string.Format("{0} {1} - OnDisableChanged - {2}", CPLLCSDKDevice.getEntityName(), getDevice().Name, _value));
            enableDisableUI(_value);
        }

		// =============================================================================================
		private void OnPinLocked()
		{
			onConsole?.Invoke(CPLLCSDKDevice.getEntityName() + "() " + getDevice().Name + " OnPinLocked");
			getSettings().hasPin = getUIPinCode().hasPinCode;
		}
		/// <summary>
		/// After unlock the subheader shows the HVAC label, and hasPin is refreshed from the PIN
		/// component.
		/// </summary>
		private void OnPinUnlocked()
		{
			onConsole?.Invoke(CPLLCSDKDevice.getEntityName() + "() " + getDevice().Name + " OnPinUnlocked");
			((SOLNOTECProperty<String>)getOwner().Properties[EntityProperty.Subheader]).Value = getUIHVAC().getLabel();
			getSettings().hasPin = getUIPinCode().hasPinCode;
		}
		// =============================================================================================
		private void OnHVACButton()
		{
			// Each HVAC button press calls timerExtend on the PIN component, if there is one.
			getUIPinCode()?.timerExtend();
		}

		/// <summary>
		/// Writes the HVAC label to the body and onAir to both header and subheader in one batched
		/// update.
		/// </summary>
		private void OnHVACChanged(String label, String onAir)
		{
			onConsole?.Invoke(string.Format("{0} {1} - OnHVACChanged - device: {2}", CPLLCSDKDevice.getEntityName(), getDevice().Name, getSettings().isDevice));
			using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate())
			{
				((SOLNOTECProperty<String>)getOwner().Properties[EntityProperty.Body]).Value = label;
				((SOLNOTECProperty<String>)getOwner().Properties[EntityProperty.Header]).Value = onAir;
				((SOLNOTECProperty<String>)getOwner().Properties[EntityProperty.Subheader]).Value = onAir;
			}
		}
	}
}
