/*
 * Describes a controller's reboot capability. onReboot carries the command in, rebootRequired and
 * status carry state out, and a has-flag for each starts true.
 */
using System;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("rebootController")]
    public class SOLNOTECRebootController {
        /// <summary>
        /// Action to reboot the controller
        /// </summary>
        public Action onReboot;
    
        private bool _hasRebootRequired = true;
        /// <summary>
        /// If the reboot-required property is reported
        /// </summary>
        public bool hasRebootRequired { 
            get { return _hasRebootRequired; }
            set { _hasRebootRequired = value; }
        }

        private bool _rebootRequired = default(bool);
        /// <summary>
        /// Returns true if a controller requires a reboot in order to complete some operation (e.g., applying a new system configuration)
        /// </summary>
        public bool rebootRequired { 
            get { return _rebootRequired; }
            set { _rebootRequired = value; }
        }

        private bool _hasStatus = true;
        /// <summary>
        /// If the status property is reported
        /// </summary>
        public bool hasStatus { 
            get { return _hasStatus; }
            set { _hasStatus = value; }
        }

        /// <summary>
        /// Starts as the enum's zero value. Invoking onReboot does not change status or
        /// rebootRequired here; the handler or later reports must write them.
        /// </summary>
        private SOLNOTECRebootControllerRebootStatus _status = default(SOLNOTECRebootControllerRebootStatus);
        /// <summary>
        /// Returns the status of the reboot when the reboot operation is invoked
        /// </summary>
        public SOLNOTECRebootControllerRebootStatus status { 
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// hasReboot is the support flag for onReboot, but the two are separate fields, so the flag
        /// stays true even if onReboot is never assigned.
        /// </summary>
        private bool _hasReboot = true;
        /// <summary>
        /// If the device supports reboot
        /// </summary>
        public bool hasReboot { 
            get { return _hasReboot; }
            set { _hasReboot = value; }
        }
    }
}
