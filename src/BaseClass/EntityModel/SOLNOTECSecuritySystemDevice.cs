/*
 * A base device whose constructor attaches two fresh capabilities to its inherited Capabilities: a
 * security system and an area container.
 */
using Newtonsoft.Json;

namespace SOLNOTEC.BaseClass.EntityModel
{
	public class SOLNOTECSecuritySystemDevice : SOLNOTECBaseDevice {
		public SOLNOTECSecuritySystemDevice() {
			// Assign Empty Capabilities
			Capabilities.securitySystem = new SOLNOTECSecuritySystem();
			Capabilities.securitySystemAreaContainer = new SOLNOTECSecuritySystemAreaContainer();
		}
	}

}
