/*
 * Drives one relay as a device tile. The constructor builds UI extension objects for a screen, a
 * PIN lock, an open/close toggle and, when settings ask for it, an enable switch. The establish
 * methods register those objects' properties, attributes, actions and events, and Link wires their
 * events back to handlers in this class. A toggle value change thereby reaches toggleValueChanged,
 * which closes the relay on true and opens it on false. update and updateUI copy the relay's isOn
 * state into the toggle and refresh the tile only while the owner is licensed, error free and not
 * initializing. All tile state lives in owner.Properties entries, which several methods write
 * inside batched updates.
 */
using System;
using System.Linq;
using Crestron.DeviceDrivers.SDK.EntityModel;
using SOLNOTEC.BaseClass;
using Crestron.DeviceDrivers.EntityModel.Data;
using SOLNOTEC.SDK.Extension;
using static SOLNOTEC.SDK.Extension.CPLLCSDKUIX;
namespace SOLNOTEC.SDK.Device
{
    /// <summary>
    /// CPLLCSDKDeviceRelay is C# Object for your SDK Device Driver.
    /// In this class the items are intantiated and the UI is created based on 
    /// the SOLNOTECDevice model.
    /// </summary>
    public class CPLLCSDKDeviceRelay: ICPLLCDevice, ICPLLCDeviceExtension
    {
        /// <summary>
        /// Gets and sets the SOLNOTECConsole
        /// </summary>
        /// <value>
        /// The SOLNOTECConsole
        /// </value>
        public Action<string> onConsole
        {
            get
            {
                // Logging is gated here. When an owner exists and its isTesting is false, the
                // getter yields null, so every onConsole?.Invoke in this class does nothing. With
                // no owner it returns the stored handler.
                return (this.owner?.isTesting ?? true) ? _onConsole : null;
            }
            set
            {
                // The setter always stores the handler whatever isTesting is; the gate only
                // applies on read.
                _onConsole = value;
            }
        }
        /// <summary>
        /// Backing field for onConsole. Link hands this field, not the gated property, to the
        /// extensions, so they receive the handler even when isTesting is false.
        /// </summary>
        Action<string> _onConsole;

        /// <summary>
        /// Gets and sets the SOLNOTECException
        /// </summary>
        /// <value>
        /// The SOLNOTECException
        /// </value>
        public Action<string, Exception> onException;

        /// <summary>
        /// Gets and sets addAttributes
        /// </summary>
        /// <value>
        /// addAttributes
        /// </value>
        public Action addAttributes;

        /// <summary>
        /// Gets and sets the device
        /// </summary>
        /// <value>
        /// The device
        /// </value>
        internal SOLNOTECRelayDevice device { get; set; }

        /// <summary>
        /// Gets and sets the owner
        /// </summary>
        /// <value>
        /// The owner
        /// </value>
        internal ICPLLCOwner owner { get; set; }

        /// <summary>
        /// Gets and sets the settings
        /// </summary>
        /// <value>
        /// The settings
        /// </value>
        internal CPLLCSDKDeviceSettings settings { get; set; }

        /// <summary>
        /// Gets and sets the screen
        /// </summary>
        /// <value>
        /// The screen
        /// </value>
        CPLLCSDKExtensionUIScreen screen { get; set; }

        /// <summary>
        /// Gets and sets the enableDisable
        /// </summary>
        /// <value>
        /// The enableDisable
        /// </value>
        CPLLCSDKExtensionUIEnableDisable enableDisable { get; set; }

        /// <summary>
        /// Gets and sets the pin
        /// </summary>
        /// <value>
        /// The pin
        /// </value>
        CPLLCSDKExtensionUIPinCode pin { get; set; }

        /// <summary>
        /// Gets and sets the toggle
        /// </summary>
        /// <value>
        /// The toggle
        /// </value>
        CPLLCSDKExtensionUIToggle toggle { get; set; }

        /// <summary>
        /// Gets and sets the closeButton
        /// </summary>
        /// <value>
        /// The closeButton
        /// </value>
        CPLLCSDKUIXButton closeButton { get; set; }

        /// <summary>
        /// Gets and sets the openButton
        /// </summary>
        /// <value>
        /// The openButton
        /// </value>
        CPLLCSDKUIXButton openButton { get; set; }

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="device">The device.</param>
        public CPLLCSDKDeviceRelay(ICPLLCOwner owner, SOLNOTECRelayDevice device)
        {
            try
            {
                // device and owner are assigned first because the catch block and every later step
                // read them.
                this.device = device;
                this.owner = owner;
                // setup the class
                settings = owner.Settings;
                // The close and open buttons are built from settings and passed into the toggle
                // below, so they must exist before it.
                closeButton = CPLLCSDKUIX.closeButton(settings);
                this.openButton = CPLLCSDKUIX.openButton(settings);
                // if settings has enable/disable button setup
                if (settings.hasEnableDisable)
                {
                    // The enable switch exists only when settings.hasEnableDisable is true. Every
                    // later use goes through a null check, and Link falls back to publishing the
                    // enabled UI when the switch is absent.
                    this.enableDisable = new CPLLCSDKExtensionUIEnableDisable(owner, "Enable", 0);
                }
                // create modules from UIExtensions
                this.screen = new CPLLCSDKExtensionUIScreen(owner, this.device.Name, settings, 10);
                this.pin = new CPLLCSDKExtensionUIPinCode(owner, this.device.Name, settings, 20);
                // The screen, PIN and toggle share the device name and settings, and the toggle
                // also receives both buttons. The final false is passed unchanged to the toggle's
                // constructor.
                this.toggle = new CPLLCSDKExtensionUIToggle(owner, this.device.Name, settings, 100, closeButton, this.openButton, false);
            }
            catch (Exception ex)
            {
                this.onException?.Invoke($"Exception in class {this.device.Name} function Constructor", ex);
                throw;
            }
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            // The null-conditional calls cover an enable switch that was never created and any
            // extension left unset when the constructor's try block stopped early.
            this.enableDisable?.Dispose();
            this.screen?.Dispose();
            this.pin?.Dispose();
            this.toggle?.Dispose();
        }

        #region ICPLLCDevice Implementation

        /// <summary>
        /// Gets and sets the _relayTimerRunning
        /// </summary>
        /// <value>
        /// The _relayTimerRunning
        /// </value>
        bool _relayTimerRunning { get; set; } = false;

        /// <summary>
        /// Links this instance.
        /// </summary>
        public void Link()
        {
            // Wires the extensions to this instance and pushes the first state to the tile.
            // Extensions get the log and exception handlers. Enable switch and PIN events go to
            // the handlers below, and toggle presses, state changes and value changes go to
            // relayTimerExtend, setToggleDescription and toggleValueChanged. The toggle then takes
            // the relay's isOn, and the UI is initialized and refreshed.
            try
            {
                this.onConsole?.Invoke(string.Format("{0}Device() {1} onConsole {2}", SOLNOTECLibrary.libraryName, device.Name, settings.isTesting));
                // link enableDisable only if it exists
                if (this.enableDisable != null)
                {
                    this.enableDisable.onConsole = _onConsole;
                    this.enableDisable.onException += this.onException;
                    this.enableDisable.onValueChanged += enableDisable_OnValueChanged;
                }
                else
                {
                    // Without an enable switch the tile is treated as enabled and gets the HTML
                    // with the PIN and toggle.
                    enableDisableUI(true);
                }
                // link UI Extensions
                this.screen.onConsole = _onConsole;
                this.screen.onException += this.onException;
                this.pin.onConsole = _onConsole;
                this.pin.onException += this.onException;
                // pin.Link runs before the lock handlers are attached, so anything the PIN raises
                // during its own Link does not reach pin_OnPinLocked or pin_OnPinUnLocked.
                this.pin.Link(this.settings.isTesting);
                this.pin.onPinLocked += pin_OnPinLocked;
                this.pin.onPinUnLocked += pin_OnPinUnLocked;
                this.toggle.onConsole = _onConsole;
                this.toggle.onException += this.onException;
                this.toggle.onButtonPressed += relayTimerExtend;
                this.toggle.onStateChanged += setToggleDescription;
                this.toggle.onValueChanged += toggleValueChanged;
                // link UI Extensions
                this.toggle.Link(this.settings.isTesting);
                // All toggle handlers are attached before setValue runs, so any event setValue
                // raises reaches setToggleDescription and toggleValueChanged.
                this.toggle.setValue(this.device.isOn);
                // initialize UI
                this.updateUIInitialize();
                // update UI
                this.updateUI();
            }
            catch (Exception ex)
            {
                this.onException?.Invoke($"Exception in class {device.Name} function Link", ex);
            }
        }

        /// <summary>
        /// Licenses the state changed.
        /// </summary>
        /// <param name="state">if set to <c>true</c> [state].</param>
        public void licenseStateChanged(bool state)
        {
            // Entry point for license changes; it logs and hands the state to licenseState, which
            // does the work.
            this.onConsole?.Invoke(string.Format("{0}Device() {1} license state {2}", SOLNOTECLibrary.libraryName, device.Name, state.ToString()));
            licenseState(state);
        }

        void licenseState(bool state)
        {
            this.onConsole?.Invoke($"{SOLNOTECLibrary.libraryName}Device() license State Called for {device.Name} state {state} device {device.isAvailable}");
            // Until establishProperties has created SDKBiscuitLicensed there is nothing to write,
            // so the call returns without effect.
            if (!owner.Properties.ContainsKey("SDKBiscuitLicensed"))
            {
                return;
            }
            var licensedProperty = (SOLNOTECProperty<bool>)owner.Properties["SDKBiscuitLicensed"];
            // The tile counts as licensed only when the license is valid and the relay is
            // available. For example, state true with isAvailable false writes false.
            licensedProperty.Value = state && device.isAvailable;
        }

        /// <summary>
        /// Establishes the attributes.
        /// </summary>
        public void establishAttributes(DelegateDataDrivenConfigurationController.ApplyConfigurationItemValuesFunc func)
        {
            // Registers configuration attributes. Every extension's attributes, the optional
            // polling attributes and anything added through addAttributes are placed between
            // owner.beginExtension and owner.endExtension, and endExtension receives the host's
            // func.
            try
            {
                this.onConsole?.Invoke(string.Format("{0}Device() {1} establish Attributes testing {2} ui {3}", SOLNOTECLibrary.libraryName, device.Name, owner.isTesting, settings.hasUi));
                owner.beginExtension(true, false);
                this.screen.establishAttributes();
                this.pin.establishAttributes();
                this.toggle.establishAttributes();
                this.enableDisable?.establishAttributes();
                // if settings call extension Polling
                if (settings.promptPolling)
                {
                    owner.pollingExtension();
                }
                // addAttributes lets the code holding this instance append its own attributes
                // before the extension block is closed.
                this.addAttributes?.Invoke();
                owner.endExtension(func);
            }
            catch (Exception ex)
            {
                this.onException?.Invoke($"Exception in class {device.Name} function establishAttributes", ex);
            }
        }

        /// <summary>
        /// Retrieves the attributes.
        /// </summary>
        public void RetrieveAttributes()
        {
            this.onConsole?.Invoke($"{SOLNOTECLibrary.libraryName}Device() {device.Name} retrieve Attributes");
            // get pin attributes
            this.pin?.retrieveAttributes();
            // The PIN is read back first, so settings.hasPin reflects the stored PIN before any
            // tile HTML is built. With no PIN extension, hasPin becomes false.
            this.settings.hasPin = this.pin?.hasPinCode ?? false;
            // get screen attributes
            this.screen?.retrieveAttributes();
            // get toggle attributes
            this.toggle.retrieveAttributes();
            // get enable/disable attributes
            this.enableDisable?.retrieveAttributes();
            if (this.enableDisable != null)
            {
                // The stored enable switch state decides whether the enabled or the disabled tile
                // is published. Without a switch, the UI set in Link stays.
                this.enableDisableUI(this.enableDisable.State);
            }
        }

        /// <summary>
        /// Establishes the properties.
        /// </summary>
        public void establishProperties()
        {
            // Creates the tile's properties in order: the owner's UI and main properties, then the
            // licensed flag, then each extension's own properties. licenseState and the UI writers
            // below depend on these entries existing.
            try
            {
                this.onConsole?.Invoke($"{SOLNOTECLibrary.libraryName}Device() {device.Name} establish Properties");
                this.owner.Base.establishPropertiesUI();
                this.owner.Base.establishPropertiesMain();
                CPLLCSDKDeviceProperties.establish(this.owner, "SDKBiscuitHTML", "SDKBiscuitDetailed", "SDKBiscuitValue", "SDKBiscuitSimple", "SDKBiscuitCoverType", "SDKBiscuitCoverState");
                // SDKBiscuitLicensed starts as true; licenseState later overwrites it with the
                // license and availability combined.
                this.owner.Properties["SDKBiscuitLicensed"] = new SOLNOTECProperty<bool>(owner, "SDKBiscuitLicensed", null, null, null, null, false, true, false, null, null, null, null, null) { Value = true };
                enableDisable?.establishProperties();
                pin?.establishProperties();
                toggle?.establishProperties();
            }
            catch (Exception ex)
            {
                this.onException?.Invoke($"Exception in class {device.Name} function establishProperties", ex);
            }
        }

        /// <summary>
        /// Establishes the actions.
        /// </summary>
        public void establishActions()
        {
            // Registers the actions each existing extension provides; absent extensions are
            // skipped.
            this.onConsole?.Invoke($"{SOLNOTECLibrary.libraryName}Device() {device.Name} establish Actions");
            enableDisable?.establishActions();
            pin?.establishActions();
            toggle?.establishActions();
        }

        /// <summary>
        /// Establishes the events.
        /// </summary>
        public void establishEvents()
        {
            try
            {
                this.onConsole?.Invoke($"{SOLNOTECLibrary.libraryName}Device() {device.Name} establish Events");
                // Enable switch and PIN events are registered regardless of settings.
                enableDisable?.establishEvents();
                pin?.establishEvents();
                // exit if device doesn't have settings for the event
                if (!settings.hasEvents)
                {
                    // Toggle events are registered only when settings.hasEvents is true.
                    return;
                }
                toggle?.establishEvents();
            }
            catch (Exception ex)
            {
                this.onException?.Invoke($"Exception in class {device.Name} function establishEvents", ex);
            }
        }

        /// <summary>
        /// Handles the initialization.
        /// </summary>
        public void handleInitialization()
        {
            try
            {
                this.onConsole?.Invoke($"{SOLNOTECLibrary.libraryName}Device() {device.Name} handle Initialization");
                // Starting the polling is left to the owner.
                owner.startPolling();
            }
            catch (Exception ex)
            {
                this.onException?.Invoke($"Exception in class {device.Name} function  handleInitialization", ex);
            }
        }

        /// <summary>
        /// Enables the disable UI.
        /// </summary>
        /// <param name="state">if set to <c>true</c> [state].</param>
        public void enableDisableUI(bool state)
        {
            // Publishes either the enabled or the disabled tile. With state true, the HTML holds
            // the PIN and toggle, the detailed value is empty and both value texts are the
            // toggle's feedback. With state false, the HTML is only header and empty page, the
            // detailed value is "disabled" and both value texts read "Disabled".
            this.onConsole?.Invoke($"{SOLNOTECLibrary.libraryName}Device() {device.Name} enable and Disable UI State");
            string html = (state == true) ? SOLNOTECDeviceToggleUiHtmlTrue() : SOLNOTECDeviceToggleUiHtmlFalse();
            string detailed = (state == true) ? string.Empty : "disabled";
            string value = (state == true) ? toggle.getFB() : "Disabled";
            // All four property writes are grouped in one batched update, so they change together.
            using (owner.Base.PropertyChangeTracker.StartBatchedUpdate())
            {
                ((SOLNOTECProperty<string>)owner.Properties["SDKBiscuitHTML"]).Value = html;
                ((SOLNOTECProperty<string>)owner.Properties["SDKBiscuitDetailed"]).Value = detailed;
                ((SOLNOTECProperty<string>)owner.Properties["SDKBiscuitValue"]).Value = value;
                ((SOLNOTECProperty<string>)owner.Properties["SDKBiscuitSimple"]).Value = value;
            }
            this.onConsole?.Invoke($"{SOLNOTECLibrary.libraryName}Device() enable and Disable UI State {html} completed");
        }

        /// <summary>
        /// Biscuit UI
        /// </summary>
        /// <returns>UI as string</returns>
        string SOLNOTECDeviceToggleUiHtmlTrue()
        {
            this.onConsole?.Invoke($"{SOLNOTECLibrary.libraryName}Device() {device.Name} {settings.hasHome} {settings.hasRoom} {settings.hasClick} {settings.hasTileOnly} {settings.hasPin} function SOLNOTECDeviceToggleUiHtmlTrue");
            // The HTML is one concatenation of header, page, PIN block and a control group holding
            // the toggle. If pin or toggle is null, the ?. yields null, which C# string
            // concatenation treats as empty, so that block is left out.
            return CPLLCSDKUIX.uiHeader(settings.hasHome, settings.hasRoom, settings.hasClick, settings.hasTileOnly, settings.hasPin) +
                CPLLCSDKUIX.uiPageBegin("", true) +
                this.pin?.createUI(15) +
                CPLLCSDKUIX.uiControlGroupBegin("", 12) +
                this.toggle?.createUI(15) +
                CPLLCSDKUIX.uiControlGroupEnd(12) +
                CPLLCSDKUIX.uiPageEnd() +
                CPLLCSDKUIX.uiFooter(string.Empty);
        }

        /// <summary>
        /// Biscuit UI
        /// </summary>
        /// <returns>UI as string</returns>
        string SOLNOTECDeviceToggleUiHtmlFalse()
        {
            this.onConsole?.Invoke($"{SOLNOTECLibrary.libraryName}Device() {device.Name} function SOLNOTECDeviceToggleUiHtmlFalse");
            // The disabled page passes only the home and room flags to the header and contains no
            // PIN or toggle block.
            return CPLLCSDKUIX.uiHeader(settings.hasHome, settings.hasRoom) +
                CPLLCSDKUIX.uiPageBegin("", true) +
                CPLLCSDKUIX.uiPageEnd() +
                CPLLCSDKUIX.uiFooter(string.Empty);
        }

        /// <summary>
        /// Updates this instance.
        /// </summary>
        public void update()
        {
            // Refreshes the tile from the relay. The licensed flag is recomputed, the toggle takes
            // device.isOn, and updateUI republishes the PIN and toggle state.
            licenseState(owner.isLicensed);
            // update device status
            try
            {
                this.onConsole?.Invoke($"{SOLNOTECLibrary.libraryName}Device()  {device.Name} update {device.isOn}");
                this.toggle?.setValue(this.device.isOn);
                updateUI();
            }
            catch (Exception ex)
            {
                this.onException?.Invoke($"Exception in class {device.Name} function update", ex);
            }
        }

        /// <summary>
        /// Updates the UI initialize.
        /// </summary>
        public void updateUIInitialize()
        {
            this.onConsole?.Invoke($"{SOLNOTECLibrary.libraryName}Device() {device.Name} online {settings.iconClose} close {settings.uiClose}");
            this.onConsole?.Invoke($"{SOLNOTECLibrary.libraryName}Device() {device.Name} online {settings.iconOpen} open {settings.uiOpen}");
            // One batched update sets the cover type and lets each extension write its initial
            // values.
            using (owner.Base.PropertyChangeTracker.StartBatchedUpdate())
            {
                ((SOLNOTECProperty<string>)owner.Properties["SDKBiscuitCoverType"]).Value = settings.coverType;
                this.enableDisable?.initializeUI();
                this.pin?.initializeUI();
                this.toggle?.initializeUI();
            }
            // Setting isInitialized makes updateUI skip this method on later calls.
            this.owner.isInitialized = true;
        }

        /// <summary>
        /// Updates the UI.
        /// </summary>
        public void updateUI()
        {
            // licenseState runs before the guard below, so the licensed flag stays current even
            // when the rest of the refresh is skipped.
            licenseState(owner.isLicensed);
            // update device status
            try
            {
                this.onConsole?.Invoke($"{SOLNOTECLibrary.libraryName}Device()  {device.Name} UpdateUI {owner.Base._hasError} {owner.initializing} {owner.isLicensed} {owner.isEnabled} {this.device.isOn}");
                // Nothing is published while the owner has an error, is still initializing or is
                // unlicensed. For example, with isLicensed false the method returns here after
                // only the licensed flag was written.
                if (owner.Base._hasError || owner.initializing || !owner.isLicensed)
                {
                    return;
                }
                // call UI Initialization if not initialized
                if (!owner.isInitialized)
                {
                    // The first successful refresh initializes the UI if that has not yet
                    // happened.
                    updateUIInitialize();
                }
                this.onConsole?.Invoke($"{SOLNOTECLibrary.libraryName}Device()  {device.Name} on {settings.uiCloseFeedback} close {settings.uiOpenFeedback}");
                // update ui state
                using (owner.Base.PropertyChangeTracker.StartBatchedUpdate())
                {
                    // PIN and toggle UI are refreshed inside a single batch.
                    this.pin?.updateUI(true, true);
                    this.toggle?.updateUI(true, true);
                }
            }
            catch (Exception ex)
            {
                this.onException?.Invoke($"Exception in class {device.Name} function updateUI", ex);
            }
        }

        /// <summary>
        /// Enables the disable.
        /// </summary>
        /// <param name="state">if set to <c>true</c> [state].</param>
        void enableDisable_OnValueChanged(bool state)
        {
            this.onConsole?.Invoke($"{SOLNOTECLibrary.libraryName}Device() {device.Name} Enable/Disable click {state}");
            // A change of the enable switch republishes the enabled or disabled tile at once.
            this.enableDisableUI(state);
        }

        /// <summary>
        /// Pins the on pin locked.
        /// </summary>
        void pin_OnPinLocked()
        {
            this.onConsole?.Invoke($"{SOLNOTECLibrary.libraryName}Device() {device.Name} pin locked");
            // hasPin is refreshed from the PIN before the toggle UI is rebuilt.
            settings.hasPin = this.pin.hasPinCode;
            // Only when neither close nor open is configured does locking force the toggle value
            // to true; otherwise the value is left as it is.
            if (!settings.hasClose && !settings.hasOpen)
            {
                toggle.Value = true;
            }
            toggle?.resetUi();
        }

        /// <summary>
        /// Pins the on pin unlocked.
        /// </summary>
        void pin_OnPinUnLocked()
        {
            // On unlock, the simple text shows the toggle's label and hasPin is refreshed. With no
            // open or close configured, the toggle value is set to false before its UI is reset.
            this.onConsole?.Invoke($"{SOLNOTECLibrary.libraryName}Device() {device.Name} pin unlocked");
            ((SOLNOTECProperty<string>)owner.Properties["SDKBiscuitSimple"]).Value = toggle.getLabel();
            this.settings.hasPin = this.pin.hasPinCode;
            if (!settings.hasClose && !settings.hasOpen)
            {
                toggle.Value = false;
            }
            toggle.resetUi();
        }

        /// <summary>
        /// Relays the timer extend.
        /// </summary>
        void relayTimerExtend()
        {
            // Each toggle button press is passed to the PIN's timerExtend; with no PIN extension
            // nothing happens.
            this.pin?.timerExtend();
        }

        /// <summary>
        /// Sets the toggle description.
        /// </summary>
        /// <param name="desc">The description.</param>
        /// <param name="value">The value.</param>
        void setToggleDescription(string desc, string value)
        {
            // Receives a toggle state change in one batch: desc goes to the cover state property,
            // and value goes to both the simple and value properties.
            this.onConsole?.Invoke($"{SOLNOTECLibrary.libraryName}Device() {device.Name} setToggleDescription {settings.isDevice}");
            using (owner.Base.PropertyChangeTracker.StartBatchedUpdate())
            {
                ((SOLNOTECProperty<string>)owner.Properties["SDKBiscuitCoverState"]).Value = desc;
                ((SOLNOTECProperty<string>)owner.Properties["SDKBiscuitSimple"]).Value = value;
                ((SOLNOTECProperty<string>)owner.Properties["SDKBiscuitValue"]).Value = value;
            }
        }

        /// <summary>
        /// Handles a toggle value change.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        void toggleValueChanged(bool value)
        {
            // Turns a toggle value change into a relay command, but only when settings.isDevice is
            // true; otherwise the toggle changes without touching the relay. True closes the relay
            // and false opens it, so switching the toggle on calls device.setClose.
            this.onConsole?.Invoke($"{SOLNOTECLibrary.libraryName}Device() {device.Name} toggle value change {value} isDevice {settings.isDevice}");
            // exit if not isDevice
            if (!settings.isDevice)
            {
                return;
            }
            // if toggle is on
            if (value)
            {
                // device close
                device.setClose();
            }
            else
            {
                // device open
                this.device.setOpen();
            }
        }
        #endregion
    }
}
