/*
 * Presents one cover device as a shade entity. Link builds the entity's properties and actions,
 * and the action handlers call moveTo, stopMoving or the tilt, jog and speed commands. Update then
 * republishes everything from the device object and the local transition state. When the device
 * cannot report a position, startTransition records a start time, endpoints and duration,
 * getCurrentPosition interpolates between them, and the timer's onTransitionElapsed settles the
 * final level. A transitionDuration above zero is the one marker of an active timed move, read by
 * moveTo, stopMoving and Update. Link must run before any command or Update, because those look up
 * properties by the names Link creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SOLNOTEC.BaseClass;
using SOLNOTEC.Support;
using SOLNOTEC.SDK.Definitions;
using SOLNOTEC.SDK.EntityModel;
using Crestron.DeviceDrivers.EntityModel.Data;
using SOLNOTEC.Language;

namespace SOLNOTEC.SDK.Device
{
    /// <summary>
    /// Holds both the cover device object and a locally estimated position. Positions are fractions
    /// from 0 (closed) to 1 (opened) throughout.
    /// </summary>
    public class CPLLCSDKDeviceShade : ICPLLCDevice
    {
        /// <summary>
        /// Raw console sink; the onConsole getter decides whether callers actually receive it.
        /// </summary>
        private Action<string> consoleHandler;

        /// <summary>
        /// Receives a message and the caught exception from every try/catch below; none of them
        /// rethrow.
        /// </summary>
        public Action<string, Exception> onException;

        /// <summary>
        /// Raised by Update only when the settled state code changes: true on reaching closed,
        /// false on reaching opened.
        /// </summary>
        public Action<bool> onStateChanged;

        private ShadeType type;

        /// <summary>
        /// Stays null unless set from outside or by getDrapeDirection. The direction property is
        /// created only when it is non-null.
        /// </summary>
        private ShadeMovementDirection? direction;

        /// <summary>
        /// Set from outside. When true, the device accepts absolute positions and its own position
        /// is treated as the level.
        /// </summary>
        private bool hasPositionValue;

        private SOLNOTECCoverDevice device;

        private ICPLLCOwner owner;

        private CPLLCSDKDeviceSettings settings;

        /// <summary>
        /// Fires onTransitionElapsed at the end of a timed move. Disposed and replaced whenever a
        /// new move starts or a stop freezes the position.
        /// </summary>
        private SOLNOTECTimer timer;

        /// <summary>
        /// UTC time of the start of the current timed move, used for interpolation.
        /// </summary>
        private DateTime transitionStart;

        private double transitionFrom;

        private double transitionTo;

        /// <summary>
        /// Milliseconds for the current timed move. Zero means no move is in progress, and
        /// clearTransition resets it to zero.
        /// </summary>
        private long transitionDuration;

        /// <summary>
        /// Last published state code: 1 closed, 2 closing, 3 opening, 4 opened, 5 in between, as
        /// chosen in Update.
        /// </summary>
        private int lastState;

        private ShadePositionLastMovementDirection lastDirection;

        /// <summary>
        /// Set when a partial move was started with a plain open or close command. The elapsed
        /// timer then sends a stop at the estimated target.
        /// </summary>
        private bool stopOnArrival;

        /// <summary>
        /// End state last commanded or accepted from feedback. checkFeedbackState compares device
        /// reports against it, so the device echoing our own command does not snap the level again.
        /// </summary>
        private SOLNOTECMoveState? lastMoveState;

        /// <summary>
        /// Joined speed list plus default speed from the last publish. Starts null, so the first
        /// updateSpeedChoices always publishes.
        /// </summary>
        private string speedSignature;

        private CPLLCSDKCapabilities capabilities;

        /// <summary>
        /// Registers the owner and its settings before the device, because the switch below writes
        /// into those settings. Curtain devices become drapes; everything else is reported as a
        /// shade-style cover.
        /// </summary>
        public CPLLCSDKDeviceShade(ICPLLCOwner owner, SOLNOTECCoverDevice device)
        {
            setOwner(owner);
            setSettings(owner.Settings);
            setDevice(device);

            getSettings().hasUi = false;

            switch (getDevice().Category)
            {
                case SOLNOTECCoverCat.shade:
                    Type = ShadeType.Shade;
                    getSettings().coverType = "{$shade}";
                    break;

                case SOLNOTECCoverCat.curtain:
                    Type = ShadeType.Drape;
                    getSettings().coverType = "{$drape}";
                    break;

                default:
                    Type = ShadeType.Other;
                    getSettings().coverType = "{$shade}";
                    break;
            }
        }

        /// <summary>
        /// Hands out the handler only while the owner is in testing mode. A missing owner also
        /// counts as testing, so logging still works before setOwner.
        /// </summary>
        public Action<string> onConsole
        {
            get => (getOwner()?.isTesting ?? true) ? consoleHandler : null;
            set => consoleHandler = value;
        }

        public ShadeType Type
        {
            get => type;
            set => type = value;
        }

        public ShadeMovementDirection? Direction
        {
            get => direction;
            set => direction = value;
        }

        public bool hasPosition
        {
            get => hasPositionValue;
            set => hasPositionValue = value;
        }

        internal SOLNOTECCoverDevice getDevice() => device;
        internal void setDevice(SOLNOTECCoverDevice b) => device = b;
        internal ICPLLCOwner getOwner() => owner;
        internal void setOwner(ICPLLCOwner b) => owner = b;
        internal CPLLCSDKDeviceSettings getSettings() => settings;
        internal void setSettings(CPLLCSDKDeviceSettings b) => settings = b;

        private SOLNOTECTimer getTimer() => timer;
        private void setTimer(SOLNOTECTimer b) => timer = b;
        private DateTime getTransitionStart() => transitionStart;
        private void setTransitionStart(DateTime b) => transitionStart = b;
        private double getTransitionFrom() => transitionFrom;
        private void setTransitionFrom(double b) => transitionFrom = b;
        private double getTransitionTo() => transitionTo;
        private void setTransitionTo(double b) => transitionTo = b;
        private long getTransitionDuration() => transitionDuration;
        private void setTransitionDuration(long b) => transitionDuration = b;
        private int getLastState() => lastState;
        private void setLastState(int b) => lastState = b;
        private ShadePositionLastMovementDirection getLastDirection() => lastDirection;
        private void setLastDirection(ShadePositionLastMovementDirection b) => lastDirection = b;
        private bool getStopOnArrival() => stopOnArrival;
        private void setStopOnArrival(bool b) => stopOnArrival = b;
        private SOLNOTECMoveState? getLastMoveState() => lastMoveState;
        private void setLastMoveState(SOLNOTECMoveState? b) => lastMoveState = b;

        /// <summary>
        /// Tilt commands are offered if the device supports either tilt direction.
        /// </summary>
        private bool hasTilt() => getDevice().hasOpenTilt || getDevice().hasCloseTilt;

        /// <summary>
        /// True when the position is estimated here rather than taken from feedback. That covers a
        /// non-device cover, or a device without multiple states that is not restricted to feedback
        /// only.
        /// </summary>
        private bool tracksLocally() => !getSettings().isDevice || (!getSettings().hasMultiState && !getSettings().useOnlyFeedback);

        /// <summary>
        /// A level property exists if the device reports positions, or if travel times allow the
        /// position to be estimated locally.
        /// </summary>
        private bool hasLevel() => hasPosition || (getDevice().hasTransition && tracksLocally());

        private bool isTransitioning() => getTransitionDuration() > 0;

        private string getSpeedSignature() => speedSignature;

        private void setSpeedSignature(string b) => speedSignature = b;

        /// <summary>
        /// Creates the capabilities helper once and reuses it on relink. The handlers are
        /// reassigned each time, so later changes to onException reach it.
        /// </summary>
        private void linkCapabilities()
        {
            onConsole?.Invoke("{!has_started!}: " + getDevice().Name + "{$establish_capabilities$}");

            if (capabilities == null)
            {
                capabilities = new CPLLCSDKCapabilities(getOwner(), getDevice());
            }

            capabilities.onConsole = consoleHandler;
            capabilities.onException = onException;
            capabilities.Link();
        }

        private void updateCapabilities()
        {
            onConsole?.Invoke("{!has_started!}: " + getDevice().Name + "{$update_capabilities$");

            capabilities?.Update();
        }

        private void capabilitiesLicenseStateChanged(bool state)
        {
            onConsole?.Invoke(string.Format("{{!has_started!}}: {0} '{1}' on lice.svc: {2}", "{$add_section$}", getDevice().Name, state));

            capabilities?.licenseStateChanged(state);
        }

        private void disposeCapabilities()
        {
            onConsole?.Invoke("{!has_started!}: " + getDevice().Name + "{$delete_capabilities$}");

            capabilities?.Dispose();
        }

        /// <summary>
        /// Order matters. The availability and online properties must exist before anything reads
        /// them. The optional groups follow the device features. Then the definition-changed event
        /// tells the entity model about the new properties, Update publishes the first values, and
        /// polling starts. Any exception stops the sequence part way and is only reported.
        /// </summary>
        public void Link()
        {
            onConsole?.Invoke(string.Format("{{!is_driver_debug!}}: {0} (eb:{1}) is {2}, hasPosition:{3}, hasTilt:{4}, isDevice:{5}", "{$add_section$}", getDevice().Name, Type, hasPosition, hasTilt(), getSettings().isDevice));

            try
            {
                {
                    // Created false; licenseStateChanged and Update later write the real value.
                    ICPLLCProperty p = new SOLNOTECProperty<bool>(getOwner(), "{!is_available!}", null, null, null, null, false, true);

                    getOwner().Properties[p.Name] = p;
                }

                {
                    ICPLLCProperty p = new SOLNOTECProperty<bool>(getOwner(), "{$is_online$}", null, null, null, null, false, true)
                    {
                        Value = true
                    };

                    getOwner().Properties[p.Name] = p;
                }

                establishProperties();

                if (hasLevel())
                {
                    establishLevel();
                }

                if (hasTilt())
                {
                    establishTilt();
                }

                if (getDevice().hasJog)
                {
                    establishJog();
                }

                if (getDevice().hasSpeed)
                {
                    establishSpeed();
                }

                linkCapabilities();

                getOwner().Entity.RaiseDefinitionChangedEvent(); //signal new definition

                Update();

                getOwner().startPolling();
            }
            catch (Exception e)
            {
                onException?.Invoke("{!has_started!}: " + getDevice().Name + "{$failure_account_tandem_support$}", e);
            }
        }

        /// <summary>
        /// Forwards the licence state to capabilities first, then mirrors it into the availability
        /// property. It depends on Link having created that property.
        /// </summary>
        public void licenseStateChanged(bool state)
        {
            capabilitiesLicenseStateChanged(state);

            ((SOLNOTECProperty<bool>)getOwner().Properties["{!is_available!}"]).Value = state;
        }

        /// <summary>
        /// When the shade time is offered, its stored seconds become the device's travel times in
        /// milliseconds.
        /// </summary>
        public void RetrieveAttributes()
        {
            onConsole?.Invoke("{!has_started!}: " + getDevice().Name + "{$dynamic_configuration_propogation$}");

            if (getSettings().promptTransition || getSettings().promptShadeTime)
            {
                getDevice().transitionOpen = getDevice().transitionClose = getOwner().nd.getLong("ShadeTime") * 1000;
            }
        }

        /// <summary>
        /// Stopping polling first means no poll arrives after capabilities and the timer are
        /// disposed.
        /// </summary>
        public void Dispose()
        {
            getOwner().stopPolling();

            disposeCapabilities();

            getTimer()?.Dispose();
        }

        /// <summary>
        /// Does nothing when the device has neither polling nor any installer prompt enabled.
        /// Otherwise it opens an extension, adds the steps each setting asks for, and hands the
        /// result to func through endExtension.
        /// </summary>
        public void establishAttributes(Crestron.DeviceDrivers.SDK.EntityModel.DelegateDataDrivenConfigurationController.ApplyConfigurationItemValuesFunc func)
        {
            try
            {
                if (!getDevice().hasPolling && !getSettings().promptTransition && !getSettings().promptShadeTime && !getSettings().promptDrapeType && !getSettings().promptShadeStop)
                {
                    return;
                }

                onConsole?.Invoke(string.Format("{{!has_started!}}: {0} '{1}' ({2}:{3}), {5}", "{$add_section$}", getDevice().Name, getOwner().isTesting, getDevice().Model, getDevice().ID, getOwner()));

                getOwner().beginExtension(false, false);

                getOwner().nd.addStep("SOLNOTEC.SDK.EntityModel.Jandy.iAqualink.json");

                if (getDevice().hasPolling)
                {
                    getOwner().nd.addPolling(getDevice());
                }

                if (getSettings().promptTransition || getSettings().promptShadeTime)
                {
                    getOwner().nd.addShadeTransition(5);
                }

                if (getSettings().promptDrapeType)
                {
                    getOwner().nd.addDrapeType(getSettings().defDrapeType);
                }

                if (getSettings().promptShadeStop)
                {
                    getOwner().nd.addStop(getSettings().defStop);
                }

                getOwner().endExtension(func);
            }
            catch (Exception e)
            {
                onException?.Invoke("{!has_started!}: " + getDevice().Name + "{$dynamic_configuration_propogation$}", e);
            }
        }

        /// <summary>
        /// The movement, type and optional direction properties plus the open, close and stop
        /// actions exist for every cover; level, tilt, jog and speed are added separately by Link.
        /// </summary>
        private void establishProperties()
        {
            onConsole?.Invoke("{!has_started!}: " + getDevice().Name + "{$dynamic_properties$}");

            {
                ICPLLCProperty p = new SOLNOTECProperty<ShadeMovementState?>(getOwner(), "{!movement_state!}", null, null, null, null, false, true);

                getOwner().Properties[p.Name] = p;
            }

            {
                ICPLLCProperty p = new SOLNOTECProperty<ShadeType>(getOwner(), "{!type!}", null, null, null, null, false, true)
                {
                    Value = Type
                };

                getOwner().Properties[p.Name] = p;
            }

            // When the installer chooses the drape type, the stored choice overrides any Direction
            // set from outside.
            if (getSettings().promptDrapeType)
            {
                Direction = getDrapeDirection();
            }

            if (Direction != null)
            {
                ICPLLCProperty p = new SOLNOTECProperty<ShadeMovementDirection>(getOwner(), "{!direction!}", null, null, null, null, false, true)
                {
                    Value = (ShadeMovementDirection)Direction
                };

                getOwner().Properties[p.Name] = p;
            }

            SOLNOTECAction.UI(getOwner(), "{!open!}").onExecuted += onOpen;
            SOLNOTECAction.UI(getOwner(), "{!close!}").onExecuted += onClose;
            SOLNOTECAction.UI(getOwner(), "{!stop!}").onExecuted += onStop;
        }

        /// <summary>
        /// Reads the installer's stored choice and falls back to the default drape type when
        /// nothing is stored. It matches the value against the two left-to-right and right-to-left
        /// settings. Any other value means the drape opens from the centre.
        /// </summary>
        private ShadeMovementDirection getDrapeDirection()
        {
            string value = getOwner().nd.getString("DrapeType");

            if (string.IsNullOrEmpty(value))
            {
                value = getSettings().defDrapeType;
            }

            onConsole?.Invoke("{!has_started!}: " + getDevice().Name + "{$direction_description$} '" + value);

            if (value == getSettings().canLeftToRight)
            {
                return ShadeMovementDirection.LeftToRight;
            }

            if (value == getSettings().canRightToLeft)
            {
                return ShadeMovementDirection.RightToLeft;
            }

            return ShadeMovementDirection.LeftRightToCenter;
        }

        /// <summary>
        /// Commands need both a licence and a device currently marked available.
        /// </summary>
        private bool isAvailable() => getOwner().isLicensed && ((SOLNOTECProperty<bool>)getOwner().Properties["{!is_available!}"]).Value;

        /// <summary>
        /// Moves to target, where 0 is closed and 1 is opened. For example, with no position
        /// support, current 0.2 and target 0.6, it records opened, sets stopOnArrival and sends open.
        /// startTransition then times the move, and the elapsed timer sends the stop near 0.6.
        /// </summary>
        private void moveTo(double target)
        {
            onConsole?.Invoke(string.Format("{{!has_started!}}: {0} '{1}' new: {2}, now: {3}, centr: {4}", "{$add_section$}", getDevice().Name, target, getDevice().position, getOwner().isLicensed));

            if (!isAvailable())
            {
                return;
            }

            try
            {
                // Starting from the interpolated position mid-move keeps the timing of a reversed
                // move in proportion to the distance actually left.
                double current = getDevice().isMoving || isTransitioning() ? getCurrentPosition() : getPosition();

                // Cleared first, so only the partial open/close branch below arms the automatic
                // stop.
                setStopOnArrival(false);

                if (getSettings().isDevice)
                {
                    // Targets at or beyond the ends use plain open and close, even on devices that
                    // accept positions.
                    if (target >= 1)
                    {
                        setLastMoveState(SOLNOTECMoveState.opened);

                        getDevice().setOpen();
                    }
                    else if (target <= 0)
                    {
                        setLastMoveState(SOLNOTECMoveState.closed);

                        getDevice().setClose();
                    }
                    else if (hasPosition)
                    {
                        getDevice().setPosition(target);
                    }
                    else if (target != current)
                    {
                        setLastMoveState(target > current ? SOLNOTECMoveState.opened : SOLNOTECMoveState.closed);

                        setStopOnArrival(true);

                        if (target > current)
                        {
                            getDevice().setOpen();
                        }
                        else
                        {
                            getDevice().setClose();
                        }
                    }

                    // When feedback drives the state, local timing is skipped entirely; later
                    // device reports and Update reflect the move.
                    if (!tracksLocally())
                    {
                        return;
                    }
                }

                startTransition(target, current);

                Update();
            }
            catch (Exception e)
            {
                onException?.Invoke("{!has_started!}: " + getDevice().Name + "{$error_while_setting_shade_position$}", e);
            }
        }

        /// <summary>
        /// Honours the installer's stop option. Without local tracking it just forwards the stop.
        /// Otherwise it freezes the level at the interpolated point and marks the cover stopped,
        /// but only if something was moving.
        /// </summary>
        private void stopMoving()
        {
            onConsole?.Invoke(string.Format("{{!has_started!}}: {0} '{1}' moving: {2}, centr: {3}", "{$add_section$}", getDevice().Name, getDevice().isMoving, getOwner().isLicensed));

            if (!isAvailable())
            {
                return;
            }

            if (getSettings().promptShadeStop && !getOwner().nd.getBool("Stop"))
            {
                onConsole?.Invoke("{!has_started!}: " + getDevice().Name + "{$ignoring_stop$}");

                return;
            }

            try
            {
                // Captured before any state changes, since clearTransition below resets the
                // marker.
                bool wasTransitioning = isTransitioning();

                double position = getCurrentPosition();

                if (getSettings().isDevice)
                {
                    if (!tracksLocally())
                    {
                        getDevice().setStop();

                        return;
                    }

                    // With local tracking, a stop is sent to the device when a timed move is
                    // running or the device reports movement.
                    if (wasTransitioning || getDevice().isMoving)
                    {
                        getDevice().setStop();
                    }
                }

                // Nothing moving locally or on the device: the stored position is left untouched.
                if (!(wasTransitioning || getDevice().isMoving))
                {
                    return;
                }

                getTimer()?.Dispose();

                setTimer(null);
                // Cleared along with the disposed timer so no pending arrival stop remains.
                setStopOnArrival(false);
                getDevice().position = position;
                getDevice().state = SOLNOTECMoveState.stopped;

                clearTransition();

                Update();
            }
            catch (Exception e)
            {
                onException?.Invoke("{!has_started!}: " + getDevice().Name + "{$failure_shade_set_stop_position$}", e);
            }
        }

        /// <summary>
        /// Starts a timed move between from and target. The full-travel time for the direction is scaled
        /// by the distance; for example transitionClose 10000 ms from 0.8 to 0.3 gives 10000 × 0.5
        /// = 5000 ms.
        /// </summary>
        private void startTransition(double target, double from)
        {
            long fullTravel = target > from ? getDevice().transitionOpen : getDevice().transitionClose;

            long duration = getDevice().hasTransition ? (long)Math.Round(fullTravel * Math.Abs(target - from)) : 0;

            onConsole?.Invoke(string.Format("{{!has_started!}}: {0} '{1}' from: {2}, to: {3}, duration: {4}", "{$add_section$}", getDevice().Name, from, target, duration));

            // Any earlier timer is disposed first, so a superseded move cannot settle the level at
            // its old target.
            getTimer()?.Dispose();

            setTimer(null);

            // No travel time, a zero-length result or no distance means the level is set at once
            // without a timer.
            if (duration <= 0 || from == target)
            {
                setStaticLevel(target);

                return;
            }

            setTransitionStart(DateTime.UtcNow);
            setTransitionFrom(from);
            setTransitionTo(target);
            setTransitionDuration(duration);

            // isOn follows whether the target is closed, matching setStaticLevel and getPosition.
            getDevice().isOn = target <= 0;
            getDevice().state = target > from ? SOLNOTECMoveState.opening : SOLNOTECMoveState.closing;

            // The target-text property exists only when establishLevel ran, which is why this is
            // guarded by hasLevel.
            if (hasLevel())
            {
                ((SOLNOTECProperty<LevelTransition>)getOwner().Properties["{!transitional_level_target_text!}"]).Value = new LevelTransition(target, duration, from);
            }

            setTimer(new SOLNOTECTimer(onTransitionElapsed, duration, false, true));
        }

        /// <summary>
        /// Settles the cover at level. The state is closed at 0 or below, opened at 1 or above,
        /// and stopped in between. Any timed move is ended.
        /// </summary>
        private void setStaticLevel(double level)
        {
            onConsole?.Invoke(string.Format("{{!has_started!}}: {0} '{1}' new: {2}, centr: {3}", "{$add_section$}", getDevice().Name, level, getStopOnArrival()));

            getDevice().position = level;

            getDevice().isOn = level <= 0;
            getDevice().state = level <= 0 ? SOLNOTECMoveState.closed : level >= 1 ? SOLNOTECMoveState.opened : SOLNOTECMoveState.stopped;

            clearTransition();
        }

        /// <summary>
        /// Linear interpolation with progress capped at 1. For example, from 0.2 to 0.6 over 8000
        /// ms, 2000 ms in gives progress 0.25 and position 0.3.
        /// </summary>
        private double getCurrentPosition()
        {
            if (getTransitionDuration() <= 0)
            {
                return getPosition();
            }

            double progress = Math.Min(1.0, (DateTime.UtcNow - getTransitionStart()).TotalMilliseconds / getTransitionDuration());

            return getTransitionFrom() + ((getTransitionTo() - getTransitionFrom()) * progress);
        }

        /// <summary>
        /// Without a level, the position is only 0 or 1. Explicit closed and opened states win;
        /// otherwise isOn false counts as open and isOn true as closed.
        /// </summary>
        private double getPosition()
        {
            if (hasLevel())
            {
                return getDevice().position;
            }

            if (getDevice().state == SOLNOTECMoveState.closed)
            {
                return 0;
            }

            if (getDevice().state == SOLNOTECMoveState.opened)
            {
                return 1;
            }

            if (!getDevice().isOn)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Accepts device-reported end states that differ from the last commanded one and snaps the
        /// level to 1 or 0. Intermediate states are ignored. Update calls it only for locally
        /// tracked devices without position support and with no move running.
        /// </summary>
        private void checkFeedbackState()
        {
            switch (getDevice().state)
            {
                case SOLNOTECMoveState.opened:
                case SOLNOTECMoveState.closed:
                    if (getDevice().state == getLastMoveState())
                    {
                        return;
                    }

                    onConsole?.Invoke(string.Format("{{!has_started!}}: {0} '{1}' new: {2}, centr: {3}", "{$add_section$}", getDevice().Name, getDevice().state, getLastMoveState()));

                    setLastMoveState(getDevice().state);

                    setStaticLevel(getDevice().state == SOLNOTECMoveState.opened ? 1 : 0);

                    break;
            }
        }

        /// <summary>
        /// Setting the duration to 0 ends the move for every isTransitioning check. The target text
        /// is written only when it is not already null.
        /// </summary>
        private void clearTransition()
        {
            setTransitionDuration(0);

            if (hasLevel())
            {
                SOLNOTECProperty<LevelTransition> p = (SOLNOTECProperty<LevelTransition>)getOwner().Properties["{!transitional_level_target_text!}"];

                if (p.Value != null)
                {
                    p.Value = null;
                }
            }
        }

        /// <summary>
        /// Creates the level range with a 0.01 step, the level value bound to it, the opened and
        /// closed flags, the last direction, and the transition text. Then it wires a set-level
        /// action whose Value parameter uses the same range.
        /// </summary>
        private void establishLevel()
        {
            onConsole?.Invoke("{!has_started!}: " + getDevice().Name + "{$establish_properties$}");

            {
                ICPLLCProperty p = new SOLNOTECProperty<DriverEntityValueRelativeRange>(getOwner(), "{!transitional_level!}", null, null, null, null, false, true)
                {
                    Value = new DriverEntityValueRelativeRange(0.01)
                };

                getOwner().Properties[p.Name] = p;
            }

            {
                ICPLLCProperty p = new SOLNOTECProperty<double>(getOwner(), "{!transitional_level_target!}", null, null, null, null, false, true, false, null, "{!transitional_level!}");

                getOwner().Properties[p.Name] = p;
            }

            {
                ICPLLCProperty p = new SOLNOTECProperty<bool>(getOwner(), "{!transitional_level_opened!}", null, null, null, null, false, true);

                getOwner().Properties[p.Name] = p;
            }

            {
                ICPLLCProperty p = new SOLNOTECProperty<bool>(getOwner(), "{!transitional_level_closed!}", null, null, null, null, false, true);

                getOwner().Properties[p.Name] = p;
            }

            {
                ICPLLCProperty p = new SOLNOTECProperty<ShadePositionLastMovementDirection>(getOwner(), "{!transitional_direction_of_target_level!}", null, null, null, null, false, true)
                {
                    Value = getLastDirection()
                };

                getOwner().Properties[p.Name] = p;
            }

            {
                ICPLLCProperty p = new SOLNOTECProperty<LevelTransition>(getOwner(), "{!transitional_level_target_text!}", null, null, null, null, false, true);

                getOwner().Properties[p.Name] = p;
            }

            SOLNOTECAction a = new SOLNOTECAction(getOwner(), "{!transitional_level_target!}");

            getOwner().Actions["{!transitional_level_target!}"] = a;

            a.AddParameter<double>("{!Value!}", null, "{!transitional_level!}");
            a.Create();

            a.onExecuted += onSetLevel;
        }

        /// <summary>
        /// Tilt has no position of its own; these actions only forward commands in the handlers
        /// below.
        /// </summary>
        private void establishTilt()
        {
            onConsole?.Invoke(string.Format("{{!has_started!}}: {0} '{1}' open: {2}, close: {3}", "{$add_section$}", getDevice().Name, getDevice().hasOpenTilt, getDevice().hasCloseTilt));

            SOLNOTECAction.UI(getOwner(), "{!tilt_open!}").onExecuted += onTiltOpen;
            SOLNOTECAction.UI(getOwner(), "{!tilt_close!}").onExecuted += onTiltClose;
            SOLNOTECAction.UI(getOwner(), "{!tilt_stop!}").onExecuted += onTiltStop;
        }

        private void establishJog()
        {
            onConsole?.Invoke("{!has_started!}: " + getDevice().Name + "{$establish_jog$}");

            SOLNOTECAction.UI(getOwner(), "{!jog_open!}").onExecuted += onJogOpen;
            SOLNOTECAction.UI(getOwner(), "{!jog_close!}").onExecuted += onJogClose;
        }

        /// <summary>
        /// Publishes the current rpm, then the allowed and default speeds through
        /// updateSpeedChoices, and wires an action taking the requested rpm.
        /// </summary>
        private void establishSpeed()
        {
            onConsole?.Invoke(string.Format("{{!has_started!}}: {0} '{1}' rpm: {2}, default: {3}, has: {4}", "{$add_section$}", getDevice().Name, getDevice().rpm, getDevice().defaultRpm, getDevice().speeds.Count));

            {
                ICPLLCProperty p = new SOLNOTECProperty<long>(getOwner(), "{!current_speed!}", null, null, null, null, false, true)
                {
                    Value = getDevice().rpm
                };

                getOwner().Properties[p.Name] = p;
            }

            {
                ICPLLCProperty p = new SOLNOTECProperty<ICollection<long>>(getOwner(), "{!possible_speeds!}", null, null, null, null, false, true);

                getOwner().Properties[p.Name] = p;
            }

            {
                ICPLLCProperty p = new SOLNOTECProperty<long>(getOwner(), "{!default_speed!}", null, null, null, null, false, true);

                getOwner().Properties[p.Name] = p;
            }

            updateSpeedChoices();

            SOLNOTECAction a = new SOLNOTECAction(getOwner(), "{!current_speed!}");

            getOwner().Actions["{!current_speed!}"] = a;

            a.AddParameter<long>("{$all_rpm$}");
            a.Create();

            a.onExecuted += onSetSpeed;
        }

        /// <summary>
        /// Builds a signature from the speeds joined by the configured delimiter followed by the
        /// default. For example, speeds 10 and 20 with delimiter "," and default 20 give "10,2020".
        /// The properties are republished only when this signature changes. The list is copied into
        /// a new List before publishing.
        /// </summary>
        private void updateSpeedChoices()
        {
            string signature = string.Format("{0}{1}", string.Join(getSettings().canJoinDelimiter, getDevice().speeds), getDevice().defaultRpm);

            onConsole?.Invoke("{!has_started!}: " + getDevice().Name + "{$establish_speed_choices$} '" + signature + "' vs '" + getSpeedSignature());

            if (signature == getSpeedSignature())
            {
                return;
            }

            setSpeedSignature(signature);

            ((SOLNOTECProperty<ICollection<long>>)getOwner().Properties["{!possible_speeds!}"]).Value = new List<long>(getDevice().speeds);
            ((SOLNOTECProperty<long>)getOwner().Properties["{!default_speed!}"]).Value = getDevice().defaultRpm;
        }

        public void establishActions()
        {
            onConsole?.Invoke("{!has_started!}: " + getDevice().Name + "{$establish_actions$}");
        }

        /// <summary>
        /// Removes these named events from the owner; nothing is added back here.
        /// </summary>
        public void establishEvents()
        {
            onConsole?.Invoke("{!has_started!}: " + getDevice().Name + "{$remove_events$}");

            SOLNOTECEvent.Remove(getOwner(), "{!reading!}");
            SOLNOTECEvent.Remove(getOwner(), "{$shade_presenting_position$}");
            SOLNOTECEvent.Remove(getOwner(), "{$shade_producing_position_signal$}");
            SOLNOTECEvent.Remove(getOwner(), "{$shade_position_signal$}");
        }

        /// <summary>
        /// Returns whether the code differs from the previous one. Update uses that to raise
        /// onStateChanged once per arrival rather than on every poll.
        /// </summary>
        private bool setState(int state)
        {
            onConsole?.Invoke(string.Format("{{!has_started!}}: {0} '{1}' after: {2}, before: {3}", "{$add_section$}", getDevice().Name, state, getLastState()));

            bool changed = getLastState() != state;

            setLastState(state);

            return changed;
        }

        /// <summary>
        /// Only restarts polling; the first Update after that publishes the values.
        /// </summary>
        public void handleInitialization()
        {
            try
            {
                onConsole?.Invoke("{!has_started!}: " + getDevice().Name + "{$poll_starts_for_booting_device$}");

                getOwner().startPolling();
            }
            catch (Exception e)
            {
                onException?.Invoke("{!has_started!}: " + getDevice().Name + "{$poll_starts_for_booting_device$}", e);
            }
        }

        /// <summary>
        /// Publishes nothing while unlicensed. Inside the batched update, an unavailable device
        /// publishes only the availability flag. The using block still closes the batch on that
        /// early return.
        /// </summary>
        public void Update()
        {
            onConsole?.Invoke(string.Format("{{!has_started!}}: {0} '{1}' licensed: {2}, state: {3}, position: {4}, availability: {5}", "{$add_section$}", getDevice().Name, getOwner().isLicensed, getDevice().state, getDevice().position, getDevice().isOn, getDevice().isAvailable));

            if (!getOwner().isLicensed)
            {
                return;
            }

            try
            {
                using (getOwner().Entity.PropertyChangeTracker.StartBatchedUpdate())
                {
                    ((SOLNOTECProperty<bool>)getOwner().Properties["{!is_available!}"]).Value = getDevice().isAvailable;

                    if (!getDevice().isAvailable)
                    {
                        return;
                    }

                    updateCapabilities();

                    if (getSettings().promptDrapeType && getOwner().Properties.ContainsKey("{!direction!}"))
                    {
                        Direction = getDrapeDirection();

                        ((SOLNOTECProperty<ShadeMovementDirection>)getOwner().Properties["{!direction!}"]).Value = (ShadeMovementDirection)Direction;
                    }

                    // Feedback snapping is skipped during a timed move, so device reports cannot
                    // cut the estimate short.
                    if (!isTransitioning() && tracksLocally() && getSettings().isDevice && !hasPosition)
                    {
                        checkFeedbackState();
                    }

                    // A running timed move decides the direction by its endpoints. Otherwise the
                    // device's own state is used, and anything other than opening or closing maps
                    // to Idle.
                    SOLNOTECMoveState moveState = isTransitioning() ? (getTransitionTo() > getTransitionFrom() ? SOLNOTECMoveState.opening : SOLNOTECMoveState.closing) : getDevice().state;

                    ShadeMovementState movement = ShadeMovementState.Idle;

                    switch (moveState)
                    {
                        case SOLNOTECMoveState.opening:
                            movement = ShadeMovementState.Opening;
                            setLastDirection(ShadePositionLastMovementDirection.Open);
                            break;

                        case SOLNOTECMoveState.closing:
                            movement = ShadeMovementState.Closing;
                            setLastDirection(ShadePositionLastMovementDirection.Close);
                            break;
                    }

                    ((SOLNOTECProperty<ShadeMovementState?>)getOwner().Properties["{!movement_state!}"]).Value = movement;

                    if (getDevice().hasSpeed)
                    {
                        ((SOLNOTECProperty<long>)getOwner().Properties["{!current_speed!}"]).Value = getDevice().rpm;

                        updateSpeedChoices();
                    }

                    bool closed = false;
                    bool opened = false;

                    if (hasLevel())
                    {
                        // The level is clamped to 0..1 and read from the interpolation while
                        // moving. For example, an estimate of 1.0000001 publishes as 1 with opened
                        // true.
                        double level = Math.Max(0, Math.Min(1, isTransitioning() ? getCurrentPosition() : getDevice().position));

                        closed = level <= 0;
                        opened = level >= 1;

                        ((SOLNOTECProperty<double>)getOwner().Properties["{!transitional_level_target!}"]).Value = level;
                        ((SOLNOTECProperty<bool>)getOwner().Properties["{!transitional_level_opened!}"]).Value = opened;
                        ((SOLNOTECProperty<bool>)getOwner().Properties["{!transitional_level_closed!}"]).Value = closed;
                        ((SOLNOTECProperty<ShadePositionLastMovementDirection>)getOwner().Properties["{!transitional_direction_of_target_level!}"]).Value = getLastDirection();
                    }
                    else
                    {
                        // Without a level, the cover is either closed or opened, never in between.
                        closed = getPosition() <= 0;
                        opened = !closed;
                    }

                    // For example, a closing report gives code 2; the next Update at level 0 gives
                    // code 1 and raises onStateChanged(true). A repeat at level 0 raises nothing.
                    switch (movement)
                    {
                        case ShadeMovementState.Opening:
                            setState(3);
                            break;

                        case ShadeMovementState.Closing:
                            setState(2);
                            break;

                        default:
                            if (closed)
                            {
                                if (setState(1))
                                {
                                    onStateChanged?.Invoke(true);
                                }
                            }
                            else if (opened)
                            {
                                if (setState(4))
                                {
                                    onStateChanged?.Invoke(false);
                                }
                            }
                            else
                            {
                                setState(5);
                            }
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                onException?.Invoke("{!has_started!}: " + getDevice().Name + "{$exception_on_update_trap$}", e);
            }
        }

        private void onOpen(string name, IDictionary<string, DriverEntityValue> parameters)
        {
            moveTo(1);
        }

        private void onClose(string name, IDictionary<string, DriverEntityValue> parameters)
        {
            moveTo(0);
        }

        private void onStop(string name, IDictionary<string, DriverEntityValue> parameters)
        {
            stopMoving();
        }

        /// <summary>
        /// Reads and clears stopOnArrival before settling at the target, then sends a stop only if
        /// the move was a partial open/close on an available device.
        /// </summary>
        private void onTransitionElapsed()
        {
            bool stopAtTarget = getStopOnArrival();

            setStopOnArrival(false);
            setStaticLevel(getTransitionTo());

            if (stopAtTarget && getSettings().isDevice && isAvailable())
            {
                getDevice().setStop();
            }

            Update();
        }

        /// <summary>
        /// Clamps the requested value, so 1.4 becomes 1 and moveTo then sends a full open.
        /// </summary>
        private void onSetLevel(string name, IDictionary<string, DriverEntityValue> parameters)
        {
            try
            {
                double level = Math.Max(0, Math.Min(1, SOLNOTECAction.getDouble(parameters, "{!Value!}")));

                onConsole?.Invoke(string.Format("{{!has_started!}}: {0} '{1}' ({2}) new: {3}", "{$add_section$}", getDevice().Name, "{!transitional_level_target!}", level));

                moveTo(level);
            }
            catch (Exception e)
            {
                onException?.Invoke("{!has_started!}: " + getDevice().Name + "{$error_while_exceuting_set_position$}", e);
            }
        }

        /// <summary>
        /// Tilt, jog and tilt-stop commands go to the device only when it is available and real. No
        /// position or state is tracked for them.
        /// </summary>
        private void onTiltOpen(string name, IDictionary<string, DriverEntityValue> parameters)
        {
            onConsole?.Invoke("{!has_started!}: " + getDevice().Name + "{$shade_set_to_tilt_open$}");

            if (isAvailable() && getSettings().isDevice)
            {
                getDevice().setTiltOpen();
            }
        }

        private void onTiltClose(string name, IDictionary<string, DriverEntityValue> parameters)
        {
            onConsole?.Invoke("{!has_started!}: " + getDevice().Name + "{$shade_set_to_tilt_close$}");

            if (isAvailable() && getSettings().isDevice)
            {
                getDevice().setTiltClose();
            }
        }

        /// <summary>
        /// Uses the same device stop as the main stop command.
        /// </summary>
        private void onTiltStop(string name, IDictionary<string, DriverEntityValue> parameters)
        {
            onConsole?.Invoke("{!has_started!}: " + getDevice().Name + "{$shade_set_to_tilt_stop$}");

            if (isAvailable() && getSettings().isDevice)
            {
                getDevice().setStop();
            }
        }

        private void onJogOpen(string name, IDictionary<string, DriverEntityValue> parameters)
        {
            onConsole?.Invoke("{!has_started!}: " + getDevice().Name + "{$shade_set_to_use_jog$}");

            if (isAvailable() && getSettings().isDevice)
            {
                getDevice().setJogOpen();
            }
        }

        private void onJogClose(string name, IDictionary<string, DriverEntityValue> parameters)
        {
            onConsole?.Invoke("{!has_started!}: " + getDevice().Name + "{$shade_set_to_use_jog_close$}");

            if (isAvailable() && getSettings().isDevice)
            {
                getDevice().setJogClose();
            }
        }

        /// <summary>
        /// Ignores any rpm not in the device's speed list. The rpm is stored locally even when no
        /// device command is sent, then published as the current speed.
        /// </summary>
        private void onSetSpeed(string name, IDictionary<string, DriverEntityValue> parameters)
        {
            try
            {
                long rpm = SOLNOTECAction.getLong(parameters, "{$all_rpm$}");

                onConsole?.Invoke(string.Format("{{!has_started!}}: {0} '{1}' ({2}) new: {3}, licensed: {4}", "{$add_section$}", getDevice().Name, "{!current_speed!}", rpm, getOwner().isLicensed));

                if (!isAvailable() || !getDevice().speeds.Contains(rpm))
                {
                    return;
                }

                getDevice().rpm = rpm;

                if (getSettings().isDevice)
                {
                    getDevice().setRpm(rpm);
                }

                ((SOLNOTECProperty<long>)getOwner().Properties["{!current_speed!}"]).Value = getDevice().rpm;
            }
            catch (Exception e)
            {
                onException?.Invoke("{!has_started!}: " + getDevice().Name + "{$all_rpm$}", e);
            }
        }
    }
}
