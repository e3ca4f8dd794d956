/*
 * A base device whose constructor fills its inherited Capabilities with a fresh scheduling
 * service.
 */
using Newtonsoft.Json;

namespace SOLNOTEC.BaseClass.EntityModel
{
	public class SOLNOTECSchedulingServiceDevice : SOLNOTECBaseDevice {
		public SOLNOTECSchedulingServiceDevice() {
			// Assign Empty Capabilities
			Capabilities.schedulingService = new SOLNOTECSchedulingService();
		}
	}

}
