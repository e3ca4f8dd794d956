/*
 * Describes camera exposure controls as a partial class tagged with the api name "cameraExposure".
 * Four adjustable quantities are covered: exposure compensation, gain, iris and shutter speed.
 * Each one has a has-flag, a value, a range object, and raise, lower and set delegates. An
 * exposure mode is chosen from a supported-modes list. A has-flag defaults to true for every value
 * and every command, independent of whether the matching delegate or value was ever set. No
 * accessor validates anything.
 */
namespace SOLNOTEC.BaseClass.EntityModel {
    using System;
    using System.Collections.Generic;
    
    
    [SOLNOTECApi("cameraExposure")]
    public partial class SOLNOTECCameraExposure {
        /// <summary>
        /// The enable and disable delegates take no argument. Every raise and lower delegate
        /// receives a SOLNOTECCommandFunction. All of them start null, so check before invoking,
        /// because a direct call on an unassigned one throws NullReferenceException.
        /// </summary>
        public System.Action onDisableExposureCompensation;
        
        public System.Action onEnableExposureCompensation;
        
        public System.Action<SOLNOTECCommandFunction> onLowerExposureCompensation;
        
        public System.Action<SOLNOTECCommandFunction> onLowerGain;

        public System.Action<SOLNOTECCommandFunction> onLowerIris;
        
        public System.Action<SOLNOTECCommandFunction> onLowerShutterSpeed;
        
        public System.Action<SOLNOTECCommandFunction> onRaiseExposureCompensation;
        
        public System.Action<SOLNOTECCommandFunction> onRaiseGain;
        
        public System.Action<SOLNOTECCommandFunction> onRaiseIris;
        
        public System.Action<SOLNOTECCommandFunction> onRaiseShutterSpeed;
        
        /// <summary>
        /// Each set delegate takes the same type as the property it sets. For example,
        /// onSetExposureCompensation takes a long like exposureCompensation, while onSetGain,
        /// onSetIris and onSetShutterSpeed take doubles.
        /// </summary>
        public System.Action<long> onSetExposureCompensation;
        
        public System.Action<SOLNOTECCameraExposureExposureMode> onSetExposureMode;
        
        public System.Action<double> onSetGain;
        
        public System.Action<double> onSetIris;
        
        public System.Action<double> onSetShutterSpeed;
        
        public SOLNOTECCameraExposure() {
        }
        /// <summary>
        /// This flag and every other has-flag below start true. A new instance therefore reports
        /// exposure compensation as present with value 0 until a producer clears the flag.
        /// </summary>
        private bool _hasExposureCompensation = true;
        
        public bool hasExposureCompensation {
            get {
                return this._hasExposureCompensation;
            }
            set {
                this._hasExposureCompensation = value;
            }
        }
        /// <summary>
        /// A long, unlike gain, iris and shutterSpeed, which are doubles. Fractional steps cannot
        /// be stored here; assigning from a double needs an explicit cast, which truncates, so 1.7
        /// becomes 1.
        /// </summary>
        private long _exposureCompensation;
        
        public long exposureCompensation {
            get {
                return this._exposureCompensation;
            }
            set {
                this._exposureCompensation = value;
            }
        }
        /// <summary>
        /// Each of the four ranges is its own SOLNOTECRange created with the instance, so none
        /// starts null or is shared. Assigning a new range replaces the reference.
        /// </summary>
        private SOLNOTECRange _exposureCompensationRange = new SOLNOTECRange();
        
        public SOLNOTECRange exposureCompensationRange {
            get {
                return this._exposureCompensationRange;
            }
            set {
                this._exposureCompensationRange = value;
            }
        }
        private bool _hasExposureMode = true;
        
        public bool hasExposureMode {
            get {
                return this._hasExposureMode;
            }
            set {
                this._hasExposureMode = value;
            }
        }
        /// <summary>
        /// Holds the enum's zero-valued member until assigned. Nothing here checks that the chosen
        /// mode appears in supportedExposureModes.
        /// </summary>
        private SOLNOTECCameraExposureExposureMode _exposureMode;
        
        public SOLNOTECCameraExposureExposureMode exposureMode {
            get {
                return this._exposureMode;
            }
            set {
                this._exposureMode = value;
            }
        }
        private bool _hasGain = true;
        
        public bool hasGain {
            get {
                return this._hasGain;
            }
            set {
                this._hasGain = value;
            }
        }
        private double _gain;
        
        public double gain {
            get {
                return this._gain;
            }
            set {
                this._gain = value;
            }
        }
        private SOLNOTECRange _gainRange = new SOLNOTECRange();
        
        public SOLNOTECRange gainRange {
            get {
                return this._gainRange;
            }
            set {
                this._gainRange = value;
            }
        }
        private bool _hasIris = true;
        
        public bool hasIris {
            get {
                return this._hasIris;
            }
            set {
                this._hasIris = value;
            }
        }
        private double _iris;
        
        public double iris {
            get {
                return this._iris;
            }
            set {
                this._iris = value;
            }
        }
        private SOLNOTECRange _irisRange = new SOLNOTECRange();
        
        public SOLNOTECRange irisRange {
            get {
                return this._irisRange;
            }
            set {
                this._irisRange = value;
            }
        }
        private bool _hasIsExposureCompensationEnabled = true;
        
        public bool hasIsExposureCompensationEnabled {
            get {
                return this._hasIsExposureCompensationEnabled;
            }
            set {
                this._hasIsExposureCompensationEnabled = value;
            }
        }
        private bool _isExposureCompensationEnabled;
        
        public bool isExposureCompensationEnabled {
            get {
                return this._isExposureCompensationEnabled;
            }
            set {
                this._isExposureCompensationEnabled = value;
            }
        }
        private bool _hasShutterSpeed = true;
        
        public bool hasShutterSpeed {
            get {
                return this._hasShutterSpeed;
            }
            set {
                this._hasShutterSpeed = value;
            }
        }
        private double _shutterSpeed;
        
        public double shutterSpeed {
            get {
                return this._shutterSpeed;
            }
            set {
                this._shutterSpeed = value;
            }
        }
        private SOLNOTECRange _shutterSpeedRange = new SOLNOTECRange();
        
        public SOLNOTECRange shutterSpeedRange {
            get {
                return this._shutterSpeedRange;
            }
            set {
                this._shutterSpeedRange = value;
            }
        }
        /// <summary>
        /// The has-flag for the supported-modes list defaults to true, even though the list itself
        /// starts empty.
        /// </summary>
        private bool _hasSupportedExposureModes = true;
        
        public bool hasSupportedExposureModes {
            get {
                return this._hasSupportedExposureModes;
            }
            set {
                this._hasSupportedExposureModes = value;
            }
        }
        /// <summary>
        /// The list starts empty but not null, and duplicates are allowed. The setter swaps the
        /// whole list reference. Anyone still holding the old list keeps modifying that object and
        /// will not see the new one.
        /// </summary>
        private System.Collections.Generic.List<SOLNOTECCameraExposureExposureMode> _supportedExposureModes = new System.Collections.Generic.List<SOLNOTECCameraExposureExposureMode>();
        
        public System.Collections.Generic.List<SOLNOTECCameraExposureExposureMode> supportedExposureModes {
            get {
                return this._supportedExposureModes;
            }
            set {
                this._supportedExposureModes = value;
            }
        }
        /// <summary>
        /// These command flags mirror the delegates one-for-one, all true by default. A true flag
        /// with a null delegate is possible and is not prevented here.
        /// </summary>
        private bool _hasDisableExposureCompensation = true;
        
        public bool hasDisableExposureCompensation {
            get {
                return this._hasDisableExposureCompensation;
            }
            set {
                this._hasDisableExposureCompensation = value;
            }
        }
        private bool _hasEnableExposureCompensation = true;
        
        public bool hasEnableExposureCompensation {
            get {
                return this._hasEnableExposureCompensation;
            }
            set {
                this._hasEnableExposureCompensation = value;
            }
        }
        private bool _hasLowerExposureCompensation = true;
        
        public bool hasLowerExposureCompensation {
            get {
                return this._hasLowerExposureCompensation;
            }
            set {
                this._hasLowerExposureCompensation = value;
            }
        }
        private bool _hasLowerGain = true;
        
        public bool hasLowerGain {
            get {
                return this._hasLowerGain;
            }
            set {
                this._hasLowerGain = value;
            }
        }
        private bool _hasLowerIris = true;
        
        public bool hasLowerIris {
            get {
                return this._hasLowerIris;
            }
            set {
                this._hasLowerIris = value;
            }
        }
        private bool _hasLowerShutterSpeed = true;
        
        public bool hasLowerShutterSpeed {
            get {
                return this._hasLowerShutterSpeed;
            }
            set {
                this._hasLowerShutterSpeed = value;
            }
        }
        private bool _hasRaiseExposureCompensation = true;
        
        public bool hasRaiseExposureCompensation {
            get {
                return this._hasRaiseExposureCompensation;
            }
            set {
                this._hasRaiseExposureCompensation = value;
            }
        }
        private bool _hasRaiseGain = true;
        
        public bool hasRaiseGain {
            get {
                return this._hasRaiseGain;
            }
            set {
                this._hasRaiseGain = value;
            }
        }
        private bool _hasRaiseIris = true;
        
        public bool hasRaiseIris {
            get {
                return this._hasRaiseIris;
            }
            set {
                this._hasRaiseIris = value;
            }
        }
        private bool _hasRaiseShutterSpeed = true;
        
        public bool hasRaiseShutterSpeed {
            get {
                return this._hasRaiseShutterSpeed;
            }
            set {
                this._hasRaiseShutterSpeed = value;
            }
        }
        /// <summary>
        /// The set-command flags default to true like the rest. hasSetExposureMode is independent
        /// of hasExposureMode and of whether supportedExposureModes has entries.
        /// </summary>
        private bool _hasSetExposureCompensation = true;
        
        public bool hasSetExposureCompensation {
            get {
                return this._hasSetExposureCompensation;
            }
            set {
                this._hasSetExposureCompensation = value;
            }
        }
        private bool _hasSetExposureMode = true;
        
        public bool hasSetExposureMode {
            get {
                return this._hasSetExposureMode;
            }
            set {
                this._hasSetExposureMode = value;
            }
        }
        private bool _hasSetGain = true;
        
        public bool hasSetGain {
            get {
                return this._hasSetGain;
            }
            set {
                this._hasSetGain = value;
            }
        }
        private bool _hasSetIris = true;
        
        public bool hasSetIris {
            get {
                return this._hasSetIris;
            }
            set {
                this._hasSetIris = value;
            }
        }
        private bool _hasSetShutterSpeed = true;
        
        public bool hasSetShutterSpeed {
            get {
                return this._hasSetShutterSpeed;
            }
            set {
                this._hasSetShutterSpeed = value;
            }
        }
    }
}
