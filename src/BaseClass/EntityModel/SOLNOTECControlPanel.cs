/*
 * Holds the panel-lock state of an entity tagged controlPanel: one boolean isPanelLocked, two
 * parameterless callbacks and three has flags. The has flags start true and isPanelLocked starts
 * false, and no property touches any field but its own.
 */
using System;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("controlPanel")]
    public class SOLNOTECControlPanel
    {
        /// <summary>
        /// Both callbacks are null until assigned.
        /// </summary>
        public Action onDisablePanelLock;
        public Action onEnablePanelLock;

        private bool _hasIsPanelLocked = true;
        private bool _isPanelLocked;

        private bool _hasDisablePanelLock = true;
        private bool _hasEnablePanelLock = true;

        public bool hasIsPanelLocked
        {
            get { return _hasIsPanelLocked; }
            set { _hasIsPanelLocked = value; }
        }

        public bool isPanelLocked
        {
            get { return _isPanelLocked; }
            set { _isPanelLocked = value; }
        }

        public bool hasDisablePanelLock
        {
            get { return _hasDisablePanelLock; }
            set { _hasDisablePanelLock = value; }
        }

        public bool hasEnablePanelLock
        {
            get { return _hasEnablePanelLock; }
            set { _hasEnablePanelLock = value; }
        }
    }
}
