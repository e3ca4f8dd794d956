/*
 * Drives a door, gate, garage door, curtain or shade through the framework's entry model, with
 * isOn true meaning closed. The constructor maps the device category to a cover type.
 * establishProperties and establishActions publish licence, availability, entry state, entry error
 * and the possible level states, and wire open, close, toggle and hold-open actions;
 * establishEvents registers open, opening, closing and closed events. Link sets up capabilities,
 * raises a definition change, publishes the current state and starts polling; Dispose stops
 * polling and releases capabilities and the move timer. Commands pass through establishLevel,
 * which may command the device and arm a transition timer before calling Update. Update turns
 * isMoving and isOn into the published entry state and fires an event only when that state
 * changes.
 */
using SOLNOTEC.BaseClass;
using SOLNOTEC.Support;
using SOLNOTEC.SDK.Definitions;
using SOLNOTEC.SDK.EntityModel;
using Crestron.DeviceDrivers.EntityModel;
using Crestron.DeviceDrivers.EntityModel.Data;
using Crestron.DeviceDrivers.SDK.EntityModel;
using System;
using System.Collections.Generic;

namespace SOLNOTEC.SDK.Device
{
    public class CPLLCSDKDeviceCover : ICPLLCDevice
    {
        /// <summary>
        /// Backing field for onConsole; the getter hands it out only while the owner is testing,
        /// but linkCapabilities passes this raw field to the capabilities.
        /// </summary>
        private Action<string> consoleAction;

        /// <summary>
        /// Receives a message and the exception whenever Link, establishAttributes,
        /// handleInitialization, update or Update catches one; it is also copied into the
        /// capabilities on each link.
        /// </summary>
        public Action<string, Exception> onException;

        public Action<bool> onStateChanged;

        public Action<bool> onMoving;

        /// <summary>
        /// Stores the owner, its settings and the device, turns hasUi off and picks a cover type
        /// from the category; an unlisted category keeps "control_cover", and a gate also gets
        /// "control_cover". For example, a curtain gives "control_curtain", which establishEvent
        /// later places in front of each sensor name.
        /// </summary>
        public CPLLCSDKDeviceCover(ICPLLCOwner owner, SOLNOTECCoverDevice device)
        {
            this.owner = owner;
            this.settings = owner.Settings;
            this.device = device;
            // settings is the owner's own object, held by reference, so the owner sees hasUi false
            // and the coverType chosen below.
            this.settings.hasUi = false;
            this.settings.coverType = "control_cover";
            switch(this.device.Category)
            {
                case SOLNOTECCoverCat.unknown: this.settings.coverType = "control_device_separate"; break;
                case SOLNOTECCoverCat.shade: this.settings.coverType = "control_cover"; break;
                case SOLNOTECCoverCat.curtain: this.settings.coverType = "control_curtain"; break;
                case SOLNOTECCoverCat.garagedoor: this.settings.coverType = "control_garage"; break;
                case SOLNOTECCoverCat.door: this.settings.coverType = "control_door"; break;
                case SOLNOTECCoverCat.gate: this.settings.coverType = "control_cover"; break;
                default: break;
            }
        }

        /// <summary>
        /// Hands out the stored action only while owner.isTesting is true, or when there is no
        /// owner; otherwise every onConsole?.Invoke in this class does nothing.
        /// </summary>
        public Action<string> onConsole
        {
            get { return (owner?.isTesting ?? true) ? consoleAction : null; }
            set { consoleAction = value; }
        }

        internal SOLNOTECCoverDevice device { get; set; }

        internal ICPLLCOwner owner { get; set; }

        internal CPLLCSDKDeviceSettings settings { get; set; }

        /// <summary>
        /// Settles an Opening or Closing state once the configured transition time has passed; each
        /// new transition disposes the previous timer, and so does Dispose.
        /// </summary>
        private SOLNOTECTimer timerMove { get; set; } = null;

        /// <summary>
        /// The event code triggerEvent last saw: 1 closed, 2 closing, 3 opening, 4 open. Because it
        /// starts at 0, the first Update fires its event, if that event is registered.
        /// </summary>
        private int lastState { get; set; } = 0;

        /// <summary>
        /// Created on the first link and reused on later links; while it is still null, the update,
        /// licence and dispose helpers below do nothing.
        /// </summary>
        private CPLLCSDKCapabilities capabilities = null;

        /// <summary>
        /// Copies the current exception handler and raw console action on every call, so handlers
        /// set after an earlier Link take effect on the next one.
        /// </summary>
        private void linkCapabilities()
        {
            onConsole?.Invoke("[SOLNOTEC]  SOLNOTECDevice '" + device.Name + "':  Device has established adding of capabilities.");
            if(capabilities == null)
            {
                capabilities = new CPLLCSDKCapabilities(owner, device);
            }
            capabilities.onConsole = consoleAction;
            capabilities.onException = onException;
            capabilities.Link();
        }

        private void updateCapabilities()
        {
            onConsole?.Invoke("[SOLNOTEC]  SOLNOTECDevice '" + device.Name + "':  Device updating of capabilities.");
            capabilities?.Update();
        }

        private void capabilitiesLicenseStateChanged(bool state)
        {
            onConsole?.Invoke(string.Format("[SOLNOTEC]  {0} '{1}':  Device licensed state changed to '{2}'.", "SOLNOTECDevice", device.Name, state));
            capabilities?.licenseStateChanged(state);
        }

        private void disposeCapabilities()
        {
            onConsole?.Invoke("[SOLNOTEC]  SOLNOTECDevice '" + device.Name + "':  Device resetting of capabilities.");
            capabilities?.Dispose();
        }

        /// <summary>
        /// Capabilities are linked before the definition change is raised and the first Update, and
        /// polling starts last; an exception at any step skips the steps after it and goes to
        /// onException.
        /// </summary>
        public void Link()
        {
            onConsole?.Invoke("[SOLNOTEC]  SOLNOTECDevice '" + device.Name + "':  Device linked to service.");
            try
            {
                linkCapabilities();
                owner.Entity.RaiseDefinitionChangedEvent();
                Update();
                owner.startPolling();
            }
            catch (Exception e)
            {
                onException?.Invoke("[SOLNOTEC]  SOLNOTECDevice '" + device.Name + "':  Link has an unexpected exception error.", e);
            }
        }

        /// <summary>
        /// Tells the capabilities first and then writes the License property; the cast relies on
        /// establishProperties having stored a bool property under "License", and nothing here
        /// catches a failure.
        /// </summary>
        public void licenseStateChanged(bool state)
        {
            capabilitiesLicenseStateChanged(state);
            ((SOLNOTECProperty<bool>)owner.Properties["License"]).Value = state;
        }

        public void RetrieveAttributes()
        {
        }

        /// <summary>
        /// Stops polling before releasing the capabilities and any pending move timer.
        /// </summary>
        public void Dispose()
        {
            owner.stopPolling();
            disposeCapabilities();
            timerMove?.Dispose();
        }

        /// <summary>
        /// Builds the configuration page in begin, Attributes step, standard prompts, end order,
        /// with the end call applying values through func; an exception at any step goes to
        /// onException.
        /// </summary>
        public void establishAttributes(DelegateDataDrivenConfigurationController.ApplyConfigurationItemValuesFunc func)
        {
            try
            {
                onConsole?.Invoke(string.Format("[SOLNOTEC]  {0} '{1}':  Device has established attributes with testing '{2}', name '{3}', id '{4}', owner ({5}).", "SOLNOTECDevice", device.Name, owner.isTesting, device.Model, device.ID, owner));
                owner.beginExtension(false, true);
                owner.nd.addStep("Attributes");
                owner.standardPromptsExtension();
                owner.endExtension(func);
            }
            catch (Exception e)
            {
                onException?.Invoke("[SOLNOTEC]  SOLNOTECDevice '" + device.Name + "':  Attributes has an unexpected exception error.", e);
            }
        }

        /// <summary>
        /// Maps each listed device error to the framework's EntryError; any other value yields
        /// null, and Update writes that null into EntryError.
        /// </summary>
        private EntryError? establishEntryError()
        {
            switch(device.entryError)
            {
                case SOLNOTECEntryError.jammed: return EntryError.Jammed;
                case SOLNOTECEntryError.objectInPath: return EntryError.ObjectInPath;
                case SOLNOTECEntryError.manuallyStopped: return EntryError.ManuallyStopped;
                case SOLNOTECEntryError.unknown: return EntryError.Unknown;
                default: return null;
            }
        }

        /// <summary>
        /// Creates the five properties that Update, establishLevel and licenseStateChanged later
        /// read by key and cast, so each value type here must match those casts. Available starts
        /// true, so commands are accepted before the first Update. LevelStates is filled once, from
        /// the settings and device as they stand now.
        /// </summary>
        public void establishProperties()
        {
            onConsole?.Invoke(string.Format("[SOLNOTEC]  {0} '{1}':  Device property descriptions (owner {2}).", "SOLNOTECDevice", device.Name, owner));
            owner.Properties["License"] = new SOLNOTECProperty<bool>(owner, "License", null, null);
            owner.Properties["Available"] = new SOLNOTECProperty<bool>(owner, "Available", null, null) { Value = true };
            owner.Properties["EntryStates"] = new SOLNOTECProperty<EntryState?>(owner, "EntryStates", null, null);
            owner.Properties["EntryError"] = new SOLNOTECProperty<EntryError?>(owner, "EntryError", null, null);
            owner.Properties["LevelStates"] = new SOLNOTECProperty<ICollection<EntryState>>(owner, "LevelStates", null, null) { Value = establishEntryStates() };
        }

        /// <summary>
        /// Always lists Closed and Open, and adds Opening and Closing when the device has a
        /// transition or multi-state is set. Example: with hasTransition and hasMultiState both
        /// false there are two states; if either one is true there are four.
        /// </summary>
        private ICollection<EntryState> establishEntryStates()
        {
            onConsole?.Invoke(string.Format("[SOLNOTEC]  {0} '{1}':  Device property descriptions to establish level states  (transition {2}, multi {3}).", "SOLNOTECDevice", device.Name, device.hasTransition, settings.hasMultiState));
            List<EntryState> states = new List<EntryState> { EntryState.Closed, EntryState.Open };
            if(device.hasTransition == true || settings.hasMultiState == true)
            {
                states.Add(EntryState.Opening);
                states.Add(EntryState.Closing);
            }
            return states;
        }

        /// <summary>
        /// Sets the open and close texts and subscribes the handlers; hold-open is wired only when
        /// the device reports hasHoldOpen.
        /// </summary>
        public void establishActions()
        {
            onConsole?.Invoke(string.Format("[SOLNOTEC]  {0} '{1}':  Device action definitions (owner {2}).", "SOLNOTECDevice", device.Name, owner));
            settings.textOpen = "Open";
            settings.textClose = "Close";
            SOLNOTECAction.UI(owner, SOLNOTECNamespace.Entry.Close.Name).onExecuted += onExecutedClose;
            SOLNOTECAction.UI(owner, SOLNOTECNamespace.Entry.Open.Name).onExecuted += onExecutedOpen;
            SOLNOTECAction.UI(owner, SOLNOTECNamespace.Entry.Toggle.Name).onExecuted += onExecutedToggle;
            if(device.hasHoldOpen == true)
            {
                SOLNOTECAction.UI(owner, SOLNOTECNamespace.Entry.HoldOpen.Name).onExecuted += onExecutedHoldOpen;
            }
        }

        /// <summary>
        /// Ignores the command while Available is false or the owner is unlicensed. For a real
        /// device (isDevice) it sends close, hold-open or open, with close taking precedence, and
        /// stops there when hasMultiState or useOnlyFeedback is set, so feedback supplies the
        /// state. Otherwise it records the target locally, starts the transition and publishes it.
        /// </summary>
        private void establishLevel(bool close, bool holdOpen)
        {
            onConsole?.Invoke(string.Format("[SOLNOTEC]  {0} '{1}':  Device attempting to open multi level states (isOn {2}, isMoving {3}, onClose {4}, onHold {5}, isLicensed {6}).", "SOLNOTECDevice", device.Name, device.isOn, device.isMoving, close, holdOpen, owner.isLicensed));
            if(((SOLNOTECProperty<bool>)owner.Properties["Available"]).Value == false || owner.isLicensed == false)
            {
                return;
            }
            if(settings.isDevice == true)
            {
                if(close == true)
                {
                    device.setClose();
                }
                else if(holdOpen == true)
                {
                    device.setHoldOpen();
                }
                else
                {
                    device.setOpen();
                }
                if(settings.hasMultiState == true || settings.useOnlyFeedback == true)
                {
                    return;
                }
            }
            // isOn stands for closed here and in Update, so open and hold-open both store false.
            device.isOn = close;
            establishLevelTransition(close);
            Update();
        }

        /// <summary>
        /// Any earlier move timer is disposed first, so at most one transition is pending. With
        /// multi-state on, the state goes straight to closing or opening and no timer is made. With
        /// it off, nothing changes unless the device has a transition: useOnlyFeedback sets the
        /// state without a timer, and otherwise the close or open duration arms a timer. Example:
        /// closing with transitionClose 5000 sets state closing and arms a timer with 5000.
        /// </summary>
        private void establishLevelTransition(bool closing)
        {
            onConsole?.Invoke(string.Format("[SOLNOTEC]  {0} '{1}':  Device attempting to transition multi level states (onTransition {2}, hasTransition {3}, hasMultiState {4}, useOnlyFeedback {5}).", "SOLNOTECDevice", device.Name, closing, device.hasTransition, settings.hasMultiState, settings.useOnlyFeedback));
            timerMove?.Dispose();
            if(settings.hasMultiState == false)
            {
                if(device.hasTransition == false)
                {
                    return;
                }
                if(settings.useOnlyFeedback == false)
                {
                    long duration = closing ? device.transitionClose : device.transitionOpen;
                    // A zero duration leaves both the state and the timer untouched, so the cover
                    // never shows a moving state for that direction.
                    if(duration == 0L)
                    {
                        return;
                    }
                    timerMove = new SOLNOTECTimer(onTransitionElapsed, duration, false, true);
                }
            }
            device.state = closing == true ? SOLNOTECMoveState.closing : SOLNOTECMoveState.opening;
        }

        /// <summary>
        /// Called by the move timer: settles to closed when isOn is true and to opened otherwise,
        /// then publishes through Update.
        /// </summary>
        private void onTransitionElapsed()
        {
            onConsole?.Invoke(string.Format("[SOLNOTEC]  {0} '{1}':  Device attempting to transition to resting multi level state (isOn {2}).", "SOLNOTECDevice", device.Name, device.isOn));
            device.state = device.isOn == true ? SOLNOTECMoveState.closed : SOLNOTECMoveState.opened;
            Update();
        }

        /// <summary>
        /// Registers one event per resting and moving state, keyed by the entry action name that
        /// Update later passes to triggerEvent.
        /// </summary>
        public void establishEvents()
        {
            onConsole?.Invoke(string.Format("[SOLNOTEC]  {0} '{1}':  Device event descriptions (owner {2}).", "SOLNOTECDevice", device.Name, owner));
            establishEvent(SOLNOTECNamespace.Entry.Open.Name, SOLNOTECNamespace.Change.Opened);
            establishEvent(SOLNOTECNamespace.Entry.Opening.Name, SOLNOTECNamespace.Change.Opening);
            establishEvent(SOLNOTECNamespace.Entry.Closing.Name, SOLNOTECNamespace.Change.Closing);
            establishEvent(SOLNOTECNamespace.Entry.Close.Name, SOLNOTECNamespace.Change.Closed);
        }

        /// <summary>
        /// Removes any event already stored under the key first, so a rerun with hasEvents off
        /// leaves none behind. With hasEvents on, the new event's sensor text is coverType, the
        /// namespace delimiter and the change name, so "control_garage" with Opening gives
        /// "control_garage", the delimiter, then the Opening change name.
        /// </summary>
        private void establishEvent(string key, string sensor)
        {
            onConsole?.Invoke(string.Format("[SOLNOTEC]  {0} '{1}':  Device event descriptions (key {2}, sensor {3}, {4}).", "SOLNOTECDevice", device.Name, key, sensor, settings.hasEvents));
            SOLNOTECEvent.Remove(owner, key);
            if(settings.hasEvents == true)
            {
                owner.Events[key] = new SOLNOTECEvent(owner, key, settings.coverType + SOLNOTECNamespace.Delimiter + sensor, true);
            }
        }

        /// <summary>
        /// Fires only when the code differs from the previous call and an event exists for the key,
        /// and lastState changes either way. Example: two Updates with the cover closed go 0 to 1
        /// and fire Close once, then 1 to 1 and fire nothing.
        /// </summary>
        private void triggerEvent(int state, string key)
        {
            onConsole?.Invoke(string.Format("[SOLNOTEC]  {0} '{1}':  Device attempting to trigger levels (state {2}, key {3}, index {4}).", "SOLNOTECDevice", device.Name, state, key, lastState));
            if(lastState != state && owner.Events.ContainsKey(key) == true)
            {
                owner.Events[key].Trigger();
            }
            lastState = state;
        }

        /// <summary>
        /// Starts polling, as Link also does; an exception goes to onException.
        /// </summary>
        public void handleInitialization()
        {
            try
            {
                onConsole?.Invoke("[SOLNOTEC]  SOLNOTECDevice '" + device.Name + "':  Device handling of initialization.");
                owner.startPolling();
            }
            catch (Exception e)
            {
                onException?.Invoke("[SOLNOTEC]  SOLNOTECDevice '" + device.Name + "':  Device handling of initialization.", e);
            }
        }

        #region polling

        /// <summary>
        /// The polling entry point writes a console line with isOn and nothing else; publishing
        /// state is left to Update.
        /// </summary>
        public void update()
        {
            try
            {
                onConsole?.Invoke(string.Format("[SOLNOTEC]  {0} '{1}':  Device handles updating (onState {2}).", "SOLNOTECDevice", device.Name, device.isOn));
            }
            catch (Exception e)
            {
                onException?.Invoke("[SOLNOTEC]  SOLNOTECDevice '" + device.Name + "':  Updating has an unexpected exception error.", e);
            }
        }
        #endregion

        #region actions

        /// <summary>
        /// Does nothing while unlicensed; this check sits outside the try. Otherwise it copies
        /// availability and stops when unavailable, leaving the last entry state as it was. When
        /// available, it refreshes capabilities and the entry error, then picks one state and event
        /// code: moving with isOn true is Closing (2), moving otherwise is Opening (3), still with
        /// isOn true is Closed (1), and anything else is Open (4).
        /// </summary>
        public void Update()
        {
            onConsole?.Invoke(string.Format("[SOLNOTEC]  {0} '{1}':  Device updating ({2} category, isLicensed {3}, isOn {4}, isMoving {5}, isAvailable {6}).", "SOLNOTECDevice", device.Name, device.Category, owner.isLicensed, device.isOn, device.isMoving, device.isAvailable));
            if(owner.isLicensed == false)
            {
                return;
            }
            try
            {
                ((SOLNOTECProperty<bool>)owner.Properties["Available"]).Value = device.isAvailable;
                if(device.isAvailable == false)
                {
                    return;
                }
                updateCapabilities();
                ((SOLNOTECProperty<EntryError?>)owner.Properties["EntryError"]).Value = establishEntryError();
                // isMoving is checked before isOn, so a moving cover reports its direction and not
                // the resting state it is heading for.
                if(device.isMoving == true)
                {
                    if(device.isOn == true)
                    {
                        ((SOLNOTECProperty<EntryState?>)owner.Properties["EntryStates"]).Value = EntryState.Closing;
                        triggerEvent(2, SOLNOTECNamespace.Entry.Closing.Name);
                    }
                    else
                    {
                        ((SOLNOTECProperty<EntryState?>)owner.Properties["EntryStates"]).Value = EntryState.Opening;
                        triggerEvent(3, SOLNOTECNamespace.Entry.Opening.Name);
                    }
                }
                else if(device.isOn == true)
                {
                    ((SOLNOTECProperty<EntryState?>)owner.Properties["EntryStates"]).Value = EntryState.Closed;
                    triggerEvent(1, SOLNOTECNamespace.Entry.Close.Name);
                }
                else
                {
                    ((SOLNOTECProperty<EntryState?>)owner.Properties["EntryStates"]).Value = EntryState.Open;
                    triggerEvent(4, SOLNOTECNamespace.Entry.Open.Name);
                }
            }
            catch (Exception e)
            {
                onException?.Invoke("[SOLNOTEC]  SOLNOTECDevice '" + device.Name + "':  Updating has an unexpected exception error.", e);
            }
        }

        private void onExecutedClose(string name, IDictionary<string, DriverEntityValue> values)
        {
            establishLevel(true, false);
        }

        private void onExecutedOpen(string name, IDictionary<string, DriverEntityValue> values)
        {
            establishLevel(false, false);
        }

        /// <summary>
        /// An open cover (isOn false) is closed, and a closed one is opened.
        /// </summary>
        private void onExecutedToggle(string name, IDictionary<string, DriverEntityValue> values)
        {
            establishLevel(device.isOn == false, false);
        }

        /// <summary>
        /// Only a real device receives setHoldOpen; for the local state, hold-open acts like open.
        /// </summary>
        private void onExecutedHoldOpen(string name, IDictionary<string, DriverEntityValue> values)
        {
            establishLevel(false, true);
        }
        #endregion
    }
}
