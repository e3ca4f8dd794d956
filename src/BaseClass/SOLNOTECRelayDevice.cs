namespace SOLNOTEC.BaseClass
{
    //--------------------------------------------------------

    /// <summary>
    ///  A relay: on/off (open/close) with a pulse and a timed toggle. A driver overrides the methods
    ///  to reach its device, and writes what the device reports into isOn and isAvailable.
    /// </summary>
    public class SOLNOTECRelayDevice : SOLNOTECBaseDevice
    {
        public SOLNOTECRelayDevice()
        {
        }

        public virtual void setOn()
        {
        }

        public virtual void setOff()
        {
        }

        public virtual void setOpen()
        {
        }

        public virtual void setClose()
        {
        }

        public virtual void pulse(int seconds)
        {
        }

        public virtual void toggle(int seconds)
        {
        }
    }

    //--------------------------------------------------------

    /// <summary>
    ///  A relay that drives a light load; the base of the fan and the fireplace.
    /// </summary>
    public class SOLNOTECRelayLightsDevice : SOLNOTECRelayDevice
    {
        public SOLNOTECRelayLightsDevice()
        {
        }
    }
}
