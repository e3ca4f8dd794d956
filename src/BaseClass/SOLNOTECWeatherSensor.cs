/*
 * Holds the state of one extra weather sensor as plain properties, plus a ToString that prints
 * every field. No value is validated, and there is no has-flag per reading.
 */
namespace SOLNOTEC.BaseClass {
    public class SOLNOTECWeatherSensor {
        public SOLNOTECWeatherSensor() {
        }
        private string _id = string.Empty;
        
        public string id {
            get {
                return this._id;
            }
            set {
                this._id = value;
            }
        }
        private string _name = string.Empty;
        
        public string name {
            get {
                return this._name;
            }
            set {
                this._name = value;
            }
        }
        private SOLNOTECWeatherSensorKind _kind;
        
        public SOLNOTECWeatherSensorKind kind {
            get {
                return this._kind;
            }
            set {
                this._kind = value;
            }
        }
        private bool _isPresent;
        
        public bool isPresent {
            get {
                return this._isPresent;
            }
            set {
                this._isPresent = value;
            }
        }
        private double _temperature;
        
        public double temperature {
            get {
                return this._temperature;
            }
            set {
                this._temperature = value;
            }
        }
        /// <summary>
        /// Humidity starts at -1 while every other number starts at 0. A sensor never given a
        /// humidity reads -1 and prints humidity=&gt;-1.
        /// </summary>
        private long _humidity = -1;
        
        public long humidity {
            get {
                return this._humidity;
            }
            set {
                this._humidity = value;
            }
        }
        private double _value;
        
        public double value {
            get {
                return this._value;
            }
            set {
                this._value = value;
            }
        }
        private bool _isWet;
        
        public bool isWet {
            get {
                return this._isWet;
            }
            set {
                this._isWet = value;
            }
        }
        
        /// <summary>
        /// The fourth slot sits directly after the kind. It is empty when isPresent is true and a
        /// degree sign when false, so kind X with isPresent false prints "kind=&gt;X°". Doubles and
        /// booleans print with their default ToString.
        /// </summary>
        public override string ToString() {
            return string.Format("WeatherSensor(id=>{0} name=>{1} kind=>{2}{3}, temperature=>{4}, humidity=>{5}, value=>{6}, isWet=>{7})", new object[] {
                        this.id,
                        this.name,
                        this.kind,
                        this.isPresent ? string.Empty : "°",
                        this.temperature,
                        this.humidity,
                        this.value,
                        this.isWet});
        }
    }
}
