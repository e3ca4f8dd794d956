/*
 * Holds two parameterless callbacks, onFactoryReset and onResetToDefaults, each paired with a has
 * flag that starts true. The class keeps no other state.
 */
using System;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("deviceConfiguration")]
    public class SOLNOTECDeviceConfiguration
    {
        public Action onFactoryReset;
        public Action onResetToDefaults;

        private bool _hasFactoryReset = true;
        private bool _hasResetToDefaults = true;

        public bool hasFactoryReset
        {
            get { return _hasFactoryReset; }
            set { _hasFactoryReset = value; }
        }

        public bool hasResetToDefaults
        {
            get { return _hasResetToDefaults; }
            set { _hasResetToDefaults = value; }
        }
    }
}
