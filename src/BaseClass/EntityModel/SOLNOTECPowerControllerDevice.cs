/*
 * Builds a device that starts with its own new power-bank-container capability attached.
 */
namespace SOLNOTEC.BaseClass.EntityModel
{
    public class SOLNOTECPowerControllerDevice : SOLNOTECBaseDevice {
        public SOLNOTECPowerControllerDevice()
        {
            // Initialize capabilities
            Capabilities.powerBankContainer = new SOLNOTECPowerBankContainer();
        }
    }
}
