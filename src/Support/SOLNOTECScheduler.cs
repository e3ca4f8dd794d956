using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;

namespace SOLNOTEC.Support {

    /// <class_summary>
    /// SOLNOTECScheduler executes time-of-day-based scheduled based on
    /// events whose times are updated on a regular basis.
    /// </class_summary>
    
    public class SOLNOTECScheduler : IDisposable {
        
        /// <summary>
        /// Events sent to subscribers of this Event Scheduler.
        /// </summary>
        public Action<string>                  onConsole;
        public Action<string,Exception>        onException;
        
        public Action<DateTime>                onEventTriggered; // created as an enmass callback to properly handle onEventFired and missed-time processing.
        public Action<SOLNOTECScheduleEvent>      onEventFired;     // optional standard per/event callback
        public Action<SOLNOTECScheduleEvent>      onEventMissed;    // optional per/event callback
        public Action<TimeSpan>                onClockChanged;   // called when clock drift is detected on the scheduler thread
        
        // - - - - - - - - - - - - - -

        private readonly object                flock = new object();                    // general field lock
        
        private readonly List<SOLNOTECScheduleEvent> fregister = new List<SOLNOTECScheduleEvent>(); // registered FIFO list of schedule events to start from      
        private readonly List<SOLNOTECScheduleEvent> fschedule = new List<SOLNOTECScheduleEvent>(); // ordered list of schedule events pending to be triggered        
        
        private          Timer                    fmanage;                            // time keeping manager       
        private          bool                     frunning;                           // scheduler running flag           
        private          bool                     fclosed;                            // true when the scheduler has been closed.      
        private          int                      fversion;                           // version to identify stale DoWork threads after schedule updates / deactiviations          

        // drift protection
        private          DateTime                 flasttime;                          // last DateTime occurring on manage thread      
        private          TimeSpan                 flastref;                           // reference clock reading taken at flasttime     
        private readonly Stopwatch                frefsw = Stopwatch.StartNew();      // Reference monotonic clock for drift protection      
        
        private static readonly TimeSpan fsleepMax  = TimeSpan.FromSeconds(30);          // Maximum interval between timer wake-ups.            
        private static readonly TimeSpan fslipMax   = TimeSpan.FromMinutes(2);           // Past-due / clock drift detection window      
        
        /// <summary>
        /// Clear the schedule of pending events and stop it; scheduleStart runs it again (scheduleReset empties it and leaves it running)
        /// </summary>
        public void scheduleClear() {
            onConsole?.Invoke("SOLNOTECScheduler.scheduleClear()");
            lock (flock) {
                fregister.Clear();                
                fschedule.Clear();
                frunning = false;
                fversion++;
                fmanage?.Change(Timeout.Infinite,Timeout.Infinite);
            }
        }
        
        /// <summary>
        /// Reset the schedule, removing all registered and pending events
        /// </summary>
        public void scheduleReset() {
            onConsole?.Invoke("SOLNOTECScheduler.scheduleReset()");
            try {
                lock (flock) {
                    if (fclosed) {
                        return;
                    }
                    fregister.Clear();
                    fschedule.Clear();
                    fversion++;
                    workChange();
                }
            } catch(Exception E) {
                onException?.Invoke("SOLNOTECScheduler.scheduleReset()",E);
            }
        }

        /// <summary>
        /// Update/insert an event into the scheduler
        /// </summary>
        /// <param name="name">Event Name</param>
        /// <param name="datetime">Event DateTime</param>
        public void scheduleEvent(string name,DateTime datetime) {
            onConsole?.Invoke($"SOLNOTECScheduler.scheduleEvent(name = {name}, datetime = {datetime})");
            try {
                // must be locked in-case the parser is changing the schedule dynamically
                lock (flock) {
                    if (fclosed) {
                        return;
                    }
                    fregister.RemoveAll(e => e.name == name);
                    fschedule.RemoveAll(e => e.name == name);
                    var aeventx = new SOLNOTECScheduleEvent() {
                        name     = name,
                        datetime = datetime
                    };
                    insert(fregister,aeventx);
                    if (!frunning) {
                        return;
                    }
                    if(normalizeDateTime(datetime) <= DateTime.UtcNow) { // in case a past-due date is detected post-startup.
                        onConsole?.Invoke($"SOLNOTECScheduler.scheduleEvent(name = {name}) => past-due given current time => IGNORED");
                        return;
                    }
                    // scheduler running; dynamically re-insert event
                    insert(fschedule,aeventx);
                    workChange();
                }
            } catch(Exception E) {
                onException?.Invoke("SOLNOTECScheduler.scheduleEvent()",E);
            }
        }

        /// <summary>
        /// Start/restart the Occupancy Scheduler
        /// </summary>
        public void scheduleStart() {
            try { 
                lock (flock) { // important to lock this function as it hints with the function scheduleEvent which must be shut down
                    if (fclosed) {
                        return;
                    }
                    fversion++; // Orphan any running DoWork thread; it will self-cancel when it detects change.
                    // Build fresh working schedule
                    fschedule.Clear();
                    int              past = 0; // how many events on the schedule happened in the past
                    DateTime         now  = DateTime.UtcNow;
                    foreach (var e in fregister) {
                        if (normalizeDateTime(e.datetime) > now) {
                            fschedule.Add(e); // still pending
                        } else {
                            ++past; // past-due => IGNORED
                        }    
                    }
                    setReference(now);
                    onConsole?.Invoke($"SOLNOTECScheduler.scheduleStart(pending = {fschedule.Count}, past = {past})");
                    frunning = true;
                    if (fmanage == null) { // only created if needed
                        fmanage = new Timer(processEvents,null,Timeout.Infinite,Timeout.Infinite);
                    }
                    workChange(); // apply new schedule
                }
            } catch(Exception E) {
                onException?.Invoke("SOLNOTECOccupancyScheduler.scheduleStart()",E);
            }
        }

        /// <summary>
        /// Shutdown the event scheduler and release resources references
        /// </summary>
        public void Dispose() {
            try {
                onConsole?.Invoke("SOLNOTECScheduler.Dispose()");
                lock (flock) {
                    if (fclosed) {
                        return;
                    }
                    fclosed  = true;
                    frunning = false;
                    fversion++;
                    fmanage?.Dispose();
                    fmanage  = null;
                }
            } catch(Exception) {
                // pass
            }
        }

        // -------------------

        /// <summary>
        /// Reload the timer to wake up for the next pending event (must be called under flock lock).
        /// </summary>
        private void workChange() {
            if (fmanage == null) {
                return;
            }
            if(fschedule.Count == 0) { // currently running, but there are no more events to send
                fmanage.Change(Timeout.Infinite,Timeout.Infinite); // stop thinking
                onConsole?.Invoke("SOLNOTECScheduler.workChange() => SCHEDULE EMPTY");
                return;
            }
            var span = normalizeDateTime(fschedule[0].datetime) - DateTime.UtcNow;      // determine how long to sleep until first event
            if (span < TimeSpan.Zero) { // past-due?
                span = TimeSpan.Zero;
            }
            if (span > fsleepMax) { // we need to wake-up every so-oft to avoid massive rounding errors in the clock
                span = fsleepMax;
            }
            fmanage.Change(span,Timeout.InfiniteTimeSpan);
        }            
        
        /// <summary>
        /// Process Schedule Thread Event
        /// </summary>
        /// <param name="pData"></param>
        private void processEvents(object pData) {
            try {
                List<SOLNOTECScheduleEvent>  launchable = null;       // events to fire for their exact time
                List<SOLNOTECScheduleEvent>  skipped    = null;       // events we did not fire due to an excessive sleep/clock-drift violation (sceduler could have been ignored for a long period of time while awake).
                var                       driftdelta = TimeSpan.Zero;
                int                       version;

                lock (flock) {
                    if (fclosed || !frunning) {
                        return;
                    }
                    version        = fversion;
                    var nowutc     = DateTime.UtcNow;
                    var expectedutc= flasttime + (frefsw.Elapsed-flastref);
                    setReference(nowutc);              // for next drift calculation
                    if(nowutc - expectedutc > fslipMax || 
                       expectedutc - nowutc > fslipMax) {
                        driftdelta = nowutc - expectedutc; // Clock drift detected.
                    }
                    while (fschedule.Count > 0 && normalizeDateTime(fschedule[0].datetime) <= nowutc) {
                        var eventx = fschedule[0];                        
                        var eventTime = normalizeDateTime(eventx.datetime);  
                        fschedule.RemoveAt(0);
                        if (eventTime > expectedutc && nowutc - eventTime > fslipMax) {
                            onConsole?.Invoke($"SOLNOTECScheduler.processEvents(name = {eventx.name}, datetime = {eventx.datetime}) => Drift Detected (bypassed)");
                            if (skipped == null) {
                                skipped = new List<SOLNOTECScheduleEvent>();
                            }
                            skipped.Add(eventx);
                        } else {
                            if (launchable == null) {
                                launchable = new List<SOLNOTECScheduleEvent>();
                            }
                            launchable.Add(eventx);
                        }
                    }
                }
                    
                if (launchable != null) {
                    foreach(var eventx in launchable) {
                        if(version != Volatile.Read(ref fversion)) {
                            break;
                        }
                        processEvent(eventx);
                    }
                }

                if (skipped != null) {
                    foreach(var eventx in skipped){
                        if(version != Volatile.Read(ref fversion)) {
                            break;
                        }
                        try {
                            onEventMissed?.Invoke(eventx);
                        } catch(Exception exception) {
                            onException?.Invoke($"SOLNOTECScheduler.processEvents(onEventMissed, '{eventx.name}')",exception);
                        }
                    }
                }

                // signal if any clock drift was detected
                if(driftdelta != TimeSpan.Zero) {
                    onConsole?.Invoke($"SOLNOTECScheduler.processEvents() => Processed with drift({driftdelta})");
                    try {
                        onClockChanged?.Invoke(driftdelta);
                    } catch(Exception exception) {
                        onException?.Invoke("SOLNOTECScheduler.processEvents(onClockChanged)",exception);
                    }
                }

                // reload timer thread for activities
                lock(flock) {
                    if(!fclosed && frunning && version == fversion) {
                        workChange();
                    }
                }
            } catch(Exception E){
                onException?.Invoke("SOLNOTECScheduler.processEvents()",E);
            }
        }

        /// <summary>
        /// Fire a single schedule event to its subscribers
        /// </summary>
        /// <param name="pEventx"></param>
        private void processEvent(SOLNOTECScheduleEvent pEventx) {
            onConsole?.Invoke($"SOLNOTECScheduler.processEvents(name = {pEventx.name}, datetime = {pEventx.datetime}) => Fired");
            var edatetime      = pEventx.datetime;
            try {
                // fire off the single onEventTriggered with current normalized on-the-minute DateTime event
                onEventTriggered?.Invoke(new DateTime(edatetime.Year,edatetime.Month,edatetime.Day,edatetime.Hour,edatetime.Minute,0,edatetime.Kind));
            } catch (Exception exception) {
                onException?.Invoke($"SOLNOTECScheduler.processEvents(onEventTriggered, '{pEventx.name}')",exception);
            }
            try {
                onEventFired?.Invoke(pEventx); // fire this event
            } catch(Exception exception) {
                onException?.Invoke($"SOLNOTECScheduler.processEvents(onEventFired, '{pEventx.name}')",exception);
            }
        }
       
        /// <summary>
        /// Insert Schedule Event into List
        /// </summary>
        /// <param name="pstack"></param>
        /// <param name="pevent"></param>
        private static void insert(List<SOLNOTECScheduleEvent> pstack, SOLNOTECScheduleEvent pevent) {
            var  pvalue = normalizeDateTime(pevent.datetime);
            var  stack  = pstack;
            int  index  = stack.Count;
            for (;index > 0 && normalizeDateTime(stack[index-1].datetime) > pvalue;index--) {
                // pass
            }
            stack.Insert(index,pevent);
        }

        private  void  setReference(DateTime pclk) { // must be called under flock lock
            flasttime = pclk;
            flastref  = frefsw.Elapsed;
        }

        private static DateTime normalizeDateTime(DateTime pvalue) {
            return pvalue.Kind == DateTimeKind.Utc ? pvalue : pvalue.ToUniversalTime();
        }
    }
}
