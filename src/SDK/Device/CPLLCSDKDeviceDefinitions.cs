/*
 * The names the device pages publish on their owner (properties, attribute keys, commands) and the
 * fixed texts they show or log. The first commit names these holders but does not hold them.
 */
namespace SOLNOTEC.SDK.Device
{
    /// <summary>
    /// The page properties a page writes that its owner's Base does not create.
    /// </summary>
    internal static class CPLLCSDKDeviceProperties
    {
        internal static void establish(ICPLLCOwner owner, params string[] names)
        {
            foreach (string name in names)
            {
                if (!owner.Properties.ContainsKey(name))
                {
                    owner.Properties[name] = new SOLNOTECProperty<string>(owner, name);
                }
            }
        }
    }

    internal static class SOLNOTECLibrary
    {
        public const string libraryName = "SOLNOTEC.SDK.";
    }

    /// <summary>
    /// The button list's property and attribute names.
    /// </summary>
    public static class Keys
    {
        public static class Property
        {
            public const string LICENSE = "ListLicensed";
            public const string UI_ICON = "ListIcon";
            public const string UI_NAME = "ListName";
            public const string UI_LABEL = "ListLabel";
            public const string UI_TITLE = "ListTitle";
            public const string UI_DRIVER = "ListDriver";
            public const string UI_VISIBLE = "ListVisible";
        }

        public static class Attribute
        {
            public const string UI_ICON = "ListTileIcon";
            public const string UI_LABEL = "ListTileLabel";
        }
    }

    /// <summary>
    /// The relay list's property names.
    /// </summary>
    public static class SOLNOTECOwnerProperty
    {
        public const string LICENSESTATE = "RelaysLicensed";
        public const string ICON = "RelaysIcon";
        public const string VALUE = "RelaysValue";
        public const string LABEL = "RelaysLabel";
        public const string TITLE = "RelaysTitle";
        public const string CONTENT = "RelaysContent";
        public const string SPINNER = "RelaysSpinner";
    }

    /// <summary>
    /// The commands a relay list row sends (the names of its buttons).
    /// </summary>
    public static class IOCommand
    {
        public const string REQUEST_ON = "On";
        public const string REQUEST_OFF = "Off";
        public const string REQUEST_PRESS = "Press";
        public const string REQUEST_PULSE = "Pulse";
    }
}

namespace SOLNOTEC.SDK.Device.Commands
{
    public static class CPLLCSDK
    {
        /// <summary>
        /// The prefix of the button page's log lines
        /// </summary>
        public static string ua() => "CPLLCSDKDeviceButton ";
    }

    public static class CPLLCSDKDefinesUX
    {
        /// <summary>
        /// The footer the button page shows while it is disabled
        /// </summary>
        public const string UI_HTML_FOOTER = "Disabled";
    }
}
