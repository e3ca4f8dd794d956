/*
 * Models the readable state and the accepted commands of a media signal as plain fields, with no
 * logic of its own. Each reported value is paired with a has-flag that starts true, and each
 * command has a has-flag plus a public handler delegate. The class never reads a has-flag or
 * invokes a handler: callers set the flags, fill the values and assign the handlers, and whatever
 * dispatches a command must invoke the matching on-delegate. Values start at their type defaults,
 * which are false for the booleans and 0 for the doubles.
 */
using System;

namespace SOLNOTEC.BaseClass.EntityModel {
	[SOLNOTECApi("mediaSignal")]
	public partial class SOLNOTECMediaSignal {
		/// <summary>
		/// The has-flag and the value are separate fields, so assigning audioActiveThreshold leaves
		/// hasAudioActiveThreshold unchanged. A flag of true next to the default 0.0 cannot show
		/// whether a value was ever set.
		/// </summary>
		private bool hasaudioActiveThreshold = true;
		private double _audioActiveThreshold;
		/// <summary>
		/// Created at construction, so audioActiveThresholdRange is never null on a fresh instance.
		/// The threshold setter stores its value as given and does not compare it with this range.
		/// </summary>
		private SOLNOTECRange _audioActiveThresholdRange = new SOLNOTECRange();
		/// <summary>
		/// Defaults to String.Empty rather than null, so reads on a fresh instance need no null
		/// check.
		/// </summary>
		private string _audioActiveThresholdUnits = String.Empty;
		/// <summary>
		/// The decibel level and the relative level are two independent doubles, and nothing here
		/// derives one from the other. Updating one leaves the other at its previous value.
		/// </summary>
		private bool hasaudioSignalLevelDecibels = true;
		private double _audioSignalLevelDecibels;
		private bool hasaudioSignalLevelRelative = true;
		private double _audioSignalLevelRelative;
		private bool hasisAudioActive = true;
		private bool _isAudioActive;
		/// <summary>
		/// Enabled-flags such as isAudioActiveEnabled are plain data, and the enable and disable
		/// commands below do not change them here. A handler that acts on such a command also has
		/// to write the matching flag for reads to reflect the change.
		/// </summary>
		private bool hasisAudioActiveEnabled = true;
		private bool _isAudioActiveEnabled;
		private bool hasisAudioClipping = true;
		private bool _isAudioClipping;
		private bool hasisAudioClippingEnabled = true;
		private bool _isAudioClippingEnabled;
		private bool hasisAudioPresent = true;
		private bool _isAudioPresent;
		private bool hasisAudioSignalLevelEnabled = true;
		private bool _isAudioSignalLevelEnabled;
		private bool hasisHdcp = true;
		private bool _isHdcp;
		private bool hasisVideoPresent = true;
		private bool _isVideoPresent;
		/// <summary>
		/// These command has-flags have no value field, only the matching on-delegate. Like the
		/// other flags they start true, and they are not tied to whether that delegate is assigned.
		/// </summary>
		private bool hasdisableAudioSignalLevel = true;
		private bool hasdisableIsAudioActive = true;
		private bool hasdisableIsAudioClipping = true;
		private bool hasenableAudioSignalLevel = true;
		private bool hasenableIsAudioActive = true;
		private bool hasenableIsAudioClipping = true;
		private bool hassetAudioActiveThreshold = true;
		///<summary>Function pointer that handles disableAudioSignalLevel.</summary>
		public Action onDisableAudioSignalLevel;
		///<summary>Function pointer that handles disableIsAudioActive.</summary>
		public Action onDisableIsAudioActive;
		///<summary>Function pointer that handles disableIsAudioClipping.</summary>
		public Action onDisableIsAudioClipping;
		///<summary>Function pointer that handles enableAudioSignalLevel.</summary>
		public Action onEnableAudioSignalLevel;
		///<summary>Function pointer that handles enableIsAudioActive.</summary>
		public Action onEnableIsAudioActive;
		///<summary>Function pointer that handles enableIsAudioClipping.</summary>
		public Action onEnableIsAudioClipping;
		///<summary>Function pointer that handles setAudioActiveThreshold.</summary>
		public Action<double> onSetAudioActiveThreshold;
		/// <summary>
		/// The empty constructor leaves every handler delegate null. Invoking one, such as
		/// onSetAudioActiveThreshold, before it is assigned throws NullReferenceException unless
		/// the call is null-conditional.
		/// </summary>
		public SOLNOTECMediaSignal() {
			}
		public bool hasAudioActiveThreshold {
			get{ return this.hasaudioActiveThreshold;}
			set{ this.hasaudioActiveThreshold = value;}
		}
		public double audioActiveThreshold {
			get{ return this._audioActiveThreshold;}
			set{ this._audioActiveThreshold = value;}
		}
		public SOLNOTECRange audioActiveThresholdRange {
			get{ return this._audioActiveThresholdRange;}
			set{ this._audioActiveThresholdRange = value;}
		}
		public string audioActiveThresholdUnits {
			get{ return this._audioActiveThresholdUnits;}
			set{ this._audioActiveThresholdUnits = value;}
		}
		public bool hasAudioSignalLevelDecibels {
			get{ return this.hasaudioSignalLevelDecibels;}
			set{ this.hasaudioSignalLevelDecibels = value;}
		}
		public double audioSignalLevelDecibels {
			get{ return this._audioSignalLevelDecibels;}
			set{ this._audioSignalLevelDecibels = value;}
		}
		public bool hasAudioSignalLevelRelative {
			get{ return this.hasaudioSignalLevelRelative;}
			set{ this.hasaudioSignalLevelRelative = value;}
		}
		public double audioSignalLevelRelative {
			get{ return this._audioSignalLevelRelative;}
			set{ this._audioSignalLevelRelative = value;}
		}
		public bool hasIsAudioActive {
			get{ return this.hasisAudioActive;}
			set{ this.hasisAudioActive = value;}
		}
		public bool isAudioActive {
			get{ return this._isAudioActive;}
			set{ this._isAudioActive = value;}
		}
		public bool hasIsAudioActiveEnabled {
			get{ return this.hasisAudioActiveEnabled;}
			set{ this.hasisAudioActiveEnabled = value;}
		}
		public bool isAudioActiveEnabled {
			get{ return this._isAudioActiveEnabled;}
			set{ this._isAudioActiveEnabled = value;}
		}
		public bool hasIsAudioClipping {
			get{ return this.hasisAudioClipping;}
			set{ this.hasisAudioClipping = value;}
		}
		public bool isAudioClipping {
			get{ return this._isAudioClipping;}
			set{ this._isAudioClipping = value;}
		}
		public bool hasIsAudioClippingEnabled {
			get{ return this.hasisAudioClippingEnabled;}
			set{ this.hasisAudioClippingEnabled = value;}
		}
		public bool isAudioClippingEnabled {
			get{ return this._isAudioClippingEnabled;}
			set{ this._isAudioClippingEnabled = value;}
		}
		public bool hasIsAudioPresent {
			get{ return this.hasisAudioPresent;}
			set{ this.hasisAudioPresent = value;}
		}
		public bool isAudioPresent {
			get{ return this._isAudioPresent;}
			set{ this._isAudioPresent = value;}
		}
		public bool hasIsAudioSignalLevelEnabled {
			get{ return this.hasisAudioSignalLevelEnabled;}
			set{ this.hasisAudioSignalLevelEnabled = value;}
		}
		public bool isAudioSignalLevelEnabled {
			get{ return this._isAudioSignalLevelEnabled;}
			set{ this._isAudioSignalLevelEnabled = value;}
		}
		public bool hasIsHdcp {
			get{ return this.hasisHdcp;}
			set{ this.hasisHdcp = value;}
		}
		public bool isHdcp {
			get{ return this._isHdcp;}
			set{ this._isHdcp = value;}
		}
		public bool hasIsVideoPresent {
			get{ return this.hasisVideoPresent;}
			set{ this.hasisVideoPresent = value;}
		}
		public bool isVideoPresent {
			get{ return this._isVideoPresent;}
			set{ this._isVideoPresent = value;}
		}
		public bool hasDisableAudioSignalLevel {
			get{ return this.hasdisableAudioSignalLevel;}
			set{ this.hasdisableAudioSignalLevel = value;}
		}
		public bool hasDisableIsAudioActive {
			get{ return this.hasdisableIsAudioActive;}
			set{ this.hasdisableIsAudioActive = value;}
		}
		public bool hasDisableIsAudioClipping {
			get{ return this.hasdisableIsAudioClipping;}
			set{ this.hasdisableIsAudioClipping = value;}
		}
		public bool hasEnableAudioSignalLevel {
			get{ return this.hasenableAudioSignalLevel;}
			set{ this.hasenableAudioSignalLevel = value;}
		}
		public bool hasEnableIsAudioActive {
			get{ return this.hasenableIsAudioActive;}
			set{ this.hasenableIsAudioActive = value;}
		}
		public bool hasEnableIsAudioClipping {
			get{ return this.hasenableIsAudioClipping;}
			set{ this.hasenableIsAudioClipping = value;}
		}
		public bool hasSetAudioActiveThreshold {
			get{ return this.hassetAudioActiveThreshold;}
			set{ this.hassetAudioActiveThreshold = value;}
		}
	}
}
