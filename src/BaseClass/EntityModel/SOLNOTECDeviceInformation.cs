/*
 * Holds descriptive data of an entity tagged deviceInformation: manufacturer, model, serial
 * number, firmware version and UX category as strings, two string lists, and a string-to-string
 * map of component versions. There are no callbacks, and every value sits beside a has flag that
 * starts true. Each property just returns or replaces its field, so a caller that assigns null to
 * a string, list or map gets null back.
 */
namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("deviceInformation")]
    public class SOLNOTECDeviceInformation
    {
        private bool _hasAdditionalProperties = true;
        /// <summary>
        /// The two lists start empty, so reading them before any assignment yields zero entries
        /// rather than null. The getter hands out the same list instance, so adding to it changes
        /// this object's state.
        /// </summary>
        private System.Collections.Generic.List<string> _additionalProperties = new System.Collections.Generic.List<string>();

        private bool _hasAdditionalUxCategories = true;
        private System.Collections.Generic.List<string> _additionalUxCategories = new System.Collections.Generic.List<string>();

        private bool _hasFirmwareVersion = true;
        /// <summary>
        /// String values start as string.Empty rather than null, and their has flags start true, so
        /// a fresh object reports every field as present and empty.
        /// </summary>
        private string _firmwareVersion = string.Empty;

        private bool _hasManufacturer = true;
        private string _manufacturer = string.Empty;

        private bool _hasModel = true;
        private string _model = string.Empty;

        private bool _hasSerialNumber = true;
        private string _serialNumber = string.Empty;

        private bool _hasSystemComponentVersions = true;
        /// <summary>
        /// The map starts empty. Assigning the same key twice through the indexer overwrites the
        /// entry, while Dictionary.Add with a duplicate key throws ArgumentException.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> _systemComponentVersions = new System.Collections.Generic.Dictionary<string, string>();

        /// <summary>
        /// uxCategory is a single string kept separate from additionalUxCategories, and nothing
        /// stops the two from overlapping.
        /// </summary>
        private bool _hasUxCategory = true;
        private string _uxCategory = string.Empty;

        public bool hasAdditionalProperties
        {
            get { return _hasAdditionalProperties; }
            set { _hasAdditionalProperties = value; }
        }

        public System.Collections.Generic.List<string> additionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }

        public bool hasAdditionalUxCategories
        {
            get { return _hasAdditionalUxCategories; }
            set { _hasAdditionalUxCategories = value; }
        }

        public System.Collections.Generic.List<string> additionalUxCategories
        {
            get { return _additionalUxCategories; }
            set { _additionalUxCategories = value; }
        }

        public bool hasFirmwareVersion
        {
            get { return _hasFirmwareVersion; }
            set { _hasFirmwareVersion = value; }
        }

        public string firmwareVersion
        {
            get { return _firmwareVersion; }
            set { _firmwareVersion = value; }
        }

        public bool hasManufacturer
        {
            get { return _hasManufacturer; }
            set { _hasManufacturer = value; }
        }

        public string manufacturer
        {
            get { return _manufacturer; }
            set { _manufacturer = value; }
        }

        public bool hasModel
        {
            get { return _hasModel; }
            set { _hasModel = value; }
        }

        public string model
        {
            get { return _model; }
            set { _model = value; }
        }

        public bool hasSerialNumber
        {
            get { return _hasSerialNumber; }
            set { _hasSerialNumber = value; }
        }

        public string serialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }

        public bool hasSystemComponentVersions
        {
            get { return _hasSystemComponentVersions; }
            set { _hasSystemComponentVersions = value; }
        }

        public System.Collections.Generic.Dictionary<string, string> systemComponentVersions
        {
            get { return _systemComponentVersions; }
            set { _systemComponentVersions = value; }
        }

        public bool hasUxCategory
        {
            get { return _hasUxCategory; }
            set { _hasUxCategory = value; }
        }

        public string uxCategory
        {
            get { return _uxCategory; }
            set { _uxCategory = value; }
        }
    }
}
