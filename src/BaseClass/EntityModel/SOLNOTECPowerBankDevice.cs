/*
 * Builds a device that starts with its own new power-bank and component-label capability objects
 * attached.
 */
namespace SOLNOTEC.BaseClass.EntityModel
{
    public class SOLNOTECPowerBankDevice : SOLNOTECBaseDevice {
        public SOLNOTECPowerBankDevice()
        {
            // Initialize capabilities
            Capabilities.powerBank = new SOLNOTECPowerBank();
            Capabilities.deviceComponentLabel = new SOLNOTECDeviceComponentLabel();
        }
    }
}
