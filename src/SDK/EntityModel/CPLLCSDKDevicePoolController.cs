using SOLNOTEC.BaseClass.EntityModel;

namespace SOLNOTEC.SDK.EntityModel
{
    /// <summary>
    /// Device model for a network connected SDK Pool Controller Device.
    /// </summary>
    public class CPLLCSDKDevicePoolController : CPLLCSDKDeviceModel
    {
        /// <summary>
        /// CPLLCSDKDevicePoolController class constructor.
        /// </summary>
        /// <param name="owner">Class instance that owns this device model</param>
        /// <param name="device">Backend domain representation of modeled device</param>
        public CPLLCSDKDevicePoolController(ICPLLCOwner owner, SOLNOTECPoolControllerDevice device) : base(owner, device) { }
    }
}
