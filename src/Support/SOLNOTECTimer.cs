using System;
using System.Timers;

namespace SOLNOTEC.Support {

    public class SOLNOTECTimer : IDisposable {

    	public delegate void                onElapsed();        // matching Action delegate

        // - - - - - - - - - - - -

        // Action that will be called to process Timer Tick
    	public Action				        onTimedout;         // major events
        public Action<string>               onConsole;          // debug printing callback
        public Action<string,Exception>     onException; 		// error processing

        // - - - - - - - - - - - -

        private          Timer              ftimer;                   // .NET 4 System.Timers.Timer Object

    	private          onElapsed          fcallback;                // callback defined by the application, or null
		
	private volatile         bool               fclosed;                  // true once SOLNOTECTimer has been disposed 
      
        public SOLNOTECTimer(onElapsed callback,double seconds,bool autoReset = false,bool ms = false) {
            fcallback = callback;
            init(seconds,autoReset,ms);
        }

        public SOLNOTECTimer(double seconds,bool autoReset = false, bool ms = false) {
            init(seconds,autoReset,ms);
        }
        
        public void Dispose() {
            if(fclosed) {
                return;
            }
            fclosed = true;
            onConsole?.Invoke("SOLNOTECTimer.Dispose()");
            var timer = ftimer;
            ftimer = null;
            if(timer == null) {
                return;
            }
            timer.Enabled = false;    // also stops the timer (as if Stop were called)
            timer.Dispose();
        }

        // ------------------------

        private void init(double seconds,bool autoReset,bool ms) {
            double interval = ms ? seconds : seconds * 1000.0;
            if(!(interval > 0.0)) {
                return;
            }
            if(interval > Int32.MaxValue) {
                interval = Int32.MaxValue; // largest interval System.Timers.Timer accepts
            }
            ftimer             = new Timer(interval);    // milliseconds
            ftimer.AutoReset   = autoReset;              // repeat until canceled
            ftimer.Elapsed    += onTimerElapsed;
            ftimer.Enabled     = true;                   // starts the timer running
        }
        
        private void onTimerElapsed(object psender, ElapsedEventArgs pargs) {
            if(fclosed) {
                return;
            }
            try {
                if(fcallback != null) {
                    fcallback();
                } else {
                    onTimedout?.Invoke();
                }
            } catch (Exception e) {
                onException?.Invoke("SOLNOTECTimer.onTimerElapsed()",e);
            }
        }
    }
}
