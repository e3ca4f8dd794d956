/*
 * A base device whose constructor assigns a fresh security zone to its inherited Capabilities.
 */
using Newtonsoft.Json;

namespace SOLNOTEC.BaseClass.EntityModel
{
	public class SOLNOTECSecurityZoneDevice : SOLNOTECBaseDevice {
		public SOLNOTECSecurityZoneDevice() {
			// Assign Empty Capabilities
			Capabilities.securitySystemZone = new SOLNOTECSecuritySystemZone();
		}
	}

}
