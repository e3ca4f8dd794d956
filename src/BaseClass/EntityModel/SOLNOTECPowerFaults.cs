/*
 * Describes a power controller's fault reporting: six boolean fault states, five numeric trip
 * thresholds, and for each threshold a setter callback and a flag saying whether setting it is
 * supported. Each fault and threshold also has a has-flag saying whether it is reported, and every
 * has-flag starts true. The class is plain storage with no logic, so no fault flag is ever derived
 * from a threshold here; the driver writes both. A threshold change arrives through its onSet
 * delegate, and the stored threshold changes only when the handler writes it back, as the delegate
 * examples show.
 */
using System;

namespace SOLNOTEC.BaseClass.EntityModel
{
    /// <summary>
    /// Each threshold has four members that are kept in step by hand: a reporting has-flag, the
    /// value, a hasSet flag and an onSet delegate. For example, if the system asks for an
    /// over-current threshold of 5 while overCurrentThreshold is 20, onSetOverCurrentThreshold
    /// receives 5. The property still reads 20 until the handler assigns it.
    /// </summary>
    [SOLNOTECApi("powerFaults")]
    public class SOLNOTECPowerFaults {
        /// <summary>
        /// Delegate invoked when property over-current-threshold is changed.
        /// </summary>
        /// <example>
        /// Set over-current-threshold from 20 to 5. Note that these are for demonstration purposes only, and do not
        /// represent sane default values.
        /// <code>
        /// entityDevice.Capabilities.powerFaults.onSetOverCurrentThreshold = (overCurrentThreshold) => {
        ///     // update Device to be 5
        ///     entityDevice.Capabilities.powerFaults.overCurrentThreshold = overCurrentThreshold;
        /// };
        /// </code>
        /// </example>
        public Action<double> onSetOverCurrentThreshold;
        /// <summary>
        /// Delegate invoked when property over-humidity-threshold is changed.
        /// </summary>
        /// <example>
        /// Set over-humidity-threshold from 20 to 5. Note that these are for demonstration purposes only, and do not
        /// represent sane default values.
        /// <code>
        /// entityDevice.Capabilities.powerFaults.onSetOverHumidityThreshold = (overHumidityThreshold) => {
        ///     // update Device to be 5
        ///     entityDevice.Capabilities.powerFaults.overHumidityThreshold = overHumidityThreshold;
        /// };
        /// </code>
        /// </example>
        public Action<double> onSetOverHumidityThreshold;
        /// <summary>
        /// Delegate invoked when property over-temperature-threshold is changed.
        /// </summary>
        /// <example>
        /// Set over-temperature-threshold from 20 to 5. Note that these are for demonstration purposes only, and do not
        /// represent sane default values.
        /// <code>
        /// entityDevice.Capabilities.powerFaults.onSetOverTemperatureThreshold = (overTemperatureThreshold) => {
        ///     // update Device to be 5
        ///     entityDevice.Capabilities.powerFaults.overTemperatureThreshold = overTemperatureThreshold;
        /// };
        /// </code>
        /// </example>
        public Action<double> onSetOverTemperatureThreshold;
        /// <summary>
        /// Delegate invoked when property over-voltage-threshold is changed.
        /// </summary>
        /// <example>
        /// Set over-voltage-threshold from 20 to 5. Note that these are for demonstration purposes only, and do not
        /// represent sane default values.
        /// <code>
        /// entityDevice.Capabilities.powerFaults.onSetOverVoltageThreshold = (overVoltageThreshold) => {
        ///     // update Device to be 5
        ///     entityDevice.Capabilities.powerFaults.overVoltageThreshold = overVoltageThreshold;
        /// };
        /// </code>
        /// </example>
        public Action<double> onSetOverVoltageThreshold;
        /// <summary>
        /// Delegate invoked when property under-voltage-threshold is changed.
        /// </summary>
        /// <example>
        /// Set under-voltage-threshold from 20 to 5. Note that these are for demonstration purposes only, and do not
        /// represent sane default values.
        /// <code>
        /// entityDevice.Capabilities.powerFaults.onSetUnderVoltageThreshold = (underVoltageThreshold) => {
        ///     // update Device to be 5
        ///     entityDevice.Capabilities.powerFaults.underVoltageThreshold = underVoltageThreshold;
        /// };
        /// </code>
        /// </example>
        public Action<double> onSetUnderVoltageThreshold;
    
        /// <summary>
        /// Starts true like every flag in this class, so a driver for hardware without a fault
        /// lockout must clear it, or the capability claims to report one.
        /// </summary>
        private bool _hasIsDisabledByFault = true;
        /// <summary>
        /// If the disabled by fault property is reported
        /// </summary>
        public bool hasIsDisabledByFault { 
            get { return _hasIsDisabledByFault; }
            set { _hasIsDisabledByFault = value; }
        }

        /// <summary>
        /// Starts false, so before the first update the controller reads as not disabled.
        /// </summary>
        private bool _isDisabledByFault = default(bool);
        /// <summary>
        /// If the power controller is disabled due to a fault
        /// </summary>
        public bool isDisabledByFault { 
            get { return _isDisabledByFault; }
            set { _isDisabledByFault = value; }
        }

        /// <summary>
        /// Unlike current and voltage, the DC offset fault has only a state flag here. It has no
        /// threshold, setter or setter-support flag.
        /// </summary>
        private bool _hasIsHighDcOffset = true;
        /// <summary>
        /// If the high-dc-offset property is reported
        /// </summary>
        public bool hasIsHighDcOffset { 
            get { return _hasIsHighDcOffset; }
            set { _hasIsHighDcOffset = value; }
        }

        /// <summary>
        /// A single bool, so it cannot say which bank shows the offset.
        /// </summary>
        private bool _isHighDcOffset = default(bool);
        /// <summary>
        /// If the power bank has a dc voltage offset on any power bank
        /// </summary>
        public bool isHighDcOffset { 
            get { return _isHighDcOffset; }
            set { _isHighDcOffset = value; }
        }

        /// <summary>
        /// hasIsOverCurrent covers the fault state and hasOverCurrentThreshold covers the limit. A
        /// device can therefore report a tripped state without exposing the limit it tripped at.
        /// </summary>
        private bool _hasIsOverCurrent = true;
        /// <summary>
        /// If the over-current property is reported
        /// </summary>
        public bool hasIsOverCurrent { 
            get { return _hasIsOverCurrent; }
            set { _hasIsOverCurrent = value; }
        }

        /// <summary>
        /// Not recomputed when overCurrentThreshold changes; it holds whatever the driver last
        /// wrote.
        /// </summary>
        private bool _isOverCurrent = default(bool);
        /// <summary>
        /// Whether the power bank is operating at an over-current fault state
        /// </summary>
        public bool isOverCurrent { 
            get { return _isOverCurrent; }
            set { _isOverCurrent = value; }
        }

        private bool _hasIsOverHumidity = true;
        /// <summary>
        /// If the over-humidity property is reported
        /// </summary>
        public bool hasIsOverHumidity { 
            get { return _hasIsOverHumidity; }
            set { _hasIsOverHumidity = value; }
        }

        /// <summary>
        /// Stored apart from overHumidityThreshold, so lowering that threshold below the present
        /// humidity does not set this flag here.
        /// </summary>
        private bool _isOverHumidity = default(bool);
        /// <summary>
        /// Whether the power bank is operating at an over-humidity fault state
        /// </summary>
        public bool isOverHumidity { 
            get { return _isOverHumidity; }
            set { _isOverHumidity = value; }
        }

        private bool _hasIsOverTemperature = true;
        /// <summary>
        /// If the over-temperature property is reported
        /// </summary>
        public bool hasIsOverTemperature { 
            get { return _hasIsOverTemperature; }
            set { _hasIsOverTemperature = value; }
        }

        /// <summary>
        /// All five over/under states start false, so every fault reads as clear until the driver
        /// reports otherwise.
        /// </summary>
        private bool _isOverTemperature = default(bool);
        /// <summary>
        /// Whether the power bank is operating at an over-temperature fault state
        /// </summary>
        public bool isOverTemperature { 
            get { return _isOverTemperature; }
            set { _isOverTemperature = value; }
        }

        private bool _hasIsOverVoltage = true;
        /// <summary>
        /// If the over-voltage property is reported
        /// </summary>
        public bool hasIsOverVoltage { 
            get { return _hasIsOverVoltage; }
            set { _hasIsOverVoltage = value; }
        }

        private bool _isOverVoltage = default(bool);
        /// <summary>
        /// Whether the power bank is operating at an over-voltage fault state
        /// </summary>
        public bool isOverVoltage { 
            get { return _isOverVoltage; }
            set { _isOverVoltage = value; }
        }

        private bool _hasIsUnderVoltage = true;
        /// <summary>
        /// If the under-voltage property is reported
        /// </summary>
        public bool hasIsUnderVoltage { 
            get { return _hasIsUnderVoltage; }
            set { _hasIsUnderVoltage = value; }
        }

        /// <summary>
        /// isOverVoltage and isUnderVoltage are separate fields with no rule between them. Each
        /// holds whatever the driver last wrote.
        /// </summary>
        private bool _isUnderVoltage = default(bool);
        /// <summary>
        /// Whether the power bank is operating at an under-voltage fault state
        /// </summary>
        public bool isUnderVoltage { 
            get { return _isUnderVoltage; }
            set { _isUnderVoltage = value; }
        }

        /// <summary>
        /// The threshold has-flags cover reporting a value, and the hasSet flags further down cover
        /// changing it. Clearing only hasSetOverCurrentThreshold leaves a limit that is reported
        /// but fixed.
        /// </summary>
        private bool _hasOverCurrentThreshold = true;
        /// <summary>
        /// If the over-current-threshold property is reported
        /// </summary>
        public bool hasOverCurrentThreshold { 
            get { return _hasOverCurrentThreshold; }
            set { _hasOverCurrentThreshold = value; }
        }

        /// <summary>
        /// Starts at 0 until the device reports. As with every threshold here, no range is stored
        /// or checked, so any double is accepted.
        /// </summary>
        private double _overCurrentThreshold = default(double);
        /// <summary>
        /// Configured over-current threshold (in amps) for the power bank.
        /// </summary>
        public double overCurrentThreshold { 
            get { return _overCurrentThreshold; }
            set { _overCurrentThreshold = value; }
        }

        private bool _hasOverHumidityThreshold = true;
        /// <summary>
        /// If the over-humidity-threshold property is reported
        /// </summary>
        public bool hasOverHumidityThreshold { 
            get { return _hasOverHumidityThreshold; }
            set { _hasOverHumidityThreshold = value; }
        }

        /// <summary>
        /// The value is in percent, and nothing here limits it to 0 through 100.
        /// </summary>
        private double _overHumidityThreshold = default(double);
        /// <summary>
        /// Configured over-humidity threshold (in percent) for the power bank.
        /// </summary>
        public double overHumidityThreshold { 
            get { return _overHumidityThreshold; }
            set { _overHumidityThreshold = value; }
        }

        private bool _hasOverTemperatureThreshold = true;
        /// <summary>
        /// If the over-temperature-threshold property is reported
        /// </summary>
        public bool hasOverTemperatureThreshold { 
            get { return _hasOverTemperatureThreshold; }
            set { _hasOverTemperatureThreshold = value; }
        }

        /// <summary>
        /// Stored in degrees Celsius, so a device that works in Fahrenheit needs converting first;
        /// a 95 °F limit is stored as 35.
        /// </summary>
        private double _overTemperatureThreshold = default(double);
        /// <summary>
        /// Configured over-temperature threshold (in degrees Celsius) for the power bank.
        /// </summary>
        public double overTemperatureThreshold { 
            get { return _overTemperatureThreshold; }
            set { _overTemperatureThreshold = value; }
        }

        private bool _hasOverVoltageThreshold = true;
        /// <summary>
        /// If the over-voltage-threshold property is reported
        /// </summary>
        public bool hasOverVoltageThreshold { 
            get { return _hasOverVoltageThreshold; }
            set { _hasOverVoltageThreshold = value; }
        }

        /// <summary>
        /// The two voltage thresholds are stored separately, and the class never compares them with
        /// each other.
        /// </summary>
        private double _overVoltageThreshold = default(double);
        /// <summary>
        /// Configured over-voltage (in volts) threshold for the power bank.
        /// </summary>
        public double overVoltageThreshold { 
            get { return _overVoltageThreshold; }
            set { _overVoltageThreshold = value; }
        }

        private bool _hasUnderVoltageThreshold = true;
        /// <summary>
        /// If the under-voltage-threshold property is reported
        /// </summary>
        public bool hasUnderVoltageThreshold { 
            get { return _hasUnderVoltageThreshold; }
            set { _hasUnderVoltageThreshold = value; }
        }

        /// <summary>
        /// Both voltage limits are in volts. For example, limits of 207 and 253 around a 230 V
        /// supply set underVoltageThreshold to 207 and overVoltageThreshold to 253.
        /// </summary>
        private double _underVoltageThreshold = default(double);
        /// <summary>
        /// Configured under-voltage (in volts) threshold for the power bank.
        /// </summary>
        public double underVoltageThreshold { 
            get { return _underVoltageThreshold; }
            set { _underVoltageThreshold = value; }
        }

        /// <summary>
        /// Each hasSet flag pairs with the matching onSet delegate but is stored separately, so a
        /// true flag does not show that the delegate has been assigned.
        /// </summary>
        private bool _hasSetOverCurrentThreshold = true;
        /// <summary>
        /// If the power bank device supports setting the over-current-threshold
        /// </summary>
        public bool hasSetOverCurrentThreshold { 
            get { return _hasSetOverCurrentThreshold; }
            set { _hasSetOverCurrentThreshold = value; }
        }

        private bool _hasSetOverHumidityThreshold = true;
        /// <summary>
        /// If the power bank device supports setting the over-humidity-threshold
        /// </summary>
        public bool hasSetOverHumidityThreshold { 
            get { return _hasSetOverHumidityThreshold; }
            set { _hasSetOverHumidityThreshold = value; }
        }

        /// <summary>
        /// Clearing only the humidity and temperature hasSet flags leaves those limits fixed while
        /// the current and voltage limits stay settable.
        /// </summary>
        private bool _hasSetOverTemperatureThreshold = true;
        /// <summary>
        /// If the power bank device supports setting the over-temperature-threshold
        /// </summary>
        public bool hasSetOverTemperatureThreshold { 
            get { return _hasSetOverTemperatureThreshold; }
            set { _hasSetOverTemperatureThreshold = value; }
        }

        private bool _hasSetOverVoltageThreshold = true;
        /// <summary>
        /// If the power bank device supports setting the over-voltage-threshold
        /// </summary>
        public bool hasSetOverVoltageThreshold { 
            get { return _hasSetOverVoltageThreshold; }
            set { _hasSetOverVoltageThreshold = value; }
        }

        /// <summary>
        /// Like the other setter-support flags it starts true, so a new instance advertises all
        /// five threshold setters until the driver clears the ones its device lacks.
        /// </summary>
        private bool _hasSetUnderVoltageThreshold = true;
        /// <summary>
        /// If the power bank device supports setting the under-voltage-threshold
        /// </summary>
        public bool hasSetUnderVoltageThreshold { 
            get { return _hasSetUnderVoltageThreshold; }
            set { _hasSetUnderVoltageThreshold = value; }
        }
    }
}
