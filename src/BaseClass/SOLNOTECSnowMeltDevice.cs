namespace SOLNOTEC.BaseClass
{
    //--------------------------------------------------------

    /// <summary>
    ///  A snow-melt system: its mode, whether it is melting, slab and outdoor temperature, and its
    ///  melt group. A driver overrides the set methods to reach its device.
    /// </summary>
    public class SOLNOTECSnowMeltDevice : SOLNOTECBaseDevice
    {
        public SOLNOTECSnowMeltDevice()
        {
        }

        public SOLNOTECSnowMeltMode mode { get; set; }
        public bool isMelting { get; set; }
        public bool isEnabled { get; set; }
        public bool hasStartStop { get; set; }
        public bool hasSlabTemp { get; set; }
        public double slabTemp { get; set; }
        public bool hasOutdoorTemp { get; set; }
        public double outdoorTemp { get; set; }
        public bool useFahrenheit { get; set; }
        public bool hasMeltGroup { get; set; }
        public SOLNOTECRange meltGroup { get; set; } = new SOLNOTECRange();

        //------------------------

        public virtual void setMeltGroup(int group)
        {
        }

        public virtual void setStart()
        {
        }

        public virtual void setStop()
        {
        }
    }
}
