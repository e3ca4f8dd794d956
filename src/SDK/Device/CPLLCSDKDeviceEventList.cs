/*
 * Holds a numbered list of event names read from configuration and raises the matching owner event
 * by slot number. It records the formatted name of the last event raised in saved storage and
 * writes it to display properties. The owner drives the sequence: the constructor sizes the list
 * and builds the screen helpers, establishAttributes declares one configuration string per slot,
 * and RetrieveAttributes reads those strings back into _event. establishEvents then registers an
 * owner event only for non-empty slots, and Link wires the callbacks and runs the first UI update.
 * trigger depends on that order, because it returns false for any slot whose event was never
 * registered.
 */
using Crestron.DeviceDrivers.SDK.EntityModel;
using Crestron.DeviceDrivers.EntityModel.Data;
using System;
using System.Collections.Generic;

using SOLNOTEC.BaseClass;
using SOLNOTEC.SDK.Extension;
using SOLNOTEC.Support;

namespace SOLNOTEC.SDK.Device
{
    public partial class CPLLCSDKDeviceEventList : ICPLLCDevice, ICPLLCDeviceExtension, IDisposable
    {
        /// <summary>
        /// Default slot count when the caller passes none; the constructor clamps whatever is
        /// passed.
        /// </summary>
        public const Int32 cMaximum = 20;
        #region Callbacks
        private Action<string> _onConsole = null;
        public Action<string> onConsole
        {
            // Console output passes through only while the owner reports testing, or when there is
            // no owner (a null owner yields true); Link hands _onConsole straight to the helpers,
            // bypassing this check.
            get { return (_owner?.isTesting ?? true) ? _onConsole : null; }
            set { _onConsole = value; }
        }
        public Action<String, Exception> onException = null;
        public Action addAttributes = null;
        /// <summary>
        /// Receives the 1-based slot index and that slot's configured text, and only after a
        /// successful trigger.
        /// </summary>
        public Action<Int32, String> onEventRaised = null;
        #endregion
        #region Properties
        public Int32 Number { get; private set; } = 0;
        /// <summary>
        /// Formatted name of the last raised event, restored from saved storage in
        /// RetrieveAttributes; when empty, updateLast shows the settings title instead.
        /// </summary>
        public String Last { get; private set; } = String.Empty;
        #endregion
        #region Fields
        private SOLNOTECBaseDevice _device = null;
        private ICPLLCOwner _owner = null;
        private CPLLCSDKDeviceSettings _settings = null;
        private CPLLCSDKExtensionUIScreen _ui_screen = null;
        private CPLLCSDKExtensionUIEnableDisable _ui_enableDisable = null;
        private String _iconAttribute = String.Empty;
        /// <summary>
        /// Slot n is stored at index n - 1, so the array length always equals Number.
        /// </summary>
        private String[] _event = null;
        #endregion
        #region Constructors

        public CPLLCSDKDeviceEventList(ICPLLCOwner owner, SOLNOTECBaseDevice device, Int32 number = cMaximum)
        {
            try
            {
                _device = device;
                _owner = owner;
                _settings = owner.Settings;
                // Clamps to 1..99: 0 becomes 1, 150 becomes 99 and the default 20 stays 20.
                Number = Math.Max(1, Math.Min(99, number));
                _event = new String[Number];
                // The enable/disable helper exists only when the settings ask for it; every later
                // use is null-conditional, and without it the screen is treated as always enabled.
                if (_settings.hasEnableDisable)
                {
                    _ui_enableDisable = new CPLLCSDKExtensionUIEnableDisable(owner, Tokens(0x9e22), 0);
                }
                _ui_screen = new CPLLCSDKExtensionUIScreen(owner, _device, _settings, 10);
            }
            catch (Exception e)
            {
                onException?.Invoke(Tokens(0x9602) + _device?.Name + Tokens(0x9e19), e);
                throw;
            }
        }
        #endregion
        #region Destructor
        public void Dispose()
        {
            _ui_enableDisable?.Dispose();
            _ui_screen?.Dispose();
        }
        #endregion
        #region Methods
        /// <summary>
        /// Routes console and exception callbacks to the helpers before updateUIInitialize runs, so
        /// output from the helper's initializeUI follows the same routing; updateUI then
        /// reinitializes only if the owner still reports not initialized.
        /// </summary>
        public void Link()
        {
            try
            {
                onConsole?.Invoke(String.Format(Tokens(0x9e1b), Tokens(0x9602), _device.Name, _settings.isTesting));
                if (_ui_enableDisable != null)
                {
                    _ui_enableDisable.onConsole = _onConsole;
                    _ui_enableDisable.onException += onException;
                    _ui_enableDisable.onValueChanged += enableDisableChange;
                }
                else
                {
                    // Without a helper, the enabled screen is built immediately.
                    enableDisableUI(true);
                }
                _ui_screen.onConsole = _onConsole;
                _ui_screen.onException += onException;
                updateUIInitialize();
                updateUI();
            }
            catch (Exception e)
            {
                onException?.Invoke(Tokens(0x9602) + _device.Name + Tokens(0x9e49), e);
            }
        }
        /// <summary>
        /// Depends on establishProperties having created this Boolean property; otherwise the
        /// lookup or the cast fails.
        /// </summary>
        public void licenseStateChanged(Boolean state)
        {
            onConsole?.Invoke(String.Format(Tokens(0x9e36), Tokens(0x9602), _device.Name, state));
            ((SOLNOTECProperty<Boolean>)_owner.Properties[Tokens(0x9e4a)]).Value = state;
        }
        /// <summary>
        /// The same key serves as a slot's configuration attribute and its registered event name,
        /// which is what lets trigger find the event from an index.
        /// </summary>
        private static String keyword(Int32 index) => String.Format(Tokens(0x9602) + Tokens(0x9ddb), index);
        /// <summary>
        /// Declares, between beginExtension and endExtension, an icon attribute defaulting to
        /// iconClose, one empty-defaulted string per slot and the saved entry for the last event;
        /// func is handed to endExtension to apply the values.
        /// </summary>
        public void establishAttributes(DelegateDataDrivenConfigurationController.ApplyConfigurationItemValuesFunc func)
        {
            try
            {
                onConsole?.Invoke(String.Format(Tokens(0x9e4e), Tokens(0x9602), _device.Name, _owner.isTesting, Number));
                _owner.beginExtension(true, false);
                _ui_screen.establishAttributes();
                _owner.nd.addString(Tokens(0x9e1d), Tokens(0x9e1e), Tokens(0x9dda) + Tokens(0x9dda) + Tokens(0x9e37) + Tokens(0x9e54), _settings.iconClose, false, false);
                // The 1-based loop matches the numbering used by keyword, trigger and EventName.
                for (Int32 index = 1; index <= Number; index++)
                {
                    _owner.nd.addString(keyword(index), String.Format(Tokens(0x9e76), index), String.Format(Tokens(0x9e9f), index, index) + Tokens(0x9e55), String.Empty, false, false);
                }
                // This is the entry that trigger writes and RetrieveAttributes reads back into
                // Last.
                _owner.nd.addSaved(Tokens(0x9e29), String.Empty);
                _ui_enableDisable?.establishAttributes();
                addAttributes?.Invoke();
                _owner.endExtension(func);
            }
            catch (Exception e)
            {
                onException?.Invoke(Tokens(0x9602) + _device.Name + Tokens(0x9e78), e);
            }
        }
        /// <summary>
        /// Has no try block, so any exception reaches the caller.
        /// </summary>
        public void RetrieveAttributes()
        {
            onConsole?.Invoke(Tokens(0x9602) + _device.Name + Tokens(0x9e61));
            _ui_screen?.retrieveAttributes();
            _iconAttribute = _owner.nd.getString(Tokens(0x9e1d));
            // A blank or whitespace-only icon falls back to iconClose.
            if (String.IsNullOrWhiteSpace(_iconAttribute))
            {
                _iconAttribute = _settings.iconClose;
            }
            for (Int32 index = 1; index <= Number; index++)
            {
                // A null value becomes empty, and trimming makes a whitespace-only name count as
                // empty, so establishEvents skips that slot; for example, "  Spa On " is stored as
                // "Spa On".
                _event[index - 1] = (_owner.nd.getString(keyword(index)) ?? String.Empty).Trim();
            }
            Last = _owner.nd.getSaved(Tokens(0x9e29), String.Empty) ?? String.Empty;
            _ui_enableDisable?.retrieveAttributes();
            // With a helper, the screen follows its retrieved state; otherwise it is always
            // enabled.
            if (_ui_enableDisable != null)
            {
                enableDisableUI(_ui_enableDisable.State);
            }
            else
            {
                enableDisableUI(true);
            }
        }
        /// <summary>
        /// Base UI and main properties are created first, so that later property writes in this
        /// class find their keys.
        /// </summary>
        public void establishProperties()
        {
            try
            {
                onConsole?.Invoke(Tokens(0x9602) + _device.Name + Tokens(0x9dd7));
                _owner.Base.establishPropertiesUI();
                _owner.Base.establishPropertiesMain();
                CPLLCSDKDeviceProperties.establish(_owner, Tokens(0x9dd6), Tokens(0x9dd5), Tokens(0x9dd4), Tokens(0x9dc3), Tokens(0x9dc2), Tokens(0x9e27));
                // Replaces any existing entry and starts it at true.
                _owner.Properties[Tokens(0x9e4a)] = new SOLNOTECProperty<Boolean>(_owner, Tokens(0x9e4a), null, null, null, null, false, true) { Value = true };
                _ui_enableDisable?.establishProperties();
            }
            catch (Exception e)
            {
                onException?.Invoke(Tokens(0x9602) + _device.Name + Tokens(0x9dd7), e);
            }
        }
        public void establishActions()
        {
            onConsole?.Invoke(Tokens(0x9602) + _device.Name + Tokens(0x9de2));
            _ui_enableDisable?.establishActions();
            // The handler only logs.
            SOLNOTECAction.UI(_owner, Tokens(0x9e5c)).onExecuted += updateExecuted;
        }
        /// <summary>
        /// Each slot's event is removed before it is re-added, so rerunning after a name is cleared
        /// leaves nothing registered for that slot; if slot 3 becomes blank, its event is removed
        /// and trigger(3) returns false.
        /// </summary>
        public void establishEvents()
        {
            try
            {
                onConsole?.Invoke(Tokens(0x9602) + _device.Name + Tokens(0x9dfe));
                _ui_enableDisable?.establishEvents();
                for (Int32 index = 1; index <= Number; index++)
                {
                    String eventName = keyword(index);
                    SOLNOTECEvent.Remove(_owner, eventName);
                    if (!String.IsNullOrEmpty(_event[index - 1]))
                    {
                        _owner.Events[eventName] = new SOLNOTECEvent(_owner, eventName, EventName(index), true);
                    }
                }
            }
            catch (Exception e)
            {
                onException?.Invoke(Tokens(0x9602) + _device.Name + Tokens(0x9dfe), e);
            }
        }
        /// <summary>
        /// Combines the index with the slot text; it is used both as the registered event's name
        /// and as Last.
        /// </summary>
        private String EventName(Int32 index) => String.Format(Tokens(0x9e89), index, _event[index - 1]);
        /// <summary>
        /// Checks the range, then licence and enablement, then registration, returning false at the
        /// first failure; with Number 20, both trigger(0) and trigger(21) return false. Only after
        /// Trigger is Last updated, saved, displayed and reported; an exception returns false but
        /// keeps any steps already done.
        /// </summary>
        public Boolean trigger(Int32 index)
        {
            onConsole?.Invoke(String.Format(Tokens(0x9e87), Tokens(0x9602), _device.Name, index, _owner.isLicensed, _owner.isEnabled));
            try
            {
                if (index < 0x1 || index > Number) { return false; }
                if (!_owner.isLicensed || !_owner.isEnabled) { return false; }
                String eventName = keyword(index);
                if (!_owner.Events.ContainsKey(eventName)) { return false; }
                _owner.Events[eventName].Trigger();
                Last = EventName(index);
                _owner.nd.storeSaved(Tokens(0x9e29), Last, null);
                updateLast();
                onEventRaised?.Invoke(index, _event[index - 1]);
                return true;
            }
            catch (Exception e)
            {
                onException?.Invoke(Tokens(0x9602) + _device.Name + Tokens(0x9e1a), e);
            }
            return false;
        }
        /// <summary>
        /// A null parse result is treated as an empty list, giving 0. Each index is tried
        /// independently, and the method returns the number that succeeded, so an index listed
        /// twice triggers and counts twice.
        /// </summary>
        public Int32 trigger(String events)
        {
            onConsole?.Invoke(Tokens(0x9602) + _device.Name + Tokens(0x9e31) + events + Tokens(0x9e4b));
            Int32 count = 0x0;
            foreach (Int32 index in SOLNOTECString.toEvents(events) ?? new List<Int32>())
            {
                if (trigger(index))
                {
                    count++;
                }
            }
            return count;
        }
        public void handleInitialization()
        {
            try
            {
                onConsole?.Invoke(Tokens(0x9602) + _device.Name + Tokens(0x9df1));
                // Pushes the restored Last to the display once the owner finishes initializing.
                updateLast();
            }
            catch (Exception e)
            {
                onException?.Invoke(Tokens(0x9602) + _device.Name + Tokens(0x9df1), e);
            }
        }
        private void updateLast()
        {
            // An empty Last shows uiTitle, so the display never goes blank before the first event.
            String text = (String.IsNullOrEmpty(Last)) ? _settings.uiTitle : Last;
            onConsole?.Invoke(Tokens(0x9602) + _device.Name + Tokens(0x9df6) + _iconAttribute + Tokens(0x9e07) + text);
            // The batch sends the four property changes together.
            using (_owner.Base.PropertyChangeTracker.StartBatchedUpdate(false))
            {
                ((SOLNOTECProperty<String>)_owner.Properties[Tokens(0x9dd4)]).Value = _iconAttribute;
                ((SOLNOTECProperty<String>)_owner.Properties[Tokens(0x9dc3)]).Value = text;
                ((SOLNOTECProperty<String>)_owner.Properties[Tokens(0x9dc2)]).Value = text;
                ((SOLNOTECProperty<String>)_owner.Properties[Tokens(0x9e27)]).Value = _settings.uiTitle;
            }
        }
        /// <summary>
        /// Disabling sets fixed icon and text values and the disabled markup. Enabling clears them,
        /// and updateLast then overwrites the two text properties with the last event or the title,
        /// so clearing must come before updateLast.
        /// </summary>
        public void enableDisableUI(Boolean state)
        {
            onConsole?.Invoke(String.Format(Tokens(0x9df5), Tokens(0x9602), _device.Name, state));
            // Both markup variants build the same page and differ only in the header arguments.
            String _ui = (state) ? uiEnable() : uiDisable();
            String _icon = (state) ? String.Empty : Tokens(0x9dd8);
            String _text = (state) ? String.Empty : Tokens(0x9dd9);
            using (_owner.Base.PropertyChangeTracker.StartBatchedUpdate(false))
            {
                ((SOLNOTECProperty<String>)_owner.Properties[Tokens(0x9dd6)]).Value = _ui;
                ((SOLNOTECProperty<String>)_owner.Properties[Tokens(0x9dd5)]).Value = _icon;
                ((SOLNOTECProperty<String>)_owner.Properties[Tokens(0x9dc3)]).Value = _text;
                ((SOLNOTECProperty<String>)_owner.Properties[Tokens(0x9dc2)]).Value = _text;
            }
            if (state)
            {
                updateLast();
            }
        }
        private String uiEnable()
        {
            onConsole?.Invoke(String.Format(Tokens(0x9ddc), Tokens(0x9602), _device.Name, _settings.hasHome, _settings.hasRoom));
            return CPLLCSDKUIX.uiHeader(_settings.hasHome, _settings.hasRoom, true, true, false)
                + CPLLCSDKUIX.uiPageBegin(Tokens(0x9c32), true)
                + CPLLCSDKUIX.uiPageEnd()
                + CPLLCSDKUIX.uiFooter(String.Empty);
        }
        private String uiDisable()
        {
            onConsole?.Invoke(Tokens(0x9602) + _device.Name + Tokens(0x9e05));
            return CPLLCSDKUIX.uiHeader(_settings.hasHome, _settings.hasRoom)
                + CPLLCSDKUIX.uiPageBegin(Tokens(0x9c32), true)
                + CPLLCSDKUIX.uiPageEnd()
                + CPLLCSDKUIX.uiFooter(String.Empty);
        }
        public void update()
        {
            onConsole?.Invoke(Tokens(0x9602) + _device.Name + Tokens(0x9dcc));
            updateUI();
        }
        /// <summary>
        /// Sets the title and lets the helper initialize inside one batch, refreshes the last-event
        /// display, then marks the owner initialized so that updateUI skips later calls.
        /// </summary>
        public void updateUIInitialize()
        {
            onConsole?.Invoke(Tokens(0x9602) + _device.Name + Tokens(0x9dfa) + _settings.uiTitle);
            using (_owner.Base.PropertyChangeTracker.StartBatchedUpdate(false))
            {
                ((SOLNOTECProperty<String>)_owner.Properties[Tokens(0x9e27)]).Value = _settings.uiTitle;
                _ui_enableDisable?.initializeUI();
            }
            updateLast();
            _owner.isInitialized = true;
        }
        /// <summary>
        /// Returns silently on an owner error, during initialization or when unlicensed; enablement
        /// is logged but not checked here.
        /// </summary>
        public void updateUI()
        {
            onConsole?.Invoke(String.Format(Tokens(0x9df7), Tokens(0x9602), _device.Name, _owner.Base._hasError, _owner.initializing, _owner.isLicensed, _owner.isEnabled));
            if (_owner.Base._hasError) { return; }
            if (_owner.initializing) { return; }
            if (!_owner.isLicensed) { return; }
            if (!_owner.isInitialized)
            {
                updateUIInitialize();
            }
        }
        /// <summary>
        /// Invoked through the helper's onValueChanged, which Link subscribes.
        /// </summary>
        private void enableDisableChange(Boolean value)
        {
            onConsole?.Invoke(String.Format(Tokens(0x9e00), Tokens(0x9602), _device.Name, value));
            enableDisableUI(value);
        }
        /// <summary>
        /// Bound in establishActions and only logs.
        /// </summary>
        private void updateExecuted(String value, IDictionary<String, DriverEntityValue> dictionary)
        {
            onConsole?.Invoke(Tokens(0x9602) + _device.Name + Tokens(0x9dde));
        }
        #endregion
    }
}
