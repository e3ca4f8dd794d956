/*
 * Exposes whether auto-update is enabled, and two commands to enable or disable it. Each command
 * is a has-flag plus a parameterless Action.
 */
using System;
using SOLNOTEC.Utilities;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("softwareUpdate")]
    public class SOLNOTECSoftwareUpdate
    {
        bool _hasIsAutoUpdateEnabled = true;
        public bool hasIsAutoUpdateEnabled { get { return this._hasIsAutoUpdateEnabled; } set { this._hasIsAutoUpdateEnabled = value; } }

        bool _isAutoUpdateEnabled;
        public bool isAutoUpdateEnabled { get { return this._isAutoUpdateEnabled; } set { this._isAutoUpdateEnabled = value; } }

        bool _hasDisableAutoUpdate = true;
        public bool hasDisableAutoUpdate { get { return this._hasDisableAutoUpdate; } set { this._hasDisableAutoUpdate = value; } }

        bool _hasEnableAutoUpdate = true;
        public bool hasEnableAutoUpdate { get { return this._hasEnableAutoUpdate; } set { this._hasEnableAutoUpdate = value; } }
        /// <summary>
        /// Neither callback changes isAutoUpdateEnabled here. The handler or another writer has to
        /// update that state after acting.
        /// </summary>
        public Action onDisableAutoUpdate;
        public Action onEnableAutoUpdate;
    }
}
