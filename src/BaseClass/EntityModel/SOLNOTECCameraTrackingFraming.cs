/*
 * Holds the state of an entity tagged cameraTrackingFraming: an active profile name, a dictionary
 * of modes keyed by string, an enabled flag and a list of supported profiles, plus four callbacks.
 * Properties read and write their fields directly. Nothing checks that activeProfile appears in
 * supportedProfiles, or that the keys of allModes match each mode's Name.
 */
using System;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("cameraTrackingFraming")]
    public partial class SOLNOTECCameraTrackingFraming
    {
        public Action onDisable;
        public Action onEnable;
        /// <summary>
        /// onSetProfile receives one profile string. onSetModes receives a map from string to bool,
        /// not the SOLNOTECCameraTrackingFramingMode objects held in allModes, so the two have
        /// different shapes.
        /// </summary>
        public Action<string> onSetProfile;
        public Action<System.Collections.Generic.Dictionary<string, bool>> onSetModes;

        private bool _hasActiveProfile = true;
        private string _activeProfile = string.Empty;

        private bool _hasAllModes = true;
        /// <summary>
        /// Starts as an empty dictionary. The setter replaces the whole reference and accepts null,
        /// after which readers of allModes get null instead of an empty map.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, SOLNOTECCameraTrackingFramingMode> _allModes = new System.Collections.Generic.Dictionary<string, SOLNOTECCameraTrackingFramingMode>();

        private bool _hasIsEnabled = true;
        private bool _isEnabled;

        /// <summary>
        /// Unlike the other values, supportedProfiles has no has flag. Like allModes, its setter
        /// swaps in whatever list is given, including null.
        /// </summary>
        private System.Collections.Generic.List<string> _supportedProfiles = new System.Collections.Generic.List<string>();

        private bool _hasDisable = true;
        private bool _hasEnable = true;
        private bool _hasSetModes = true;
        private bool _hasSetProfile = true;

        public bool hasActiveProfile
        {
            get { return _hasActiveProfile; }
            set { _hasActiveProfile = value; }
        }

        public string activeProfile
        {
            get { return _activeProfile; }
            set { _activeProfile = value; }
        }

        public bool hasAllModes
        {
            get { return _hasAllModes; }
            set { _hasAllModes = value; }
        }

        public System.Collections.Generic.Dictionary<string, SOLNOTECCameraTrackingFramingMode> allModes
        {
            get { return _allModes; }
            set { _allModes = value; }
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

        public System.Collections.Generic.List<string> supportedProfiles
        {
            get { return _supportedProfiles; }
            set { _supportedProfiles = value; }
        }

        public bool hasDisable
        {
            get { return _hasDisable; }
            set { _hasDisable = value; }
        }

        public bool hasEnable
        {
            get { return _hasEnable; }
            set { _hasEnable = value; }
        }

        public bool hasSetModes
        {
            get { return _hasSetModes; }
            set { _hasSetModes = value; }
        }

        public bool hasSetProfile
        {
            get { return _hasSetProfile; }
            set { _hasSetProfile = value; }
        }
    }
}
