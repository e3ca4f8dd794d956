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
	public partial class CPLLCSDKDeviceMount : ICPLLCDevice, ICPLLCDeviceExtension, IDisposable {
		public virtual IEnumerable<CPLLCSDKExtensionUIButton> getTimers() {
			if(getPrimaryButton() != null)
				yield return getPrimaryButton();
			if(getSecondaryButton() != null)
				yield return getSecondaryButton();
			foreach(var item in getPresetButtons())
				yield return item;
			foreach(var item in getMoveButtons())
				yield return item;
		}
		public virtual IEnumerable<CPLLCSDKExtensionUISlider<long>> getSliders() {
			if(getPrimarySlider() != null)
				yield return getPrimarySlider();
			if(getSecondarySlider() != null)
				yield return getSecondarySlider();
		}
		// stop and home, the preset recalls and saves, elevation and orientation
		private CPLLCSDKExtensionUIButton getPrimaryButton() => buttonStop;
		private CPLLCSDKExtensionUIButton getSecondaryButton() => buttonHome;
		private IEnumerable<CPLLCSDKExtensionUIButton> getPresetButtons() => buttonsPreset;
		private IEnumerable<CPLLCSDKExtensionUIButton> getMoveButtons() => buttonsPresetSave;
		private CPLLCSDKExtensionUISlider<long> getPrimarySlider() => sliderElevation;
		private CPLLCSDKExtensionUISlider<long> getSecondarySlider() => sliderAzimuth;
	}
}
