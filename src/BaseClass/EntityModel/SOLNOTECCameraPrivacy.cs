/*
 * Holds the state of an entity tagged with the key cameraPrivacy: two boolean values, four
 * parameterless callbacks, and a has flag for each value and each callback. All has flags start
 * true and both values start false. Each property only reads and writes its own backing field, so
 * no property checks or changes another.
 */
using System;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("cameraPrivacy")]
    public class SOLNOTECCameraPrivacy
    {
        /// <summary>
        /// These are public delegate fields and stay null until other code assigns them. Invoking
        /// one while it is null throws NullReferenceException, so an invoker should test it first
        /// or use ?.Invoke().
        /// </summary>
        public Action onDisable;
        public Action onDisableAutoMode;
        public Action onEnable;
        public Action onEnableAutoMode;

        /// <summary>
        /// Each has flag is independent of its value: setting hasIsAutoModeEnabled to false leaves
        /// isAutoModeEnabled as it was.
        /// </summary>
        private bool _hasIsAutoModeEnabled = true;
        private bool _isAutoModeEnabled;

        private bool _hasIsEnabled = true;
        private bool _isEnabled;

        private bool _hasDisable = true;
        private bool _hasDisableAutoMode = true;
        private bool _hasEnable = true;
        private bool _hasEnableAutoMode = true;

        public bool hasIsAutoModeEnabled
        {
            get { return _hasIsAutoModeEnabled; }
            set { _hasIsAutoModeEnabled = value; }
        }

        public bool isAutoModeEnabled
        {
            get { return _isAutoModeEnabled; }
            set { _isAutoModeEnabled = value; }
        }

        public bool hasIsEnabled
        {
            get { return _hasIsEnabled; }
            set { _hasIsEnabled = value; }
        }

        public bool isEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; }
        }

        public bool hasDisable
        {
            get { return _hasDisable; }
            set { _hasDisable = value; }
        }

        public bool hasDisableAutoMode
        {
            get { return _hasDisableAutoMode; }
            set { _hasDisableAutoMode = value; }
        }

        public bool hasEnable
        {
            get { return _hasEnable; }
            set { _hasEnable = value; }
        }

        public bool hasEnableAutoMode
        {
            get { return _hasEnableAutoMode; }
            set { _hasEnableAutoMode = value; }
        }
    }
}
