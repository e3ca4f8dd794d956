/*
 * Describes a power controller's banks and the order they are powered on in. banks holds device
 * objects, while powerOnSequence holds strings, and the shown code does not map one onto the
 * other. onSetPowerOnSequence is the only command, and receiving a list does not update
 * powerOnSequence itself.
 */
using System.Collections.Generic;
using System;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("powerBankContainer")]
    public class SOLNOTECPowerBankContainer {
    
        /// <summary>
        /// Action that is called to set the power on sequence
        /// </summary>
        public Action<List<string>> onSetPowerOnSequence;
    
        private bool _hasBanks = true;
        /// <summary>
        /// If the device exposes power banks
        /// </summary>
        public bool hasBanks { 
            get { return _hasBanks; }
            set { _hasBanks = value; }
        }

        /// <summary>
        /// Starts as an empty list, so a controller with no banks added yet reads as zero banks,
        /// not null.
        /// </summary>
        private List<SOLNOTECBaseDevice> _banks = new List<SOLNOTECBaseDevice>();
        /// <summary>
        /// The power bank devices
        /// </summary>
        public List<SOLNOTECBaseDevice> banks { 
            get { return _banks; }
            set { _banks = value; }
        }

        private bool _hasPowerOnSequence = true;
        /// <summary>
        /// If the device exposes the power on sequence
        /// </summary>
        public bool hasPowerOnSequence { 
            get { return _hasPowerOnSequence; }
            set { _hasPowerOnSequence = value; }
        }

        /// <summary>
        /// Order matters: index 0 is the first to power on. When onSetPowerOnSequence receives a
        /// new list, this property keeps the old one until the handler assigns it.
        /// </summary>
        private List<string> _powerOnSequence = new List<string>();
        /// <summary>
        /// Devices in the order they should be powered on
        /// </summary>
        public List<string> powerOnSequence { 
            get { return _powerOnSequence; }
            set { _powerOnSequence = value; }
        }

        private bool _hasSetPowerOnSequence = true;
        /// <summary>
        /// Returns if the device supports setting the power on sequence
        /// </summary>
        public bool hasSetPowerOnSequence { 
            get { return _hasSetPowerOnSequence; }
            set { _hasSetPowerOnSequence = value; }
        }
    }
}
