/*
 * Describes one error entry tagged errorIndicator:DeviceErrorCode, with Code and Message strings
 * that both start empty. Severity is a SOLNOTECErrorIndicatorDeviceErrorCodeSeverity that starts
 * at the enum's zero value. The entry carries no has flags, so every field is always present.
 */
namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("errorIndicator:DeviceErrorCode")]
    public class SOLNOTECErrorIndicatorDeviceErrorCode
    {
        private string _code = string.Empty;
        private string _message = string.Empty;
        private SOLNOTECErrorIndicatorDeviceErrorCodeSeverity _severity;

        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        public SOLNOTECErrorIndicatorDeviceErrorCodeSeverity Severity
        {
            get { return _severity; }
            set { _severity = value; }
        }
    }
}
