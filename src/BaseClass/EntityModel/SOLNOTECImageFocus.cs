/*
 * Holds focus state for an image source (the current mode, sensitivity, auto-adjust flag and
 * level, each with a range or list of allowed values) plus callback fields that carry out
 * requested focus commands. Every value has a paired has-flag, and so does every command callback.
 * All of these flags start true, so each value and command counts as present until a caller sets
 * its flag false. Properties store and return their fields with no checks, so nothing ties a flag
 * to whether its value or callback is actually set.
 */
using System;
using System.Collections.Generic;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("imageFocus")]
    public partial class SOLNOTECImageFocus
    {
        /// <summary>
        /// Command callbacks are plain public delegate fields that stay null until assigned. A
        /// caller must test one for null before invoking it, since calling an unassigned delegate
        /// throws NullReferenceException.
        /// </summary>
        public Action<SOLNOTECCommandFunction> onCloser;
        public Action onDisableAutoAdjust;
        public Action onEnableAutoAdjust;
        public Action<SOLNOTECCommandFunction> onFarther;
        public Action<string> onSetAutoFocusMode;
        public Action<long> onSetAutoFocusSensitivity;
        public Action<double> onSetLevel;
        public Action onTrigger;

        private bool _hasAutoFocusMode = true;
        private string _autoFocusMode = String.Empty;
        private bool _hasAutoFocusSensitivity = true;
        private long _autoFocusSensitivity;
        private SOLNOTECRange _autoFocusSensitivityRange = new SOLNOTECRange() { };
        private bool _hasIsAutoAdjustEnabled = true;
        private bool _isAutoAdjustEnabled;
        private bool _hasLevel = true;
        private double _level;
        /// <summary>
        /// Only this range is seeded, as 0.0 to 1.0 with step 0.0. The level field starts at 0.0,
        /// and its setter does not clamp to this range, so a value such as 1.5 is stored as given.
        /// </summary>
        private SOLNOTECRange _levelRange = new SOLNOTECRange() { min = 0.0, max = 1.0, step = 0.0 };
        /// <summary>
        /// Starts empty, and autoFocusMode starts as an empty string; the mode setter does not
        /// check its value against this list.
        /// </summary>
        private List<string> _supportedAutoFocusModes = new List<string> { };

        private bool _hasCloser = true;
        private bool _hasDisableAutoAdjust = true;
        private bool _hasEnableAutoAdjust = true;
        private bool _hasFarther = true;
        private bool _hasSetAutoFocusMode = true;
        private bool _hasSetAutoFocusSensitivity = true;
        private bool _hasSetLevel = true;
        private bool _hasTrigger = true;

        public bool hasAutoFocusMode { get { return _hasAutoFocusMode; } set { _hasAutoFocusMode = value; } }
        public string autoFocusMode { get { return _autoFocusMode; } set { _autoFocusMode = value; } }
        public bool hasAutoFocusSensitivity { get { return _hasAutoFocusSensitivity; } set { _hasAutoFocusSensitivity = value; } }
        public long autoFocusSensitivity { get { return _autoFocusSensitivity; } set { _autoFocusSensitivity = value; } }
        public SOLNOTECRange autoFocusSensitivityRange { get { return _autoFocusSensitivityRange; } set { _autoFocusSensitivityRange = value; } }
        public bool hasIsAutoAdjustEnabled { get { return _hasIsAutoAdjustEnabled; } set { _hasIsAutoAdjustEnabled = value; } }
        public bool isAutoAdjustEnabled { get { return _isAutoAdjustEnabled; } set { _isAutoAdjustEnabled = value; } }
        public bool hasLevel { get { return _hasLevel; } set { _hasLevel = value; } }
        public double level { get { return _level; } set { _level = value; } }
        public SOLNOTECRange levelRange { get { return _levelRange; } set { _levelRange = value; } }
        public List<string> supportedAutoFocusModes { get { return _supportedAutoFocusModes; } set { _supportedAutoFocusModes = value; } }
        public bool hasCloser { get { return _hasCloser; } set { _hasCloser = value; } }
        public bool hasDisableAutoAdjust { get { return _hasDisableAutoAdjust; } set { _hasDisableAutoAdjust = value; } }
        public bool hasEnableAutoAdjust { get { return _hasEnableAutoAdjust; } set { _hasEnableAutoAdjust = value; } }
        public bool hasFarther { get { return _hasFarther; } set { _hasFarther = value; } }
        public bool hasSetAutoFocusMode { get { return _hasSetAutoFocusMode; } set { _hasSetAutoFocusMode = value; } }
        public bool hasSetAutoFocusSensitivity { get { return _hasSetAutoFocusSensitivity; } set { _hasSetAutoFocusSensitivity = value; } }
        public bool hasSetLevel { get { return _hasSetLevel; } set { _hasSetLevel = value; } }
        public bool hasTrigger { get { return _hasTrigger; } set { _hasTrigger = value; } }
    }
}
