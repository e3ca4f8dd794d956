/*
 * Describes automatic limit finding. It holds an isFindingLimits state with its has-flag, and a
 * find-limits command made of a has-flag plus the onFindLimits callback.
 */
using System;
using SOLNOTEC.Utilities;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("shadeLimitAutomaticAdjustment")]
    public partial class SOLNOTECShadeLimitAutomaticAdjustment
    {
        bool _hasIsFindingLimits = true;
        public bool hasIsFindingLimits { get { return this._hasIsFindingLimits; } set { this._hasIsFindingLimits = value; } }

        bool _isFindingLimits;
        public bool isFindingLimits { get { return this._isFindingLimits; } set { this._isFindingLimits = value; } }

        bool _hasFindLimits = true;
        public bool hasFindLimits { get { return this._hasFindLimits; } set { this._hasFindLimits = value; } }
        /// <summary>
        /// Null until a handler is assigned, and invoking it while null throws a
        /// NullReferenceException. Nothing in this class sets isFindingLimits when the command
        /// runs.
        /// </summary>
        public Action onFindLimits;
    }
}
