/*
 * Describes a container of security areas: a list of base devices plus two handlers for arming and
 * custom arming, each with a has flag starting true. Compared with the security system's handlers
 * of the same names, each one takes an extra list of strings between its first and last argument.
 */
using System;
using System.Collections.Generic;

namespace SOLNOTEC.BaseClass.EntityModel
{
  
	[SOLNOTECApi ("securitySystemAreaContainer")]
	public class SOLNOTECSecuritySystemAreaContainer {
		private bool hasAreas_ = true;
		public bool hasAreas {
			get { return this.hasAreas_; }
			set { this.hasAreas_ = value; }
		}
		
		/// <summary>
		/// Typed as SOLNOTECBaseDevice, so nothing limits the entries to area devices.
		/// </summary>
		private List < SOLNOTECBaseDevice > areas_ = new List < SOLNOTECBaseDevice >();
		public List < SOLNOTECBaseDevice > areas {
			get { return this.areas_; }
			set { this.areas_ = value; }
		}
		
		public Action < SOLNOTECSecuritySystemArmingOperation, List < string >, string > onSetArmingMode;
		
		private bool hasSetArmingMode_ = true;
		public bool hasSetArmingMode {
			get { return this.hasSetArmingMode_; }
			set { this.hasSetArmingMode_ = value; }
		}
		
		public Action < string, List < string >, string > onSetCustomArmingMode;
		
		private bool hasSetCustomArmingMode_ = true;
		public bool hasSetCustomArmingMode {
			get { return this.hasSetCustomArmingMode_; }
			set { this.hasSetCustomArmingMode_ = value; }
		}
	
	}

}
