using System.Collections.Generic;
using SOLNOTEC.BaseClass;

namespace SOLNOTEC.SDK.EntityModel {
	public partial class CPLLCSDKDevicePool {
		// The pool controller's devices that hold pool parts (CPLLCSDKDevicePool.SettableValues.cs).
		private IEnumerable<SOLNOTECBaseDevice> getDevices() {
			return getParts();
		}
	}
}
