/*
 * Combines the states of the signals the signal list reports as used into one Active flag, using
 * AND, OR or XOR. It publishes that flag as the tile icon and status text, as ON/OFF events and
 * through the onOutputChanged callback. Signal changes come back through the signal list's
 * onStateChanged callback and run checkValid, which fires events only when the result really
 * changes. The enable/disable switch, screen, PIN code, prompts and signal list extensions all
 * share the owner's settings. The page cover HTML is rebuilt whenever the switch flips. Owner
 * properties such as icon, header, ui_cover and isLicensed are written by key, so
 * establishProperties must have created them before Link, RetrieveAttributes or
 * licenseStateChanged write them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SOLNOTEC.BaseClass;
using SOLNOTEC.Support;
using SOLNOTEC.SDK.Extension;

namespace SOLNOTEC.SDK.Device
{ 
    #region [SOLNOTEC] SDK Device Logic ---------------------------------------------------------------------

    public class CPLLCSDKDeviceLogic : ICPLLCDevice, ICPLLCDeviceExtension, IDisposable
    {
        #region [SOLNOTEC] SDK Device Logic - Signals/Events

        private Action<string> _onConsole;
        /// <summary>
        /// Logging only goes out while the owner reports testing mode, or when no owner is set yet.
        /// Link hands the raw _onConsole to the extensions, so their logging does not pass through
        /// this check.
        /// </summary>
        public Action<string>                   onConsole      { get => getOwner()?.isTesting ?? true ? _onConsole : null; set => _onConsole = value; }
        /// <summary>
        /// These are public fields rather than events, so assign them before Link. Link copies the
        /// current onException into each extension with +=, and a delegate assigned here afterwards
        /// is not seen by the extensions.
        /// </summary>
        public Action<string, Exception>        onException;
        /// <summary>
        /// Invoked inside establishAttributes after all built-in attributes and before
        /// endExtension, so extra attributes added here are applied in the same configuration
        /// batch.
        /// </summary>
        public Action                           addAttributes;
        /// <summary>
        /// Raised with the new combined state only when checkValid sees a change and was called
        /// with its flag set, so restoring attributes never raises it.
        /// </summary>
        public Action<bool>                     onOutputChanged;
        /// <summary>
        /// Forwarded on every signal change, before the combined state is recomputed.
        /// </summary>
        public Action<int, bool>                onSignalChanged;

        #endregion

        #region [SOLNOTEC] SDK Device Logic - Properties

        private SOLNOTECLogicType                  _logic;
        public  SOLNOTECLogicType                  Logic                       => _logic;
        private void setLogic(SOLNOTECLogicType b) { _logic = b; }

        /// <summary>
        /// Result of the last checkValid. It is false until the first evaluation and whenever no
        /// signal is used.
        /// </summary>
        private bool                            _active;
        public  bool                            Active                      => _active;
        private void setActive(bool b)          { _active = b; }

        private SOLNOTECBaseDevice                 _device;
        internal SOLNOTECBaseDevice                getDevice()                 => _device;
        internal void setDevice(SOLNOTECBaseDevice b) { _device = b; }

        private ICPLLCOwner                     _owner;
        internal ICPLLCOwner                    getOwner()                  => _owner;
        internal void setOwner(ICPLLCOwner b)   { _owner = b; }

        private CPLLCSDKDeviceSettings          _settings;
        internal CPLLCSDKDeviceSettings         getSettings()               => _settings;
        internal void setSettings(CPLLCSDKDeviceSettings b) { _settings = b; }

        private CPLLCSDKExtensionUIScreen       _screen;
        private CPLLCSDKExtensionUIScreen       getScreen()                 => _screen;
        private void setScreen(CPLLCSDKExtensionUIScreen b){ _screen = b; }

        private CPLLCSDKExtensionUIEnableDisable _enableDisable;
        private CPLLCSDKExtensionUIEnableDisable getEnableDisable()         => _enableDisable;
        private void setEnableDisable(CPLLCSDKExtensionUIEnableDisable b){ _enableDisable = b; }

        private CPLLCSDKExtensionUIPinCode      _pinCode;
        private CPLLCSDKExtensionUIPinCode      getPinCode()                => _pinCode;
        private void setPinCode(CPLLCSDKExtensionUIPinCode b){ _pinCode = b; }

        private CPLLCSDKExtensionUIPrompts      _prompts;
        private CPLLCSDKExtensionUIPrompts      getPrompts()                => _prompts;
        private void setPrompts(CPLLCSDKExtensionUIPrompts b){ _prompts = b; }

        private CPLLCSDKExtensionUISignalList   _signalList;
        private CPLLCSDKExtensionUISignalList   getSignalList()             => _signalList;
        private void setSignalList(CPLLCSDKExtensionUISignalList b){ _signalList = b; }

        /// <summary>
        /// Tile icons for the two states. RetrieveAttributes fills them and falls back to the
        /// settings' icons when the configured value is empty.
        /// </summary>
        private string                          _iconOpen = string.Empty;
        private string                          getIconOpen()               => _iconOpen;
        private void setIconOpen(string b)      { _iconOpen = b; }

        private string                          _iconClose = string.Empty;
        private string                          getIconClose()              => _iconClose;
        private void setIconClose(string b)     { _iconClose = b; }

        /// <summary>
        /// One-shot guard so startInitialState creates the saved-state timer at most once per
        /// instance; nothing ever clears it.
        /// </summary>
        private bool                            _initialStarted;
        private bool                            getInitialStarted()         => _initialStarted;
        private void setInitialStarted(bool b)  { _initialStarted = b; }

        private SOLNOTECTimer                      _timer;
        private SOLNOTECTimer                      getTimer()                  => _timer;
        private void setTimer(SOLNOTECTimer b)     { _timer = b; }

        #endregion

        #region [SOLNOTEC] SDK Device Logic - IDisposable

        /// <summary>
        /// Releases the timer and every extension. Each one is null-checked because the
        /// enable/disable switch exists only when settings ask for it, and construction may have
        /// stopped early on an exception.
        /// </summary>
        public void Dispose()
        {
            getTimer()?.Dispose();
            getEnableDisable()?.Dispose();
            getScreen()?.Dispose();
            getPinCode()?.Dispose();
            getPrompts()?.Dispose();
            getSignalList()?.Dispose();
        }

        #endregion

        #region [SOLNOTEC] SDK Device Logic - Constructor

        /// <summary>
        /// Stores the collaborators and creates the UI extensions. Settings must be taken from the
        /// owner before hasEnableDisable is read. The integers given to each extension, and number
        /// (default 20, for the signal list), are passed through unchanged. No handlers are wired
        /// here; Link does that.
        /// </summary>
        public CPLLCSDKDeviceLogic(ICPLLCOwner owner, SOLNOTECBaseDevice device, SOLNOTECLogicType logic, int number = 20)
        {
            try
            {
                setDevice(device);
                setOwner(owner);
                setSettings(owner.Settings);
                setLogic(logic);

                if(getSettings().hasEnableDisable)      setEnableDisable(new CPLLCSDKExtensionUIEnableDisable(getOwner(), "Enable/Disable Switch", 0));
                setScreen(new CPLLCSDKExtensionUIScreen(getOwner(), getDevice(), getSettings(), 10));
                setPinCode(new CPLLCSDKExtensionUIPinCode(getOwner(), getDevice(), getSettings(), 20));
                setPrompts(new CPLLCSDKExtensionUIPrompts(getOwner(), getDevice(), getSettings(), 30, false));
                setSignalList(new CPLLCSDKExtensionUISignalList(getOwner(), getSettings().coverType, 100, number));
            }
            catch(Exception e) { onException?.Invoke("[2. CPLLCSDKDeviceLogic]: [" + getDevice().Name + "] has caused Constructor Exception.", e); throw; }
        }

        #endregion

        #region [SOLNOTEC] SDK Device Logic - Link

        /// <summary>
        /// Wires logging, exception and value callbacks into each extension, links the PIN code and
        /// signal list, then builds the initial UI. Without an enable/disable switch the cover is
        /// forced into the running state. onStateChanged is assigned with =, replacing any earlier
        /// handler. updateUIInitialize runs before updateUI so the header and extension UI exist
        /// before the PIN state is drawn.
        /// </summary>
        public void Link()
        {
            try
            {
                    onConsole?.Invoke($"[2. CPLLCSDKDeviceLogic]: [{getDevice().Name}] Linking. Testing: {getSettings().isTesting}");

                if (getEnableDisable() != null)
                {
                    getEnableDisable().onConsole                            = _onConsole;
                    getEnableDisable().onException                         += onException;
                    getEnableDisable().onValueChanged                      += onEnableDisableChanged;
                }
                else enableDisableUI(true);
                getScreen().onConsole                                       = _onConsole;
                getScreen().onException                                    += onException;
                getPrompts().onConsole                                      = _onConsole;
                getPrompts().onException                                   += onException;
                getPinCode().onConsole                                      = _onConsole;
                getPinCode().onException                                   += onException;
                getPinCode().Link(getSettings().isTesting);
                getPinCode().onPinLocked                                   += handlePinLocked;
                getPinCode().onPinUnLocked                                 += handlePinUnLocked;

                getSignalList().onConsole                                   = _onConsole;
                getSignalList().onException                                += onException;
                getSignalList().Link(getSettings().isTesting);
                getSignalList().onStateChanged                              = onSignalStateChanged;

                updateUIInitialize();
                updateUI();
            }
            catch (Exception e) { onException?.Invoke("[2. CPLLCSDKDeviceLogic]: [" + getDevice().Name + "] has caused Link Exception.", e); }
        }

        #endregion

        #region [SOLNOTEC] SDK Device Logic - License Changed

        /// <summary>
        /// Mirrors the license state into the isLicensed property, which establishProperties must
        /// already have created. The cast assumes that entry is a boolean property.
        /// </summary>
        public void licenseStateChanged(bool state)
        {
            onConsole?.Invoke($"[2. CPLLCSDKDeviceLogic]: [{getDevice().Name}] License State: {state}");

            ((SOLNOTECProperty<bool>)getOwner().Properties["isLicensed"]).Value = state;
        }

        #endregion

        #region [SOLNOTEC] SDK Device Logic - Attributes

        /// <summary>
        /// Builds the configuration attributes between beginExtension and endExtension, so every
        /// attribute, including those from addAttributes, is applied through func together. The
        /// order of the calls here is the order in which the attributes are added.
        /// </summary>
        public void establishAttributes(Crestron.DeviceDrivers.SDK.EntityModel.DelegateDataDrivenConfigurationController.ApplyConfigurationItemValuesFunc func)
        {
            try
            {
                onConsole?.Invoke($"[2. CPLLCSDKDeviceLogic]: [{getDevice().Name}] Establishing Attributes. ({getOwner().isTesting}, {getSettings().hasUi})");

                getOwner().beginExtension(true, false);

                getScreen().establishAttributes();
                getPinCode().establishAttributes();
                getPrompts().establishAttributes();

                // Icon defaults come from settings, and RetrieveAttributes reads these same keys
                // back.
                getOwner().nd.addString("Open Icon", "Used to replace the tile text.", "Open Icon for: " + Logic, getSettings().iconOpen, false, false);
                getOwner().nd.addString("Close Icon", "Used to replace the tile text.", "Close Icon for: " + Logic, getSettings().iconClose, false, false);

                getSignalList().establishAttributes();
                getEnableDisable()?.establishAttributes();

                addAttributes?.Invoke();

                getOwner().endExtension(func);
            }
            catch(Exception e) { onException?.Invoke("[2. CPLLCSDKDeviceLogic]: [" + getDevice().Name + "] has caused attributes Exception.", e); }
        }

        #endregion

        #region [SOLNOTEC] SDK Device Logic - Retrieve Attributes

        /// <summary>
        /// Reads the configured values back into the extensions and fields. The PIN code is read
        /// first so hasPin is current before the cover is rebuilt at the end. The signal list is
        /// read before checkValid(false). That call recomputes Active and refreshes the tile
        /// without sending events or onOutputChanged, so restoring configuration does not look like
        /// a state change.
        /// </summary>
        public void RetrieveAttributes()
        {
            onConsole?.Invoke("[2. CPLLCSDKDeviceLogic]: [" + getDevice().Name + "] Retrieving Attributes.");

            getPinCode()?.retrieveAttributes();
            getSettings().hasPin            = getPinCode()?.hasPinCode ?? false;
            getScreen()?.retrieveAttributes();
            getPrompts()?.retrieveAttributes();

            setIconOpen(getOwner().nd.getString("Open Icon"));
            setIconClose(getOwner().nd.getString("Close Icon"));
            // An empty configured icon falls back to the settings default.
            if(string.IsNullOrEmpty(getIconOpen())) setIconOpen(getSettings().iconOpen);
            if(string.IsNullOrEmpty(getIconClose())) setIconClose(getSettings().iconClose);

            getSignalList().retrieveAttributes();
            checkValid(false);
            getEnableDisable()?.retrieveAttributes();
            // Rebuilds the cover from the switch state, or as running when no switch exists, so
            // the hasPin value read above reaches the page.
            if(getEnableDisable() != null) enableDisableUI(getEnableDisable().State);
            else enableDisableUI(true);
        }

        #endregion

        #region [SOLNOTEC] SDK Device Logic - Properties

        /// <summary>
        /// Creates the owner properties that updateStatus, enableDisableUI and licenseStateChanged
        /// later write by key, so it must run before any of them.
        /// </summary>
        public void establishProperties()
        {
            try
            {
                    onConsole?.Invoke("[2. CPLLCSDKDeviceLogic]: [" + getDevice().Name + "] Establishing Properties.");

                    getOwner().Base.establishPropertiesUI();
                    getOwner().Base.establishPropertiesMain();
                    CPLLCSDKDeviceProperties.establish(getOwner(), "header", "icon", "secondary_icon", "secondary_text", "ui_cover", "out_enable_disable");

                    // isLicensed starts as true and stays so until licenseStateChanged writes
                    // another value.
                    getOwner().Properties["isLicensed"]  = new SOLNOTECProperty<bool>(getOwner(), "isLicensed", null, null, null, null, false, true, false, null, null, null, null, null) { Value = true };

                    getEnableDisable()?.establishProperties();
                    getPinCode()?.establishProperties();
                    getSignalList()?.establishProperties();
            }
            catch(Exception e) { onException?.Invoke("[2. CPLLCSDKDeviceLogic]: [" + getDevice().Name + "] Establishing Properties.", e); }
        }

        #endregion

        #region [SOLNOTEC] SDK Device Logic - Actions

        public void establishActions()
        {
            onConsole?.Invoke("[2. CPLLCSDKDeviceLogic]: [" + getDevice().Name + "] Establishing Actions.");

            getEnableDisable()?.establishActions();
            getPinCode()?.establishActions();
            getSignalList()?.establishActions();

            // The Update UI action's handler only logs; it does not rebuild the UI.
            SOLNOTECAction.UI(getOwner(), "Update UI").onExecuted += onUpdateUIAction;
        }

        #endregion

        #region [SOLNOTEC] SDK Device Logic - Set Signal

        /// <summary>
        /// Lets outside code drive a signal by its position in the list. An index below zero or at
        /// or beyond Signals.Count is silently ignored.
        /// </summary>
        public void setSignal(int index, bool state)
        {
            onConsole?.Invoke($"[2. CPLLCSDKDeviceLogic]: [{getDevice().Name}] Setting Signal Outside: {index}, {state}");
            if(index < 0 || index >= getSignalList().Signals.Count) return;
            if(state) getSignalList().Signals[index].raise();
            else getSignalList().Signals[index].lower();
        }

        #endregion

        #region [SOLNOTEC] SDK Device Logic - Events

        public void establishEvents()
        {
            try
            {
                onConsole?.Invoke("[2. CPLLCSDKDeviceLogic]: [" + getDevice().Name + "] Establishing Events.");

                getEnableDisable()?.establishEvents();
                getPinCode()?.establishEvents();

                // Any existing ON/OFF events are removed before they are recreated, so calling
                // this again re-registers them rather than stacking entries.
                SOLNOTECEvent.Remove(getOwner(), "[ON] CPLLCSDK Event");
                SOLNOTECEvent.Remove(getOwner(), "[OFF] CPLLCSDK Event");

                getOwner().Events["[ON] CPLLCSDK Event"]     = new SOLNOTECEvent(getOwner(), "[ON] CPLLCSDK Event", "The logic is on.", true);
                getOwner().Events["[OFF] CPLLCSDK Event"]    = new SOLNOTECEvent(getOwner(), "[OFF] CPLLCSDK Event", "The logic is off.", true);
            }
            catch(Exception e) { onException?.Invoke("[2. CPLLCSDKDeviceLogic]: [" + getDevice().Name + "] Establishing Events.", e); }
        }

        /// <summary>
        /// Triggers the event that matches the current Active value. Nothing happens if
        /// establishEvents has not registered that key.
        /// </summary>
        private void sendEvent()
        {
            string key = Active ? "[ON] CPLLCSDK Event" : "[OFF] CPLLCSDK Event";
            onConsole?.Invoke("[2. CPLLCSDKDeviceLogic]: [" + getDevice().Name + "] Sending Event: " + key);
            if(getOwner().Events.ContainsKey(key)) getOwner().Events[key].Trigger();
        }

        #endregion

        #region [SOLNOTEC] SDK Device Logic - Check Valid

        /// <summary>
        /// Reduces the states of the used signals into Active. For example, with states true, true,
        /// false: And gives false, Or gives true, and Xor counts two trues, which is even, so
        /// false. With no used signals the result stays false for every logic type. notify is taken
        /// before Active is overwritten. The tile is always refreshed, but the event and
        /// onOutputChanged fire only when the value changed and raiseEvents is true.
        /// </summary>
        private void checkValid(bool raiseEvents)
        {
            List<bool> used     = getSignalList().Used.Select(s => s.State).ToList();
            bool result         = false;
            if(used.Count > 0)
            switch(Logic)
            {
                case SOLNOTECLogicType.And: result = used.All(x => x); break;
                case SOLNOTECLogicType.Or: result = used.Any(x => x); break;
                // Xor here means an odd number of true signals, not exactly one: three trues give
                // true.
                case SOLNOTECLogicType.Xor: result = used.Count(x => x) % 2 == 1; break;
            }
            bool notify = result != Active;
            setActive(result);
            onConsole?.Invoke($"[2. CPLLCSDKDeviceLogic]: [{getDevice().Name}] {Logic} Found {used.Count} Used - Result: {result} and Notify: {notify} with ({raiseEvents})");

            updateStatus();
            if(notify && raiseEvents)
            {
                sendEvent();
                onOutputChanged?.Invoke(result);
            }
        }

        #endregion

        #region [SOLNOTEC] SDK Device Logic - Handle Initialization

        /// <summary>
        /// Refreshes the tile and, when saved state is in use, schedules one deferred re-send of
        /// the current state event.
        /// </summary>
        public void handleInitialization()
        {
            try
            {
                onConsole?.Invoke("[2. CPLLCSDKDeviceLogic]: [" + getDevice().Name + "] Handling Initialization.");

                updateStatus();
                startInitialState();
            }
            catch (Exception e) { onException?.Invoke("[2. CPLLCSDKDeviceLogic]: [" + getDevice().Name + "] Handling Initialization.", e); }
        }

        private void startInitialState()
        {
            onConsole?.Invoke($"[2. CPLLCSDKDeviceLogic]: [{getDevice().Name}] Using State: {getSettings().useSaveState} Initial Started: {getInitialStarted()}");
            // Runs only with useSaveState and only once per instance, so repeated initialization
            // calls never create a second timer.
            if(!getSettings().useSaveState || getInitialStarted()) return;

            setInitialStarted(true);
            // The timer is stored so Dispose can release it.
            setTimer(new SOLNOTECTimer(onInitialTimer, 5, false, false));
        }

        /// <summary>
        /// Re-sends the event for the current Active state, but only if the owner is licensed and
        /// enabled at the moment the timer fires; otherwise nothing is sent and no retry follows.
        /// </summary>
        private void onInitialTimer()
        {
            onConsole?.Invoke($"[2. CPLLCSDKDeviceLogic]: [{getDevice().Name}] Timer Complete Licensed: {getOwner().isLicensed} Enabled: {getOwner().isEnabled}");
            if(!getOwner().isLicensed || !getOwner().isEnabled) return;
            sendEvent();
        }

        #endregion

        #region [SOLNOTEC] SDK Device Logic - UI Changes

        /// <summary>
        /// Pushes the open or closed icon, the status word and the header in one batched update.
        /// Both secondary_text and secondary_icon receive the same Active/Inactive word, or off
        /// while the switch is disabled.
        /// </summary>
        private void updateStatus()
        {
            string icon     = Active ? getIconOpen() : getIconClose();
            string status   = !(getEnableDisable()?.State ?? true) ? "off" : Active ? "Active" : "Inactive";
            onConsole?.Invoke("[2. CPLLCSDKDeviceLogic]: [" + getDevice().Name + "] Icon: " + icon + " - Status: " + status);

            using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
            {
                ((SOLNOTECProperty<string>)getOwner().Properties["icon"]).Value         = icon;
                ((SOLNOTECProperty<string>)getOwner().Properties["secondary_text"]).Value    = status;
                ((SOLNOTECProperty<string>)getOwner().Properties["secondary_icon"]).Value    = status;
                ((SOLNOTECProperty<string>)getOwner().Properties["header"]).Value            = getSettings().uiTitle;
            }
        }

        /// <summary>
        /// Rebuilds the page cover for the enabled or disabled state. Disabled writes Disabled to
        /// the switch output and off to both secondary fields. Enabled clears them, then calls
        /// updateStatus outside the batch to put the Active/Inactive text and icon back; without
        /// that call an enabled tile would show blank secondary fields.
        /// </summary>
        public void enableDisableUI(bool state)
        {
            onConsole?.Invoke($"[2. CPLLCSDKDeviceLogic]: [{getDevice().Name}] Enable Disable (Cover only): {state}");

            string cover    = state ? createRunningUI() : createDisabledUI();
            string value    = state ? string.Empty : "Disabled";
            string secondary = state ? string.Empty : "off";
            using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
            {
                ((SOLNOTECProperty<string>)getOwner().Properties["ui_cover"]).Value          = cover;
                ((SOLNOTECProperty<string>)getOwner().Properties["out_enable_disable"]).Value= value;
                ((SOLNOTECProperty<string>)getOwner().Properties["secondary_text"]).Value    = secondary;
                ((SOLNOTECProperty<string>)getOwner().Properties["secondary_icon"]).Value    = secondary;
            }

            if(state) updateStatus();
        }

        /// <summary>
        /// Assembles the running page from header, page begin, PIN code UI, signals UI, page end
        /// and footer. When no PIN code exists, its null result concatenates as an empty string.
        /// </summary>
        private string createRunningUI()
        {
            onConsole?.Invoke($"[2. CPLLCSDKDeviceLogic]: [{getDevice().Name}] Creating Running UI. (Header/Room: {getSettings().hasHome}/{getSettings().hasRoom}, Click: {getSettings().hasClick}, Tile: {getSettings().hasTileOnly}, PIN: {getSettings().hasPin})");
            // Tile-only mode also turns on the click flag passed to the header, whatever hasClick
            // says.
            bool tileOnly   = getSettings().hasTileOnly;
            return          CPLLCSDKUIX.uiHeader(getSettings().hasHome, getSettings().hasRoom, getSettings().hasClick | tileOnly, tileOnly, getSettings().hasPin) +
                            CPLLCSDKUIX.uiPageBegin("Jandy iAqualink Home Page.", true) +
                            getPinCode()?.createUI(15) +
                            createSignalsUI() +
                            CPLLCSDKUIX.uiPageEnd() +
                            CPLLCSDKUIX.uiFooter(string.Empty);
        }

        /// <summary>
        /// No signals gives an empty string, and a single signal's UI is built directly at 12. Two
        /// or more are wrapped in a control group opened and closed at 12, with the list's UI built
        /// at 15. For example, a count of 3 yields group begin, list UI at 15, group end.
        /// </summary>
        private string createSignalsUI()
        {
            int count = getSignalList()?.Count ?? 0;
            onConsole?.Invoke($"[2. CPLLCSDKDeviceLogic]: [{getDevice().Name}] Adding Signal(s) {count}");
            if(count < 2) return count == 1 ? getSignalList().createUI(12) : string.Empty;
            return CPLLCSDKUIX.uiControlGroupBegin("JandyAqualink Logic Controllers", 12) +
                   getSignalList().createUI(15) +
                   CPLLCSDKUIX.uiControlGroupEnd(12);
        }

        /// <summary>
        /// The disabled cover has only a header and an empty page: no click, tile or PIN flags, no
        /// PIN code and no signals.
        /// </summary>
        private string createDisabledUI()
        {
            onConsole?.Invoke("[2. CPLLCSDKDeviceLogic]: [" + getDevice().Name + "] Creating Disabled UI. (Cover only)");
            return CPLLCSDKUIX.uiHeader(getSettings().hasHome, getSettings().hasRoom) +
                   CPLLCSDKUIX.uiPageBegin("Jandy iAqualink Home Page.", true) +
                   CPLLCSDKUIX.uiPageEnd() +
                   CPLLCSDKUIX.uiFooter(string.Empty);
        }

        #endregion

        #region [SOLNOTEC] SDK Device Logic - Update

        /// <summary>
        /// Entry point for an update request from the base; it goes through the same guards as
        /// updateUI.
        /// </summary>
        public void update()
        {
            onConsole?.Invoke("[2. CPLLCSDKDeviceLogic]: [" + getDevice().Name + "] Handling Base UI Update call.");
            updateUI();
        }

        /// <summary>
        /// Writes the header and lets each extension set its initial UI in one batch. It then
        /// refreshes the status and marks the owner initialized, so updateUI does not repeat this
        /// work.
        /// </summary>
        public void updateUIInitialize()
        {
            onConsole?.Invoke("[2. CPLLCSDKDeviceLogic]: [" + getDevice().Name + "] Updating UI Initialize: " + getSettings().uiTitle);

            using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
            {
                ((SOLNOTECProperty<string>)getOwner().Properties["header"]).Value            = getSettings().uiTitle;

                getEnableDisable()?.initializeUI();
                getPinCode()?.initializeUI();
                getSignalList()?.initializeUI();
            }

            updateStatus();
            getOwner().isInitialized = true;
        }

        public void updateUI()
        {
            try
            {
                onConsole?.Invoke($"[2. CPLLCSDKDeviceLogic]: [{getDevice().Name}] Base HasError/Initializing/Licensed/Enabled {getOwner().Base._hasError}/{getOwner().initializing}/{getOwner().isLicensed}/{getOwner().isEnabled}");
                // No UI work happens while the base reports an error, during initialization or
                // while unlicensed. The owner is initialized lazily on the first call that passes
                // these checks.
                if (getOwner().Base._hasError || getOwner().initializing || !getOwner().isLicensed) return;
                if (!getOwner().isInitialized) updateUIInitialize();

                using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
                {
                    // Only the PIN code UI is refreshed here; status and cover are updated by
                    // their own paths.
                    getPinCode()?.updateUI(true, true);
                }
            }
            catch (Exception e) { onException?.Invoke("[2. CPLLCSDKDeviceLogic]: [" + getDevice().Name + "] has caused Update UI Exception.", e); }
        }

        /// <summary>
        /// Switch changes only rebuild the cover and status. They do not touch Active or fire
        /// events.
        /// </summary>
        private void onEnableDisableChanged(bool state)
        {
            onConsole?.Invoke($"[2. CPLLCSDKDeviceLogic]: [{getDevice().Name}] LastOutAction Callback: {state}");
            enableDisableUI(state);
        }

        /// <summary>
        /// hasPin is refreshed from the PIN code, but only the status is redrawn. The cover keeps
        /// the PIN flag it was last built with until enableDisableUI or RetrieveAttributes rebuilds
        /// it.
        /// </summary>
        private void handlePinLocked()
        {
            onConsole?.Invoke("[2. CPLLCSDKDeviceLogic]: [" + getDevice().Name + "] On Pin Locked...Triggering Update UI.");
            getSettings().hasPin = getPinCode().hasPinCode;
            updateStatus();
        }

        /// <summary>
        /// Mirrors the lock handler: it syncs hasPin and redraws only the status.
        /// </summary>
        private void handlePinUnLocked()
        {
            onConsole?.Invoke("[2. CPLLCSDKDeviceLogic]: [" + getDevice().Name + "] On Pin UN-Locked...Triggering Update UI.");
            getSettings().hasPin = getPinCode().hasPinCode;
            updateStatus();
        }

        #endregion

        #region [SOLNOTEC] SDK Device Logic - Callbacks

        /// <summary>
        /// Each signal change extends the PIN code's timer, is forwarded to onSignalChanged, and
        /// then recomputes the combined state with events enabled. ON/OFF events and
        /// onOutputChanged therefore fire only when the combined result flips.
        /// </summary>
        private void onSignalStateChanged(int index, bool state)
        {
            onConsole?.Invoke($"[2. CPLLCSDKDeviceLogic]: [{getDevice().Name}] On Signal Value Callback. [{index}] {state}");
            getPinCode()?.timerExtend();
            onSignalChanged?.Invoke(index, state);
            checkValid(true);
        }

        /// <summary>
        /// Receives the Update UI action, logs the click setting and leaves the page unchanged.
        /// </summary>
        private void onUpdateUIAction(string action, IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue> map)
        {
            onConsole?.Invoke($"[2. CPLLCSDKDeviceLogic]: [{getDevice().Name}] updateUI (Click: {getSettings().hasClick})");
        }

        #endregion
    }

    #endregion
}
