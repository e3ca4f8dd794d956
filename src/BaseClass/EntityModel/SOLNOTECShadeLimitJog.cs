/*
 * Offers two limit-jog commands, close and open. Each is a has-flag starting true plus an Action
 * callback that stays null until a handler is assigned.
 */
using System;
using SOLNOTEC.Utilities;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("shadeLimitJog")]
    public partial class SOLNOTECShadeLimitJog
    {
        bool _hasClose = true;
        public bool hasClose { get { return this._hasClose; } set { this._hasClose = value; } }

        bool _hasOpen = true;
        public bool hasOpen { get { return this._hasOpen; } set { this._hasOpen = value; } }
        public Action onClose;
        public Action onOpen;
    }
}
