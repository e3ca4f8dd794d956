/*
 * Models a standby generator as a status record. It holds an enum status and text, utility, fault
 * and maintenance conditions, and numeric readings for battery, run hours, exercise, fuel, utility
 * voltage and signal. Each reading is paired with a has flag saying whether the generator reports
 * it, and values stay at their defaults when it does not. There are no action methods. isRunning
 * and ToString derive summaries from the stored fields, and ToString also reads ID, Name and
 * isAvailable from SOLNOTECBaseDevice.
 */
using System;
using Crestron.SimplSharp;


namespace SOLNOTEC.BaseClass
{
    /// <summary>
    /// All properties are state that a driver fills in. Nothing in this type communicates with the
    /// generator or updates lastSeen itself.
    /// </summary>
    public class SOLNOTECGeneratorDevice : SOLNOTECBaseDevice
    {
        /// <summary>
        /// The configuration key of the battery low threshold (volts) that the generator page offers.
        /// </summary>
        public const string ndBatteryVolts = "batteryVolts";


        #region Variables

        #region Private

        /// <summary>
        /// Starts at the enum's zero value. isRunning reads this field, so its result depends on
        /// whichever status a driver last assigned.
        /// </summary>
        private SOLNOTECGeneratorStatus _status;
        /// <summary>
        /// Text fields start empty rather than null, so for a status with no text ToString prints
        /// the status followed by an empty pair of parentheses.
        /// </summary>
        private string _statusText = string.Empty;
        private bool _hasUtility;
        private bool _isUtilityLost;
        private bool _hasFault;
        /// <summary>
        /// Fault details are plain strings. ToString prints only faultCode, and only while hasFault
        /// is true.
        /// </summary>
        private string _faultCode = string.Empty;
        private string _faultText = string.Empty;
        private bool _hasMaintenance;
        private bool _maintenanceDue;
        private string _maintenanceText = string.Empty;
        private bool _hasBattery;
        /// <summary>
        /// Numeric readings default to 0. ToString shows batteryVolts and runHours only when their
        /// has flags are true, and prints nothing for them otherwise.
        /// </summary>
        private double _batteryVolts;
        private bool _hasRunHours;
        private double _runHours;
        private bool _hasHoursProtected;
        private double _hoursProtected;
        private bool _hasExerciseTime;
        /// <summary>
        /// exerciseMinutes is a whole number of minutes as a long, while hoursProtected and
        /// runHours are fractional hours as doubles.
        /// </summary>
        private long _exerciseMinutes;
        private bool _hasFuel;
        private double _fuelLevel;
        private bool _hasUtilityVolts;
        private double _utilityVolts;
        private bool _hasSignal;
        /// <summary>
        /// Held as a long, with no restriction here on its sign or range.
        /// </summary>
        private long _signalStrength;
        /// <summary>
        /// Holds DateTime.MinValue until a driver assigns a real time, which keeps the unset state
        /// distinct from any actual reading time.
        /// </summary>
        private DateTime _lastSeen = DateTime.MinValue;

        #endregion

        #region Accessors

        /// <summary>
        /// The Current Generator Status
        /// </summary>
        public SOLNOTECGeneratorStatus status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Any User-Readable Status Text (e.g. "Engine Running")
        /// </summary>
        public string statusText
        {
            get { return _statusText; }
            set { _statusText = value; }
        }

        /// <summary>
        /// Indicates whether generator is currently running or exercising
        /// </summary>
        public bool isRunning
        {
            get
            {
                // True only for running and exercising, so an exercise cycle counts as running;
                // every other status value gives false.
                return (this.status == SOLNOTECGeneratorStatus.running || this.status == SOLNOTECGeneratorStatus.exercising);
            }
        }

        /// <summary>
        /// Whether the Generator's Utility Connection Status is Available
        /// </summary>
        public bool hasUtility
        {
            get { return _hasUtility; }
            set { _hasUtility = value; }
        }

        /// <summary>
        /// Whether the Utility Power was Lost
        /// </summary>
        public bool isUtilityLost
        {
            get { return _isUtilityLost; }
            set { _isUtilityLost = value; }
        }

        /// <summary>
        /// Whether the Generator Reports a Fault Condition
        /// </summary>
        public bool hasFault
        {
            get { return _hasFault; }
            set { _hasFault = value; }
        }

        /// <summary>
        /// The Generator Fault Code
        /// </summary>
        public string faultCode
        {
            get { return _faultCode; }
            set { _faultCode = value; }
        }

        /// <summary>
        /// The Readable Generator Fault Text
        /// </summary>
        public string faultText
        {
            get { return _faultText; }
            set { _faultText = value; }
        }

        /// <summary>
        /// Whether the Generator Reports a Maintenance Condition
        /// </summary>
        public bool hasMaintenance
        {
            get { return _hasMaintenance; }
            set { _hasMaintenance = value; }
        }

        /// <summary>
        /// Whether the Generator is Due for Maintenance
        /// </summary>
        public bool maintenanceDue
        {
            get { return _maintenanceDue; }
            set { _maintenanceDue = value; }
        }

        /// <summary>
        /// The Readable Generator Maintenance Text
        /// </summary>
        public string maintenanceText
        {
            get { return _maintenanceText; }
            set { _maintenanceText = value; }
        }

        /// <summary>
        /// Whether the Generator Reports Battery Level
        /// </summary>
        public bool hasBattery
        {
            get { return _hasBattery; }
            set { _hasBattery = value; }
        }

        /// <summary>
        /// The Current Battery Level (measured in Volts)
        /// </summary>
        public double batteryVolts
        {
            get { return _batteryVolts; }
            set { _batteryVolts = value; }
        }

        /// <summary>
        /// Whether the Generator Reports the Acumlated Generator Runtime Hours
        /// </summary>
        public bool hasRunHours
        {
            get { return _hasRunHours; }
            set { _hasRunHours = value; }
        }

        /// <summary>
        /// The Number of Accumulated Generator Runtime Hours
        /// </summary>
        public double runHours
        {
            get { return _runHours; }
            set { _runHours = value; }
        }

        /// <summary>
        /// Whether the Generator Reports the Hours from the Last Exercise Cycle
        /// </summary>
        public bool hasHoursProtected
        {
            get { return _hasHoursProtected; }
            set { _hasHoursProtected = value; }
        }

        /// <summary>
        /// The Number of Hours Since the Last Exercise Cycle
        /// </summary>
        public double hoursProtected
        {
            get { return _hoursProtected; }
            set { _hoursProtected = value; }
        }

        /// <summary>
        /// Whether the Generator Reports the Duration of its Exercise Cycle
        /// </summary>
        public bool hasExerciseTime
        {
            get { return _hasExerciseTime; }
            set { _hasExerciseTime = value; }
        }

        /// <summary>
        /// The Generator's Exercise Duration in Minutes
        /// </summary>
        public long exerciseMinutes
        {
            get { return _exerciseMinutes; }
            set { _exerciseMinutes = value; }
        }

        /// <summary>
        /// Whether the Generator Reports Available Fuel Level
        /// </summary>
        public bool hasFuel
        {
            get { return _hasFuel; }
            set { _hasFuel = value; }
        }

        /// <summary>
        /// The Generator Fuel Level (Measured in %)
        /// </summary>
        public double fuelLevel
        {
            get { return _fuelLevel; }
            set { _fuelLevel = value; }
        }

        /// <summary>
        /// Whether the Generator Reports Utility Line Voltage
        /// </summary>
        public bool hasUtilityVolts
        {
            get { return _hasUtilityVolts; }
            set { _hasUtilityVolts = value; }
        }

        /// <summary>
        /// The Utility Voltage (Measured in Volts)
        /// </summary>
        public double utilityVolts
        {
            get { return _utilityVolts; }
            set { _utilityVolts = value; }
        }

        /// <summary>
        /// Whether the Generator Reports the Strength of it's Communications Signal
        /// </summary>
        public bool hasSignal
        {
            get { return _hasSignal; }
            set { _hasSignal = value; }
        }

        /// <summary>
        /// The Signal Strength (Measured in RSSI)
        /// </summary>
        public long signalStrength
        {
            get { return _signalStrength; }
            set { _signalStrength = value; }
        }

        /// <summary>
        /// The Last Time the Device Retrieved Updated Status from the Generator
        /// </summary>
        public DateTime lastSeen
        {
            get { return _lastSeen; }
            set { _lastSeen = value; }
        }
        #endregion

        #endregion

        public override String ToString()
        {
            // Produces four lines. The first is the header with ID, Name, status and (statusText),
            // plus " - Utility Power Lost:True" or False only when hasUtility is true. The second
            // is faultCode, or empty when hasFault is false. The third is " - Required Maintenance
            // Due:..." only when hasMaintenance is true. The last is the Battery, Run Hours and
            // Available line. With hasBattery true and batteryVolts 12.6 it shows Battery:12.6V;
            // with hasRunHours false it shows "Run Hours:" with nothing after it.
            return string.Format("Generator Device. ID:{0} - Name:{1}. {2} ({3}){4}{5}{6}{7}", this.ID, this.Name, this.status, this.statusText, (this.hasUtility ? string.Format(" - Utility Power Lost:{0}", this.isUtilityLost) : string.Empty), Environment.NewLine, (this.hasFault ? this.faultCode : string.Empty), Environment.NewLine) + (this.hasMaintenance ? string.Format(" - Required Maintenance Due:{0}", this.maintenanceDue) : string.Empty) + Environment.NewLine + string.Format("Battery:{0} - Run Hours:{1} - Available:{2}", (this.hasBattery ? string.Format("{0}V", this.batteryVolts) : string.Empty), (this.hasRunHours ? string.Format("{0} Hrs", this.runHours) : string.Empty), this.isAvailable);
        }

    }
}
