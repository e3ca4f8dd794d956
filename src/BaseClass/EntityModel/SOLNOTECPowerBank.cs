/*
 * Describes one power bank. Six callbacks carry commands in: cycle, on, off, toggle, set control
 * mode and set cycle delay. Reported state fields carry status out, and a has-flag beside each
 * says whether that piece is supported. The driver assigns the callbacks and keeps the state
 * fields current. Nothing in the class links a callback to the state it affects, so after onOn
 * runs, isOn keeps its old value until the driver writes it.
 */
using System;

namespace SOLNOTEC.BaseClass.EntityModel
{
    /// <summary>
    /// Every has-flag starts true, so a new instance advertises every feature until a driver clears
    /// the ones its bank lacks. Flags and delegates are separate fields, so hasToggle can stay true
    /// while onToggle is still null.
    /// </summary>
    [SOLNOTECApi("powerBank")]
    public class SOLNOTECPowerBank {
        /// <summary>
        /// Action to cycle the power of the power bank
        /// </summary>
        public Action onCyclePower;
        /// <summary>
        /// Action to turn the power bank off
        /// </summary>
        public Action onOff;
        /// <summary>
        /// Action to turn the power bank on
        /// </summary>
        public Action onOn;
        /// <summary>
        /// Action to set the control mode of the power bank
        /// </summary>
        public Action<SOLNOTECPowerBankControlMode> onSetControlMode;
        /// <summary>
        /// Sets the internal time delay before the power bank starts recovering from the power cycle
        /// </summary>
        public Action<double> onSetCyclePowerDelay;
        /// <summary>
        /// Action to toggle the power
        /// </summary>
        public Action onToggle;
    
        private bool _hasControlMode = true;
        /// <summary>
        /// A power banks control mode is reported
        /// </summary>
        public bool hasControlMode { 
            get { return _hasControlMode; }
            set { _hasControlMode = value; }
        }

        /// <summary>
        /// default(...) is the enum's zero value, so controlMode holds that member until the device
        /// reports one.
        /// </summary>
        private SOLNOTECPowerBankControlMode _controlMode = default(SOLNOTECPowerBankControlMode);
        /// <summary>
        /// Returns the active control mode for the power bank
        /// </summary>
        public SOLNOTECPowerBankControlMode controlMode { 
            get { return _controlMode; }
            set { _controlMode = value; }
        }

        private bool _hasCyclePowerDelay = true;
        /// <summary>
        /// A power bank reports its configured cycle power delay
        /// </summary>
        public bool hasCyclePowerDelay { 
            get { return _hasCyclePowerDelay; }
            set { _hasCyclePowerDelay = value; }
        }

        /// <summary>
        /// Starts at 0 before the first report. The class does not compare this value, or values
        /// passed to onSetCyclePowerDelay, with cyclePowerDelayRange.
        /// </summary>
        private double _cyclePowerDelay = default(double);
        /// <summary>
        /// Returns the power bank's configured cycle power delay (how long the power bank stays off after cycling power)
        /// </summary>
        public double cyclePowerDelay { 
            get { return _cyclePowerDelay; }
            set { _cyclePowerDelay = value; }
        }

        /// <summary>
        /// Starts as a new instance rather than null, unlike SOLNOTECPoolPartValue.range. It can
        /// therefore be read before the driver fills in any bounds.
        /// </summary>
        private SOLNOTECRange _cyclePowerDelayRange = new SOLNOTECRange();
        /// <summary>
        /// Returns the allowed range of the cycle power delay.
        /// </summary>
        public SOLNOTECRange cyclePowerDelayRange { 
            get { return _cyclePowerDelayRange; }
            set { _cyclePowerDelayRange = value; }
        }

        private bool _hasIsOn = true;
        /// <summary>
        /// If power banks report their state
        /// </summary>
        public bool hasIsOn { 
            get { return _hasIsOn; }
            set { _hasIsOn = value; }
        }

        /// <summary>
        /// Starts false, so before the first update an unknown state reads the same as off.
        /// </summary>
        private bool _isOn = default(bool);
        /// <summary>
        /// returns whether or not the power bank is on or off
        /// </summary>
        public bool isOn { 
            get { return _isOn; }
            set { _isOn = value; }
        }

        private bool _hasNumberOfLoads = true;
        /// <summary>
        /// If power banks indicate the number of loads that are connected to particular banks (some power controllers do not know what devices are connected to which power bank, but can determine how many loads are present)
        /// </summary>
        public bool hasNumberOfLoads { 
            get { return _hasNumberOfLoads; }
            set { _hasNumberOfLoads = value; }
        }

        /// <summary>
        /// Held as a long starting at 0, so a bank whose loads have not been counted yet reads the
        /// same as one with none attached.
        /// </summary>
        private long _numberOfLoads = default(long);
        /// <summary>
        /// Returns the number of loads attached to the power bank device
        /// </summary>
        public long numberOfLoads { 
            get { return _numberOfLoads; }
            set { _numberOfLoads = value; }
        }

        /// <summary>
        /// hasCyclePower pairs with onCyclePower, and hasSetCyclePowerDelay pairs with
        /// onSetCyclePowerDelay. Clearing only the latter describes a bank that can cycle but whose
        /// delay cannot be changed.
        /// </summary>
        private bool _hasCyclePower = true;
        /// <summary>
        /// Returns whether the power bank device supports cycling power
        /// </summary>
        public bool hasCyclePower { 
            get { return _hasCyclePower; }
            set { _hasCyclePower = value; }
        }

        private bool _hasOff = true;
        /// <summary>
        /// Returns whether the power bank device supports turning the bank off
        /// </summary>
        public bool hasOff { 
            get { return _hasOff; }
            set { _hasOff = value; }
        }

        private bool _hasOn = true;
        /// <summary>
        /// Returns whether the power bank device supports turning the bank on
        /// </summary>
        public bool hasOn { 
            get { return _hasOn; }
            set { _hasOn = value; }
        }

        /// <summary>
        /// hasSetControlMode covers changing the mode and hasControlMode covers reporting it, so a
        /// bank can report its mode yet refuse changes.
        /// </summary>
        private bool _hasSetControlMode = true;
        /// <summary>
        /// Returns whether the power bank device supports control mode changes
        /// </summary>
        public bool hasSetControlMode { 
            get { return _hasSetControlMode; }
            set { _hasSetControlMode = value; }
        }

        private bool _hasSetCyclePowerDelay = true;
        /// <summary>
        /// Returns whether the power bank device supports setting the delay when cycling power
        /// </summary>
        public bool hasSetCyclePowerDelay { 
            get { return _hasSetCyclePowerDelay; }
            set { _hasSetCyclePowerDelay = value; }
        }

        private bool _hasToggle = true;
        /// <summary>
        /// Returns whether the power bank device supports toggling power
        /// </summary>
        public bool hasToggle { 
            get { return _hasToggle; }
            set { _hasToggle = value; }
        }
    }
}
