/*
 * Device whose constructor attaches a pool capability with no parts or sections.
 */
namespace SOLNOTEC.BaseClass.EntityModel;

public class SOLNOTECPoolDevice : SOLNOTECBaseDevice
{
    public SOLNOTECPoolDevice()
    {
        Capabilities.pool = new SOLNOTECPool();
    }
}
