/*
 * Describes one meeting as plain properties with no logic: text fields, a status, two attendee
 * lists and a dial-in object. Instances live in SOLNOTECSchedulingService.meetings.
 */
using System.Collections.Generic;

namespace SOLNOTEC.BaseClass.EntityModel
{
	[SOLNOTECApi ("schedulingService:Meeting")]
	public class SOLNOTECSchedulingServiceMeeting {
		private string Id_ = string.Empty;
		public string Id {
			get { return this.Id_; }
			set { this.Id_ = value; }
		}
		
		private SOLNOTECSchedulingServiceMeetingStatus Status_;
		public SOLNOTECSchedulingServiceMeetingStatus Status {
			get { return this.Status_; }
			set { this.Status_ = value; }
		}
		
		private string Title_ = string.Empty;
		public string Title {
			get { return this.Title_; }
			set { this.Title_ = value; }
		}
		
		private string Body_ = string.Empty;
		public string Body {
			get { return this.Body_; }
			set { this.Body_ = value; }
		}
		
		private string OrganizerName_ = string.Empty;
		public string OrganizerName {
			get { return this.OrganizerName_; }
			set { this.OrganizerName_ = value; }
		}
		
		private string OrganizerEmail_ = string.Empty;
		public string OrganizerEmail {
			get { return this.OrganizerEmail_; }
			set { this.OrganizerEmail_ = value; }
		}
		
		private string Location_ = string.Empty;
		public string Location {
			get { return this.Location_; }
			set { this.Location_ = value; }
		}
		
		/// <summary>
		/// Start and end times are plain strings with no parsing or format check, so nothing here
		/// enforces that the start comes before the end.
		/// </summary>
		private string StartTime_ = string.Empty;
		public string StartTime {
			get { return this.StartTime_; }
			set { this.StartTime_ = value; }
		}
		
		private string EndTime_ = string.Empty;
		public string EndTime {
			get { return this.EndTime_; }
			set { this.EndTime_ = value; }
		}
		
		/// <summary>
		/// Required and optional attendees are separate lists that each start empty; nothing stops
		/// one attendee from appearing in both lists or twice in one.
		/// </summary>
		private List < SOLNOTECSchedulingServiceAttendee > RequiredAttendees_ = new List <SOLNOTECSchedulingServiceAttendee>();
		public List < SOLNOTECSchedulingServiceAttendee > RequiredAttendees {
			get { return this.RequiredAttendees_; }
			set { this.RequiredAttendees_ = value; }
		}
		
		private List < SOLNOTECSchedulingServiceAttendee > OptionalAttendees_ = new List <SOLNOTECSchedulingServiceAttendee>();
		public List < SOLNOTECSchedulingServiceAttendee > OptionalAttendees {
			get { return this.OptionalAttendees_; }
			set { this.OptionalAttendees_ = value; }
		}
		
		/// <summary>
		/// The only reference-typed member with no initializer, so it stays null until assigned and
		/// readers must check it before touching its fields.
		/// </summary>
		private SOLNOTECSchedulingServiceDialInInformation DialInInformation_;
		public SOLNOTECSchedulingServiceDialInInformation DialInInformation {
			get { return this.DialInInformation_; }
			set { this.DialInInformation_ = value; }
		}
	
	}

}
