/*
 * Turns the capability flags of system, indicator-light and camera entity objects into published
 * attributes, value updates and action callbacks for the SDK entity model. Most entity types get a
 * pair of overloads. PublishEntitiesAction declares each attribute's type, unit, bounds and linked
 * range or list name, and registers the callable actions. PublishEntities then pushes the entity's
 * current values under the same names. Every item is gated by a has… flag on the entity, and
 * ranges or allowed-value lists are also published when only the matching setter flag is set, so
 * the entity exposes only what it reports supporting.
 */
using Crestron.DeviceDrivers.EntityModel.Data;
using Crestron.DeviceDrivers.SDK;
using SOLNOTEC.BaseClass.EntityModel;
using SOLNOTEC.SDK.EntityModel;
using System;
using System.Collections.Generic;

namespace SOLNOTEC.SDK.EntityModel
{
    public partial class CPLLCSDKCapabilities : IDisposable
    {
        #region SOLNOTECIndicatorLight
        /// <summary>
        /// Pushes the indicator light's current state, one value per supported feature, using the
        /// same attribute names a caller reads back from the entity model.
        /// </summary>
        private void PublishEntities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECIndicatorLight entity)
        {
            // The null-conditional call means nothing is logged when no console listener is
            // attached; publishing continues either way.
            onConsole?.Invoke($"...publishing '{this.Name}' entities...");
            if (entity.hasColor)
            {
                Publish<string>("color", entity.color);
            }
            if (entity.hasColorRgb)
            {
                Publish<string>("colorRgb", entity.colorRgb);
            }
            if (entity.hasIntensity)
            {
                Publish<double>("intensity", entity.intensity);
            }
            // The range is sent when the light can either report or accept an intensity, so a
            // light that can only be set still tells clients its bounds.
            if (entity.hasIntensity || entity.hasSetIntensity)
            {
                PublishRange ("intensityRange", entity.intensityRange);
            }
            if (entity.hasIsBlinking)
            {
                Publish<bool>("isBlinking", entity.isBlinking);
            }
            if (entity.hasIsOn)
            {
                Publish<bool>("isOn", entity.isOn);
            }
            // The colour list follows the same either-flag rule as the intensity range: a set-only
            // light still publishes the names it accepts.
            if (entity.hasColor || entity.hasSetColor)
            {
                PublishListOfString ("supportedColors", entity.supportedColors);
            }
        }


        #endregion

        #region SOLNOTECRebootController
        /// <summary>
        /// Declares the reboot controller's attributes by name and type only, then wires the reboot
        /// action; the values themselves are sent by the PublishEntities overload below.
        /// </summary>
        private void PublishEntitiesAction(SOLNOTEC.BaseClass.EntityModel.SOLNOTECRebootController entity)
        {
            onConsole?.Invoke($"...publishing '{this.Name}' actions...");
            if (entity.hasRebootRequired)
            {
                PublishAttribute<bool> ("rebootRequired");
            }
            if (entity.hasStatus)
            {
                PublishAttribute<SOLNOTECRebootControllerRebootStatus> ("status");
            }
            if (entity.hasReboot)
            {
                // The callback ignores its argument values and always returns the success result,
                // even when no onReboot handler is attached and the null-conditional call does
                // nothing.
                PublishCallback ("reboot", parameters: null, asyncCallback: (values) => {
                        entity.onReboot?.Invoke();
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
        }

        /// <summary>
        /// Sends current values for the attributes that the action overload above declared under
        /// the same flags, so each declared name also gets a value.
        /// </summary>
        private void PublishEntities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECRebootController entity)
        {
            onConsole?.Invoke($"...publishing '{this.Name}' entities...");
            if (entity.hasRebootRequired)
            {
                Publish<bool>("rebootRequired", entity.rebootRequired);
            }
            if (entity.hasStatus)
            {
                Publish<SOLNOTECRebootControllerRebootStatus>("status", entity.status);
            }
        }


        #endregion

        #region SOLNOTECReporting
        /// <summary>
        /// Declares the reporting configuration map and the action that changes one property's
        /// reporting settings.
        /// </summary>
        private void PublishEntitiesAction(SOLNOTEC.BaseClass.EntityModel.SOLNOTECReporting entity)
        {
            onConsole?.Invoke($"...publishing '{this.Name}' actions...");
            if (entity.hasPropertyConfigurations)
            {
                PublishAttribute<Dictionary<String, SOLNOTECReportingConfiguration>> ("propertyConfigurations");
            }
            if (entity.hasConfigureProperty)
            {
                PublishCallback ("configureProperty", parameters: null, asyncCallback: (values) => {
                        // The handler gets four arguments read by key through getType: the
                        // property name, then disabled, interval and change threshold as nullable
                        // bool, long and double, so the last three can arrive as null.
                        entity.onConfigureProperty?.Invoke(getType<String>(values, "property"), getType<bool?>(values, "disabled"), getType<long?>(values, "interval"), getType<double?>(values, "changeThreshold"));
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
        }

        /// <summary>
        /// Publishes the whole configuration dictionary as one value keyed by property name, not
        /// one attribute per property.
        /// </summary>
        private void PublishEntities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECReporting entity)
        {
            onConsole?.Invoke($"...publishing '{this.Name}' entities...");
            if (entity.hasPropertyConfigurations)
            {
                Publish<Dictionary<String, SOLNOTECReportingConfiguration>>("propertyConfigurations", entity.propertyConfigurations);
            }
        }


        #endregion

        #region SOLNOTECSceneController
        /// <summary>
        /// Declares the scene controller's state attributes and registers up to four actions, each
        /// behind its own has… flag so a controller can offer recall without save, or cycling
        /// without either.
        /// </summary>
        private void PublishEntitiesAction(SOLNOTEC.BaseClass.EntityModel.SOLNOTECSceneController entity)
        {
            onConsole?.Invoke($"...publishing '{this.Name}' actions...");
            if (entity.hasIsCycling)
            {
                PublishAttribute<bool> ("isCycling");
            }
            if (entity.hasNumberedScenes)
            {
                // Numbered scenes are declared through the integer-range helper, unlike the double
                // ranges elsewhere in this file, which use PublishRangeAttribute.
                PublishIntegerRangeAttribute ("numberedScenes", entity.numberedScenes);
            }
            if (entity.hasNumberedScenesApplicableTypes)
            {
                PublishAttribute<List<SOLNOTECSceneControllerSceneType>> ("numberedScenesApplicableTypes");
            }
            if (entity.hasScenes)
            {
                PublishAttribute<Dictionary<String, SOLNOTECSceneControllerScene>> ("scenes");
            }
            if (entity.hasRecallScene)
            {
                PublishCallback ("recallScene", parameters: null, asyncCallback: (values) => {
                        // The scene id is read with a direct key lookup on the values collection
                        // rather than through getType, and is converted by GetActionValues before
                        // RecallScene is called.
                        entity.RecallScene(SOLNOTECActionHelpers.GetActionValues<String>(values["sceneId"]));
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
            if (entity.hasSaveScene)
            {
                PublishCallback ("saveScene", parameters: null, asyncCallback: (values) => {
                        // Same lookup and conversion as recall, but passed to SaveScene; both
                        // actions share the sceneId key name.
                        entity.SaveScene(SOLNOTECActionHelpers.GetActionValues<String>(values["sceneId"]));
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
            if (entity.hasStartCycling)
            {
                PublishCallback ("startCycling", parameters: null, asyncCallback: (values) => {
                        // Start and stop cycling only invoke optional delegates, so with no
                        // handler attached the action still reports success without changing
                        // anything.
                        entity.onStartCycling?.Invoke();
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
            if (entity.hasStopCycling)
            {
                PublishCallback ("stopCycling", parameters: null, asyncCallback: (values) => {
                        entity.onStopCycling?.Invoke();
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
        }

        /// <summary>
        /// Mirrors the action overload's flags, so each attribute declared there gets its current
        /// value here.
        /// </summary>
        private void PublishEntities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECSceneController entity)
        {
            onConsole?.Invoke($"...publishing '{this.Name}' entities...");
            if (entity.hasIsCycling)
            {
                Publish<bool>("isCycling", entity.isCycling);
            }
            if (entity.hasNumberedScenes)
            {
                // The non-generic Publish is used for the integer range, matching the
                // integer-range declaration in the action overload.
                Publish("numberedScenes", entity.numberedScenes);
            }
            if (entity.hasNumberedScenesApplicableTypes)
            {
                Publish<List<SOLNOTECSceneControllerSceneType>>("numberedScenesApplicableTypes", entity.numberedScenesApplicableTypes);
            }
            if (entity.hasScenes)
            {
                Publish<Dictionary<String, SOLNOTECSceneControllerScene>>("scenes", entity.scenes);
            }
        }


        #endregion

        #region SOLNOTECSignalStrength
        /// <summary>
        /// Declares the signal-strength attributes. The list of allowed strength names is declared
        /// first, and the strength attribute then refers to it by name through allowableValues.
        /// </summary>
        private void PublishEntitiesAction(SOLNOTEC.BaseClass.EntityModel.SOLNOTECSignalStrength entity)
        {
            onConsole?.Invoke($"...publishing '{this.Name}' actions...");
            if (entity.hasStrength)
            {
                // The list is gated by hasStrength rather than a flag of its own, because it only
                // makes sense alongside the strength attribute that points at it.
                PublishListOfStringAttribute("strengthValues", entity.strengthValues);
            }
            if (entity.hasDBm)
            {
                // dBm carries a unit but no fixed range, unlike percentage below.
                PublishAttribute<Int64> ("dBm", unit: "dBm");
            }
            if (entity.hasPercentage)
            {
                // Fixes the bounds at 0 to 100, so for example a reading of 73 fits while 140
                // falls outside the declared range.
                PublishAttribute<Int64> ("percentage", valueRange: PublishRange(minimumValue: 0, maximumValue: 100));
            }
            if (entity.hasStrength)
            {
                // The string "strengthValues" names the list attribute declared above; renaming
                // one without the other breaks the link between them.
                PublishAttribute<String> ("strength", allowableValues: "strengthValues");
            }
        }

        /// <summary>
        /// Pushes the current readings. The strength value and its list of allowed names are sent
        /// as two separate attributes under the same flag.
        /// </summary>
        private void PublishEntities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECSignalStrength entity)
        {
            onConsole?.Invoke($"...publishing '{this.Name}' entities...");
            if (entity.hasDBm)
            {
                Publish<Int64>("dBm", entity.dBm);
            }
            if (entity.hasPercentage)
            {
                Publish<Int64>("percentage", entity.percentage);
            }
            if (entity.hasStrength)
            {
                Publish<String>("strength", entity.strength);
            }
            if (entity.hasStrength)
            {
                // The list is published after the strength value here, while the action overload
                // declares it before the strength attribute.
                PublishListOfString("strengthValues", entity.strengthValues);
            }
        }


        #endregion

        #region SOLNOTECSoftwareUpdate
        /// <summary>
        /// Declares the auto-update state attribute and separate enable and disable actions instead
        /// of one settable flag.
        /// </summary>
        private void PublishEntitiesAction(SOLNOTEC.BaseClass.EntityModel.SOLNOTECSoftwareUpdate entity)
        {
            onConsole?.Invoke($"...publishing '{this.Name}' actions...");
            if (entity.hasIsAutoUpdateEnabled)
            {
                PublishAttribute<bool> ("isAutoUpdateEnabled");
            }
            if (entity.hasDisableAutoUpdate)
            {
                PublishCallback ("disableAutoUpdate", parameters: null, asyncCallback: (values) => {
                        // Both actions only invoke optional delegates and report success whether
                        // or not a handler ran.
                        entity.onDisableAutoUpdate?.Invoke();
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
            if (entity.hasEnableAutoUpdate)
            {
                PublishCallback ("enableAutoUpdate", parameters: null, asyncCallback: (values) => {
                        entity.onEnableAutoUpdate?.Invoke();
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
        }

        /// <summary>
        /// Sends the current auto-update state under the name declared in the action overload.
        /// </summary>
        private void PublishEntities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECSoftwareUpdate entity)
        {
            onConsole?.Invoke($"...publishing '{this.Name}' entities...");
            if (entity.hasIsAutoUpdateEnabled)
            {
                Publish<bool>("isAutoUpdateEnabled", entity.isAutoUpdateEnabled);
            }
        }


        #endregion

        #region SOLNOTECSystemDiagnostics
        /// <summary>
        /// Declares the diagnostics attributes. The two percentages carry both a unit and fixed 0
        /// to 100 bounds, uptime carries only a unit, and the temperature and fan maps carry
        /// neither.
        /// </summary>
        private void PublishEntitiesAction(SOLNOTEC.BaseClass.EntityModel.SOLNOTECSystemDiagnostics entity)
        {
            onConsole?.Invoke($"...publishing '{this.Name}' actions...");
            if (entity.hasComponentTemperatures)
            {
                // Temperatures and fan states are each declared as one dictionary attribute keyed
                // by component name, not as one attribute per sensor.
                PublishAttribute<Dictionary<String, SOLNOTECSystemDiagnosticsComponentTemperature>> ("componentTemperatures");
            }
            if (entity.hasCoolingFans)
            {
                PublishAttribute<Dictionary<String, SOLNOTECSystemDiagnosticsCoolingFanStatus>> ("coolingFans");
            }
            if (entity.hasCpuUsagePercent)
            {
                // A reading of 45 fits the declared 0 to 100 range with unit "percent"; RAM below
                // uses the same declaration.
                PublishAttribute<Int64> ("cpuUsagePercent", unit: "percent", valueRange: PublishRange(minimumValue: 0, maximumValue: 100));
            }
            if (entity.hasRamUsagePercent)
            {
                PublishAttribute<Int64> ("ramUsagePercent", unit: "percent", valueRange: PublishRange(minimumValue: 0, maximumValue: 100));
            }
            if (entity.hasUptimeMinutes)
            {
                // Uptime is an Int64 count of minutes, with no upper bound declared.
                PublishAttribute<Int64> ("uptimeMinutes", unit: "minute");
            }
        }

        /// <summary>
        /// Sends each diagnostics value under the name and flag used in the action overload,
        /// including both whole dictionaries in one call each.
        /// </summary>
        private void PublishEntities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECSystemDiagnostics entity)
        {
            onConsole?.Invoke($"...publishing '{this.Name}' entities...");
            if (entity.hasComponentTemperatures)
            {
                Publish<Dictionary<String, SOLNOTECSystemDiagnosticsComponentTemperature>>("componentTemperatures", entity.componentTemperatures);
            }
            if (entity.hasCoolingFans)
            {
                Publish<Dictionary<String, SOLNOTECSystemDiagnosticsCoolingFanStatus>>("coolingFans", entity.coolingFans);
            }
            if (entity.hasCpuUsagePercent)
            {
                Publish<Int64>("cpuUsagePercent", entity.cpuUsagePercent);
            }
            if (entity.hasRamUsagePercent)
            {
                Publish<Int64>("ramUsagePercent", entity.ramUsagePercent);
            }
            if (entity.hasUptimeMinutes)
            {
                Publish<Int64>("uptimeMinutes", entity.uptimeMinutes);
            }
        }


        #endregion

        #region SOLNOTECWebConfigurable
        /// <summary>
        /// Declares the web configuration link as a plain string attribute with no actions.
        /// </summary>
        private void PublishEntitiesAction(SOLNOTEC.BaseClass.EntityModel.SOLNOTECWebConfigurable entity)
        {
            onConsole?.Invoke($"...publishing '{this.Name}' actions...");
            if (entity.hasUrl)
            {
                PublishAttribute<String> ("url");
            }
        }

        /// <summary>
        /// Sends the current link value when the entity reports one.
        /// </summary>
        private void PublishEntities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECWebConfigurable entity)
        {
            onConsole?.Invoke($"...publishing '{this.Name}' entities...");
            if (entity.hasUrl)
            {
                Publish<String>("url", entity.url);
            }
        }


        #endregion

        #region SOLNOTECCameraBrightness
        /// <summary>
        /// Declares camera brightness. The range attribute is registered before the level attribute
        /// that names it, and five actions are wired behind their own flags.
        /// </summary>
        private void PublishEntitiesAction(SOLNOTEC.BaseClass.EntityModel.SOLNOTECCameraBrightness entity)
        {
            onConsole?.Invoke($"...publishing '{this.Name}' actions...");
            // Like the indicator light, the range is needed when the level can be read or set, so
            // a set-only camera still publishes its bounds.
            if (entity.hasLevel || entity.hasSet)
            {
                PublishRangeAttribute ("levelRange", entity.levelRange);
            }
            if (entity.hasIsAutoAdjustEnabled)
            {
                PublishAttribute<bool> ("isAutoAdjustEnabled");
            }
            if (entity.hasLevel)
            {
                // Level is a double tied to "levelRange" and also given fixed bounds of 0 to 1, so
                // a level of 0.25 sits a quarter of the way up that scale.
                PublishAttribute<double> ("level", null, "levelRange", valueRange: PublishRange(minimumValue: 0, maximumValue: 1));
            }
            if (entity.hasDisableAutoAdjust)
            {
                PublishCallback ("disableAutoAdjust", parameters: null, asyncCallback: (values) => {
                        entity.onDisableAutoAdjust?.Invoke();
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
            if (entity.hasEnableAutoAdjust)
            {
                PublishCallback ("enableAutoAdjust", parameters: null, asyncCallback: (values) => {
                        entity.onEnableAutoAdjust?.Invoke();
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
            if (entity.hasLower)
            {
                PublishCallback ("lower", parameters: null, asyncCallback: (values) => {
                        // Lower and raise call the entity's methods directly rather than optional
                        // delegates, and carry no arguments, so the step size is left to the
                        // entity.
                        entity.Lower();
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
            if (entity.hasRaise)
            {
                PublishCallback ("raise", parameters: null, asyncCallback: (values) => {
                        entity.Raise();
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
            if (entity.hasSet)
            {
                PublishCallback ("set", parameters: null, asyncCallback: (values) => {
                        // Reads the "level" argument by direct key lookup and converts it to
                        // Double with GetActionValues before calling Set.
                        entity.Set(SOLNOTECActionHelpers.GetActionValues<Double>(values["level"]));
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
        }

        /// <summary>
        /// Pushes the current brightness values, publishing the range under the same either-flag
        /// rule as the action overload.
        /// </summary>
        private void PublishEntities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECCameraBrightness entity)
        {
            onConsole?.Invoke($"...publishing '{this.Name}' entities...");
            if (entity.hasIsAutoAdjustEnabled)
            {
                Publish<bool>("isAutoAdjustEnabled", entity.isAutoAdjustEnabled);
            }
            if (entity.hasLevel)
            {
                Publish<double>("level", entity.level);
            }
            if (entity.hasLevel || entity.hasSet)
            {
                PublishRange("levelRange", entity.levelRange);
            }
        }


        #endregion
        #region SOLNOTECCameraExposure
        /// <summary>
        /// Declares the camera exposure model. All four range attributes come first, then the value
        /// attributes that name them, then the enable, disable, step and set actions.
        /// </summary>
        private void PublishEntitiesAction(SOLNOTEC.BaseClass.EntityModel.SOLNOTECCameraExposure entity)
        {
            onConsole?.Invoke($"...publishing '{this.Name}' actions...");
            // Compensation uses the integer-range helper, while gain, iris and shutter speed below
            // use double ranges; each range is published when the value can be read or set.
            if (entity.hasExposureCompensation || entity.hasSetExposureCompensation)
            {
                PublishIntegerRangeAttribute ("exposureCompensationRange", entity.exposureCompensationRange);
            }
            if (entity.hasGain || entity.hasSetGain)
            {
                PublishRangeAttribute ("gainRange", entity.gainRange);
            }
            if (entity.hasIris || entity.hasSetIris)
            {
                PublishRangeAttribute ("irisRange", entity.irisRange);
            }
            if (entity.hasShutterSpeed || entity.hasSetShutterSpeed)
            {
                PublishRangeAttribute ("shutterSpeedRange", entity.shutterSpeedRange);
            }
            if (entity.hasExposureCompensation)
            {
                // Exposure compensation is an Int64 attribute linked to its integer range and has
                // no fixed 0 to 1 bounds, unlike the three double attributes.
                PublishAttribute<Int64> ("exposureCompensation", "exposureCompensationRange");
            }
            if (entity.hasExposureMode)
            {
                PublishAttribute<SOLNOTECCameraExposureExposureMode> ("exposureMode");
            }
            if (entity.hasGain)
            {
                // Gain, iris and shutter speed share one pattern: a double tied to its own range
                // name plus fixed 0 to 1 bounds.
                PublishAttribute<double> ("gain", null, "gainRange", valueRange: PublishRange(minimumValue: 0, maximumValue: 1));
            }
            if (entity.hasIris)
            {
                PublishAttribute<double> ("iris", null, "irisRange", valueRange: PublishRange(minimumValue: 0, maximumValue: 1));
            }
            if (entity.hasIsExposureCompensationEnabled)
            {
                PublishAttribute<bool> ("isExposureCompensationEnabled");
            }
            if (entity.hasShutterSpeed)
            {
                PublishAttribute<double> ("shutterSpeed", null, "shutterSpeedRange", valueRange: PublishRange(minimumValue: 0, maximumValue: 1));
            }
            if (entity.hasSupportedExposureModes)
            {
                PublishAttribute<List<SOLNOTECCameraExposureExposureMode>> ("supportedExposureModes");
            }
            if (entity.hasDisableExposureCompensation)
            {
                // Toggling compensation goes through optional delegates and always reports
                // success, while the step actions below call entity methods directly.
                PublishCallback ("disableExposureCompensation", parameters: null, asyncCallback: (values) => {
                        entity.onDisableExposureCompensation?.Invoke();
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
            if (entity.hasEnableExposureCompensation)
            {
                PublishCallback ("enableExposureCompensation", parameters: null, asyncCallback: (values) => {
                        entity.onEnableExposureCompensation?.Invoke();
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
            if (entity.hasLowerExposureCompensation)
            {
                PublishCallback ("lowerExposureCompensation", parameters: null, asyncCallback: (values) => {
                        // Each lower and raise action takes no arguments and calls one entity
                        // method, giving four lower and four raise actions, one per adjustable
                        // value.
                        entity.LowerExposureCompensation();
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
            if (entity.hasLowerGain)
            {
                PublishCallback ("lowerGain", parameters: null, asyncCallback: (values) => {
                        entity.LowerGain();
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
            if (entity.hasLowerIris)
            {
                PublishCallback ("lowerIris", parameters: null, asyncCallback: (values) => {
                        entity.LowerIris();
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
            if (entity.hasLowerShutterSpeed)
            {
                PublishCallback ("lowerShutterSpeed", parameters: null, asyncCallback: (values) => {
                        entity.LowerShutterSpeed();
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
            if (entity.hasRaiseExposureCompensation)
            {
                PublishCallback ("raiseExposureCompensation", parameters: null, asyncCallback: (values) => {
                        entity.RaiseExposureCompensation();
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
            if (entity.hasRaiseGain)
            {
                PublishCallback ("raiseGain", parameters: null, asyncCallback: (values) => {
                        entity.RaiseGain();
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
            if (entity.hasRaiseIris)
            {
                PublishCallback ("raiseIris", parameters: null, asyncCallback: (values) => {
                        entity.RaiseIris();
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
            if (entity.hasRaiseShutterSpeed)
            {
                PublishCallback ("raiseShutterSpeed", parameters: null, asyncCallback: (values) => {
                        entity.RaiseShutterSpeed();
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
            if (entity.hasSetExposureCompensation)
            {
                PublishCallback ("setExposureCompensation", parameters: null, asyncCallback: (values) => {
                        // Each set action reads its argument by direct key lookup, using the same
                        // name as the attribute it changes, and converts it to that attribute's
                        // type before calling the entity.
                        entity.SetExposureCompensation(SOLNOTECActionHelpers.GetActionValues<Int64>(values["exposureCompensation"]));
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
            if (entity.hasSetExposureMode)
            {
                PublishCallback ("setExposureMode", parameters: null, asyncCallback: (values) => {
                        // The exposure mode argument is converted to the mode enumeration, the
                        // same type used for exposureMode and supportedExposureModes.
                        entity.SetExposureMode(SOLNOTECActionHelpers.GetActionValues<SOLNOTECCameraExposureExposureMode>(values["exposureMode"]));
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
            if (entity.hasSetGain)
            {
                PublishCallback ("setGain", parameters: null, asyncCallback: (values) => {
                        entity.SetGain(SOLNOTECActionHelpers.GetActionValues<Double>(values["gain"]));
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
            if (entity.hasSetIris)
            {
                PublishCallback ("setIris", parameters: null, asyncCallback: (values) => {
                        entity.SetIris(SOLNOTECActionHelpers.GetActionValues<Double>(values["iris"]));
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
            if (entity.hasSetShutterSpeed)
            {
                PublishCallback ("setShutterSpeed", parameters: null, asyncCallback: (values) => {
                        entity.SetShutterSpeed(SOLNOTECActionHelpers.GetActionValues<Double>(values["shutterSpeed"]));
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
        }

        /// <summary>
        /// Pushes current exposure values. Each range follows the same either-flag rule as its
        /// declaration in the action overload.
        /// </summary>
        private void PublishEntities(SOLNOTEC.BaseClass.EntityModel.SOLNOTECCameraExposure entity)
        {
            onConsole?.Invoke($"...publishing '{this.Name}' entities...");
            if (entity.hasExposureCompensation)
            {
                Publish<Int64>("exposureCompensation", entity.exposureCompensation);
            }
            if (entity.hasExposureCompensation || entity.hasSetExposureCompensation)
            {
                // The integer compensation range goes through the non-generic Publish, while the
                // double ranges below use PublishRange.
                Publish("exposureCompensationRange", entity.exposureCompensationRange);
            }
            if (entity.hasExposureMode)
            {
                Publish<SOLNOTECCameraExposureExposureMode>("exposureMode", entity.exposureMode);
            }
            if (entity.hasGain)
            {
                Publish<double>("gain", entity.gain);
            }
            if (entity.hasGain || entity.hasSetGain)
            {
                PublishRange("gainRange", entity.gainRange);
            }
            if (entity.hasIris)
            {
                Publish<double>("iris", entity.iris);
            }
            if (entity.hasIris || entity.hasSetIris)
            {
                PublishRange("irisRange", entity.irisRange);
            }
            if (entity.hasIsExposureCompensationEnabled)
            {
                Publish<bool>("isExposureCompensationEnabled", entity.isExposureCompensationEnabled);
            }
            if (entity.hasShutterSpeed)
            {
                Publish<double>("shutterSpeed", entity.shutterSpeed);
            }
            if (entity.hasShutterSpeed || entity.hasSetShutterSpeed)
            {
                PublishRange("shutterSpeedRange", entity.shutterSpeedRange);
            }
            if (entity.hasSupportedExposureModes)
            {
                Publish<List<SOLNOTECCameraExposureExposureMode>>("supportedExposureModes", entity.supportedExposureModes);
            }
        }


        #endregion

        #region SOLNOTECCameraPrivacy
        /// <summary>
        /// Declares privacy state as two separate flags, privacy on and automatic mode, each with
        /// its own enable and disable actions.
        /// </summary>
        private void PublishEntitiesAction(SOLNOTEC.BaseClass.EntityModel.SOLNOTECCameraPrivacy entity)
        {
            onConsole?.Invoke($"...publishing '{this.Name}' actions...");
            if (entity.hasIsAutoModeEnabled)
            {
                PublishAttribute<bool> ("isAutoModeEnabled");
            }
            if (entity.hasIsEnabled)
            {
                PublishAttribute<bool> ("isEnabled");
            }
            if (entity.hasDisable)
            {
                PublishCallback ("disable", parameters: null, asyncCallback: (values) => {
                        // All four privacy actions only invoke optional delegates and report
                        // success even when no handler is attached.
                        entity.onDisable?.Invoke();
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
            if (entity.hasDisableAutoMode)
            {
                PublishCallback ("disableAutoMode", parameters: null, asyncCallback: (values) => {
                        entity.onDisableAutoMode?.Invoke();
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
            if (entity.hasEnable)
            {
                PublishCallback ("enable", parameters: null, asyncCallback: (values) => {
                        entity.onEnable?.Invoke();
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
            if (entity.hasEnableAutoMode)
            {
                PublishCallback ("enableAutoMode", parameters: null, asyncCallback: (values) => {
                        entity.onEnableAutoMode?.Invoke();
                        return SOLNOTECActionHelpers.GetResultSuccess();
                });
            }
        }


        #endregion
    }
}
