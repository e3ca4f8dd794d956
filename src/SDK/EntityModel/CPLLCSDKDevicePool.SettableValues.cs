/*
 * Lazily lists every settable pool value across the pool's devices, pairing each value with the
 * device that owns it as the caller iterates.
 */
using System;
using System.Linq;
using System.Timers;
using System.Net.Http;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using System.Net.Security;
using SOLNOTEC.BaseClass;
using SOLNOTEC.BaseClass.EntityModel;

namespace SOLNOTEC.SDK.EntityModel {
	public partial class CPLLCSDKDevicePool : ICPLLCDevice, ICPLLCDeviceExtension, IDisposable {
		public IEnumerable<KeyValuePair<SOLNOTECBaseDevice, SOLNOTECPoolPartValue>> getSets() {
			foreach(SOLNOTECBaseDevice device in getDevices()) {
				SOLNOTECPoolPart part = device.Capabilities.poolPart;
				// Devices whose capabilities carry no pool part add nothing to the sequence.
				if(part == null)
					continue;
				// ToList copies the values first, so this loop walks a snapshot rather than the
				// live collection.
				foreach(SOLNOTECPoolPartValue value in part.values.ToList())
					if(value.canSet)
						yield return new KeyValuePair<SOLNOTECBaseDevice, SOLNOTECPoolPartValue>(device, value);
			}
		}
	}
}
