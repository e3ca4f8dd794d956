/*
 * The names the device pages publish on their owner (properties, attribute keys, commands) and the
 * fixed texts they show or log.
 */
namespace SOLNOTEC.SDK.Device
{
    /// <summary>
    /// The page properties a page writes that its owner's Base does not create.
    /// </summary>
    internal static class CPLLCSDKDeviceProperties
    {
        /// <summary>
        /// Adds a string property for each name the owner lacks and leaves existing ones and their
        /// values untouched, so repeated calls or duplicate names add nothing extra. With no names
        /// it does nothing. Example: establish(owner, "A", "B") when "A" exists adds only "B".
        /// </summary>
        internal static void establish(ICPLLCOwner owner, params string[] names)
        {
            foreach (string name in names)
            {
                if (!owner.Properties.ContainsKey(name))
                {
                    // The property is created from the owner and name alone; no value is set here.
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
        /// <summary>
        /// Public consts are copied into each calling assembly when that assembly is compiled, so a
        /// changed value reaches other assemblies only after they are rebuilt; the same holds for
        /// every public const class below. These strings serve as keys in the owner's Properties,
        /// so renaming one changes the key that is looked up.
        /// </summary>
        public static class Property
        {
            /// <summary>
            /// "List" starts every property name here, and "ListTile" starts the attribute names
            /// below, unlike the other pages' prefixes in this namespace (Relays, TriState,
            /// Weather).
            /// </summary>
            public const string LICENSE = "ListLicensed";
            public const string UI_ICON = "ListIcon";
            public const string UI_NAME = "ListName";
            public const string UI_LABEL = "ListLabel";
            public const string UI_TITLE = "ListTitle";
            public const string UI_DRIVER = "ListDriver";
            public const string UI_VISIBLE = "ListVisible";
        }

        /// <summary>
        /// Attribute keys stay apart from the property names above even where the ending matches,
        /// as with "ListIcon" and "ListTileIcon".
        /// </summary>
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
        /// <summary>
        /// Each value is at once a command name and a button name, so changing one changes both the
        /// button and what the row sends.
        /// </summary>
        public const string REQUEST_ON = "On";
        public const string REQUEST_OFF = "Off";
        public const string REQUEST_PRESS = "Press";
        public const string REQUEST_PULSE = "Pulse";
    }
    /// <summary>
    /// The tri-state page's property names.
    /// </summary>
    public static class CPLLCSDKProperties
    {
        /// <summary>
        /// The constant names do not always read like their values: kPropClearChoices is stored as
        /// "TriStateDisabled" and kPropTriStateGetFB as "TriStateLabel", so a search for a stored
        /// key must use the value.
        /// </summary>
        public const string kPropIsAvailable = "TriStateAvailable";
        public const string kPropUIEnabled = "TriStateUI";
        public const string kPropClearChoices = "TriStateDisabled";
        public const string kPropOpenCloseStop = "TriStateValue";
        public const string kPropStringFB = "TriStateFeedback";
        public const string kPropTriStateGetFB = "TriStateLabel";
        /// <summary>
        /// Differs from ApiProperties.CoverType ("CoverType"); the two are separate keys.
        /// </summary>
        public const string kPropCoverType = "TriStateCoverType";
    }

    public static class CPLLCSDKConstants
    {
        public const string kUIMainPageName = "main";
    }
    /// <summary>
    /// The climate page's entity name, property, action and parameter names and texts.
    /// </summary>
    public static class CPLLCSDKDevice
    {
        /// <summary>
        /// Being a method rather than a const, it is not copied into callers at compile time, so a
        /// changed name reaches them without a rebuild.
        /// </summary>
        public static string getEntityName() => "Climate";
    }

    /// <summary>
    /// Unlike the other pages' names, these have no shared prefix.
    /// </summary>
    public static class EntityProperty
    {
        public const string IsLicensed = "IsLicensed";
        public const string CPLLCUI = "ClimateUI";
        public const string ModalText = "ModalText";
        public const string Header = "Header";
        public const string Subheader = "Subheader";
        public const string Body = "Body";
        /// <summary>
        /// "Available" is the same text the cover page uses as the key of its availability
        /// property.
        /// </summary>
        public const string Available = "Available";
        public const string UserInterface = "UserInterface";
        public const string UserInterfaceMain = "UserInterfaceMain";
        public const string IconMain = "IconMain";
        public const string NameMain = "NameMain";
        public const string StatusMain = "StatusMain";
        public const string ValueMain = "ValueMain";
    }

    public static class ApiProperties
    {
        public const string CoverType = "CoverType";
        public const string RelayNames = "RelayNames";
    }

    public static class ApiActions
    {
        public const string RelayOnFor = "RelayOnFor";
        public const string RelayPulse = "RelayPulse";
        public const string ClearRelayTimers = "ClearRelayTimers";
    }

    public static class ApiParameters
    {
        /// <summary>
        /// RelayDeviceName "relay" and ApiParametersActions.RelayDeviceIndex "Relay" differ only in
        /// case, so any case-sensitive lookup treats them as two names.
        /// </summary>
        public const string RelayDeviceName = "relay";
        /// <summary>
        /// Same text as Keys.Property.UI_NAME.
        /// </summary>
        public const string ListName = "ListName";
    }

    public static class ApiParametersActions
    {
        public const string RelayDeviceIndex = "Relay";
        public const string RelayDeviceValue = "value";
    }

    /// <summary>
    /// Joined as UIPrefix + UIHVAC + UIPostfix, the labels give "Climate UI [hvac]"; UIHVAC and
    /// HVAC differ only in case.
    /// </summary>
    public static class Labels
    {
        public const string OutOfService = "Out of Service";
        public const string Disconnected = "Disconnected";
        public const string UIPrefix = "Climate UI [";
        public const string UIPostfix = "]";
        public const string UIHVAC = "hvac";
        public const string HVAC = "HVAC";
    }
    /// <summary>
    /// The weather page's configuration keys and the texts it shows.
    /// </summary>
    public static class Attribute
    {
        /// <summary>
        /// The IO_ values are configuration keys, while the values named with a leading underscore
        /// are texts for display.
        /// </summary>
        public const string IO_ENABLE = "Enable";
        public const string IO_CONTROLS = "Weather";
        public const string IO_CONTENT = "Weather Report";
        /// <summary>
        /// The scale prompt's help text; it matches isCelsius in CPLLCSDKDeviceSettings, which uses
        /// the device's own scale for any choice other than "Celsius" or "Fahrenheit".
        /// </summary>
        public const string ATTR_TEMPSCALE = "Default uses the scale of the weather station";
        public const string IO_LIGHTNING_DISTANCE = "lightningDistance";
        public const string IO_WIND_LIMIT = "windLimit";
        public const string IO_ALERT_SEVERITY = "alertSeverity";
        public const string IO_ALERT_EVENTS = "alertEvents";
        public const string IO_TEMP_HIGH = "tempHigh";
        public const string IO_TEMP_LOW = "tempLow";
        public const string IO_ELEVATION = "elevation";
        /// <summary>
        /// The stored key is "humidityHigh", not the constant's name; the three IO_USE_ keys below
        /// follow the same "...High" pattern.
        /// </summary>
        public const string IO_USE_HUMIDITY = "humidityHigh";
        public const string IO_USE_UV = "uvHigh";
        public const string IO_USE_RAIN_RATE = "rainRateHigh";
        public const string IO_USE_RAIN_TODAY = "rainTodayHigh";
        public const string _LightningDistance = "Lightning Distance";
        public const string _LightningInfo = "Strikes within this distance (km or mi) fire the lightning event; 0 for any";
        public const string _GustLimit = "Wind Gust Limit";
        public const string _WindLimitInfo = "Gust speed above which the wind event is active; 0 for none";
        public const string _AlertSeverity = "Alert Severity";
        public const string _AlertSeverityInfo = "The lowest severity that counts for the alert events";
        public const string _AlertEvents = "Alert Events";
        public const string _AlertEventsInfo = "More alert names, comma separated, each with its own event";
        public const string _TempHigh = "Temperature High Limit";
        public const string _TempLow = "Temperature Low Limit";
        public const string _TempInfo = "In the display scale; empty for none";
        public const string _Elevation = "Station Elevation";
        public const string _ElevationInfo = "In feet (metres with a metric display), for the pressure at sea level";
        public const string _UseHumidity = "Humidity High Limit";
        public const string _UseHumidityInfo = "Humidity above which the humidity high event is active; empty for none";
        public const string _UseUV = "UV High Limit";
        public const string _UseUVInfo = "UV index above which the UV event is active; empty for none";
        public const string _UseRainRate = "Rain Rate High Limit";
        /// <summary>
        /// This text and _UseRainTodayInfo end with "in " and a space and do not finish the
        /// sentence; _UseRainTodayInfo1 holds the "; empty for none" ending.
        /// </summary>
        public const string _UseRainRateInfo = "Rain rate above which the rain rate event is active, in ";
        public const string _UseRainToday = "Rain Today High Limit";
        public const string _UseRainTodayInfo = "Rain today above which the rain today event is active, in ";
        public const string _UseRainTodayInfo1 = "; empty for none";
        public const string _RainStarted = "Rain Started";
        public const string _RainStopped = "Rain Stopped";
        public const string _WindAbove = "Wind Above Limit";
        public const string _WindBelow = "Wind Below Limit";
        public const string _TempAboveHigh = "Temperature Above High";
        public const string _TempBelowHigh = "Temperature Below High";
        public const string _TempBelowLow = "Temperature Below Low";
        public const string _TempAboveLow = "Temperature Above Low";
        public const string _AlertActive = "Alert Active";
        public const string _AlertsEnded = "Alerts Ended";
        public const string _AlertIssued = "Alert Issued";
        /// <summary>
        /// The leading space lets it follow a severity word: "Severe" + " Alert" gives "Severe
        /// Alert", and with _AlertSeveritySuffixName it gives "Severe Alert Ended".
        /// </summary>
        public const string _AlertSeveritySuffix = " Alert";
        public const string _AlertSeveritySuffixName = " Alert Ended";
        /// <summary>
        /// This value and _SensorMovedInfo start with a space, unlike _LeakWet and _LeakDry, so
        /// "Basement" + " Wet" gives "Basement Wet".
        /// </summary>
        public const string _SensorMovedName = " Wet";
        public const string _SensorMovedInfo = " Dry";
        public const string _LeakWet = "Wet";
        public const string _LeakDry = "Dry";
        public const string _Lightning = "Lightning";
        public const string _AlertRain = "Raining";
        public const string _LabHumidity = "Humidity ";
        /// <summary>
        /// Spacing is built into the pieces: "Wind " + "10" + " km/h" + " gusts " + "15" + " km/h"
        /// gives "Wind 10 km/h gusts 15 km/h".
        /// </summary>
        public const string _LabWind = "Wind ";
        public const string _LabGusts = " gusts ";
        public const string _RangeInfoJoin = "  ";
        public const string _UseUnitSep = ", ";
        public const string _UseRangeSep = " / ";
        public const string _CalmWind = "Calm";
        public const string _UseInfoMark = "Alert: ";
        public const string _UseInfoLight = "Rain today ";
        public const string _UseInfoDrop = "Rain rate ";
        public const string _UseInfoMax = "/h";
        public const string _UseInfoSpeed = "Pressure ";
        public const string _UseInfoSun = "UV ";
        public const string _WxSolar = "Solar ";
        /// <summary>
        /// The superscript here and the degree signs in Protocol are non-ASCII, so the source must
        /// stay in an encoding the compiler reads as such, such as UTF-8.
        /// </summary>
        public const string _WxSolarUnits = "W/m²";
        public const string _WxLight = "Light ";
        public const string _WxLightUnits = "lx";
        public const string _NoLightning = "No lightning";
        public const string _Battery = "Battery";
        public const string _BatteryUnits = " V";
        public const string _HumidityUnits = "%";
        public const string _AirQualityUnits = "AQI";
        public const string _SuffixUpdated = "Updated ";
        public const string _NoForecast = "Today";
    }

    /// <summary>
    /// The weather page's property names, units and page names.
    /// </summary>
    public static class Protocol
    {
        public const string SIMPLSHARPOUT_LICENSE = "WeatherLicensed";
        public const string SRLOUT_UI_STATE = "WeatherUI";
        public const string SRLOUT_UI_CLCK = "WeatherLock";
        public const string IO_UI_ICON = "WeatherIcon";
        public const string IO_UI_NAME = "WeatherName";
        public const string IO_UI_FBCK = "WeatherFeedback";
        public const string IO_UI_ULOW = "WeatherStatus";
        public const string KLOCK_IMAGE = "Lock";
        public const string TRACK_IN = "Disabled";
        public const string z4 = "weather";
        /// <summary>
        /// The alert and sensor prefixes end with the same dot that eDelimDot holds.
        /// </summary>
        public const string eUiAlertPrefix = "alert.";
        public const string eUiSensorPrefix = "leak.";
        public const string eDelimDot = ".";
        /// <summary>
        /// Unit texts differ in leading spaces: "21" + "°C" gives "21°C" and "1013" + "hPa" gives
        /// "1013hPa", but "30" + " inHg" gives "30 inHg", as do the speed and distance units.
        /// </summary>
        public const string CELSIUS_SYMBOL = "°C";
        public const string FAHRENHEIT_SYMBOL = "°F";
        public const string KILOMETERS_PER_HOUR_CODE = " km/h";
        public const string MILES_PER_HOUR_CODE = " mph";
        public const string INCH = " in";
        public const string MILLIMETER = " mm";
        public const string KILOMETERS = " km";
        public const string MILES = " mi";
        public const string MILLIBAR = "mb";
        public const string HECTOPASCAL = "hPa";
        public const string INCHES_OF_MERCURY = " inHg";
    }

    /// <summary>
    /// The weather page's threshold events.
    /// </summary>
    public static class Discrete
    {
        /// <summary>
        /// Each threshold has an above and a below event, each with an id starting "ce" and a
        /// display name, so adding a threshold means adding four constants.
        /// </summary>
        public const string UI_EVENT_HUMIDITY_ABOVE = "ceHumidityAboveHigh";
        public const string UI_EVENT_HUMIDITY_ABOVE_NAME = "Humidity Above High";
        public const string UI_EVENT_HUMIDITY_BELOW = "ceHumidityBelowHigh";
        public const string UI_EVENT_HUMIDITY_BELOW_NAME = "Humidity Below High";
        public const string UI_EVENT_UV_ABOVE = "ceUVAboveHigh";
        public const string UI_EVENT_UV_ABOVE_NAME = "UV Above High";
        public const string UI_EVENT_UV_BELOW = "ceUVBelowHigh";
        public const string UI_EVENT_UV_BELOW_NAME = "UV Below High";
        public const string UI_EVENT_RAIN_RATE_ABOVE = "ceRainRateAboveHigh";
        public const string UI_EVENT_RAIN_RATE_ABOVE_NAME = "Rain Rate Above High";
        public const string UI_EVENT_RAIN_RATE_BELOW = "ceRainRateBelowHigh";
        public const string UI_EVENT_RAIN_RATE_BELOW_NAME = "Rain Rate Below High";
        public const string UI_EVENT_RAIN_TODAY_ABOVE = "ceRainTodayAboveHigh";
        public const string UI_EVENT_RAIN_TODAY_ABOVE_NAME = "Rain Today Above High";
        public const string UI_EVENT_RAIN_TODAY_BELOW = "ceRainTodayBelowHigh";
        public const string UI_EVENT_RAIN_TODAY_BELOW_NAME = "Rain Today Below High";
    }

    public static class Constants
    {
        public const string ConsoleDisplayInformationEngineering = "CPLLCSDKDeviceWeather";
        public const string Unavailable = "Unavailable";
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
