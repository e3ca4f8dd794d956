using SOLNOTEC.BaseClass.EntityModel;

namespace SOLNOTEC.SDK.EntityModel
{
    /// <summary>
    /// Device model for a network connected SDK Power Controller Device.
    /// </summary>
    public class CPLLCSDKDevicePowerController : CPLLCSDKDeviceModel
    {
        /// <summary>
        /// CPLLCSDKDevicePowerController class constructor.
        /// </summary>
        /// <param name="owner">Class instance that owns this device model</param>
        /// <param name="device">Backend domain representation of modeled device</param>
        public CPLLCSDKDevicePowerController(ICPLLCOwner owner, SOLNOTECPowerControllerDevice device) : base(owner, device) { }
    }
}
