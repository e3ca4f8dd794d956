/*
 * Offers tilt-up and tilt-down jog commands. Each is a has-flag starting true beside an Action
 * callback that stays null until a handler is attached.
 */
using System;
using SOLNOTEC.Utilities;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("shadeTiltLimitJog")]
    public partial class SOLNOTECShadeTiltLimitJog
    {
        bool _hasTiltDown = true;
        public bool hasTiltDown { get { return this._hasTiltDown; } set { this._hasTiltDown = value; } }

        bool _hasTiltUp = true;
        public bool hasTiltUp { get { return this._hasTiltUp; } set { this._hasTiltUp = value; } }
        public Action onTiltDown;
        public Action onTiltUp;
    }
}
