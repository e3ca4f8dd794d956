/*
 * Holds the power state of an entity tagged devicePower: a SOLNOTECDevicePowerState value, current
 * and default ready times after power on and off as longs, and five callbacks for on, off, toggle
 * and setting each ready time. Every value and every callback has its own has flag, and all of
 * these start true. The properties store and return their fields without checks, and no property
 * updates another.
 */
using System;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("devicePower")]
    public class SOLNOTECDevicePower
    {
        public Action onOff;
        public Action onOn;
        /// <summary>
        /// These two callbacks take the new ready time as a long. The class neither compares it
        /// with the default values nor rejects negatives.
        /// </summary>
        public Action<long> onSetReadyTimeAfterPowerOff;
        public Action<long> onSetReadyTimeAfterPowerOn;
        public Action onToggle;

        /// <summary>
        /// The default and current ready times are four separate fields, each starting at 0.
        /// Setting readyTimeAfterPowerOn leaves defaultReadyTimeAfterPowerOn untouched, so
        /// restoring a default means copying that value over explicitly.
        /// </summary>
        private bool _hasDefaultReadyTimeAfterPowerOff = true;
        private long _defaultReadyTimeAfterPowerOff;

        private bool _hasDefaultReadyTimeAfterPowerOn = true;
        private long _defaultReadyTimeAfterPowerOn;

        private bool _hasReadyTimeAfterPowerOff = true;
        private long _readyTimeAfterPowerOff;

        private bool _hasReadyTimeAfterPowerOn = true;
        private long _readyTimeAfterPowerOn;

        private bool _hasState = true;
        /// <summary>
        /// _state starts at the enum's zero value, which C# gives every enum field whether or not
        /// that value is a named member.
        /// </summary>
        private SOLNOTECDevicePowerState _state;

        private bool _hasOff = true;
        private bool _hasOn = true;
        private bool _hasSetReadyTimeAfterPowerOff = true;
        private bool _hasSetReadyTimeAfterPowerOn = true;
        private bool _hasToggle = true;

        public bool hasDefaultReadyTimeAfterPowerOff
        {
            get { return _hasDefaultReadyTimeAfterPowerOff; }
            set { _hasDefaultReadyTimeAfterPowerOff = value; }
        }

        public long defaultReadyTimeAfterPowerOff
        {
            get { return _defaultReadyTimeAfterPowerOff; }
            set { _defaultReadyTimeAfterPowerOff = value; }
        }

        public bool hasDefaultReadyTimeAfterPowerOn
        {
            get { return _hasDefaultReadyTimeAfterPowerOn; }
            set { _hasDefaultReadyTimeAfterPowerOn = value; }
        }

        public long defaultReadyTimeAfterPowerOn
        {
            get { return _defaultReadyTimeAfterPowerOn; }
            set { _defaultReadyTimeAfterPowerOn = value; }
        }

        public bool hasReadyTimeAfterPowerOff
        {
            get { return _hasReadyTimeAfterPowerOff; }
            set { _hasReadyTimeAfterPowerOff = value; }
        }

        public long readyTimeAfterPowerOff
        {
            get { return _readyTimeAfterPowerOff; }
            set { _readyTimeAfterPowerOff = value; }
        }

        public bool hasReadyTimeAfterPowerOn
        {
            get { return _hasReadyTimeAfterPowerOn; }
            set { _hasReadyTimeAfterPowerOn = value; }
        }

        public long readyTimeAfterPowerOn
        {
            get { return _readyTimeAfterPowerOn; }
            set { _readyTimeAfterPowerOn = value; }
        }

        public bool hasState
        {
            get { return _hasState; }
            set { _hasState = value; }
        }

        public SOLNOTECDevicePowerState state
        {
            get { return _state; }
            set { _state = value; }
        }

        public bool hasOff
        {
            get { return _hasOff; }
            set { _hasOff = value; }
        }

        public bool hasOn
        {
            get { return _hasOn; }
            set { _hasOn = value; }
        }

        public bool hasSetReadyTimeAfterPowerOff
        {
            get { return _hasSetReadyTimeAfterPowerOff; }
            set { _hasSetReadyTimeAfterPowerOff = value; }
        }

        public bool hasSetReadyTimeAfterPowerOn
        {
            get { return _hasSetReadyTimeAfterPowerOn; }
            set { _hasSetReadyTimeAfterPowerOn = value; }
        }

        public bool hasToggle
        {
            get { return _hasToggle; }
            set { _hasToggle = value; }
        }
    }
}
