/*
 * Sensor readings kept as pairs: each has-flag says whether the device reports the value after it,
 * and the value keeps its default until a driver writes it. The class derives from the relay
 * device, so it also carries the relay's on, off, pulse and toggle methods. The two ranges, the
 * air quality and the power meter start as new instances rather than null, so they can be read
 * before any report. setResetEnergy does nothing unless a driver overrides it.
 */
using SOLNOTEC.BaseClass.EntityModel;

namespace SOLNOTEC.BaseClass
{
    //--------------------------------------------------------

    /// <summary>
    ///  A sensor: its readings, each with a has flag telling whether the device reports it, its air
    ///  quality and its power meter. The base of the weather station.
    /// </summary>
    public class SOLNOTECSensorDevice : SOLNOTECRelayDevice
    {
        public SOLNOTECSensorDevice()
        {
        }

        public bool hasTemperature { get; set; }
        public double temperature { get; set; }
        /// <summary>
        /// isCelsius only labels temperature; nothing here converts the value, so readers take the
        /// scale from this flag.
        /// </summary>
        public bool isCelsius { get; set; }

        public bool hasHumidity { get; set; }
        public long humidity { get; set; }
        public bool hasAbsoluteHumidity { get; set; }
        public double absoluteHumidity { get; set; }

        public bool hasLightLevel { get; set; }
        public long lightLevel { get; set; }
        public SOLNOTECRange lightLevelRange { get; set; } = new SOLNOTECRange();
        public bool hasRelativeLight { get; set; }
        public double relativeLight { get; set; }
        public bool hasLightColorTemperature { get; set; }
        public long lightColorTemperature { get; set; }
        public SOLNOTECRange colorTemperatureRange { get; set; } = new SOLNOTECRange();

        public bool hasPressure { get; set; }
        public double pressure { get; set; }
        public string pressureUnits { get; set; } = string.Empty;

        public bool hasInternalPhotosensor { get; set; }
        public long internalPhotosensor { get; set; }
        public bool hasExternalPhotosensor { get; set; }
        public long externalPhotosensor { get; set; }

        public bool hasActiveTimeout { get; set; }
        public long activeTimeout { get; set; }

        public SOLNOTECAirQuality airQuality { get; set; } = new SOLNOTECAirQuality();
        public SOLNOTECPowerMeter powerMeter { get; set; } = new SOLNOTECPowerMeter();

        //------------------------

        /// <summary>
        ///  Reset the power meter's energy count.
        /// </summary>
        public virtual void setResetEnergy()
        {
        }
    }
}
