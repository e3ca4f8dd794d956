/*
 * Holds one meeting attendee: a display name and an email that both start as empty strings, and a
 * status at its enum's default value, with no input checks.
 */
namespace SOLNOTEC.BaseClass.EntityModel
{
	[SOLNOTECApi ("schedulingService:Attendee")]
	public class SOLNOTECSchedulingServiceAttendee {
		private string DisplayName_ = string.Empty;
		public string DisplayName {
			get { return this.DisplayName_; }
			set { this.DisplayName_ = value; }
		}
		
		private string Email_ = string.Empty;
		public string Email {
			get { return this.Email_; }
			set { this.Email_ = value; }
		}
		
		private SOLNOTECSchedulingServiceAttendeeStatus Status_;
		public SOLNOTECSchedulingServiceAttendeeStatus Status {
			get { return this.Status_; }
			set { this.Status_ = value; }
		}
	
	}

}
