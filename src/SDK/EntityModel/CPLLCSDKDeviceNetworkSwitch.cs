/*
 * Specializes the device model for network switch devices, reusing all of the base behaviour
 * unchanged.
 */
using SOLNOTEC.BaseClass;
using SOLNOTEC.BaseClass.EntityModel;

namespace SOLNOTEC.SDK.EntityModel
{
    public class CPLLCSDKDeviceNetworkSwitch : CPLLCSDKDeviceModel
    {
        public CPLLCSDKDeviceNetworkSwitch(ICPLLCOwner owner, SOLNOTECNetworkSwitchDevice device) : base(owner, device)
        {

        }
    }
}
