/*
 * Registers and refreshes driver capabilities for ping device monitoring, power banks and their
 * container, power faults, PoE ports, the platform Ethernet, pairing and wireless controllers, and
 * pools. Each entity has a RegisterCapabilities method that checks the model's has* flags and
 * declares ranges, properties, child lists and commands, and an UpdateValues method that writes
 * current values under the same keys and the same flags. Command handlers are methods on a holder
 * object c, created per registration, which keeps the entity reference for when a command arrives.
 * Parameter-declaring actions are created once, kept in CachedCommandActions and passed again on
 * later registrations.
 */
namespace SOLNOTEC.SDK.EntityModel {
    /// <summary>
    /// Provides a base set of capabilities that can be associated with a class.
    /// </summary>
    public partial class CPLLCSDKCapabilities : System.IDisposable {
        /// <summary>
        /// Populate the available 'private' class for 'SOLNOTECPingDeviceMonitoring' entity.
        /// </summary>
        private void RegisterCapabilities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPingDeviceMonitoring pingDeviceMonitoring) {
            {
                // Assign parameters to local scope to access inside lambda expressions when required.
                CPLLCSDKCapabilities.PingDeviceMonitoringCommands c = new CPLLCSDKCapabilities.PingDeviceMonitoringCommands();
                // c stores the entity and this capabilities object, and its methods become the
                // command handlers below, so each handler reaches this particular
                // pingDeviceMonitoring.
                c.pingDeviceMonitoring = pingDeviceMonitoring;
                c.capabilities = this;
                // Logs through onConsole, which is skipped when null. Every method here builds
                // this line from the same leading fragment, Name and a fragment of its own.
                onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638802258));
                // A range is registered when either the value or its setter exists, so a device
                // that has only the set command still gets a range.
                if (c.pingDeviceMonitoring.hasPingDelay || c.pingDeviceMonitoring.hasSetPingDelay) {
                    this.RegisterRange(ac.ji(-1638797456), c.pingDeviceMonitoring.pingDelayRange);
                }

                if (c.pingDeviceMonitoring.hasPingInterval || c.pingDeviceMonitoring.hasSetPingInterval) {
                    this.RegisterRange(ac.ji(-1638797670), c.pingDeviceMonitoring.pingIntervalRange);
                }

                if (c.pingDeviceMonitoring.hasPingRetries || c.pingDeviceMonitoring.hasSetPingRetries) {
                    this.RegisterRange(ac.ji(-1638797623), c.pingDeviceMonitoring.pingRetriesRange);
                }

                if (c.pingDeviceMonitoring.hasPingTimeout || c.pingDeviceMonitoring.hasSetPingTimeout) {
                    this.RegisterRange(ac.ji(-1638797821), c.pingDeviceMonitoring.pingTimeoutRange);
                }

                if (c.pingDeviceMonitoring.hasRebootAttempts || c.pingDeviceMonitoring.hasSetRebootAttempts) {
                    this.RegisterRange(ac.ji(-1638797777), c.pingDeviceMonitoring.rebootAttemptsRange);
                }

                if (c.pingDeviceMonitoring.hasFailedPingAttempts) {
                    // These count values get a range built from 0 and a null second bound rather
                    // than a range supplied by the model.
                    this.RegisterProperty<long>(ac.ji(-1638802220), null, null, null, null, null, CreateRange(new double?(0d), default(double?)));
                }

                if (c.pingDeviceMonitoring.hasIsEnabled) {
                    this.RegisterProperty<bool>(ac.ji(-1638802430), null, null, null, null, null, null);
                }

                if (c.pingDeviceMonitoring.hasNumberOfTargetsSupported) {
                    this.RegisterProperty<long>(ac.ji(-1638802391), null, null, null, null, null, CreateRange(new double?(0d), default(double?)));
                }

                if (c.pingDeviceMonitoring.hasPingDelay) {
                    // The second argument reuses the key given to RegisterRange for the delay
                    // range. hasPingDelay alone always triggers that registration above, so the
                    // key is registered before this property.
                    this.RegisterProperty<long>(ac.ji(-1638802339), ac.ji(-1638797456), null, null, ac.ji(-1638800233), null, null);
                }

                if (c.pingDeviceMonitoring.hasPingInterval) {
                    // Delay and interval pass the same fifth argument; timeout and the power bank
                    // cycle delay share another one.
                    this.RegisterProperty<long>(ac.ji(-1638802560), ac.ji(-1638797670), null, null, ac.ji(-1638800233), null, null);
                }

                if (c.pingDeviceMonitoring.hasPingRetries) {
                    // Retries, like reboot attempts, reuse their range key as the second argument
                    // but pass null in fifth place.
                    this.RegisterProperty<long>(ac.ji(-1638802520), ac.ji(-1638797623), null, null, null, null, null);
                }

                if (c.pingDeviceMonitoring.hasPingTargets) {
                    // Ping targets are a list of strings with no range key.
                    this.RegisterProperty<System.Collections.Generic.List<string>>(ac.ji(-1638802479), null, null, null, null, null, null);
                }

                if (c.pingDeviceMonitoring.hasPingTimeout) {
                    this.RegisterProperty<long>(ac.ji(-1638802442), ac.ji(-1638797821), null, null, ac.ji(-1638815579), null, null);
                }

                if (c.pingDeviceMonitoring.hasRebootAttempts) {
                    this.RegisterProperty<long>(ac.ji(-1638802657), ac.ji(-1638797777), null, null, null, null, null);
                }

                if (c.pingDeviceMonitoring.hasRebootMode) {
                    // Reboot mode is an enum property with every optional argument null.
                    this.RegisterProperty<SOLNOTEC.BaseClass.EntityModel.SOLNOTECPingDeviceMonitoringPingTargetRebootMode>(ac.ji(-1638802615), null, null, null, null, null, null);
                }

                if (c.pingDeviceMonitoring.hasClearPingTargets) {
                    // Parameterless commands pass null where the setters pass a
                    // parameter-declaring action; the handler still receives the value dictionary.
                    this.RegisterCommand(ac.ji(-1638802577), null, new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.ClearPingTargets));
                }

                if (c.pingDeviceMonitoring.hasDisable) {
                    this.RegisterCommand(ac.ji(-1638802789), null, new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.Disable));
                }

                if (c.pingDeviceMonitoring.hasEnable) {
                    this.RegisterCommand(ac.ji(-1638802756), null, new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.Enable));
                }

                if (c.pingDeviceMonitoring.hasSetPingDelay) {
                    // The action is created on the first registration and stored back into
                    // CachedCommandActions, so later registrations reuse that delegate instead of
                    // allocating one. The handler c.SetPingDelay stays specific to this entity.
                    this.RegisterCommand(ac.ji(-1638802722), CachedCommandActions.SetPingDelayAction ?? (CachedCommandActions.SetPingDelayAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetPingDelay)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetPingDelay));
                }

                if (c.pingDeviceMonitoring.hasSetPingInterval) {
                    this.RegisterCommand(ac.ji(-1638802938), CachedCommandActions.SetPingIntervalAction ?? (CachedCommandActions.SetPingIntervalAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetPingInterval)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetPingInterval));
                }

                if (c.pingDeviceMonitoring.hasSetPingRetries) {
                    this.RegisterCommand(ac.ji(-1638802893), CachedCommandActions.SetPingRetriesAction ?? (CachedCommandActions.SetPingRetriesAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetPingRetries)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetPingRetries));
                }

                if (c.pingDeviceMonitoring.hasSetPingTargets) {
                    // The targets setter follows the same cache pattern. Each setter has its own
                    // field, so no two commands share an action.
                    this.RegisterCommand(ac.ji(-1638802851), CachedCommandActions.SetPingTargetsAction ?? (CachedCommandActions.SetPingTargetsAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetPingTargets)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetPingTargets));
                }

                if (c.pingDeviceMonitoring.hasSetPingTimeout) {
                    this.RegisterCommand(ac.ji(-1638803065), CachedCommandActions.SetPingTimeoutAction ?? (CachedCommandActions.SetPingTimeoutAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetPingTimeout)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetPingTimeout));
                }

                if (c.pingDeviceMonitoring.hasSetRebootAttempts) {
                    this.RegisterCommand(ac.ji(-1638803023), CachedCommandActions.SetRebootAttemptsAction ?? (CachedCommandActions.SetRebootAttemptsAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetRebootAttempts)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetRebootAttempts));
                }

                if (c.pingDeviceMonitoring.hasSetRebootMode) {
                    this.RegisterCommand(ac.ji(-1638802980), CachedCommandActions.SetRebootModeAction ?? (CachedCommandActions.SetRebootModeAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetRebootMode)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetRebootMode));
                }
            }
        }

        /// <summary>
        /// Populate the 'SOLNOTECPingDeviceMonitoring' entity values.
        /// </summary>
        private void UpdateValues(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPingDeviceMonitoring pingDeviceMonitoring) {
            // Each value is written only when its own flag is set and is followed by its range
            // when the value or its setter exists, matching the conditions used at registration.
            onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638803193));
            if (pingDeviceMonitoring.hasFailedPingAttempts) {
                // Written as long, the type the property was registered with.
                this.UpdateProperty<long>(ac.ji(-1638802220), pingDeviceMonitoring.failedPingAttempts);
            }

            if (pingDeviceMonitoring.hasIsEnabled) {
                this.UpdateProperty<bool>(ac.ji(-1638802430), pingDeviceMonitoring.isEnabled);
            }

            if (pingDeviceMonitoring.hasNumberOfTargetsSupported) {
                this.UpdateProperty<long>(ac.ji(-1638802391), pingDeviceMonitoring.numberOfTargetsSupported);
            }

            if (pingDeviceMonitoring.hasPingDelay) {
                this.UpdateProperty<long>(ac.ji(-1638802339), pingDeviceMonitoring.pingDelay);
            }

            // Uses the same OR as registration, so a range declared only because of a setter is
            // refreshed too; with neither flag set, no range is written.
            if (pingDeviceMonitoring.hasPingDelay || pingDeviceMonitoring.hasSetPingDelay) {
                this.UpdateRange(ac.ji(-1638797456), pingDeviceMonitoring.pingDelayRange);
            }

            if (pingDeviceMonitoring.hasPingInterval) {
                this.UpdateProperty<long>(ac.ji(-1638802560), pingDeviceMonitoring.pingInterval);
            }

            if (pingDeviceMonitoring.hasPingInterval || pingDeviceMonitoring.hasSetPingInterval) {
                this.UpdateRange(ac.ji(-1638797670), pingDeviceMonitoring.pingIntervalRange);
            }

            if (pingDeviceMonitoring.hasPingRetries) {
                this.UpdateProperty<long>(ac.ji(-1638802520), pingDeviceMonitoring.pingRetries);
            }

            if (pingDeviceMonitoring.hasPingRetries || pingDeviceMonitoring.hasSetPingRetries) {
                this.UpdateRange(ac.ji(-1638797623), pingDeviceMonitoring.pingRetriesRange);
            }

            if (pingDeviceMonitoring.hasPingTargets) {
                // Targets have no range, so only the property is written.
                this.UpdateProperty<System.Collections.Generic.List<string>>(ac.ji(-1638802479), pingDeviceMonitoring.pingTargets);
            }

            if (pingDeviceMonitoring.hasPingTimeout) {
                this.UpdateProperty<long>(ac.ji(-1638802442), pingDeviceMonitoring.pingTimeout);
            }

            if (pingDeviceMonitoring.hasPingTimeout || pingDeviceMonitoring.hasSetPingTimeout) {
                this.UpdateRange(ac.ji(-1638797821), pingDeviceMonitoring.pingTimeoutRange);
            }

            if (pingDeviceMonitoring.hasRebootAttempts) {
                this.UpdateProperty<long>(ac.ji(-1638802657), pingDeviceMonitoring.rebootAttempts);
            }

            if (pingDeviceMonitoring.hasRebootAttempts || pingDeviceMonitoring.hasSetRebootAttempts) {
                this.UpdateRange(ac.ji(-1638797777), pingDeviceMonitoring.rebootAttemptsRange);
            }

            if (pingDeviceMonitoring.hasRebootMode) {
                // Reboot mode has no range to refresh.
                this.UpdateProperty<SOLNOTEC.BaseClass.EntityModel.SOLNOTECPingDeviceMonitoringPingTargetRebootMode>(ac.ji(-1638802615), pingDeviceMonitoring.rebootMode);
            }
        }

        /// <summary>
        /// Populate the available 'private' class for 'SOLNOTECPowerBank' entity.
        /// </summary>
        private void RegisterCapabilities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPowerBank powerBank) {
            {
                // Assign parameters to local scope to access inside lambda expressions when required.
                CPLLCSDKCapabilities.PowerBankCommands c = new CPLLCSDKCapabilities.PowerBankCommands();
                // The holder gets the power bank and this object; its CyclePower, Off, On,
                // SetControlMode, SetCyclePowerDelay and Toggle methods become handlers.
                c.powerBank = powerBank;
                c.capabilities = this;
                onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638803160));
                // The range is registered when cyclePowerDelay or its setter exists, as with the
                // ping values.
                if (c.powerBank.hasCyclePowerDelay || c.powerBank.hasSetCyclePowerDelay) {
                    this.RegisterRange(ac.ji(-1638797732), c.powerBank.cyclePowerDelayRange);
                }

                if (c.powerBank.hasControlMode) {
                    this.RegisterProperty<SOLNOTEC.BaseClass.EntityModel.SOLNOTECPowerBankControlMode>(ac.ji(-1638803131), null, null, null, null, null, null);
                }

                if (c.powerBank.hasCyclePowerDelay) {
                    // Cycle power delay is a double, unlike the long ping values, and reuses its
                    // range key as the second argument.
                    this.RegisterProperty<double>(ac.ji(-1638803103), ac.ji(-1638797732), null, null, ac.ji(-1638815579), null, null);
                }

                if (c.powerBank.hasIsOn) {
                    this.RegisterProperty<bool>(ac.ji(-1638803327), null, null, null, null, null, null);
                }

                if (c.powerBank.hasNumberOfLoads) {
                    // The number of loads is a long with no range.
                    this.RegisterProperty<long>(ac.ji(-1638803308), null, null, null, null, null, null);
                }

                if (c.powerBank.hasCyclePower) {
                    // CyclePower, Off, On and Toggle take no parameters, so each passes null as
                    // the action.
                    this.RegisterCommand(ac.ji(-1638803278), null, new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.CyclePower));
                }

                if (c.powerBank.hasOff) {
                    this.RegisterCommand(ac.ji(-1638803249), null, new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.Off));
                }

                if (c.powerBank.hasOn) {
                    this.RegisterCommand(ac.ji(-1638803229), null, new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.On));
                }

                if (c.powerBank.hasSetControlMode) {
                    // The control mode and cycle delay setters each use their own cached action
                    // field.
                    this.RegisterCommand(ac.ji(-1638803212), CachedCommandActions.SetControlModeAction ?? (CachedCommandActions.SetControlModeAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetControlMode)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetControlMode));
                }

                if (c.powerBank.hasSetCyclePowerDelay) {
                    this.RegisterCommand(ac.ji(-1638803435), CachedCommandActions.SetCyclePowerDelayAction ?? (CachedCommandActions.SetCyclePowerDelayAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetCyclePowerDelay)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetCyclePowerDelay));
                }

                if (c.powerBank.hasToggle) {
                    this.RegisterCommand(ac.ji(-1638803402), null, new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.Toggle));
                }
            }
        }

        /// <summary>
        /// Populate the 'SOLNOTECPowerBank' entity values.
        /// </summary>
        private void UpdateValues(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPowerBank powerBank) {
            // Writes control mode, cycle power delay and its range, on state and load count under
            // the registration flags.
            onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638803377));
            if (powerBank.hasControlMode) {
                this.UpdateProperty<SOLNOTEC.BaseClass.EntityModel.SOLNOTECPowerBankControlMode>(ac.ji(-1638803131), powerBank.controlMode);
            }

            if (powerBank.hasCyclePowerDelay) {
                this.UpdateProperty<double>(ac.ji(-1638803103), powerBank.cyclePowerDelay);
            }

            // The range refresh follows the same OR condition as its registration.
            if (powerBank.hasCyclePowerDelay || powerBank.hasSetCyclePowerDelay) {
                this.UpdateRange(ac.ji(-1638797732), powerBank.cyclePowerDelayRange);
            }

            if (powerBank.hasIsOn) {
                this.UpdateProperty<bool>(ac.ji(-1638803327), powerBank.isOn);
            }

            if (powerBank.hasNumberOfLoads) {
                this.UpdateProperty<long>(ac.ji(-1638803308), powerBank.numberOfLoads);
            }
        }

        /// <summary>
        /// Populate the available 'private' class for 'SOLNOTECPowerBankContainer' entity.
        /// </summary>
        private void RegisterCapabilities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPowerBankContainer powerBankContainer) {
            {
                // Assign parameters to local scope to access inside lambda expressions when required.
                CPLLCSDKCapabilities.PowerBankContainerCommands c = new CPLLCSDKCapabilities.PowerBankContainerCommands();
                // The holder gets the container and this object; only SetPowerOnSequence is bound
                // from it.
                c.powerBankContainer = powerBankContainer;
                c.capabilities = this;
                onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638803353));
                if (c.powerBankContainer.hasBanks) {
                    // Banks are registered as children from the model's list rather than as a
                    // property.
                    this.RegisterChildren(ac.ji(-1638914165), c.powerBankContainer.banks);
                }

                if (c.powerBankContainer.hasPowerOnSequence) {
                    // The power-on sequence is a list of strings; setting it goes through the
                    // cached SetPowerOnSequence action below.
                    this.RegisterProperty<System.Collections.Generic.List<string>>(ac.ji(-1638914136), null, null, null, null, null, null);
                }

                if (c.powerBankContainer.hasSetPowerOnSequence) {
                    this.RegisterCommand(ac.ji(-1638914093), CachedCommandActions.SetPowerOnSequenceAction ?? (CachedCommandActions.SetPowerOnSequenceAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetPowerOnSequence)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetPowerOnSequence));
                }
            }
        }

        /// <summary>
        /// Populate the 'SOLNOTECPowerBankContainer' entity values.
        /// </summary>
        private void UpdateValues(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPowerBankContainer powerBankContainer) {
            onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638914049));
            if (powerBankContainer.hasBanks) {
                // UpdateChildren under the key used by RegisterChildren refreshes the bank list.
                this.UpdateChildren(ac.ji(-1638914165), powerBankContainer.banks);
            }

            if (powerBankContainer.hasPowerOnSequence) {
                this.UpdateProperty<System.Collections.Generic.List<string>>(ac.ji(-1638914136), powerBankContainer.powerOnSequence);
            }
        }

        /// <summary>
        /// Populate the available 'private' class for 'SOLNOTECPowerFaults' entity.
        /// </summary>
        private void RegisterCapabilities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPowerFaults powerFaults) {
            {
                // Assign parameters to local scope to access inside lambda expressions when required.
                CPLLCSDKCapabilities.PowerFaultsCommands c = new CPLLCSDKCapabilities.PowerFaultsCommands();
                // The holder serves the five threshold setters; the fault flags have no commands.
                c.powerFaults = powerFaults;
                c.capabilities = this;
                onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638914274));
                if (c.powerFaults.hasIsDisabledByFault) {
                    // Each fault state is a bool property with no range or other arguments.
                    this.RegisterProperty<bool>(ac.ji(-1638914243), null, null, null, null, null, null);
                }

                if (c.powerFaults.hasIsHighDcOffset) {
                    this.RegisterProperty<bool>(ac.ji(-1638914207), null, null, null, null, null, null);
                }

                if (c.powerFaults.hasIsOverCurrent) {
                    this.RegisterProperty<bool>(ac.ji(-1638914432), null, null, null, null, null, null);
                }

                if (c.powerFaults.hasIsOverHumidity) {
                    this.RegisterProperty<bool>(ac.ji(-1638914400), null, null, null, null, null, null);
                }

                if (c.powerFaults.hasIsOverTemperature) {
                    this.RegisterProperty<bool>(ac.ji(-1638914365), null, null, null, null, null, null);
                }

                if (c.powerFaults.hasIsOverVoltage) {
                    this.RegisterProperty<bool>(ac.ji(-1638914329), null, null, null, null, null, null);
                }

                if (c.powerFaults.hasIsUnderVoltage) {
                    this.RegisterProperty<bool>(ac.ji(-1638914553), null, null, null, null, null, null);
                }

                if (c.powerFaults.hasOverCurrentThreshold) {
                    // Thresholds are doubles with a fifth argument. Over and under voltage pass
                    // the same one, and the other thresholds each pass their own.
                    this.RegisterProperty<double>(ac.ji(-1638914522), null, null, null, ac.ji(-1638810919), null, null);
                }

                if (c.powerFaults.hasOverHumidityThreshold) {
                    this.RegisterProperty<double>(ac.ji(-1638914481), null, null, null, ac.ji(-1638845232), null, null);
                }

                if (c.powerFaults.hasOverTemperatureThreshold) {
                    this.RegisterProperty<double>(ac.ji(-1638914441), null, null, null, ac.ji(-1638845125), null, null);
                }

                if (c.powerFaults.hasOverVoltageThreshold) {
                    this.RegisterProperty<double>(ac.ji(-1638914656), null, null, null, ac.ji(-1638810962), null, null);
                }

                if (c.powerFaults.hasUnderVoltageThreshold) {
                    this.RegisterProperty<double>(ac.ji(-1638914615), null, null, null, ac.ji(-1638810962), null, null);
                }

                if (c.powerFaults.hasSetOverCurrentThreshold) {
                    // Each threshold setter uses its own cached action field.
                    this.RegisterCommand(ac.ji(-1638914575), CachedCommandActions.SetOverCurrentThresholdAction ?? (CachedCommandActions.SetOverCurrentThresholdAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetOverCurrentThreshold)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetOverCurrentThreshold));
                }

                if (c.powerFaults.hasSetOverHumidityThreshold) {
                    this.RegisterCommand(ac.ji(-1638914789), CachedCommandActions.SetOverHumidityThresholdAction ?? (CachedCommandActions.SetOverHumidityThresholdAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetOverHumidityThreshold)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetOverHumidityThreshold));
                }

                if (c.powerFaults.hasSetOverTemperatureThreshold) {
                    this.RegisterCommand(ac.ji(-1638914748), CachedCommandActions.SetOverTemperatureThresholdAction ?? (CachedCommandActions.SetOverTemperatureThresholdAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetOverTemperatureThreshold)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetOverTemperatureThreshold));
                }

                if (c.powerFaults.hasSetOverVoltageThreshold) {
                    this.RegisterCommand(ac.ji(-1638914702), CachedCommandActions.SetOverVoltageThresholdAction ?? (CachedCommandActions.SetOverVoltageThresholdAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetOverVoltageThreshold)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetOverVoltageThreshold));
                }

                if (c.powerFaults.hasSetUnderVoltageThreshold) {
                    this.RegisterCommand(ac.ji(-1638914916), CachedCommandActions.SetUnderVoltageThresholdAction ?? (CachedCommandActions.SetUnderVoltageThresholdAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetUnderVoltageThreshold)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetUnderVoltageThreshold));
                }
            }
        }

        /// <summary>
        /// Populate the 'SOLNOTECPowerFaults' entity values.
        /// </summary>
        private void UpdateValues(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPowerFaults powerFaults) {
            // Writes the seven fault flags and five thresholds under the flags used at
            // registration; no ranges are involved.
            onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638914871));
            if (powerFaults.hasIsDisabledByFault) {
                this.UpdateProperty<bool>(ac.ji(-1638914243), powerFaults.isDisabledByFault);
            }

            if (powerFaults.hasIsHighDcOffset) {
                this.UpdateProperty<bool>(ac.ji(-1638914207), powerFaults.isHighDcOffset);
            }

            if (powerFaults.hasIsOverCurrent) {
                this.UpdateProperty<bool>(ac.ji(-1638914432), powerFaults.isOverCurrent);
            }

            if (powerFaults.hasIsOverHumidity) {
                this.UpdateProperty<bool>(ac.ji(-1638914400), powerFaults.isOverHumidity);
            }

            if (powerFaults.hasIsOverTemperature) {
                this.UpdateProperty<bool>(ac.ji(-1638914365), powerFaults.isOverTemperature);
            }

            if (powerFaults.hasIsOverVoltage) {
                this.UpdateProperty<bool>(ac.ji(-1638914329), powerFaults.isOverVoltage);
            }

            if (powerFaults.hasIsUnderVoltage) {
                this.UpdateProperty<bool>(ac.ji(-1638914553), powerFaults.isUnderVoltage);
            }

            if (powerFaults.hasOverCurrentThreshold) {
                this.UpdateProperty<double>(ac.ji(-1638914522), powerFaults.overCurrentThreshold);
            }

            if (powerFaults.hasOverHumidityThreshold) {
                this.UpdateProperty<double>(ac.ji(-1638914481), powerFaults.overHumidityThreshold);
            }

            if (powerFaults.hasOverTemperatureThreshold) {
                this.UpdateProperty<double>(ac.ji(-1638914441), powerFaults.overTemperatureThreshold);
            }

            if (powerFaults.hasOverVoltageThreshold) {
                this.UpdateProperty<double>(ac.ji(-1638914656), powerFaults.overVoltageThreshold);
            }

            if (powerFaults.hasUnderVoltageThreshold) {
                this.UpdateProperty<double>(ac.ji(-1638914615), powerFaults.underVoltageThreshold);
            }
        }

        /// <summary>
        /// Populate the available 'private' class for 'SOLNOTECPowerOverEthernetPort' entity.
        /// </summary>
        private void RegisterCapabilities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPowerOverEthernetPort powerOverEthernetPort) {
            // PoE ports have no commands, so no holder is created and only three properties are
            // declared.
            onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638914845));
            if (powerOverEthernetPort.hasDeviceAttached) {
                this.RegisterProperty<SOLNOTEC.BaseClass.EntityModel.SOLNOTECPowerOverEthernetPortAttachmentStatus>(ac.ji(-1638915064), null, null, null, null, null, null);
            }

            if (powerOverEthernetPort.hasEffectivePowerAllocation) {
                // Power allocation is a double with a fifth argument; power class is a long
                // without one.
                this.RegisterProperty<double>(ac.ji(-1638915019), null, null, null, ac.ji(-1638810884), null, null);
            }

            if (powerOverEthernetPort.hasPowerClass) {
                this.RegisterProperty<long>(ac.ji(-1638914968), null, null, null, null, null, null);
            }
        }

        /// <summary>
        /// Populate the 'SOLNOTECPowerOverEthernetPort' entity values.
        /// </summary>
        private void UpdateValues(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPowerOverEthernetPort powerOverEthernetPort) {
            // Writes attachment status, allocation and power class under the registration flags.
            onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638915183));
            if (powerOverEthernetPort.hasDeviceAttached) {
                this.UpdateProperty<SOLNOTEC.BaseClass.EntityModel.SOLNOTECPowerOverEthernetPortAttachmentStatus>(ac.ji(-1638915064), powerOverEthernetPort.deviceAttached);
            }

            if (powerOverEthernetPort.hasEffectivePowerAllocation) {
                this.UpdateProperty<double>(ac.ji(-1638915019), powerOverEthernetPort.effectivePowerAllocation);
            }

            if (powerOverEthernetPort.hasPowerClass) {
                this.UpdateProperty<long>(ac.ji(-1638914968), powerOverEthernetPort.powerClass);
            }
        }

        /// <summary>
        /// Populate the available 'private' class for 'SOLNOTECPlatformEthernetController' entity.
        /// </summary>
        private void RegisterCapabilities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPlatformEthernetController platformEthernetController) {
            {
                // Assign parameters to local scope to access inside lambda expressions when required.
                CPLLCSDKCapabilities.PlatformEthernetControllerCommands c = new CPLLCSDKCapabilities.PlatformEthernetControllerCommands();
                // Only the entity is assigned to this holder, whereas the ping and power holders
                // also receive this object.
                c.platformEthernetController = platformEthernetController;
                onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638915147));
                if (c.platformEthernetController.hasAddDevice) {
                    // The add and remove commands use Ethernet-specific cached actions.
                    this.RegisterCommand(ac.ji(-1638915103), CachedCommandActions.EthernetAddDeviceAction ?? (CachedCommandActions.EthernetAddDeviceAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnEthernetAddDevice)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.AddDevice));
                }

                if (c.platformEthernetController.hasRemoveDevice) {
                    this.RegisterCommand(ac.ji(-1638915318), CachedCommandActions.EthernetRemoveDeviceAction ?? (CachedCommandActions.EthernetRemoveDeviceAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnEthernetRemoveDevice)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.RemoveDevice));
                }
            }
        }

        /// <summary>
        /// Populate the 'SOLNOTECPlatformEthernetController' entity values.
        /// </summary>
        private void UpdateValues(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPlatformEthernetController platformEthernetController) {
            // This controller registers only commands, so nothing is written beyond the log line.
            onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638915272));
        }

        /// <summary>
        /// Populate the available 'private' class for 'SOLNOTECPlatformPairing' entity.
        /// </summary>
        private void RegisterCapabilities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPlatformPairing platformPairing) {
            {
                // Assign parameters to local scope to access inside lambda expressions when required.
                CPLLCSDKCapabilities.PlatformPairingCommands c = new CPLLCSDKCapabilities.PlatformPairingCommands();
                // As with the Ethernet holder, only the entity is assigned.
                c.platformPairing = platformPairing;
                onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638915229));
                // isPairing is the only property; enable and disable pairing take no parameters
                // and pass null as the action.
                if (c.platformPairing.hasIsPairing) {
                    this.RegisterProperty<bool>(ac.ji(-1638915454), null, null, null, null, null, null);
                }

                if (c.platformPairing.hasDisablePairing) {
                    this.RegisterCommand(ac.ji(-1638915422), null, new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.DisablePairing));
                }

                if (c.platformPairing.hasEnablePairing) {
                    this.RegisterCommand(ac.ji(-1638915383), null, new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.EnablePairing));
                }
            }
        }

        /// <summary>
        /// Populate the 'SOLNOTECPlatformPairing' entity values.
        /// </summary>
        private void UpdateValues(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPlatformPairing platformPairing) {
            onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638915347));
            // Writes isPairing when the model has it.
            if (platformPairing.hasIsPairing) {
                this.UpdateProperty<bool>(ac.ji(-1638915454), platformPairing.isPairing);
            }
        }

        /// <summary>
        /// Populate the available 'private' class for 'SOLNOTECPlatformWirelessController' entity.
        /// </summary>
        private void RegisterCapabilities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPlatformWirelessController platformWirelessController) {
            {
                // Assign parameters to local scope to access inside lambda expressions when required.
                CPLLCSDKCapabilities.PlatformWirelessControllerCommands c = new CPLLCSDKCapabilities.PlatformWirelessControllerCommands();
                // Only the entity is assigned to this holder.
                c.platformWirelessController = platformWirelessController;
                onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638915573));
                if (c.platformWirelessController.hasRemoveDevice) {
                    // Remove uses a wireless-specific cached action kept apart from the Ethernet
                    // one, so the two controllers do not share an action.
                    this.RegisterCommand(ac.ji(-1638915529), CachedCommandActions.WirelessRemoveDeviceAction ?? (CachedCommandActions.WirelessRemoveDeviceAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnWirelessRemoveDevice)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.RemoveDevice));
                }
            }
        }

        /// <summary>
        /// Populate the 'SOLNOTECPlatformWirelessController' entity values.
        /// </summary>
        private void UpdateValues(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPlatformWirelessController platformWirelessController) {
            // As with the Ethernet controller, only commands are registered, so this writes
            // nothing but the log line.
            onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638915483));
        }

        /// <summary>
        /// Populate the available 'private' class for 'SOLNOTECPool' entity.
        /// </summary>
        private void RegisterCapabilities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPool pool) {
            // No commands are registered for a pool, so no holder is created.
            onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638915700));
            if (pool.hasIsEnabled) {
                this.RegisterProperty<bool>(ac.ji(-1638915678), null, null, null, null, null, null);
            }

            if (pool.hasParts) {
                // Parts are registered as children from pool.parts.
                this.RegisterChildren(ac.ji(-1638915655), pool.parts);
            }

            if (pool.hasSections) {
                // Sections are a map from string to SOLNOTECPoolSection.
                this.RegisterProperty<System.Collections.Generic.Dictionary<string, SOLNOTEC.BaseClass.EntityModel.SOLNOTECPoolSection>>(ac.ji(-1638915640), null, null, null, null, null, null);
            }

            if (pool.hasType) {
                // Type uses the SOLNOTECPoolType enum, the same enum whose Spa value picks the
                // managed device category for pools.
                this.RegisterProperty<SOLNOTEC.BaseClass.EntityModel.SOLNOTECPoolType>(ac.ji(-1638915620), null, null, null, null, null, null);
            }
        }
    }
}
