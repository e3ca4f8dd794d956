/*
 * Connects a snow-melt device to the driver's UI, properties, actions and events. The constructor
 * builds the extensions: screen, PIN code, an optional enable/disable switch, a text display and
 * start/stop buttons. Link hands the logging and exception callbacks to each extension, subscribes
 * to their events and then initializes the UI. update pushes device state into the owner's
 * properties, text rows, buttons and info header, and feeds the melt change event. The owner, the
 * shared settings object (whose hasPin is rewritten here) and the owner's isInitialized flag form
 * the state shared between these steps.
 */
using System;
using System.Collections.Generic;
using SOLNOTEC.BaseClass;
using SOLNOTEC.SDK.Extension;

namespace SOLNOTEC.SDK.Device
{
    /// <summary>
    /// Holds no device state of its own; every status value is read live from the device on each
    /// update.
    /// </summary>
    public partial class CPLLCSDKDeviceSnowMelt : ICPLLCDevice, ICPLLCDeviceExtension, IDisposable
    {
        /// <summary>
        /// The getter returns the callback only while the owner is testing, or when no owner is set
        /// yet (?? true). Extensions are given the raw _onConsole, so their logging is not gated by
        /// this check.
        /// </summary>
        public Action<string>? onConsole { get { return (getOwner()?.isTesting ?? true) ? _onConsole : null; } set { _onConsole = value; } }
        private Action<string>? _onConsole;

        /// <summary>
        /// Extensions receive this delegate through += in Link, which adds its value at that
        /// moment. Assigning onException after Link therefore does not reach them.
        /// </summary>
        public Action<string, Exception>? onException;
        /// <summary>
        /// Invoked inside establishAttributes after the built-in attributes and before
        /// endExtension, so anything it adds is part of the same batch.
        /// </summary>
        public Action? addAttributes;

        public const string ceStarted = "ceMeltStarted";
        public const string ceStopped = "ceMeltStopped";
        public const string ioMeltGroup = "meltGroup";

        /// <summary>
        /// Failures are reported through onException, not thrown. Fields not reached before the
        /// failure keep their default value.
        /// </summary>
        public CPLLCSDKDeviceSnowMelt(ICPLLCOwner owner, SOLNOTECSnowMeltDevice device)
        {
            try
            {
                // The device is set first so that the catch block can put its name in the message.
                setDevice(device);

                setOwner(owner);
                // Settings must be in place before the hasEnableDisable check. When that flag is
                // false, _enableDisable stays null, and later code treats the missing switch as
                // enabled.
                setSettings(owner.Settings);
                if (getSettings().hasEnableDisable) setEnableDisable(new CPLLCSDKExtensionUIEnableDisable(getOwner(),
                    ac.ji(-1638833773), 0));

                setScreen(new CPLLCSDKExtensionUIScreen(getOwner(), getDevice(), getSettings(), 10));
                setPinCode(new CPLLCSDKExtensionUIPinCode(getOwner(), getDevice(), getSettings(), 20));
                setTextDisplay(new CPLLCSDKExtensionUITextDisplay(getOwner(), ac.ji(-1638825685), 30, 
                    textRowCount: 2));

                // Both buttons are always created; hasStartStop only decides whether they are
                // shown, registered as actions and updated.
                setStartButton(createButton(40, ac.ji(-1638821914), ac.ji(-1638833745)));
                setStopButton(createButton(41, ac.ji(-1638833195), ac.ji(-1638833210)));
            }
            catch (Exception e) { onException?.Invoke(ac.ji(-1638821944) + getDevice()?.Name 
                + ac.ji(-1638833674), e); throw; }
        }

        internal SOLNOTECSnowMeltDevice getDevice() { return _device; }
        internal void setDevice(SOLNOTECSnowMeltDevice v) { _device = v; }
        private SOLNOTECSnowMeltDevice _device = default!;

        internal ICPLLCOwner getOwner() { return _owner; }
        internal void setOwner(ICPLLCOwner v) { _owner = v; }
        private ICPLLCOwner _owner = default!;

        internal CPLLCSDKDeviceSettings getSettings() { return _settings; }
        internal void setSettings(CPLLCSDKDeviceSettings v) { _settings = v; }
        private CPLLCSDKDeviceSettings _settings = default!;

        private CPLLCSDKExtensionUIScreen getScreen() { return _screen; }
        private void setScreen(CPLLCSDKExtensionUIScreen v) { _screen = v; }
        private CPLLCSDKExtensionUIScreen _screen = default!;

        private CPLLCSDKExtensionUIEnableDisable getEnableDisable() { return _enableDisable; }
        private void setEnableDisable(CPLLCSDKExtensionUIEnableDisable v) { _enableDisable = v; }
        /// <summary>
        /// Null when the settings have no enable/disable switch; every use goes through ?. or falls
        /// back to true.
        /// </summary>
        private CPLLCSDKExtensionUIEnableDisable _enableDisable = default!;

        private CPLLCSDKExtensionUIPinCode getPinCode() { return _pinCode; }
        private void setPinCode(CPLLCSDKExtensionUIPinCode v) { _pinCode = v; }
        private CPLLCSDKExtensionUIPinCode _pinCode = default!;

        private CPLLCSDKExtensionUITextDisplay getTextDisplay() { return _textDisplay; }
        private void setTextDisplay(CPLLCSDKExtensionUITextDisplay v) { _textDisplay = v; }
        private CPLLCSDKExtensionUITextDisplay _textDisplay = default!;

        private CPLLCSDKExtensionUIButton getStartButton() { return _startButton; }
        private void setStartButton(CPLLCSDKExtensionUIButton v) { _startButton = v; }
        private CPLLCSDKExtensionUIButton _startButton = default!;

        private CPLLCSDKExtensionUIButton getStopButton() { return _stopButton; }
        private void setStopButton(CPLLCSDKExtensionUIButton v) { _stopButton = v; }
        private CPLLCSDKExtensionUIButton _stopButton = default!;

        private SOLNOTECChangeEvent getMeltEvent() { return _meltEvent; }
        private void setMeltEvent(SOLNOTECChangeEvent v) { _meltEvent = v; }
        /// <summary>
        /// Null until establishEvents creates it, and reset to null there when events are turned
        /// off; update calls it through ?.
        /// </summary>
        private SOLNOTECChangeEvent _meltEvent = default!;

        /// <summary>
        /// Covers the three modes shown here; statusText returns an empty string for any mode that
        /// is not in the table.
        /// </summary>
        private static readonly Dictionary<SOLNOTECSnowMeltMode, string> modeTexts = new() {
            { SOLNOTECSnowMeltMode.off, ac.ji(-1638850415) },
            { SOLNOTECSnowMeltMode.idle, ac.ji(-1638850186) },
            { SOLNOTECSnowMeltMode.melting, ac.ji(-1638821895) },
        };

        /// <summary>
        /// The button is created with a null second argument and flagged active, with an action and
        /// no attributes. Its press handler is attached later by linkButton.
        /// </summary>
        private CPLLCSDKExtensionUIButton createButton(int id, string text, string icon)
            => new(getOwner(), null, id, new CPLLCSDKUIXButton()
                { text = text, uiText = text, icon = icon, active = true, hasAction = true, noAttributes = true });

        private string temperatureUnit() => getDevice().useFahrenheit ? ac.ji(-1638825844) : ac.ji(-1638825833);

        /// <summary>
        /// Yields stop before start and skips null buttons, so callers that run before both buttons
        /// exist see fewer items.
        /// </summary>
        private IEnumerable<CPLLCSDKExtensionUIButton> buttons()
        { if (getStopButton() != null) yield return getStopButton(); if (getStartButton() != null) yield return(getStartButton()); }

        /// <summary>
        /// Every call is null-conditional, so Dispose also works on an instance whose constructor
        /// stopped partway.
        /// </summary>
        public void Dispose()
        {
            getEnableDisable()?.Dispose();
            getScreen()?.Dispose();
            getPinCode()?.Dispose();
            getTextDisplay()?.Dispose();
            foreach (var button in buttons()) { button?.Dispose(); }
        }

        /// <summary>
        /// Meant to run once: a second call would add every += subscription again and duplicate the
        /// handlers. Without an enable/disable extension, the enabled UI is built right away,
        /// because no change event will ever trigger it.
        /// </summary>
        public void Link()
        {
            try
            {
                onConsole?.Invoke(string.Format(ac.ji(-1638833907),
                    ac.ji(-1638822137), getDevice().Name,
                    getSettings().isTesting));

                if (getEnableDisable() != null)
                {
                    getEnableDisable().onConsole = _onConsole;
                    getEnableDisable().onException += onException;
                    getEnableDisable().onValueChanged += onEnableDisableChanged;
                }
                else enableDisableUI(true);

                getScreen().onConsole = _onConsole;
                getScreen().onException += onException;

                getTextDisplay().onConsole = _onConsole;
                getTextDisplay().onException += onException;

                getPinCode().onConsole = _onConsole;
                getPinCode().onException += onException;
                // The PIN extension is linked with the testing flag before the lock and unlock
                // handlers are attached.
                getPinCode().Link(getSettings().isTesting);
                getPinCode().onPinLocked += pinLocked;
                getPinCode().onPinUnLocked += pinUnlocked;

                linkButton(getStartButton(), startMelting);

                linkButton(getStopButton(), stopMelting);

                updateUIInitialize();
                updateUI();
            }
            catch (Exception e) { onException?.Invoke(ac.ji(-1638821944) + getDevice().Name 
                + ac.ji(-1638833884), e); }
        }

        /// <summary>
        /// The license and enabled state is checked on every press, not when the button is linked,
        /// so a press is ignored while the owner is unlicensed or disabled.
        /// </summary>
        private void linkButton(CPLLCSDKExtensionUIButton button, Action action) 
        {
            button.onConsole = _onConsole;
            button.onException += onException;
            button.onButtonPressed = () => { if (getOwner().isLicensed && getOwner().isEnabled) action?.Invoke(); }; 
        }

        /// <summary>
        /// The cast and index need the boolean property that establishProperties creates; before
        /// that call, this lookup fails.
        /// </summary>
        public void licenseStateChanged(bool state)
        {
            onConsole?.Invoke(string.Format(ac.ji(-1638833870),
                ac.ji(-1638822137), getDevice().Name, state));
            ((SOLNOTECProperty<bool>)getOwner().Properties[ac.ji(-1638832932)]).Value = state;
        }

        /// <summary>
        /// The host callback func is passed only to endExtension, which runs last, after every
        /// extension and addAttributes have registered their attributes.
        /// </summary>
        public void establishAttributes(Crestron.DeviceDrivers.SDK.EntityModel.DelegateDataDrivenConfigurationController.ApplyConfigurationItemValuesFunc func)
        {
            try
            {
                onConsole?.Invoke(string.Format(ac.ji(-1638833829),
                    ac.ji(-1638822137), getDevice().Name,
                    getOwner().isTesting));

                getOwner().beginExtension();
                getScreen().establishAttributes();
                getPinCode().establishAttributes();
                getEnableDisable()?.establishAttributes();
                // The melt-group number attribute is registered only for devices that have one,
                // seeded with the current value and bounds. For example, value 3 with min 1 and
                // max 8 gives a number defaulting to 3 within 1..8.
                if (getDevice().hasMeltGroup) getOwner().nd.addNumber(ac.ji(-1638822110), ac.ji(-1638822094),
                    ac.ji(-1638822072), (int)getDevice().meltGroup.value, (int)getDevice().meltGroup.min, (int)getDevice().meltGroup.max);

                addAttributes?.Invoke();
                getOwner().endExtension(func);
            }
            catch (Exception e) { onException?.Invoke(ac.ji(-1638821944) + getDevice().Name 
                + ac.ji(-1638834048), e); }
        }

        /// <summary>
        /// Order matters here. settings.hasPin is refreshed from the PIN extension before
        /// enableDisableUI runs, because createUI reads hasPin when it builds the header. A missing
        /// switch counts as enabled.
        /// </summary>
        public void RetrieveAttributes()
        {
            onConsole?.Invoke(ac.ji(-1638821944) + getDevice().Name 
                + ac.ji(-1638834020));
            getPinCode()?.retrieveAttributes();
            getSettings().hasPin = getPinCode()?.hasPinCode ?? false;
            getScreen()?.retrieveAttributes();
            getEnableDisable()?.retrieveAttributes();
            enableDisableUI(getEnableDisable()?.State ?? true);
            applyMeltGroup();
        }

        /// <summary>
        /// Reads the stored group back under the same key used in establishAttributes. A value
        /// outside min..max is replaced by the current value rather than clamped. For example, with
        /// min 1, max 4 and value 2, a stored 7 becomes 2, while a stored 3 sets range.value to 3.
        /// Either way setMeltGroup is called, even when the group did not change.
        /// </summary>
        private void applyMeltGroup()
        {
            if (!getDevice().hasMeltGroup) return;

            int group = (int)getOwner().nd.getLong(ac.ji(-1638822110));
            var range = getDevice().meltGroup;

            onConsole?.Invoke(string.Format(ac.ji(-1638822208),
                    ac.ji(-1638822137), getDevice().Name,
                    group, range.value));

            // The bounds are compared as numbers before anything is written, so range.value and
            // the device always end up with a value inside the range.
            if (group < range.min || group > range.max) group = (int)range.value;
            range.value = group;
            getDevice().setMeltGroup(group);
        }

        /// <summary>
        /// The base UI and main properties are created first. Then the boolean property that
        /// licenseStateChanged, update and updateUI write is created. Extension properties come
        /// last.
        /// </summary>
        public void establishProperties()
        {
            try
            {
                onConsole?.Invoke(ac.ji(-1638821944) + getDevice().Name 
                    + ac.ji(-1638833989));

                getOwner().Base.establishPropertiesUI();
                getOwner().Base.establishPropertiesMain();
                CPLLCSDKDeviceProperties.establish(getOwner(), ac.ji(-1638830483), ac.ji(-1638830712), ac.ji(-1638830812), ac.ji(-1638830795), ac.ji(-1638830779), ac.ji(-1638830764));
                // Starts true; licenseStateChanged writes the license state into it, update writes
                // isAvailable, and updateUI writes licensed && available.
                getOwner().Properties[ac.ji(-1638832932)] = new SOLNOTECProperty<bool>(getOwner(), ac.ji(-1638832932))
                { Value = true };
                getEnableDisable()?.establishProperties();
                getPinCode()?.establishProperties();
                getTextDisplay().establishProperties();
                foreach (var button in buttons()) { button.establishProperties(); }
            }
            catch (Exception e)
            {
                onException?.Invoke(ac.ji(-1638821944) + getDevice().Name 
                    + ac.ji(-1638833989), e);
            }
        }

        /// <summary>
        /// Has no try/catch, so exceptions reach the caller. The enable/disable and PIN actions are
        /// registered in every case; the button actions only when the device has start/stop.
        /// </summary>
        public void establishActions()
        {
            onConsole?.Invoke(string.Format(ac.ji(-1638813745),
                    ac.ji(-1638822137), getDevice().Name,
                    getDevice().hasStartStop));

            getEnableDisable()?.establishActions();
            getPinCode()?.establishActions();
            if (getDevice().hasStartStop) foreach (var button in buttons()) { button.establishActions(); }
        }

        /// <summary>
        /// Removes both melt events by name first, so calling this again does not stack duplicates.
        /// The enable/disable and PIN events are set up before the hasEvents check and therefore
        /// stay registered even when events are off.
        /// </summary>
        public void establishEvents()
        {
            try 
            {
                onConsole?.Invoke(ac.ji(-1638821944) + getDevice().Name
                + ac.ji(-1638834173));

                getEnableDisable()?.establishEvents();
                getPinCode()?.establishEvents();

                SOLNOTECEvent.Remove(getOwner(), ac.ji(-1638822166));
                SOLNOTECEvent.Remove(getOwner(), ac.ji(-1638822146));
                // Cleared before the hasEvents check, so with events off the melt event stays null
                // and update skips it.
                setMeltEvent(null!);
                if (!getSettings().hasEvents) return;
                if (getDevice().hasStartStop) foreach (var button in buttons()) { button.establishEvents(); }
                // Built from two pairs of strings; update passes it the device's isMelting value.
                setMeltEvent(new SOLNOTECChangeEvent(getOwner(), ac.ji(-1638822166),
                    ac.ji(-1638822382), ac.ji(-1638822146),
                    ac.ji(-1638822360)) { onConsole = _onConsole, onException = onException, });
            }
            catch (Exception ex) { onException?.Invoke(ac.ji(-1638821944) + getDevice().Name
                + ac.ji(-1638834173), ex); }
        }

        /// <summary>
        /// Does only an update; the UI has already been initialized by Link.
        /// </summary>
        public void handleInitialization()
        {
            onConsole?.Invoke(ac.ji(-1638821944) + getDevice().Name 
                + ac.ji(-1638830576));
            update();
        }

        /// <summary>
        /// Both page properties are written inside one batch so that they change together. The info
        /// header is written afterwards in its own batch.
        /// </summary>
        public void enableDisableUI(bool state)
        {
            onConsole?.Invoke(string.Format(ac.ji(-1638830545),
                ac.ji(-1638822137), getDevice().Name, state));
            var ui = state ? createUI() : createDisabledUI();
            var hideHtml = state ? string.Empty : ac.ji(-1638830512);
            using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
            {
                ((SOLNOTECProperty<string>)getOwner().Properties[ac.ji(-1638830483)]).Value = ui;
                ((SOLNOTECProperty<string>)getOwner().Properties[ac.ji(-1638830712)]).Value = hideHtml;
            }
            updateInfoHeader(state);
        }

        /// <summary>
        /// Returns the page markup as one string. A missing PIN extension yields null there, which
        /// C# concatenation treats as empty. The button group is included only when the device has
        /// start/stop.
        /// </summary>
        private string createUI()
        {
            onConsole?.Invoke(string.Format(ac.ji(-1638822338),
                    ac.ji(-1638822137), getDevice().Name,
                    getSettings().hasHome, getSettings().hasRoom, getSettings().hasTileOnly, getSettings().hasPin, getDevice().hasStartStop));
            var buttonGroup = getDevice().hasStartStop
                ? CPLLCSDKUIX.uiButtonGroupBegin(18) + getStartButton().createUI(space: 21) + getStopButton().createUI(space: 21) 
                    + CPLLCSDKUIX.uiButtonGroupEnd(18)
                : string.Empty;
            return CPLLCSDKUIX.uiHeader(getSettings().hasHome, getSettings().hasRoom, false, getSettings().hasTileOnly, getSettings().hasPin) 
                + CPLLCSDKUIX.uiPageBegin(ac.ji(-1638830621), true) 
                + getPinCode()?.createUI(15)
                + CPLLCSDKUIX.uiControlGroupBegin(ac.ji(-1638830638), 12) 
                + getTextDisplay().createUI(space: 15) + buttonGroup
                + CPLLCSDKUIX.uiControlGroupEnd(12) + CPLLCSDKUIX.uiPageEnd() + CPLLCSDKUIX.uiFooter();
        }
        /// <summary>
        /// Uses only the home and room flags and an empty page, so no controls are reachable while
        /// the device is disabled.
        /// </summary>
        private string createDisabledUI()
        {
            onConsole?.Invoke(ac.ji(-1638821944) + getDevice().Name + ac.ji(-1638830608));
            return CPLLCSDKUIX.uiHeader(getSettings().hasHome, getSettings().hasRoom) 
                + CPLLCSDKUIX.uiPageBegin(ac.ji(-1638830621), true) + CPLLCSDKUIX.uiPageEnd() 
                + CPLLCSDKUIX.uiFooter();
        }

        /// <summary>
        /// The icon depends only on isMelting, even when disabled: melting selects iconClose,
        /// otherwise iconOpen. The same text is written to two properties.
        /// </summary>
        private void updateInfoHeader(bool state)
        {
            var text = state ? statusTextWithSlab() : ac.ji(-1638830846);
            var icon = getDevice().isMelting ? getSettings().iconClose : getSettings().iconOpen;
            onConsole?.Invoke(ac.ji(-1638821944) + getDevice().Name + ac.ji(-1638830830)
                + text + ac.ji(-1638850129) + icon);
            using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
            {
                ((SOLNOTECProperty<string>)getOwner().Properties[ac.ji(-1638830812)]).Value = icon;
                ((SOLNOTECProperty<string>)getOwner().Properties[ac.ji(-1638830795)]).Value = getSettings().uiTitle;
                ((SOLNOTECProperty<string>)getOwner().Properties[ac.ji(-1638830779)]).Value = text;
                ((SOLNOTECProperty<string>)getOwner().Properties[ac.ji(-1638830764)]).Value = text;
            }
        }

        /// <summary>
        /// Unavailability takes priority over the mode: an unavailable device shows its unavailable
        /// text whatever mode it reports.
        /// </summary>
        private string statusText()
            => !getDevice().isAvailable ? ac.ji(-1638848511)
            : !modeTexts.TryGetValue(getDevice().mode, out string? text) ? string.Empty
            : text;

        /// <summary>
        /// The slab reading is added only when the device is available and has a slab sensor;
        /// otherwise the plain status is returned.
        /// </summary>
        private string statusTextWithSlab()
        {
            string status = statusText();
            if (!getDevice().isAvailable || !getDevice().hasSlabTemp) return status;
            return string.Format(ac.ji(-1638825983), status, getDevice().slabTemp, temperatureUnit());
        }

        /// <summary>
        /// The log line runs before the guard, so it appears even when the update is skipped
        /// because of an owner error, initialization or a missing license.
        /// </summary>
        public void update()
        {
            onConsole?.Invoke(string.Format(ac.ji(-1638822284),
                ac.ji(-1638822137), getDevice().Name,
                getDevice().mode, getDevice().slabTemp, getDevice().outdoorTemp));
            if (getOwner().Base._hasError || getOwner().initializing || !getOwner().isLicensed) return;
            try
            {
                using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
                {
                    ((SOLNOTECProperty<bool>)getOwner().Properties[ac.ji(-1638832932)]).Value = getDevice().isAvailable;
                    var slab = getDevice().hasSlabTemp ? string.Format(ac.ji(-1638822506), getDevice().slabTemp, temperatureUnit()) : string.Empty;
                    var outdoor = getDevice().hasOutdoorTemp ? string.Format(ac.ji(-1638822486), getDevice().outdoorTemp, temperatureUnit()) : string.Empty;
                    // The text display gets status, slab and outdoor text; the fourth value is
                    // always empty. A sensor the device lacks gives an empty row.
                    getTextDisplay().setText(statusText(), slab, outdoor, string.Empty);
                    updateButtons();
                }

                updateInfoHeader(getEnableDisable()?.State ?? true);

                // The melt event is fed on every update, so it sees every change of isMelting,
                // including a move into off.
                getMeltEvent()?.Update(getDevice().isMelting);
            }
            catch (Exception e) 
            { onException?.Invoke(ac.ji(-1638821944) + getDevice().Name + 
                ac.ji(-1638830867), e); }
        }

        /// <summary>
        /// Text and icon are sent back unchanged from each button's Value; only the enabled flag
        /// changes. Start needs the device available and not melting, stop needs it available and
        /// isEnabled. For example, an available, enabled device that is melting gets start disabled
        /// and stop enabled.
        /// </summary>
        private void updateButtons()
        {
            if (!getDevice().hasStartStop) return;
            var available = getDevice().isAvailable;
            getStartButton().updateUI(getStartButton().Value.text, getStartButton().Value.icon, true, available && !getDevice().isMelting);
            getStopButton().updateUI(getStopButton().Value.text, getStopButton().Value.icon, true, available && getDevice().isEnabled);
        }

        /// <summary>
        /// Sets the owner's isInitialized at the end, which stops updateUI from running this again.
        /// </summary>
        public void updateUIInitialize()
        {
            onConsole?.Invoke(ac.ji(-1638821944) + getDevice().Name 
                + ac.ji(-1638831316) + getSettings().uiTitle);
            using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
            {
                ((SOLNOTECProperty<string>)getOwner().Properties[ac.ji(-1638830795)]).Value = getSettings().uiTitle;
                getEnableDisable()?.initializeUI();
                getPinCode()?.initializeUI();
                getTextDisplay().initializeUI();
                foreach (var button in buttons()) { button.initializeUI(); }
                updateButtons();
            }
            updateInfoHeader(getEnableDisable()?.State ?? true);
            getOwner().isInitialized = true;
        }

        /// <summary>
        /// The boolean property is synced before the guard, so it tracks licensed &amp;&amp;
        /// available even when the rest is skipped. ContainsKey avoids failing when
        /// establishProperties has not run yet.
        /// </summary>
        public void updateUI()
        {
            var state = getOwner().isLicensed && getDevice().isAvailable;
            if (getOwner().Properties.ContainsKey(ac.ji(-1638832932))
                && ((SOLNOTECProperty<bool>)getOwner().Properties[ac.ji(-1638832932)]).Value != state)
            {
                ((SOLNOTECProperty<bool>)getOwner().Properties[ac.ji(-1638832932)]).Value = state;
            }

            try
            {
                onConsole?.Invoke(string.Format(ac.ji(-1638831288),
                    ac.ji(-1638822137), getDevice().Name,
                    getOwner().Base._hasError, getOwner().initializing, getOwner().isLicensed, getOwner().isEnabled));
                if (getOwner().Base._hasError || getOwner().initializing || !getOwner().isLicensed) return;

                // Runs the full initialization only once, on the first pass after the guard; later
                // calls refresh just the PIN UI.
                if (!getOwner().isInitialized) updateUIInitialize(); 
                using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
                {
                    getPinCode()?.updateUI();
                }
            }
            catch (Exception e)
            {
                onException?.Invoke(ac.ji(-1638821944) + getDevice().Name + 
                    ac.ji(-1638831234), e);
            }
        }

        /// <summary>
        /// A switch change rebuilds the whole page and the info header through enableDisableUI.
        /// </summary>
        private void onEnableDisableChanged(bool state)
        {
            onConsole?.Invoke(string.Format(ac.ji(-1638831471),
                ac.ji(-1638822137), getDevice().Name, state));
            enableDisableUI(state);
        }

        /// <summary>
        /// Only refreshes settings.hasPin; the page keeps its current header until createUI next
        /// runs.
        /// </summary>
        private void pinLocked()
        {
            onConsole?.Invoke(ac.ji(-1638821944) + getDevice().Name + ac.ji(-1638831424));
            getSettings().hasPin = getPinCode().hasPinCode;
        }

        /// <summary>
        /// Mirrors pinLocked: refreshes hasPin from the extension without rebuilding the UI.
        /// </summary>
        private void pinUnlocked() 
        {
            onConsole?.Invoke(ac.ji(-1638821944) + getDevice().Name + ac.ji(-1638831401));
            getSettings().hasPin = getPinCode().hasPinCode;
        }

        /// <summary>
        /// Reached only through the gated press handler set in linkButton.
        /// </summary>
        private void startMelting() => getDevice().setStart();

        /// <summary>
        /// Reached only through the gated press handler set in linkButton, just like startMelting.
        /// </summary>
        private void stopMelting() => getDevice().setStop();

    } // class
} // SOLNOTEC.SDK.Device
