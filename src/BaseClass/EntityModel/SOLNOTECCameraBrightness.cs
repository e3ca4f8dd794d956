/*
 * Describes a camera brightness control as a partial class tagged with the api name
 * "cameraBrightness". State is held in flagged properties: auto-adjust on or off, and a level with
 * its own range object. Commands are exposed as public delegate fields. Each command has a
 * has-flag that defaults to true, and that flag is not linked to whether its delegate has been
 * assigned.
 */
namespace SOLNOTEC.BaseClass.EntityModel {
    using System;
    
    
    [SOLNOTECApi("cameraBrightness")]
    public partial class SOLNOTECCameraBrightness {
        /// <summary>
        /// These delegate fields start null. Invoking one that was never assigned with direct call
        /// syntax throws NullReferenceException, so use ?.Invoke. Because they are public fields,
        /// assigning with = replaces any handler already attached.
        /// </summary>
        public System.Action onDisableAutoAdjust;
        
        public System.Action onEnableAutoAdjust;
        
        public System.Action<SOLNOTECCommandFunction> onLower;
        
        public System.Action<SOLNOTECCommandFunction> onRaise;
        
        public System.Action<double> onSet;
        
        public SOLNOTECCameraBrightness() {
        }
        private bool _hasIsAutoAdjustEnabled = true;
        
        public bool hasIsAutoAdjustEnabled {
            get {
                return this._hasIsAutoAdjustEnabled;
            }
            set {
                this._hasIsAutoAdjustEnabled = value;
            }
        }
        private bool _isAutoAdjustEnabled;
        
        public bool isAutoAdjustEnabled {
            get {
                return this._isAutoAdjustEnabled;
            }
            set {
                this._isAutoAdjustEnabled = value;
            }
        }
        private bool _hasLevel = true;
        
        public bool hasLevel {
            get {
                return this._hasLevel;
            }
            set {
                this._hasLevel = value;
            }
        }
        private double _level;
        
        public double level {
            get {
                return this._level;
            }
            set {
                this._level = value;
            }
        }
        /// <summary>
        /// Created eagerly, so the property is non-null unless someone assigns null. Nothing in
        /// this class checks level against this range.
        /// </summary>
        private SOLNOTECRange _levelRange = new SOLNOTECRange();
        
        public SOLNOTECRange levelRange {
            get {
                return this._levelRange;
            }
            set {
                this._levelRange = value;
            }
        }
        /// <summary>
        /// Command flags, one per delegate above. All default to true even while the matching
        /// delegate is still null.
        /// </summary>
        private bool _hasDisableAutoAdjust = true;
        
        public bool hasDisableAutoAdjust {
            get {
                return this._hasDisableAutoAdjust;
            }
            set {
                this._hasDisableAutoAdjust = value;
            }
        }
        private bool _hasEnableAutoAdjust = true;
        
        public bool hasEnableAutoAdjust {
            get {
                return this._hasEnableAutoAdjust;
            }
            set {
                this._hasEnableAutoAdjust = value;
            }
        }
        private bool _hasLower = true;
        
        public bool hasLower {
            get {
                return this._hasLower;
            }
            set {
                this._hasLower = value;
            }
        }
        private bool _hasRaise = true;
        
        public bool hasRaise {
            get {
                return this._hasRaise;
            }
            set {
                this._hasRaise = value;
            }
        }
        private bool _hasSet = true;
        
        public bool hasSet {
            get {
                return this._hasSet;
            }
            set {
                this._hasSet = value;
            }
        }
    }
}
