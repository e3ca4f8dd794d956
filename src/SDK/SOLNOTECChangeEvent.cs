using System;

namespace SOLNOTEC.SDK
{
    /// <summary>
    /// A pair of events for a state: the first fires when the state turns true, the second when it turns false.
    /// </summary>
    public class SOLNOTECChangeEvent
    {
        public Action<string> onConsole { get; set; }
        public Action<string, Exception> onException { get; set; }

        private readonly ICPLLCOwner owner;
        private readonly string eventOn, textOn, eventOff, textOff;
        private SOLNOTECEvent on, off;
        private bool? state;

        /// <summary>
        /// Constructor; offers both events to the host
        /// </summary>
        /// <param name="owner">owner of the entity</param>
        /// <param name="eventOn">event fired when the state turns true</param>
        /// <param name="textOn">its text</param>
        /// <param name="eventOff">event fired when the state turns false</param>
        /// <param name="textOff">its text</param>
        public SOLNOTECChangeEvent(ICPLLCOwner owner, string eventOn, string textOn, string eventOff, string textOff)
        {
            this.owner = owner;
            this.eventOn = eventOn;
            this.textOn = textOn;
            this.eventOff = eventOff;
            this.textOff = textOff;
            establishEvents();
        }

        /// <summary>
        /// Offers both events to the host again
        /// </summary>
        public void establishEvents()
        {
            on = new SOLNOTECEvent(owner, eventOn, textOn, true);
            off = new SOLNOTECEvent(owner, eventOff, textOff, true);
        }

        /// <summary>
        /// Fires the event of the new state when the state changes, or when it is the first since a reset
        /// </summary>
        public void Update(bool state)
        {
            if (this.state == state)
            {
                return;
            }
            this.state = state;
            SOLNOTECEvent fired = state ? on : off;
            fired.onConsole = onConsole;
            fired.onException = onException;
            fired.Trigger();
        }

        /// <summary>
        /// Forgets the state, so the next update fires
        /// </summary>
        public void Reset()
        {
            state = null;
        }
    }
}
