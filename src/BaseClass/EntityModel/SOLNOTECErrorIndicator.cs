/*
 * Holds a list of SOLNOTECErrorIndicatorDeviceErrorCode entries and a hasErrorCodes flag, set on
 * construction to an empty list and true. The getter returns the live list, so callers that add
 * codes change this object directly.
 */
namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("errorIndicator")]
    public class SOLNOTECErrorIndicator
    {
        private bool _hasErrorCodes = true;
        private System.Collections.Generic.List<SOLNOTECErrorIndicatorDeviceErrorCode> _errorCodes = new System.Collections.Generic.List<SOLNOTECErrorIndicatorDeviceErrorCode>();

        public bool hasErrorCodes
        {
            get { return _hasErrorCodes; }
            set { _hasErrorCodes = value; }
        }

        public System.Collections.Generic.List<SOLNOTECErrorIndicatorDeviceErrorCode> errorCodes
        {
            get { return _errorCodes; }
            set { _errorCodes = value; }
        }
    }
}
