/*
 * Holds one property's reporting rule: whether the property is left out, a fixed reporting
 * interval and a change threshold. These start at false, 0 and 0.
 */
namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("reporting:Configuration")]
    public class SOLNOTECReportingConfiguration {
        private bool _disabled = default(bool);
        /// <summary>
        /// The configuration indicates the device property should not be included in a device report
        /// </summary>
        public bool Disabled {
            get { return _disabled; }
            set { _disabled = value; }
        }

        /// <summary>
        /// In milliseconds, so reporting every 30 seconds means an Interval of 30000.
        /// </summary>
        private long _interval = default(long);
        /// <summary>
        /// The configuration value indicates that a device property should be reported automatically on this interval (in
        /// milliseconds)
        /// </summary>
        public long Interval {
            get { return _interval; }
            set { _interval = value; }
        }

        /// <summary>
        /// Stored beside Interval with no rule here on which applies when both are set.
        /// </summary>
        private double _changeThreshold = default(double);
        /// <summary>
        /// The configuration indicates that a device property should be reported based on a rise or fall of the
        /// configured percentage
        /// </summary>
        public double ChangeThreshold {
            get { return _changeThreshold; }
            set { _changeThreshold = value; }
        }
    }
}
