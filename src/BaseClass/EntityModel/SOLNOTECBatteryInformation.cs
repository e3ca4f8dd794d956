/*
 * Holds one battery snapshot as plain get/set properties, tagged with the api name
 * "batteryInformation". Each reading is paired with a boolean has-flag, and the two are
 * independent: setting a value does not touch its flag, and clearing a flag does not reset the
 * value. No accessor validates, clamps or converts anything. Reading a property gives back exactly
 * what was last assigned, or the field default if nothing was assigned.
 */
namespace SOLNOTEC.BaseClass.EntityModel {
    [SOLNOTECApi("batteryInformation")]
    public class SOLNOTECBatteryInformation {
        public SOLNOTECBatteryInformation() {
        }
        /// <summary>
        /// Every has-flag in this class starts true. A freshly constructed instance therefore
        /// reports all eight readings as present while their values are still 0, false, empty or
        /// the enum's zero value. Code that cannot supply a reading has to set its flag to false
        /// itself.
        /// </summary>
        private bool _hasBatteryCount = true;
        
        public bool hasBatteryCount {
            get {
                return this._hasBatteryCount;
            }
            set {
                this._hasBatteryCount = value;
            }
        }
        /// <summary>
        /// A count of batteries stored as a long. Nothing stops a negative value or 0, and 0 is
        /// also the default.
        /// </summary>
        private long _batteryCount;
        
        public long batteryCount {
            get {
                return this._batteryCount;
            }
            set {
                this._batteryCount = value;
            }
        }
        private bool _hasBatterySize = true;
        
        public bool hasBatterySize {
            get {
                return this._hasBatterySize;
            }
            set {
                this._hasBatterySize = value;
            }
        }
        /// <summary>
        /// Until assigned, this holds whichever member of the enum has the numeric value zero,
        /// because the field has no initializer.
        /// </summary>
        private SOLNOTECBatteryInformationBatterySize _batterySize;
        
        public SOLNOTECBatteryInformationBatterySize batterySize {
            get {
                return this._batterySize;
            }
            set {
                this._batterySize = value;
            }
        }
        private bool _hasCustomBatterySize = true;
        
        public bool hasCustomBatterySize {
            get {
                return this._hasCustomBatterySize;
            }
            set {
                this._hasCustomBatterySize = value;
            }
        }
        /// <summary>
        /// Starts as an empty string, not null. The setter accepts null, though, and assigning null
        /// replaces the empty default with null.
        /// </summary>
        private string _customBatterySize = string.Empty;
        
        public string customBatterySize {
            get {
                return this._customBatterySize;
            }
            set {
                this._customBatterySize = value;
            }
        }
        private bool _hasCycles = true;
        
        public bool hasCycles {
            get {
                return this._hasCycles;
            }
            set {
                this._hasCycles = value;
            }
        }
        private long _cycles;
        
        public long cycles {
            get {
                return this._cycles;
            }
            set {
                this._cycles = value;
            }
        }
        private bool _hasHealth = true;
        
        public bool hasHealth {
            get {
                return this._hasHealth;
            }
            set {
                this._hasHealth = value;
            }
        }
        /// <summary>
        /// Health and level are plain longs with no range check. For example, assigning 150 or -5
        /// to either one is stored and returned unchanged.
        /// </summary>
        private long _health;
        
        public long health {
            get {
                return this._health;
            }
            set {
                this._health = value;
            }
        }
        private bool _hasIsCharging = true;
        
        public bool hasIsCharging {
            get {
                return this._hasIsCharging;
            }
            set {
                this._hasIsCharging = value;
            }
        }
        private bool _isCharging;
        
        public bool isCharging {
            get {
                return this._isCharging;
            }
            set {
                this._isCharging = value;
            }
        }
        private bool _hasIsRechargeable = true;
        
        public bool hasIsRechargeable {
            get {
                return this._hasIsRechargeable;
            }
            set {
                this._hasIsRechargeable = value;
            }
        }
        private bool _isRechargeable;
        
        public bool isRechargeable {
            get {
                return this._isRechargeable;
            }
            set {
                this._isRechargeable = value;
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
        private long _level;
        
        public long level {
            get {
                return this._level;
            }
            set {
                this._level = value;
            }
        }
        private bool _hasRemainingTimeToEmpty = true;
        
        public bool hasRemainingTimeToEmpty {
            get {
                return this._hasRemainingTimeToEmpty;
            }
            set {
                this._hasRemainingTimeToEmpty = value;
            }
        }
        /// <summary>
        /// Stored as a raw long exactly as given. No unit conversion happens here, and nothing ties
        /// this value to isCharging or level.
        /// </summary>
        private long _remainingTimeToEmpty;
        
        public long remainingTimeToEmpty {
            get {
                return this._remainingTimeToEmpty;
            }
            set {
                this._remainingTimeToEmpty = value;
            }
        }
        private bool _hasState = true;
        
        public bool hasState {
            get {
                return this._hasState;
            }
            set {
                this._hasState = value;
            }
        }
        /// <summary>
        /// Like batterySize, this holds the enum's zero-valued member until assigned. The default
        /// hasState of true reports it as present even then.
        /// </summary>
        private SOLNOTECBatteryInformationBatteryState _state;
        
        public SOLNOTECBatteryInformationBatteryState state {
            get {
                return this._state;
            }
            set {
                this._state = value;
            }
        }
    }
}
