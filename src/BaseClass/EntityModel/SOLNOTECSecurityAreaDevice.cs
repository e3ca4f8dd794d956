/*
 * A base device whose constructor gives its inherited Capabilities a new, empty security system
 * area.
 */
using Newtonsoft.Json;

namespace SOLNOTEC.BaseClass.EntityModel
{
	public class SOLNOTECSecurityAreaDevice : SOLNOTECBaseDevice {
		public SOLNOTECSecurityAreaDevice() {
			// Assign Empty Capabilities
			Capabilities.securitySystemArea = new SOLNOTECSecuritySystemArea();
		}
	}

}
