namespace SOLNOTEC.BaseClass
{
    //--------------------------------------------------------

    /// <summary>
    ///  A device that opens, closes and stops, with tilt and a position (0..100); the base of the cover.
    ///  A driver overrides the set methods to reach its device.
    /// </summary>
    public class SOLNOTECTriStateDevice : SOLNOTECBaseDeviceOpenCloseStop
    {
        public SOLNOTECTriStateDevice()
        {
        }

        public bool hasOpenTilt { get; set; }
        public bool hasCloseTilt { get; set; }
        public double position { get; set; }

        //------------------------

        public virtual void setOpen()
        {
        }

        public virtual void setClose()
        {
        }

        public virtual void setStop()
        {
        }

        public virtual void setTiltOpen()
        {
        }

        public virtual void setTiltClose()
        {
        }

        public virtual void setPosition(double position)
        {
        }
    }
}
