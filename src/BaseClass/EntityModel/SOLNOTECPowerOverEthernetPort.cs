/*
 * Describes one power-over-Ethernet port: whether a device is attached, the power allocated to it
 * and the power class it requests. Each has a has-flag that starts true, and the values are plain
 * storage the driver keeps current.
 */
namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("powerOverEthernetPort")]
    public class SOLNOTECPowerOverEthernetPort {
        private bool _hasDeviceAttached = true;
        /// <summary>
        /// If power over Ethernet ports report their device attached state
        /// </summary>
        public bool hasDeviceAttached { 
            get { return _hasDeviceAttached; }
            set { _hasDeviceAttached = value; }
        }

        /// <summary>
        /// default(...) gives the enum's zero value, so deviceAttached holds that member until the
        /// port reports.
        /// </summary>
        private SOLNOTECPowerOverEthernetPortAttachmentStatus _deviceAttached = default(SOLNOTECPowerOverEthernetPortAttachmentStatus);
        /// <summary>
        /// Returns whether or not a device is attached to the POE port
        /// </summary>
        public SOLNOTECPowerOverEthernetPortAttachmentStatus deviceAttached { 
            get { return _deviceAttached; }
            set { _deviceAttached = value; }
        }

        private bool _hasEffectivePowerAllocation = true;
        /// <summary>
        /// If power over Ethernet ports report their effective power allocation (only valid if deviceAttached is not Unknown)
        /// </summary>
        public bool hasEffectivePowerAllocation { 
            get { return _hasEffectivePowerAllocation; }
            set { _hasEffectivePowerAllocation = value; }
        }

        /// <summary>
        /// Starts at 0 and is not cleared here when deviceAttached changes. An old allocation stays
        /// until the driver overwrites it.
        /// </summary>
        private double _effectivePowerAllocation = default(double);
        /// <summary>
        /// Returns the amount of power offered to the port's device
        /// </summary>
        public double effectivePowerAllocation { 
            get { return _effectivePowerAllocation; }
            set { _effectivePowerAllocation = value; }
        }

        private bool _hasPowerClass = true;
        /// <summary>
        /// If power over Ethernet ports report the power class their attached device is requesting
        /// </summary>
        public bool hasPowerClass { 
            get { return _hasPowerClass; }
            set { _hasPowerClass = value; }
        }

        /// <summary>
        /// Held as a long and starting at 0, so before the first report it reads as 0.
        /// </summary>
        private long _powerClass = default(long);
        /// <summary>
        /// Returns the classification of the device that is connected to the port.
        /// </summary>
        public long powerClass { 
            get { return _powerClass; }
            set { _powerClass = value; }
        }
    }
}
