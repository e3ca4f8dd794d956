/*
 * Models a set of image settings as capability flags, current values, ranges and option lists,
 * plus one public callback per command. Each setting's value sits beside a has-flag saying whether
 * it is offered. Most numeric values also sit beside a SOLNOTECRange, and each mode string has a
 * list of supported modes. Enable, disable, lower, raise, set and trigger commands each have their
 * own has-flag and a delegate field with the same stem, which the owner assigns to carry the
 * request out. Properties only store and return: nothing here checks ranges, matches modes against
 * lists, or calls any delegate.
 */
using System;
using System.Collections.Generic;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("imageConfiguration")]
    public partial class SOLNOTECImageConfiguration
    {
        #region Local Variables
        /// <summary>
        /// Each has-flag paired with a value marks whether that setting is offered. The constructor
        /// sets all of them true, so a new instance claims every setting until a caller clears
        /// flags.
        /// </summary>
        private bool _hasAspectMode;
        private string _aspectMode;

        private bool _hasBlueLevel;
        /// <summary>
        /// The level and similar double values are never written by the constructor. They start at
        /// the C# default of 0.0 while their has-flags already read true, so a fresh instance
        /// reports hasBlueLevel true with blueLevel 0.0.
        /// </summary>
        private double _blueLevel;

        private bool _hasBrightness;
        private double _brightness;
        /// <summary>
        /// Ranges are created in the constructor rather than left null, so brightnessRange and the
        /// others can be read straight after construction. Nothing in this class holds brightness
        /// inside its range.
        /// </summary>
        private SOLNOTECRange _brightnessRange;

        private bool _hasColorMode;
        private string _colorMode;

        private bool _hasColorTemperature;
        /// <summary>
        /// Colour temperature is the only numeric setting stored as a long, matching
        /// onSetColorTemperature, while relativeColorTemperature is a double. A value such as 6500
        /// stays whole, and assigning a double here needs an explicit cast that drops the fraction.
        /// </summary>
        private long _colorTemperature;
        private SOLNOTECRange _colorTemperatureRange;

        private bool _hasContrast;
        private double _contrast;
        private SOLNOTECRange _contrastRange;

        private bool _hasGammaMode;
        private string _gammaMode;

        private bool _hasGreenLevel;
        private double _greenLevel;

        private bool _hasIsAutoWhiteBalanceEnabled;
        /// <summary>
        /// This starts at the default false, so a fresh instance reports
        /// hasIsAutoWhiteBalanceEnabled true with isAutoWhiteBalanceEnabled false.
        /// </summary>
        private bool _isAutoWhiteBalanceEnabled;
        private bool _hasNoiseReductionLevel;
        private double _noiseReductionLevel;
        private SOLNOTECRange _noiseReductionLevelRange;

        private bool _hasRedLevel;
        private double _redLevel;
        private bool _hasRelativeColorTemperature;
        private double _relativeColorTemperature;
        private SOLNOTECRange _relativeColorTemperatureRange;

        private bool _hasRelativeTint;
        private double _relativeTint;
        private SOLNOTECRange _relativeTintRange;

        /// <summary>
        /// Unlike every other range, this one has no has-flag and no single value field beside it.
        /// The red, green and blue level fields carry no range field of their own.
        /// </summary>
        private SOLNOTECRange _rgbLevelRange;
        private bool _hasSaturation;
        private double _saturation;
        private SOLNOTECRange _saturationRange;

        private bool _hasSharpness;
        private double _sharpness;
        private SOLNOTECRange _sharpnessRange;

        /// <summary>
        /// The supported mode lists start empty, and so do the matching mode strings. Nothing
        /// checks that aspectMode, colorMode, gammaMode or whiteBalanceMode appears in its list.
        /// </summary>
        private List<string> _supportedAspectModes;
        private List<string> _supportedColorModes;
        private List<string> _supportedGammaModes;
        private List<string> _supportedWhiteBalanceModes;

        /// <summary>
        /// whiteBalanceMode uses supportedWhiteBalanceModes as its option list, while
        /// isAutoWhiteBalanceEnabled is a separate boolean. Nothing in this class keeps the two in
        /// step.
        /// </summary>
        private bool _hasWhiteBalanceMode;
        private string _whiteBalanceMode;

        /// <summary>
        /// The flags from here down describe commands rather than state. Each is matched by a
        /// delegate of the same stem in the Delegates region: enable and disable auto white
        /// balance, step lowers and raises, direct sets, and a white balance trigger.
        /// </summary>
        private bool _hasDisableAutoWhiteBalance;
        private bool _hasEnableAutoWhiteBalance;

        /// <summary>
        /// The lower and raise flags cover the same eleven numeric settings. The aspect, colour,
        /// gamma and white balance modes have no step commands, only set.
        /// </summary>
        private bool _hasLowerBlueLevel;
        private bool _hasLowerBrightness;
        private bool _hasLowerColorTemperature;
        private bool _hasLowerContrast;
        private bool _hasLowerGreenLevel;
        private bool _hasLowerNoiseReductionLevel;
        private bool _hasLowerRedLevel;
        private bool _hasLowerRelativeColorTemperature;
        private bool _hasLowerRelativeTint;
        private bool _hasLowerSaturation;
        private bool _hasLowerSharpness;

        private bool _hasRaiseBlueLevel;
        private bool _hasRaiseBrightness;
        private bool _hasRaiseColorTemperature;
        private bool _hasRaiseContrast;
        private bool _hasRaiseGreenLevel;
        private bool _hasRaiseNoiseReductionLevel;
        private bool _hasRaiseRedLevel;
        private bool _hasRaiseRelativeColorTemperature;
        private bool _hasRaiseRelativeTint;
        private bool _hasRaiseSaturation;
        private bool _hasRaiseSharpness;

        /// <summary>
        /// There are fifteen set flags, one for each value-bearing setting except
        /// isAutoWhiteBalanceEnabled, which has only the enable and disable commands.
        /// </summary>
        private bool _hasSetAspectMode;
        private bool _hasSetBlueLevel;
        private bool _hasSetBrightness;
        private bool _hasSetColorMode;
        private bool _hasSetColorTemperature;
        private bool _hasSetContrast;
        private bool _hasSetGammaMode;
        private bool _hasSetGreenLevel;
        private bool _hasSetNoiseReductionLevel;
        private bool _hasSetRedLevel;
        private bool _hasSetRelativeColorTemperature;
        private bool _hasSetRelativeTint;
        private bool _hasSetSaturation;
        private bool _hasSetSharpness;
        private bool _hasSetWhiteBalanceMode;
        /// <summary>
        /// This pairs with onTriggerWhiteBalance, which takes no argument and has no stored value
        /// beside it.
        /// </summary>
        private bool _hasTriggerWhiteBalance;
        #endregion

        #region C-Tors & D-Tors
        /// <summary>
        /// Turns every has-flag on and gives strings, ranges and lists non-null starting values.
        /// Numeric values and isAutoWhiteBalanceEnabled stay at zero and false, and every delegate
        /// field stays null.
        /// </summary>
        public SOLNOTECImageConfiguration()
        {
            _hasAspectMode = true;
            _aspectMode = string.Empty;

            // No starting value is written for blueLevel, so it stays 0.0 with its flag already
            // true. The same holds for the other doubles and for colorTemperature, which starts at
            // 0.
            _hasBlueLevel = true;

            _hasBrightness = true;
            _brightnessRange = new SOLNOTECRange();

            _hasColorMode = true;
            _colorMode = string.Empty;

            _hasColorTemperature = true;
            _colorTemperatureRange = new SOLNOTECRange();

            _hasContrast = true;
            _contrastRange = new SOLNOTECRange();

            _hasGammaMode = true;
            _gammaMode = string.Empty;

            _hasGreenLevel = true;

            _hasIsAutoWhiteBalanceEnabled = true;
            _hasNoiseReductionLevel = true;
            _noiseReductionLevelRange = new SOLNOTECRange();

            _hasRedLevel = true;

            _hasRelativeColorTemperature = true;
            _relativeColorTemperatureRange = new SOLNOTECRange();

            _hasRelativeTint = true;
            _relativeTintRange = new SOLNOTECRange();

            // rgbLevelRange is created here even though no has-flag guards it, so reading it on a
            // fresh instance never yields null.
            _rgbLevelRange = new SOLNOTECRange();
            _hasSaturation = true;
            _saturationRange = new SOLNOTECRange();

            _hasSharpness = true;
            _sharpnessRange = new SOLNOTECRange();

            // The lists start empty rather than null, so iterating supported modes on a fresh
            // instance yields nothing instead of throwing.
            _supportedAspectModes = new List<string>();
            _supportedColorModes = new List<string>();
            _supportedGammaModes = new List<string>();
            _supportedWhiteBalanceModes = new List<string>();

            _hasWhiteBalanceMode = true;
            _whiteBalanceMode = string.Empty;

            // Command flags start true as well, so a fresh instance advertises every command while
            // each delegate is still null. A flag reading true says nothing about whether its
            // delegate has been assigned.
            _hasDisableAutoWhiteBalance = true;
            _hasEnableAutoWhiteBalance = true;

            _hasLowerBlueLevel = true;
            _hasLowerBrightness = true;
            _hasLowerColorTemperature = true;
            _hasLowerContrast = true;
            _hasLowerGreenLevel = true;
            _hasLowerNoiseReductionLevel = true;
            _hasLowerRedLevel = true;
            _hasLowerRelativeColorTemperature = true;
            _hasLowerRelativeTint = true;
            _hasLowerSaturation = true;
            _hasLowerSharpness = true;

            _hasRaiseBlueLevel = true;
            _hasRaiseBrightness = true;
            _hasRaiseColorTemperature = true;
            _hasRaiseContrast = true;
            _hasRaiseGreenLevel = true;
            _hasRaiseNoiseReductionLevel = true;
            _hasRaiseRedLevel = true;
            _hasRaiseRelativeColorTemperature = true;
            _hasRaiseRelativeTint = true;
            _hasRaiseSaturation = true;
            _hasRaiseSharpness = true;

            _hasSetAspectMode = true;
            _hasSetBlueLevel = true;
            _hasSetBrightness = true;
            _hasSetColorMode = true;
            _hasSetColorTemperature = true;
            _hasSetContrast = true;
            _hasSetGammaMode = true;
            _hasSetGreenLevel = true;
            _hasSetNoiseReductionLevel = true;
            _hasSetRedLevel = true;
            _hasSetRelativeColorTemperature = true;
            _hasSetRelativeTint = true;
            _hasSetSaturation = true;
            _hasSetSharpness = true;
            _hasSetWhiteBalanceMode = true;
            _hasTriggerWhiteBalance = true;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Each property reads or writes its backing field directly, with no range check, no list
        /// check and no delegate call. Setting brightness to 150 stores 150 whatever
        /// brightnessRange holds, and no callback learns of it.
        /// </summary>
        public bool hasAspectMode
        {
            get { return _hasAspectMode; }
            set { _hasAspectMode = value; }
        }
        /// <summary>
        /// Clearing hasAspectMode does not reset aspectMode. The string keeps its last value, and
        /// the two are read separately.
        /// </summary>
        public string aspectMode
        {
            get { return _aspectMode; }
            set { _aspectMode = value; }
        }

        public bool hasBlueLevel
        {
            get { return _hasBlueLevel; }
            set { _hasBlueLevel = value; }
        }
        public double blueLevel
        {
            get { return _blueLevel; }
            set { _blueLevel = value; }
        }

        public bool hasBrightness
        {
            get { return _hasBrightness; }
            set { _hasBrightness = value; }
        }
        public double brightness
        {
            get { return _brightness; }
            set { _brightness = value; }
        }
        /// <summary>
        /// The setter replaces the whole range object and accepts null, which undoes the non-null
        /// start the constructor gives. The other range properties behave the same way.
        /// </summary>
        public SOLNOTECRange brightnessRange
        {
            get { return _brightnessRange; }
            set { _brightnessRange = value; }
        }

        public bool hasColorMode
        {
            get { return _hasColorMode; }
            set { _hasColorMode = value; }
        }
        public string colorMode
        {
            get { return _colorMode; }
            set { _colorMode = value; }
        }

        public bool hasColorTemperature
        {
            get { return _hasColorTemperature; }
            set { _hasColorTemperature = value; }
        }
        /// <summary>
        /// This reads and writes a long, so a double such as 6500.5 must be cast before assignment
        /// and becomes 6500.
        /// </summary>
        public long colorTemperature
        {
            get { return _colorTemperature; }
            set { _colorTemperature = value; }
        }
        public SOLNOTECRange colorTemperatureRange
        {
            get { return _colorTemperatureRange; }
            set { _colorTemperatureRange = value; }
        }

        public bool hasContrast
        {
            get { return _hasContrast; }
            set { _hasContrast = value; }
        }
        public double contrast
        {
            get { return _contrast; }
            set { _contrast = value; }
        }
        public SOLNOTECRange contrastRange
        {
            get { return _contrastRange; }
            set { _contrastRange = value; }
        }

        public bool hasGammaMode
        {
            get { return _hasGammaMode; }
            set { _hasGammaMode = value; }
        }
        public string gammaMode
        {
            get { return _gammaMode; }
            set { _gammaMode = value; }
        }

        public bool hasGreenLevel
        {
            get { return _hasGreenLevel; }
            set { _hasGreenLevel = value; }
        }
        public double greenLevel
        {
            get { return _greenLevel; }
            set { _greenLevel = value; }
        }

        public bool hasIsAutoWhiteBalanceEnabled
        {
            get { return _hasIsAutoWhiteBalanceEnabled; }
            set { _hasIsAutoWhiteBalanceEnabled = value; }
        }
        /// <summary>
        /// This value has only enable and disable commands, not a set command. Writing it here
        /// changes stored state and calls nothing.
        /// </summary>
        public bool isAutoWhiteBalanceEnabled
        {
            get { return _isAutoWhiteBalanceEnabled; }
            set { _isAutoWhiteBalanceEnabled = value; }
        }

        public bool hasNoiseReductionLevel
        {
            get { return _hasNoiseReductionLevel; }
            set { _hasNoiseReductionLevel = value; }
        }
        public double noiseReductionLevel
        {
            get { return _noiseReductionLevel; }
            set { _noiseReductionLevel = value; }
        }
        public SOLNOTECRange noiseReductionLevelRange
        {
            get { return _noiseReductionLevelRange; }
            set { _noiseReductionLevelRange = value; }
        }

        public bool hasRedLevel
        {
            get { return _hasRedLevel; }
            set { _hasRedLevel = value; }
        }
        public double redLevel
        {
            get { return _redLevel; }
            set { _redLevel = value; }
        }

        public bool hasRelativeColorTemperature
        {
            get { return _hasRelativeColorTemperature; }
            set { _hasRelativeColorTemperature = value; }
        }
        public double relativeColorTemperature
        {
            get { return _relativeColorTemperature; }
            set { _relativeColorTemperature = value; }
        }
        public SOLNOTECRange relativeColorTemperatureRange
        {
            get { return _relativeColorTemperatureRange; }
            set { _relativeColorTemperatureRange = value; }
        }

        public bool hasRelativeTint
        {
            get { return _hasRelativeTint; }
            set { _hasRelativeTint = value; }
        }
        public double relativeTint
        {
            get { return _relativeTint; }
            set { _relativeTint = value; }
        }
        public SOLNOTECRange relativeTintRange
        {
            get { return _relativeTintRange; }
            set { _relativeTintRange = value; }
        }

        /// <summary>
        /// This is the one range with no has-flag to consult before reading it.
        /// </summary>
        public SOLNOTECRange rgbLevelRange
        {
            get { return _rgbLevelRange; }
            set { _rgbLevelRange = value; }
        }

        public bool hasSaturation
        {
            get { return _hasSaturation; }
            set { _hasSaturation = value; }
        }
        public double saturation
        {
            get { return _saturation; }
            set { _saturation = value; }
        }
        public SOLNOTECRange saturationRange
        {
            get { return _saturationRange; }
            set { _saturationRange = value; }
        }

        public bool hasSharpness
        {
            get { return _hasSharpness; }
            set { _hasSharpness = value; }
        }
        public double sharpness
        {
            get { return _sharpness; }
            set { _sharpness = value; }
        }
        public SOLNOTECRange sharpnessRange
        {
            get { return _sharpnessRange; }
            set { _sharpnessRange = value; }
        }

        /// <summary>
        /// The setters store the caller's list reference, not a copy, so later changes to that list
        /// show here too. Null is accepted as well.
        /// </summary>
        public List<string> supportedAspectModes
        {
            get { return _supportedAspectModes; }
            set { _supportedAspectModes = value; }
        }
        public List<string> supportedColorModes
        {
            get { return _supportedColorModes; }
            set { _supportedColorModes = value; }
        }
        public List<string> supportedGammaModes
        {
            get { return _supportedGammaModes; }
            set { _supportedGammaModes = value; }
        }
        public List<string> supportedWhiteBalanceModes
        {
            get { return _supportedWhiteBalanceModes; }
            set { _supportedWhiteBalanceModes = value; }
        }

        public bool hasWhiteBalanceMode
        {
            get { return _hasWhiteBalanceMode; }
            set { _hasWhiteBalanceMode = value; }
        }
        /// <summary>
        /// whiteBalanceMode and isAutoWhiteBalanceEnabled are independent fields, so writing one
        /// leaves the other unchanged.
        /// </summary>
        public string whiteBalanceMode
        {
            get { return _whiteBalanceMode; }
            set { _whiteBalanceMode = value; }
        }

        /// <summary>
        /// The enable and disable flags have no value properties of their own. They only advertise
        /// that onEnableAutoWhiteBalance and onDisableAutoWhiteBalance exist as commands.
        /// </summary>
        public bool hasDisableAutoWhiteBalance
        {
            get { return _hasDisableAutoWhiteBalance; }
            set { _hasDisableAutoWhiteBalance = value; }
        }
        public bool hasEnableAutoWhiteBalance
        {
            get { return _hasEnableAutoWhiteBalance; }
            set { _hasEnableAutoWhiteBalance = value; }
        }

        /// <summary>
        /// The lower flags mirror the eleven onLower delegates one to one. Flipping a flag does not
        /// assign or clear the delegate.
        /// </summary>
        public bool hasLowerBlueLevel
        {
            get { return _hasLowerBlueLevel; }
            set { _hasLowerBlueLevel = value; }
        }
        public bool hasLowerBrightness
        {
            get { return _hasLowerBrightness; }
            set { _hasLowerBrightness = value; }
        }
        public bool hasLowerColorTemperature
        {
            get { return _hasLowerColorTemperature; }
            set { _hasLowerColorTemperature = value; }
        }
        public bool hasLowerContrast
        {
            get { return _hasLowerContrast; }
            set { _hasLowerContrast = value; }
        }
        public bool hasLowerGreenLevel
        {
            get { return _hasLowerGreenLevel; }
            set { _hasLowerGreenLevel = value; }
        }
        public bool hasLowerNoiseReductionLevel
        {
            get { return _hasLowerNoiseReductionLevel; }
            set { _hasLowerNoiseReductionLevel = value; }
        }
        public bool hasLowerRedLevel
        {
            get { return _hasLowerRedLevel; }
            set { _hasLowerRedLevel = value; }
        }
        public bool hasLowerRelativeColorTemperature
        {
            get { return _hasLowerRelativeColorTemperature; }
            set { _hasLowerRelativeColorTemperature = value; }
        }
        public bool hasLowerRelativeTint
        {
            get { return _hasLowerRelativeTint; }
            set { _hasLowerRelativeTint = value; }
        }
        public bool hasLowerSaturation
        {
            get { return _hasLowerSaturation; }
            set { _hasLowerSaturation = value; }
        }
        public bool hasLowerSharpness
        {
            get { return _hasLowerSharpness; }
            set { _hasLowerSharpness = value; }
        }

        /// <summary>
        /// The raise flags mirror the eleven onRaise delegates in the same way, and writing one
        /// touches nothing else.
        /// </summary>
        public bool hasRaiseBlueLevel
        {
            get { return _hasRaiseBlueLevel; }
            set { _hasRaiseBlueLevel = value; }
        }
        public bool hasRaiseBrightness
        {
            get { return _hasRaiseBrightness; }
            set { _hasRaiseBrightness = value; }
        }
        public bool hasRaiseColorTemperature
        {
            get { return _hasRaiseColorTemperature; }
            set { _hasRaiseColorTemperature = value; }
        }
        public bool hasRaiseContrast
        {
            get { return _hasRaiseContrast; }
            set { _hasRaiseContrast = value; }
        }
        public bool hasRaiseGreenLevel
        {
            get { return _hasRaiseGreenLevel; }
            set { _hasRaiseGreenLevel = value; }
        }
        public bool hasRaiseNoiseReductionLevel
        {
            get { return _hasRaiseNoiseReductionLevel; }
            set { _hasRaiseNoiseReductionLevel = value; }
        }
        public bool hasRaiseRedLevel
        {
            get { return _hasRaiseRedLevel; }
            set { _hasRaiseRedLevel = value; }
        }
        public bool hasRaiseRelativeColorTemperature
        {
            get { return _hasRaiseRelativeColorTemperature; }
            set { _hasRaiseRelativeColorTemperature = value; }
        }
        public bool hasRaiseRelativeTint
        {
            get { return _hasRaiseRelativeTint; }
            set { _hasRaiseRelativeTint = value; }
        }
        public bool hasRaiseSaturation
        {
            get { return _hasRaiseSaturation; }
            set { _hasRaiseSaturation = value; }
        }
        public bool hasRaiseSharpness
        {
            get { return _hasRaiseSharpness; }
            set { _hasRaiseSharpness = value; }
        }

        /// <summary>
        /// The set flags mirror the fifteen onSet delegates. Like every flag here, they start true
        /// and change only when a caller writes them.
        /// </summary>
        public bool hasSetAspectMode
        {
            get { return _hasSetAspectMode; }
            set { _hasSetAspectMode = value; }
        }
        public bool hasSetBlueLevel
        {
            get { return _hasSetBlueLevel; }
            set { _hasSetBlueLevel = value; }
        }
        public bool hasSetBrightness
        {
            get { return _hasSetBrightness; }
            set { _hasSetBrightness = value; }
        }
        public bool hasSetColorMode
        {
            get { return _hasSetColorMode; }
            set { _hasSetColorMode = value; }
        }
        public bool hasSetColorTemperature
        {
            get { return _hasSetColorTemperature; }
            set { _hasSetColorTemperature = value; }
        }
        public bool hasSetContrast
        {
            get { return _hasSetContrast; }
            set { _hasSetContrast = value; }
        }
        public bool hasSetGammaMode
        {
            get { return _hasSetGammaMode; }
            set { _hasSetGammaMode = value; }
        }
        public bool hasSetGreenLevel
        {
            get { return _hasSetGreenLevel; }
            set { _hasSetGreenLevel = value; }
        }
        public bool hasSetNoiseReductionLevel
        {
            get { return _hasSetNoiseReductionLevel; }
            set { _hasSetNoiseReductionLevel = value; }
        }
        public bool hasSetRedLevel
        {
            get { return _hasSetRedLevel; }
            set { _hasSetRedLevel = value; }
        }
        public bool hasSetRelativeColorTemperature
        {
            get { return _hasSetRelativeColorTemperature; }
            set { _hasSetRelativeColorTemperature = value; }
        }
        public bool hasSetRelativeTint
        {
            get { return _hasSetRelativeTint; }
            set { _hasSetRelativeTint = value; }
        }
        public bool hasSetSaturation
        {
            get { return _hasSetSaturation; }
            set { _hasSetSaturation = value; }
        }
        public bool hasSetSharpness
        {
            get { return _hasSetSharpness; }
            set { _hasSetSharpness = value; }
        }
        public bool hasSetWhiteBalanceMode
        {
            get { return _hasSetWhiteBalanceMode; }
            set { _hasSetWhiteBalanceMode = value; }
        }
        /// <summary>
        /// This pairs with the parameterless onTriggerWhiteBalance delegate.
        /// </summary>
        public bool hasTriggerWhiteBalance
        {
            get { return _hasTriggerWhiteBalance; }
            set { _hasTriggerWhiteBalance = value; }
        }
        #endregion

        #region Delegates
        /// <summary>
        /// These public delegate fields start null and are never invoked in this class. Invoking
        /// one that was never assigned throws NullReferenceException, so callers need a null check
        /// or the ?. operator.
        /// </summary>
        public Action onDisableAutoWhiteBalance;
        /// <summary>
        /// Assigning with = replaces any handler already held, while += adds another to the
        /// multicast list. Both commands take no argument.
        /// </summary>
        public Action onEnableAutoWhiteBalance;
        /// <summary>
        /// The lower and raise callbacks take a SOLNOTECCommandFunction argument, unlike the set
        /// callbacks, which take the requested value.
        /// </summary>
        public Action<SOLNOTECCommandFunction> onLowerBlueLevel;
        public Action<SOLNOTECCommandFunction> onLowerBrightness;
        public Action<SOLNOTECCommandFunction> onLowerColorTemperature;
        public Action<SOLNOTECCommandFunction> onLowerContrast;
        public Action<SOLNOTECCommandFunction> onLowerGreenLevel;
        public Action<SOLNOTECCommandFunction> onLowerNoiseReductionLevel;
        public Action<SOLNOTECCommandFunction> onLowerRedLevel;
        public Action<SOLNOTECCommandFunction> onLowerRelativeColorTemperature;
        public Action<SOLNOTECCommandFunction> onLowerRelativeTint;
        public Action<SOLNOTECCommandFunction> onLowerSaturation;
        public Action<SOLNOTECCommandFunction> onLowerSharpness;
        public Action<SOLNOTECCommandFunction> onRaiseBlueLevel;
        public Action<SOLNOTECCommandFunction> onRaiseBrightness;
        public Action<SOLNOTECCommandFunction> onRaiseColorTemperature;
        public Action<SOLNOTECCommandFunction> onRaiseContrast;
        public Action<SOLNOTECCommandFunction> onRaiseGreenLevel;
        public Action<SOLNOTECCommandFunction> onRaiseNoiseReductionLevel;
        public Action<SOLNOTECCommandFunction> onRaiseRedLevel;
        public Action<SOLNOTECCommandFunction> onRaiseRelativeColorTemperature;
        public Action<SOLNOTECCommandFunction> onRaiseRelativeTint;
        public Action<SOLNOTECCommandFunction> onRaiseSaturation;
        public Action<SOLNOTECCommandFunction> onRaiseSharpness;
        /// <summary>
        /// Each set callback takes the same type as its stored value: string for modes, double for
        /// levels, long for colour temperature. Calling one leaves the matching field unchanged
        /// unless the handler writes it.
        /// </summary>
        public Action<string> onSetAspectMode;
        public Action<double> onSetBlueLevel;
        public Action<double> onSetBrightness;
        public Action<string> onSetColorMode;
        /// <summary>
        /// The long parameter matches colorTemperature, so a handler can assign the argument to
        /// that property without a cast.
        /// </summary>
        public Action<long> onSetColorTemperature;
        public Action<double> onSetContrast;
        public Action<string> onSetGammaMode;
        public Action<double> onSetGreenLevel;
        public Action<double> onSetNoiseReductionLevel;
        public Action<double> onSetRedLevel;
        public Action<double> onSetRelativeColorTemperature;
        public Action<double> onSetRelativeTint;
        public Action<double> onSetSaturation;
        public Action<double> onSetSharpness;
        public Action<string> onSetWhiteBalanceMode;
        /// <summary>
        /// This takes no argument, like the enable and disable callbacks, and has no has-flag other
        /// than hasTriggerWhiteBalance.
        /// </summary>
        public Action onTriggerWhiteBalance;
        #endregion
    }
}
