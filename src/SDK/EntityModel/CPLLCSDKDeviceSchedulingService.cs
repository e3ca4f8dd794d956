using SOLNOTEC.BaseClass.EntityModel;

namespace SOLNOTEC.SDK.EntityModel
{
    /// <summary>
    /// Device model for a network connected SDK Scheduling Service.
    /// </summary>
    public class CPLLCSDKDeviceSchedulingService : CPLLCSDKDeviceModel
    {
        /// <summary>
        /// CPLLCSDKDeviceSchedulingService class constructor.
        /// </summary>
        /// <param name="owner">Class instance that owns this device model</param>
        /// <param name="device">Backend domain representation of modeled device</param>
        public CPLLCSDKDeviceSchedulingService(ICPLLCOwner owner, SOLNOTECSchedulingServiceDevice device) : base(owner, device) { }
    }
}
