/*
 * Describes a security system capability as plain properties and handler fields. Each reported
 * value is paired with a has flag that starts true, while the value itself starts at its type's
 * default: false for the alarm and status booleans, the enum default for armingMode, and an empty
 * string, list or dictionary for the rest. Three handler fields, covering arming, custom arming
 * and function buttons, start null, and each one has its own has flag.
 */
using System;
using System.Collections.Generic;

namespace SOLNOTEC.BaseClass.EntityModel
{
  
	[SOLNOTECApi ("securitySystem")]
	public class SOLNOTECSecuritySystem {
		private bool hasArmingMode_ = true;
		public bool hasArmingMode {
			get { return this.hasArmingMode_; }
			set { this.hasArmingMode_ = value; }
		}
		
		/// <summary>
		/// No initializer, so this holds the enum's default value until it is set, even though
		/// hasArmingMode already reads true.
		/// </summary>
		private SOLNOTECSecuritySystemArmingMode armingMode_;
		public SOLNOTECSecuritySystemArmingMode armingMode {
			get { return this.armingMode_; }
			set { this.armingMode_ = value; }
		}
		
		private bool hasCustomArmingMode_ = true;
		public bool hasCustomArmingMode {
			get { return this.hasCustomArmingMode_; }
			set { this.hasCustomArmingMode_ = value; }
		}
		
		/// <summary>
		/// Free text stored separately from armingMode; setting one does not change the other.
		/// </summary>
		private string customArmingMode_ = string.Empty;
		public string customArmingMode {
			get { return this.customArmingMode_; }
			set { this.customArmingMode_ = value; }
		}
		
		/// <summary>
		/// A list of plain strings, unlike supportedArmingOperations below, which holds
		/// arming-operation enum values; it starts empty and non-null.
		/// </summary>
		private List <string> customArmingOperations_ = new List <string>();
		public List <string> customArmingOperations {
			get { return this.customArmingOperations_; }
			set { this.customArmingOperations_ = value; }
		}
		
		private bool hasEmulatedFunctionButtons_ = true;
		public bool hasEmulatedFunctionButtons {
			get { return this.hasEmulatedFunctionButtons_; }
			set { this.hasEmulatedFunctionButtons_ = value; }
		}
		
		/// <summary>
		/// Keyed by string. As with any Dictionary, calling Add with a key that already exists
		/// throws, while the indexer replaces the old entry.
		/// </summary>
		private Dictionary < string, SOLNOTECSecuritySystemFunctionButton > emulatedFunctionButtons_ = new Dictionary < string, SOLNOTECSecuritySystemFunctionButton > ();
		public Dictionary < string, SOLNOTECSecuritySystemFunctionButton > emulatedFunctionButtons {
			get { return this.emulatedFunctionButtons_; }
			set { this.emulatedFunctionButtons_ = value; }
		}
		
		private bool hasEmulatedIndicatorLights_ = true;
		public bool hasEmulatedIndicatorLights {
			get { return this.hasEmulatedIndicatorLights_; }
			set { this.hasEmulatedIndicatorLights_ = value; }
		}
		
		/// <summary>
		/// Built like emulatedFunctionButtons: an empty string-keyed dictionary that the setter can
		/// replace as a whole.
		/// </summary>
		private Dictionary < string, SOLNOTECSecuritySystemIndicatorLight > emulatedIndicatorLights_ = new Dictionary < string, SOLNOTECSecuritySystemIndicatorLight > ();
		public Dictionary < string, SOLNOTECSecuritySystemIndicatorLight > emulatedIndicatorLights {
			get { return this.emulatedIndicatorLights_; }
			set { this.emulatedIndicatorLights_ = value; }
		}
		
		private bool hasIsAlarmActive_ = true;
		public bool hasIsAlarmActive {
			get { return this.hasIsAlarmActive_; }
			set { this.hasIsAlarmActive_ = value; }
		}
		
		/// <summary>
		/// Stored independently of the specific alarm flags below; nothing derives it from
		/// isBurglarAlarmActive, isFireAlarmActive or the others.
		/// </summary>
		private bool isAlarmActive_;
		public bool isAlarmActive {
			get { return this.isAlarmActive_; }
			set { this.isAlarmActive_ = value; }
		}
		
		private bool hasIsBurglarAlarmActive_ = true;
		public bool hasIsBurglarAlarmActive {
			get { return this.hasIsBurglarAlarmActive_; }
			set { this.hasIsBurglarAlarmActive_ = value; }
		}
		
		private bool isBurglarAlarmActive_;
		public bool isBurglarAlarmActive {
			get { return this.isBurglarAlarmActive_; }
			set { this.isBurglarAlarmActive_ = value; }
		}
		
		private bool hasIsEntryDelayActive_ = true;
		public bool hasIsEntryDelayActive {
			get { return this.hasIsEntryDelayActive_; }
			set { this.hasIsEntryDelayActive_ = value; }
		}
		
		/// <summary>
		/// Entry and exit delay are separate booleans, so both can be true at once; no rule here
		/// excludes that.
		/// </summary>
		private bool isEntryDelayActive_;
		public bool isEntryDelayActive {
			get { return this.isEntryDelayActive_; }
			set { this.isEntryDelayActive_ = value; }
		}
		
		private bool hasIsExitDelayActive_ = true;
		public bool hasIsExitDelayActive {
			get { return this.hasIsExitDelayActive_; }
			set { this.hasIsExitDelayActive_ = value; }
		}
		
		private bool isExitDelayActive_;
		public bool isExitDelayActive {
			get { return this.isExitDelayActive_; }
			set { this.isExitDelayActive_ = value; }
		}
		
		private bool hasIsFireAlarmActive_ = true;
		public bool hasIsFireAlarmActive {
			get { return this.hasIsFireAlarmActive_; }
			set { this.hasIsFireAlarmActive_ = value; }
		}
		
		private bool isFireAlarmActive_;
		public bool isFireAlarmActive {
			get { return this.isFireAlarmActive_; }
			set { this.isFireAlarmActive_ = value; }
		}
		
		private bool hasIsMedicalAlarmActive_ = true;
		public bool hasIsMedicalAlarmActive {
			get { return this.hasIsMedicalAlarmActive_; }
			set { this.hasIsMedicalAlarmActive_ = value; }
		}
		
		private bool isMedicalAlarmActive_;
		public bool isMedicalAlarmActive {
			get { return this.isMedicalAlarmActive_; }
			set { this.isMedicalAlarmActive_ = value; }
		}
		
		private bool hasIsPowerFailure_ = true;
		public bool hasIsPowerFailure {
			get { return this.hasIsPowerFailure_; }
			set { this.hasIsPowerFailure_ = value; }
		}
		
		/// <summary>
		/// Like every is-value in this class it starts false, so a new object reports no power
		/// failure even while hasIsPowerFailure reads true.
		/// </summary>
		private bool isPowerFailure_;
		public bool isPowerFailure {
			get { return this.isPowerFailure_; }
			set { this.isPowerFailure_ = value; }
		}
		
		private bool hasIsReady_ = true;
		public bool hasIsReady {
			get { return this.hasIsReady_; }
			set { this.hasIsReady_ = value; }
		}
		
		private bool isReady_;
		public bool isReady {
			get { return this.isReady_; }
			set { this.isReady_ = value; }
		}
		
		private bool hasIsTamperAlarmActive_ = true;
		public bool hasIsTamperAlarmActive {
			get { return this.hasIsTamperAlarmActive_; }
			set { this.hasIsTamperAlarmActive_ = value; }
		}
		
		private bool isTamperAlarmActive_;
		public bool isTamperAlarmActive {
			get { return this.isTamperAlarmActive_; }
			set { this.isTamperAlarmActive_ = value; }
		}
		
		private bool hasIsTelcoFailure_ = true;
		public bool hasIsTelcoFailure {
			get { return this.hasIsTelcoFailure_; }
			set { this.hasIsTelcoFailure_ = value; }
		}
		
		private bool isTelcoFailure_;
		public bool isTelcoFailure {
			get { return this.isTelcoFailure_; }
			set { this.isTelcoFailure_ = value; }
		}
		
		private bool hasSupportedArmingOperations_ = true;
		public bool hasSupportedArmingOperations {
			get { return this.hasSupportedArmingOperations_; }
			set { this.hasSupportedArmingOperations_ = value; }
		}
		
		/// <summary>
		/// Starts empty, and duplicate operations are not prevented.
		/// </summary>
		private List < SOLNOTECSecuritySystemArmingOperation > supportedArmingOperations_ = new List <SOLNOTECSecuritySystemArmingOperation>();
		public List < SOLNOTECSecuritySystemArmingOperation > supportedArmingOperations {
			get { return this.supportedArmingOperations_; }
			set { this.supportedArmingOperations_ = value; }
		}
		
		/// <summary>
		/// Receives an arming operation and a string. The field starts null, so invoking it before
		/// assignment throws a NullReferenceException.
		/// </summary>
		public Action < SOLNOTECSecuritySystemArmingOperation, string > onSetArmingMode;
		
		private bool hasSetArmingMode_ = true;
		public bool hasSetArmingMode {
			get { return this.hasSetArmingMode_; }
			set { this.hasSetArmingMode_ = value; }
		}
		
		/// <summary>
		/// Takes two strings, where onSetArmingMode takes an enum value followed by one string.
		/// </summary>
		public Action < string, string > onSetCustomArmingMode;
		
		private bool hasSetCustomArmingMode_ = true;
		public bool hasSetCustomArmingMode {
			get { return this.hasSetCustomArmingMode_; }
			set { this.hasSetCustomArmingMode_ = value; }
		}
		
		/// <summary>
		/// Receives one string and, like the other two handler fields, is null until assigned.
		/// </summary>
		public Action < string > onTriggerFunctionButton;
		
		private bool hasTriggerFunctionButton_ = true;
		public bool hasTriggerFunctionButton {
			get { return this.hasTriggerFunctionButton_; }
			set { this.hasTriggerFunctionButton_ = value; }
		}
	
	}

}
