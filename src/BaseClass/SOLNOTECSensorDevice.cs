namespace SOLNOTEC.BaseClass
{
    /// <summary>
    ///  A sensor. Only what the capabilities' power meter calls (CPLLCSDKCapabilities.8.cs); the device pages' work
    ///  gives the sensor its readings.
    /// </summary>
    public class SOLNOTECSensorDevice : SOLNOTECBaseDevice
    {
        /// <summary>
        ///  Reset the power meter's energy count.
        /// </summary>
        public virtual void setResetEnergy()
        {
        }
    }
}
