/*
 * Only constants are declared here, so the compiler copies each value into the code that uses it,
 * and an assembly that reads one must be rebuilt to see a change. The values set the identity the
 * extension reports, the names and texts of its configuration items, and the format strings of its
 * log messages.
 */
namespace SOLNOTEC.SDK.Jandy.iAqualink
{
    /// <summary>
    /// The strings of the Jandy iAqualink extension (Extension.cs): names, labels and hints of its
    /// configuration items, its device identity and its log texts. It lives in this namespace
    /// because from here the simple name Definitions would otherwise bind to the namespace
    /// SOLNOTEC.SDK.Definitions.
    /// </summary>
    public static class Definitions
    {
        // identity
        public const string namespaceExtension = "SOLNOTEC.SDK.Jandy.iAqualink";
        /// <summary>
        /// Unlike namespaceExtension, this key has no SDK segment.
        /// </summary>
        public const string licenseKey = "SOLNOTEC.Jandy.iAqualink";
        public const string nameiAqualink = "iAqualink";
        public const string manufacturer = "Jandy";
        public const string model = "iAqualink";
        public const string url = "";
        public const string icon = "pool";

        // configuration items
        public const string nameServer = "server";
        /// <summary>
        /// Each configuration item has three constants: name is its identifier, and label and hint
        /// are the texts shown with it.
        /// </summary>
        public const string labelServer = "iAqualink Server";
        public const string hintServer = "Base URL of the iAqualink web service.";
        public const string nameApikey = "apikey";
        public const string labelApikey = "API Key";
        public const string hintApikey = "The API key for the iAqualink web service.";
        public const string nameDeviceId = "deviceId";
        public const string labelDeviceId = "Device Serial Number";
        public const string hintDeviceId = "Serial number of the controller; empty takes the account's first device.";
        public const string nameEmail = "email";
        public const string labelEmail = "Account Email";
        public const string hintEmail = "Development only: the account's email, sent with the PIN as proof.";
        public const string namePin = "pin";
        public const string labelPin = "Account PIN";
        public const string hintPin = "Development only: the PIN sent with the email as proof.";
        /// <summary>
        /// A format string with two placeholders joined by a colon: string.Format(proofiAqualink,
        /// "a", "b") gives "a:b".
        /// </summary>
        public const string proofiAqualink = "{0}:{1}";       // email, code
        /// <summary>
        /// A single control character, U+001F, used as a delimiter; ordinary typed text rarely
        /// contains it.
        /// </summary>
        public const string textDelimiter = "\u001F";
        /// <summary>
        /// The identifier of a configuration step.
        /// </summary>
        public const string stepWizardPromptPin = "stepWizardPromptPin";

        // log texts
        public const string textDebug = "{0}: created, testing {1}, native pool {2}";
        /// <summary>
        /// These are composite format strings, and string.Format throws a FormatException if it
        /// gets fewer arguments than the highest placeholder needs; textUpdate, for example, needs
        /// four: a name, then the loaded, online and licensed values.
        /// </summary>
        public const string textDebugging = "{0}: debugging {1}";
        public const string textLicenseState = "{0}: licensed {1}";
        public const string textUpdate = "{0}: update, loaded {1}, online {2}, licensed {3}";
        public const string textApplyConfigItems = "{0}: applying configuration, action {1}, step {2}";
        /// <summary>
        /// Texts without placeholders name the method a log entry or exception comes from.
        /// </summary>
        public const string textExceptionExtension = "Extension()";
        public const string textApplyConfigurationExceptionExtension = "Extension.ApplyConfigurationItems()";
        public const string textDispose = "Extension.Dispose()";
        public const string textaddingAttributes = "Extension.addAttributes()";
        public const string textLoadingAttributes = "Extension.loadAttributes()";
        public const string textiAqualink = "Extension.loadAttributes(): server and API key required";
        public const string textExtensionApplied = "Extension.ApplyConfigurationItems(): applied";
        public const string textInitializingExtension = "Extension.onInitialize()";
        public const string textUpdateExtension = "Extension.onUpdate()";
        /// <summary>
        /// The trailing space separates this prefix from the message appended after it.
        /// </summary>
        public const string textErrorExtension = "Extension error: ";
        public const string textInvalidLogin = "Extension: invalid login, check the API key";
    }
}
