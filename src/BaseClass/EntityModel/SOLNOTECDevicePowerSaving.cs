/*
 * Holds the power-saving state of an entity tagged devicePowerSaving: a current mode string, a
 * list of supported modes, and callbacks to set the mode, sleep and wake. mode starts empty and
 * the list starts with no entries. The class does not check mode against supportedModes, and
 * supportedModes, unlike mode, has no has flag.
 */
using System;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("devicePowerSaving")]
    public class SOLNOTECDevicePowerSaving
    {
        /// <summary>
        /// onSetMode passes the requested mode as a string, while onSleep and onWake take no
        /// argument.
        /// </summary>
        public Action<string> onSetMode;
        public Action onSleep;
        public Action onWake;

        private bool _hasMode = true;
        private string _mode = string.Empty;

        private System.Collections.Generic.List<string> _supportedModes = new System.Collections.Generic.List<string>();

        private bool _hasSetMode = true;
        private bool _hasSleep = true;
        private bool _hasWake = true;

        public bool hasMode
        {
            get { return _hasMode; }
            set { _hasMode = value; }
        }

        public string mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        public System.Collections.Generic.List<string> supportedModes
        {
            get { return _supportedModes; }
            set { _supportedModes = value; }
        }

        public bool hasSetMode
        {
            get { return _hasSetMode; }
            set { _hasSetMode = value; }
        }

        public bool hasSleep
        {
            get { return _hasSleep; }
            set { _hasSleep = value; }
        }

        public bool hasWake
        {
            get { return _hasWake; }
            set { _hasWake = value; }
        }
    }
}
