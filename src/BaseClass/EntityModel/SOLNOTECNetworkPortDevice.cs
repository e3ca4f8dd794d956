/*
 * Device type whose constructor attaches network port and component label capabilities to its
 * inherited Capabilities.
 */
namespace SOLNOTEC.BaseClass.EntityModel;

public class SOLNOTECNetworkPortDevice : SOLNOTECBaseDevice
{
    public SOLNOTECNetworkPortDevice()
    {
        Capabilities.networkPort = new SOLNOTECNetworkPort();
        Capabilities.deviceComponentLabel = new SOLNOTECDeviceComponentLabel();
    }
}
