using SOLNOTEC.SDK.WebConfigurableMessage;

namespace SOLNOTEC.BaseClass.EntityModel
{
    /// <summary>
    /// Contextual Web Configuration data
    /// </summary>
    [SOLNOTECApi("webConfigurable")]
    public class SOLNOTECWebConfigurable
    {
        bool hasUrlValue = true;

        /// <summary>
        /// Set and get for Has URL
        /// </summary>
        public bool hasUrl
        {
            get { return hasUrlValue; }
            set { hasUrlValue = value; }
        }

        string urlValue = string.Empty;

        /// <summary>
        /// Set and get for URL
        /// </summary>
        public string url
        {
            get { return urlValue; }
            set { urlValue = value; }
        }
    }
}
