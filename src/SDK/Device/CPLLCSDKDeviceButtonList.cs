/*
 * Wraps a list-of-buttons extension, a screen extension, a PIN-code extension and an optional
 * enable/disable switch into one tile, and feeds their attributes, properties, actions, events and
 * markup to the owner. The host is expected to call the phases in order: establishAttributes,
 * RetrieveAttributes, establishProperties, establishActions, establishEvents, Link, then
 * handleInitialization. Link wires the children's callbacks back here and builds the first UI.
 * State is shared through the owner's Properties dictionary, the settings object devicePrm, and
 * the icon and title read from attributes. When save-state is on, a one-shot timer later restores
 * the list's last selection.
 */
using System;
using Crestron.DeviceDrivers.SDK.EntityModel;
using Crestron.DeviceDrivers.EntityModel.Data;
using System.Collections.Generic;
using SOLNOTEC.BaseClass;
using SOLNOTEC.SDK.Extension;
using SOLNOTEC.Support;

namespace SOLNOTEC.SDK.Device
{
    public class CPLLCSDKDeviceButtonList : ICPLLCDevice, ICPLLCDeviceExtension, IDisposable
    {
        /// <summary>
        /// Logging is gated: the getter returns the stored handler only when there is no parent or
        /// the parent is testing, so every onConsole?.Invoke in this class is silent in normal
        /// running. The setter always stores the handler.
        /// </summary>
        public Action<string> onConsole { get { return (parent?.isTesting ?? true) ? ceh : null; } set { ceh = value; } }
        private Action<string> ceh;

        public Action<string, Exception> onException;
        public Action addAttributes;
        public Action<int> onButtonPressed;
        public Action<int, int> onButtonRepeat;

        /// <summary>
        /// Only Name and isAvailable are read here; the device itself is also handed to the screen
        /// and PIN extensions.
        /// </summary>
        internal SOLNOTECListButtonsDevice device;
        internal ICPLLCOwner parent;
        internal CPLLCSDKDeviceSettings devicePrm;
        /// <summary>
        /// Icon and label read back from the tile attributes, used as fallbacks when the list
        /// reports none of its own.
        /// </summary>
        string iconLocal = string.Empty;
        string titleLocal = string.Empty;
        private CPLLCSDKExtensionUIScreen screen;
        private CPLLCSDKExtensionUIEnableDisable enable;
        private CPLLCSDKExtensionUIPinCode pinCode;
        protected CPLLCSDKExtensionUIButtonList _list { get; set; }

        /// <summary>
        /// Set once the restore timer has been started, so the timer is created at most once per
        /// instance.
        /// </summary>
        private bool restore;
        private SOLNOTECTimer restoreTimer;
        public CPLLCSDKDeviceButtonList(
            ICPLLCOwner owner,
            SOLNOTECListButtonsDevice device,
            string item,
            int number = 10) 
        {
            // This check runs before the try block, so a blank item throws to the caller instead
            // of reaching onException.
            if (string.IsNullOrWhiteSpace(item))
            {
                throw new ArgumentException("item must not be empty", "item");
            }

            try
            {
                this.device = device;
                this.parent = owner;
                this.devicePrm = owner.Settings;

                // The enable switch exists only when the settings ask for it, so every later use
                // of enable must allow for null; screen and pinCode are always created.
                if (this.devicePrm.hasEnableDisable)
                {
                    this.enable = new CPLLCSDKExtensionUIEnableDisable(this.parent, "Enabled", 0);
                }
                this.screen = new CPLLCSDKExtensionUIScreen(this.parent, this.device, this.devicePrm, 10);
                this.pinCode = new CPLLCSDKExtensionUIPinCode(this.parent, this.device, this.devicePrm, 20);
                this._list = newList(item,number);
              
            }
            catch (Exception ex)
            {
                onException?.Invoke("SOLNOTEC.SDK.Device:iAqualinkDevice()::" + this.device.Name + "::constructor", ex);
                throw;
            }
        }
        /// <summary>
        /// Each pass-through property below reads and writes the list extension; with no list,
        /// getters return null, false or 0 and setters do nothing.
        /// </summary>
        public string[] Parameters { get { return _list?.Parameters; } set { if (_list != null) { _list.Parameters = value; } } }
        public string Example { get { return _list?.Example; } set { if (_list != null) { _list.Example = value; } }  }
        public List<string[]> Values { get { return _list?.Values; } }

        public bool fromDevice { get { return _list?.fromDevice ?? false; } set { if (_list != null) { _list.fromDevice = value; } } }

        public int Repeat { get { return _list?.Repeat ?? 0; } set { if (_list != null) { _list.Repeat = value; } } }
        public string RepeatName { get { return _list?.RepeatName; } set { if (_list != null) { _list.RepeatName = value; } } }

        /// <summary>
        /// Virtual so a derived class can supply its own list. It is called from the base
        /// constructor, so an override runs before the derived constructor body has set its own
        /// fields.
        /// </summary>
        protected virtual CPLLCSDKExtensionUIButtonList newList(string item, int number)
        {
            onConsole?.Invoke($"SOLNOTEC.SDK.Device:iAqualinkDevice()::newList::{device.Name} item {item} number {number}");
            return new CPLLCSDKExtensionUIButtonList(parent, devicePrm.coverType, 100, item, number);
        }

        public void licenseStateChanged(bool state)
        {
            onConsole?.Invoke($"SOLNOTEC.SDK.Device:iAqualinkDevice()::licenseStateChanged::{device.Name} state {state}");
            updateLicense(state);
        }

        /// <summary>
        /// Does nothing until establishProperties has created the LICENSE property. The stored
        /// value is the licence state ANDed with device availability: licensed true but device
        /// unavailable gives false.
        /// </summary>
        private void updateLicense(bool value)
        {
            onConsole?.Invoke($"SOLNOTEC.SDK.Device {nameof(CPLLCSDKDeviceButtonList)}.{nameof(updateLicense)}:: {device.Name} device {value} isAvailable {device.isAvailable}");
            if (!this.parent.Properties.ContainsKey(Keys.Property.LICENSE))
            {
                return;
            }
            SOLNOTECProperty<bool> property = (SOLNOTECProperty<bool>)this.parent.Properties[Keys.Property.LICENSE];
            property.Value = value && device.isAvailable;
        }
        public void establishAttributes(
        DelegateDataDrivenConfigurationController.ApplyConfigurationItemValuesFunc func)
        {
            try
            {
                onConsole?.Invoke($"SOLNOTEC.SDK.Device:iAqualinkDevice()::establishAttributes::{device.Name} isTesting {parent.isTesting} hasUi {devicePrm.hasUi}");
                // Every attribute definition has to be added between beginExtension and
                // endExtension; endExtension receives the host's apply function.
                parent.beginExtension();
                this.screen.establishAttributes();
                this.pinCode.establishAttributes();
                // The icon attribute defaults to the settings' closed icon, and the label defaults
                // to empty.
                parent.nd.addString(Keys.Attribute.UI_ICON, "Icon", "Icon shown on the tile", devicePrm.iconClose, false, false);
                parent.nd.addString(Keys.Attribute.UI_LABEL, "Label", "Label shown on the tile", string.Empty, false, false);
                this._list.establishAttributes();

                enable?.establishAttributes();

                addAttributes?.Invoke();
                parent.endExtension(func);
            }
            catch (Exception ex)
            {
                onException?.Invoke("SOLNOTEC.SDK.Device:iAqualinkDevice()::" + device.Name + "::establishAttributes", ex);
            }
           
        }
        public void RetrieveAttributes()
        {
            onConsole?.Invoke("SOLNOTEC.SDK.Device:iAqualinkDevice()::" + device.Name + "::RetrieveAttributes");
            // The PIN attributes are read first so that hasPin is set before enableDisableUI below
            // builds the markup, whose header depends on it.
            pinCode?.retrieveAttributes();
            devicePrm.hasPin = pinCode?.hasPinCode ?? false;

            screen?.retrieveAttributes();
           
            iconLocal = parent.nd.getString(Keys.Attribute.UI_ICON);
            titleLocal = parent.nd.getString(Keys.Attribute.UI_LABEL);

            // An empty icon attribute falls back to the closed icon; an empty label is kept, and
            // later callers fall back from it themselves.
            if (string.IsNullOrEmpty(iconLocal))
            {
                iconLocal = devicePrm.iconClose;
            }

            this._list.retrieveAttributes();
            enable?.retrieveAttributes();
            // Without an enable switch the tile is always built in its enabled form. Until
            // establishProperties has created the UI properties, Link builds it instead.
            if (!parent.Properties.ContainsKey(Keys.Property.UI_DRIVER))
            {
                return;
            }
            if(enable!= null)
            enableDisableUI(enable.State);
            else
            {
                enableDisableUI(true);
            }
        }
        public void establishProperties()
        {
            try
            {
                onConsole?.Invoke("SOLNOTEC.SDK.Device:iAqualinkDevice()::" + device.Name + "::establishProperties");

                parent.Base.establishPropertiesUI();

                parent.Base.establishPropertiesMain();
                CPLLCSDKDeviceProperties.establish(parent, Keys.Property.UI_ICON, Keys.Property.UI_NAME, Keys.Property.UI_LABEL, Keys.Property.UI_TITLE, Keys.Property.UI_DRIVER, Keys.Property.UI_VISIBLE);
                // LICENSE starts as true; updateLicense overwrites it later with the licence and
                // availability result.
                parent.Properties[Keys.Property.LICENSE] = new SOLNOTECProperty<bool>(parent, Keys.Property.LICENSE) { Value = true };
                enable?.establishProperties();
                pinCode?.establishProperties();
                _list?.establishProperties();

            }
            catch (Exception ex)
            {
                onException?.Invoke("SOLNOTEC.SDK.Device:iAqualinkDevice()::" + device.Name + "::establishProperties", ex);
            }
        }
        public void establishActions()
        {
            
            onConsole?.Invoke("SOLNOTEC.SDK.Device:iAqualinkDevice()::" + device.Name + "::establishActions");
            enable?.establishActions();
            pinCode?.establishActions();
            _list?.establishActions();

            // Pressing the tile's ChangeWidget action runs ChangeWidget, which moves the list on
            // only when click is enabled.
            SOLNOTECAction.UI(parent, "ChangeWidget").onExecuted += ChangeWidget;
        }

        public void setItems(IEnumerable<string[]> items)
        {
            onConsole?.Invoke("SOLNOTEC.SDK.Device:iAqualinkDevice()::" + device.Name + "::setItems");
            _list?.setItems(items);
        }

        public void press(int index)
        {
            onConsole?.Invoke($"SOLNOTEC.SDK.Device:iAqualinkDevice()::press::{device.Name} index {index}");
            _list?.press(index);
        }
        public string[] getValues(int index)
        {
            onConsole?.Invoke($"SOLNOTEC.SDK.Device:iAqualinkDevice()::getValues::{device.Name} index {index}");
            // Index 3 on a three-row list, or any negative index, gives an empty array rather than
            // an exception.
            List<string[]> list = _list?.Values;
            if (list == null||index < 0|| index >= list.Count)
            {
                return new string[0];
            }
            
            return list[index];

        }
        public void establishEvents()
        {
            try
            {
                onConsole?.Invoke("SOLNOTEC.SDK.Device:iAqualinkDevice()::" + device.Name + "::establishEvents");
                // The enable and PIN events are always set up; the list's events only when the
                // settings enable events.
                enable?.establishEvents();
                pinCode?.establishEvents();
                if (!devicePrm.hasEvents)
                {
                    return;
                }
                _list?.establishEvents();
            }
            catch (Exception ex)
            {
                onException?.Invoke("SOLNOTEC.SDK.Device:iAqualinkDevice()::" + device.Name + "::establishEvents", ex);
            }
        }

        public void handleInitialization()
        {
            try
            {
                onConsole?.Invoke("SOLNOTEC.SDK.Device:iAqualinkDevice()::" + device.Name + "::handleInitialization");
                // Pushes the current icon and label first, then arms the optional restore of the
                // saved selection.
                ChangeWidgetDevice();
                StartRestoreTimer();
            }
            catch (Exception ex)
             {
                onException?.Invoke("SOLNOTEC.SDK.Device:iAqualinkDevice()::" + device.Name + "::handleInitialization", ex);
             }
        }
        void StartRestoreTimer()
        {
            onConsole?.Invoke($"SOLNOTEC.SDK.Device:iAqualinkDevice()::{device.Name} useSaveState {devicePrm.useSaveState} restore {restore}");
            // Nothing is restored when save-state is off, the timer has already been started, or
            // there is no list.
            if (!devicePrm.useSaveState || restore || _list == null)
            {
                return;
            }

            restore = true;
            // The timer keeps a reference so Dispose can stop it; Restore runs when it fires.
            restoreTimer = new SOLNOTECTimer(Restore, 5);
        }
        void Restore()
        {
            onConsole?.Invoke("SOLNOTEC.SDK.Device:iAqualinkDevice()::" + device.Name + "::Restore");
            _list?.restore();
        }
        private void ChangeWidgetDevice()
        {
            // The list's current icon and label win; empty values fall back to the attribute
            // values iconLocal and titleLocal.
            string icon = _list?.getIcon() ;
            string label = _list?.getLabel() ;
            if (string.IsNullOrEmpty(icon))
            {
                icon = iconLocal;
            }
            if (string.IsNullOrEmpty(label))
            {
                label = titleLocal;
            }

            onConsole?.Invoke("SOLNOTEC.SDK.Device:iAqualinkDevice()::" + device.Name + "::ChangeWidgetDevice icon " + icon + " label " + label);
            // The casts assume the UI properties already exist, so this must run after
            // establishProperties. Batching sends the icon, name, label and title as one change,
            // and the same label goes to both name and label.
            using (parent.Base.PropertyChangeTracker.StartBatchedUpdate())
            {
                ((SOLNOTECProperty<string>)parent.Properties[Keys.Property.UI_ICON]).Value = icon;
                ((SOLNOTECProperty<string>)parent.Properties[Keys.Property.UI_NAME]).Value = label;
                ((SOLNOTECProperty<string>)parent.Properties[Keys.Property.UI_LABEL]).Value = label;
                ((SOLNOTECProperty<string>)parent.Properties[Keys.Property.UI_TITLE]).Value = localTitle();
            }
        }
       
        /// <summary>
        /// An empty label attribute falls back to the title in the settings.
        /// </summary>
        string localTitle()
        {
            if (!string.IsNullOrEmpty(titleLocal))
            {
                return titleLocal;
            }
            return devicePrm.uiTitle;
        }
        public void enableDisableUI(bool state)
        { 
            onConsole?.Invoke($"SOLNOTEC.SDK.Device:iAqualinkDevice()::enableDisableUI::{device.Name} state {state}");

            // Enabled: full markup, empty visibility value, and name and label from titleLocal,
            // which ChangeWidgetDevice then replaces with the list's label when it has one.
            // Disabled: empty page markup, visibility "disabled", and name and label "Disabled".
            string markup = state ? getDeviceUI() : getDisabledUI();
            string visible = state ? string.Empty: "disabled";
            string label =  state ? titleLocal : "Disabled";
            using (parent.Base.PropertyChangeTracker.StartBatchedUpdate())
            {
                ((SOLNOTECProperty<string>)parent.Properties[Keys.Property.UI_DRIVER]).Value = markup;
                ((SOLNOTECProperty<string>)parent.Properties[Keys.Property.UI_VISIBLE]).Value = visible;
                ((SOLNOTECProperty<string>)parent.Properties[Keys.Property.UI_NAME]).Value = label;
                ((SOLNOTECProperty<string>)parent.Properties[Keys.Property.UI_LABEL]).Value = label;
            }
            if (state)
            {
                ChangeWidgetDevice();
            }

        }
        private string getDeviceUI()
        {
            onConsole?.Invoke($"SOLNOTEC.SDK.Device.iAqualinkListButtonsDevice getDeviceUI {device.Name} hasHome {devicePrm.hasHome} hasRoom {devicePrm.hasRoom} hasClick {devicePrm.hasClick} hasTileOnly {devicePrm.hasTileOnly} hasPin {devicePrm.hasPin}");
            // A null from a missing pinCode or list adds nothing to the concatenation. The PIN
            // controls sit on the main page ahead of the list's control group.
            return CPLLCSDKUIX.uiHeader(devicePrm.hasHome, devicePrm.hasRoom, devicePrm.hasClick, devicePrm.hasTileOnly, devicePrm.hasPin)
                + CPLLCSDKUIX.uiPageBegin("main", true)
                + pinCode?.createUI(15)
                + CPLLCSDKUIX.uiControlGroupBegin("list", 12)
                + _list?.createUI(15)
                + CPLLCSDKUIX.uiControlGroupEnd(12)
                + CPLLCSDKUIX.uiPageEnd()
                + CPLLCSDKUIX.uiFooter(string.Empty);
        }
        private string getDisabledUI()
        {
            onConsole?.Invoke("SOLNOTEC.SDK.Device:iAqualinkDevice()::" + device.Name + "::getDisabledUI");
            // Only home and room are passed to the header, and the page is left empty, so the
            // disabled tile has no controls.
            return CPLLCSDKUIX.uiHeader(devicePrm.hasHome, devicePrm.hasRoom)
                + CPLLCSDKUIX.uiPageBegin("main", true)
                + CPLLCSDKUIX.uiPageEnd()
                + CPLLCSDKUIX.uiFooter(string.Empty);
        }

        public void update() 
        { 
            // The licence property is refreshed here, then again inside updateUI.
            updateLicense(parent.isLicensed);
            onConsole?.Invoke("SOLNOTEC.SDK.Device:iAqualinkDevice()::" + device.Name + "::update");
            updateUI();
        }
        public void updateUIInitialize()
        {
            onConsole?.Invoke("SOLNOTEC.SDK.Device:iAqualinkDevice()::" + device.Name + "::updateUIInitialize title " + devicePrm.uiTitle);
            // The title and the children's initial UI go out in one batch; the icon and label
            // follow in ChangeWidgetDevice's own batch.
            using (parent.Base.PropertyChangeTracker.StartBatchedUpdate())
            {
                ((SOLNOTECProperty<string>)parent.Properties[Keys.Property.UI_TITLE]).Value = devicePrm.uiTitle;
                enable?.initializeUI();
                pinCode?.initializeUI();
                _list?.initializeUI();
               
            }
            ChangeWidgetDevice();
            // Marks the owner initialized so later updateUI calls skip this step.
            parent.isInitialized = true;
        }
        public void updateUI() 
        {
            // The licence property is refreshed even when the checks below return early, so an
            // unlicensed tile still shows its licence state.
            updateLicense(parent.isLicensed);
            try
            {
                onConsole?.Invoke($"SOLNOTEC.SDK.Device:iAqualinkDevice()::updateUI:{device.Name} hasError {parent.Base._hasError} initializing {parent.initializing} isLicensed {parent.isLicensed} isEnabled {parent.isEnabled}");
                if (parent.Base._hasError||parent.initializing||!parent.isLicensed)
                {
                    return;
                }

                // The first permitted update runs the initial UI setup lazily.
                if (!parent.isInitialized)
                {
                    updateUIInitialize();
                }
                using (parent.Base.PropertyChangeTracker.StartBatchedUpdate())
                {
                    pinCode?.updateUI(true,true);
                }

            }
            catch (Exception ex)
            {
                onException?.Invoke("SOLNOTEC.SDK.Device:iAqualinkDevice()::" + device.Name + "::updateUI", ex);
            }

        }

        public void Dispose()
        {
            // The restore timer is stopped first, before the list that it calls into is disposed.
            restoreTimer?.Dispose();
           
           enable?.Dispose();
            screen?.Dispose();
            pinCode?.Dispose();
            _list?.Dispose();
        }

        public void Link()
        {
            try
            {
                onConsole?.Invoke("SOLNOTEC.SDK.Device:iAqualinkDevice()::Link::" + device.Name + " isTesting " + devicePrm.isTesting);

                // The UI is built here at once: from the switch state, or enabled without a switch.
                if (enable != null)
                {
                    enable.onConsole = ceh;
                    // += copies the onException delegate as it is now, so it must be set before
                    // Link; handlers assigned later never reach the children. Each call of Link
                    // adds these subscriptions again, while the list callbacks below are assigned
                    // and so replaced.
                    enable.onException += onException;
                    enable.onValueChanged += enableChanged;
                    enableDisableUI(enable.State);
                }
                else
                {
                    enableDisableUI(true);
                }

                screen.onConsole = ceh;
                screen.onException += onException;

                pinCode.onConsole = ceh;
                pinCode.onException += onException;

                // The children are linked before the UI is initialized and updated below, so their
                // callbacks already point here when the first UI is built.
                pinCode.Link(devicePrm.isTesting);

                pinCode.onPinLocked += pinLocked;
                pinCode.onPinUnLocked += pinUnLocked;

                _list.onConsole = ceh;
                _list.onException += onException;

                _list.Link(devicePrm.isTesting);

                _list.onButtonPressed = ButtonPressed;
                _list.onButtonRepeat = ButtonRepeat;

                _list.onStateChanged = stateChanged;

                updateUIInitialize();

                updateUI();
            }
            catch (Exception ex)
            {

                onException?.Invoke("SOLNOTEC.SDK.Device:iAqualinkDevice()::" + device.Name + "::Link", ex);
            }
        }

        #region events


        /// <summary>
        /// Called when the enable switch changes; rebuilds the tile as enabled or disabled.
        /// </summary>
        void enableChanged(bool state)
        {
            onConsole?.Invoke($"SOLNOTEC.SDK.Device:{device.Name} londEnable{state}");
            enableDisableUI(state);
        }
        void pinLocked()
        {
            onConsole?.Invoke("SOLNOTEC.SDK.Device:iAqualinkDevice()::" + device.Name + "::pinLocked");
            // Locking and unlocking both re-read whether a PIN is set, then refresh the icon and
            // label.
            devicePrm.hasPin = pinCode.hasPinCode;
            ChangeWidgetDevice();
        }
        void pinUnLocked()
        {
            onConsole?.Invoke("SOLNOTEC.SDK.Device:iAqualinkDevice()::" + device.Name + "::pinUnLocked");
            devicePrm.hasPin = pinCode.hasPinCode;
            ChangeWidgetDevice();
        }
        private void ButtonPressed(int index)
        {
            onConsole?.Invoke($"iAqualinkListButtonsDevice:ButtonPressed{device.Name} index:{index}");
            // Each button press extends the PIN timer before the press is forwarded to the host.
            pinCode?.timerExtend();

            onButtonPressed?.Invoke( index);
        }
        private void ButtonRepeat(int index, int lastIndex)
        {
            onConsole?.Invoke($"iAqualinkListButtonsDevice:ButtonRepeat{device.Name} index:{index} lastIndex {lastIndex}");
            onButtonRepeat?.Invoke(index,  lastIndex);
        }
        
        /// <summary>
        /// The icon and label arguments are only logged; the values shown are read from the list
        /// again by ChangeWidgetDevice.
        /// </summary>
        private void stateChanged(string icon, string label)
        {
            onConsole?.Invoke("SOLNOTEC.SDK.Device:iAqualinkDevice()::" + this.device.Name + "::stateChanged icon " + icon + " label " + label);
            ChangeWidgetDevice();
        }

        private void ChangeWidget(string id, IDictionary<string, DriverEntityValue> args)
        {
            onConsole?.Invoke($"SOLNOTEC.SDK.Device:iAqualinkDevice()::ChangeWidget:{device.Name} hasClick {devicePrm.hasClick}");
            // The tile action moves the list to its next entry only when click is enabled in the
            // settings.
            if (!devicePrm.hasClick)
            {
                return;
            }
            _list?.next();
            
        }

        #endregion
    }
}
