/*
 * Describes one tracking framing mode by Name with two flags, SupportsIsActive and IsActive, both
 * starting false. The flags are stored separately, so IsActive can be true while SupportsIsActive
 * is false.
 */
namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("cameraTrackingFraming:Mode")]
    public class SOLNOTECCameraTrackingFramingMode
    {
        private string _name = string.Empty;
        private bool _supportsIsActive;
        private bool _isActive;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public bool SupportsIsActive
        {
            get { return _supportsIsActive; }
            set { _supportsIsActive = value; }
        }

        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }
    }
}
