/*
 * Extends SOLNOTECRelayLightsDevice with fan features: speed, direction, breeze, oscillation,
 * sleep timer, presets and eco mode. Most features are modeled as three fields: a has flag for
 * support, a state value, and a show flag for whether a user interface should offer the control.
 * Support and visibility are set independently; every has flag starts false and every show flag
 * starts true. Each set method has an empty body, and only a driver's override gives it an effect.
 */
using System.Collections.Generic;
using Crestron.SimplSharp;


namespace SOLNOTEC.BaseClass
{
    /// <summary>
    /// Shares its base class with SOLNOTECFirePlaceDevice. Nothing in this type changes speed,
    /// isReverse or the other state fields, so they change only when a driver or caller assigns
    /// them.
    /// </summary>
    public class SOLNOTECFanDevice : SOLNOTECRelayLightsDevice
    {

        #region Variables

        #region Private

        /// <summary>
        /// The speed capability flag is hasSetSpeed, not hasSpeed. It pairs with speed and
        /// showSpeed below.
        /// </summary>
        private bool _hasSetSpeed;
        /// <summary>
        /// Built with the parameterless constructor and no initializer, unlike the camera's ranges.
        /// Its min, max, step and value therefore hold whatever SOLNOTECRange starts with until a
        /// driver assigns a range.
        /// </summary>
        private SOLNOTECRange _speed = new SOLNOTECRange();
        /// <summary>
        /// Show flags default to true, the opposite of the has flags, so on a new fan every feature
        /// is visible but unsupported.
        /// </summary>
        private bool _showSpeed = true;
        private bool _hasDirection;
        /// <summary>
        /// Direction is a single bool: false is forward and true is reverse, matching the parameter
        /// of setFanDirection(bool reverse).
        /// </summary>
        private bool _isReverse;
        private bool _showDirection = true;
        private bool _hasBreeze;
        private bool _breeze;
        private bool _showBreeze = true;
        /// <summary>
        /// Breeze speed has its own flag and range, separate from breeze itself, so a fan can
        /// support breeze mode without offering an adjustable breeze speed.
        /// </summary>
        private bool _hasBreezeSpeed;
        private SOLNOTECRange _breezeSpeed = new SOLNOTECRange();
        private bool _showBreezeSpeed = true;
        private bool _hasOscillate;
        private bool _oscillate;
        private bool _showOscillate = true;
        private bool _hasSleepTimer;
        /// <summary>
        /// Stored as a long with no unit stated here. setFanSleepTimer takes its value in seconds,
        /// so a 30-minute timer passed that way is 1800.
        /// </summary>
        private long _sleepTimer;
        private bool _showSleepTimer = true;
        private bool _hasPresets;
        /// <summary>
        /// The available preset names. preset holds the selected one as a string and starts empty,
        /// and nothing here checks that it appears in this list. setFanPreset takes a name of the
        /// same string type.
        /// </summary>
        private List<string> _presets = new List<string>();
        private string _preset = string.Empty;
        private bool _showPresets = true;
        /// <summary>
        /// Eco is the only feature with no show flag; it has just support and state.
        /// </summary>
        private bool _hasEco;
        private bool _eco;

        #endregion

        #region Accessors

        /// <summary>
        /// Whether the Fan Supports setting the Speed
        /// </summary>
        public bool hasSetSpeed
        {
            get { return _hasSetSpeed; }
            set { _hasSetSpeed = value; }
        }

        /// <summary>
        /// The Setting for the Fan's Speed
        /// </summary>
        public SOLNOTECRange speed
        {
            get { return _speed; }
            set { _speed = value; }
        }

        /// <summary>
        /// Whether the Speed Control should be available in a User Interface
        /// </summary>
        public bool showSpeed
        {
            get { return _showSpeed; }
            set { _showSpeed = value; }
        }

        /// <summary>
        /// Whether the Device Supports Forward/Reverse Direction
        /// </summary>
        public bool hasDirection
        {
            get { return _hasDirection; }
            set { _hasDirection = value; }
        }

        /// <summary>
        /// Whether the Fan Direction is Set to Reverse
        /// </summary>
        public bool isReverse
        {
            get { return _isReverse; }
            set { _isReverse = value; }
        }

        /// <summary>
        /// Whether the Direction Control should be available in a User Interface
        /// </summary>
        public bool showDirection
        {
            get { return _showDirection; }
            set { _showDirection = value; }
        }

        /// <summary>
        /// Whether the Device Supports a "Breeze" Mode
        /// </summary>
        public bool hasBreeze
        {
            get { return _hasBreeze; }
            set { _hasBreeze = value; }
        }

        /// <summary>
        /// Whether Breeze Mode is Enabled
        /// </summary>
        public bool breeze
        {
            get { return _breeze; }
            set { _breeze = value; }
        }

        /// <summary>
        /// Whether the Breeze Control should be available in a User Interface
        /// </summary>
        public bool showBreeze
        {
            get { return _showBreeze; }
            set { _showBreeze = value; }
        }

        /// <summary>
        /// Whether Breeze Mode Supports a Breeze Speed
        /// </summary>
        public bool hasBreezeSpeed
        {
            get { return _hasBreezeSpeed; }
            set { _hasBreezeSpeed = value; }
        }

        /// <summary>
        /// The Breeze Mode Speed
        /// </summary>
        public SOLNOTECRange breezeSpeed
        {
            get { return _breezeSpeed; }
            set { _breezeSpeed = value; }
        }

        /// <summary>
        /// Whether the Breeze Speed Control should be available in a User Interface
        /// </summary>
        public bool showBreezeSpeed
        {
            get { return _showBreezeSpeed; }
            set { _showBreezeSpeed = value; }
        }

        /// <summary>
        /// Whether the Device Supports "Oscillation"
        /// </summary>
        public bool hasOscillate
        {
            get { return _hasOscillate; }
            set { _hasOscillate = value; }
        }

        /// <summary>
        /// Whether Device Oscillation is Enabled
        /// </summary>
        public bool oscillate
        {
            get { return _oscillate; }
            set { _oscillate = value; }
        }

        /// <summary>
        /// Whether the Oscillation Control should be available in a User Interface
        /// </summary>
        public bool showOscillate
        {
            get { return _showOscillate; }
            set { _showOscillate = value; }
        }

        /// <summary>
        /// Whether the Device Supports a "Sleep" Timer to turn off the Fan
        /// </summary>
        public bool hasSleepTimer
        {
            get { return _hasSleepTimer; }
            set { _hasSleepTimer = value; }
        }

        /// <summary>
        /// The Setting for the Sleep Timer
        /// </summary>
        public long sleepTimer
        {
            get { return _sleepTimer; }
            set { _sleepTimer = value; }
        }

        /// <summary>
        /// Whether the Sleep Timer Control should be available in a User Interface
        /// </summary>
        public bool showSleepTimer
        {
            get { return _showSleepTimer; }
            set { _showSleepTimer = value; }
        }

        /// <summary>
        /// Whether the Device Supports "Presets"
        /// </summary>
        public bool hasPresets
        {
            get { return _hasPresets; }
            set { _hasPresets = value; }
        }

        /// <summary>
        /// The List of the Device's Available Presets
        /// </summary>
        public List<string> presets
        {
            get { return _presets; }
            set { _presets = value; }
        }

        /// <summary>
        /// The Name of the Currently Selected Preset
        /// </summary>
        public string preset
        {
            get { return _preset; }
            set { _preset = value; }
        }

        /// <summary>
        /// Whether the Preset Control should be available in a User Interface
        /// </summary>
        public bool showPresets
        {
            get { return _showPresets; }
            set { _showPresets = value; }
        }

        /// <summary>
        /// Whether the Device Supports "Eco Mode"
        /// </summary>
        public bool hasEco
        {
            get { return _hasEco; }
            set { _hasEco = value; }
        }

        /// <summary>
        /// Whether "Eco Mode" is Enabled
        /// </summary>
        public bool eco
        {
            get { return _eco; }
            set { _eco = value; }
        }

        #endregion

        #endregion

        #region Functions

        /// <summary>
        /// Set Fan Speed
        /// </summary>
        /// <param name="value">Speed Value</param>
        public virtual void setFanSpeed(long value)
        {

        }

        /// <summary>
        /// Set Fan Direction
        /// </summary>
        /// <param name="reverse">Whether to Set the Fan to Reverse (Counter Clockwise)</param>
        public virtual void setFanDirection(bool reverse)
        {

        }

        /// <summary>
        /// Set Fan Breeze
        /// </summary>
        /// <param name="on">If on, Fan's Speed Slowly Oscillates</param>
        public virtual void setFanBreeze(bool on)
        {

        }

        /// <summary>
        /// Set Fan Breeze Speed
        /// </summary>
        /// <param name="value">Speed Value</param>
        public virtual void setFanBreezeSpeed(long value)
        {

        }

        /// <summary>
        /// Set Fan Oscillation
        /// </summary>
        /// <param name="on">If on, Fan Oscillates</param>
        public virtual void setFanOscillate(bool on)
        {

        }

        /// <summary>
        /// Set Fan Sleep Timer
        /// </summary>
        /// <param name="seconds">Timer Value in Seconds</param>
        public virtual void setFanSleepTimer(long seconds)
        {

        }

        /// <summary>
        /// Set Fan Preset
        /// </summary>
        /// <param name="name">Preset Name</param>
        public virtual void setFanPreset(string name)
        {

        }

        /// <summary>
        /// Set Fan Eco Mode
        /// </summary>
        /// <param name="on">If on, Run the Fan in an Energy Saving Mode</param>
        public virtual void setFanEco(bool on)
        {

        }

        #endregion

    }
}
