/*
 * The shower page's names, texts and formats.
 */
namespace SOLNOTEC.SDK.Scope
{
    public static class Names
    {
        public const string Enable = "Enable";
        public const string Gauge = "Temperature Gauge";
        public const string Display = "Status";
        public const string Temperature = "Target Temperature";
    }

    public static class Strings
    {
        public const string on = "On";
        public const string off = "Off";
        public const string F = "°F";
        public const string C = "°C";
        /// <summary>
        /// off and Off are separate constants that differ only in case, and both hold "Off"; C#
        /// treats them as distinct members.
        /// </summary>
        public const string Off = "Off";
        public const string Adj = "Adjusting";
        public const string Ready = "Ready";
        public const string Wait = "Paused";
        public const string Unavailable = "Unavailable";
        public const string UnknownInterface = "Disabled";
        public const string DisplayOn = "shower";
        /// <summary>
        /// Names.Temperature and Strings.Temperature share a member name but hold different texts,
        /// so each use must be qualified by its class.
        /// </summary>
        public const string Temperature = "Temperature";
        public const string ShowerMode = "Shower ";
        public const string Comma = ", ";
        public const string DeviceShower = "CPLLCSDKDeviceShower";
        /// <summary>
        /// Ends in a space, so text appended directly stays apart from the class name.
        /// </summary>
        public const string ExceptionConstructing = "CPLLCSDKDeviceShower ";
        public const string AttributesUI1 = ": establish attributes";
        public const string AttributesUI2 = ": retrieve attributes";
        public const string EstablishUI = ": establish properties";
        public const string EstablishActions = ": establish actions";
        public const string EstablishEvents = ": establish events";
        public const string HandleInitialization = ": handle initialization";
        public const string UserInterface4 = ": disabled page";
        public const string UserInterfaceMain = ": tile ";
        public const string Update = ": update";
        public const string UpdateUIInitialization = ": initialize UI, title ";
        public const string UpdateUI = ": update UI";
        public const string Lock1 = ": PIN locked";
        public const string Unlock1 = ": PIN unlocked";
    }

    public static class Formats
    {
        public const string Space = " ";
        public const string SIU = "{0}{1}";
        public const string Fluke01 = "Preset {0}";
        /// <summary>
        /// {0:0} rounds to a whole number before the unit: 72.6 with "°F" gives "73°F".
        /// </summary>
        public const string Fluke21 = "{0:0}{1}";
        /// <summary>
        /// Two rounded values, each with a unit: 72.4, "°F", 100, "°F" gives "72°F / 100°F".
        /// </summary>
        public const string Fluke23 = "{0:0}{1} / {2:0}{3}";
        /// <summary>
        /// {1:00} pads to two digits: 5 and 7 give "5:07 left".
        /// </summary>
        public const string Fluke25 = "{0}:{1:00} left";
        public const string Fluke33 = "{0:0}{1}";
        /// <summary>
        /// A text, then a rounded value and unit: "Target", 40.2, "°C" gives "Target 40°C".
        /// </summary>
        public const string FluxxPlus3s = "{0} {1:0}{2}";
        /// <summary>
        /// Every log format here starts with "{0} {1}: ", so the first two arguments are joined by
        /// a space; Fluke13 with "a", "b", true gives "a b: enable/disable UI True".
        /// </summary>
        public const string Fluke05 = "{0} {1}: licence state {2}";
        public const string Fluke07 = "{0} {1}: link, testing {2}";
        public const string Fluke09 = "{0} {1}: establish attributes, testing {2}";
        public const string Fluke11 = "{0} {1}: mode {2} to {3}";
        public const string Fluke13 = "{0} {1}: enable/disable UI {2}";
        public const string Fluke14 = "{0} {1}: enable/disable {2}";
        /// <summary>
        /// Passed to String.Format it needs six arguments, or a FormatException is thrown.
        /// </summary>
        public const string Fluke15 = "{0} {1}: page, home {2}, room {3}, tile only {4}, PIN {5}";
        public const string Fluke22 = "{0} {1}: target {2}, device {3}";
        public const string Fluke24 = "{0} {1}: values, mode {2}, target {3}, presets {4}";
        public const string Fluke27 = "{0} {1}: update UI, error {2}, initializing {3}, licensed {4}, enabled {5}";
        public const string FluxPlusPlus5s = "{0} {1}: update, mode {2}, current {3}, target {4}, active {5}";
    }
}

namespace SOLNOTEC.Superset
{
    public static class Icon
    {
        /// <summary>
        /// Lives in SOLNOTEC.Superset, so code in SOLNOTEC.SDK.Scope must import or qualify it.
        /// </summary>
        public const string IconPower = "Power";
    }
}
