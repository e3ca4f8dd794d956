/*
 * Yields the mount's buttons in a fixed order (stop, home, preset recalls, preset saves) and its
 * sliders, elevation then azimuth, all read from fields through the private getters.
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
	public partial class CPLLCSDKDeviceMount : ICPLLCDevice, ICPLLCDeviceExtension, IDisposable {
		/// <summary>
		/// Lazy iterator: nothing is read until enumeration, and each run rereads the fields, so
		/// later changes show up. Stop and home are skipped when null. The preset collections are
		/// enumerated without a check, so each must be set, even if empty.
		/// </summary>
		public virtual IEnumerable<CPLLCSDKExtensionUIButton> getTimers() {
			if(getStopButton() != null)
				yield return getStopButton();
			if(getHomeButton() != null)
				yield return getHomeButton();
			foreach(var item in getPresetButtons())
				yield return item;
			foreach(var item in getPresetSaveButtons())
				yield return item;
		}
		public virtual IEnumerable<CPLLCSDKExtensionUISlider<long>> getSliders() {
			if(getElevationSlider() != null)
				yield return getElevationSlider();
			if(getAzimuthSlider() != null)
				yield return getAzimuthSlider();
		}
		// stop and home, the preset recalls and saves, elevation and orientation
		private CPLLCSDKExtensionUIButton getStopButton() => buttonStop;
		private CPLLCSDKExtensionUIButton getHomeButton() => buttonHome;
		private IEnumerable<CPLLCSDKExtensionUIButton> getPresetButtons() => buttonsPreset;
		private IEnumerable<CPLLCSDKExtensionUIButton> getPresetSaveButtons() => buttonsPresetSave;
		private CPLLCSDKExtensionUISlider<long> getElevationSlider() => sliderElevation;
		private CPLLCSDKExtensionUISlider<long> getAzimuthSlider() => sliderAzimuth;
	}
}
