/*
 * Holds one string callback, onSendData, plus a hasSendData flag that starts true whether or not
 * the callback is ever assigned.
 */
using System;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("customCommand")]
    public class SOLNOTECCustomCommand
    {
        public Action<string> onSendData;

        private bool _hasSendData = true;

        public bool hasSendData
        {
            get { return _hasSendData; }
            set { _hasSendData = value; }
        }
    }
}
