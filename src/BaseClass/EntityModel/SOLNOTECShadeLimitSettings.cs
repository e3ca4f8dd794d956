/*
 * Combines three readable states with eight commands. The states are whether the close and open
 * limits are set, and the open direction. Each state is a has-flag plus a value, and each command
 * is a has-flag plus an Action field. Only onSetOpenDirection takes an argument. The class runs
 * none of the commands itself: handlers are assigned from outside, and invoking an unassigned one
 * throws.
 */
using System;
using SOLNOTEC.Utilities;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("shadeLimitSettings")]
    public partial class SOLNOTECShadeLimitSettings
    {
        bool _hasIsCloseLimitSet = true;
        public bool hasIsCloseLimitSet { get { return this._hasIsCloseLimitSet; } set { this._hasIsCloseLimitSet = value; } }

        /// <summary>
        /// Starts false, so a fresh instance reports the close limit as unset until something
        /// writes it.
        /// </summary>
        bool _isCloseLimitSet;
        public bool isCloseLimitSet { get { return this._isCloseLimitSet; } set { this._isCloseLimitSet = value; } }

        bool _hasIsOpenLimitSet = true;
        public bool hasIsOpenLimitSet { get { return this._hasIsOpenLimitSet; } set { this._hasIsOpenLimitSet = value; } }

        bool _isOpenLimitSet;
        public bool isOpenLimitSet { get { return this._isOpenLimitSet; } set { this._isOpenLimitSet = value; } }

        bool _hasOpenDirection = true;
        public bool hasOpenDirection { get { return this._hasOpenDirection; } set { this._hasOpenDirection = value; } }

        /// <summary>
        /// Has no initializer, so it starts as default(SOLNOTECShadeLimitSettingsDirection).
        /// </summary>
        SOLNOTECShadeLimitSettingsDirection _openDirection;
        public SOLNOTECShadeLimitSettingsDirection openDirection { get { return this._openDirection; } set { this._openDirection = value; } }

        /// <summary>
        /// From here on, the has-flags describe commands and have no value field. Each one matches
        /// by name an on-callback declared at the end of the class; for example, hasClearCloseLimit
        /// goes with onClearCloseLimit.
        /// </summary>
        bool _hasClearCloseLimit = true;
        public bool hasClearCloseLimit { get { return this._hasClearCloseLimit; } set { this._hasClearCloseLimit = value; } }

        bool _hasClearOpenLimit = true;
        public bool hasClearOpenLimit { get { return this._hasClearOpenLimit; } set { this._hasClearOpenLimit = value; } }

        bool _hasCloseIgnoringLimit = true;
        public bool hasCloseIgnoringLimit { get { return this._hasCloseIgnoringLimit; } set { this._hasCloseIgnoringLimit = value; } }

        bool _hasOpenIgnoringLimit = true;
        public bool hasOpenIgnoringLimit { get { return this._hasOpenIgnoringLimit; } set { this._hasOpenIgnoringLimit = value; } }

        bool _hasSetCloseLimit = true;
        public bool hasSetCloseLimit { get { return this._hasSetCloseLimit; } set { this._hasSetCloseLimit = value; } }

        bool _hasSetOpenDirection = true;
        public bool hasSetOpenDirection { get { return this._hasSetOpenDirection; } set { this._hasSetOpenDirection = value; } }

        bool _hasSetOpenLimit = true;
        public bool hasSetOpenLimit { get { return this._hasSetOpenLimit; } set { this._hasSetOpenLimit = value; } }

        bool _hasStopLimit = true;
        public bool hasStopLimit { get { return this._hasStopLimit; } set { this._hasStopLimit = value; } }
        public Action onClearCloseLimit;
        public Action onClearOpenLimit;
        public Action onCloseIgnoringLimit;
        public Action onOpenIgnoringLimit;
        public Action onSetCloseLimit;
        /// <summary>
        /// The only command here that takes a parameter. The handler receives the requested
        /// direction, of the same type as openDirection, but nothing in this class copies it into
        /// openDirection.
        /// </summary>
        public Action<SOLNOTECShadeLimitSettingsDirection> onSetOpenDirection;
        public Action onSetOpenLimit;
        public Action onStopLimit;
    }
}
