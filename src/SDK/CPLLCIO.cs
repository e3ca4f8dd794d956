using System;
using System.Collections.Generic;
using System.Linq;
using Crestron.DeviceDrivers.EntityModel.Data;
using Crestron.DeviceDrivers.SDK;
using Crestron.DeviceDrivers.SDK.EntityModel;
using SOLNOTEC.BaseClass;
using SOLNOTEC.Support;
using Crestron.SimplSharp;

namespace SOLNOTEC.SDK
{
    /// <summary>
    /// SOLNOTEC Input Output Entity Functions
    /// </summary>
    public partial class CPLLCIO
    {
        /*
         * Events handling setup
         * You should implement these functions / events in your device driver
         * so you have a place to send the outputs and exceptions
         */

        public Action<string> onConsole;
        public Action<string, Exception> onException;

        // Private Resources

        // the attributes shared with the driver
        private Dictionary<string, ICPLLCAttribute> attribs;

        // the license manager entries have been added
        private bool lmAdded;

        // the cross controller property collection
        private readonly Dictionary<string, DriverEntityValue?> heldValues = new Dictionary<string, DriverEntityValue?>();
        // validation error lookup by kind
        private readonly Dictionary<string, List<string>> errorTable = new Dictionary<string, List<string>>();

        // serial choices
        private static readonly string[] serialProtocols = new string[] { "RS232", "RS422", "RS485" };
        private static readonly string[] baudRates = new string[] { "300", "600", "1200", "1800", "2400", "3600", "4800", "7200", "9600", "14400", "19200", "28800", "38400", "57600", "115200" };
        private static readonly string[] dataBits = new string[] { "7", "8" };
        private static readonly string[] stopBits = new string[] { "1", "2" };
        private static readonly string[] parities = new string[] { "None", "Even", "Odd", "Mark" };
        private static readonly string[] hardwareHandshakes = new string[] { "None", "RTS", "CTS", "RTS/CTS" };
        private static readonly string[] softwareHandshakes = new string[] { "None", "XON", "XOFF", "XON/XOFF" };
        private static readonly string[] noChoices = new string[0];

        /// <summary>
        /// Constructor takes all the parameters
        /// </summary>
        /// <param name="attributes">SOLNOTEC Attributes</param>
        /// <param name="model">Model Name</param>
        /// <param name="id">For readability</param>
        /// <param name="logger">Logging Helper</param>
        public CPLLCIO(Dictionary<string, ICPLLCAttribute> attributes, string model, string id, IComponentLogger logger)
        {
            // build the configuration arguments
            try
            {
                // initialize to zero
                Args = null;

                // setup first
                this.attribs = attributes;
                this.isRestored = true;

                // initialize structures
                this.steps = new ConfigurationStepsDefinition()
                {
                    Items = new List<ConfigurationItemDefinition>(),
                    Steps = new List<ConfigurationStepDefinition>(),
                    FirstStep = null
                };

                // cache the arguments
                this.Args = new DataDrivenConfigurationControllerArgs(
                    model,              // device model
                    id,                 // controller identifier
                    this.steps,         // the defines the basic configuration steps
                    null,               // expected TransportConfigurationItems for data driven configure with transport
                    null,               // Lamdba expression that resolves to registered type of type <see cref="IEngineCondition"/>
                    null,               // Lamdba expression that resolves to registered type of type <see cref="IPropertyTransformation"/>
                    logger);            // Logging helper
             }
             catch (Exception)
             {
                    // let the caller see why construction failed
                    throw;
             }
        }

        /// <summary>
        /// Constructor takes all the parameters
        /// </summary>
        /// <param name="attributes">SOLNOTEC Attributes</param>
        /// <param name="cfg">Data Driven Configuration</param>
        public CPLLCIO(Dictionary<string, ICPLLCAttribute> attributes, DataDrivenConfigurationControllerArgs cfg)
        {

            // initialize to zero
            Args = null;

            // cache the arguments
            this.Args = cfg;

            // setup first
            this.attribs = attributes;

            // initialize structures
            this.steps = new ConfigurationStepsDefinition()
            {
                Items = new List<ConfigurationItemDefinition>(),
                Steps = new List<ConfigurationStepDefinition>(),
                FirstStep = null
            };

            // Define the configuration steps
            this.Args = new DataDrivenConfigurationControllerArgs(
                this.Args.DeviceModel,               // device model
                this.Args.ControllerId,              // controller identifier
                this.steps,                          // the defines the basic configuration steps
                this.Args.TransportConfigurationItems,// expected TransportConfigurationItems for data driven configure with transport
                this.Args.ConditionLookup,            // Lamdba expression that resolves to registered type of type <see cref="IEngineCondition"/>
                this.Args.TransformationLookup,       // Lamdba expression that resolves to registered type of type <see cref="IPropertyTransformation"/>
                this.Args.Logger);                   // Logging helper
        }


        // Connection Property Help Identifiers
        public const string cErrAddress = "ipaddress";
        public const string cErrLogin = "username";
        public const string cErrToken = "token";
        public const string cErrURL = "url";

        // Virtual Methods

        /// <summary>
        /// Size Function
        /// </summary>
        /// <param name="values">Values to Update</param>
        public void Update(IDictionary<string, DriverEntityValue?> values)
        {
            try
            {

                // handle updates
                foreach (KeyValuePair<string, ICPLLCAttribute> kvp in this.attribs)
                {
                    kvp.Value.Changed = false;
                }

                // handle updates
                foreach (KeyValuePair<string, DriverEntityValue?> kvp in values)
                {
                    if (this.attribs.ContainsKey(kvp.Key))
                    {
                        switch (this.attribs[kvp.Key].Type)
                        {
                            case PropertyTypes.String:
                                this.updateAttribValue<string>(kvp.Key, kvp.Value);
                                break;
                            case PropertyTypes.Double:
                                this.updateAttribValue<double>(kvp.Key, kvp.Value);
                                break;
                            case PropertyTypes.Int16:
                            case PropertyTypes.Int32:
                            case PropertyTypes.Int64:
                                this.updateAttribValue<long>(kvp.Key, kvp.Value);
                                break;
                            case PropertyTypes.Boolean:
                                this.updateAttribValue<bool>(kvp.Key, kvp.Value);
                                break;
                            default:
                                break;
                        }
                    }
                }
                this.isRestored = true;

                // now that everything is refreshed, ine array fashion
                foreach (string key in this.attribs.Keys.OrderBy(x => x))
                {
                    this.onConsole?.Invoke(string.Format("{0}", this.attribs[key]));
                }
            }
            catch (Exception ex)
            {
                this.onException?.Invoke("Update", ex);
            }
        }

        /// <summary>
        /// Helper method to translate string type to nullable value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key">The Name of Value</param>
        /// <param name="driverEntityValue">Nullable Value Holder</param>
        private void updateAttribValue<T>(string key, DriverEntityValue? driverEntityValue)
        {

            //restore generic type
            SOLNOTECAttribute<T> attrib = (SOLNOTECAttribute<T>)this.attribs[key];

            // handle no value
            if (!driverEntityValue.HasValue)
            {
                // default the null value
                if (typeof(T) == typeof(string))
                {
                    attrib.Value = (T)(object)string.Empty;
                }
                return;
            }

            // handle the conversion
            try
            {
                // to string
                string stringValue = null;

                // typed as string
                T typedValue;

                // numeric
                double doubleValue;

                // typed as a value first
                if (driverEntityValue.Value.TryGetValue(out typedValue))
                {
                    // already typed as string
                    attrib.Value = typedValue;
                }
                // typed as string second
                else if (driverEntityValue.Value.TryGetValue(out stringValue) && stringValue != null)
                {
                    // convert to output value
                    attrib.Value = (T)Convert.ChangeType(stringValue, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
                }
                // typed as number third
                else if (driverEntityValue.Value.TryGetValue(out doubleValue))
                {
                    // convert to output value
                    attrib.Value = (T)Convert.ChangeType(doubleValue, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            catch (Exception)
            {
                onConsole?.Invoke(string.Format("{0} {1} type mismatch unable to convert to {2}", key, driverEntityValue.Value, typeof(T).Name));
            }
        }

        /// <summary>
        /// Dump the current values
        /// </summary>
        public void Dump()
        {
            // now that everything is refreshed
            foreach (string key in this.attribs.Keys.OrderBy(x => x))
            {
                this.onConsole?.Invoke(string.Format("{0}", this.attribs[key]));
            }
        }

        /// <summary>
        /// Add a configuration step and chain it to the previous one
        /// </summary>
        /// <param name="step">step identifier</param>
        /// <returns>the new step</returns>
        public ConfigurationStepDefinition addStep(string step)
        {
            // create the step
            ConfigurationStepDefinition definition = new ConfigurationStepDefinition()
            {
                Items = new List<string>(),
                StepId = step,
                NextStep = null
            };
            this.steps.Steps.Add(definition);

            // first step starts the chain, others link from the previous one
            int count = this.steps.Steps.Count;
            if (count == 1)
            {
                this.steps.FirstStep = step;
            }
            else
            {
                this.steps.Steps[count - 2].NextStep = step;
            }
            return definition;
        }

        /// <summary>
        /// Network address and port configuration
        /// </summary>
        /// <param name="ipAddress">default address</param>
        /// <param name="ipPort">default port</param>
        public void establishIP(string ipAddress, int ipPort)
        {
            this.addStep("ip");
            this.addString("address", "IP Address", "Network address of the device", ipAddress);
            this.errorsOn(cErrAddress, "address");
            ConfigurationItemDefinition port = this.addNumber("port", "Port", "Network port of the device", ipPort);
            port.MaxValue = 65535;
            port.MinValue = 1;
        }

        /// <summary>
        /// Network address, port and login configuration
        /// </summary>
        /// <param name="ipAddress">default address</param>
        /// <param name="ipPort">default port</param>
        /// <param name="username">default account</param>
        /// <param name="password">default password</param>
        public void establishIP(string ipAddress, int ipPort, string username, string password)
        {
            this.establishIP(ipAddress, ipPort);
            this.addString("ipuser", "username", "Account used to log in", username);
            this.addString("ippassword", "password", "Password used to log in", password, true, true);
            this.errorsOn(cErrLogin, "ipuser", "ippassword");
        }

        /// <summary>
        /// Serial port configuration
        /// </summary>
        /// <param name="baud">baud rate</param>
        /// <param name="databits">data bits</param>
        /// <param name="stopbits">stop bits</param>
        /// <param name="parity">parity</param>
        public void establishSerial(long baud = 9600L, long databits = 8L, long stopbits = 1L, string parity = "None")
        {
            this.addStep("serial");
            this.addConfigurationItem("comport", "COM Port", string.Empty, "Serial port on the control system", true, false, noChoices);
            this.addConfigurationItem("protocol", "Protocol", "RS232", "Serial protocol", false, true, serialProtocols);
            this.addConfigurationItem("baud", "Baud Rate", baud, "Serial baud rate", false, true, baudRates);
            this.addConfigurationItem("databits", "Data Bits", databits, "Serial data bits", false, true, dataBits);
            this.addConfigurationItem("stopbits", "Stop Bits", stopbits, "Serial stop bits", false, true, stopBits);
            this.addConfigurationItem("parity", "Parity", parity, "Serial parity", false, true, parities);
            this.addConfigurationItem("hwhandshake", "Hardware Handshake", "None", "Serial hardware handshake", false, true, hardwareHandshakes);
            this.addConfigurationItem("swhandshake", "Software Handshake", "None", "Serial software handshake", false, true, softwareHandshakes);
        }

        /// <summary>
        /// License manager step
        /// </summary>
        /// <param name="url">license location</param>
        public void establishLM(string url = "https://developer.example")
        {
            this.addStep("license");
            this.addLM(url);
        }

        /// <summary>
        /// License manager entries, added only once
        /// </summary>
        /// <param name="URL">license location</param>
        public void addLM(string URL = "https://developer.example")
        {
            this.onConsole?.Invoke(string.Format("addLM {0} added {1}", URL, this.lmAdded));
            if (this.lmAdded)
            {
                return;
            }
            this.lmAdded = true;
            this.addURL("License", "Licensing", "License manager", URL, "Visit");
            this.addString("LicenseKey", "License Key", "Key issued by the license manager", string.Empty, false, false);
        }

        /// <summary>
        /// Icon reference link
        /// </summary>
        public void addCrestronIcons()
        {
            this.addURL("CrestronIcons", "Crestron Icons", "Icon reference", "https://icons.example", "Icon List");
        }

        /// <summary>
        /// Screen placement
        /// </summary>
        /// <param name="home">Show on home screen</param>
        /// <param name="room">Show on room</param>
        /// <param name="dummy">unused</param>
        public void addScreen(bool home = false, bool room = true, bool dummy = false)
        {
            this.addBoolean("ScreenHome", "Home Screen", "Show on the home screen", home, true, false);
            this.addBoolean("ScreenRoom", "Room Screen", "Show in the room", room, true, false);
        }

        /// <summary>
        /// Process tap
        /// </summary>
        /// <param name="click">enabled</param>
        public void addClick(bool click = true)
        {
            this.addBoolean("Click", "Click", "Process a tap on the tile", click, true, false);
        }

        /// <summary>
        /// Show on tile only
        /// </summary>
        /// <param name="onlyTile">enabled</param>
        public void addTileOnly(bool onlyTile = false)
        {
            this.addBoolean("TileOnly", "Tile Only", "Show only on the tile", onlyTile, true, false);
        }

        /// <summary>
        /// Show feedback
        /// </summary>
        /// <param name="feedback">enabled</param>
        public void addFeedback(bool feedback = false)
        {
            this.addBoolean("Feedback", "Feedback", "Show the feedback", feedback, true, false);
        }

        /// <summary>
        /// Automatic action with auto close timer
        /// </summary>
        /// <param name="text">action name</param>
        /// <param name="auto">enabled</param>
        public void addAuto(string text, bool auto = false)
        {
            this.addBoolean("Auto", "Auto " + text, "Automatically " + text.ToLower() + " after a delay", auto, true, false);
            this.addSaveAutoClose();
        }

        /// <summary>
        /// Open and close transition times
        /// </summary>
        /// <param name="open">seconds to open</param>
        /// <param name="close">seconds to close</param>
        public void addTransition(int open = 5, int close = 5)
        {
            this.addNumber("OpenTime", "Open Time", "Seconds to complete the transition", open);
            this.addNumber("CloseTime", "Close Time", "Seconds to complete the transition", close);
        }

        /// <summary>
        /// Shade transition time
        /// </summary>
        /// <param name="seconds">seconds to move</param>
        public void addShadeTransition(int seconds = 5)
        {
            this.onConsole?.Invoke(string.Format("addShadeTransition {0}", seconds));
            this.addNumber("ShadeTime", "Shade Transition", "Seconds for the shade to move", seconds);
        }

        /// <summary>
        /// Drape type
        /// </summary>
        /// <param name="value">current type</param>
        public void addDrapeType(string value)
        {
            this.onConsole?.Invoke("addDrapeType " + value);
            this.addList("DrapeType", "Drape Type", "How the drape opens", value, new string[] { "Center", "Left", "Right" }, false);
        }

        /// <summary>
        /// Show stop
        /// </summary>
        /// <param name="stop">enabled</param>
        public void addStop(bool stop = false)
        {
            this.addBoolean("Stop", "Stop", "Show the stop button", stop, true, false);
        }

        /// <summary>
        /// Controls title
        /// </summary>
        /// <param name="title">title or translation</param>
        public void addControlsTitle(string title)
        {
            string translated = checkTranslation(title);
            if (!string.IsNullOrEmpty(translated))
            {
                this.addString("ControlsTitle", "Controls Title", "Title shown above the controls", translated, true, false);
            }
        }

        /// <summary>
        /// Open control entries
        /// </summary>
        /// <param name="icon">icon</param>
        /// <param name="text">button name</param>
        /// <param name="ui">command</param>
        /// <param name="uiFeedback">feedback</param>
        public void addControlsOpen(string icon, string text, string ui, string uiFeedback)
        {
            this.addControls("Open", icon, text, ui, uiFeedback);
        }

        /// <summary>
        /// Close control entries
        /// </summary>
        /// <param name="icon">icon</param>
        /// <param name="text">button name</param>
        /// <param name="ui">command</param>
        /// <param name="uiFeedback">feedback</param>
        public void addControlsClose(string icon, string text, string ui, string uiFeedback)
        {
            this.addControls("Close", icon, text, ui, uiFeedback);
        }

        /// <summary>
        /// Stop control entries
        /// </summary>
        /// <param name="icon">icon</param>
        /// <param name="text">button name</param>
        /// <param name="ui">command</param>
        /// <param name="uiFeedback">feedback</param>
        public void addControlsStop(string icon, string text, string ui, string uiFeedback)
        {
            this.addControls("Stop", icon, text, ui, uiFeedback);
        }

        /// <summary>
        /// Add the icon, command and feedback entries of a control
        /// </summary>
        private void addControls(string prefix, string icon, string text, string ui, string uiFeedback)
        {
            string iconValue = checkTranslation(icon);
            string uiValue = checkTranslation(ui);
            string feedbackValue = checkTranslation(uiFeedback);
            if (!string.IsNullOrEmpty(iconValue))
            {
                this.addString(prefix + "Icon", text + " Icon", "Icon for " + text, iconValue, true, false);
            }
            if (!string.IsNullOrEmpty(uiValue))
            {
                this.addString(prefix + "UI", text + " UI", "Command for " + text + " button", uiValue, true, false);
            }
            if (!string.IsNullOrEmpty(feedbackValue))
            {
                this.addString(prefix + "Feedback", text + " Feedback", "Feedback for " + text, feedbackValue, true, false);
            }
        }

        /// <summary>
        /// Strip the translation marker
        /// </summary>
        /// <param name="data">text</param>
        /// <returns>text without a leading ^</returns>
        public static string checkTranslation(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return string.Empty;
            }
            if (data[0] != '^')
            {
                return data;
            }
            return data.Substring(1);
        }

        /// <summary>
        /// Polling entries
        /// </summary>
        /// <param name="seconds">interval</param>
        /// <param name="min">minimum</param>
        /// <param name="max">maximum</param>
        public void addPolling(int seconds = 0, int min = 0, int max = 0)
        {
            this.addBoolean("Polling", "Polling", "Enable polling", false, true, false);
            this.addNumber("PollingSeconds", "Polling Interval", "Seconds between polls", seconds, min, max, true, false);
        }

        /// <summary>
        /// Polling entries from a device
        /// </summary>
        /// <param name="device">device with polling limits</param>
        public void addPolling(SOLNOTECBaseDevice device)
        {
            this.onConsole?.Invoke(string.Format("addPolling {0} min {1} max {2}", device.pollingSeconds, device.pollingMin, device.pollingMax));
            int min = Math.Max(1, device.pollingMin);
            int max = Math.Max(min, device.pollingMax);
            int seconds = device.pollingSeconds < min || device.pollingSeconds > max ? min : device.pollingSeconds;
            this.addPolling(seconds, min, max);
        }

        /// <summary>
        /// Temperature scale
        /// </summary>
        /// <param name="platform">the platform provides the scale</param>
        /// <param name="help">help text</param>
        public void addTempScale(bool platform, string help = null)
        {
            this.onConsole?.Invoke(string.Format("addTempScale {0}", platform));
            help = help ?? (platform ? "Default uses the scale of the platform" : "Default uses the scale of the device");
            this.addList("TempScale", "Temperature Scale", help, "Default", new string[] { "Default", "Fahrenheit", "Celsius" }, false);
        }

        /// <summary>
        /// Show as lights
        /// </summary>
        public void addAsLights()
        {
            this.onConsole?.Invoke("addAsLights");
            this.addString("AsLights", "As Lights", "Entries to show as lights", string.Empty, false, false);
        }

        /// <summary>
        /// List name
        /// </summary>
        public void addListName()
        {
            this.onConsole?.Invoke("addListName");
            this.addString("ListName", "List Name", "Name of the list", string.Empty, false, false);
        }

        /// <summary>
        /// Pin code entries
        /// </summary>
        /// <param name="isRequired">pin code required</param>
        public void addPinCode(bool isRequired = false)
        {
            this.addString("Pin", "Pin Code", "Pin code required to operate", string.Empty, isRequired, false);
            this.addNumber("PinTimeout", "Pin Timeout", "Seconds before the pin code is asked again", 10, true, false);
        }
     }
}
