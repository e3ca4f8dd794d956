/*
 * Holds the last known state of an appliance on top of the shared device fields, and defines the
 * mode and setting records it exposes. Each optional feature pairs a has-flag with its value, and
 * ToString prints a value only when its flag is set, printing "n/a" otherwise. The list properties
 * hand out the stored list itself, so callers either add to it in place or replace it through the
 * setter. The set methods are virtual hooks: unless a subclass overrides them, they only report
 * through onConsole that the action is not implemented.
 */
using System;
using System.Collections.Generic;

namespace SOLNOTEC.BaseClass
{
    //--------------------------------------------------------

    public class SOLNOTECApplianceDevice : SOLNOTECBaseDevice
    {
        /// <summary>
        /// Free text that stays "unknown" until assigned; ToString prints it as Type.
        /// </summary>
        private string _applianceType = "unknown";

        /// <summary>
        /// The status starts as unknown, so isRunning is false until status is set to running.
        /// </summary>
        private SOLNOTECApplianceStatus _status = SOLNOTECApplianceStatus.unknown;
        /// <summary>
        /// Free text kept beside the status enum; nothing in this class keeps the two in step.
        /// </summary>
        private string _statusText = string.Empty;

        /// <summary>
        /// Each has-flag below says whether the value after it is reported. ToString checks the
        /// flag, so with hasCycle false the cycle prints as "n/a" even if the string holds text.
        /// </summary>
        private bool _hasCycle = false;
        private string _cycle = string.Empty;

        private bool _hasStage = false;
        private string _stage = string.Empty;

        private bool _hasTimer = false;
        /// <summary>
        /// A count of seconds stored as a long; no sign or range check is made when it is set.
        /// </summary>
        private long _secondsRemaining = 0;

        private bool _hasDoor = false;
        private bool _isDoorOpen = false;

        private bool _hasTemperature = false;
        /// <summary>
        /// A bare number with no unit attached. isCelsius only picks the C or F suffix in ToString,
        /// and no conversion happens here.
        /// </summary>
        private double _temperature = 0;
        private bool _isCelsius = false;

        /// <summary>
        /// hasStart and hasStop start false, while canStart, canStop and canControl below start
        /// true. No code in this class ties the two groups together, so a caller relying on them
        /// reads both.
        /// </summary>
        private bool _hasStart = false;
        private bool _hasStop = false;

        private bool _canStart = true;
        private bool _canStop = true;
        private bool _canControl = true;

        /// <summary>
        /// The alert history and the latest alert are stored separately. Setting lastAlert neither
        /// adds to this list nor stamps lastAlertTime, so the caller updates all three.
        /// </summary>
        private List<string> _alerts = new List<string>();
        private string _lastAlert = string.Empty;
        /// <summary>
        /// Stays DateTime.MinValue until assigned, so comparing against DateTime.MinValue tells
        /// whether any alert time has been recorded.
        /// </summary>
        private DateTime _lastAlertTime = DateTime.MinValue;

        //Advanced settings
        private List<SOLNOTECApplianceSetting> _settings = new List<SOLNOTECApplianceSetting>();

        //Programs
        private List<string> _programs = new List<string>();

        //Program with modes
        private List<SOLNOTECApplianceMode> _modes = new List<SOLNOTECApplianceMode>();
        /// <summary>
        /// The current program name. setProgram takes a name of the same kind, but the base version
        /// of setProgram does not store it here.
        /// </summary>
        private string _program = string.Empty;

        //Just send command
        private List<SOLNOTECApplianceCommand> _commands = new List<SOLNOTECApplianceCommand>();

        //other appliance feature info
        private List<string> _details = new List<string>();

        /// <summary>
        /// Stays DateTime.MinValue until a caller sets it; nothing in this class updates it.
        /// </summary>
        private DateTime _lastSeen = DateTime.MinValue;

        //------------------------

        public SOLNOTECApplianceDevice()
        {
        }

        //------------------------

        public string applianceType
        {
            get
            {
                return _applianceType;
            }
            set
            {
                _applianceType = value;
            }
        }

        public SOLNOTECApplianceStatus status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }

        public string statusText
        {
            get
            {
                return _statusText;
            }
            set
            {
                _statusText = value;
            }
        }

        public bool isRunning
        {
            get
            {
                // Computed from status on every read, so it has no setter; any status other than
                // running gives false.
                return status == SOLNOTECApplianceStatus.running;
            }
        }

        public bool hasCycle
        {
            get
            {
                return _hasCycle;
            }
            set
            {
                _hasCycle = value;
            }
        }

        public string cycle
        {
            get
            {
                return _cycle;
            }
            set
            {
                _cycle = value;
            }
        }

        public bool hasStage
        {
            get
            {
                return _hasStage;
            }
            set
            {
                _hasStage = value;
            }
        }

        public string stage
        {
            get
            {
                return _stage;
            }
            set
            {
                _stage = value;
            }
        }

        public bool hasTimer
        {
            get
            {
                return _hasTimer;
            }
            set
            {
                _hasTimer = value;
            }
        }

        public long secondsRemaining
        {
            get
            {
                return _secondsRemaining;
            }
            set
            {
                _secondsRemaining = value;
            }
        }

        public bool hasDoor
        {
            get
            {
                return _hasDoor;
            }
            set
            {
                _hasDoor = value;
            }
        }

        public bool isDoorOpen
        {
            get
            {
                return _isDoorOpen;
            }
            set
            {
                _isDoorOpen = value;
            }
        }

        public bool hasTemperature
        {
            get
            {
                return _hasTemperature;
            }
            set
            {
                _hasTemperature = value;
            }
        }

        public double temperature
        {
            get
            {
                return _temperature;
            }
            set
            {
                _temperature = value;
            }
        }

        public bool isCelsius
        {
            get
            {
                return _isCelsius;
            }
            set
            {
                _isCelsius = value;
            }
        }

        public bool hasStart
        {
            get
            {
                return _hasStart;
            }
            set
            {
                _hasStart = value;
            }
        }

        public bool hasStop
        {
            get
            {
                return _hasStop;
            }
            set
            {
                _hasStop = value;
            }
        }

        public bool canStart
        {
            get
            {
                return _canStart;
            }
            set
            {
                _canStart = value;
            }
        }

        public bool canStop
        {
            get
            {
                return _canStop;
            }
            set
            {
                _canStop = value;
            }
        }

        public bool canControl
        {
            get
            {
                return _canControl;
            }
            set
            {
                _canControl = value;
            }
        }

        public List<string> alerts
        {
            get
            {
                // Returns the stored list itself, not a copy, so changes the caller makes through
                // it show up on the device.
                return _alerts;
            }
            set
            {
                // Replaces the list reference. A null is stored as given, and later reads then
                // return null.
                _alerts = value;
            }
        }

        public string lastAlert
        {
            get
            {
                return _lastAlert;
            }
            set
            {
                _lastAlert = value;
            }
        }

        public DateTime lastAlertTime
        {
            get
            {
                return _lastAlertTime;
            }
            set
            {
                _lastAlertTime = value;
            }
        }

        public List<SOLNOTECApplianceSetting> settings
        {
            get
            {
                // Settings, programs, modes, commands and details follow the same pattern as
                // alerts: the getter shares the live list and the setter swaps the reference.
                return _settings;
            }
            set
            {
                _settings = value;
            }
        }

        public List<string> programs
        {
            get
            {
                return _programs;
            }
            set
            {
                _programs = value;
            }
        }

        public List<SOLNOTECApplianceMode> modes
        {
            get
            {
                return _modes;
            }
            set
            {
                _modes = value;
            }
        }

        public string program
        {
            get
            {
                return _program;
            }
            set
            {
                _program = value;
            }
        }

        public List<SOLNOTECApplianceCommand> commands
        {
            get
            {
                return _commands;
            }
            set
            {
                _commands = value;
            }
        }

        public List<string> details
        {
            get
            {
                return _details;
            }
            set
            {
                _details = value;
            }
        }

        public DateTime lastSeen
        {
            get
            {
                return _lastSeen;
            }
            set
            {
                _lastSeen = value;
            }
        }

        //------------------------

        public virtual void setStart()
        {
            // The base version only writes a warning that names the device, and does nothing at
            // all when no onConsole handler is attached. A subclass that can start the appliance
            // overrides it. Name comes from SOLNOTECBaseDevice.
            onConsole?.Invoke("Warning: " + Name + " - setStart not implemented");
        }

        public virtual void setStop()
        {
            onConsole?.Invoke("Warning: " + Name + " - setStop not implemented");
        }

        public virtual void setSetting(string id, bool on)
        {
            // The id and flag are echoed into the warning. For example, Name "Oven", id "light"
            // and on true give "Warning: Oven - setSetting not implemented - light - True".
            onConsole?.Invoke(String.Format("Warning: {0} - setSetting not implemented - {1} - {2}", Name, id, on));
        }

        public virtual void setSettingValue(string id, double value)
        {
            // String.Format renders the double with the current culture, so a value of 2.5 may
            // appear as 2,5 in the warning.
            onConsole?.Invoke(String.Format("Warning: {0} - setSettingValue not implemented - {1} - {2}", Name, id, value));
        }

        public virtual void setProgram(string name)
        {
            onConsole?.Invoke("Warning: " + Name + " - setProgram not implemented - " + name);
        }

        public virtual void setCommand(string id)
        {
            // Like the other set hooks, this only logs the id it was given unless a subclass
            // overrides it.
            onConsole?.Invoke("Warning: " + Name + " - setCommand not implemented - " + id);
        }

        //mode is a category and choice 
        public virtual void setMode(string id, string choice)
        {
            // The base version does not look up id in modes or check choice against that mode's
            // choices; it only logs both.
            onConsole?.Invoke("Warning: " + Name + " - setMode not implemented - " + id + " - " + choice);
        }

        //------------------------------------

        public override string ToString()
        {
            // Builds a single line from the shared fields plus each optional feature. With
            // hasTimer, hasDoor and hasTemperature all false and isAvailable true, the line ends
            // "Seconds: n/a Door: n/a Temp: n/a Available: True". ID, Name and isAvailable come
            // from SOLNOTECBaseDevice.
            return string.Format("ID: {0} Name: {1} Type: {2} Status: {3} Status Text: {4} Cycle: {5}", ID, Name, applianceType, status, statusText, hasCycle ? cycle : "n/a") +
                   " Stage: " + (hasStage ? stage : "n/a") +
                   " Seconds: " + (hasTimer ? String.Format("{0} txt", secondsRemaining) : "n/a") +
                   " Door: " + (hasDoor ? String.Format("{0} txt", isDoorOpen) : "n/a") +
                   " " + String.Format("Temp: {0} Available: {1}", hasTemperature ? String.Format("{0} {1}", temperature, isCelsius ? " C" : " F") : "n/a", isAvailable);
        }
    }

    //--------------------------------------------------------

    public class SOLNOTECApplianceMode
    {
        /// <summary>
        /// A named mode with a list of choices and a current value. id is the key that setMode
        /// receives; name and value are what ToString prints.
        /// </summary>
        private string _id = string.Empty;
        private string _name = string.Empty;
        private List<string> _choices = new List<string>();
        /// <summary>
        /// Nothing checks that value is one of choices, so any string can be stored.
        /// </summary>
        private string _value = string.Empty;
        /// <summary>
        /// Starts true and is only stored here; this class does not act on it.
        /// </summary>
        private bool _enabled = true;

        //------------------------

        public SOLNOTECApplianceMode()
        {
        }

        //------------------------

        public string id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public List<string> choices
        {
            get
            {
                return _choices;
            }
            set
            {
                _choices = value;
            }
        }

        public string value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        public bool enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
            }
        }

        //------------------------

        public override string ToString()
        {
            // Prints the name and current value, so name "Spin" with value "Low" gives "Spin =
            // Low"; id and choices are left out.
            return name + " = " + value;
        }

    }

    //--------------------------------------------------------

    public class SOLNOTECApplianceSetting
    {
        /// <summary>
        /// One adjustable setting. It is an on/off switch read from isOn, or, when isNumber is set,
        /// a number held in value with min, max, step and units. id is what setSetting and
        /// setSettingValue receive.
        /// </summary>
        private string _id = string.Empty;
        private string _name = string.Empty;
        /// <summary>
        /// ToString reads this only when isNumber is false; a numeric setting keeps its reading in
        /// value instead.
        /// </summary>
        private bool _isOn = false;
        private bool _isNumber = false;
        private double _value = 0;
        /// <summary>
        /// The range defaults to 0 through 100 in steps of 1. The value setter neither clamps to
        /// this range nor rounds to step, so a caller that needs those limits applies them itself.
        /// </summary>
        private double _min = 0;
        private double _max = 100;
        private double _step = 1;
        private string _units = string.Empty;
        private bool _enabled = true;


        //------------------------

        public SOLNOTECApplianceSetting()
        {
        }

        //------------------------

        public string id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public bool isOn
        {
            get
            {
                return _isOn;
            }
            set
            {
                _isOn = value;
            }
        }

        public bool isNumber
        {
            get
            {
                return _isNumber;
            }
            set
            {
                _isNumber = value;
            }
        }

        // a setting that holds a number is a range, any other an on/off switch
        public SOLNOTECApplianceSettingType type
        {
            get
            {
                // Computed on every read, so changing isNumber changes the reported type at once.
                return isNumber ? SOLNOTECApplianceSettingType.range : SOLNOTECApplianceSettingType.boolean;
            }
        }

        public double value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        public double min
        {
            get
            {
                return _min;
            }
            set
            {
                _min = value;
            }
        }

        public double max
        {
            get
            {
                return _max;
            }
            set
            {
                _max = value;
            }
        }

        public double step
        {
            get
            {
                return _step;
            }
            set
            {
                _step = value;
            }
        }

        public string units
        {
            get
            {
                return _units;
            }
            set
            {
                _units = value;
            }
        }

        public bool enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
            }
        }

        //------------------------

        public override string ToString()
        {
            // A switch prints On or Off, as in "Eco = On". A number prints value and units, so 40
            // with units "%" gives "Level = 40 %"; with empty units the line ends in a trailing
            // space.
            if (!isNumber)
            {
                return name + " = " + (isOn ? "On" : "Off");
            } else
            {
                return String.Format("{0} = {1} {2}", name, value, units);
            }
        }
    }
}
