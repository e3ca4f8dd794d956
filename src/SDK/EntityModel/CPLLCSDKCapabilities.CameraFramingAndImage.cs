/*
 * Registers camera privacy, tracking-framing and image-configuration features with the capability
 * set, using one GeneratePlugin overload per profile type plus a GenerateStatePlugin for tracking
 * framing. Each method logs through onConsole, then checks the profile's has-flags one by one and
 * adds only the capabilities and actions the device reports. In the GeneratePlugin overloads,
 * range and enumeration capabilities are added before the value capabilities that name them.
 * Actions bind lambdas that capture the profile, so later calls go to that same profile object.
 */
using System;
using System.Collections.Generic;
using Crestron.DeviceDrivers.EntityModel;
using Crestron.DeviceDrivers.EntityModel.Data;
using SOLNOTEC.BaseClass.EntityModel;
using Crestron.DeviceDrivers.SDK;

namespace SOLNOTEC.SDK.EntityModel
{
    public partial class CPLLCSDKCapabilities : System.IDisposable
    {
        /// <summary>
        /// Privacy has state only: each of the two flags adds a bool capability seeded with the
        /// profile's current value, and no actions are added.
        /// </summary>
        private void GeneratePlugin(SOLNOTECCameraPrivacy profile)
        {
            // The null-conditional call skips logging when no handler is attached and does not
            // stop the capabilities that follow.
            onConsole?.Invoke($"{Name} create SOLNOTECCameraPrivacy");
            // State
            if (profile.hasIsAutoModeEnabled)
            {
                // nameof yields the literal "isAutoModeEnabled", so renaming the property renames
                // the published capability too.
                AddCapability<bool>(nameof(profile.isAutoModeEnabled), profile.isAutoModeEnabled);
            }

            if (profile.hasIsEnabled)
            {
                // Same pattern as auto mode: present only if the device reports the flag.
                AddCapability<bool>(nameof(profile.isEnabled), profile.isEnabled);
            }

        }

        /// <summary>
        /// Builds the controllable side of tracking framing: capabilities are declared by name and
        /// type without current values, and actions are bound to the profile's methods.
        /// </summary>
        private void GeneratePlugin(SOLNOTECCameraTrackingFraming profile)
        {
            onConsole?.Invoke($"{Name} create SOLNOTECCameraTrackingFraming");
            // Action
            if (profile.hasActiveProfile || profile.hasSetProfile)
            {
                // The supported list is published when the profile can be read or set. It is added
                // ahead of activeProfile, which points at it through the same literal name, so the
                // two "supportedProfiles" strings must stay equal; unlike nameof, they do not
                // follow a rename.
                AddEnumCapability("supportedProfiles", profile.supportedProfiles);
            }

            if (profile.hasActiveProfile)
            {
                // Counting the name as the first argument, the fourth carries the
                // supportedProfiles name and the other slots are null.
                AddCapability<string>(nameof(profile.activeProfile), null, null, "supportedProfiles", null, null);
            }

            if (profile.hasAllModes)
            {
                // allModes is a map from string to SOLNOTECCameraTrackingFramingMode, declared
                // here without a value.
                AddCapability<Dictionary<string, SOLNOTECCameraTrackingFramingMode>>(nameof(profile.allModes));
            }

            if (profile.hasIsEnabled)
            {
                // isEnabled is declared without a value, while the Enable and Disable actions are
                // gated separately by hasEnable and hasDisable.
                AddCapability<bool>(nameof(profile.isEnabled));
            }

            if (profile.hasDisable)
            {
                // Parameterless actions such as Disable pass null as the first delegate and supply
                // only the parms lambda, which ignores its argument.
                AddAction("Disable", null, (parms) => { return profile.Disable(); });
            }

            if (profile.hasEnable)
            {
                AddAction("Enable", null, (parms) => { return profile.Enable(); });
            }

            if (profile.hasSetModes)
            {
                // SetModes supplies both delegates: one hands the action and the profile's
                // SetModes method to SOLNOTECAction.Execute, and the other reads the "modes" entry
                // from parms.
                AddAction("SetModes", (action) => { SOLNOTECAction.Execute(action, profile.SetModes); }, (parms) => { return profile.SetModes(parms["modes"]); });
            }

            if (profile.hasSetProfile)
            {
                // The parameter key read here is "profileName", so callers must send that exact
                // key.
                AddAction("SetProfile", (action) => { SOLNOTECAction.Execute(action, profile.SetProfile); }, (parms) => { return profile.SetProfile(parms["profileName"]); });
            }
        }

        /// <summary>
        /// Takes the same profile type as the GeneratePlugin above, so it needs its own name to
        /// avoid an identical overload; it publishes state with current values and adds no actions.
        /// </summary>
        private void GenerateStatePlugin(SOLNOTECCameraTrackingFraming control)
        {
            // The logged name ends in Control, which tells this call apart from the GeneratePlugin
            // line in the console.
            onConsole?.Invoke($"{Name} create SOLNOTECCameraTrackingFramingControl");
            // State
            if (control.hasActiveProfile)
            {
                // Each capability here gets the profile's present value as the second argument,
                // unlike the value-less declarations in GeneratePlugin.
                AddCapability<string>(nameof(control.activeProfile), control.activeProfile);
            }

            if (control.hasAllModes)
            {
                AddCapability<Dictionary<string, SOLNOTECCameraTrackingFramingMode>>(nameof(control.allModes), control.allModes);
            }

            if (control.hasIsEnabled)
            {
                AddCapability<bool>(nameof(control.isEnabled), control.isEnabled);
            }

            if (control.hasActiveProfile || control.hasSetProfile)
            {
                // Here the supported list comes after activeProfile and goes through
                // AddStateEnumCapability, gated by the same read-or-set test.
                AddStateEnumCapability("supportedProfiles", control.supportedProfiles);
            }

        }

        /// <summary>
        /// Image configuration runs in three passes: ranges and mode lists, then the values that
        /// refer to them by nameof, then actions. A flag for either reading or setting a setting is
        /// enough to publish its range or list.
        /// </summary>
        private void GeneratePlugin(SOLNOTECImageConfiguration profile)
        {
            onConsole?.Invoke($"{Name} create SOLNOTECImageConfiguration");
            // Action
            if (profile.hasBrightness || profile.hasSetBrightness)
            {
                // The brightness range is published if the device can report or set brightness, so
                // a set-only device still gets the bounds.
                AddRangeCapability(nameof(profile.brightnessRange), profile.brightnessRange);
            }

            if (profile.hasColorTemperature || profile.hasSetColorTemperature)
            {
                // Color temperature is the one Int64 setting, so its range goes through
                // AddLongRangeCapability, matching AddCapability<Int64> below.
                AddLongRangeCapability(nameof(profile.colorTemperatureRange), profile.colorTemperatureRange);
            }

            if (profile.hasContrast || profile.hasSetContrast)
            {
                AddRangeCapability(nameof(profile.contrastRange), profile.contrastRange);
            }

            if (profile.hasNoiseReductionLevel || profile.hasSetNoiseReductionLevel)
            {
                AddRangeCapability(nameof(profile.noiseReductionLevelRange), profile.noiseReductionLevelRange);
            }

            if (profile.hasRelativeColorTemperature || profile.hasSetRelativeColorTemperature)
            {
                AddRangeCapability(nameof(profile.relativeColorTemperatureRange), profile.relativeColorTemperatureRange);
            }

            if (profile.hasRelativeTint || profile.hasSetRelativeTint)
            {
                AddRangeCapability(nameof(profile.relativeTintRange), profile.relativeTintRange);
            }

            if (profile.hasBlueLevel || profile.hasGreenLevel || profile.hasRedLevel || profile.hasSetBlueLevel || profile.hasSetGreenLevel || profile.hasSetRedLevel)
            {
                // One rgbLevelRange serves red, green and blue, so any of the six color-level
                // flags publishes it; a device with only hasSetRedLevel still gets it.
                AddRangeCapability(nameof(profile.rgbLevelRange), profile.rgbLevelRange);
            }

            if (profile.hasSaturation || profile.hasSetSaturation)
            {
                AddRangeCapability(nameof(profile.saturationRange), profile.saturationRange);
            }

            if (profile.hasSharpness || profile.hasSetSharpness)
            {
                AddRangeCapability(nameof(profile.sharpnessRange), profile.sharpnessRange);
            }

            if (profile.hasAspectMode || profile.hasSetAspectMode)
            {
                // The mode lists are added before aspectMode, colorMode, gammaMode and
                // whiteBalanceMode, which refer to them by name.
                AddEnumCapability(nameof(profile.supportedAspectModes), profile.supportedAspectModes);
            }

            if (profile.hasColorMode || profile.hasSetColorMode)
            {
                AddEnumCapability(nameof(profile.supportedColorModes), profile.supportedColorModes);
            }

            if (profile.hasGammaMode || profile.hasSetGammaMode)
            {
                AddEnumCapability(nameof(profile.supportedGammaModes), profile.supportedGammaModes);
            }

            if (profile.hasWhiteBalanceMode || profile.hasSetWhiteBalanceMode)
            {
                AddEnumCapability(nameof(profile.supportedWhiteBalanceModes), profile.supportedWhiteBalanceModes);
            }

            if (profile.hasAspectMode)
            {
                // Counting the name as the first argument, string modes take the list name in the
                // fourth slot while the double levels below take the range name in the third; keep
                // these positions when copying a line between kinds.
                AddCapability<string>(nameof(profile.aspectMode), null, null, nameof(profile.supportedAspectModes), null, null);
            }

            if (profile.hasBlueLevel)
            {
                // Each double level points at its range by name and gets GetRange(0, 1) as the
                // last argument; blue, green and red all point at rgbLevelRange.
                AddCapability<double>(nameof(profile.blueLevel), null, nameof(profile.rgbLevelRange), null, null, null, GetRange(0, 1));
            }

            if (profile.hasBrightness)
            {
                AddCapability<double>(nameof(profile.brightness), null, nameof(profile.brightnessRange), null, null, null, GetRange(0, 1));
            }

            if (profile.hasColorMode)
            {
                AddCapability<string>(nameof(profile.colorMode), null, null, nameof(profile.supportedColorModes), null, null);
            }

            if (profile.hasColorTemperature)
            {
                // Unlike the doubles, the range name sits in the second slot of this call, and "K"
                // follows the two nulls.
                AddCapability<Int64>(nameof(profile.colorTemperature), nameof(profile.colorTemperatureRange), null, null, "K");
            }

            if (profile.hasContrast)
            {
                AddCapability<double>(nameof(profile.contrast), null, nameof(profile.contrastRange), null, null, null, GetRange(0, 1));
            }

            if (profile.hasGammaMode)
            {
                AddCapability<string>(nameof(profile.gammaMode), null, null, nameof(profile.supportedGammaModes), null, null);
            }

            if (profile.hasGreenLevel)
            {
                AddCapability<double>(nameof(profile.greenLevel), null, nameof(profile.rgbLevelRange), null, null, null, GetRange(0, 1));
            }

            if (profile.hasIsAutoWhiteBalanceEnabled)
            {
                // Declared by name only, with no range, list or Set action; EnableAutoWhiteBalance
                // and DisableAutoWhiteBalance below are the actions named for it.
                AddCapability<bool>(nameof(profile.isAutoWhiteBalanceEnabled));
            }

            if (profile.hasNoiseReductionLevel)
            {
                AddCapability<double>(nameof(profile.noiseReductionLevel), null, nameof(profile.noiseReductionLevelRange), null, null, null, GetRange(0, 1));
            }

            if (profile.hasRedLevel)
            {
                AddCapability<double>(nameof(profile.redLevel), null, nameof(profile.rgbLevelRange), null, null, null, GetRange(0, 1));
            }

            if (profile.hasRelativeColorTemperature)
            {
                AddCapability<double>(nameof(profile.relativeColorTemperature), null, nameof(profile.relativeColorTemperatureRange), null, null, null, GetRange(0, 1));
            }

            if (profile.hasRelativeTint)
            {
                AddCapability<double>(nameof(profile.relativeTint), null, nameof(profile.relativeTintRange), null, null, null, GetRange(0, 1));
            }

            if (profile.hasSaturation)
            {
                AddCapability<double>(nameof(profile.saturation), null, nameof(profile.saturationRange), null, null, null, GetRange(0, 1));
            }

            if (profile.hasSharpness)
            {
                AddCapability<double>(nameof(profile.sharpness), null, nameof(profile.sharpnessRange), null, null, null, GetRange(0, 1));
            }

            if (profile.hasWhiteBalanceMode)
            {
                AddCapability<string>(nameof(profile.whiteBalanceMode), null, null, nameof(profile.supportedWhiteBalanceModes), null, null);
            }

            if (profile.hasDisableAutoWhiteBalance)
            {
                // Like the enable pair and TriggerWhiteBalance, this action takes no parameters
                // and passes null for the first delegate.
                AddAction("DisableAutoWhiteBalance", null, (parms) => { return profile.DisableAutoWhiteBalance(); });
            }

            if (profile.hasEnableAutoWhiteBalance)
            {
                AddAction("EnableAutoWhiteBalance", null, (parms) => { return profile.EnableAutoWhiteBalance(); });
            }

            if (profile.hasLowerBlueLevel)
            {
                // Raise and Lower actions take no parameters, yet pass a SOLNOTECAction.Execute
                // wrapper as well as a lambda that calls the method directly, both through the
                // captured profile.
                AddAction("LowerBlueLevel", (action) => { SOLNOTECAction.Execute(action, profile.LowerBlueLevel); }, (parms) => { return profile.LowerBlueLevel(); });
            }

            if (profile.hasLowerBrightness)
            {
                AddAction("LowerBrightness", (action) => { SOLNOTECAction.Execute(action, profile.LowerBrightness); }, (parms) => { return profile.LowerBrightness(); });
            }

            if (profile.hasLowerColorTemperature)
            {
                AddAction("LowerColorTemperature", (action) => { SOLNOTECAction.Execute(action, profile.LowerColorTemperature); }, (parms) => { return profile.LowerColorTemperature(); });
            }

            if (profile.hasLowerContrast)
            {
                AddAction("LowerContrast", (action) => { SOLNOTECAction.Execute(action, profile.LowerContrast); }, (parms) => { return profile.LowerContrast(); });
            }

            if (profile.hasLowerGreenLevel)
            {
                AddAction("LowerGreenLevel", (action) => { SOLNOTECAction.Execute(action, profile.LowerGreenLevel); }, (parms) => { return profile.LowerGreenLevel(); });
            }

            if (profile.hasLowerNoiseReductionLevel)
            {
                AddAction("LowerNoiseReductionLevel", (action) => { SOLNOTECAction.Execute(action, profile.LowerNoiseReductionLevel); }, (parms) => { return profile.LowerNoiseReductionLevel(); });
            }

            if (profile.hasLowerRedLevel)
            {
                AddAction("LowerRedLevel", (action) => { SOLNOTECAction.Execute(action, profile.LowerRedLevel); }, (parms) => { return profile.LowerRedLevel(); });
            }

            if (profile.hasLowerRelativeColorTemperature)
            {
                AddAction("LowerRelativeColorTemperature", (action) => { SOLNOTECAction.Execute(action, profile.LowerRelativeColorTemperature); }, (parms) => { return profile.LowerRelativeColorTemperature(); });
            }

            if (profile.hasLowerRelativeTint)
            {
                AddAction("LowerRelativeTint", (action) => { SOLNOTECAction.Execute(action, profile.LowerRelativeTint); }, (parms) => { return profile.LowerRelativeTint(); });
            }

            if (profile.hasLowerSaturation)
            {
                AddAction("LowerSaturation", (action) => { SOLNOTECAction.Execute(action, profile.LowerSaturation); }, (parms) => { return profile.LowerSaturation(); });
            }

            if (profile.hasLowerSharpness)
            {
                AddAction("LowerSharpness", (action) => { SOLNOTECAction.Execute(action, profile.LowerSharpness); }, (parms) => { return profile.LowerSharpness(); });
            }

            if (profile.hasRaiseBlueLevel)
            {
                // The Raise group mirrors the Lower group setting for setting, but each action is
                // gated by its own flag, so a device may get one direction without the other.
                AddAction("RaiseBlueLevel", (action) => { SOLNOTECAction.Execute(action, profile.RaiseBlueLevel); }, (parms) => { return profile.RaiseBlueLevel(); });
            }

            if (profile.hasRaiseBrightness)
            {
                AddAction("RaiseBrightness", (action) => { SOLNOTECAction.Execute(action, profile.RaiseBrightness); }, (parms) => { return profile.RaiseBrightness(); });
            }

            if (profile.hasRaiseColorTemperature)
            {
                AddAction("RaiseColorTemperature", (action) => { SOLNOTECAction.Execute(action, profile.RaiseColorTemperature); }, (parms) => { return profile.RaiseColorTemperature(); });
            }

            if (profile.hasRaiseContrast)
            {
                AddAction("RaiseContrast", (action) => { SOLNOTECAction.Execute(action, profile.RaiseContrast); }, (parms) => { return profile.RaiseContrast(); });
            }

            if (profile.hasRaiseGreenLevel)
            {
                AddAction("RaiseGreenLevel", (action) => { SOLNOTECAction.Execute(action, profile.RaiseGreenLevel); }, (parms) => { return profile.RaiseGreenLevel(); });
            }

            if (profile.hasRaiseNoiseReductionLevel)
            {
                AddAction("RaiseNoiseReductionLevel", (action) => { SOLNOTECAction.Execute(action, profile.RaiseNoiseReductionLevel); }, (parms) => { return profile.RaiseNoiseReductionLevel(); });
            }

            if (profile.hasRaiseRedLevel)
            {
                AddAction("RaiseRedLevel", (action) => { SOLNOTECAction.Execute(action, profile.RaiseRedLevel); }, (parms) => { return profile.RaiseRedLevel(); });
            }

            if (profile.hasRaiseRelativeColorTemperature)
            {
                AddAction("RaiseRelativeColorTemperature", (action) => { SOLNOTECAction.Execute(action, profile.RaiseRelativeColorTemperature); }, (parms) => { return profile.RaiseRelativeColorTemperature(); });
            }

            if (profile.hasRaiseRelativeTint)
            {
                AddAction("RaiseRelativeTint", (action) => { SOLNOTECAction.Execute(action, profile.RaiseRelativeTint); }, (parms) => { return profile.RaiseRelativeTint(); });
            }

            if (profile.hasRaiseSaturation)
            {
                AddAction("RaiseSaturation", (action) => { SOLNOTECAction.Execute(action, profile.RaiseSaturation); }, (parms) => { return profile.RaiseSaturation(); });
            }

            if (profile.hasRaiseSharpness)
            {
                AddAction("RaiseSharpness", (action) => { SOLNOTECAction.Execute(action, profile.RaiseSharpness); }, (parms) => { return profile.RaiseSharpness(); });
            }

            if (profile.hasSetAspectMode)
            {
                // Set actions read one named entry from parms: "mode" for the aspect, color, gamma
                // and white balance modes.
                AddAction("SetAspectMode", (action) => { SOLNOTECAction.Execute(action, profile.SetAspectMode); }, (parms) => { return profile.SetAspectMode(parms["mode"]); });
            }

            if (profile.hasSetBlueLevel)
            {
                // The level setters (blue, brightness, contrast, green, noise reduction, red,
                // saturation, sharpness) all read "level".
                AddAction("SetBlueLevel", (action) => { SOLNOTECAction.Execute(action, profile.SetBlueLevel); }, (parms) => { return profile.SetBlueLevel(parms["level"]); });
            }

            if (profile.hasSetBrightness)
            {
                AddAction("SetBrightness", (action) => { SOLNOTECAction.Execute(action, profile.SetBrightness); }, (parms) => { return profile.SetBrightness(parms["level"]); });
            }

            if (profile.hasSetColorMode)
            {
                AddAction("SetColorMode", (action) => { SOLNOTECAction.Execute(action, profile.SetColorMode); }, (parms) => { return profile.SetColorMode(parms["mode"]); });
            }

            if (profile.hasSetColorTemperature)
            {
                // Color temperature reads "temperature", as does SetRelativeColorTemperature
                // below, while SetRelativeTint reads "tint".
                AddAction("SetColorTemperature", (action) => { SOLNOTECAction.Execute(action, profile.SetColorTemperature); }, (parms) => { return profile.SetColorTemperature(parms["temperature"]); });
            }

            if (profile.hasSetContrast)
            {
                AddAction("SetContrast", (action) => { SOLNOTECAction.Execute(action, profile.SetContrast); }, (parms) => { return profile.SetContrast(parms["level"]); });
            }

            if (profile.hasSetGammaMode)
            {
                AddAction("SetGammaMode", (action) => { SOLNOTECAction.Execute(action, profile.SetGammaMode); }, (parms) => { return profile.SetGammaMode(parms["mode"]); });
            }

            if (profile.hasSetGreenLevel)
            {
                AddAction("SetGreenLevel", (action) => { SOLNOTECAction.Execute(action, profile.SetGreenLevel); }, (parms) => { return profile.SetGreenLevel(parms["level"]); });
            }

            if (profile.hasSetNoiseReductionLevel)
            {
                AddAction("SetNoiseReductionLevel", (action) => { SOLNOTECAction.Execute(action, profile.SetNoiseReductionLevel); }, (parms) => { return profile.SetNoiseReductionLevel(parms["level"]); });
            }

            if (profile.hasSetRedLevel)
            {
                AddAction("SetRedLevel", (action) => { SOLNOTECAction.Execute(action, profile.SetRedLevel); }, (parms) => { return profile.SetRedLevel(parms["level"]); });
            }

            if (profile.hasSetRelativeColorTemperature)
            {
                AddAction("SetRelativeColorTemperature", (action) => { SOLNOTECAction.Execute(action, profile.SetRelativeColorTemperature); }, (parms) => { return profile.SetRelativeColorTemperature(parms["temperature"]); });
            }

            if (profile.hasSetRelativeTint)
            {
                AddAction("SetRelativeTint", (action) => { SOLNOTECAction.Execute(action, profile.SetRelativeTint); }, (parms) => { return profile.SetRelativeTint(parms["tint"]); });
            }

            if (profile.hasSetSaturation)
            {
                AddAction("SetSaturation", (action) => { SOLNOTECAction.Execute(action, profile.SetSaturation); }, (parms) => { return profile.SetSaturation(parms["level"]); });
            }

            if (profile.hasSetSharpness)
            {
                AddAction("SetSharpness", (action) => { SOLNOTECAction.Execute(action, profile.SetSharpness); }, (parms) => { return profile.SetSharpness(parms["level"]); });
            }

            if (profile.hasSetWhiteBalanceMode)
            {
                // White balance mode reads "mode" like the other modes, so the four mode setters
                // differ only in the method they call.
                AddAction("SetWhiteBalanceMode", (action) => { SOLNOTECAction.Execute(action, profile.SetWhiteBalanceMode); }, (parms) => { return profile.SetWhiteBalanceMode(parms["mode"]); });
            }

            if (profile.hasTriggerWhiteBalance)
            {
                // Takes no parameters and, like the other null-first actions, supplies only the
                // parms lambda; it is the last registration in the method.
                AddAction("TriggerWhiteBalance", null, (parms) => { return profile.TriggerWhiteBalance(); });
            }

        }
    }
}
