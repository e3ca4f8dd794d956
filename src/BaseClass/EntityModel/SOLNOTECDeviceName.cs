/*
 * Holds a device name string that starts empty, a hasName flag, and an onSetName callback that
 * takes the new name. The name setter only stores the value and does not invoke onSetName.
 */
using System;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("deviceName")]
    public class SOLNOTECDeviceName
    {
        public Action<string> onSetName;

        private bool _hasName = true;
        private string _name = string.Empty;

        private bool _hasSetName = true;

        public bool hasName
        {
            get { return _hasName; }
            set { _hasName = value; }
        }

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public bool hasSetName
        {
            get { return _hasSetName; }
            set { _hasSetName = value; }
        }
    }
}
