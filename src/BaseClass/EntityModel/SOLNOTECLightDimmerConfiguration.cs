/*
 * Holds a dimmer's maximum level, minimum level and raise/lower time, each with a has-flag, a
 * range where one applies, and a setter callback. All flags start true, and the properties store
 * values unchecked.
 */
using System;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("lightDimmerConfiguration")]
    public partial class SOLNOTECLightDimmerConfiguration
    {

        /// <summary>
        /// Each callback receives the requested value and is null until assigned. The two double
        /// callbacks pair with the level fields, and the long one pairs with raiseLowerTime.
        /// </summary>
        public Action<double> onSetMaximumLevel;
        public Action<double> onSetMinimumLevel;
        public Action<long> onSetRaiseLowerTime;

        private bool _hasMaximumLevel = true;
        private double _maximumLevel;
        private SOLNOTECRange _maximumLevelRange = new SOLNOTECRange(){};
        private bool _hasMinimumLevel = true;
        private double _minimumLevel;
        /// <summary>
        /// Levels are not compared to their ranges or to each other, so minimumLevel can be set
        /// above maximumLevel; both start at 0.0.
        /// </summary>
        private SOLNOTECRange _minimumLevelRange = new SOLNOTECRange(){};
        private bool _hasRaiseLowerTime = true;
        /// <summary>
        /// Raise/lower time is a long with no range field, and it starts at 0.
        /// </summary>
        private long _raiseLowerTime;

        private bool _hasSetMaximumLevel = true;
        private bool _hasSetMinimumLevel = true;
        private bool _hasSetRaiseLowerTime = true;

        public bool hasMaximumLevel { get { return _hasMaximumLevel; } set { _hasMaximumLevel = value; } }
        public double maximumLevel { get { return _maximumLevel; } set { _maximumLevel = value; } }
        public SOLNOTECRange maximumLevelRange { get { return _maximumLevelRange; } set { _maximumLevelRange = value; } }
        public bool hasMinimumLevel { get { return _hasMinimumLevel; } set { _hasMinimumLevel = value; } }
        public double minimumLevel { get { return _minimumLevel; } set { _minimumLevel = value; } }
        public SOLNOTECRange minimumLevelRange { get { return _minimumLevelRange; } set { _minimumLevelRange = value; } }
        public bool hasRaiseLowerTime { get { return _hasRaiseLowerTime; } set { _hasRaiseLowerTime = value; } }
        public long raiseLowerTime { get { return _raiseLowerTime; } set { _raiseLowerTime = value; } }
        public bool hasSetMaximumLevel { get { return _hasSetMaximumLevel; } set { _hasSetMaximumLevel = value; } }
        public bool hasSetMinimumLevel { get { return _hasSetMinimumLevel; } set { _hasSetMinimumLevel = value; } }
        public bool hasSetRaiseLowerTime { get { return _hasSetRaiseLowerTime; } set { _hasSetRaiseLowerTime = value; } }

    }
}
