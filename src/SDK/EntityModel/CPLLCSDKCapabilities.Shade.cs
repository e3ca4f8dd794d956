/*
 * Maps the SDK capability's shade entities onto registered properties and actions, with one
 * Register method and one Update method per entity kind. Each Register method reads the entity's
 * has-flags and creates only the properties and actions those flags allow. It registers range
 * documents before the value properties that name them. Each action lambda forwards to the
 * entity's own delegate. Each Update method pushes the entity's current values into the properties
 * under the same has-flag conditions as its Register counterpart, so calling Register first with
 * the same entity gives every update a registered target. Every method first logs through the
 * optional onConsole callback.
 */
using System;
using SOLNOTEC.BaseClass.EntityModel;
using SOLNOTEC.SDK.EntityModel.Entities;
using Crestron.DeviceDrivers.EntityModel.Data;

namespace SOLNOTEC.SDK.EntityModel
{
    /// <summary>
    /// SOLNOTEC Capability Package - "SDK".
    /// 
    /// 
    ///              Capability Name / EntityName
    ///              -
    ///                  AdvancedMotorControls
    ///                      "jogTime" - number
    ///                      "jogTimeRange" - document
    ///                      "lockoutTime" - number
    ///                      "lockoutTimeRange" - document
    ///                      "maximumMovementTime" - number
    ///                      "movementTimeRange" - document
    ///                      "remoteSwitchType" - enum( "-", "Constant3w", "Constant2w", "Pulsed2w", "2wMaintained", "ConstantAgnostic", "PulsedAgnostic" )
    ///                      "setJogTime(long jogTime)" - void
    ///                      "setLockoutTime(long lockoutTime)" - void
    ///                      "setMaximumMovementTime(long maximumMovementTime)" - void
    ///                      "setRemoteSwitchType(SOLNOTECShadeAdvancedMotorControlsRemoteSwitchMode remoteSwitchType)" - void
    ///                  ErrorStatus
    ///                      "firmwareLoadError" - boolean
    ///                      "firmwareUpgradeInProgress" - boolean
    ///                      "latchedOvercurrent" - boolean
    ///                      "motorCommunicationError" - boolean
    ///                      "motorDriverOvercurrent" - boolean
    ///                      "motorDriverOvertemperature" - boolean
    ///                      "motorDriverOvervoltage" - boolean
    ///                      "motorDriverUndervoltage" - boolean
    ///                      "obstacleDetected" - boolean
    ///                      "overcurrentProtection" - boolean
    ///                      "thermalProtection" - boolean
    ///                      "torqueExceeded" - boolean
    ///                  LimitAutomaticAdjustment
    ///                      "findLimits()" - void
    ///                      "isFindingLimits" - boolean
    ///                  LimitJog
    ///                      "close()" - void
    ///                      "open()" - void
    ///                  LimitSettings
    ///                      "clearCloseLimit()" - void
    ///                      "clearOpenLimit()" - void
    ///                      "closeIgnoringLimit()" - void
    ///                      "isCloseLimitSet" - boolean
    ///                      "isOpenLimitSet" - boolean
    ///                      "openDirection" - enum( "Clockwise", "CounterClockwise" )
    ///                      "openIgnoringLimit()" - void
    ///                      "setCloseLimit()" - void
    ///                      "setOpenDirection(SOLNOTECShadeLimitSettingsDirection openDirection)" - void
    ///                      "setOpenLimit()" - void
    ///                      "stopLimit()" - void
    ///                  TiltLimitJog
    ///                      "tiltDown()" - void
    ///                      "tiltUp()" - void
    ///                  TiltLimitSettings
    ///                      "clearUpperLimit()" - void
    ///                      "isUpperLimitSet" - boolean
    ///                      "setUpperLimit()" - void
    ///                      "startTiltDown()" - void
    ///                      "startTiltUp()" - void
    ///                      "stopTilt()" - void
    ///                  TiltPosition
    ///                      "close()" - void
    ///                      "fullyOpenTiltAmount" - number
    ///                      "isFullyClosed" - boolean
    ///                      "isFullyOpen" - boolean
    ///                      "jogClosed()" - void
    ///                      "jogDown()" - void
    ///                      "jogOpen()" - void
    ///                      "jogUp()" - void
    ///                      "levelTransition" - document
    ///                      "open()" - void
    ///                      "position" - number
    ///                      "positionRange" - document
    ///                      "setPosition(double position)" - void
    ///                      "setTiltAmount(double tiltAmount)" - void
    ///                      "stop()" - void
    ///                      "supportsTiltAtAnyPosition" - boolean
    ///                      "tiltAmount" - number
    ///                      "tiltAmountRange" - document
    ///                      "tiltDown()" - void
    ///                      "tiltUp()" - void
    ///                  
    /// </summary>
    /// <remarks>
    /// This capability exposes the following entities, string constants can be found in <see cref="CPLLCSDKCapabilities.Entities"/>
    /// </remarks>
    public partial class CPLLCSDKCapabilities : IDisposable
    {
        #region AdvancedMotorControls

        /// <summary>
        /// Creates the properties and actions for motor timing and the remote switch setting. For
        /// each timing value, the range property is registered when either the value or its setter
        /// exists, so a setter-only entity still publishes a range. For example, hasSetJogTime true
        /// with hasJogTime false yields JogTimeRange and the SetJogTime action, but no JogTime
        /// property.
        /// </summary>
        private void RegisterAdvancedMotorControls(SOLNOTECShadeAdvancedMotorControls entity)
        {
            // Null-conditional call: when no console handler is attached the log line is skipped,
            // and registration goes on either way.
            onConsole?.Invoke(@"Capability: " + Name + @", registering entity: AdvancedMotorControls...");

            // The three range registrations come first, so each range already exists when the
            // value properties further down reference it by name.
            if (entity.hasJogTime || entity.hasSetJogTime)
            {
                // The range document is taken from the entity at registration time; later changes
                // reach clients only through UpdateAdvancedMotorControls.
                RegisterProperty(Entities.AdvancedMotorControls.JogTimeRange, entity.jogTimeRange);
            }
            if (entity.hasLockoutTime || entity.hasSetLockoutTime)
            {
                RegisterProperty(Entities.AdvancedMotorControls.LockoutTimeRange, entity.lockoutTimeRange);
            }
            // The range name here is MovementTimeRange rather than one built from
            // MaximumMovementTime. The value registered below refers to this same name, so both
            // places must change together.
            if (entity.hasMaximumMovementTime || entity.hasSetMaximumMovementTime)
            {
                RegisterProperty(Entities.AdvancedMotorControls.MovementTimeRange, entity.movementTimeRange);
            }
            if (entity.hasJogTime)
            {
                // Registers the value as a long and passes the range entity's name as the second
                // argument, linking JogTime to JogTimeRange. The remaining five parameters are
                // passed as null.
                RegisterProperty<long>(Entities.AdvancedMotorControls.JogTime, Entities.AdvancedMotorControls.JogTimeRange, null, null, null, null, null);
            }
            // Same pattern as JogTime: the value exists only if hasLockoutTime is set, while its
            // range may exist without it.
            if (entity.hasLockoutTime)
            {
                RegisterProperty<long>(Entities.AdvancedMotorControls.LockoutTime, Entities.AdvancedMotorControls.LockoutTimeRange, null, null, null, null, null);
            }
            if (entity.hasMaximumMovementTime)
            {
                RegisterProperty<long>(Entities.AdvancedMotorControls.MaximumMovementTime, Entities.AdvancedMotorControls.MovementTimeRange, null, null, null, null, null);
            }
            if (entity.hasRemoteSwitchType)
            {
                // The generic enum type limits the property to the members of the remote switch
                // mode enum.
                RegisterProperty<SOLNOTECShadeAdvancedMotorControlsRemoteSwitchMode>(Entities.AdvancedMotorControls.RemoteSwitchType);
            }
            // The lambda passes the raw action values straight to the entity's setter delegate. No
            // conversion or range check happens in this file, so any checking against JogTimeRange
            // has to happen in the delegate or beyond.
            if (entity.hasSetJogTime)
            {
                // Every action in this file passes null as the second argument. Because the call
                // uses ?.Invoke, the action does nothing when the flag is set but the delegate is
                // null.
                RegisterAction(Entities.AdvancedMotorControls.SetJogTime,
                    null,
                    (values) => entity.setJogTime?.Invoke(values));
            }
            if (entity.hasSetLockoutTime)
            {
                RegisterAction(Entities.AdvancedMotorControls.SetLockoutTime,
                    null,
                    (values) => entity.setLockoutTime?.Invoke(values));
            }
            if (entity.hasSetMaximumMovementTime)
            {
                RegisterAction(Entities.AdvancedMotorControls.SetMaximumMovementTime,
                    null,
                    (values) => entity.setMaximumMovementTime?.Invoke(values));
            }
            // Same forwarding pattern as the timing setters. Per the summary, the setter takes a
            // remote switch mode argument.
            if (entity.hasSetRemoteSwitchType)
            {
                RegisterAction(Entities.AdvancedMotorControls.SetRemoteSwitchType,
                    null,
                    (values) => entity.setRemoteSwitchType?.Invoke(values));
            }
        }

        /// <summary>
        /// Publishes current values for the property set that RegisterAdvancedMotorControls
        /// creates, using the same condition for each property. Actions hold no state, so none are
        /// touched here. Each value is written just before its range, whereas registration writes
        /// all ranges first.
        /// </summary>
        private void UpdateAdvancedMotorControls(SOLNOTECShadeAdvancedMotorControls entity)
        {
            onConsole?.Invoke(@"Capability: " + Name + @", updating entity: AdvancedMotorControls...");

            if (entity.hasJogTime)
            {
                UpdateProperty(Entities.AdvancedMotorControls.JogTime, entity.jogTime);
            }
            // The range is refreshed under the OR condition, so a setter-only entity keeps its
            // range current even though it has no value to report.
            if (entity.hasJogTime || entity.hasSetJogTime)
            {
                UpdateProperty(Entities.AdvancedMotorControls.JogTimeRange, entity.jogTimeRange);
            }
            if (entity.hasLockoutTime)
            {
                UpdateProperty(Entities.AdvancedMotorControls.LockoutTime, entity.lockoutTime);
            }
            if (entity.hasLockoutTime || entity.hasSetLockoutTime)
            {
                UpdateProperty(Entities.AdvancedMotorControls.LockoutTimeRange, entity.lockoutTimeRange);
            }
            if (entity.hasMaximumMovementTime)
            {
                UpdateProperty(Entities.AdvancedMotorControls.MaximumMovementTime, entity.maximumMovementTime);
            }
            if (entity.hasMaximumMovementTime || entity.hasSetMaximumMovementTime)
            {
                UpdateProperty(Entities.AdvancedMotorControls.MovementTimeRange, entity.movementTimeRange);
            }
            if (entity.hasRemoteSwitchType)
            {
                // The enum value is written as read from the entity; its allowed set is fixed by
                // the type used at registration.
                UpdateProperty(Entities.AdvancedMotorControls.RemoteSwitchType, entity.remoteSwitchType);
            }
        }
        #endregion

        #region ErrorStatus

        /// <summary>
        /// Registers one boolean property per fault flag the entity reports. The flags are
        /// independent of each other, so an entity with none of them set produces only the log
        /// line.
        /// </summary>
        private void RegisterErrorStatus(SOLNOTECShadeErrorStatus entity)
        {
            onConsole?.Invoke(@"Capability: " + Name + @", registering entity: ErrorStatus...");

            if (entity.hasFirmwareLoadError)
            {
                // Each fault property has no range or extra arguments, only its name and the bool
                // type.
                RegisterProperty<bool>(Entities.ErrorStatus.FirmwareLoadError);
            }
            if (entity.hasFirmwareUpgradeInProgress)
            {
                RegisterProperty<bool>(Entities.ErrorStatus.FirmwareUpgradeInProgress);
            }
            if (entity.hasLatchedOvercurrent)
            {
                RegisterProperty<bool>(Entities.ErrorStatus.LatchedOvercurrent);
            }
            if (entity.hasMotorCommunicationError)
            {
                RegisterProperty<bool>(Entities.ErrorStatus.MotorCommunicationError);
            }
            if (entity.hasMotorDriverOvercurrent)
            {
                RegisterProperty<bool>(Entities.ErrorStatus.MotorDriverOvercurrent);
            }
            if (entity.hasMotorDriverOvertemperature)
            {
                RegisterProperty<bool>(Entities.ErrorStatus.MotorDriverOvertemperature);
            }
            if (entity.hasMotorDriverOvervoltage)
            {
                RegisterProperty<bool>(Entities.ErrorStatus.MotorDriverOvervoltage);
            }
            if (entity.hasMotorDriverUndervoltage)
            {
                RegisterProperty<bool>(Entities.ErrorStatus.MotorDriverUndervoltage);
            }
            if (entity.hasObstacleDetected)
            {
                RegisterProperty<bool>(Entities.ErrorStatus.ObstacleDetected);
            }
            if (entity.hasOvercurrentProtection)
            {
                RegisterProperty<bool>(Entities.ErrorStatus.OvercurrentProtection);
            }
            if (entity.hasThermalProtection)
            {
                RegisterProperty<bool>(Entities.ErrorStatus.ThermalProtection);
            }
            if (entity.hasTorqueExceeded)
            {
                // This is the last fault flag; the order of these blocks affects only the order of
                // registration, not which properties exist.
                RegisterProperty<bool>(Entities.ErrorStatus.TorqueExceeded);
            }
        }

        /// <summary>
        /// Copies each reported fault flag into its property. Flags the entity lacks are skipped,
        /// so nothing is written to a name that registration did not create.
        /// </summary>
        private void UpdateErrorStatus(SOLNOTECShadeErrorStatus entity)
        {
            onConsole?.Invoke(@"Capability: " + Name + @", updating entity: ErrorStatus...");

            if (entity.hasFirmwareLoadError)
            {
                UpdateProperty(Entities.ErrorStatus.FirmwareLoadError, entity.firmwareLoadError);
            }
            if (entity.hasFirmwareUpgradeInProgress)
            {
                UpdateProperty(Entities.ErrorStatus.FirmwareUpgradeInProgress, entity.firmwareUpgradeInProgress);
            }
            if (entity.hasLatchedOvercurrent)
            {
                UpdateProperty(Entities.ErrorStatus.LatchedOvercurrent, entity.latchedOvercurrent);
            }
            if (entity.hasMotorCommunicationError)
            {
                UpdateProperty(Entities.ErrorStatus.MotorCommunicationError, entity.motorCommunicationError);
            }
            if (entity.hasMotorDriverOvercurrent)
            {
                UpdateProperty(Entities.ErrorStatus.MotorDriverOvercurrent, entity.motorDriverOvercurrent);
            }
            if (entity.hasMotorDriverOvertemperature)
            {
                UpdateProperty(Entities.ErrorStatus.MotorDriverOvertemperature, entity.motorDriverOvertemperature);
            }
            if (entity.hasMotorDriverOvervoltage)
            {
                UpdateProperty(Entities.ErrorStatus.MotorDriverOvervoltage, entity.motorDriverOvervoltage);
            }
            if (entity.hasMotorDriverUndervoltage)
            {
                UpdateProperty(Entities.ErrorStatus.MotorDriverUndervoltage, entity.motorDriverUndervoltage);
            }
            if (entity.hasObstacleDetected)
            {
                UpdateProperty(Entities.ErrorStatus.ObstacleDetected, entity.obstacleDetected);
            }
            if (entity.hasOvercurrentProtection)
            {
                UpdateProperty(Entities.ErrorStatus.OvercurrentProtection, entity.overcurrentProtection);
            }
            if (entity.hasThermalProtection)
            {
                UpdateProperty(Entities.ErrorStatus.ThermalProtection, entity.thermalProtection);
            }
            if (entity.hasTorqueExceeded)
            {
                // A flag that was registered earlier but is no longer reported by the entity is
                // simply not written, so its property keeps its last value.
                UpdateProperty(Entities.ErrorStatus.TorqueExceeded, entity.torqueExceeded);
            }
        }
        #endregion

        #region LimitAutomaticAdjustment

        /// <summary>
        /// Exposes the automatic limit search as a boolean busy flag plus one parameterless action.
        /// </summary>
        private void RegisterLimitAutomaticAdjustment(SOLNOTECShadeLimitAutomaticAdjustment entity)
        {
            onConsole?.Invoke(@"Capability: " + Name + @", registering entity: LimitAutomaticAdjustment...");

            if (entity.hasIsFindingLimits)
            {
                // The busy flag is the only state for this entity; Update writes it under the same
                // condition.
                RegisterProperty<bool>(Entities.LimitAutomaticAdjustment.IsFindingLimits);
            }
            if (entity.hasFindLimits)
            {
                // The lambda ignores the incoming values and calls findLimits with no arguments.
                RegisterAction(Entities.LimitAutomaticAdjustment.FindLimits,
                    null,
                    (values) => entity.findLimits?.Invoke());
            }
        }

        /// <summary>
        /// Only the busy flag has state to publish. Whatever findLimits changes shows up only when
        /// this method runs again with the refreshed entity.
        /// </summary>
        private void UpdateLimitAutomaticAdjustment(SOLNOTECShadeLimitAutomaticAdjustment entity)
        {
            onConsole?.Invoke(@"Capability: " + Name + @", updating entity: LimitAutomaticAdjustment...");

            if (entity.hasIsFindingLimits)
            {
                UpdateProperty(Entities.LimitAutomaticAdjustment.IsFindingLimits, entity.isFindingLimits);
            }
        }
        #endregion

        #region LimitJog

        /// <summary>
        /// Registers two parameterless jog actions; this entity has no properties at all.
        /// </summary>
        private void RegisterLimitJog(SOLNOTECShadeLimitJog entity)
        {
            onConsole?.Invoke(@"Capability: " + Name + @", registering entity: LimitJog...");

            // Both jog lambdas discard their values, so any arguments sent with the action are
            // lost.
            if (entity.hasClose)
            {
                RegisterAction(Entities.LimitJog.Close,
                    null,
                    (values) => entity.close?.Invoke());
            }
            if (entity.hasOpen)
            {
                RegisterAction(Entities.LimitJog.Open,
                    null,
                    (values) => entity.open?.Invoke());
            }
        }

        /// <summary>
        /// Only logs and returns. LimitJog registers actions only, so there is no property value to
        /// push, and calling it leaves all properties unchanged.
        /// </summary>
        private void UpdateLimitJog(SOLNOTECShadeLimitJog entity)
        {
            onConsole?.Invoke(@"Capability: " + Name + @", updating entity: LimitJog...");

        }
        #endregion

        #region LimitSettings

        /// <summary>
        /// Registers the limit state flags, the open-direction enum and the limit actions. Every
        /// action here ignores its values except SetOpenDirection, which forwards them because it
        /// takes a direction argument.
        /// </summary>
        private void RegisterLimitSettings(SOLNOTECShadeLimitSettings entity)
        {
            onConsole?.Invoke(@"Capability: " + Name + @", registering entity: LimitSettings...");

            if (entity.hasIsCloseLimitSet)
            {
                RegisterProperty<bool>(Entities.LimitSettings.IsCloseLimitSet);
            }
            if (entity.hasIsOpenLimitSet)
            {
                RegisterProperty<bool>(Entities.LimitSettings.IsOpenLimitSet);
            }
            if (entity.hasOpenDirection)
            {
                // The enum type limits the property to the direction enum's members, which the
                // summary lists as Clockwise and CounterClockwise.
                RegisterProperty<SOLNOTECShadeLimitSettingsDirection>(Entities.LimitSettings.OpenDirection);
            }
            if (entity.hasClearCloseLimit)
            {
                RegisterAction(Entities.LimitSettings.ClearCloseLimit,
                    null,
                    (values) => entity.clearCloseLimit?.Invoke());
            }
            if (entity.hasClearOpenLimit)
            {
                RegisterAction(Entities.LimitSettings.ClearOpenLimit,
                    null,
                    (values) => entity.clearOpenLimit?.Invoke());
            }
            // Per the summary, this action and openIgnoringLimit move the shade without the stored
            // limit; here they are forwarded like any other parameterless action.
            if (entity.hasCloseIgnoringLimit)
            {
                RegisterAction(Entities.LimitSettings.CloseIgnoringLimit,
                    null,
                    (values) => entity.closeIgnoringLimit?.Invoke());
            }
            if (entity.hasOpenIgnoringLimit)
            {
                RegisterAction(Entities.LimitSettings.OpenIgnoringLimit,
                    null,
                    (values) => entity.openIgnoringLimit?.Invoke());
            }
            if (entity.hasSetCloseLimit)
            {
                RegisterAction(Entities.LimitSettings.SetCloseLimit,
                    null,
                    (values) => entity.setCloseLimit?.Invoke());
            }
            // This is the only action in this entity that forwards its values, matching
            // setOpenDirection's direction parameter.
            if (entity.hasSetOpenDirection)
            {
                RegisterAction(Entities.LimitSettings.SetOpenDirection,
                    null,
                    (values) => entity.setOpenDirection?.Invoke(values));
            }
            if (entity.hasSetOpenLimit)
            {
                RegisterAction(Entities.LimitSettings.SetOpenLimit,
                    null,
                    (values) => entity.setOpenLimit?.Invoke());
            }
            if (entity.hasStopLimit)
            {
                RegisterAction(Entities.LimitSettings.StopLimit,
                    null,
                    (values) => entity.stopLimit?.Invoke());
            }
        }

        /// <summary>
        /// Pushes the two limit flags and the open direction. No action lambda in this file writes
        /// a property, so a change caused by an action, such as setting a limit, reaches clients
        /// only when this method is called again with the refreshed entity.
        /// </summary>
        private void UpdateLimitSettings(SOLNOTECShadeLimitSettings entity)
        {
            onConsole?.Invoke(@"Capability: " + Name + @", updating entity: LimitSettings...");

            if (entity.hasIsCloseLimitSet)
            {
                UpdateProperty(Entities.LimitSettings.IsCloseLimitSet, entity.isCloseLimitSet);
            }
            if (entity.hasIsOpenLimitSet)
            {
                UpdateProperty(Entities.LimitSettings.IsOpenLimitSet, entity.isOpenLimitSet);
            }
            if (entity.hasOpenDirection)
            {
                // The direction is written as the enum value, the same type used at registration.
                UpdateProperty(Entities.LimitSettings.OpenDirection, entity.openDirection);
            }
        }
        #endregion

        #region TiltLimitJog

        /// <summary>
        /// Registers the two parameterless tilt jog actions; like LimitJog, this entity has no
        /// properties.
        /// </summary>
        private void RegisterTiltLimitJog(SOLNOTECShadeTiltLimitJog entity)
        {
            onConsole?.Invoke(@"Capability: " + Name + @", registering entity: TiltLimitJog...");

            if (entity.hasTiltDown)
            {
                RegisterAction(Entities.TiltLimitJog.TiltDown,
                    null,
                    (values) => entity.tiltDown?.Invoke());
            }
            if (entity.hasTiltUp)
            {
                RegisterAction(Entities.TiltLimitJog.TiltUp,
                    null,
                    (values) => entity.tiltUp?.Invoke());
            }
        }

        /// <summary>
        /// Only logs, since TiltLimitJog has no properties to refresh.
        /// </summary>
        private void UpdateTiltLimitJog(SOLNOTECShadeTiltLimitJog entity)
        {
            onConsole?.Invoke(@"Capability: " + Name + @", updating entity: TiltLimitJog...");

        }
        #endregion

        #region TiltLimitSettings

        /// <summary>
        /// Registers the upper tilt limit flag and five parameterless actions for setting and
        /// clearing that limit and for starting and stopping tilt movement.
        /// </summary>
        private void RegisterTiltLimitSettings(SOLNOTECShadeTiltLimitSettings entity)
        {
            onConsole?.Invoke(@"Capability: " + Name + @", registering entity: TiltLimitSettings...");

            if (entity.hasIsUpperLimitSet)
            {
                RegisterProperty<bool>(Entities.TiltLimitSettings.IsUpperLimitSet);
            }
            if (entity.hasClearUpperLimit)
            {
                RegisterAction(Entities.TiltLimitSettings.ClearUpperLimit,
                    null,
                    (values) => entity.clearUpperLimit?.Invoke());
            }
            if (entity.hasSetUpperLimit)
            {
                RegisterAction(Entities.TiltLimitSettings.SetUpperLimit,
                    null,
                    (values) => entity.setUpperLimit?.Invoke());
            }
            if (entity.hasStartTiltDown)
            {
                RegisterAction(Entities.TiltLimitSettings.StartTiltDown,
                    null,
                    (values) => entity.startTiltDown?.Invoke());
            }
            if (entity.hasStartTiltUp)
            {
                RegisterAction(Entities.TiltLimitSettings.StartTiltUp,
                    null,
                    (values) => entity.startTiltUp?.Invoke());
            }
            // stopTilt is a separate action from the two start actions, and nothing in this file
            // tracks whether a tilt is running.
            if (entity.hasStopTilt)
            {
                RegisterAction(Entities.TiltLimitSettings.StopTilt,
                    null,
                    (values) => entity.stopTilt?.Invoke());
            }
        }

        /// <summary>
        /// Only the upper-limit flag carries state; the five actions are not touched here.
        /// </summary>
        private void UpdateTiltLimitSettings(SOLNOTECShadeTiltLimitSettings entity)
        {
            onConsole?.Invoke(@"Capability: " + Name + @", updating entity: TiltLimitSettings...");

            if (entity.hasIsUpperLimitSet)
            {
                // Written under the same flag used at registration, so the property always exists
                // when this runs after RegisterTiltLimitSettings.
                UpdateProperty(Entities.TiltLimitSettings.IsUpperLimitSet, entity.isUpperLimitSet);
            }
        }
        #endregion

        #region TiltPosition

        /// <summary>
        /// Registers position and tilt properties and their actions. Unlike the other entities, the
        /// two range properties are created through createRelativeRangeProperty. The value
        /// properties also get a fixed range of 0 to 1 from CreateRangeDataType.
        /// </summary>
        private void RegisterTiltPosition(SOLNOTECShadeTiltPosition entity)
        {
            onConsole?.Invoke(@"Capability: " + Name + @", registering entity: TiltPosition...");

            // The range is created when either the value or its setter exists, as in
            // AdvancedMotorControls, and before Position, which names it.
            if (entity.hasPosition || entity.hasSetPosition)
            {
                createRelativeRangeProperty(Entities.TiltPosition.PositionRange, entity.positionRange);
            }
            if (entity.hasTiltAmount || entity.hasSetTiltAmount)
            {
                createRelativeRangeProperty(Entities.TiltPosition.TiltAmountRange, entity.tiltAmountRange);
            }
            if (entity.hasFullyOpenTiltAmount)
            {
                // There is no range entity here; only the fixed bounds of 0 to 1 are passed
                // through the named range argument.
                RegisterProperty<double>(Entities.TiltPosition.FullyOpenTiltAmount, range: CreateRangeDataType(0d, 1d));
            }
            if (entity.hasIsFullyClosed)
            {
                RegisterProperty<bool>(Entities.TiltPosition.IsFullyClosed);
            }
            // IsFullyOpen and IsFullyClosed are registered as separate flags; nothing here derives
            // them from Position.
            if (entity.hasIsFullyOpen)
            {
                RegisterProperty<bool>(Entities.TiltPosition.IsFullyOpen);
            }
            if (entity.hasLevelTransition)
            {
                // Registered as a SOLNOTECLevelTransition document rather than a primitive, so
                // updates pass the whole object.
                RegisterProperty<SOLNOTECLevelTransition>(Entities.TiltPosition.LevelTransition);
            }
            if (entity.hasPosition)
            {
                // Here the range entity name is the third argument and the second is null, the
                // reverse of the slots used by the long properties in AdvancedMotorControls. The
                // named range argument adds bounds of 0 to 1, so a position of 0.5 lies mid-range.
                RegisterProperty<double>(Entities.TiltPosition.Position, null, Entities.TiltPosition.PositionRange, range: CreateRangeDataType(0d, 1d));
            }
            if (entity.hasSupportsTiltAtAnyPosition)
            {
                RegisterProperty<bool>(Entities.TiltPosition.SupportsTiltAtAnyPosition);
            }
            if (entity.hasTiltAmount)
            {
                // Same shape as Position: tied to TiltAmountRange and bounded to 0 through 1.
                RegisterProperty<double>(Entities.TiltPosition.TiltAmount, null, Entities.TiltPosition.TiltAmountRange, range: CreateRangeDataType(0d, 1d));
            }
            // Every action below except setPosition and setTiltAmount ignores its incoming values.
            if (entity.hasClose)
            {
                RegisterAction(Entities.TiltPosition.Close,
                    null,
                    (values) => entity.close?.Invoke());
            }
            if (entity.hasJogClosed)
            {
                RegisterAction(Entities.TiltPosition.JogClosed,
                    null,
                    (values) => entity.jogClosed?.Invoke());
            }
            if (entity.hasJogDown)
            {
                RegisterAction(Entities.TiltPosition.JogDown,
                    null,
                    (values) => entity.jogDown?.Invoke());
            }
            if (entity.hasJogOpen)
            {
                RegisterAction(Entities.TiltPosition.JogOpen,
                    null,
                    (values) => entity.jogOpen?.Invoke());
            }
            if (entity.hasJogUp)
            {
                RegisterAction(Entities.TiltPosition.JogUp,
                    null,
                    (values) => entity.jogUp?.Invoke());
            }
            if (entity.hasOpen)
            {
                RegisterAction(Entities.TiltPosition.Open,
                    null,
                    (values) => entity.open?.Invoke());
            }
            // Forwards the values unchanged; nothing here clamps them to the 0 to 1 range declared
            // on Position.
            if (entity.hasSetPosition)
            {
                RegisterAction(Entities.TiltPosition.SetPosition,
                    null,
                    (values) => entity.setPosition?.Invoke(values));
            }
            // Also forwarded unchanged, with no check against TiltAmountRange or the fixed bounds.
            if (entity.hasSetTiltAmount)
            {
                RegisterAction(Entities.TiltPosition.SetTiltAmount,
                    null,
                    (values) => entity.setTiltAmount?.Invoke(values));
            }
            if (entity.hasStop)
            {
                RegisterAction(Entities.TiltPosition.Stop,
                    null,
                    (values) => entity.stop?.Invoke());
            }
            // TiltPosition registers its own tiltDown and tiltUp, apart from those of
            // TiltLimitJog; they use different entity name constants.
            if (entity.hasTiltDown)
            {
                RegisterAction(Entities.TiltPosition.TiltDown,
                    null,
                    (values) => entity.tiltDown?.Invoke());
            }
            if (entity.hasTiltUp)
            {
                RegisterAction(Entities.TiltPosition.TiltUp,
                    null,
                    (values) => entity.tiltUp?.Invoke());
            }
        }

        /// <summary>
        /// Publishes each stateful property under the same conditions used at registration. The
        /// ranges are rewritten through UpdateProperty even though they were created with
        /// createRelativeRangeProperty.
        /// </summary>
        private void UpdateTiltPosition(SOLNOTECShadeTiltPosition entity)
        {
            onConsole?.Invoke(@"Capability: " + Name + @", updating entity: TiltPosition...");

            if (entity.hasFullyOpenTiltAmount)
            {
                UpdateProperty(Entities.TiltPosition.FullyOpenTiltAmount, entity.fullyOpenTiltAmount);
            }
            if (entity.hasIsFullyClosed)
            {
                UpdateProperty(Entities.TiltPosition.IsFullyClosed, entity.isFullyClosed);
            }
            if (entity.hasIsFullyOpen)
            {
                UpdateProperty(Entities.TiltPosition.IsFullyOpen, entity.isFullyOpen);
            }
            if (entity.hasLevelTransition)
            {
                // The whole transition object is written each time hasLevelTransition is set.
                UpdateProperty(Entities.TiltPosition.LevelTransition, entity.levelTransition);
            }
            if (entity.hasPosition)
            {
                UpdateProperty(Entities.TiltPosition.Position, entity.position);
            }
            // The OR condition mirrors registration, so a setter-only entity still refreshes
            // PositionRange.
            if (entity.hasPosition || entity.hasSetPosition)
            {
                UpdateProperty(Entities.TiltPosition.PositionRange, entity.positionRange);
            }
            if (entity.hasSupportsTiltAtAnyPosition)
            {
                UpdateProperty(Entities.TiltPosition.SupportsTiltAtAnyPosition, entity.supportsTiltAtAnyPosition);
            }
            if (entity.hasTiltAmount)
            {
                UpdateProperty(Entities.TiltPosition.TiltAmount, entity.tiltAmount);
            }
            // The same mirroring applies to TiltAmountRange, so a tilt setter without a reported
            // amount still keeps its range current.
            if (entity.hasTiltAmount || entity.hasSetTiltAmount)
            {
                UpdateProperty(Entities.TiltPosition.TiltAmountRange, entity.tiltAmountRange);
            }
        }
        #endregion
    }
}
