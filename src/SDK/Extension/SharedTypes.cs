/*
 * Declares callback delegate signatures for extension UI controls, a thermostat contract, and a
 * tri-state open/close status, plus analog-change and file-change types in a support namespace.
 */
using System;
using System.Timers;
using System.Net.Http;
using System.Security.Cryptography;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using System.Net.Security;
using SOLNOTEC.BaseClass;

namespace SOLNOTEC.SDK.Extension {
	/// <summary>
	/// The handler returns a value of the same type it receives.
	/// </summary>
	public delegate T handleSlider<T>(T value);
	/// <summary>
	/// Feedback defaults to false, so callers may pass only state and units.
	/// </summary>
	public delegate void handleRelay(bool state, long units, bool feedback = false);
	public delegate bool handleOnOff(bool state);
	public delegate void handleTrigger();
	public delegate void handleStop();
	public delegate void handleRefresh();
	public delegate bool handleSwitch(bool state);
	public delegate string handleDropDown(string selected);

	public interface IThermostat {
		int totalIDs { get; set; }
		Action<string> onConsole { get; set; }
		Action<string, Exception> onException { get; set; }
		Action onHeatSetpointChanged { get; set; }
		Action onCoolSetpointChanged { get; set; }
		Action onAutoSetpointChanged { get; set; }
		Action onSetpointChanged { get; set; }
		Action<string> onModeChanged { get; set; }

		string getLabel();
		string getIcon();
		void Dispose();

		void establishAttributes();
		void retrieveAttributes();
		/// <summary>
		/// Heat and cool ranges are passed separately.
		/// </summary>
		void establishProperties(SOLNOTECRange heat, SOLNOTECRange cool);

		void establishActions();
		void establishEvents();
		string createUI(int indent);
		void initializeUI();
		/// <summary>
		/// Both flags default to true, so a bare call shows and enables the UI.
		/// </summary>
		void updateUI(bool visible = true, bool enabled = true);
		/// <summary>
		/// Trigger defaults to true.
		/// </summary>
		void setMode(string mode, bool trigger = true);
		void updateDeviceValues();
		void removeProperties();

		double getDouble();
		long getLong();
	}

	/// <summary>
	/// Each end state is paired with its in-motion state, and Stopped covers a halt between them;
	/// ordinals run 0 to 4 in this order.
	/// </summary>
	public enum eTriStateType { Opened, Opening, Closed, Closing, Stopped };
}
namespace SOLNOTEC.Support {
	public delegate void SOLNOTECAnalogChanged(ushort analog);
	public enum SOLNOTECFileChange { Created, Changed, Deleted, Renamed };
}
