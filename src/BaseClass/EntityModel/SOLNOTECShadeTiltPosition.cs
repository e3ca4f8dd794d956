/*
 * Models a shade's lift position and tilt. It has seven readable states, two range objects and
 * eleven commands. Each state is a has-flag plus a value, and each command is a has-flag plus an
 * Action; setPosition and setTiltAmount pass a double to their handlers. Nothing here checks
 * position or tiltAmount against their ranges, or keeps isFullyOpen and isFullyClosed in step with
 * position. Whoever writes these fields must keep them consistent.
 */
using System;
using SOLNOTEC.Utilities;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("shadeTiltPosition")]
    public partial class SOLNOTECShadeTiltPosition
    {
        bool _hasFullyOpenTiltAmount = true;
        public bool hasFullyOpenTiltAmount { get { return this._hasFullyOpenTiltAmount; } set { this._hasFullyOpenTiltAmount = value; } }

        /// <summary>
        /// Starts at 0.0. It is stored apart from tiltAmount and tiltAmountRange, so nothing here
        /// keeps it inside that range.
        /// </summary>
        double _fullyOpenTiltAmount;
        public double fullyOpenTiltAmount { get { return this._fullyOpenTiltAmount; } set { this._fullyOpenTiltAmount = value; } }

        bool _hasIsFullyClosed = true;
        public bool hasIsFullyClosed { get { return this._hasIsFullyClosed; } set { this._hasIsFullyClosed = value; } }

        bool _isFullyClosed;
        public bool isFullyClosed { get { return this._isFullyClosed; } set { this._isFullyClosed = value; } }

        bool _hasIsFullyOpen = true;
        public bool hasIsFullyOpen { get { return this._hasIsFullyOpen; } set { this._hasIsFullyOpen = value; } }

        bool _isFullyOpen;
        public bool isFullyOpen { get { return this._isFullyOpen; } set { this._isFullyOpen = value; } }

        bool _hasLevelTransition = true;
        public bool hasLevelTransition { get { return this._hasLevelTransition; } set { this._hasLevelTransition = value; } }

        /// <summary>
        /// Has no initializer, so it starts as default(SOLNOTECLevelTransition), unlike the two
        /// SOLNOTECRange fields, which are constructed eagerly.
        /// </summary>
        SOLNOTECLevelTransition _levelTransition;
        public SOLNOTECLevelTransition levelTransition { get { return this._levelTransition; } set { this._levelTransition = value; } }

        bool _hasPosition = true;
        public bool hasPosition { get { return this._hasPosition; } set { this._hasPosition = value; } }

        double _position;
        public double position { get { return this._position; } set { this._position = value; } }

        /// <summary>
        /// Unlike the scalar values, this range has no has-flag and is created when the object is
        /// built. It is therefore never null on a new instance, though the setter still accepts
        /// null.
        /// </summary>
        SOLNOTECRange _positionRange = new SOLNOTECRange();
        public SOLNOTECRange positionRange { get { return this._positionRange; } set { this._positionRange = value; } }

        bool _hasSupportsTiltAtAnyPosition = true;
        public bool hasSupportsTiltAtAnyPosition { get { return this._hasSupportsTiltAtAnyPosition; } set { this._hasSupportsTiltAtAnyPosition = value; } }

        bool _supportsTiltAtAnyPosition;
        public bool supportsTiltAtAnyPosition { get { return this._supportsTiltAtAnyPosition; } set { this._supportsTiltAtAnyPosition = value; } }

        bool _hasTiltAmount = true;
        public bool hasTiltAmount { get { return this._hasTiltAmount; } set { this._hasTiltAmount = value; } }

        double _tiltAmount;
        public double tiltAmount { get { return this._tiltAmount; } set { this._tiltAmount = value; } }

        /// <summary>
        /// Follows the same rule as positionRange: it is created eagerly, has no has-flag, and is
        /// not used to check tiltAmount.
        /// </summary>
        SOLNOTECRange _tiltAmountRange = new SOLNOTECRange();
        public SOLNOTECRange tiltAmountRange { get { return this._tiltAmountRange; } set { this._tiltAmountRange = value; } }

        bool _hasClose = true;
        public bool hasClose { get { return this._hasClose; } set { this._hasClose = value; } }

        bool _hasJogClosed = true;
        public bool hasJogClosed { get { return this._hasJogClosed; } set { this._hasJogClosed = value; } }

        bool _hasJogDown = true;
        public bool hasJogDown { get { return this._hasJogDown; } set { this._hasJogDown = value; } }

        bool _hasJogOpen = true;
        public bool hasJogOpen { get { return this._hasJogOpen; } set { this._hasJogOpen = value; } }

        bool _hasJogUp = true;
        public bool hasJogUp { get { return this._hasJogUp; } set { this._hasJogUp = value; } }

        bool _hasOpen = true;
        public bool hasOpen { get { return this._hasOpen; } set { this._hasOpen = value; } }

        bool _hasSetPosition = true;
        public bool hasSetPosition { get { return this._hasSetPosition; } set { this._hasSetPosition = value; } }

        bool _hasSetTiltAmount = true;
        public bool hasSetTiltAmount { get { return this._hasSetTiltAmount; } set { this._hasSetTiltAmount = value; } }

        bool _hasStop = true;
        public bool hasStop { get { return this._hasStop; } set { this._hasStop = value; } }

        bool _hasTiltDown = true;
        public bool hasTiltDown { get { return this._hasTiltDown; } set { this._hasTiltDown = value; } }

        bool _hasTiltUp = true;
        public bool hasTiltUp { get { return this._hasTiltUp; } set { this._hasTiltUp = value; } }
        /// <summary>
        /// The callbacks follow the same order as their has-flags above, and each stays null until
        /// assigned.
        /// </summary>
        public Action onClose;
        public Action onJogClosed;
        public Action onJogDown;
        public Action onJogOpen;
        public Action onJogUp;
        public Action onOpen;
        /// <summary>
        /// The handler gets the raw number. For example, 150 is passed through unchanged even if
        /// positionRange would exclude it, because this class does no clamping and does not update
        /// position.
        /// </summary>
        public Action<double> onSetPosition;
        public Action<double> onSetTiltAmount;
        public Action onStop;
        public Action onTiltDown;
        public Action onTiltUp;
    }
}
