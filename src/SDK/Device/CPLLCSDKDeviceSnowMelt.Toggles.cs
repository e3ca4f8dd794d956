/*
 * Yields the snow melt's two toggle buttons, enable then disable, backed by the start and stop
 * buttons.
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
	public partial class CPLLCSDKDeviceSnowMelt : ICPLLCDevice, ICPLLCDeviceExtension, IDisposable {
		/// <summary>
		/// Always yields exactly two items, in this order, and passes a null button through
		/// unchecked.
		/// </summary>
		public virtual IEnumerable<CPLLCSDKExtensionUIButton> getToggles() {
			yield return getEnableButton();
			yield return getDisableButton();
		}
		// enabling starts the melt, disabling stops it
		private CPLLCSDKExtensionUIButton getEnableButton() => getStartButton();
		private CPLLCSDKExtensionUIButton getDisableButton() => getStopButton();
	}
}
