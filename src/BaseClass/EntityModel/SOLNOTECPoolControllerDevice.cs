/*
 * Device whose constructor attaches a pool controller capability with empty parts and pools lists.
 */
namespace SOLNOTEC.BaseClass.EntityModel;

public class SOLNOTECPoolControllerDevice : SOLNOTECBaseDevice
{
    public SOLNOTECPoolControllerDevice()
    {
        Capabilities.poolController = new SOLNOTECPoolController();
    }
}
