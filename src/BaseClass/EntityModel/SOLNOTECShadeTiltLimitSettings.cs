/*
 * Tracks whether an upper tilt limit is set and carries five commands: clear or set the upper
 * limit, start tilting down or up, and stop tilting. Each command is a has-flag plus a
 * parameterless Action. Only the upper limit has state here; the class has no lower-limit
 * counterpart.
 */
using System;
using SOLNOTEC.Utilities;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("shadeTiltLimitSettings")]
    public partial class SOLNOTECShadeTiltLimitSettings
    {
        bool _hasIsUpperLimitSet = true;
        public bool hasIsUpperLimitSet { get { return this._hasIsUpperLimitSet; } set { this._hasIsUpperLimitSet = value; } }

        bool _isUpperLimitSet;
        public bool isUpperLimitSet { get { return this._isUpperLimitSet; } set { this._isUpperLimitSet = value; } }

        bool _hasClearUpperLimit = true;
        public bool hasClearUpperLimit { get { return this._hasClearUpperLimit; } set { this._hasClearUpperLimit = value; } }

        bool _hasSetUpperLimit = true;
        public bool hasSetUpperLimit { get { return this._hasSetUpperLimit; } set { this._hasSetUpperLimit = value; } }

        bool _hasStartTiltDown = true;
        public bool hasStartTiltDown { get { return this._hasStartTiltDown; } set { this._hasStartTiltDown = value; } }

        bool _hasStartTiltUp = true;
        public bool hasStartTiltUp { get { return this._hasStartTiltUp; } set { this._hasStartTiltUp = value; } }

        bool _hasStopTilt = true;
        public bool hasStopTilt { get { return this._hasStopTilt; } set { this._hasStopTilt = value; } }
        /// <summary>
        /// Running these callbacks does not change isUpperLimitSet. Whatever handles them has to
        /// write that property itself.
        /// </summary>
        public Action onClearUpperLimit;
        public Action onSetUpperLimit;
        public Action onStartTiltDown;
        public Action onStartTiltUp;
        public Action onStopTilt;
    }
}
