// The members through which the capability pieces (src/SDK/EntityModel/CPLLCSDKCapabilities*.cs) call the
// capabilities' on<Command> delegates that a driver assigns: each reads its arguments and calls the delegate, if set.
using System;
using System.Collections.Generic;
using Crestron.DeviceDrivers.EntityModel.Data;
using SOLNOTEC.SDK;
using SOLNOTEC.SDK.EntityModel;

namespace SOLNOTEC.BaseClass.EntityModel
{
    public partial class SOLNOTECCameraBrightness
    {
        /// <summary>
        /// Lower and Raise take no arguments and always hand the delegate
        /// SOLNOTECCommandFunction.Pulse, so no other function value can be sent through them.
        /// Every method in this group returns null whether or not a delegate is assigned, so the
        /// caller cannot tell whether anything ran.
        /// </summary>
        public object Lower() { onLower?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object Raise() { onRaise?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        /// <summary>
        /// The level goes to onSet exactly as given; no range is checked here, so an out-of-range
        /// value reaches the delegate unchanged.
        /// </summary>
        public object Set(double level) { onSet?.Invoke(level); return null; }
    }

    public partial class SOLNOTECCameraExposure
    {
        /// <summary>
        /// Each Lower and Raise pair follows the same rule: a fixed Pulse and a null result.
        /// </summary>
        public object LowerExposureCompensation() { onLowerExposureCompensation?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object RaiseExposureCompensation() { onRaiseExposureCompensation?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object LowerGain() { onLowerGain?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object RaiseGain() { onRaiseGain?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object LowerIris() { onLowerIris?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object RaiseIris() { onRaiseIris?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object LowerShutterSpeed() { onLowerShutterSpeed?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object RaiseShutterSpeed() { onRaiseShutterSpeed?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        /// <summary>
        /// These setters already receive typed values and pass them straight through, unlike
        /// SOLNOTECImageConfiguration, whose setters convert a DriverEntityValue themselves.
        /// </summary>
        public object SetExposureCompensation(long exposureCompensation) { onSetExposureCompensation?.Invoke(exposureCompensation); return null; }
        public object SetExposureMode(SOLNOTECCameraExposureExposureMode exposureMode) { onSetExposureMode?.Invoke(exposureMode); return null; }
        public object SetGain(double gain) { onSetGain?.Invoke(gain); return null; }
        public object SetIris(double iris) { onSetIris?.Invoke(iris); return null; }
        public object SetShutterSpeed(double shutterSpeed) { onSetShutterSpeed?.Invoke(shutterSpeed); return null; }
    }

    public partial class SOLNOTECSceneController
    {
        /// <summary>
        /// Any result from onRecallScene is dropped, and the method returns null.
        /// </summary>
        public object RecallScene(string sceneId) { onRecallScene?.Invoke(sceneId); return null; }
        /// <summary>
        /// This is the only method in the group that returns the delegate's result, and it always
        /// passes null as the delegate's second argument. When onSaveScene is unset, the
        /// null-conditional call yields null, so the caller sees the same null as from a delegate
        /// that returned null.
        /// </summary>
        public object SaveScene(string sceneId) { return onSaveScene?.Invoke(sceneId, null); }
    }

    public partial class SOLNOTECCameraTrackingFraming
    {
        public object Disable() { onDisable?.Invoke(); return null; }
        public object Enable() { onEnable?.Invoke(); return null; }
        /// <summary>
        /// The conversion sits inside the arguments of a null-conditional call, so GetValueAs runs
        /// only when onSetModes is assigned; with no delegate, modes is never read.
        /// </summary>
        public object SetModes(DriverEntityValue modes) { onSetModes?.Invoke(modes.GetValueAs<Dictionary<string, bool>>()); return null; }
        public object SetProfile(DriverEntityValue profileName) { onSetProfile?.Invoke(profileName.GetValueAs<string>()); return null; }
    }

    public partial class SOLNOTECImageConfiguration
    {
        /// <summary>
        /// Commands without a value call their delegate with no arguments.
        /// </summary>
        public object DisableAutoWhiteBalance() { onDisableAutoWhiteBalance?.Invoke(); return null; }
        public object EnableAutoWhiteBalance() { onEnableAutoWhiteBalance?.Invoke(); return null; }
        public object TriggerWhiteBalance() { onTriggerWhiteBalance?.Invoke(); return null; }
        /// <summary>
        /// The Lower and Raise methods in this class also always send Pulse.
        /// </summary>
        public object LowerBlueLevel() { onLowerBlueLevel?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object RaiseBlueLevel() { onRaiseBlueLevel?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object LowerBrightness() { onLowerBrightness?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object RaiseBrightness() { onRaiseBrightness?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object LowerColorTemperature() { onLowerColorTemperature?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object RaiseColorTemperature() { onRaiseColorTemperature?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object LowerContrast() { onLowerContrast?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object RaiseContrast() { onRaiseContrast?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object LowerGreenLevel() { onLowerGreenLevel?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object RaiseGreenLevel() { onRaiseGreenLevel?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object LowerNoiseReductionLevel() { onLowerNoiseReductionLevel?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object RaiseNoiseReductionLevel() { onRaiseNoiseReductionLevel?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object LowerRedLevel() { onLowerRedLevel?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object RaiseRedLevel() { onRaiseRedLevel?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object LowerRelativeColorTemperature() { onLowerRelativeColorTemperature?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object RaiseRelativeColorTemperature() { onRaiseRelativeColorTemperature?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object LowerRelativeTint() { onLowerRelativeTint?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object RaiseRelativeTint() { onRaiseRelativeTint?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object LowerSaturation() { onLowerSaturation?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object RaiseSaturation() { onRaiseSaturation?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object LowerSharpness() { onLowerSharpness?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object RaiseSharpness() { onRaiseSharpness?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        /// <summary>
        /// Each setter converts its DriverEntityValue to the type its delegate takes. For example,
        /// SetColorTemperature converts to long, SetRelativeColorTemperature converts to double,
        /// and the mode setters convert to string.
        /// </summary>
        public object SetAspectMode(DriverEntityValue mode) { onSetAspectMode?.Invoke(mode.GetValueAs<string>()); return null; }
        public object SetBlueLevel(DriverEntityValue level) { onSetBlueLevel?.Invoke(level.GetValueAs<double>()); return null; }
        public object SetBrightness(DriverEntityValue level) { onSetBrightness?.Invoke(level.GetValueAs<double>()); return null; }
        public object SetColorMode(DriverEntityValue mode) { onSetColorMode?.Invoke(mode.GetValueAs<string>()); return null; }
        public object SetColorTemperature(DriverEntityValue temperature) { onSetColorTemperature?.Invoke(temperature.GetValueAs<long>()); return null; }
        public object SetContrast(DriverEntityValue level) { onSetContrast?.Invoke(level.GetValueAs<double>()); return null; }
        public object SetGammaMode(DriverEntityValue mode) { onSetGammaMode?.Invoke(mode.GetValueAs<string>()); return null; }
        public object SetGreenLevel(DriverEntityValue level) { onSetGreenLevel?.Invoke(level.GetValueAs<double>()); return null; }
        public object SetNoiseReductionLevel(DriverEntityValue level) { onSetNoiseReductionLevel?.Invoke(level.GetValueAs<double>()); return null; }
        public object SetRedLevel(DriverEntityValue level) { onSetRedLevel?.Invoke(level.GetValueAs<double>()); return null; }
        public object SetRelativeColorTemperature(DriverEntityValue temperature) { onSetRelativeColorTemperature?.Invoke(temperature.GetValueAs<double>()); return null; }
        public object SetRelativeTint(DriverEntityValue tint) { onSetRelativeTint?.Invoke(tint.GetValueAs<double>()); return null; }
        public object SetSaturation(DriverEntityValue level) { onSetSaturation?.Invoke(level.GetValueAs<double>()); return null; }
        public object SetSharpness(DriverEntityValue level) { onSetSharpness?.Invoke(level.GetValueAs<double>()); return null; }
        public object SetWhiteBalanceMode(DriverEntityValue mode) { onSetWhiteBalanceMode?.Invoke(mode.GetValueAs<string>()); return null; }
    }

    public partial class SOLNOTECImageFocus
    {
        /// <summary>
        /// These methods receive the raw parameters dictionary and pick each argument out by a
        /// SOLNOTECApiCons key through SOLNOTECAction.getType. Closer and Farther take their
        /// command function from the parameters instead of fixing Pulse, so a caller can send
        /// functions other than a pulse here.
        /// </summary>
        public object Closer_GetValue(IDictionary<string, DriverEntityValue> parameters) { onCloser?.Invoke(SOLNOTECAction.getType<SOLNOTECCommandFunction>(parameters, SOLNOTECApiCons.cxpAction)); return null; }
        /// <summary>
        /// Methods whose delegate takes no argument never read parameters.
        /// </summary>
        public object DisableAutoAdjust_GetValue(IDictionary<string, DriverEntityValue> parameters) { onDisableAutoAdjust?.Invoke(); return null; }
        public object EnableAutoAdjust_GetValue(IDictionary<string, DriverEntityValue> parameters) { onEnableAutoAdjust?.Invoke(); return null; }
        public object Farther_GetValue(IDictionary<string, DriverEntityValue> parameters) { onFarther?.Invoke(SOLNOTECAction.getType<SOLNOTECCommandFunction>(parameters, SOLNOTECApiCons.cxpAction)); return null; }
        public object SetAutoFocusMode_GetValue(IDictionary<string, DriverEntityValue> parameters) { onSetAutoFocusMode?.Invoke(SOLNOTECAction.getType<string>(parameters, SOLNOTECApiCons.cxpMode)); return null; }
        /// <summary>
        /// Sensitivity reads the cxpLevel key as long, while SetLevel below reads the same key as
        /// double.
        /// </summary>
        public object SetAutoFocusSensitivity_GetValue(IDictionary<string, DriverEntityValue> parameters) { onSetAutoFocusSensitivity?.Invoke(SOLNOTECAction.getType<long>(parameters, SOLNOTECApiCons.cxpLevel)); return null; }
        public object SetLevel_GetValue(IDictionary<string, DriverEntityValue> parameters) { onSetLevel?.Invoke(SOLNOTECAction.getType<double>(parameters, SOLNOTECApiCons.cxpLevel)); return null; }
        public object Trigger_GetValue(IDictionary<string, DriverEntityValue> parameters) { onTrigger?.Invoke(); return null; }
    }

    public partial class SOLNOTECImageZoom
    {
        /// <summary>
        /// Zoom direction calls pass two values: the command function and a speed read as the
        /// nullable double?, so the delegate can receive a speed that has no value.
        /// </summary>
        public object In_GetValue(IDictionary<string, DriverEntityValue> parameters) { onIn?.Invoke(SOLNOTECAction.getType<SOLNOTECCommandFunction>(parameters, SOLNOTECApiCons.cxpAction), SOLNOTECAction.getType<double?>(parameters, SOLNOTECApiCons.cxpSpeed)); return null; }
        public object Out_GetValue(IDictionary<string, DriverEntityValue> parameters) { onOut?.Invoke(SOLNOTECAction.getType<SOLNOTECCommandFunction>(parameters, SOLNOTECApiCons.cxpAction), SOLNOTECAction.getType<double?>(parameters, SOLNOTECApiCons.cxpSpeed)); return null; }
        /// <summary>
        /// SetFieldOfView reads cxpValue, while SetLevel reads cxpLevel; both read their second
        /// argument, the speed, under cxpSpeed.
        /// </summary>
        public object SetFieldOfView_GetValue(IDictionary<string, DriverEntityValue> parameters) { onSetFieldOfView?.Invoke(SOLNOTECAction.getType<double>(parameters, SOLNOTECApiCons.cxpValue), SOLNOTECAction.getType<double?>(parameters, SOLNOTECApiCons.cxpSpeed)); return null; }
        public object SetLevel_GetValue(IDictionary<string, DriverEntityValue> parameters) { onSetLevel?.Invoke(SOLNOTECAction.getType<double>(parameters, SOLNOTECApiCons.cxpLevel), SOLNOTECAction.getType<double?>(parameters, SOLNOTECApiCons.cxpSpeed)); return null; }
        /// <summary>
        /// The mode is requested from getType directly as the SOLNOTECImageZoomZoomMode type.
        /// </summary>
        public object SetMode_GetValue(IDictionary<string, DriverEntityValue> parameters) { onSetMode?.Invoke(SOLNOTECAction.getType<SOLNOTECImageZoomZoomMode>(parameters, SOLNOTECApiCons.cxpMode)); return null; }
    }

    public partial class SOLNOTECMediaDevice
    {
        /// <summary>
        /// The whole route set is read from one key as a dictionary of
        /// SOLNOTECMediaDeviceActiveRoute values keyed by string.
        /// </summary>
        public object Route_GetValue(IDictionary<string, DriverEntityValue> parameters) { onRoute?.Invoke(SOLNOTECAction.getType<Dictionary<string, SOLNOTECMediaDeviceActiveRoute>>(parameters, SOLNOTECApiCons.cxpRoutes)); return null; }
    }

    public partial class SOLNOTECMediaSignal
    {
        /// <summary>
        /// The enable and disable pairs ignore parameters and call their delegate with no
        /// arguments.
        /// </summary>
        public object DisableAudioSignalLevel_GetValue(IDictionary<string, DriverEntityValue> parameters) { onDisableAudioSignalLevel?.Invoke(); return null; }
        public object DisableIsAudioActive_GetValue(IDictionary<string, DriverEntityValue> parameters) { onDisableIsAudioActive?.Invoke(); return null; }
        public object DisableIsAudioClipping_GetValue(IDictionary<string, DriverEntityValue> parameters) { onDisableIsAudioClipping?.Invoke(); return null; }
        public object EnableAudioSignalLevel_GetValue(IDictionary<string, DriverEntityValue> parameters) { onEnableAudioSignalLevel?.Invoke(); return null; }
        public object EnableIsAudioActive_GetValue(IDictionary<string, DriverEntityValue> parameters) { onEnableIsAudioActive?.Invoke(); return null; }
        public object EnableIsAudioClipping_GetValue(IDictionary<string, DriverEntityValue> parameters) { onEnableIsAudioClipping?.Invoke(); return null; }
        /// <summary>
        /// The threshold is read under cxpLevel as double.
        /// </summary>
        public object SetAudioActiveThreshold_GetValue(IDictionary<string, DriverEntityValue> parameters) { onSetAudioActiveThreshold?.Invoke(SOLNOTECAction.getType<double>(parameters, SOLNOTECApiCons.cxpLevel)); return null; }
    }

    public partial class SOLNOTECShadeAdvancedMotorControls
    {
        /// <summary>
        /// Each of these members is a property that builds a new lambda on every read. The lambda
        /// looks up its on delegate when it runs, not when the property is read, so a delegate
        /// assigned after a caller fetched setJogTime is still reached. If none is assigned, the
        /// call does nothing. Keys here are string literals rather than SOLNOTECApiCons constants.
        /// </summary>
        public Action<IDictionary<string, DriverEntityValue>> setJogTime { get { return parameters => onSetJogTime?.Invoke(SOLNOTECAction.getType<long>(parameters, "jogTime")); } }
        public Action<IDictionary<string, DriverEntityValue>> setLockoutTime { get { return parameters => onSetLockoutTime?.Invoke(SOLNOTECAction.getType<long>(parameters, "lockoutTime")); } }
        public Action<IDictionary<string, DriverEntityValue>> setMaximumMovementTime { get { return parameters => onSetMaximumMovementTime?.Invoke(SOLNOTECAction.getType<long>(parameters, "maximumMovementTime")); } }
        /// <summary>
        /// The remote switch type is read straight as the
        /// SOLNOTECShadeAdvancedMotorControlsRemoteSwitchMode type.
        /// </summary>
        public Action<IDictionary<string, DriverEntityValue>> setRemoteSwitchType { get { return parameters => onSetRemoteSwitchType?.Invoke(SOLNOTECAction.getType<SOLNOTECShadeAdvancedMotorControlsRemoteSwitchMode>(parameters, "remoteSwitchType")); } }
    }

    public partial class SOLNOTECShadeLimitAutomaticAdjustment
    {
        /// <summary>
        /// Unlike the lambdas above, this returns the onFindLimits field itself at the moment of
        /// reading. A caller that stores it keeps the old delegate after a reassignment, and gets
        /// null when none is assigned. Invoking that null directly throws NullReferenceException,
        /// so callers must test for null first.
        /// </summary>
        public Action findLimits { get { return onFindLimits; } }
    }

    public partial class SOLNOTECShadeLimitJog
    {
        /// <summary>
        /// close and open hand out their fields the same way, with the same null rule.
        /// </summary>
        public Action close { get { return onClose; } }
        public Action open { get { return onOpen; } }
    }

    public partial class SOLNOTECShadeLimitSettings
    {
        /// <summary>
        /// All the plain Action members in this class return their field as it stands.
        /// </summary>
        public Action clearCloseLimit { get { return onClearCloseLimit; } }
        public Action clearOpenLimit { get { return onClearOpenLimit; } }
        public Action closeIgnoringLimit { get { return onCloseIgnoringLimit; } }
        public Action openIgnoringLimit { get { return onOpenIgnoringLimit; } }
        public Action setCloseLimit { get { return onSetCloseLimit; } }
        public Action setOpenLimit { get { return onSetOpenLimit; } }
        public Action stopLimit { get { return onStopLimit; } }
        /// <summary>
        /// setOpenDirection alone in this class is a lambda, so it is never null and does nothing
        /// when onSetOpenDirection is unset.
        /// </summary>
        public Action<IDictionary<string, DriverEntityValue>> setOpenDirection { get { return parameters => onSetOpenDirection?.Invoke(SOLNOTECAction.getType<SOLNOTECShadeLimitSettingsDirection>(parameters, "openDirection")); } }
    }

    public partial class SOLNOTECShadeTiltLimitJog
    {
        /// <summary>
        /// The tilt jog members are field reads, so they are null until assigned.
        /// </summary>
        public Action tiltDown { get { return onTiltDown; } }
        public Action tiltUp { get { return onTiltUp; } }
    }

    public partial class SOLNOTECShadeTiltLimitSettings
    {
        /// <summary>
        /// The same field-read rule applies to every tilt limit action.
        /// </summary>
        public Action clearUpperLimit { get { return onClearUpperLimit; } }
        public Action setUpperLimit { get { return onSetUpperLimit; } }
        public Action startTiltDown { get { return onStartTiltDown; } }
        public Action startTiltUp { get { return onStartTiltUp; } }
        public Action stopTilt { get { return onStopTilt; } }
    }

    public partial class SOLNOTECShadeTiltPosition
    {
        /// <summary>
        /// The no-argument actions are returned as fields, while the two value setters below are
        /// wrapped in lambdas.
        /// </summary>
        public Action close { get { return onClose; } }
        public Action jogClosed { get { return onJogClosed; } }
        public Action jogDown { get { return onJogDown; } }
        public Action jogOpen { get { return onJogOpen; } }
        public Action jogUp { get { return onJogUp; } }
        public Action open { get { return onOpen; } }
        public Action stop { get { return onStop; } }
        public Action tiltDown { get { return onTiltDown; } }
        public Action tiltUp { get { return onTiltUp; } }
        /// <summary>
        /// Position and tilt amount are both read as double, under the literal keys position and
        /// tiltAmount.
        /// </summary>
        public Action<IDictionary<string, DriverEntityValue>> setPosition { get { return parameters => onSetPosition?.Invoke(SOLNOTECAction.getType<double>(parameters, "position")); } }
        public Action<IDictionary<string, DriverEntityValue>> setTiltAmount { get { return parameters => onSetTiltAmount?.Invoke(SOLNOTECAction.getType<double>(parameters, "tiltAmount")); } }
    }

    public partial class SOLNOTECMediaStream
    {
        /// <summary>
        /// Only channelName and destinationLocation reach the delegate; streamName and media are
        /// not used.
        /// </summary>
        public object SetDecodingLocation(string channelName, string streamName, string destinationLocation, string media) { onSetDecodingLocation?.Invoke(channelName, destinationLocation); return null; }
        /// <summary>
        /// The delegate gets null as its first argument and the name as its second.
        /// </summary>
        public object SetEncoderName(string name) { onSetEncoderName?.Invoke(null, name); return null; }
        public object SetEncodingLocation(string channelName, string streamName, string destinationLocation, string media) { onSetEncodingLocation?.Invoke(channelName, destinationLocation); return null; }
        /// <summary>
        /// The audio and video flags come from media. For example, "Audio" gives true and false,
        /// "audio+video" gives true and true, an empty or null value gives true and true, and
        /// "data" gives false and false.
        /// </summary>
        public object StartDecoding(string channelName, string streamName, string media) { onStartDecoding?.Invoke(channelName, hasAudio(media), hasVideo(media)); return null; }
        public object StartEncoding(string channelName, string streamName, string destinationLocation, string media) { onStartEncoding?.Invoke(channelName, hasAudio(media), hasVideo(media)); return null; }
        public object StopDecoding(string channelName, string streamName, string media) { onStopDecoding?.Invoke(channelName, hasAudio(media), hasVideo(media)); return null; }
        /// <summary>
        /// As in the encoding and decoding calls above, streamName and destinationLocation are not
        /// passed on; only the channel and the two flags are.
        /// </summary>
        public object StopEncoding(string channelName, string streamName, string destinationLocation, string media) { onStopEncoding?.Invoke(channelName, hasAudio(media), hasVideo(media)); return null; }
        // media names the streams to start or stop: audio, video, or both when empty.
        private static bool hasAudio(string media) { return string.IsNullOrEmpty(media) || media.IndexOf("audio", StringComparison.OrdinalIgnoreCase) >= 0; }
        /// <summary>
        /// The match ignores case and finds the word anywhere in media, so "VIDEO" and "audiovideo"
        /// both count as video.
        /// </summary>
        private static bool hasVideo(string media) { return string.IsNullOrEmpty(media) || media.IndexOf("video", StringComparison.OrdinalIgnoreCase) >= 0; }
    }

    public partial class SOLNOTECMenuButton
    {
        /// <summary>
        /// Every menu button sends a single Pulse and returns null.
        /// </summary>
        public object Back() { onBack?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object Clear() { onClear?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object Down() { onDown?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object Exit() { onExit?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object Home() { onHome?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object Info() { onInfo?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object Left() { onLeft?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object Menu() { onMenu?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object Options() { onOptions?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object PageDown() { onPageDown?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object PageUp() { onPageUp?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object PopupMenu() { onPopupMenu?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object Right() { onRight?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object Search() { onSearch?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object Select() { onSelect?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object Settings() { onSettings?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object TopMenu() { onTopMenu?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object Up() { onUp?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
    }

    public partial class SOLNOTECNumericKeypad
    {
        /// <summary>
        /// Keypad keys follow the same fixed Pulse rule.
        /// </summary>
        public object Asterisk() { onAsterisk?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object Backspace() { onBackspace?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object Clear() { onClear?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object Comma() { onComma?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object Enter() { onEnter?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object Hyphen() { onHyphen?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object Period() { onPeriod?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        public object Pound() { onPound?.Invoke(SOLNOTECCommandFunction.Pulse); return null; }
        /// <summary>
        /// The digit string is parsed with the invariant culture only when onNumber is assigned,
        /// because the argument is evaluated inside the null-conditional call. For example, "7"
        /// gives 7 and "-3" gives -3. "", "7a" or null throw before the delegate runs, and a number
        /// past the range of long throws OverflowException.
        /// </summary>
        public object Number(string number) { onNumber?.Invoke(long.Parse(number, System.Globalization.CultureInfo.InvariantCulture), SOLNOTECCommandFunction.Pulse); return null; }
    }

    public partial class SOLNOTECLightDimmerConfiguration
    {
        /// <summary>
        /// Each level is passed on unchecked, so nothing here keeps the minimum at or below the
        /// maximum.
        /// </summary>
        public object SetMaximumLevel(double level) { onSetMaximumLevel?.Invoke(level); return null; }
        public object SetMinimumLevel(double level) { onSetMinimumLevel?.Invoke(level); return null; }
        /// <summary>
        /// The raise and lower time is passed on as a long, with no unit conversion here.
        /// </summary>
        public object SetRaiseLowerTime(long raiseLowerTime) { onSetRaiseLowerTime?.Invoke(raiseLowerTime); return null; }
    }

    public partial class SOLNOTECNetworkPort
    {
        /// <summary>
        /// The port's enable and disable calls take no argument.
        /// </summary>
        public object Disable() { onDisable?.Invoke(); return null; }
        public object Enable() { onEnable?.Invoke(); return null; }
    }

    public partial class SOLNOTECOccupancySensorConfiguration
    {
        /// <summary>
        /// The enum and timeout values go to the delegates as received, and each method returns
        /// null.
        /// </summary>
        public object SetIndicatorOperation(SOLNOTECOccupancySensorConfigurationIndicatorOperation operation) { onSetIndicatorOperation?.Invoke(operation); return null; }
        public object SetProgrammaticTimeout(long timeout) { onSetProgrammaticTimeout?.Invoke(timeout); return null; }
        public object SetTimeoutType(SOLNOTECOccupancySensorConfigurationTimeoutType type) { onSetTimeoutType?.Invoke(type); return null; }
    }
}
