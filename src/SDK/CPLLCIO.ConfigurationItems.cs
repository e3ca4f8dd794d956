using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Crestron.DeviceDrivers.EntityModel.Data;
using Crestron.SimplSharp;
using Crestron.DeviceDrivers.SDK;
using Crestron.DeviceDrivers.SDK.EntityModel;
using SOLNOTEC.Support;
using System.Reflection;
namespace SOLNOTEC.SDK
{
    /// <summary>
    /// SOLNOTEC IO Entity Configuration
    /// </summary>
    public partial class CPLLCIO
    {

        // Local Variables
        private DataDrivenConfigurationControllerArgs args = null;  // Data the Msg processing requires to Setup the I/O Panel

        // cache the data controller
        private DataDrivenConfigurationController cache = null;     // Cache the controller for when holdSaved is engaged

        // configuration items saved by fillIn
        private static List<ConfigurationItemDefinition> configuration_items = null;

        // Propertys to allow access to local variables
        /// <summary>
        /// Retrieve Fixed Controller Definition
        /// </summary>
        public DataDrivenConfigurationControllerArgs Args
        {
            get => args;
            private set => args = value;
        }

        /// <summary>
        /// Retrieve Dynamic Controller Definition Set by Framework
        /// </summary>
        public DataDrivenConfigurationController ConfigurationController { get; set; }

        /// <summary>
        /// Schema Contains the Configuration Steps and Options
        /// </summary>
        private ConfigurationStepsDefinition steps = null;

        // Helper Methods

        /// <summary>
        /// Process Loading Saved Values
        /// </summary>
        public bool isRestored { get; private set; }

        /// <summary>
        /// Transaction Holding Pattern For Bulk Updates
        /// </summary>
        public bool isHolding { get; private set; }

        /// <summary>
        /// Hold Notifications While Performing Bulk Edits
        /// </summary>
        public void holdSaved()
        {
            this.onConsole?.Invoke("holdSaved Configuration Elements");
            // bulding request
            lock (this.heldValues)
            {
                this.isHolding = true;
            }
        }

        /// <summary>
        /// Release Notifications After Bulk Edits
        /// </summary>
        public void releaseSaved()
        {
            this.onConsole?.Invoke("releaseSaved Configuration Elements");
            try
            {
                // synchronize updates
                List<KeyValuePair<string, DriverEntityValue?>> copy;
                DataDrivenConfigurationController controller;
                lock (this.heldValues)
                {
                    // clear request
                    this.isHolding = false;
                    copy = heldValues.ToList();
                    controller = this.cache ?? this.ConfigurationController;
                    heldValues.Clear();
                }

                if (copy.Count > 0)
                {
                    // update controller
                    controller?.NotifyValuesChanged(copy);
                }
            }
            catch (Exception ex)
            {
                this.onException?.Invoke("releaseSaved Configuration Elements", ex);
            }
        }

        /// <summary>
        /// Add a saved value into the system and forst the value directly because communication is not fully established
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key">The unique name</param>
        /// <param name="start">The starting value</param>
        public void addSaved<T>(string key, T start)
        {
            // add the data with a value of type T
            this.addData<T>(key, start);
            // translate the attribute
            SOLNOTECAttribute<T> attrib = (SOLNOTECAttribute<T>)this.attribs[key];
            // hold the value
            attrib.Value = start;
        }

        /// <summary>
        /// Get the value of the element
        /// </summary>
        /// <typeparam name="T">Type of the element</typeparam>
        /// <param name="key">name of the element saved</param>
        /// <param name="value">value to use if the value is not found</param>
        /// <returns>the value found in nonvolatile or the provided default or NULL</returns>
        public T getSaved<T>(string key, T value)
        {
            return getValue<T>(key, value);
        }

        /// <summary>
        /// Save Changed Values
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key">The unique name</param>
        /// <param name="value">The changed value</param>
        /// <param name="controller">The data driven configuration controller used by the driver at save time</param>
        public void storeSaved<T>(string key, T value, DataDrivenConfigurationController controller = null)
        {
            try
            {
                // translate the attribute
                SOLNOTECAttribute<T> attrib = this.attribs.TryGetValue(key, out ICPLLCAttribute base_attrib) ? base_attrib as SOLNOTECAttribute<T> : null;

                // value has not changed
                if (attrib != null && object.Equals(attrib.Value, value))
                {
                    // result state
                    return;
                }

                // save the local memory value
                if (attrib != null)
                {
                    attrib.Value = value;
                }
                onConsole?.Invoke(string.Format("storeSaved {0} = {1} | restored = {2}", key, value, this.isRestored));

                // if we are restoring the object don't save the values back each time
                if (!isRestored)
                {
                    return;
                }

                // synchronize updates
                lock (this.heldValues)
                {
                    // handle holding request
                    if (this.isHolding)
                    {
                        // store the value in the dictionary
                        heldValues[key] = new DriverEntityValue(SOLNOTECEntityConvert.toValue(value));
                        // store the configuration controller in case saving is called before feedbacks dispatched
                        this.cache = controller ?? ConfigurationController;
                        // and we're done
                        return;
                    }
                }

                // update configuration
                controller = controller ?? ConfigurationController;
                controller?.NotifyValuesChanged(new List<KeyValuePair<string, DriverEntityValue?>>()
                    {
                        new KeyValuePair<string, DriverEntityValue?>(key, new DriverEntityValue(SOLNOTECEntityConvert.toValue(value))),
                    }
                );
            }
            catch (Exception ex)
            {
                this.onException?.Invoke("storeSaved " + key, ex);
            }
        }

        // Quick Save Methods for When You Are Using The Defaults
        /// <summary>
        /// The Matrix Is Driving This Driver...
        /// </summary>
        public void addSaveEnabled()
        {
            this.addSaved<bool>("Enabled", true);
        }
        /// <summary>
        /// Save the pin code when the local user enters it
        /// </summary>
        public void addSavePinCode()
        {
            this.addSaved<string>("PinCode", "");
        }
        /// <summary>
        /// Allow to save the state e.g. toggle
        /// </summary>
        public void addSaveState()
        {
            this.addSaved<bool>("State", false);
        }

        /// <summary>
        /// Allow to save the auto close seconds
        /// </summary>
        public void addSaveAutoClose()
        {
            this.addSaved<long>("AutoClose", 5);
        }

        // Quick Save Methods for When Updating

        /// <summary>
        /// Synchronize Control System Change
        /// </summary>
        /// <param name="state">true if driving</param>
        public void updateSaveEnabled(bool state)
        {
            this.storeSaved<bool>("Enabled", state);
        }

        /// <summary>
        /// Synchronize Control System Change
        /// </summary>
        /// <param name="code">Password</param>
        public void updateSavePinCode(string code)
        {
            this.storeSaved<string>("PinCode", code);
        }

        /// <summary>
        /// Synchronize Control System Change
        /// </summary>
        /// <param name="state">Toggle State</param>
        public void updateSaveState(bool state)
        {
            this.storeSaved<bool>("State", state);
        }

        /// <summary>
        /// Synchronize Control System Change
        /// </summary>
        /// <param name="units">Autoclose In Seconds</param>
        public void updateSaveAutoClose(long units)
        {
            this.storeSaved<long>("AutoClose", units);
        }

        // AddMissing UI is for drivers that use the predefined library methods and need to just add UI: ConfigurationItemDefinitions

        /// <summary>
        /// Complete the Standard UI Names
        /// </summary>
        /// <param name="home">Show on home screen</param>
        /// <param name="room">Show on Room</param>
        /// <param name="click">Process tap</param>
        /// <param name="feedback">Show on feedack</param>
        /// <param name="tile">Show on Tile</param>
        public void addMissingUI(bool home = false, bool room = true, bool click = false, bool feedback = false, bool tile = false)
        {
            this.addDataIfMissing<bool>("ScreenHome", home);
            this.addDataIfMissing<bool>("ScreenRoom", room);
            this.addDataIfMissing<bool>("Click", click);
            this.addDataIfMissing<bool>("Feedback", feedback);
            this.addDataIfMissing<bool>("TileOnly", tile);
        }

        /// <summary>
        /// Method to add missing default values
        /// </summary>
        /// <typeparam name="T">Value type to add</typeparam>
        /// <param name="key">attribute key</param>
        /// <param name="value">value to add</param>
        private void addDataIfMissing<T>(string key, T value)
        {
            // check to see if value added
            if (!attribs.ContainsKey(key))
            {
                // add the value
                addData<T>(key, value);
            }
        }

        /// <summary>
        /// Add IP Login Configuration
        /// </summary>
        /// <param name="username">Account</param>
        /// <param name="password">Password</param>
        /// <param name="udesc">User name desc in UI</param>
        /// <param name="pdesc">Password desc in UI</param>
        /// <param name="required"></param>
        public void addLogin(string username = "", string password = "", string udesc = "Username", string pdesc = "Password", bool required = true)
        {
            this.addString("username", "username", udesc, username, required);
            this.addString("password", "password", pdesc, password, required, true);
            this.errorsOn(cErrLogin, "username", "password");
        }

        // Text
        /// <summary>
        /// Initial Server Configuration
        /// </summary>
        public void establishLMRequired()
        {
            // start step
            this.addStep("server");
            // check not defined
            this.addMessageBox("server", "serverrequired", "server-help");
        }


        /// <summary>
        /// Attribution of Driver
        /// </summary>
        public void establishDevelopedBy()
        {
            // start step
            this.addStep("developer");
            // attribution
            this.addDevelopedBy();
        }

        /// <summary>
        /// Attribution
        /// </summary>
        public void addDevelopedBy()
        {
            this.addURL("Developer", "developedBy", CPLLCIO.developedBy, CPLLCIO.developerUrl, "Visit");
        }
        static string developedBy = "SOLNOTEC";
        static string developerUrl = "https://developer.example";


        // Configuration Items

        /// <summary>
        /// Establish Boolean Attribute
        /// </summary>
        /// <param name="id">unique key</param>
        /// <param name="title">Title Name For Control System Program Programmer</param>
        /// <param name="description">Help text for user</param>
        /// <param name="value">boolean true or false</param>
        /// <param name="required">on by default</param>
        /// <param name="masked">do not display</param>
        /// <returns>ConfigurationItemDefinition if needed</returns>
        public ConfigurationItemDefinition addBoolean(string id, string title, string description, bool value, bool required = true, bool masked = false)
        {
            // save memory reference
            this.attribs[id] = new SOLNOTECAttribute<bool>(id) { Value = value, Changed = false };

            // add default configuration item
            return this.addConfigurationItem(id, title, description, value ? "true" : "false"
                , ValueTypes.Values.bool_, UsageContexts.UIVisible, required, masked);
        }

        /// <summary>
        /// Establish Numeric Attribute With Limits
        /// </summary>
        /// <param name="id">unique key</param>
        /// <param name="title">Title Name For Control System Program Programmer</param>
        /// <param name="description">Help text for user</param>
        /// <param name="value">number</param>
        /// <param name="min">minimum value</param>
        /// <param name="max">maximum value</param>
        /// <param name="required">on by default</param>
        /// <param name="masked">do not display</param>
        /// <returns>configuration item</returns>
        public ConfigurationItemDefinition addNumber(string id, string title, string description, int value, int min, int max, bool required = true, bool masked = false)
        {
            // save memory reference
            this.attribs[id] = new SOLNOTECAttribute<long>(id);

            // add default configuration item
            ConfigurationItemDefinition item = this.addNumber(id, title, description, value, required, masked);

            // add maximum value
            if (max != 0)
            {
                item.MaxValue = max;
            }

            // add minimum value
            if (min != 0)
            {
                item.MinValue = min;
            }

            // result configuration item
            return item;
        }

        /// <summary>
        /// Establish Numeric Attribute
        /// </summary>
        /// <param name="id">unique key</param>
        /// <param name="title">Title Name For Control System Program Programmer</param>
        /// <param name="description">Help text for user</param>
        /// <param name="value">number</param>
        /// <param name="required">on by default</param>
        /// <param name="masked">do not display</param>
        /// <returns>configuration item</returns>
        public ConfigurationItemDefinition addNumber(string id, string title, string description, int value, bool required = true, bool masked = false)
        {
            // save memory reference
            this.attribs[id] = new SOLNOTECAttribute<long>(id);

            // add default configuration item
            return this.addConfigurationItem(id, title, description, value.ToString()
                , ValueTypes.Values.int_, UsageContexts.UIVisible, required, masked);
        }

        /// <summary>
        /// Establish Numeric Attribute
        /// </summary>
        /// <param name="id">unique key</param>
        /// <param name="title">Title Name For Control System Program Programmer</param>
        /// <param name="description">Help text for user</param>
        /// <param name="value">number</param>
        /// <param name="usage">visibility context</param>
        /// <returns>configuration item to set limits</returns>
        public ConfigurationItemDefinition addNumber(string id, string title, string description, int value, string usage)
        {
            // save memory reference
            this.attribs[id] = new SOLNOTECAttribute<long>(id);

            // add default configuration item
            return this.addConfigurationItem(id, title, description, value.ToString()
                , ValueTypes.Values.int_, usage, true, false);
        }

        /// <summary>
        /// Establish Numeric Attribute
        /// </summary>
        /// <param name="id">unique key</param>
        /// <param name="title">Title Name For Control System Program Programmer</param>
        /// <param name="description">Help text for user</param>
        /// <param name="value">number</param>
        /// <returns>configuration item</returns>
        public ConfigurationItemDefinition addNumber(string id, string title, string description, int value)
        {
            // save memory reference
            this.attribs[id] = new SOLNOTECAttribute<long>(id);

            // add default configuration item
            return this.addConfigurationItem(id, title, description, value.ToString()
                , ValueTypes.Values.int_, UsageContexts.UIVisible, true, false);
        }

        /// <summary>
        /// Establish Text Attribute
        /// </summary>
        /// <param name="id">unique key</param>
        /// <param name="title">Title Name For Control System Program Programmer</param>
        /// <param name="description">Help text for user</param>
        /// <param name="value">text string</param>
        /// <param name="usage">visibility context</param>
        /// <returns>Configuration Item for min max retries</returns>
        public ConfigurationItemDefinition addString(string id, string title, string description, string value, string usage)
        {
            // save memory reference
            this.attribs[id] = new SOLNOTECAttribute<string>(id);

            // add default configuration item
            return this.addConfigurationItem(id, title, description, value
                , ValueTypes.Values.string_, usage, true, false);
        }
       
        /// <summary>
        /// Establish Text Attribute
        /// </summary>
        /// <param name="id">unique key</param>
        /// <param name="title">Title Name For Control System Program Programmer</param>
        /// <param name="description">Help text for user</param>
        /// <param name="value">default value</param>
        /// <param name="required">on by default</param>
        /// <param name="secret">mask the text as a password</param>
        /// <returns>Configuration Item for required</returns>
        public ConfigurationItemDefinition addString(string id, string title, string description, string value, bool required = true, bool secret = false)
        {
            // save memory reference
            this.attribs[id] = new SOLNOTECAttribute<string>(id) { isMasked = secret };

            // add default configuration item
            return this.addConfigurationItem(id, title, description, value
                , ValueTypes.Values.string_, UsageContexts.UIVisible, required, secret);
        }

        /// <summary>
        /// Establish Parameter Attribute
        /// </summary>
        /// <param name="id">unique key</param>
        /// <param name="title">Title Name For Control System Program Programmer</param>
        /// <param name="names">comma separated names, use null for naught</param>
        /// <param name="example">how to use</param>
        /// <param name="value">text string</param>
        /// <param name="required">must have one</param>
        /// <returns>Configuration Item for required</returns>
        public ConfigurationItemDefinition addParameters(string id, string title, string[] names, string example, string value = "", bool required = false)
        {
            this.onConsole?.Invoke(string.Format("adding parameters {0} with {1} names", id, names?.Length));

            // save memory reference
            this.attribs[id] = new SOLNOTECAttribute<string>(id);

            // add default configuration item
            return this.addConfigurationItem(id, title, describeParameters(names, example), value
                , ValueTypes.Values.string_, UsageContexts.UIVisible, required, false);
        }

        /// <summary>
        /// Establish List Attribute
        /// </summary>
        /// <param name="id">unique key</param>
        /// <param name="title">Title Name For Control System Program Programmer</param>
        /// <param name="description">Help text for user</param>
        /// <param name="value">text string</param>
        /// <param name="choices">list of allowable responses, optional</param>
        /// <param name="required">on by default</param>
        /// <returns>Configuration Item for required</returns>
        public ConfigurationItemDefinition addList(string id, string title, string description, string value, string[] choices, bool required = true)
        {
            this.onConsole?.Invoke(string.Format("adding list {0} with {1} with {2} choices", id, value, choices?.Length));

            // save memory reference
            this.attribs[id] = new SOLNOTECAttribute<string>(id) { Value = value, Changed = false };

            // add default configuration item
            ConfigurationItemDefinition definition = this.addConfigurationItem(id, title, description, value
                , ValueTypes.Values.string_, UsageContexts.UIVisible, required, false);
            definition.AvailableValues = choices;
            return definition;
        } 

        /// <summary>
        /// Establish Dynamic Users Given Configuration Item
        /// </summary>
        /// <remarks>
        /// This is to cover the case where advanced programmers are integrating external system like
        /// Lutron, ELAN, AMX, CRESTRON
        /// </remarks>
        /// <param name="names">Customized Names</param>
        /// <param name="example">a light and room example</param>
        /// <returns></returns>
        public static string describeParameters(string[] names, string example)
        {
            int count = names?.Length ?? 0;
            string numbers = string.Join(",", Enumerable.Range(1, count).Select(i => i.ToString()));
            string labels = string.Join(",", Enumerable.Range(1, count).Select(i => names[i - 1]));
            string sample = string.IsNullOrEmpty(example) ? string.Empty : " (example: " + example + ")";
            return numbers + " define " + labels + sample + ".";
        }

        /// <summary>
        /// Get Parameter Values
        /// </summary>
        /// <param name="id">Attribute Name</param>
        /// <param name="count">Expected Number of Parameters</param>
        /// <returns>Parsed Values</returns>
        public string[] getParameters(string id, int count)
        {
            this.onConsole?.Invoke(string.Format("parsing {0} for {1} entries", id, count));
            string[] items = this.getString(id)
                ?.Split(new char[] { '|' }, Math.Max(1, count)) ?? new string[0];
            string[] results = new string[Math.Max(0, count)];
            for (int n = 0; n < results.Length; n++)
            {
                results[n] = n < items.Length ? items[n].Trim() : string.Empty;
            }
            return results;
        }

        /// <summary>
        /// Establish Hidden Settings
        /// </summary>
        /// <param name="id">unique key</param>
        /// <param name="value">text string</param>
        /// <returns>Configuration Item for required</returns>
        public ConfigurationItemDefinition addData<T>(string id, T value)
        {
            // save memory reference
            this.attribs[id] = new SOLNOTECAttribute<T>(id);

            // string valuetype
            string valuetype;

            // use the type, do this first it's cheaper
            switch (typeof(T).Name)
            {
                case "Int32":
                case "Int16":
                case "Int64":
                    valuetype = ValueTypes.Values.int_;
                    break;

                case "Boolean":
                    valuetype = ValueTypes.Values.bool_;
                    break;

                case "string":
                    valuetype = ValueTypes.Values.int_;
                    break;

                default:
                    valuetype = ValueTypes.Values.string_;
                    break;
            }

            // add a startup configuration item
            return this.addConfigurationItem<T>(id, value, valuetype);
        }

        /// <summary>
        /// Establish URL Configuration
        /// </summary>
        /// <param name="id">unique key</param>
        /// <param name="title">Title Name For Control System Program Programmer</param>
        /// <param name="description">Help text for user</param>
        /// <param name="value">text string</param>
        /// <param name="display">the display of the value</param>
        public ConfigurationItemDefinition addURL(string id, string title, string description, string value, string display)
        {
            this.onConsole?.Invoke("addURL From Family Library " + id);
            ConfigurationItemDefinition cid = this.addConfigurationItem(id, title, description, value
                , ValueTypes.Values.string_, UsageContexts.UIInvisible, false, false);
            cid.CurrentValueDisplayOverride = display;
            return cid;
        }

        /// <summary>
        /// add a helpbox message
        /// </summary>
        /// <param name="id">key</param>
        /// <param name="title">title</param>
        /// <param name="description">html text message</param>
        /// <returns>new item for chaining</returns>
        public ConfigurationItemDefinition addMessageBox(string id, string title, string description)
        {
            ConfigurationItemDefinition cid = new ConfigurationItemDefinition()
            {
                Id = id,
                Title = title,
                Description = description,
                UsageContext = UsageContexts.UIVisible,
            };
            return this.addConfigurationItem(cid);
        }

        /// <summary>
        /// Private method
        /// </summary>
        /// <param name="id">unique key</param>
        /// <param name="title">Title</param>
        /// <param name="description">Description</param>
        /// <param name="value">Default Value</param>
        /// <param name="valuetype">Value Type</param>
        /// <param name="usage">How the UI works with the Value</param>
        /// <param name="required">must have a value</param>
        /// <param name="masked">hide the value</param>
        private ConfigurationItemDefinition addConfigurationItem(string id, string title, string description
            , string value, string valuetype, string usage, bool required, bool masked)
        {
            // Configuration Item
            ConfigurationItemDefinition item = new ConfigurationItemDefinition
            {

                // Unique Identifier For Configuration Item -- The Object Identifier
                Id = id,

                // Keep the value across restarts
                Persistent = true,

                // Whether or not the property is required to be specified prior to connecting.  Dependent on <see cref="UsageContexts"/>
                Required = required,

                // Name used on Commissioning UI for the configuration item and to make the default Driver found on control system
                Title = title,

                // Description displayed when the help tool-tip (ðŸ›ˆ) icon is hovered (in Toolbox).
                Description = description,

                // The consistent default value.
                DefaultValue = value,

                // The initial current value.
                CurrentValue = value,


                // The context in which the UI uses the value.  Controls feedback as well.
                UsageContext = usage,

                // Can be int, bool or string.  Configuration item meta-data.
                ValueType = valuetype,

                // Whether or not this configuration item should be masked (i.e. hidden) in UI text boxes.
                Masked = masked,
            };
            // use common method for validation
            return this.addConfigurationItem(item);
        }

        /// <summary>
        /// Establish a ConfigurationItemDefinition object type
        /// </summary>
        /// <typeparam name="T">Type of the item e.g. bool, string, int, etc.</typeparam>
        /// <param name="id">unique key</param>
        /// <param name="value">text string</param>
        /// <param name="valuetype"></param>
        /// <returns></returns>
        private ConfigurationItemDefinition addConfigurationItem<T>(string id, T value, string valuetype)
        {
            // save memory reference
            this.attribs[id] = new SOLNOTECAttribute<T>(id);

            // create an invisible configuration item and add it to the configuration steps
            ConfigurationItemDefinition item = new ConfigurationItemDefinition
            {
                // Unique Identifier For Configuration Item -- The Object Identifier
                Id = id,

                // Name used on Commissioning UI for the configuration item and to make the default Driver found on control system
                Title = string.Empty,

                // Description displayed when the help tool-tip (ðŸ›ˆ) icon is hovered (in Toolbox).
                Description = string.Empty,

                // Keep the value across restarts
                Persistent = true,

                // Whether or not the property is required to be specified prior to connecting.  Dependent on <see cref="UsageContexts"/>
                Required = false,

                // The consistent default value.
                DefaultValue = string.Format("{0}", value),

                // The initial current value.
                CurrentValue = string.Format("{0}", value),

                // The context in which the UI uses the value.  Controls feedback as well.
                UsageContext = UsageContexts.StartupValue,

                // Can be int, bool or string.  Configuration item meta-data.
                ValueType = valuetype,
            };
            
            // Add the ConfigurationItem to internal storage
            return this.addConfigurationItem(item);
        }

        /// <summary>
        /// Private method
        /// </summary>
        /// <param name="id">unique key</param>
        /// <param name="title">Title</param>
        /// <param name="value">value</param>
        /// <param name="usage">help text</param>
        /// <param name="persistant">save value</param>
        /// <param name="readonly">do not change the value</param>
        /// <param name="choices">validator</param>
        /// <returns>ConfigurationItemDefinition</returns>
        private ConfigurationItemDefinition addConfigurationItem(string id, string title, long value, string usage, bool persistant, bool @readonly, string[] choices)
        {
            // save memory reference
            this.attribs[id] = new SOLNOTECAttribute<long>(id);

            // Configuration Item
            ConfigurationItemDefinition item = new ConfigurationItemDefinition
            {
                // Unique Identifier For Configuration Item -- The Object Identifier
                Id = id,

                // Name used on Commissioning UI for the configuration item and to make the default Driver found on control system
                Title = title,

                // Description displayed when the help tool-tip (ðŸ›ˆ) icon is hovered (in Toolbox).
                Description = usage,

                // Keep the value across restarts
                Persistent = persistant,

                // Whether or not the property is required to be specified prior to connecting.  Dependent on <see cref="UsageContexts"/>
                Required = persistant,

                // The consistent default value.
                DefaultValue = string.Format("{0}", value),

                // The initial current value.
                CurrentValue = string.Format("{0}", value),

                // Whether or not the value can be changed in the UI.
                ReadOnly = @readonly,

                // The context in which the UI uses the value.  Controls feedback as well.
                UsageContext = UsageContexts.UIVisible,

                // Can be int, bool or string.  Configuration item meta-data.
                ValueType = ValueTypes.Values.int_,

                // A list of allowable values for an item (this makes for a string list picker).
                AvailableValues = choices
            };

            // Add the ConfigurationItem to internal storage
            return this.addConfigurationItem(item);
        }

        /// <summary>
        /// Private method
        /// </summary>
        /// <param name="id">unique key</param>
        /// <param name="title">Title</param>
        /// <param name="value">value</param>
        /// <param name="usage">help text</param>
        /// <param name="persistant">save value</param>
        /// <param name="readonly">do not change the value</param>
        /// <param name="choices">validator</param>
        /// <returns>ConfigurationItemDefinition</returns>
        private ConfigurationItemDefinition addConfigurationItem(string id, string title, string value, string usage, bool persistant, bool @readonly, string[] choices)
        {
            // save memory reference
            this.attribs[id] = new SOLNOTECAttribute<string>(id);

            // Configuration Item
            ConfigurationItemDefinition item = new ConfigurationItemDefinition
            {
                // Unique Identifier For Configuration Item -- The Object Identifier
                Id = id,

                // Name used on Commissioning UI for the configuration item and to make the default Driver found on control system
                Title = title,

                // Description displayed when the help tool-tip (ðŸ›ˆ) icon is hovered (in Toolbox).
                Description = usage,

                // Keep the value across restarts
                Persistent = persistant,

                // Whether or not the property is required to be specified prior to connecting.  Dependent on <see cref="UsageContexts"/>
                Required = persistant,

                // The consistent default value.
                DefaultValue = value,

                // The initial current value.
                CurrentValue = value,

                // Whether or not the value can be changed in the UI.
                ReadOnly = @readonly,

                // The context in which the UI uses the value.  Controls feedback as well.
                UsageContext = UsageContexts.UIVisible,

                // Can be int, bool or string.  Configuration item meta-data.
                ValueType = ValueTypes.Values.string_,

                // A list of allowable values for an item (this makes for a string list picker).
                AvailableValues = choices
            };

            // Add the ConfigurationItem to internal storage
            return this.addConfigurationItem(item);

        }

        /// <summary>
        /// General common processing to display a new configuration item
        /// </summary>
        /// <param name="item">ConfigurationItemDefinition</param>
        /// <returns>ConfigurationItemDefinition</returns>
        private ConfigurationItemDefinition addConfigurationItem(ConfigurationItemDefinition item)
        {
            // Add the ConfigurationItem to internal storage
            this.steps.Items.Add(item);

            // add to the configuration step
            this.steps.Steps[this.steps.Steps.Count - 1].Items.Add(item.Id);

            // return on new conditions
            return item;
        }

        /// <summary>
        /// Wait for all options to be filled before proceeding
        /// </summary>
        /// <param name="kind">step on veiw</param>
        /// <param name="options">configuration elements</param>
        public void errorsOn(string kind, params string[] options)
        {
            // reconfigure dependencies
            onConsole?.Invoke("conditional dependecy on " + kind + " is " + string.Join(",", options ?? new string[0]));
            if (!this.errorTable.TryGetValue(kind, out List<string> options_list))
            {
                errorTable[kind] = options_list = new List<string>();
            }
            foreach (string option in options ?? new string[0])
            {
                if (!options_list.Contains(option))
                {
                    options_list.Add(option);
                }
            }
        }

        /// <summary>
        /// Helper method to update validation errors
        /// </summary>
        /// <param name="errors">errors dictionary in validation</param>
        /// <param name="io">configuration details</param>
        public static void invalidIPAddress(Dictionary<string, string> errors, CPLLCIO io = null)
        {
            addFeedback(errors, io, CPLLCIO.cErrAddress, "Invalid IP Address");
        }

        /// <summary>
        /// Helper method to update validation errors
        /// </summary>
        /// <param name="errors">errors dictionary in validation</param>
        /// <param name="io">configuration details</param>
        public static void invalidUsernamePassword(Dictionary<string, string> errors, CPLLCIO io = null)
        {
            addFeedback(errors, io, CPLLCIO.cErrLogin, "Invalid Username or Password");
        }

        /// <summary>
        /// Helper method to update validation errors
        /// </summary>
        /// <param name="errors">errors dictionary in validation</param>
        /// <param name="io">configuration details</param>
        public static void invalidToken(Dictionary<string, string> errors, CPLLCIO io = null)
        {
            addFeedback(errors, io, CPLLCIO.cErrToken, "Invalid Token Registration");
        }

        /// <summary>
        /// Helper method to update validation errors
        /// </summary>
        /// <param name="errors">errors dictionary in validation</param>
        /// <param name="io">configuration details</param>
        public static void invalidURL(Dictionary<string, string> errors, CPLLCIO io = null)
        {
            addFeedback(errors, io, CPLLCIO.cErrURL, "Invalid Location.");
        }

        /// <summary>
        /// adds a blank value to the list if it is blank
        /// </summary>
        /// <param name="errors">The return values</param>
        /// <param name="io">null, or where to find error strings</param>
        /// <param name="kind">The backup string</param>
        /// <param name="error">The error message</param>
        private static void addFeedback(Dictionary<string, string> errors, CPLLCIO io, string kind, string error)
        {
            List<string> options = null;
            if (io == null || !io.errorTable.TryGetValue(kind, out options) || options.Count == 0)
            {
                options = new List<string>() { kind };
            }
            foreach (string option in options)
            {
                if (!errors.ContainsKey(option))
                {
                    errors.Add(option, error);
                }
            }
        }

        /// <summary>
        /// Update The Default Values For A Driver Instance
        /// </summary>
        /// <param name="items">data driven configration elements</param>
        public static void fillIn(List<ConfigurationItemDefinition> items)
        {
            // attempt to not crash
            try
            {
                // save for external use
                configuration_items = items;

                // check if the file fill in parameters are defined
                FillIns provider = new FillIns(Assembly.GetExecutingAssembly(), string.Empty);

                // scan all items
                foreach (ConfigurationItemDefinition item in items)
                {
                    // reset value if the value has been provided
                    string value = provider.getParameter(item.Id, string.Empty);
                    if (!string.IsNullOrEmpty(value))
                    {
                        // reset value
                        ConfigurationItemDefinition target = items.Find(i => i.Id == item.Id);
                        target.DefaultValue = value;
                        target.CurrentValue = value;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Error("*** Failed to read property form snippet: " + ex.Message);
                if (isTesting())
                {
                    CrestronConsole.PrintLine("*** Failed to read property form snippet: " + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Forces a value into a updated ConfigurationItemDefinition to control the screen 
        /// e.g. ConfigurationItemDefinition.UsageContext = "System" to lock a version 
        /// </summary>
        /// <param name="items">New configuration items</param>
        /// <param name="key">elemnt to find in items</param>
        /// <param name="value">value to place in the default and current position</param>
        public static void ForceValue(List<ConfigurationItemDefinition> items, string key, string value)
        {
            ConfigurationItemDefinition target = items.Find(item => item.Id == key);
            if (target == null)
            {
                return;
            }
            target.CurrentValue = value;
            target.DefaultValue = value;
        }

        /// <summary>
        /// Forces a value persistance e.g. VERSON 4xxx to 5xxx sneaky way to update a value 
        /// note this writes the LAST value back e.g. from the old 4.0 perisistence file
        /// so it is imperative that you have de-serialized and then change the value before writing
        /// </summary>
        /// <param name="controller">passed from controller</param>
        /// <param name="key">the persistant value to place the save</param>
        /// <param name="value">the persistant value to save</param>
        public static void SaveValue(DataDrivenConfigurationController controller, string key, string value = "")
        {
            // attempt to not crash
            try
            {
                // save the string
                List<KeyValuePair<string, DriverEntityValue?>> items = new List<KeyValuePair<string, DriverEntityValue?>>()
                {
                    new KeyValuePair<string, DriverEntityValue?>(key, new DriverEntityValue(value)),
                };

                // update once, class by class
                controller.NotifyValuesChanged(items);
            }
            catch (Exception ex)
            {
                // report the failure on the console
                CrestronConsole.PrintLine("*** Failed to save value: " + key + " error: " + ex.Message);
            }
        }

        /// <summary>
        /// Create an AvailableValue object type
        /// </summary>
        /// <param name="key">key to the item</param>
        /// <param name="value">the value</param>
        /// <returns></returns>
        public static DriverEntityAvailableValue CreateAvailableValue(string key, string value)
        {
            return new DriverEntityAvailableValue(key, new DriverEntityLocalizedString(value, value), false);
        }

        /// <summary>
        /// Check if testing in debug runtime is the current framework
        /// </summary>
        /// <returns>true if testing</returns>
        public static bool isTesting()
        {
            // attempt to not crash
            try
            {
                // determine where we are called from
                string execution = Assembly.GetExecutingAssembly().FullName;
                string[] parsing = execution.Split(new char[] { ',' });
                FileInfo file = new FileInfo("E:\\_Git\\Production\\SOLNOTEC\\SDK\\" + parsing[0] + ".cplz");
                return (file.Exists);
            }
            catch (Exception ex)
            {
                // point out the error
                CrestronConsole.PrintLine("*** Error in is testing: " + ex.Message);
                CrestronConsole.PrintLine("*** Error in is testing: " + ex.StackTrace);
            }
            return false;
        }

        // MARK: Attribute Methods

        /// <summary>
        /// Generic accessor to get the attribute with known type
        /// </summary>
        /// <typeparam name="T">data type</typeparam>
        /// <param name="key">key of the element</param>
        /// <param name="defaultTo">value to default in</param>
        /// <returns>data value or default value or null</returns>
        public T getValue<T>(string key, T defaultTo)
        {
            if (attribs.ContainsKey(key))
            {
                return (T)Convert.ChangeType(((SOLNOTECAttribute<T>)attribs[key]).Value, typeof(T));
            }
            return (T)Convert.ChangeType(defaultTo, typeof(T));
        }

        /// <summary>
        /// Get the string value of the item
        /// </summary>
        /// <param name="key">name of the attribute</param>
        /// <returns>string or an empty string is returned</returns>
        public string getString(string key)
        {
            if (!attribs.ContainsKey(key))
            {
                return string.Empty;
            }
            return ((SOLNOTECAttribute<string>)attribs[key]).Value;
        }

        /// <summary>
        /// Retrieve the Long Property From Attribute
        /// </summary>
        /// <param name="key">name of the attribute</param>
        /// <returns>long or a default zero value</returns>
        public long getLong(string key)
        {
            if (!attribs.ContainsKey(key))
            {
                return 0;
            }
            return ((SOLNOTECAttribute<long>)attribs[key]).Value;
        }

        /// <summary>
        /// Get the bool value of the item
        /// </summary>
        /// <param name="key">name of the attribute</param>
        /// <returns>bool or a default false value</returns>
        public bool getBool(string key)
        {
            if (!attribs.ContainsKey(key))
            {
                return false;
            }
            return ((SOLNOTECAttribute<bool>)attribs[key]).Value;
        }

        /// <summary>
        /// Get the double value of the item
        /// </summary>
        /// <param name="key">name of the attribute</param>
        /// <returns>default or current double</returns>
        public double getDouble(string key)
        {
            if (!attribs.ContainsKey(key))
            {
                return 0;
            }
            return ((SOLNOTECAttribute<double>)attribs[key]).Value;
        }
    }
}
