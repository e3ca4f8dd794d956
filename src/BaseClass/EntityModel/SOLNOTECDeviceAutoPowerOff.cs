/*
 * Holds the auto power-off settings of an entity tagged deviceAutoPowerOff: a configuration
 * string, a list of supported configurations, a remaining time and a time as longs, and callbacks
 * to configure by string or set the time by long. Values start empty or zero while their has flags
 * start true. Every property simply stores what it is given.
 */
using System;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("deviceAutoPowerOff")]
    public class SOLNOTECDeviceAutoPowerOff
    {
        public Action<string> onConfigure;
        /// <summary>
        /// The class does not fix the unit of the long passed to onSetTime, or of time and
        /// remainingTime; it only stores the numbers.
        /// </summary>
        public Action<long> onSetTime;

        private bool _hasConfiguration = true;
        private string _configuration = string.Empty;

        private bool _hasRemainingTime = true;
        private long _remainingTime;

        /// <summary>
        /// supportedConfigurations has no has flag, and nothing checks that configuration is one of
        /// its entries.
        /// </summary>
        private System.Collections.Generic.List<string> _supportedConfigurations = new System.Collections.Generic.List<string>();

        private bool _hasTime = true;
        private long _time;

        private bool _hasConfigure = true;
        private bool _hasSetTime = true;

        public bool hasConfiguration
        {
            get { return _hasConfiguration; }
            set { _hasConfiguration = value; }
        }

        public string configuration
        {
            get { return _configuration; }
            set { _configuration = value; }
        }

        public bool hasRemainingTime
        {
            get { return _hasRemainingTime; }
            set { _hasRemainingTime = value; }
        }

        public long remainingTime
        {
            get { return _remainingTime; }
            set { _remainingTime = value; }
        }

        public System.Collections.Generic.List<string> supportedConfigurations
        {
            get { return _supportedConfigurations; }
            set { _supportedConfigurations = value; }
        }

        public bool hasTime
        {
            get { return _hasTime; }
            set { _hasTime = value; }
        }

        public long time
        {
            get { return _time; }
            set { _time = value; }
        }

        public bool hasConfigure
        {
            get { return _hasConfigure; }
            set { _hasConfigure = value; }
        }

        public bool hasSetTime
        {
            get { return _hasSetTime; }
            set { _hasSetTime = value; }
        }
    }
}
