/*
 * Yields the shower's buttons: power, then mode, then each preset, with power and mode backed by
 * the on and off buttons.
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
	public partial class CPLLCSDKDeviceShower : ICPLLCDevice, ICPLLCDeviceExtension, IDisposable {
		public virtual IEnumerable<CPLLCSDKExtensionUIButton> getButtons() {
			// No null check here, unlike the mount, so a null button is yielded as is.
			yield return getPowerButton();
			yield return getModeButton();
			foreach(CPLLCSDKExtensionUIButton item in getPresetButtons())
				yield return item;
		}
		// the power button is the on button, the mode button the off button
		private CPLLCSDKExtensionUIButton getPowerButton() => getOnButton();
		private CPLLCSDKExtensionUIButton getModeButton() => getOffButton();
	}
}
