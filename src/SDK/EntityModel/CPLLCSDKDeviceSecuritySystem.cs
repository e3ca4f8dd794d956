using SOLNOTEC.BaseClass.EntityModel;

namespace SOLNOTEC.SDK.EntityModel
{
    /// <summary>
    /// Device model for a network connected SDK Security System Device.
    /// </summary>
    public class CPLLCSDKDeviceSecuritySystem : CPLLCSDKDeviceModel
    {
        /// <summary>
        /// CPLLCSDKDeviceSecuritySystem class constructor.
        /// </summary>
        /// <param name="owner">Class instance that owns this device model</param>
        /// <param name="device">Backend domain representation of modeled device</param>
        public CPLLCSDKDeviceSecuritySystem(ICPLLCOwner owner, SOLNOTECSecuritySystemDevice device) : base(owner, device) { }
    }
}
