/*
 * Holds a security area's zones as a list typed to the base device class, so any device subclass
 * fits; the list starts empty.
 */
using System.Collections.Generic;

namespace SOLNOTEC.BaseClass.EntityModel
{
	[SOLNOTECApi ("securitySystemArea")]
	public class SOLNOTECSecuritySystemArea {
		private bool hasZones_ = true;
		public bool hasZones {
			get { return this.hasZones_; }
			set { this.hasZones_ = value; }
		}
		
		private List < SOLNOTECBaseDevice > zones_ = new List < SOLNOTECBaseDevice >();
		public List < SOLNOTECBaseDevice > zones {
			get { return this.zones_; }
			set { this.zones_ = value; }
		}
	
	}

}
