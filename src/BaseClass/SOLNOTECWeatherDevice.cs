/*
 * Extends the sensor device with weather readings: wind, rain, UV, solar radiation, lightning,
 * battery, forecast, alerts, extra sensors and elevation. Temperature, humidity, ID and Name come
 * from the base class. Unlike the entity models, every has-flag here starts false, so a new device
 * claims no reading until a producer sets the flag. ToString builds a one-line summary that prints
 * only the flagged sections.
 */
namespace SOLNOTEC.BaseClass {
    using System;
    using System.Collections.Generic;
    
    /// <summary>
    /// Derives from SOLNOTECSensorDevice. The base class supplies the ID, Name, hasTemperature,
    /// temperature, hasHumidity and humidity members that ToString reads.
    /// </summary>
    public class SOLNOTECWeatherDevice : SOLNOTECSensorDevice {
        public SOLNOTECWeatherDevice() {
        }
        /// <summary>
        /// One has-flag covers a whole group of values. hasWind gates the speed, gust, lull and
        /// direction values, while hasRain gates isRaining, rainRate and rainToday. The flags start
        /// false, and the values are not cleared when a flag is cleared.
        /// </summary>
        private bool _hasWind;
        
        public bool hasWind {
            get {
                return this._hasWind;
            }
            set {
                this._hasWind = value;
            }
        }
        private double _windSpeed;
        
        public double windSpeed {
            get {
                return this._windSpeed;
            }
            set {
                this._windSpeed = value;
            }
        }
        private double _windGust;
        
        public double windGust {
            get {
                return this._windGust;
            }
            set {
                this._windGust = value;
            }
        }
        private double _windLull;
        
        public double windLull {
            get {
                return this._windLull;
            }
            set {
                this._windLull = value;
            }
        }
        /// <summary>
        /// Direction is a whole-number long. ToString prints it directly before a degree sign,
        /// while speed and gust are doubles rounded there for display.
        /// </summary>
        private long _windDirection;
        
        public long windDirection {
            get {
                return this._windDirection;
            }
            set {
                this._windDirection = value;
            }
        }
        private bool _hasRain;
        
        public bool hasRain {
            get {
                return this._hasRain;
            }
            set {
                this._hasRain = value;
            }
        }
        private bool _isRaining;
        
        public bool isRaining {
            get {
                return this._isRaining;
            }
            set {
                this._isRaining = value;
            }
        }
        private double _rainRate;
        
        public double rainRate {
            get {
                return this._rainRate;
            }
            set {
                this._rainRate = value;
            }
        }
        /// <summary>
        /// rainToday is a stored double with no accumulation or daily reset here. Whatever the
        /// producer assigns is returned unchanged.
        /// </summary>
        private double _rainToday;
        
        public double rainToday {
            get {
                return this._rainToday;
            }
            set {
                this._rainToday = value;
            }
        }
        private bool _hasUV;
        
        public bool hasUV {
            get {
                return this._hasUV;
            }
            set {
                this._hasUV = value;
            }
        }
        private double _uv;
        
        public double uv {
            get {
                return this._uv;
            }
            set {
                this._uv = value;
            }
        }
        private bool _hasSolarRadiation;
        
        public bool hasSolarRadiation {
            get {
                return this._hasSolarRadiation;
            }
            set {
                this._hasSolarRadiation = value;
            }
        }
        private long _solarRadiation;
        
        public long solarRadiation {
            get {
                return this._solarRadiation;
            }
            set {
                this._solarRadiation = value;
            }
        }
        private bool _hasLightning;
        
        public bool hasLightning {
            get {
                return this._hasLightning;
            }
            set {
                this._hasLightning = value;
            }
        }
        private long _lightningDistance;
        
        public long lightningDistance {
            get {
                return this._lightningDistance;
            }
            set {
                this._lightningDistance = value;
            }
        }
        private long _lightningCount;
        
        public long lightningCount {
            get {
                return this._lightningCount;
            }
            set {
                this._lightningCount = value;
            }
        }
        /// <summary>
        /// DateTime.MinValue stands for no time recorded, so compare against it rather than against
        /// null. The same holds for updated.
        /// </summary>
        private System.DateTime _lightningTime = System.DateTime.MinValue;
        
        public System.DateTime lightningTime {
            get {
                return this._lightningTime;
            }
            set {
                this._lightningTime = value;
            }
        }
        private bool _hasBattery;
        
        public bool hasBattery {
            get {
                return this._hasBattery;
            }
            set {
                this._hasBattery = value;
            }
        }
        private double _batteryVolts;
        
        public double batteryVolts {
            get {
                return this._batteryVolts;
            }
            set {
                this._batteryVolts = value;
            }
        }
        private bool _hasForecast;
        
        public bool hasForecast {
            get {
                return this._hasForecast;
            }
            set {
                this._hasForecast = value;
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
        /// <summary>
        /// The list starts empty but not null. ToString prints only its Count, not its entries, and
        /// the setter replaces the list reference.
        /// </summary>
        private System.Collections.Generic.List<SOLNOTECWeatherForecast> _forecast = new System.Collections.Generic.List<SOLNOTECWeatherForecast>();
        
        public System.Collections.Generic.List<SOLNOTECWeatherForecast> forecast {
            get {
                return this._forecast;
            }
            set {
                this._forecast = value;
            }
        }
        private System.DateTime _updated = System.DateTime.MinValue;
        
        public System.DateTime updated {
            get {
                return this._updated;
            }
            set {
                this._updated = value;
            }
        }
        private bool _hasAlerts;
        
        public bool hasAlerts {
            get {
                return this._hasAlerts;
            }
            set {
                this._hasAlerts = value;
            }
        }
        private System.Collections.Generic.List<SOLNOTECWeatherAlert> _alerts = new System.Collections.Generic.List<SOLNOTECWeatherAlert>();
        
        public System.Collections.Generic.List<SOLNOTECWeatherAlert> alerts {
            get {
                return this._alerts;
            }
            set {
                this._alerts = value;
            }
        }
        private bool _hasSensors;
        
        public bool hasSensors {
            get {
                return this._hasSensors;
            }
            set {
                this._hasSensors = value;
            }
        }
        private System.Collections.Generic.List<SOLNOTECWeatherSensor> _sensors = new System.Collections.Generic.List<SOLNOTECWeatherSensor>();
        
        public System.Collections.Generic.List<SOLNOTECWeatherSensor> sensors {
            get {
                return this._sensors;
            }
            set {
                this._sensors = value;
            }
        }
        /// <summary>
        /// A flag with no paired has-flag, defaulting to false. It is independent of hasElevation
        /// and elevation.
        /// </summary>
        private bool _isStationPressure;
        
        public bool isStationPressure {
            get {
                return this._isStationPressure;
            }
            set {
                this._isStationPressure = value;
            }
        }
        private bool _hasElevation;
        
        public bool hasElevation {
            get {
                return this._hasElevation;
            }
            set {
                this._hasElevation = value;
            }
        }
        private double _elevation;
        
        public double elevation {
            get {
                return this._elevation;
            }
            set {
                this._elevation = value;
            }
        }
        
        /// <summary>
        /// Builds the summary by concatenation, using string pieces from ac.ji between sections.
        /// Each section is a ternary on its has-flag, giving either a formatted reading or the
        /// ac.ji(-1638848803) piece. Wind rounds to whole numbers, so speed 12.6, gust 20.4 and
        /// direction 270 give "Wind=13/20 270°". Rain prints one decimal, so false with 3.27 gives
        /// "Rain=False/3.3mm". Lightning with count 5 at 12 gives "Lightning=5/12km". The lightning
        /// text and forecast.Count are passed to a final string.Format. UV, solar radiation,
        /// battery, alerts and sensors are not printed.
        /// </summary>
        public override string ToString() {
            return "WeatherDevice(" + this.ID + ac.ji(-1638849690) + this.Name + "=>" + (this.hasTemperature ? string.Format(ac.ji(-1638848773), this.temperature) : ac.ji(-1638848803)) + ac.ji(-1638849666) + (this.hasHumidity ? string.Format(ac.ji(-1638848773), this.humidity) : ac.ji(-1638848803)) + ac.ji(-1638849910) + (this.hasWind ? string.Format("Wind={0:0}/{1:0} {2}°", this.windSpeed, this.windGust, this.windDirection) : ac.ji(-1638848803)) + ac.ji(-1638848785) + (this.hasRain ? string.Format("Rain={0}/{1:0.0}mm", this.isRaining, this.rainToday) : ac.ji(-1638848803)) + ac.ji(-1638849007) + string.Format(ac.ji(-1638849866), this.hasLightning ? string.Format("Lightning={0}/{1}km", this.lightningCount, this.lightningDistance) : ac.ji(-1638848803), this.forecast.Count);
        }
    }
}
