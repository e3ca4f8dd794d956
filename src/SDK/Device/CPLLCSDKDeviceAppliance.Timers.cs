/*
 * Yields the timer buttons an appliance offers: a start button when the appliance reports it can
 * start and a stop button when it can stop, in that order, or none. The appliance is asked afresh
 * for each check, and only when the sequence is enumerated.
 */
using System;
using System.Timers;
using System.Net.Http;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using System.Net.Security;
using SOLNOTEC.SDK.Extension;

namespace SOLNOTEC.SDK.Device {
	public partial class CPLLCSDKDeviceAppliance : ICPLLCDevice, ICPLLCDeviceExtension, IDisposable {
		public virtual IEnumerable<CPLLCSDKExtensionUIButton> getTimers() {
			if(getTimerInfo().hasStart)
				yield return getStartButton();
			if(getTimerInfo().hasStop)
				yield return getStopButton();
		}
		// the appliance itself tells whether it starts and stops
		private SOLNOTEC.BaseClass.SOLNOTECApplianceDevice getTimerInfo() => getDevice();
	}
}
