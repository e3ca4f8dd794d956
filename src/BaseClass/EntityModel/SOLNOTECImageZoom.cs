/*
 * Holds zoom state for an image source (field of view, level, mode, speed range and supported
 * modes) together with callbacks that carry out zoom commands. Values and commands each have a
 * has-flag that starts true, and every property is a bare get/set over its field.
 */
using System;
using System.Collections.Generic;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("imageZoom")]
    public partial class SOLNOTECImageZoom
    {
        /// <summary>
        /// In and Out take a command function and an optional double, while SetFieldOfView and
        /// SetLevel take a target double and an optional double. Each stays null until assigned, so
        /// invokers must test for null first.
        /// </summary>
        public Action<SOLNOTECCommandFunction, double?> onIn;
        public Action<SOLNOTECCommandFunction, double?> onOut;
        public Action<double, double?> onSetFieldOfView;
        public Action<double, double?> onSetLevel;
        public Action<SOLNOTECImageZoomZoomMode> onSetMode;

        private bool _hasFieldOfView = true;
        private double _fieldOfView;
        private SOLNOTECRange _fieldOfViewRange = new SOLNOTECRange() { };
        private bool _hasLevel = true;
        private double _level;
        private SOLNOTECRange _levelRange = new SOLNOTECRange(){};
        private bool _hasMode = true;
        private SOLNOTECImageZoomZoomMode _mode;
        /// <summary>
        /// Like the other ranges, speedRange has no has-flag; unlike them, it has no matching value
        /// field.
        /// </summary>
        private SOLNOTECRange _speedRange = new SOLNOTECRange(){};
        private bool _hasSupportedModes = true;
        /// <summary>
        /// Starts empty, and mode keeps its type's default value even if that value is not in this
        /// list, because the setter performs no membership check.
        /// </summary>
        private List<SOLNOTECImageZoomZoomMode> _supportedModes = new List<SOLNOTECImageZoomZoomMode> { };

        private bool _hasIn = true;
        private bool _hasOut = true;
        private bool _hasSetFieldOfView = true;
        private bool _hasSetLevel = true;
        private bool _hasSetMode = true;

        public bool hasFieldOfView { get { return _hasFieldOfView; } set { _hasFieldOfView = value; } }
        public double fieldOfView { get { return _fieldOfView; } set { _fieldOfView = value; } }
        public SOLNOTECRange fieldOfViewRange { get { return _fieldOfViewRange; } set { _fieldOfViewRange = value; } }
        public bool hasLevel { get { return _hasLevel; } set { _hasLevel = value; } }
        public double level { get { return _level; } set { _level = value; } }
        public SOLNOTECRange levelRange { get { return _levelRange; } set { _levelRange = value; } }
        public bool hasMode { get { return _hasMode; } set { _hasMode = value; } }
        public SOLNOTECImageZoomZoomMode mode { get { return _mode; } set { _mode = value; } }
        public SOLNOTECRange speedRange { get { return _speedRange; } set { _speedRange = value; } }
        public bool hasSupportedModes { get { return _hasSupportedModes; } set { _hasSupportedModes = value; } }
        public List<SOLNOTECImageZoomZoomMode> supportedModes { get { return _supportedModes; } set { _supportedModes = value; } }
        public bool hasIn { get { return _hasIn; } set { _hasIn = value; } }
        public bool hasOut { get { return _hasOut; } set { _hasOut = value; } }
        public bool hasSetFieldOfView { get { return _hasSetFieldOfView; } set { _hasSetFieldOfView = value; } }
        public bool hasSetLevel { get { return _hasSetLevel; } set { _hasSetLevel = value; } }
        public bool hasSetMode { get { return _hasSetMode; } set { _hasSetMode = value; } }

    }
}
