/*
 * Describes one security zone: four boolean conditions and a zone type, each paired with a has
 * flag that starts true, plus bypass and unbypass handlers. The conditions start false and the
 * type holds its enum's default, so a new zone reports nothing wrong until a caller sets values.
 */
using System;

namespace SOLNOTEC.BaseClass.EntityModel
{
	[SOLNOTECApi ("securitySystemZone")]
	public class SOLNOTECSecuritySystemZone {
		private bool hasIsBypassed_ = true;
		public bool hasIsBypassed {
			get { return this.hasIsBypassed_; }
			set { this.hasIsBypassed_ = value; }
		}
		
		/// <summary>
		/// Nothing in this class updates isBypassed when onBypass or onUnbypass is assigned or
		/// invoked; callers set it themselves.
		/// </summary>
		private bool isBypassed_;
		public bool isBypassed {
			get { return this.isBypassed_; }
			set { this.isBypassed_ = value; }
		}
		
		private bool hasIsFaulted_ = true;
		public bool hasIsFaulted {
			get { return this.hasIsFaulted_; }
			set { this.hasIsFaulted_ = value; }
		}
		
		private bool isFaulted_;
		public bool isFaulted {
			get { return this.isFaulted_; }
			set { this.isFaulted_ = value; }
		}
		
		private bool hasIsMissing_ = true;
		public bool hasIsMissing {
			get { return this.hasIsMissing_; }
			set { this.hasIsMissing_ = value; }
		}
		
		private bool isMissing_;
		public bool isMissing {
			get { return this.isMissing_; }
			set { this.isMissing_ = value; }
		}
		
		private bool hasIsTampered_ = true;
		public bool hasIsTampered {
			get { return this.hasIsTampered_; }
			set { this.hasIsTampered_ = value; }
		}
		
		private bool isTampered_;
		public bool isTampered {
			get { return this.isTampered_; }
			set { this.isTampered_ = value; }
		}
		
		private bool hasType_ = true;
		public bool hasType {
			get { return this.hasType_; }
			set { this.hasType_ = value; }
		}
		
		private SOLNOTECSecuritySystemZoneType type_;
		public SOLNOTECSecuritySystemZoneType type {
			get { return this.type_; }
			set { this.type_ = value; }
		}
		
		/// <summary>
		/// Takes one string and starts null, so invoking it before assignment throws a
		/// NullReferenceException, and the same holds for onUnbypass.
		/// </summary>
		public Action < string > onBypass;
		
		private bool hasBypass_ = true;
		public bool hasBypass {
			get { return this.hasBypass_; }
			set { this.hasBypass_ = value; }
		}
		
		public Action < string > onUnbypass;
		
		private bool hasUnbypass_ = true;
		public bool hasUnbypass {
			get { return this.hasUnbypass_; }
			set { this.hasUnbypass_ = value; }
		}
	
	}

}
