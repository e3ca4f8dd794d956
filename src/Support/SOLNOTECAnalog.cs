/*
 * Holds a ushort level that changes through press-and-hold stepping (Raise/Lower), a timed Ramp
 * toward a target, or a direct updateAnalog, and reports new values through the onAnalog event.
 * All state is guarded by isChangeChange, and at most one System.Timers.Timer is active at a time.
 * Each timer start or Stop increments timerCounter, so callbacks from an older timer see a
 * different counter and exit. Each value change increments isChangeCounter, and updateUI raises
 * the latest value once for any batch of changes, with isChangeProcessing letting only one thread
 * raise events at a time. Static helpers convert percentages to and from the 0–65535 scale and
 * rescale shorts.
 */
using System;
using System.Threading;
using SOLNOTEC.SDK.Support;
using SOLNOTEC.BaseClass;

namespace SOLNOTEC.Support
{
    public class SOLNOTECAnalog : IDisposable
    {
        private System.Timers.Timer timerChange;
        private ushort uLimitMin;
        private ushort uLimitMax;
        private ushort uIncrementTimer;
        private ushort uStartTimer;
        private ushort uValue;
        /// <summary>
        /// Timer generation: each closure captures the value when its timer was created and ignores
        /// its tick if the value has moved on.
        /// </summary>
        private int timerCounter;
        /// <summary>
        /// 1 while some thread is raising onAnalog in updateUI, otherwise 0; set through
        /// Interlocked.CompareExchange.
        /// </summary>
        private int isChangeProcessing;
        /// <summary>
        /// isChangeCounter counts value changes and isChangeProcessed is the count last reported; a
        /// difference means an event is still owed.
        /// </summary>
        private int isChangeCounter;
        private int isChangeProcessed;
        private readonly object isChangeChange = new object ();
        public Action<string, Exception> onException;
        public const ushort Crestron0Percent = 0;
        /// <summary>
        /// The per-percent step used by ToCrestron and FromCrestron; 99 × 658 = 65142, which equals
        /// Crestron99Percent.
        /// </summary>
        public const ushort Crestron1Percent = 658;
        public const ushort Crestron99Percent = 65142;
        public const ushort Crestron100Percent = 65535;

        /// <summary>
        /// Defaults: hold stepping is bounded to 0..100 and repeats every 100 ms after an initial
        /// 250 ms delay. Min and Max bound only hold stepping and Increment/DecrementCrestron, not
        /// Ramp or updateAnalog.
        /// </summary>
        public SOLNOTECAnalog ()
        {
            Min = 0;
            Max = 100;
            incrementTimer = 100;
            startTimer = 250;
        }

        /// <summary>
        /// May be raised on a timer thread as well as on the caller's thread.
        /// </summary>
        public event SOLNOTECAnalogChanged onAnalog;

        public ushort Min
        {
            get { return uLimitMin; }
            set { uLimitMin = value; }
        }

        public ushort Max
        {
            get { return uLimitMax; }
            set { uLimitMax = value; }
        }

        public ushort incrementTimer
        {
            get { return uIncrementTimer; }
            set { uIncrementTimer = value; }
        }

        public ushort startTimer
        {
            get { return uStartTimer; }
            set { uStartTimer = value; }
        }

        /// <summary>
        /// Setting through this property does not increment isChangeCounter, so no onAnalog event
        /// follows.
        /// </summary>
        public ushort uShortValue
        {
            get { lock (isChangeChange) { return this.uValue; } }
            set { lock (isChangeChange) { this.uValue = value; } }
        }

        public override string ToString ()
        {
            return string.Format (Definitions.textErrorAnalog, base.ToString (), uShortValue);
        }

        /// <summary>
        /// A press steps once right away and may start hold repeating; a release calls Stop, which
        /// also cancels a running ramp or a Lower hold.
        /// </summary>
        public void Raise (bool press)
        {
            if (press)
            {
                actionTimer (true);
            }
            else
            {
                Stop ();
            }
        }

        public void Lower (bool press)
        {
            if (press)
            {
                actionTimer (false);
            }
            else
            {
                Stop ();
            }
        }

        /// <summary>
        /// Raises an event even when the value is unchanged. It does not stop a running timer, so a
        /// ramp or hold continues from the new value.
        /// </summary>
        public void updateAnalog (ushort analog)
        {
            lock (isChangeChange)
            {
                this.uValue = analog;
                ++isChangeCounter;
            }

            updateUI ();
        }

        public void Stop ()
        {
            lock (isChangeChange)
            {
                // Incrementing under the lock makes any Elapsed callback already queued on another
                // thread return at its counter check.
                ++timerCounter;
                if (timerChange != null)
                {
                    timerChange.Stop ();
                    timerChange.Dispose ();
                    timerChange = null;
                }
            }
        }

        public void Dispose ()
        {
            Stop ();
        }

        /// <summary>
        /// Cancels any running timer, then moves toward target over about two seconds. When the
        /// value already equals target, it only raises an event for it.
        /// </summary>
        public void Ramp (ushort target)
        {
            bool finished = false;
            lock (isChangeChange)
            {
                ++timerCounter;
                if (timerChange != null)
                {
                    timerChange.Stop ();
                    timerChange.Dispose ();
                    timerChange = null;
                }

                {
                    double ms;
                    ushort uValue;
                    bool up;
                    int change;
                    int counter;
                    uValue = this.uValue;
                    if (target == uValue)
                    {
                        // exit here and update UI
                        this.uValue = target;
                        ++isChangeCounter;
                        finished = true;
                    }
                    else
                    {
                        // The interval is 2000 ms divided by the distance, one unit per tick;
                        // below 150 ms it uses 150 ms and a larger step. From 0 to 100: ms = 20,
                        // and change = Math.Round(7.5) + 1 = 8 + 1 = 9 (round half to even), so 11
                        // ticks reach 99 and the 12th is clamped to 100, about 1.8 s. A distance
                        // of 10 gives 200 ms ticks of 1.
                        ms = 2000.0 / Math.Abs (target - uValue);
                        change = 1;
                        if (ms < 150)
                        {
                            change = (int) Math.Round (150.0 / ms) + 1;
                            ms = 150;
                        }

                        up = target > uValue;
                        counter = timerCounter;
                        timerChange = new System.Timers.Timer (ms);
                        timerChange.AutoReset = true;
                        timerChange.Elapsed += delegate (object o, System.Timers.ElapsedEventArgs args)
                        {
                            lock (isChangeChange)
                            {
                                ushort current;
                                if (counter != timerCounter)
                                {
                                    return;
                                }

                                // increment/decrement
                                current = this.uValue;
                                // Clamping to target keeps a large step from passing it; a tick
                                // that changes nothing stops the timer, and the next Stop, Ramp or
                                // hold disposes it.
                                if ((up && current < target) || (!up && current > target))
                                {
                                    // update if we are not to our stopping numbers
                                    int next = (up ? +change : -change) + current;
                                    this.uValue = (ushort) (up ? Math.Min (next, target) : Math.Max (next, target));
                                    ++isChangeCounter;
                                }

                                // see if we changed
                                if (current == this.uValue)
                                {
                                    // stop when we are at our stopping numbers
                                    this.timerChange?.Stop ();
                                }
                            }
                            // Runs outside the lock, so onAnalog handlers do not run while the
                            // lock is held.
                            updateUI ();
                        };
                        timerChange.Start ();
                    }
                }
            }

            if (finished)
            {
                updateUI ();
            }
        }

        /// <summary>
        /// Values at or below 0 give 0 and values at or above 100 give 65535; for example, 50 gives
        /// 50 × 658 = 32900.
        /// </summary>
        public static ushort ToCrestron (int percentage)
        {
            if (percentage <= 0)
            {
                return Crestron0Percent;
            }

            if (percentage >= 100)
            {
                return Crestron100Percent;
            }

            return (ushort) (percentage * Crestron1Percent);
        }

        /// <summary>
        /// Divides by 658 and rounds half up: 32900 gives 50 and 65142 gives 99. The full-scale
        /// value is special-cased to return exactly 100.
        /// </summary>
        public static ushort FromCrestron (ushort percentage)
        {
            if (percentage == Crestron100Percent)
            {
                return 100;
            }

            return (ushort) ((percentage / 658f) + 0.5f);
        }

        /// <summary>
        /// Linear mapping truncated toward zero and not clamped to the output range; for example,
        /// Scale(50, 0, 100, 0, 255) = 0.5 × 255 = 127.5, which becomes 127. Equal input bounds
        /// return outLow instead of dividing by zero.
        /// </summary>
        public static short Scale (short value, short inLow, short inHigh, short outLow, short outHigh)
        {
            if (inHigh == inLow)
            {
                return outLow;
            }

            return (short) ((float) (value - inLow) / (inHigh - inLow) * (outHigh - outLow) + outLow);
        }

        /// <summary>
        /// Steps by one within this instance's Min/Max.
        /// </summary>
        public ushort IncrementCrestron (ushort percentage)
        {
            if (percentage < Max)
            {
                ++percentage;
            }

            return percentage;
        }

        public ushort DecrementCrestron (ushort percentage)
        {
            if (percentage > Min)
            {
                --percentage;
            }

            return percentage;
        }

        /// <summary>
        /// Cancels any timer and steps once. If the step did not reach the limit, it starts a
        /// one-shot timer of startTimer ms, at least 1 ms because a Timer interval must be
        /// positive, which then hands off to repeatingTimer.
        /// </summary>
        private void actionTimer (bool up)
        {
            lock (isChangeChange)
            {
                ++timerCounter;
                if (timerChange != null)
                {
                    timerChange.Stop ();
                    timerChange.Dispose ();
                    timerChange = null;
                }

                if (pre_actionHold (up))
                {
                    int counter = timerCounter;
                    timerChange = new System.Timers.Timer (Math.Max ((int) startTimer, 1));
                    timerChange.AutoReset = false;
                    timerChange.Elapsed += delegate (object o, System.Timers.ElapsedEventArgs args)
                    {
                        lock (isChangeChange)
                        {
                            if (counter != timerCounter)
                            {
                                return;
                            }

                            if (timerChange != null)
                            {
                                timerChange.Dispose ();
                                timerChange = null;
                            }
                        }

                        repeatingTimer (up, counter);
                    };
                    timerChange.Start ();
                }
            }
            updateUI ();
        }

        /// <summary>
        /// Called only under the lock from actionTimer. It returns false once the new value sits at
        /// the limit, for example Max 100 with value 99 going up, so no hold timer is started.
        /// </summary>
        private bool pre_actionHold (bool up)
        {
            ushort value = uValue;
            ushort next;
            if (up)
            {
                next = (value < Max) ? (ushort) (value + 1) : Max;
            }
            else
            {
                next = (value > Min) ? (ushort) (value - 1) : Min;
            }

            this.uValue = next;
            ++isChangeCounter;
            if (!up)
            {
                return next > Min;
            }
            else
            {
                return next < Max;
            }
        }

        /// <summary>
        /// Steps once, then schedules another one-shot step after incrementTimer ms. With the
        /// defaults, Raise(true) from 10 gives 11 at press, 12 at 250 ms, 13 at 350 ms, and so on.
        /// It re-checks the counter because the hand-off from actionTimer happens outside the lock.
        /// </summary>
        private void repeatingTimer (bool up, int counter)
        {
            lock (isChangeChange)
            {
                if (counter != timerCounter) return;
                ushort value = uValue;
                ushort next;
                if (up)
                {
                    next = (value < Max) ? (ushort) (value + 1) : Max;
                }
                else
                {
                    next = (value > Min) ? (ushort) (value - 1) : Min;
                }

                this.uValue = next;
                ++isChangeCounter;
                timerChange = new System.Timers.Timer (Math.Max ((int) uIncrementTimer, 1));
                timerChange.AutoReset = false;
                timerChange.Elapsed += delegate (object o, System.Timers.ElapsedEventArgs args)
                {
                    lock (isChangeChange)
                    {
                        if (counter == timerCounter)
                        {
                            if (timerChange != null)
                            {
                                timerChange.Dispose ();
                                timerChange = null;
                            }

                            // Keeps stepping while below the limit; at the limit Stop increments
                            // timerCounter and ends the chain.
                            if (up ? (uValue < Max) : (uValue > Min))
                            {
                                repeatingTimer (up, counter);
                            }
                            else
                            {
                                Stop ();
                            }
                        }
                    }
                };
                timerChange.Start ();
            }
            updateUI ();
        }

        /// <summary>
        /// If another thread is already raising events, this call returns at once and leaves the
        /// work to that thread. Otherwise it raises events until isChangeProcessed catches up,
        /// reporting only the newest value, so several changes made during one handler call produce
        /// a single further event. After clearing the flag it checks again, because a change made
        /// between the last check and the reset would otherwise go unreported.
        /// </summary>
        private void updateUI ()
        {
            while (true)
            {
                if (Interlocked.CompareExchange (ref isChangeProcessing, 1, 0) == 0)
                {
                    try
                    {
                        while (true)
                        {
                            ushort value;

                            // see if we need to process this change
                            lock (isChangeChange)
                            {
                                if (isChangeCounter == isChangeProcessed)
                                {
                                    break;
                                }

                                isChangeProcessed = isChangeCounter;
                                value = this.uValue;
                            }

                            // raise this event
                            try
                            {
                                onAnalog?.Invoke (value);
                            }
                            catch (Exception e)
                            {
                                onException?.Invoke (Definitions.textExceptionApplyAnalogValue, e);
                            }
                        }
                    }
                    finally
                    {
                        Volatile.Write (ref isChangeProcessing, 0);
                    }

                    // see if we missed anything while we were processing
                    lock (isChangeChange)
                    {
                        if (isChangeCounter != isChangeProcessed)
                        {
                            // we did, let's process it
                            continue;
                        }
                    }
                }

                return;
            }
        }
    }
}
