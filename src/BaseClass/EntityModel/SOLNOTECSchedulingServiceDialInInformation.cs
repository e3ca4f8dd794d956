/*
 * Holds dial-in details for a meeting as four strings. Each starts empty rather than null, and the
 * setters store whatever is given, so a null appears only if a caller assigns one.
 */
using System;

namespace SOLNOTEC.BaseClass.EntityModel
{
	[SOLNOTECApi ("schedulingService:DialInInformation")]
	public class SOLNOTECSchedulingServiceDialInInformation {
		private string Uri_ = string.Empty;
		public string Uri {
			get { return this.Uri_; }
			set { this.Uri_ = value; }
		}
		
		private string Number_ = string.Empty;
		public string Number {
			get { return this.Number_; }
			set { this.Number_ = value; }
		}
		
		private string ConferenceId_ = string.Empty;
		public string ConferenceId {
			get { return this.ConferenceId_; }
			set { this.ConferenceId_ = value; }
		}
		
		private string Passcode_ = string.Empty;
		public string Passcode {
			get { return this.Passcode_; }
			set { this.Passcode_ = value; }
		}
	
	}

}
