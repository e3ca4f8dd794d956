/*
 * Holds one forecast entry: date, conditions, icon, high, low and precipitation chance. ToString
 * formats these into a single line.
 */
namespace SOLNOTEC.BaseClass {
    using System;
    
    public class SOLNOTECWeatherForecast {
        public SOLNOTECWeatherForecast() {
        }
        private System.DateTime _date = System.DateTime.MinValue;
        
        public System.DateTime date {
            get {
                return this._date;
            }
            set {
                this._date = value;
            }
        }
        private string _conditions = string.Empty;
        
        public string conditions {
            get {
                return this._conditions;
            }
            set {
                this._conditions = value;
            }
        }
        private string _icon = string.Empty;
        
        public string icon {
            get {
                return this._icon;
            }
            set {
                this._icon = value;
            }
        }
        private double _high;
        
        public double high {
            get {
                return this._high;
            }
            set {
                this._high = value;
            }
        }
        private double _low;
        
        public double low {
            get {
                return this._low;
            }
            set {
                this._low = value;
            }
        }
        private long _precipChance;
        
        public long precipChance {
            get {
                return this._precipChance;
            }
            set {
                this._precipChance = value;
            }
        }
        
        /// <summary>
        /// {0:D} is the long date pattern of the current culture, so the text varies by locale.
        /// High and low are rounded to whole numbers, so high 21.6, low 9.4 and chance 40 print as
        /// "21.6 → 22/9, 40%". An unset date prints DateTime.MinValue. The icon is not included.
        /// </summary>
        public override string ToString() {
            return string.Format("WeatherForecast({0:D}: {1}, {2:0}/{3:0}, {4}%)", new object[] {
                        this.date,
                        this.conditions,
                        this.high,
                        this.low,
                        this.precipChance});
        }
    }
}
