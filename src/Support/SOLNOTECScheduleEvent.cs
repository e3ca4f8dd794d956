using System;

namespace SOLNOTEC.Support {

    /// <summary>
    /// A named time-of-day event held by SOLNOTECScheduler.
    /// </summary>
    public class SOLNOTECScheduleEvent {
        public string   name     { get; set; }
        public DateTime datetime { get; set; }
    }
}
