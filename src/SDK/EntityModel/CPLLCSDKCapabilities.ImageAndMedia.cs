/*
 * Registers image and media entities with the capabilities object and pushes their current state
 * into what was registered. Each Add method registers editors, such as ranges and supported-mode
 * lists, then values that refer to those editors by name, then actions that pair a delegate name
 * with a second argument and a getter. Initialize sends the entity's current values through
 * UpdateValue, UpdateRange or the list overload of Initialize. Most steps are gated by the
 * entity's has... flags, and for each type that has both methods, Initialize uses the same tests
 * as Add, so only registered items are updated.
 */
using Crestron.DeviceDrivers.EntityModel.Data;
using SOLNOTEC.BaseClass.EntityModel;
using System;
using System.Collections.Generic;

namespace SOLNOTEC.SDK.EntityModel
{
    public partial class CPLLCSDKCapabilities : IDisposable
    {
		#region Methods

		#region SOLNOTECImageConfiguration

		/// <summary>
		/// Pushes the image settings. A reading is updated only when its own has flag is set, but
		/// its range is updated when either the reading or its setter exists. For example, an
		/// entity with hasSetContrast and no hasContrast gets contrastRange pushed while contrast
		/// itself is skipped.
		/// </summary>
		private void Initialize(SOLNOTECImageConfiguration entity)
		{
			// Logs only when onConsole has a handler. The text joins the entity type and Name with
			// $ separators, so a Name of "Cam1" gives "Initialize - Adding
			// Entity$SOLNOTECImageConfiguration$Cam1".
			onConsole?.Invoke($"{nameof(Initialize)} - Adding Entity$SOLNOTECImageConfiguration${Name}");

			if (entity.hasAspectMode) { UpdateValue(nameof(entity.aspectMode), entity.aspectMode); }
			if (entity.hasBlueLevel) { UpdateValue(nameof(entity.blueLevel), entity.blueLevel); }
			if (entity.hasBrightness) { UpdateValue(nameof(entity.brightness), entity.brightness); }
			if (entity.hasBrightness || entity.hasSetBrightness) { UpdateRange(nameof(entity.brightnessRange), entity.brightnessRange); }
			if (entity.hasColorMode) { UpdateValue(nameof(entity.colorMode), entity.colorMode); }
			if (entity.hasColorTemperature) { UpdateValue(nameof(entity.colorTemperature), entity.colorTemperature); }
			if (entity.hasColorTemperature || entity.hasSetColorTemperature) { UpdateValue(nameof(entity.colorTemperatureRange), entity.colorTemperatureRange); }
			if (entity.hasContrast) { UpdateValue(nameof(entity.contrast), entity.contrast); }
			if (entity.hasContrast || entity.hasSetContrast) { UpdateRange(nameof(entity.contrastRange), entity.contrastRange); }
			if (entity.hasGammaMode) { UpdateValue(nameof(entity.gammaMode), entity.gammaMode); }
			if (entity.hasGreenLevel) { UpdateValue(nameof(entity.greenLevel), entity.greenLevel); }
			if (entity.hasIsAutoWhiteBalanceEnabled) { UpdateValue(nameof(entity.isAutoWhiteBalanceEnabled), entity.isAutoWhiteBalanceEnabled); }
			if (entity.hasNoiseReductionLevel) { UpdateValue(nameof(entity.noiseReductionLevel), entity.noiseReductionLevel); }
			if (entity.hasNoiseReductionLevel || entity.hasSetNoiseReductionLevel) { UpdateRange(nameof(entity.noiseReductionLevelRange), entity.noiseReductionLevelRange); }
			if (entity.hasRedLevel) { UpdateValue(nameof(entity.redLevel), entity.redLevel); }
			if (entity.hasRelativeColorTemperature) { UpdateValue(nameof(entity.relativeColorTemperature), entity.relativeColorTemperature); }
			if (entity.hasRelativeColorTemperature || entity.hasSetRelativeColorTemperature) { UpdateRange(nameof(entity.relativeColorTemperatureRange), entity.relativeColorTemperatureRange); }
			if (entity.hasRelativeTint) { UpdateValue(nameof(entity.relativeTint), entity.relativeTint); }
			if (entity.hasRelativeTint || entity.hasSetRelativeTint) { UpdateRange(nameof(entity.relativeTintRange), entity.relativeTintRange); }
			// Red, green and blue share one rgbLevelRange, which is pushed if any of the three
			// levels or any of their three setters exists. An entity with only hasSetGreenLevel
			// still gets the shared range.
			if (entity.hasBlueLevel || entity.hasGreenLevel || entity.hasRedLevel || entity.hasSetBlueLevel || entity.hasSetGreenLevel || entity.hasSetRedLevel) { UpdateRange(nameof(entity.rgbLevelRange), entity.rgbLevelRange); }
			if (entity.hasSaturation) { UpdateValue(nameof(entity.saturation), entity.saturation); }
			if (entity.hasSaturation || entity.hasSetSaturation) { UpdateRange(nameof(entity.saturationRange), entity.saturationRange); }
			if (entity.hasSharpness) { UpdateValue(nameof(entity.sharpness), entity.sharpness); }
			if (entity.hasSharpness || entity.hasSetSharpness) { UpdateRange(nameof(entity.sharpnessRange), entity.sharpnessRange); }
			// Supported-mode lists go through the Initialize(name, list) overload rather than
			// UpdateValue or UpdateRange. Like the ranges, each list is sent when either the mode
			// or its setter exists.
			if (entity.hasAspectMode || entity.hasSetAspectMode) { Initialize(nameof(entity.supportedAspectModes), entity.supportedAspectModes); }
			if (entity.hasColorMode || entity.hasSetColorMode) { Initialize(nameof(entity.supportedColorModes), entity.supportedColorModes); }
			if (entity.hasGammaMode || entity.hasSetGammaMode) { Initialize(nameof(entity.supportedGammaModes), entity.supportedGammaModes); }
			if (entity.hasWhiteBalanceMode || entity.hasSetWhiteBalanceMode) { Initialize(nameof(entity.supportedWhiteBalanceModes), entity.supportedWhiteBalanceModes); }
			if (entity.hasWhiteBalanceMode) { UpdateValue(nameof(entity.whiteBalanceMode), entity.whiteBalanceMode); }
		}
		#endregion

		#region SOLNOTECImageFocus

		/// <summary>
		/// Registers focus features in three sections: editors, then values, then actions. The
		/// values refer to editors only by name: autoFocusSensitivity names
		/// autoFocusSensitivityRange, autoFocusMode names supportedAutoFocusModes, and level names
		/// levelRange. Those editors are registered in the first section, before the values that
		/// name them.
		/// </summary>
		private void Add(SOLNOTECImageFocus entity)
		{
			onConsole?.Invoke($"{nameof(Add)} - Adding Entity$SOLNOTECImageFocus${Name}");

			#region Editors
			// Each editor is registered when either the reading or its setter exists, so a
			// set-only sensitivity still has a range for its setter.
			if (entity.hasAutoFocusSensitivity || entity.hasSetAutoFocusSensitivity) { Add(nameof(entity.autoFocusSensitivityRange), entity.autoFocusSensitivityRange); }
			if (entity.hasLevel || entity.hasSetLevel) { Initialize(nameof(entity.levelRange), entity.levelRange); }
			if (entity.hasAutoFocusMode || entity.hasSetAutoFocusMode) { Add(nameof(entity.supportedAutoFocusModes), entity.supportedAutoFocusModes); }
			#endregion
		
			#region Values
			// The mode is a string tied to its supported list through the fourth argument, the
			// sensitivity is a long tied to its range through the second argument, and the level
			// is a double tied to levelRange through the third argument, with Add(0, 1) as its
			// last argument.
			if (entity.hasAutoFocusMode) { Add<string>(nameof(entity.autoFocusMode), null, null, nameof(entity.supportedAutoFocusModes)); }
			if (entity.hasAutoFocusSensitivity) { Add<long>(nameof(entity.autoFocusSensitivity), nameof(entity.autoFocusSensitivityRange)); }
			if (entity.hasIsAutoAdjustEnabled) { Add<bool>(nameof(entity.isAutoAdjustEnabled)); }
			if (entity.hasLevel) { Add<double>(nameof(entity.level), null, nameof(entity.levelRange), null, null, null, Add(0, 1)); }
			#endregion
		
			#region Actions
			// Each action pairs the delegate name with a second argument and the entity's getter.
			// DisableAutoAdjust, EnableAutoAdjust and Trigger pass null as the second argument,
			// while Closer, Farther and the three setters pass the result of their matching on...
			// method.
			if (entity.hasCloser) { Add(nameof(entity.onCloser), onCloser(), entity.Closer_GetValue);}
			if (entity.hasDisableAutoAdjust) { Add(nameof(entity.onDisableAutoAdjust), null, entity.DisableAutoAdjust_GetValue); }
			if (entity.hasEnableAutoAdjust) { Add(nameof(entity.onEnableAutoAdjust), null, entity.EnableAutoAdjust_GetValue); }
			if (entity.hasFarther) { Add(nameof(entity.onFarther), onFarther(), entity.Farther_GetValue); }
			if (entity.hasSetAutoFocusMode) { Add(nameof(entity.onSetAutoFocusMode), onSetAutoFocusMode(), entity.SetAutoFocusMode_GetValue); }
			if (entity.hasSetAutoFocusSensitivity) { Add(nameof(entity.onSetAutoFocusSensitivity), onSetAutoFocusSensitivity(), entity.SetAutoFocusSensitivity_GetValue); }
			if (entity.hasSetLevel) { Add(nameof(entity.onSetLevel), onSetLevel(), entity.SetLevel_GetValue); }
			if (entity.hasTrigger) { Add(nameof(entity.onTrigger), null, entity.Trigger_GetValue); }
			#endregion
		}
		/// <summary>
		/// Pushes the current focus values using the same flag tests as Add, so nothing is updated
		/// that Add did not register. The range and the supported list are pushed when the reading
		/// or its setter exists.
		/// </summary>
		private void Initialize(SOLNOTECImageFocus entity)
		{
			onConsole?.Invoke($"{nameof(Initialize)} - Initializing Entity$SOLNOTECImageFocus${Name}");
	
			if (entity.hasAutoFocusMode) { UpdateValue(nameof(entity.autoFocusMode), entity.autoFocusMode);}
			if (entity.hasAutoFocusSensitivity) { UpdateValue(nameof(entity.autoFocusSensitivity), entity.autoFocusSensitivity);}
			if (entity.hasAutoFocusSensitivity || entity.hasSetAutoFocusSensitivity) { UpdateValue(nameof(entity.autoFocusSensitivityRange), entity.autoFocusSensitivityRange);}
			if (entity.hasIsAutoAdjustEnabled) { UpdateValue(nameof(entity.isAutoAdjustEnabled), entity.isAutoAdjustEnabled);}
			if (entity.hasLevel) { UpdateValue(nameof(entity.level), entity.level);}
			if (entity.hasLevel || entity.hasSetLevel) { UpdateRange(nameof(entity.levelRange), entity.levelRange);}
			if (entity.hasAutoFocusMode || entity.hasSetAutoFocusMode) { Initialize(nameof(entity.supportedAutoFocusModes), entity.supportedAutoFocusModes);}
		}
		#endregion
		#region SOLNOTECImageZoom

		/// <summary>
		/// Registers the zoom features. speedRange is registered when the entity can zoom in or out
		/// or can set its field of view or level. For example, an entity with only hasIn gets
		/// speedRange but neither fieldOfViewRange nor levelRange.
		/// </summary>
		private void Add(SOLNOTECImageZoom entity)
		{
			onConsole?.Invoke($"{nameof(Add)} - Adding Entity$SOLNOTECImageZoom${Name}");

			#region Editors
			if (entity.hasFieldOfView || entity.hasSetFieldOfView) { Add(nameof(entity.fieldOfViewRange), entity.fieldOfViewRange); }
			if (entity.hasLevel || entity.hasSetLevel) { Add(nameof(entity.levelRange), entity.levelRange); }
			if (entity.hasIn || entity.hasOut || entity.hasSetFieldOfView || entity.hasSetLevel) { Initialize(nameof(entity.speedRange), entity.speedRange); }
			#endregion
		
			#region Values
			// Field of view and level take their range name as the second argument and Add(0,
			// null) as the last argument, unlike the focus level, which passes its range third.
			if (entity.hasFieldOfView) { Add<double>(nameof(entity.fieldOfView), nameof(entity.fieldOfViewRange), null, null, null, null, Add(0, null)); }
			if (entity.hasLevel) { Add<double>(nameof(entity.level), nameof(entity.levelRange), null, null, null, null, Add(0, null)); }
			// Here the mode and its supported list are both plain values, each gated by its own
			// flag, whereas focus registers its supported list as an editor.
			if (entity.hasMode) { Add<SOLNOTECImageZoomZoomMode>(nameof(entity.mode)); }
			if (entity.hasSupportedModes) { Add<List<SOLNOTECImageZoomZoomMode>>(nameof(entity.supportedModes)); }
			#endregion
		
			#region Actions
			// Every zoom action passes the result of its matching on... method as the second
			// argument; none of them passes null.
			if (entity.hasIn) { Add(nameof(entity.onIn), onIn(), entity.In_GetValue); }
			if (entity.hasOut) { Add(nameof(entity.onOut), onOut(), entity.Out_GetValue); }
			if (entity.hasSetFieldOfView) { Add(nameof(entity.onSetFieldOfView), onSetFieldOfView(), entity.SetFieldOfView_GetValue); }
			if (entity.hasSetLevel) { Add(nameof(entity.onSetLevel), onSetLevel(), entity.SetLevel_GetValue); }
			if (entity.hasSetMode) { Add(nameof(entity.onSetMode), onSetMode(), entity.SetMode_GetValue); }
			#endregion
		}
		/// <summary>
		/// Uses the same tests as Add, including the four-way test for speedRange, so speedRange is
		/// pushed in exactly the cases where it was registered.
		/// </summary>
		private void Initialize(SOLNOTECImageZoom entity)
		{
			onConsole?.Invoke($"{nameof(Initialize)} - Initializing Entity$SOLNOTECImageZoom${Name}");
	
			if (entity.hasFieldOfView) { UpdateValue(nameof(entity.fieldOfView), entity.fieldOfView);}
			if (entity.hasFieldOfView || entity.hasSetFieldOfView) { UpdateValue(nameof(entity.fieldOfViewRange), entity.fieldOfViewRange);}
			if (entity.hasLevel) { UpdateValue(nameof(entity.level), entity.level);}
			if (entity.hasLevel || entity.hasSetLevel) { UpdateValue(nameof(entity.levelRange), entity.levelRange);}
			if (entity.hasMode) { UpdateValue(nameof(entity.mode), entity.mode);}
			if (entity.hasIn || entity.hasOut || entity.hasSetFieldOfView || entity.hasSetLevel) { UpdateRange(nameof(entity.speedRange), entity.speedRange);}
			if (entity.hasSupportedModes) { UpdateValue(nameof(entity.supportedModes), entity.supportedModes);}
		}
		#endregion
		#region SOLNOTECMediaContentContext

		/// <summary>
		/// Registers up to four suitability values, one per flag. This entity has no editors and no
		/// actions.
		/// </summary>
		private void Add(SOLNOTECMediaContentContext entity)
		{
			onConsole?.Invoke($"{nameof(Add)} - Adding Entity$SOLNOTECMediaContentContext${Name}");

			#region Values
			if (entity.hasMicrophone) { Add<SOLNOTECMediaContentContextSuitability>(nameof(entity.microphone)); }
			if (entity.hasSpeaker) { Add<SOLNOTECMediaContentContextSuitability>(nameof(entity.speaker)); }
			if (entity.hasVideoCamera) { Add<SOLNOTECMediaContentContextSuitability>(nameof(entity.videoCamera)); }
			if (entity.hasVideoDisplay) { Add<SOLNOTECMediaContentContextSuitability>(nameof(entity.videoDisplay)); }
			#endregion
		}
		/// <summary>
		/// Pushes the four suitability values under the same flags Add used.
		/// </summary>
		private void Initialize(SOLNOTECMediaContentContext entity)
		{
			onConsole?.Invoke($"{nameof(Initialize)} - Initializing Entity$SOLNOTECMediaContentContext${Name}");
	
			if (entity.hasMicrophone) { UpdateValue(nameof(entity.microphone), entity.microphone);}
			if (entity.hasSpeaker) { UpdateValue(nameof(entity.speaker), entity.speaker);}
			if (entity.hasVideoCamera) { UpdateValue(nameof(entity.videoCamera), entity.videoCamera);}
			if (entity.hasVideoDisplay) { UpdateValue(nameof(entity.videoDisplay), entity.videoDisplay);}
		}
		#endregion
		#region SOLNOTECMediaDevice

		/// <summary>
		/// Registers routes, connectors, nodes and node sub-containers, each as a dictionary keyed
		/// by string under its own flag, plus a single Route action.
		/// </summary>
		private void Add(SOLNOTECMediaDevice entity)
		{
			onConsole?.Invoke($"{nameof(Add)} - Adding Entity$SOLNOTECMediaDevice${Name}");

			#region Values
			if (entity.hasActiveRoutes) { Add<Dictionary<string, SOLNOTECMediaDeviceActiveRoute>>(nameof(entity.activeRoutes)); }
			if (entity.hasAvailableRoutes) { Add<Dictionary<string, SOLNOTECMediaDeviceAvailableRoute>>(nameof(entity.availableRoutes)); }
			if (entity.hasConnectors) { Add<Dictionary<string, SOLNOTECMediaDeviceConnector>>(nameof(entity.connectors)); }
			if (entity.hasNodeSubContainers) { Add<Dictionary<string, SOLNOTECMediaDeviceNodeSubContainer>>(nameof(entity.nodeSubContainers)); }
			if (entity.hasNodes) { Add<Dictionary<string, SOLNOTECMediaDeviceNode>>(nameof(entity.nodes)); }
			#endregion
		
			#region Actions
			// Route is the only action, and it passes the result of onRoute() as its second
			// argument.
			if (entity.hasRoute) { Add(nameof(entity.onRoute), onRoute(), entity.Route_GetValue); }
			#endregion
		}
		/// <summary>
		/// Pushes each dictionary as a whole through UpdateValue. There is no update of individual
		/// entries here.
		/// </summary>
		private void Initialize(SOLNOTECMediaDevice entity)
		{
			onConsole?.Invoke($"{nameof(Initialize)} - Initializing Entity$SOLNOTECMediaDevice${Name}");
	
			if (entity.hasActiveRoutes) { UpdateValue(nameof(entity.activeRoutes), entity.activeRoutes);}
			if (entity.hasAvailableRoutes) { UpdateValue(nameof(entity.availableRoutes), entity.availableRoutes);}
			if (entity.hasConnectors) { UpdateValue(nameof(entity.connectors), entity.connectors);}
			if (entity.hasNodeSubContainers) { UpdateValue(nameof(entity.nodeSubContainers), entity.nodeSubContainers);}
			if (entity.hasNodes) { UpdateValue(nameof(entity.nodes), entity.nodes);}
		}
		#endregion
		#region SOLNOTECMediaSignal

		/// <summary>
		/// Registers the signal features. The threshold editor comes first because the threshold
		/// value names it, and the units are registered before the threshold because the threshold
		/// names them as well.
		/// </summary>
		private void Add(SOLNOTECMediaSignal entity)
		{
			onConsole?.Invoke($"{nameof(Add)} - Adding Entity$SOLNOTECMediaSignal${Name}");

			#region Editors
			if (entity.hasAudioActiveThreshold || entity.hasSetAudioActiveThreshold) { Add(nameof(entity.audioActiveThresholdRange), entity.audioActiveThresholdRange); }
			#endregion
		
			#region Values
			// Registered for every media signal with no flag test, even one without
			// hasAudioActiveThreshold, so the threshold below can always refer to it by name.
			Add<string>(nameof(entity.audioActiveThresholdUnits));
			// The threshold names its range in the second argument and its units in the sixth,
			// leaving the other optional arguments null.
			if (entity.hasAudioActiveThreshold) { Add<double>(nameof(entity.audioActiveThreshold), nameof(entity.audioActiveThresholdRange), null, null, null, nameof(entity.audioActiveThresholdUnits), null); }
			if (entity.hasAudioSignalLevelDecibels) { Add<double>(nameof(entity.audioSignalLevelDecibels)); }
			if (entity.hasAudioSignalLevelRelative) { Add<double>(nameof(entity.audioSignalLevelRelative)); }
			if (entity.hasIsAudioActive) { Add<bool>(nameof(entity.isAudioActive)); }
			if (entity.hasIsAudioActiveEnabled) { Add<bool>(nameof(entity.isAudioActiveEnabled)); }
			if (entity.hasIsAudioClipping) { Add<bool>(nameof(entity.isAudioClipping)); }
			if (entity.hasIsAudioClippingEnabled) { Add<bool>(nameof(entity.isAudioClippingEnabled)); }
			if (entity.hasIsAudioPresent) { Add<bool>(nameof(entity.isAudioPresent)); }
			if (entity.hasIsAudioSignalLevelEnabled) { Add<bool>(nameof(entity.isAudioSignalLevelEnabled)); }
			if (entity.hasIsHdcp) { Add<bool>(nameof(entity.isHdcp)); }
			if (entity.hasIsVideoPresent) { Add<bool>(nameof(entity.isVideoPresent)); }
			#endregion
		
			#region Actions
			// The six enable and disable actions pass null as their second argument. Only
			// SetAudioActiveThreshold passes the result of a matching on... method.
			if (entity.hasDisableAudioSignalLevel) { Add(nameof(entity.onDisableAudioSignalLevel), null, entity.DisableAudioSignalLevel_GetValue); }
			if (entity.hasDisableIsAudioActive) { Add(nameof(entity.onDisableIsAudioActive), null, entity.DisableIsAudioActive_GetValue); }
			if (entity.hasDisableIsAudioClipping) { Add(nameof(entity.onDisableIsAudioClipping), null, entity.DisableIsAudioClipping_GetValue); }
			if (entity.hasEnableAudioSignalLevel) { Add(nameof(entity.onEnableAudioSignalLevel), null, entity.EnableAudioSignalLevel_GetValue); }
			if (entity.hasEnableIsAudioActive) { Add(nameof(entity.onEnableIsAudioActive), null, entity.EnableIsAudioActive_GetValue); }
			if (entity.hasEnableIsAudioClipping) { Add(nameof(entity.onEnableIsAudioClipping), null, entity.EnableIsAudioClipping_GetValue); }
			if (entity.hasSetAudioActiveThreshold) { Add(nameof(entity.onSetAudioActiveThreshold), onSetAudioActiveThreshold(), entity.SetAudioActiveThreshold_GetValue); }
			#endregion
		}
		/// <summary>
		/// Mirrors Add: the units are pushed without a test, and every other value is pushed under
		/// the same flag that gated its registration.
		/// </summary>
		private void Initialize(SOLNOTECMediaSignal entity)
		{
			onConsole?.Invoke($"{nameof(Initialize)} - Initializing Entity$SOLNOTECMediaSignal${Name}");
	
			// Sent unconditionally, to match its unconditional registration in Add, so every
			// signal reports its units even when it has no threshold.
			UpdateValue(nameof(entity.audioActiveThresholdUnits), entity.audioActiveThresholdUnits);
			if (entity.hasAudioActiveThreshold) { UpdateValue(nameof(entity.audioActiveThreshold), entity.audioActiveThreshold);}
			if (entity.hasAudioActiveThreshold || entity.hasSetAudioActiveThreshold) { UpdateValue(nameof(entity.audioActiveThresholdRange), entity.audioActiveThresholdRange);}
			if (entity.hasAudioSignalLevelDecibels) { UpdateValue(nameof(entity.audioSignalLevelDecibels), entity.audioSignalLevelDecibels);}
			if (entity.hasAudioSignalLevelRelative) { UpdateValue(nameof(entity.audioSignalLevelRelative), entity.audioSignalLevelRelative);}
			if (entity.hasIsAudioActive) { UpdateValue(nameof(entity.isAudioActive), entity.isAudioActive);}
			if (entity.hasIsAudioActiveEnabled) { UpdateValue(nameof(entity.isAudioActiveEnabled), entity.isAudioActiveEnabled);}
			if (entity.hasIsAudioClipping) { UpdateValue(nameof(entity.isAudioClipping), entity.isAudioClipping);}
			if (entity.hasIsAudioClippingEnabled) { UpdateValue(nameof(entity.isAudioClippingEnabled), entity.isAudioClippingEnabled);}
			if (entity.hasIsAudioPresent) { UpdateValue(nameof(entity.isAudioPresent), entity.isAudioPresent);}
			if (entity.hasIsAudioSignalLevelEnabled) { UpdateValue(nameof(entity.isAudioSignalLevelEnabled), entity.isAudioSignalLevelEnabled);}
			if (entity.hasIsHdcp) { UpdateValue(nameof(entity.isHdcp), entity.isHdcp);}
			if (entity.hasIsVideoPresent) { UpdateValue(nameof(entity.isVideoPresent), entity.isVideoPresent);}
		}
		#endregion
		#endregion
    }
}
