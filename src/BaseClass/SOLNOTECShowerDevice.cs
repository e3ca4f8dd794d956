using System.Collections.Generic;

namespace SOLNOTEC.BaseClass
{
    //--------------------------------------------------------

    /// <summary>
    ///  A smart shower: its mode, current and target temperature, named presets and run timer.
    ///  A driver overrides the set methods to reach its device.
    /// </summary>
    public class SOLNOTECShowerDevice : SOLNOTECBaseDevice
    {
        public SOLNOTECShowerDevice()
        {
        }

        public bool isRunning { get; set; }
        public SOLNOTECShowerMode mode { get; set; }
        public double currentTemp { get; set; }
        public SOLNOTECRange targetTemp { get; set; } = new SOLNOTECRange();
        public bool useFahrenheit { get; set; }
        public List<string> presets { get; set; } = new List<string>();
        public string activeName { get; set; } = string.Empty;
        public bool hasTimer { get; set; }
        public long timeRemaining { get; set; }

        //------------------------

        public virtual void setOn(int preset)
        {
        }

        public virtual void setOff()
        {
        }

        public virtual void setPreset(int preset)
        {
        }

        public virtual void setTargetTemp(double temp)
        {
        }
    }
}
