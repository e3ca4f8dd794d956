/*
 * Holds the public fields a driver fills in to describe its device to the framework: driver kind
 * and licence, feature switches, configuration prompts with their defaults, page and button texts
 * and icons, drape options, a selector and a temperature scale. Every string starts as
 * string.Empty and the selector list starts empty rather than null, so readers can use them
 * without null checks. hasUi starts true, and every other flag and the port start false or zero.
 * The one method, isCelsius, turns the stored scale choice into a yes or no for display.
 */
using System.Collections.Generic;

namespace SOLNOTEC.SDK
{
    /// <summary>
    /// What a driver tells the framework about its device and its page: features, prompts, defaults, icons and texts.
    /// </summary>
    public class CPLLCSDKDeviceSettings
    {
        // kind of driver
        public bool isExtension;
        public bool isDevice;
        public bool isTesting;
        public bool isTcp;
        public string licenseKey = string.Empty;
        public string licenseBundle = string.Empty;

        // features
        public bool hasUi = true;
        public bool hasActions;
        public bool hasEvents;
        public bool hasEnableDisable;
        public bool hasPin;
        public bool hasHome;
        public bool hasRoom;
        public bool hasClick;
        public bool hasTileOnly;
        public bool hasOpen;
        public bool hasClose;
        /// <summary>
        /// When this is set, the cover page lists Opening and Closing among its level states, and
        /// for a real device it sends a command and then leaves the resulting state to feedback.
        /// </summary>
        public bool hasMultiState;
        public bool useOnlyFeedback;
        public bool useSaveState;

        // configuration prompts and their defaults
        public bool promptScreen;
        public bool promptPin;
        public bool promptTileOnly;
        public bool promptClick;
        public bool promptFields;
        public bool promptAuto;
        public bool promptFeedback;
        public bool promptIcons;
        public bool promptPolling;
        public bool promptListName;
        public bool promptTransition;
        public bool promptShadeTime;
        public bool promptDrapeType;
        public bool promptShadeStop;
        public bool defClick;
        public bool defFeedback;
        public bool defHome;
        public bool defRoom;
        public bool defTileOnly;
        public bool defStop;
        public string defDrapeType = string.Empty;
        public string defHost = string.Empty;
        public int defPort;
        public string listName = string.Empty;

        // page, tile and buttons
        public string ui = string.Empty;
        public string uiTitle = string.Empty;
        /// <summary>
        /// The cover page overwrites this from its device category and puts it in front of every
        /// event sensor name it registers.
        /// </summary>
        public string coverType = string.Empty;
        public string iconOpen = string.Empty;
        public string iconClose = string.Empty;
        public string iconStop = string.Empty;
        public string textOpen = string.Empty;
        public string textClose = string.Empty;
        public string textStop = string.Empty;
        public string uiOpen = string.Empty;
        public string uiClose = string.Empty;
        public string uiStop = string.Empty;
        public string uiOpenFeedback = string.Empty;
        public string uiCloseFeedback = string.Empty;
        public string uiStopFeedback = string.Empty;
        public string uiOpening = string.Empty;
        public string uiClosing = string.Empty;

        // drapes
        public string canLeftToRight = string.Empty;
        public string canRightToLeft = string.Empty;
        public string canJoinDelimiter = string.Empty;

        // selector
        public string selectorLabel = string.Empty;
        public List<string> selectorChoices = new List<string>();

        // temperature scale: "Default", "Fahrenheit" or "Celsius" (CPLLCIO.addTempScale)
        public string tempScale = string.Empty;

        /// <summary>
        /// Show Celsius: the chosen scale, or the device's own when the choice is the default
        /// </summary>
        /// <param name="deviceIsCelsius">the device reports Celsius</param>
        /// <returns>true for Celsius</returns>
        public bool isCelsius(bool deviceIsCelsius)
        {
            // The match is exact and case-sensitive, and any other text, such as "celsius" or
            // "Default", falls to the default branch; there, isCelsius(true) gives true and
            // isCelsius(false) gives false.
            switch (tempScale)
            {
                case "Celsius":
                    return true;
                case "Fahrenheit":
                    return false;
                default:
                    return deviceIsCelsius;
            }
        }
    }
}
