/*
 * Device whose constructor attaches a pool part capability that holds no values yet.
 */
namespace SOLNOTEC.BaseClass.EntityModel;

public class SOLNOTECPoolPartDevice : SOLNOTECBaseDevice
{
    public SOLNOTECPoolPartDevice()
    {
        Capabilities.poolPart = new SOLNOTECPoolPart();
    }
}
