namespace SOLNOTEC.BaseClass
{
    //--------------------------------------------------------

    /// <summary>
    ///  A motorised mount (antenna, TV or camera): jog, stop, home, an elevation and an azimuth
    ///  position, and numbered presets. A driver overrides the set methods to reach its device.
    /// </summary>
    public class SOLNOTECMountDevice : SOLNOTECBaseDevice
    {
        public SOLNOTECMountDevice()
        {
        }

        public bool hasJog { get; set; }
        public bool hasStop { get; set; }
        public bool hasHome { get; set; }
        public bool hasPosition { get; set; }
        public bool hasPresetSave { get; set; }
        public int presets { get; set; }
        public SOLNOTECRange elevation { get; set; } = new SOLNOTECRange();
        public SOLNOTECRange azimuth { get; set; } = new SOLNOTECRange();
        public string positionUnits { get; set; } = string.Empty;

        //------------------------

        public virtual void setJogUp()
        {
        }

        public virtual void setJogDown()
        {
        }

        public virtual void setJogLeft()
        {
        }

        public virtual void setJogRight()
        {
        }

        public virtual void setHome()
        {
        }

        public virtual void setStop()
        {
        }

        public virtual void setPosition(long elevation, long azimuth)
        {
        }

        /// <summary>
        ///  Recall preset number (1..presets).
        /// </summary>
        public virtual void setPreset(int number)
        {
        }

        /// <summary>
        ///  Save the current position as preset number (1..presets).
        /// </summary>
        public virtual void savePreset(int number)
        {
        }
    }
}
