/*
 * Holds a label with a number and a text, tagged deviceComponentLabel. Both has flags start true,
 * number starts at 0 and text at the empty string. Either value can be set without affecting the
 * other value or either flag.
 */
namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("deviceComponentLabel")]
    public class SOLNOTECDeviceComponentLabel
    {
        private bool _hasNumber = true;
        private long _number;

        private bool _hasText = true;
        private string _text = string.Empty;

        public bool hasNumber
        {
            get { return _hasNumber; }
            set { _hasNumber = value; }
        }

        public long number
        {
            get { return _number; }
            set { _number = value; }
        }

        public bool hasText
        {
            get { return _hasText; }
            set { _hasText = value; }
        }

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }
    }
}
