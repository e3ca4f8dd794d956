namespace SOLNOTEC.SDK.EntityModel {
    /// <summary>
    /// Provides a base set of capabilities that can be associated with a class.
    /// </summary>
    public partial class CPLLCSDKCapabilities : System.IDisposable {
        /// <summary>
        /// Populate the available 'private' class for 'SOLNOTECPingDeviceMonitoring' entity.
        /// </summary>
        private void RegisterCapabilities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPingDeviceMonitoring a0_SOLNOTECPingDeviceMonitoring) {
            {
                // Assign parameters to local scope to access inside lambda expressions when required.
                CPLLCSDKCapabilities.PingDeviceMonitoringCommands c = new CPLLCSDKCapabilities.PingDeviceMonitoringCommands();
                c.a0_SOLNOTECPingDeviceMonitoring = a0_SOLNOTECPingDeviceMonitoring;
                c.a1_CPLLCSDKCapabilities = this;
                onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638802258));
                if (c.a0_SOLNOTECPingDeviceMonitoring.hasPingDelay || c.a0_SOLNOTECPingDeviceMonitoring.hasSetPingDelay) {
                    this.RegisterRange(ac.ji(-1638797456), c.a0_SOLNOTECPingDeviceMonitoring.pingDelayRange);
                }

                if (c.a0_SOLNOTECPingDeviceMonitoring.hasPingInterval || c.a0_SOLNOTECPingDeviceMonitoring.hasSetPingInterval) {
                    this.RegisterRange(ac.ji(-1638797670), c.a0_SOLNOTECPingDeviceMonitoring.pingIntervalRange);
                }

                if (c.a0_SOLNOTECPingDeviceMonitoring.hasPingRetries || c.a0_SOLNOTECPingDeviceMonitoring.hasSetPingRetries) {
                    this.RegisterRange(ac.ji(-1638797623), c.a0_SOLNOTECPingDeviceMonitoring.pingRetriesRange);
                }

                if (c.a0_SOLNOTECPingDeviceMonitoring.hasPingTimeout || c.a0_SOLNOTECPingDeviceMonitoring.hasSetPingTimeout) {
                    this.RegisterRange(ac.ji(-1638797821), c.a0_SOLNOTECPingDeviceMonitoring.pingTimeoutRange);
                }

                if (c.a0_SOLNOTECPingDeviceMonitoring.hasRebootAttempts || c.a0_SOLNOTECPingDeviceMonitoring.hasSetRebootAttempts) {
                    this.RegisterRange(ac.ji(-1638797777), c.a0_SOLNOTECPingDeviceMonitoring.rebootAttemptsRange);
                }

                if (c.a0_SOLNOTECPingDeviceMonitoring.hasFailedPingAttempts) {
                    this.RegisterProperty<long>(ac.ji(-1638802220), null, null, null, null, null, CreateRange(new double?(0d), default(double?)));
                }

                if (c.a0_SOLNOTECPingDeviceMonitoring.hasIsEnabled) {
                    this.RegisterProperty<bool>(ac.ji(-1638802430), null, null, null, null, null, null);
                }

                if (c.a0_SOLNOTECPingDeviceMonitoring.hasNumberOfTargetsSupported) {
                    this.RegisterProperty<long>(ac.ji(-1638802391), null, null, null, null, null, CreateRange(new double?(0d), default(double?)));
                }

                if (c.a0_SOLNOTECPingDeviceMonitoring.hasPingDelay) {
                    this.RegisterProperty<long>(ac.ji(-1638802339), ac.ji(-1638797456), null, null, ac.ji(-1638800233), null, null);
                }

                if (c.a0_SOLNOTECPingDeviceMonitoring.hasPingInterval) {
                    this.RegisterProperty<long>(ac.ji(-1638802560), ac.ji(-1638797670), null, null, ac.ji(-1638800233), null, null);
                }

                if (c.a0_SOLNOTECPingDeviceMonitoring.hasPingRetries) {
                    this.RegisterProperty<long>(ac.ji(-1638802520), ac.ji(-1638797623), null, null, null, null, null);
                }

                if (c.a0_SOLNOTECPingDeviceMonitoring.hasPingTargets) {
                    this.RegisterProperty<System.Collections.Generic.List<string>>(ac.ji(-1638802479), null, null, null, null, null, null);
                }

                if (c.a0_SOLNOTECPingDeviceMonitoring.hasPingTimeout) {
                    this.RegisterProperty<long>(ac.ji(-1638802442), ac.ji(-1638797821), null, null, ac.ji(-1638815579), null, null);
                }

                if (c.a0_SOLNOTECPingDeviceMonitoring.hasRebootAttempts) {
                    this.RegisterProperty<long>(ac.ji(-1638802657), ac.ji(-1638797777), null, null, null, null, null);
                }

                if (c.a0_SOLNOTECPingDeviceMonitoring.hasRebootMode) {
                    this.RegisterProperty<SOLNOTEC.BaseClass.EntityModel.SOLNOTECPingDeviceMonitoringPingTargetRebootMode>(ac.ji(-1638802615), null, null, null, null, null, null);
                }

                if (c.a0_SOLNOTECPingDeviceMonitoring.hasClearPingTargets) {
                    this.RegisterCommand(ac.ji(-1638802577), null, new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.ClearPingTargets));
                }

                if (c.a0_SOLNOTECPingDeviceMonitoring.hasDisable) {
                    this.RegisterCommand(ac.ji(-1638802789), null, new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.Disable));
                }

                if (c.a0_SOLNOTECPingDeviceMonitoring.hasEnable) {
                    this.RegisterCommand(ac.ji(-1638802756), null, new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.Enable));
                }

                if (c.a0_SOLNOTECPingDeviceMonitoring.hasSetPingDelay) {
                    this.RegisterCommand(ac.ji(-1638802722), CachedCommandActions.SetPingDelayAction ?? (CachedCommandActions.SetPingDelayAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetPingDelay)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetPingDelay));
                }

                if (c.a0_SOLNOTECPingDeviceMonitoring.hasSetPingInterval) {
                    this.RegisterCommand(ac.ji(-1638802938), CachedCommandActions.SetPingIntervalAction ?? (CachedCommandActions.SetPingIntervalAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetPingInterval)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetPingInterval));
                }

                if (c.a0_SOLNOTECPingDeviceMonitoring.hasSetPingRetries) {
                    this.RegisterCommand(ac.ji(-1638802893), CachedCommandActions.SetPingRetriesAction ?? (CachedCommandActions.SetPingRetriesAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetPingRetries)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetPingRetries));
                }

                if (c.a0_SOLNOTECPingDeviceMonitoring.hasSetPingTargets) {
                    this.RegisterCommand(ac.ji(-1638802851), CachedCommandActions.SetPingTargetsAction ?? (CachedCommandActions.SetPingTargetsAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetPingTargets)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetPingTargets));
                }

                if (c.a0_SOLNOTECPingDeviceMonitoring.hasSetPingTimeout) {
                    this.RegisterCommand(ac.ji(-1638803065), CachedCommandActions.SetPingTimeoutAction ?? (CachedCommandActions.SetPingTimeoutAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetPingTimeout)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetPingTimeout));
                }

                if (c.a0_SOLNOTECPingDeviceMonitoring.hasSetRebootAttempts) {
                    this.RegisterCommand(ac.ji(-1638803023), CachedCommandActions.SetRebootAttemptsAction ?? (CachedCommandActions.SetRebootAttemptsAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetRebootAttempts)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetRebootAttempts));
                }

                if (c.a0_SOLNOTECPingDeviceMonitoring.hasSetRebootMode) {
                    this.RegisterCommand(ac.ji(-1638802980), CachedCommandActions.SetRebootModeAction ?? (CachedCommandActions.SetRebootModeAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetRebootMode)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetRebootMode));
                }
            }
        }

        /// <summary>
        /// Populate the 'SOLNOTECPingDeviceMonitoring' entity values.
        /// </summary>
        private void UpdateValues(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPingDeviceMonitoring a0_SOLNOTECPingDeviceMonitoring) {
            onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638803193));
            if (a0_SOLNOTECPingDeviceMonitoring.hasFailedPingAttempts) {
                this.UpdateProperty<long>(ac.ji(-1638802220), a0_SOLNOTECPingDeviceMonitoring.failedPingAttempts);
            }

            if (a0_SOLNOTECPingDeviceMonitoring.hasIsEnabled) {
                this.UpdateProperty<bool>(ac.ji(-1638802430), a0_SOLNOTECPingDeviceMonitoring.isEnabled);
            }

            if (a0_SOLNOTECPingDeviceMonitoring.hasNumberOfTargetsSupported) {
                this.UpdateProperty<long>(ac.ji(-1638802391), a0_SOLNOTECPingDeviceMonitoring.numberOfTargetsSupported);
            }

            if (a0_SOLNOTECPingDeviceMonitoring.hasPingDelay) {
                this.UpdateProperty<long>(ac.ji(-1638802339), a0_SOLNOTECPingDeviceMonitoring.pingDelay);
            }

            if (a0_SOLNOTECPingDeviceMonitoring.hasPingDelay || a0_SOLNOTECPingDeviceMonitoring.hasSetPingDelay) {
                this.UpdateRange(ac.ji(-1638797456), a0_SOLNOTECPingDeviceMonitoring.pingDelayRange);
            }

            if (a0_SOLNOTECPingDeviceMonitoring.hasPingInterval) {
                this.UpdateProperty<long>(ac.ji(-1638802560), a0_SOLNOTECPingDeviceMonitoring.pingInterval);
            }

            if (a0_SOLNOTECPingDeviceMonitoring.hasPingInterval || a0_SOLNOTECPingDeviceMonitoring.hasSetPingInterval) {
                this.UpdateRange(ac.ji(-1638797670), a0_SOLNOTECPingDeviceMonitoring.pingIntervalRange);
            }

            if (a0_SOLNOTECPingDeviceMonitoring.hasPingRetries) {
                this.UpdateProperty<long>(ac.ji(-1638802520), a0_SOLNOTECPingDeviceMonitoring.pingRetries);
            }

            if (a0_SOLNOTECPingDeviceMonitoring.hasPingRetries || a0_SOLNOTECPingDeviceMonitoring.hasSetPingRetries) {
                this.UpdateRange(ac.ji(-1638797623), a0_SOLNOTECPingDeviceMonitoring.pingRetriesRange);
            }

            if (a0_SOLNOTECPingDeviceMonitoring.hasPingTargets) {
                this.UpdateProperty<System.Collections.Generic.List<string>>(ac.ji(-1638802479), a0_SOLNOTECPingDeviceMonitoring.pingTargets);
            }

            if (a0_SOLNOTECPingDeviceMonitoring.hasPingTimeout) {
                this.UpdateProperty<long>(ac.ji(-1638802442), a0_SOLNOTECPingDeviceMonitoring.pingTimeout);
            }

            if (a0_SOLNOTECPingDeviceMonitoring.hasPingTimeout || a0_SOLNOTECPingDeviceMonitoring.hasSetPingTimeout) {
                this.UpdateRange(ac.ji(-1638797821), a0_SOLNOTECPingDeviceMonitoring.pingTimeoutRange);
            }

            if (a0_SOLNOTECPingDeviceMonitoring.hasRebootAttempts) {
                this.UpdateProperty<long>(ac.ji(-1638802657), a0_SOLNOTECPingDeviceMonitoring.rebootAttempts);
            }

            if (a0_SOLNOTECPingDeviceMonitoring.hasRebootAttempts || a0_SOLNOTECPingDeviceMonitoring.hasSetRebootAttempts) {
                this.UpdateRange(ac.ji(-1638797777), a0_SOLNOTECPingDeviceMonitoring.rebootAttemptsRange);
            }

            if (a0_SOLNOTECPingDeviceMonitoring.hasRebootMode) {
                this.UpdateProperty<SOLNOTEC.BaseClass.EntityModel.SOLNOTECPingDeviceMonitoringPingTargetRebootMode>(ac.ji(-1638802615), a0_SOLNOTECPingDeviceMonitoring.rebootMode);
            }
        }

        /// <summary>
        /// Populate the available 'private' class for 'SOLNOTECPowerBank' entity.
        /// </summary>
        private void RegisterCapabilities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPowerBank a0_SOLNOTECPowerBank) {
            {
                // Assign parameters to local scope to access inside lambda expressions when required.
                CPLLCSDKCapabilities.PowerBankCommands c = new CPLLCSDKCapabilities.PowerBankCommands();
                c.a0_SOLNOTECPowerBank = a0_SOLNOTECPowerBank;
                c.a1_CPLLCSDKCapabilities = this;
                onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638803160));
                if (c.a0_SOLNOTECPowerBank.hasCyclePowerDelay || c.a0_SOLNOTECPowerBank.hasSetCyclePowerDelay) {
                    this.RegisterRange(ac.ji(-1638797732), c.a0_SOLNOTECPowerBank.cyclePowerDelayRange);
                }

                if (c.a0_SOLNOTECPowerBank.hasControlMode) {
                    this.RegisterProperty<SOLNOTEC.BaseClass.EntityModel.SOLNOTECPowerBankControlMode>(ac.ji(-1638803131), null, null, null, null, null, null);
                }

                if (c.a0_SOLNOTECPowerBank.hasCyclePowerDelay) {
                    this.RegisterProperty<double>(ac.ji(-1638803103), ac.ji(-1638797732), null, null, ac.ji(-1638815579), null, null);
                }

                if (c.a0_SOLNOTECPowerBank.hasIsOn) {
                    this.RegisterProperty<bool>(ac.ji(-1638803327), null, null, null, null, null, null);
                }

                if (c.a0_SOLNOTECPowerBank.hasNumberOfLoads) {
                    this.RegisterProperty<long>(ac.ji(-1638803308), null, null, null, null, null, null);
                }

                if (c.a0_SOLNOTECPowerBank.hasCyclePower) {
                    this.RegisterCommand(ac.ji(-1638803278), null, new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.CyclePower));
                }

                if (c.a0_SOLNOTECPowerBank.hasOff) {
                    this.RegisterCommand(ac.ji(-1638803249), null, new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.Off));
                }

                if (c.a0_SOLNOTECPowerBank.hasOn) {
                    this.RegisterCommand(ac.ji(-1638803229), null, new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.On));
                }

                if (c.a0_SOLNOTECPowerBank.hasSetControlMode) {
                    this.RegisterCommand(ac.ji(-1638803212), CachedCommandActions.SetControlModeAction ?? (CachedCommandActions.SetControlModeAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetControlMode)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetControlMode));
                }

                if (c.a0_SOLNOTECPowerBank.hasSetCyclePowerDelay) {
                    this.RegisterCommand(ac.ji(-1638803435), CachedCommandActions.SetCyclePowerDelayAction ?? (CachedCommandActions.SetCyclePowerDelayAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetCyclePowerDelay)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetCyclePowerDelay));
                }

                if (c.a0_SOLNOTECPowerBank.hasToggle) {
                    this.RegisterCommand(ac.ji(-1638803402), null, new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.Toggle));
                }
            }
        }

        /// <summary>
        /// Populate the 'SOLNOTECPowerBank' entity values.
        /// </summary>
        private void UpdateValues(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPowerBank a0_SOLNOTECPowerBank) {
            onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638803377));
            if (a0_SOLNOTECPowerBank.hasControlMode) {
                this.UpdateProperty<SOLNOTEC.BaseClass.EntityModel.SOLNOTECPowerBankControlMode>(ac.ji(-1638803131), a0_SOLNOTECPowerBank.controlMode);
            }

            if (a0_SOLNOTECPowerBank.hasCyclePowerDelay) {
                this.UpdateProperty<double>(ac.ji(-1638803103), a0_SOLNOTECPowerBank.cyclePowerDelay);
            }

            if (a0_SOLNOTECPowerBank.hasCyclePowerDelay || a0_SOLNOTECPowerBank.hasSetCyclePowerDelay) {
                this.UpdateRange(ac.ji(-1638797732), a0_SOLNOTECPowerBank.cyclePowerDelayRange);
            }

            if (a0_SOLNOTECPowerBank.hasIsOn) {
                this.UpdateProperty<bool>(ac.ji(-1638803327), a0_SOLNOTECPowerBank.isOn);
            }

            if (a0_SOLNOTECPowerBank.hasNumberOfLoads) {
                this.UpdateProperty<long>(ac.ji(-1638803308), a0_SOLNOTECPowerBank.numberOfLoads);
            }
        }

        /// <summary>
        /// Populate the available 'private' class for 'SOLNOTECPowerBankContainer' entity.
        /// </summary>
        private void RegisterCapabilities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPowerBankContainer a0_SOLNOTECPowerBankContainer) {
            {
                // Assign parameters to local scope to access inside lambda expressions when required.
                CPLLCSDKCapabilities.PowerBankContainerCommands c = new CPLLCSDKCapabilities.PowerBankContainerCommands();
                c.a0_SOLNOTECPowerBankContainer = a0_SOLNOTECPowerBankContainer;
                c.a1_CPLLCSDKCapabilities = this;
                onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638803353));
                if (c.a0_SOLNOTECPowerBankContainer.hasBanks) {
                    this.RegisterChildren(ac.ji(-1638914165), c.a0_SOLNOTECPowerBankContainer.banks);
                }

                if (c.a0_SOLNOTECPowerBankContainer.hasPowerOnSequence) {
                    this.RegisterProperty<System.Collections.Generic.List<string>>(ac.ji(-1638914136), null, null, null, null, null, null);
                }

                if (c.a0_SOLNOTECPowerBankContainer.hasSetPowerOnSequence) {
                    this.RegisterCommand(ac.ji(-1638914093), CachedCommandActions.SetPowerOnSequenceAction ?? (CachedCommandActions.SetPowerOnSequenceAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetPowerOnSequence)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetPowerOnSequence));
                }
            }
        }

        /// <summary>
        /// Populate the 'SOLNOTECPowerBankContainer' entity values.
        /// </summary>
        private void UpdateValues(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPowerBankContainer a0_SOLNOTECPowerBankContainer) {
            onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638914049));
            if (a0_SOLNOTECPowerBankContainer.hasBanks) {
                this.UpdateChildren(ac.ji(-1638914165), a0_SOLNOTECPowerBankContainer.banks);
            }

            if (a0_SOLNOTECPowerBankContainer.hasPowerOnSequence) {
                this.UpdateProperty<System.Collections.Generic.List<string>>(ac.ji(-1638914136), a0_SOLNOTECPowerBankContainer.powerOnSequence);
            }
        }

        /// <summary>
        /// Populate the available 'private' class for 'SOLNOTECPowerFaults' entity.
        /// </summary>
        private void RegisterCapabilities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPowerFaults a0_SOLNOTECPowerFaults) {
            {
                // Assign parameters to local scope to access inside lambda expressions when required.
                CPLLCSDKCapabilities.PowerFaultsCommands c = new CPLLCSDKCapabilities.PowerFaultsCommands();
                c.a0_SOLNOTECPowerFaults = a0_SOLNOTECPowerFaults;
                c.a1_CPLLCSDKCapabilities = this;
                onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638914274));
                if (c.a0_SOLNOTECPowerFaults.hasIsDisabledByFault) {
                    this.RegisterProperty<bool>(ac.ji(-1638914243), null, null, null, null, null, null);
                }

                if (c.a0_SOLNOTECPowerFaults.hasIsHighDcOffset) {
                    this.RegisterProperty<bool>(ac.ji(-1638914207), null, null, null, null, null, null);
                }

                if (c.a0_SOLNOTECPowerFaults.hasIsOverCurrent) {
                    this.RegisterProperty<bool>(ac.ji(-1638914432), null, null, null, null, null, null);
                }

                if (c.a0_SOLNOTECPowerFaults.hasIsOverHumidity) {
                    this.RegisterProperty<bool>(ac.ji(-1638914400), null, null, null, null, null, null);
                }

                if (c.a0_SOLNOTECPowerFaults.hasIsOverTemperature) {
                    this.RegisterProperty<bool>(ac.ji(-1638914365), null, null, null, null, null, null);
                }

                if (c.a0_SOLNOTECPowerFaults.hasIsOverVoltage) {
                    this.RegisterProperty<bool>(ac.ji(-1638914329), null, null, null, null, null, null);
                }

                if (c.a0_SOLNOTECPowerFaults.hasIsUnderVoltage) {
                    this.RegisterProperty<bool>(ac.ji(-1638914553), null, null, null, null, null, null);
                }

                if (c.a0_SOLNOTECPowerFaults.hasOverCurrentThreshold) {
                    this.RegisterProperty<double>(ac.ji(-1638914522), null, null, null, ac.ji(-1638810919), null, null);
                }

                if (c.a0_SOLNOTECPowerFaults.hasOverHumidityThreshold) {
                    this.RegisterProperty<double>(ac.ji(-1638914481), null, null, null, ac.ji(-1638845232), null, null);
                }

                if (c.a0_SOLNOTECPowerFaults.hasOverTemperatureThreshold) {
                    this.RegisterProperty<double>(ac.ji(-1638914441), null, null, null, ac.ji(-1638845125), null, null);
                }

                if (c.a0_SOLNOTECPowerFaults.hasOverVoltageThreshold) {
                    this.RegisterProperty<double>(ac.ji(-1638914656), null, null, null, ac.ji(-1638810962), null, null);
                }

                if (c.a0_SOLNOTECPowerFaults.hasUnderVoltageThreshold) {
                    this.RegisterProperty<double>(ac.ji(-1638914615), null, null, null, ac.ji(-1638810962), null, null);
                }

                if (c.a0_SOLNOTECPowerFaults.hasSetOverCurrentThreshold) {
                    this.RegisterCommand(ac.ji(-1638914575), CachedCommandActions.SetOverCurrentThresholdAction ?? (CachedCommandActions.SetOverCurrentThresholdAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetOverCurrentThreshold)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetOverCurrentThreshold));
                }

                if (c.a0_SOLNOTECPowerFaults.hasSetOverHumidityThreshold) {
                    this.RegisterCommand(ac.ji(-1638914789), CachedCommandActions.SetOverHumidityThresholdAction ?? (CachedCommandActions.SetOverHumidityThresholdAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetOverHumidityThreshold)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetOverHumidityThreshold));
                }

                if (c.a0_SOLNOTECPowerFaults.hasSetOverTemperatureThreshold) {
                    this.RegisterCommand(ac.ji(-1638914748), CachedCommandActions.SetOverTemperatureThresholdAction ?? (CachedCommandActions.SetOverTemperatureThresholdAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetOverTemperatureThreshold)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetOverTemperatureThreshold));
                }

                if (c.a0_SOLNOTECPowerFaults.hasSetOverVoltageThreshold) {
                    this.RegisterCommand(ac.ji(-1638914702), CachedCommandActions.SetOverVoltageThresholdAction ?? (CachedCommandActions.SetOverVoltageThresholdAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetOverVoltageThreshold)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetOverVoltageThreshold));
                }

                if (c.a0_SOLNOTECPowerFaults.hasSetUnderVoltageThreshold) {
                    this.RegisterCommand(ac.ji(-1638914916), CachedCommandActions.SetUnderVoltageThresholdAction ?? (CachedCommandActions.SetUnderVoltageThresholdAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnSetUnderVoltageThreshold)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.SetUnderVoltageThreshold));
                }
            }
        }

        /// <summary>
        /// Populate the 'SOLNOTECPowerFaults' entity values.
        /// </summary>
        private void UpdateValues(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPowerFaults a0_SOLNOTECPowerFaults) {
            onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638914871));
            if (a0_SOLNOTECPowerFaults.hasIsDisabledByFault) {
                this.UpdateProperty<bool>(ac.ji(-1638914243), a0_SOLNOTECPowerFaults.isDisabledByFault);
            }

            if (a0_SOLNOTECPowerFaults.hasIsHighDcOffset) {
                this.UpdateProperty<bool>(ac.ji(-1638914207), a0_SOLNOTECPowerFaults.isHighDcOffset);
            }

            if (a0_SOLNOTECPowerFaults.hasIsOverCurrent) {
                this.UpdateProperty<bool>(ac.ji(-1638914432), a0_SOLNOTECPowerFaults.isOverCurrent);
            }

            if (a0_SOLNOTECPowerFaults.hasIsOverHumidity) {
                this.UpdateProperty<bool>(ac.ji(-1638914400), a0_SOLNOTECPowerFaults.isOverHumidity);
            }

            if (a0_SOLNOTECPowerFaults.hasIsOverTemperature) {
                this.UpdateProperty<bool>(ac.ji(-1638914365), a0_SOLNOTECPowerFaults.isOverTemperature);
            }

            if (a0_SOLNOTECPowerFaults.hasIsOverVoltage) {
                this.UpdateProperty<bool>(ac.ji(-1638914329), a0_SOLNOTECPowerFaults.isOverVoltage);
            }

            if (a0_SOLNOTECPowerFaults.hasIsUnderVoltage) {
                this.UpdateProperty<bool>(ac.ji(-1638914553), a0_SOLNOTECPowerFaults.isUnderVoltage);
            }

            if (a0_SOLNOTECPowerFaults.hasOverCurrentThreshold) {
                this.UpdateProperty<double>(ac.ji(-1638914522), a0_SOLNOTECPowerFaults.overCurrentThreshold);
            }

            if (a0_SOLNOTECPowerFaults.hasOverHumidityThreshold) {
                this.UpdateProperty<double>(ac.ji(-1638914481), a0_SOLNOTECPowerFaults.overHumidityThreshold);
            }

            if (a0_SOLNOTECPowerFaults.hasOverTemperatureThreshold) {
                this.UpdateProperty<double>(ac.ji(-1638914441), a0_SOLNOTECPowerFaults.overTemperatureThreshold);
            }

            if (a0_SOLNOTECPowerFaults.hasOverVoltageThreshold) {
                this.UpdateProperty<double>(ac.ji(-1638914656), a0_SOLNOTECPowerFaults.overVoltageThreshold);
            }

            if (a0_SOLNOTECPowerFaults.hasUnderVoltageThreshold) {
                this.UpdateProperty<double>(ac.ji(-1638914615), a0_SOLNOTECPowerFaults.underVoltageThreshold);
            }
        }

        /// <summary>
        /// Populate the available 'private' class for 'SOLNOTECPowerOverEthernetPort' entity.
        /// </summary>
        private void RegisterCapabilities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPowerOverEthernetPort a0_SOLNOTECPowerOverEthernetPort) {
            onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638914845));
            if (a0_SOLNOTECPowerOverEthernetPort.hasDeviceAttached) {
                this.RegisterProperty<SOLNOTEC.BaseClass.EntityModel.SOLNOTECPowerOverEthernetPortAttachmentStatus>(ac.ji(-1638915064), null, null, null, null, null, null);
            }

            if (a0_SOLNOTECPowerOverEthernetPort.hasEffectivePowerAllocation) {
                this.RegisterProperty<double>(ac.ji(-1638915019), null, null, null, ac.ji(-1638810884), null, null);
            }

            if (a0_SOLNOTECPowerOverEthernetPort.hasPowerClass) {
                this.RegisterProperty<long>(ac.ji(-1638914968), null, null, null, null, null, null);
            }
        }

        /// <summary>
        /// Populate the 'SOLNOTECPowerOverEthernetPort' entity values.
        /// </summary>
        private void UpdateValues(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPowerOverEthernetPort a0_SOLNOTECPowerOverEthernetPort) {
            onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638915183));
            if (a0_SOLNOTECPowerOverEthernetPort.hasDeviceAttached) {
                this.UpdateProperty<SOLNOTEC.BaseClass.EntityModel.SOLNOTECPowerOverEthernetPortAttachmentStatus>(ac.ji(-1638915064), a0_SOLNOTECPowerOverEthernetPort.deviceAttached);
            }

            if (a0_SOLNOTECPowerOverEthernetPort.hasEffectivePowerAllocation) {
                this.UpdateProperty<double>(ac.ji(-1638915019), a0_SOLNOTECPowerOverEthernetPort.effectivePowerAllocation);
            }

            if (a0_SOLNOTECPowerOverEthernetPort.hasPowerClass) {
                this.UpdateProperty<long>(ac.ji(-1638914968), a0_SOLNOTECPowerOverEthernetPort.powerClass);
            }
        }

        /// <summary>
        /// Populate the available 'private' class for 'SOLNOTECPlatformEthernetController' entity.
        /// </summary>
        private void RegisterCapabilities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPlatformEthernetController a0_SOLNOTECPlatformEthernetController) {
            {
                // Assign parameters to local scope to access inside lambda expressions when required.
                CPLLCSDKCapabilities.PlatformEthernetControllerCommands c = new CPLLCSDKCapabilities.PlatformEthernetControllerCommands();
                c.a0_SOLNOTECPlatformEthernetController = a0_SOLNOTECPlatformEthernetController;
                onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638915147));
                if (c.a0_SOLNOTECPlatformEthernetController.hasAddDevice) {
                    this.RegisterCommand(ac.ji(-1638915103), CachedCommandActions.EthernetAddDeviceAction ?? (CachedCommandActions.EthernetAddDeviceAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnEthernetAddDevice)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.AddDevice));
                }

                if (c.a0_SOLNOTECPlatformEthernetController.hasRemoveDevice) {
                    this.RegisterCommand(ac.ji(-1638915318), CachedCommandActions.EthernetRemoveDeviceAction ?? (CachedCommandActions.EthernetRemoveDeviceAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnEthernetRemoveDevice)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.RemoveDevice));
                }
            }
        }

        /// <summary>
        /// Populate the 'SOLNOTECPlatformEthernetController' entity values.
        /// </summary>
        private void UpdateValues(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPlatformEthernetController a0_SOLNOTECPlatformEthernetController) {
            onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638915272));
        }

        /// <summary>
        /// Populate the available 'private' class for 'SOLNOTECPlatformPairing' entity.
        /// </summary>
        private void RegisterCapabilities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPlatformPairing a0_SOLNOTECPlatformPairing) {
            {
                // Assign parameters to local scope to access inside lambda expressions when required.
                CPLLCSDKCapabilities.PlatformPairingCommands c = new CPLLCSDKCapabilities.PlatformPairingCommands();
                c.a0_SOLNOTECPlatformPairing = a0_SOLNOTECPlatformPairing;
                onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638915229));
                if (c.a0_SOLNOTECPlatformPairing.hasIsPairing) {
                    this.RegisterProperty<bool>(ac.ji(-1638915454), null, null, null, null, null, null);
                }

                if (c.a0_SOLNOTECPlatformPairing.hasDisablePairing) {
                    this.RegisterCommand(ac.ji(-1638915422), null, new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.DisablePairing));
                }

                if (c.a0_SOLNOTECPlatformPairing.hasEnablePairing) {
                    this.RegisterCommand(ac.ji(-1638915383), null, new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.EnablePairing));
                }
            }
        }

        /// <summary>
        /// Populate the 'SOLNOTECPlatformPairing' entity values.
        /// </summary>
        private void UpdateValues(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPlatformPairing a0_SOLNOTECPlatformPairing) {
            onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638915347));
            if (a0_SOLNOTECPlatformPairing.hasIsPairing) {
                this.UpdateProperty<bool>(ac.ji(-1638915454), a0_SOLNOTECPlatformPairing.isPairing);
            }
        }

        /// <summary>
        /// Populate the available 'private' class for 'SOLNOTECPlatformWirelessController' entity.
        /// </summary>
        private void RegisterCapabilities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPlatformWirelessController a0_SOLNOTECPlatformWirelessController) {
            {
                // Assign parameters to local scope to access inside lambda expressions when required.
                CPLLCSDKCapabilities.PlatformWirelessControllerCommands c = new CPLLCSDKCapabilities.PlatformWirelessControllerCommands();
                c.a0_SOLNOTECPlatformWirelessController = a0_SOLNOTECPlatformWirelessController;
                onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638915573));
                if (c.a0_SOLNOTECPlatformWirelessController.hasRemoveDevice) {
                    this.RegisterCommand(ac.ji(-1638915529), CachedCommandActions.WirelessRemoveDeviceAction ?? (CachedCommandActions.WirelessRemoveDeviceAction = new System.Action<SOLNOTECAction>(CachedCommandActions.Instance.OnWirelessRemoveDevice)), new System.Func<System.Collections.Generic.IDictionary<string, Crestron.DeviceDrivers.EntityModel.Data.DriverEntityValue>, object>(c.RemoveDevice));
                }
            }
        }

        /// <summary>
        /// Populate the 'SOLNOTECPlatformWirelessController' entity values.
        /// </summary>
        private void UpdateValues(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPlatformWirelessController a0_SOLNOTECPlatformWirelessController) {
            onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638915483));
        }

        /// <summary>
        /// Populate the available 'private' class for 'SOLNOTECPool' entity.
        /// </summary>
        private void RegisterCapabilities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECPool a0_SOLNOTECPool) {
            onConsole?.Invoke(ac.ji(-1638798223) + Name + ac.ji(-1638915700));
            if (a0_SOLNOTECPool.hasIsEnabled) {
                this.RegisterProperty<bool>(ac.ji(-1638915678), null, null, null, null, null, null);
            }

            if (a0_SOLNOTECPool.hasParts) {
                this.RegisterChildren(ac.ji(-1638915655), a0_SOLNOTECPool.parts);
            }

            if (a0_SOLNOTECPool.hasSections) {
                this.RegisterProperty<System.Collections.Generic.Dictionary<string, SOLNOTEC.BaseClass.EntityModel.SOLNOTECPoolSection>>(ac.ji(-1638915640), null, null, null, null, null, null);
            }

            if (a0_SOLNOTECPool.hasType) {
                this.RegisterProperty<SOLNOTEC.BaseClass.EntityModel.SOLNOTECPoolType>(ac.ji(-1638915620), null, null, null, null, null, null);
            }
        }
    }
}
