/*
 * Holds an icon's uri, type and list of categories as plain mutable state, tagged with an API name
 * by its attribute. A new instance starts with empty strings and an empty list, not nulls.
 */
using System.Collections.Generic;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("crestron:Icon")]
    public class SOLNOTECIcon
    {
        #region Local Variables
        private string _uri;
        private string _type;
        private List<SOLNOTECIconCategory> _categories;
        #endregion
        #region C-Tors & D-Tors
        public SOLNOTECIcon()
        {
            _uri = string.Empty;
            _type = string.Empty;
            // Categories begins as an empty list, so callers can add to it straight away, but the
            // setter can still replace it with null.
            _categories = new List<SOLNOTECIconCategory>();
        }
        #endregion
        #region Properties
        public string Uri
        {
            get { return _uri; }
            set { _uri = value; }
        }
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        public List<SOLNOTECIconCategory> Categories
        {
            get { return _categories; }
            set { _categories = value; }
        }
        #endregion
    }
}
