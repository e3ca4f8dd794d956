/*
 * Device type whose constructor attaches a power bank container and a port container that starts
 * with an empty ports list.
 */
namespace SOLNOTEC.BaseClass.EntityModel;

public class SOLNOTECNetworkSwitchDevice : SOLNOTECBaseDevice
{
    public SOLNOTECNetworkSwitchDevice()
    {
        Capabilities.networkPortContainer = new SOLNOTECNetworkPortContainer();
        Capabilities.powerBankContainer = new SOLNOTECPowerBankContainer();
    }
}
