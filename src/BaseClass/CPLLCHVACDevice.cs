/*
 * Holds one thermostat's state and the commands a driver sends for it. The has flags say which
 * features a device offers, the value members hold what it last reported, the lists and the modes
 * dictionary hold the choices offered, and there are four SOLNOTECRange members, one each for
 * heat, cool, auto and slab. Every send and set method here has an empty body, so a call reaches a
 * device only through a subclass that overrides it.
 */
using System.Collections.Generic;

namespace SOLNOTEC.BaseClass
{
    //--------------------------------------------------------

    /// <summary>
    ///  A thermostat: its modes, temperatures and set points. A driver overrides the send and set
    ///  methods to reach its device, and writes what the device reports into the members.
    /// </summary>
    public class CPLLCHVACDevice : SOLNOTECBaseDevice
    {
        public CPLLCHVACDevice()
        {
        }

        public bool isCentigrade { get; set; }
        /// <summary>
        /// Only hasThermostat and hasCurrentTemp start true; every other flag starts false until a
        /// driver sets it.
        /// </summary>
        public bool hasThermostat { get; set; } = true;
        public bool hasSync { get; set; }
        public bool hasCurrentTemp { get; set; } = true;
        public bool hasHumidity { get; set; }
        public bool useSingleSetPoint { get; set; }
        public bool hasSlab { get; set; }
        public bool hasSlabSwitch { get; set; }
        public bool slabOn { get; set; }
        public bool hasFloorTemp { get; set; }

        public double currentTemp { get; set; }
        public double humidity { get; set; }
        public double floorTemp { get; set; }
        public int fanSpeed { get; set; }

        /// <summary>
        /// The mode strings start empty rather than null, so they can be read or compared before
        /// the device has reported anything.
        /// </summary>
        public string currentMode { get; set; } = string.Empty;
        public string currentFanMode { get; set; } = string.Empty;
        public string currentSwing { get; set; } = string.Empty;
        public string currentSmart { get; set; } = string.Empty;

        /// <summary>
        ///  The modes by their command, with the label shown for each.
        /// </summary>
        public Dictionary<string, string> modes { get; set; } = new Dictionary<string, string>();
        public List<string> fanModes { get; set; } = new List<string>();
        public List<string> swingModes { get; set; } = new List<string>();
        public List<string> smartModes { get; set; } = new List<string>();

        /// <summary>
        /// Each range gets its own instance, so changing heat never changes cool, auto or slab.
        /// </summary>
        public SOLNOTECRange heat { get; set; } = new SOLNOTECRange();
        public SOLNOTECRange cool { get; set; } = new SOLNOTECRange();
        public SOLNOTECRange auto { get; set; } = new SOLNOTECRange();
        public SOLNOTECRange slab { get; set; } = new SOLNOTECRange();

        //------------------------

        public virtual void sendModeCommand(string mode)
        {
        }

        /// <summary>
        /// Calling this on the base class does nothing and reports no error.
        /// </summary>
        public virtual void sendFanCommand(string command)
        {
        }

        public virtual void sendSwingCommand(string command)
        {
        }

        public virtual void sendSmartCommand(string command)
        {
        }

        public virtual void setHeatTemp(double temp)
        {
        }

        public virtual void setCoolTemp(double temp)
        {
        }

        public virtual void setAutoTemp(double temp)
        {
        }

        public virtual void setSlabTemp(double temp)
        {
        }

        public virtual void setSlabOn(bool on)
        {
        }

        public virtual void setFanSpeed(int speed)
        {
        }

        public virtual void sync()
        {
        }
    }
}
