/*
 * Describes a scheduling capability as plain properties: a list of meetings plus four handler
 * fields for checking in, ending, extending and reserving now. Each of these members is paired
 * with a has flag that starts true. The handler fields start null until a caller assigns one;
 * nothing in this class invokes them.
 */
using System;
using System.Collections.Generic;

namespace SOLNOTEC.BaseClass.EntityModel
{
  
	[SOLNOTECApi ("schedulingService")]
	public class SOLNOTECSchedulingService {
		private bool hasMeetings_ = true;
		public bool hasMeetings {
			get { return this.hasMeetings_; }
			set { this.hasMeetings_ = value; }
		}
		
		/// <summary>
		/// Starts as an empty list rather than null, but the setter accepts any list, null
		/// included, with no check.
		/// </summary>
		private List < SOLNOTECSchedulingServiceMeeting > meetings_ = new List <SOLNOTECSchedulingServiceMeeting>();
		public List < SOLNOTECSchedulingServiceMeeting > meetings {
			get { return this.meetings_; }
			set { this.meetings_ = value; }
		}
		
		public Action < string > onCheckIntoMeeting;
		
		private bool hasCheckIntoMeeting_ = true;
		public bool hasCheckIntoMeeting {
			get { return this.hasCheckIntoMeeting_; }
			set { this.hasCheckIntoMeeting_ = value; }
		}
		
		public Action < string > onEndMeeting;
		
		private bool hasEndMeeting_ = true;
		public bool hasEndMeeting {
			get { return this.hasEndMeeting_; }
			set { this.hasEndMeeting_ = value; }
		}
		
		/// <summary>
		/// Receives a string and a duration value, one argument more than the check-in and end
		/// handlers.
		/// </summary>
		public Action < string, SOLNOTECSchedulingServiceMeetingDuration > onExtendMeeting;
		
		private bool hasExtendMeeting_ = true;
		public bool hasExtendMeeting {
			get { return this.hasExtendMeeting_; }
			set { this.hasExtendMeeting_ = value; }
		}
		
		public Action < string, string, SOLNOTECSchedulingServiceMeetingDuration > onReserveNow;
		
		private bool hasReserveNow_ = true;
		public bool hasReserveNow {
			get { return this.hasReserveNow_; }
			set { this.hasReserveNow_ = value; }
		}
	
	}

}
