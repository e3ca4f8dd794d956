/*
 * Maps eight capability types onto this partial class, each through a private Setup and Update
 * overload chosen by the static type of the argument. Setup reads the capability's has-flags and
 * declares a named state entry, a range or a callable method only for the features the capability
 * reports. Update later pushes current values under the same string names, but only for state
 * entries and ranges, since methods carry no state. Each method registration wraps the capability
 * call in a lambda that unpacks named parameters, so parameter keys, argument order and the
 * Documentation delegate must agree with the capability's signature. Ranges follow the same
 * pattern through RangeInterface in Setup and Ranger in Update, and the port list does so through
 * MergeListing and Merger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Crestron.DeviceDrivers.EntityModel.Data;
using Crestron.DeviceDrivers.EntityModel.Schema;
namespace SOLNOTEC.SDK.EntityModel
{
    public partial class CPLLCSDKCapabilities
    {
        /// <summary>
        /// Declares the decoder and encoder dictionaries and up to seven stream control methods,
        /// each under its own flag, so a feature that is absent leaves no name behind. The lambdas
        /// capture this capability instance, so later invocations reach it even if Update is later
        /// given a different object.
        /// </summary>
        private void Setup(SOLNOTEC.BaseClass.EntityModel.SOLNOTECMediaStream capability)
        {
            // onConsole is invoked null-conditionally, so when no handler is attached nothing is
            // logged and no exception is raised.
            this.onConsole?.Invoke("Setup(" + Name + ") Setting Up SOLNOTECMediaStream");
            // The dictionary is declared by name and type only; its contents arrive in Update
            // under the same "decoders" key, so the two strings must stay identical.
            if (capability.hasDecoders)
            {
                this.ComponentInterface<System.Collections.Generic.Dictionary<System.String, SOLNOTEC.BaseClass.EntityModel.SOLNOTECMediaStreamDecoder>>("decoders");
            }
            if (capability.hasEncoders)
            {
                this.ComponentInterface<System.Collections.Generic.Dictionary<System.String, SOLNOTEC.BaseClass.EntityModel.SOLNOTECMediaStreamEncoder>>("encoders");
            }
            if (capability.hasSetDecodingLocation)
            {
                // Each registration passes the method name, its Documentation delegate wrapped as
                // Action<SOLNOTECAction>, and a lambda. The keys are read positionally into
                // channel, stream, destination and media; all four are strings, so swapping two of
                // them here would still compile but would pass the wrong values.
                this.MethodInterface("SetDecodingLocation", new Action<SOLNOTECAction>(Documentation.SetDecodingLocation), parameters => capability.SetDecodingLocation(
                    parameters["channelName"].StringValue
                    , parameters["streamName"].StringValue
                    , parameters["destinationLocation"].StringValue
                    , parameters["media"].StringValue
                 ));
            }
            // SetEncoderName takes the single "name" key, unlike the stream methods around it,
            // which take three or four.
            if (capability.hasSetEncoderName)
            {
                this.MethodInterface("SetEncoderName", new Action<SOLNOTECAction>(Documentation.SetEncoderName), parameters => capability.SetEncoderName(
                    parameters["name"].StringValue
                 ));
            }
            if (capability.hasSetEncodingLocation)
            {
                this.MethodInterface("SetEncodingLocation", new Action<SOLNOTECAction>(Documentation.SetEncodingLocation), parameters => capability.SetEncodingLocation(
                    parameters["channelName"].StringValue
                    , parameters["streamName"].StringValue
                    , parameters["destinationLocation"].StringValue
                    , parameters["media"].StringValue
                 ));
            }
            // Decoding start and stop take three strings with no destinationLocation, whereas the
            // encoding start and stop below take four, so their key sets differ.
            if (capability.hasStartDecoding)
            {
                this.MethodInterface("StartDecoding", new Action<SOLNOTECAction>(Documentation.StartDecoding), parameters => capability.StartDecoding(
                    parameters["channelName"].StringValue
                    , parameters["streamName"].StringValue
                    , parameters["media"].StringValue
                 ));
            }
            if (capability.hasStartEncoding)
            {
                this.MethodInterface("StartEncoding", new Action<SOLNOTECAction>(Documentation.StartEncoding), parameters => capability.StartEncoding(
                    parameters["channelName"].StringValue
                    , parameters["streamName"].StringValue
                    , parameters["destinationLocation"].StringValue
                    , parameters["media"].StringValue
                 ));
            }
            if (capability.hasStopDecoding)
            {
                this.MethodInterface("StopDecoding", new Action<SOLNOTECAction>(Documentation.StopDecoding), parameters => capability.StopDecoding(
                    parameters["channelName"].StringValue
                    , parameters["streamName"].StringValue
                    , parameters["media"].StringValue
                 ));
            }
            if (capability.hasStopEncoding)
            {
                this.MethodInterface("StopEncoding", new Action<SOLNOTECAction>(Documentation.StopEncoding), parameters => capability.StopEncoding(
                    parameters["channelName"].StringValue
                    , parameters["streamName"].StringValue
                    , parameters["destinationLocation"].StringValue
                    , parameters["media"].StringValue
                 ));
            }
        }
        /// <summary>
        /// Pushes the current dictionaries under the names Setup declared. For example, hasDecoders
        /// true and hasEncoders false sends only capability.decoders and leaves "encoders"
        /// untouched.
        /// </summary>
        private void Update(SOLNOTEC.BaseClass.EntityModel.SOLNOTECMediaStream capability)
        {
            this.onConsole?.Invoke("Update(" + Name + ") Setting SOLNOTECMediaStream");
            if (capability.hasDecoders)
            {
                this.ComponentInterface<System.Collections.Generic.Dictionary<System.String, SOLNOTEC.BaseClass.EntityModel.SOLNOTECMediaStreamDecoder>>("decoders", capability.decoders);
            }
            if (capability.hasEncoders)
            {
                this.ComponentInterface<System.Collections.Generic.Dictionary<System.String, SOLNOTEC.BaseClass.EntityModel.SOLNOTECMediaStreamEncoder>>("encoders", capability.encoders);
            }
        }
        /// <summary>
        /// Every menu button feature is a parameterless command, so each lambda ignores its
        /// parameters argument and calls the matching capability method directly.
        /// </summary>
        private void Setup(SOLNOTEC.BaseClass.EntityModel.SOLNOTECMenuButton capability)
        {
            this.onConsole?.Invoke("Setup(" + Name + ") Setting Up SOLNOTECMenuButton");
            if (capability.hasBack)
            {
                this.MethodInterface("Back", new Action<SOLNOTECAction>(Documentation.Back), parameters => capability.Back());
            }
            // The name "Clear" is also registered by the numeric keypad Setup below, so an entity
            // with both capabilities requests that name twice.
            if (capability.hasClear)
            {
                this.MethodInterface("Clear", new Action<SOLNOTECAction>(Documentation.Clear), parameters => capability.Clear());
            }
            if (capability.hasDown)
            {
                this.MethodInterface("Down", new Action<SOLNOTECAction>(Documentation.Down), parameters => capability.Down());
            }
            if (capability.hasExit)
            {
                this.MethodInterface("Exit", new Action<SOLNOTECAction>(Documentation.Exit), parameters => capability.Exit());
            }
            if (capability.hasHome)
            {
                this.MethodInterface("Home", new Action<SOLNOTECAction>(Documentation.Home), parameters => capability.Home());
            }
            if (capability.hasInfo)
            {
                this.MethodInterface("Info", new Action<SOLNOTECAction>(Documentation.Info), parameters => capability.Info());
            }
            if (capability.hasLeft)
            {
                this.MethodInterface("Left", new Action<SOLNOTECAction>(Documentation.Left), parameters => capability.Left());
            }
            if (capability.hasMenu)
            {
                this.MethodInterface("Menu", new Action<SOLNOTECAction>(Documentation.Menu), parameters => capability.Menu());
            }
            if (capability.hasOptions)
            {
                this.MethodInterface("Options", new Action<SOLNOTECAction>(Documentation.Options), parameters => capability.Options());
            }
            if (capability.hasPageDown)
            {
                this.MethodInterface("PageDown", new Action<SOLNOTECAction>(Documentation.PageDown), parameters => capability.PageDown());
            }
            if (capability.hasPageUp)
            {
                this.MethodInterface("PageUp", new Action<SOLNOTECAction>(Documentation.PageUp), parameters => capability.PageUp());
            }
            if (capability.hasPopupMenu)
            {
                this.MethodInterface("PopupMenu", new Action<SOLNOTECAction>(Documentation.PopupMenu), parameters => capability.PopupMenu());
            }
            if (capability.hasRight)
            {
                this.MethodInterface("Right", new Action<SOLNOTECAction>(Documentation.Right), parameters => capability.Right());
            }
            if (capability.hasSearch)
            {
                this.MethodInterface("Search", new Action<SOLNOTECAction>(Documentation.Search), parameters => capability.Search());
            }
            if (capability.hasSelect)
            {
                this.MethodInterface("Select", new Action<SOLNOTECAction>(Documentation.Select), parameters => capability.Select());
            }
            if (capability.hasSettings)
            {
                this.MethodInterface("Settings", new Action<SOLNOTECAction>(Documentation.Settings), parameters => capability.Settings());
            }
            if (capability.hasTopMenu)
            {
                this.MethodInterface("TopMenu", new Action<SOLNOTECAction>(Documentation.TopMenu), parameters => capability.TopMenu());
            }
            if (capability.hasUp)
            {
                this.MethodInterface("Up", new Action<SOLNOTECAction>(Documentation.Up), parameters => capability.Up());
            }
        }
        /// <summary>
        /// Only logs, because the menu button Setup declares no state entries and there is no value
        /// to refresh.
        /// </summary>
        private void Update(SOLNOTEC.BaseClass.EntityModel.SOLNOTECMenuButton capability)
        {
            this.onConsole?.Invoke("Update(" + Name + ") Setting SOLNOTECMenuButton");
        }
        /// <summary>
        /// Declares the keypad's entered text as a string entry and registers its key commands;
        /// only Number reads an argument.
        /// </summary>
        private void Setup(SOLNOTEC.BaseClass.EntityModel.SOLNOTECNumericKeypad capability)
        {
            this.onConsole?.Invoke("Setup(" + Name + ") Setting Up SOLNOTECNumericKeypad");
            if (capability.hasText)
            {
                this.ComponentInterface<System.String>("text");
            }
            if (capability.hasAsterisk)
            {
                this.MethodInterface("Asterisk", new Action<SOLNOTECAction>(Documentation.Asterisk), parameters => capability.Asterisk());
            }
            if (capability.hasBackspace)
            {
                this.MethodInterface("Backspace", new Action<SOLNOTECAction>(Documentation.Backspace), parameters => capability.Backspace());
            }
            if (capability.hasClear)
            {
                this.MethodInterface("Clear", new Action<SOLNOTECAction>(Documentation.Clear), parameters => capability.Clear());
            }
            if (capability.hasComma)
            {
                this.MethodInterface("Comma", new Action<SOLNOTECAction>(Documentation.Comma), parameters => capability.Comma());
            }
            if (capability.hasEnter)
            {
                this.MethodInterface("Enter", new Action<SOLNOTECAction>(Documentation.Enter), parameters => capability.Enter());
            }
            if (capability.hasHyphen)
            {
                this.MethodInterface("Hyphen", new Action<SOLNOTECAction>(Documentation.Hyphen), parameters => capability.Hyphen());
            }
            if (capability.hasNumber)
            {
                // The digit is read with StringValue and handed to capability.Number as a string,
                // not converted to a number here.
                this.MethodInterface("Number", new Action<SOLNOTECAction>(Documentation.Number), parameters => capability.Number(
                    parameters["number"].StringValue
                 ));
            }
            if (capability.hasPeriod)
            {
                this.MethodInterface("Period", new Action<SOLNOTECAction>(Documentation.Period), parameters => capability.Period());
            }
            if (capability.hasPound)
            {
                this.MethodInterface("Pound", new Action<SOLNOTECAction>(Documentation.Pound), parameters => capability.Pound());
            }
        }
        /// <summary>
        /// Refreshes only the text entry; the key commands have no state to push.
        /// </summary>
        private void Update(SOLNOTEC.BaseClass.EntityModel.SOLNOTECNumericKeypad capability)
        {
            this.onConsole?.Invoke("Update(" + Name + ") Setting SOLNOTECNumericKeypad");
            if (capability.hasText)
            {
                this.ComponentInterface<System.String>("text", capability.text);
            }
        }
        /// <summary>
        /// Declares the dimmer's level ranges first, then the level entries that name those ranges,
        /// then raise-lower time and the three setters.
        /// </summary>
        private void Setup(SOLNOTEC.BaseClass.EntityModel.SOLNOTECLightDimmerConfiguration capability)
        {
            this.onConsole?.Invoke("Setup(" + Name + ") Setting Up SOLNOTECLightDimmerConfiguration");
            // The range is declared when either the level value or its setter exists, so a setter
            // alone still publishes it. For example, hasMaximumLevel false and hasSetMaximumLevel
            // true yields maximumLevelRange and SetMaximumLevel but no maximumLevel entry.
            if (capability.hasMaximumLevel || capability.hasSetMaximumLevel) /// Ranging for maximumLevel
            {
                this.RangeInterface("maximumLevelRange", capability.maximumLevelRange);
            }
            if (capability.hasMinimumLevel || capability.hasSetMinimumLevel) /// Ranging for minimumLevel
            {
                this.RangeInterface("minimumLevelRange", capability.minimumLevelRange);
            }
            // These come after the RangeInterface calls, so the range name each passes as its
            // second argument is already declared when the entry refers to it; keep that order
            // when adding entries.
            if (capability.hasMaximumLevel)
            {
                this.ComponentInterface<System.Double>("maximumLevel", "maximumLevelRange", null, null, null, null, null);
            }
            if (capability.hasMinimumLevel)
            {
                this.ComponentInterface<System.Double>("minimumLevel", "minimumLevelRange", null, null, null, null, null);
            }
            // Unlike the levels, raise-lower time is an Int64 entry with no range name, so all six
            // trailing arguments are null.
            if (capability.hasRaiseLowerTime)
            {
                this.ComponentInterface<System.Int64>("raiseLowerTime", null, null, null, null, null, null);
            }
            if (capability.hasSetMaximumLevel)
            {
                // Levels are read with GetValueAs<double>(), while raise-lower time below uses
                // NumberLongValue, matching the Double and Int64 entry types declared above.
                this.MethodInterface("SetMaximumLevel", new Action<SOLNOTECAction>(Documentation.SetMaximumLevel), parameters => capability.SetMaximumLevel(
                    parameters["level"].GetValueAs<double>()
                 ));
            }
            if (capability.hasSetMinimumLevel)
            {
                this.MethodInterface("SetMinimumLevel", new Action<SOLNOTECAction>(Documentation.SetMinimumLevel), parameters => capability.SetMinimumLevel(
                    parameters["level"].GetValueAs<double>()
                 ));
            }
            if (capability.hasSetRaiseLowerTime)
            {
                this.MethodInterface("SetRaiseLowerTime", new Action<SOLNOTECAction>(Documentation.SetRaiseLowerTime), parameters => capability.SetRaiseLowerTime(
                    parameters["raiseLowerTime"].NumberLongValue
                 ));
            }
        }
        /// <summary>
        /// Sends each value and then refreshes its range. The either-flag rule repeats the one in
        /// Setup, so the ranges refreshed here are the same ones declared there.
        /// </summary>
        private void Update(SOLNOTEC.BaseClass.EntityModel.SOLNOTECLightDimmerConfiguration capability)
        {
            this.onConsole?.Invoke("Update(" + Name + ") Setting SOLNOTECLightDimmerConfiguration");
            if (capability.hasMaximumLevel)
            {
                this.ComponentInterface<System.Double>("maximumLevel", capability.maximumLevel);
            }
            // Ranger is used here in place of RangeInterface; it receives the same range name and
            // capability.maximumLevelRange as Setup did.
            if (capability.hasMaximumLevel || capability.hasSetMaximumLevel) /// Ranging for maximumLevel
            {
                Ranger("maximumLevelRange", capability.maximumLevelRange);
            }
            if (capability.hasMinimumLevel)
            {
                this.ComponentInterface<System.Double>("minimumLevel", capability.minimumLevel);
            }
            if (capability.hasMinimumLevel || capability.hasSetMinimumLevel) /// Ranging for minimumLevel
            {
                Ranger("minimumLevelRange", capability.minimumLevelRange);
            }
            if (capability.hasRaiseLowerTime)
            {
                this.ComponentInterface<System.Int64>("raiseLowerTime", capability.raiseLowerTime);
            }
        }
        /// <summary>
        /// Declares one dictionary of adapters; no methods are registered for this capability.
        /// </summary>
        private void Setup(SOLNOTEC.BaseClass.EntityModel.SOLNOTECNetworkAdapterInformation capability)
        {
            this.onConsole?.Invoke("Setup(" + Name + ") Setting Up SOLNOTECNetworkAdapterInformation");
            if (capability.hasAdapters)
            {
                this.ComponentInterface<System.Collections.Generic.Dictionary<System.String, SOLNOTEC.BaseClass.EntityModel.SOLNOTECNetworkAdapterInformationAdapter>>("adapters");
            }
        }
        private void Update(SOLNOTEC.BaseClass.EntityModel.SOLNOTECNetworkAdapterInformation capability)
        {
            this.onConsole?.Invoke("Update(" + Name + ") Setting SOLNOTECNetworkAdapterInformation");
            if (capability.hasAdapters)
            {
                this.ComponentInterface<System.Collections.Generic.Dictionary<System.String, SOLNOTEC.BaseClass.EntityModel.SOLNOTECNetworkAdapterInformationAdapter>>("adapters", capability.adapters);
            }
        }
        /// <summary>
        /// Declares the port's four state entries and its enable and disable commands.
        /// </summary>
        private void Setup(SOLNOTEC.BaseClass.EntityModel.SOLNOTECNetworkPort capability)
        {
            this.onConsole?.Invoke("Setup(" + Name + ") Setting Up SOLNOTECNetworkPort");
            if (capability.hasIsEnabled)
            {
                this.ComponentInterface<System.Boolean>("isEnabled");
            }
            if (capability.hasIsLinkUp)
            {
                this.ComponentInterface<System.Boolean>("isLinkUp");
            }
            if (capability.hasNumber)
            {
                this.ComponentInterface<System.Int64>("number");
            }
            if (capability.hasPhysicalStatus)
            {
                this.ComponentInterface<SOLNOTEC.BaseClass.EntityModel.SOLNOTECNetworkPortEthernetPhysicalProperties>("physicalStatus");
            }
            // Disable and Enable are registered with null in the slot where the other methods here
            // pass a Documentation delegate.
            if (capability.hasDisable)
            {
                this.MethodInterface("Disable", null, parameters => capability.Disable());
            }
            if (capability.hasEnable)
            {
                this.MethodInterface("Enable", null, parameters => capability.Enable());
            }
        }
        /// <summary>
        /// Pushes the four state entries that Setup declared, each under the same flag and name.
        /// </summary>
        private void Update(SOLNOTEC.BaseClass.EntityModel.SOLNOTECNetworkPort capability)
        {
            this.onConsole?.Invoke("Update(" + Name + ") Setting SOLNOTECNetworkPort");
            if (capability.hasIsEnabled)
            {
                this.ComponentInterface<System.Boolean>("isEnabled", capability.isEnabled);
            }
            if (capability.hasIsLinkUp)
            {
                this.ComponentInterface<System.Boolean>("isLinkUp", capability.isLinkUp);
            }
            if (capability.hasNumber)
            {
                this.ComponentInterface<System.Int64>("number", capability.number);
            }
            if (capability.hasPhysicalStatus)
            {
                this.ComponentInterface<SOLNOTEC.BaseClass.EntityModel.SOLNOTECNetworkPortEthernetPhysicalProperties>("physicalStatus", capability.physicalStatus);
            }
        }
        /// <summary>
        /// The ports collection goes through MergeListing rather than ComponentInterface. It shares
        /// the "ports" key with Merger in Update.
        /// </summary>
        private void Setup(SOLNOTEC.BaseClass.EntityModel.SOLNOTECNetworkPortContainer capability)
        {
            this.onConsole?.Invoke("Setup(" + Name + ") Setting Up SOLNOTECNetworkPortContainer");
            if (capability.hasPorts)
            {
                this.MergeListing("ports", capability.ports);
            }
        }
        /// <summary>
        /// Merger receives the whole capability.ports under the key MergeListing used, so both
        /// strings must stay identical.
        /// </summary>
        private void Update(SOLNOTEC.BaseClass.EntityModel.SOLNOTECNetworkPortContainer capability)
        {
            this.onConsole?.Invoke("Update(" + Name + ") Setting SOLNOTECNetworkPortContainer");
            if (capability.hasPorts)
            {
                this.Merger("ports", capability.ports);
            }
        }
        /// <summary>
        /// Declares the programmatic timeout range before any entry, then the indicator, timeout
        /// and supported-operation entries, then three setters.
        /// </summary>
        private void Setup(SOLNOTEC.BaseClass.EntityModel.SOLNOTECOccupancySensorConfiguration capability)
        {
            this.onConsole?.Invoke("Setup(" + Name + ") Setting Up SOLNOTECOccupancySensorConfiguration");
            // Same either-flag rule as the dimmer: SetProgrammaticTimeout alone is enough to
            // publish programmaticTimeoutRange.
            if (capability.hasProgrammaticTimeout || capability.hasSetProgrammaticTimeout) /// Ranging for programmaticTimeout
            {
                this.RangeInterface("programmaticTimeoutRange", capability.programmaticTimeoutRange);
            }
            if (capability.hasIndicatorOperation)
            {
                this.ComponentInterface<SOLNOTEC.BaseClass.EntityModel.SOLNOTECOccupancySensorConfigurationIndicatorOperation>("indicatorOperation");
            }
            if (capability.hasLocalTimeout)
            {
                this.ComponentInterface<System.String>("localTimeout");
            }
            if (capability.hasProgrammaticTimeout)
            {
                // Int64 entry tied by name to the range declared above, whereas localTimeout is a
                // plain string entry with no range.
                this.ComponentInterface<System.Int64>("programmaticTimeout", "programmaticTimeoutRange", null, null, null, null, null);
            }
            if (capability.hasSupportedIndicatorOperations)
            {
                this.ComponentInterface<System.Collections.Generic.List<SOLNOTEC.BaseClass.EntityModel.SOLNOTECOccupancySensorConfigurationIndicatorOperation>>("supportedIndicatorOperations");
            }
            if (capability.hasTimeoutType)
            {
                this.ComponentInterface<SOLNOTEC.BaseClass.EntityModel.SOLNOTECOccupancySensorConfigurationTimeoutType>("timeoutType");
            }
            if (capability.hasSetIndicatorOperation)
            {
                // The operation and the timeout type are converted from the parameter's
                // ObjectValue into the capability's own types with ToValue<T>(), while the timeout
                // is read with NumberLongValue to match the Int64 entry.
                this.MethodInterface("SetIndicatorOperation", new Action<SOLNOTECAction>(Documentation.SetIndicatorOperation), parameters => capability.SetIndicatorOperation(
                    parameters["operation"].ObjectValue.ToValue<SOLNOTEC.BaseClass.EntityModel.SOLNOTECOccupancySensorConfigurationIndicatorOperation>()
                 ));
            }
            if (capability.hasSetProgrammaticTimeout)
            {
                this.MethodInterface("SetProgrammaticTimeout", new Action<SOLNOTECAction>(Documentation.SetProgrammaticTimeout), parameters => capability.SetProgrammaticTimeout(
                    parameters["timeout"].NumberLongValue
                 ));
            }
            if (capability.hasSetTimeoutType)
            {
                this.MethodInterface("SetTimeoutType", new Action<SOLNOTECAction>(Documentation.SetTimeoutType), parameters => capability.SetTimeoutType(
                    parameters["type"].ObjectValue.ToValue<SOLNOTEC.BaseClass.EntityModel.SOLNOTECOccupancySensorConfigurationTimeoutType>()
                 ));
            }
        }
        /// <summary>
        /// Refreshes each state entry under its Setup name and refreshes the timeout range after
        /// the timeout value, repeating the either-flag condition from Setup.
        /// </summary>
        private void Update(SOLNOTEC.BaseClass.EntityModel.SOLNOTECOccupancySensorConfiguration capability)
        {
            this.onConsole?.Invoke("Update(" + Name + ") Setting SOLNOTECOccupancySensorConfiguration");
            if (capability.hasIndicatorOperation)
            {
                this.ComponentInterface<SOLNOTEC.BaseClass.EntityModel.SOLNOTECOccupancySensorConfigurationIndicatorOperation>("indicatorOperation", capability.indicatorOperation);
            }
            if (capability.hasLocalTimeout)
            {
                this.ComponentInterface<System.String>("localTimeout", capability.localTimeout);
            }
            if (capability.hasProgrammaticTimeout)
            {
                this.ComponentInterface<System.Int64>("programmaticTimeout", capability.programmaticTimeout);
            }
            if (capability.hasProgrammaticTimeout || capability.hasSetProgrammaticTimeout) /// Ranging for programmaticTimeout
            {
                Ranger("programmaticTimeoutRange", capability.programmaticTimeoutRange);
            }
            if (capability.hasSupportedIndicatorOperations)
            {
                // supportedIndicatorOperations is sent as one whole list through
                // ComponentInterface each time, rather than through Merger as the network ports
                // are.
                this.ComponentInterface<System.Collections.Generic.List<SOLNOTEC.BaseClass.EntityModel.SOLNOTECOccupancySensorConfigurationIndicatorOperation>>("supportedIndicatorOperations", capability.supportedIndicatorOperations);
            }
            if (capability.hasTimeoutType)
            {
                this.ComponentInterface<SOLNOTEC.BaseClass.EntityModel.SOLNOTECOccupancySensorConfigurationTimeoutType>("timeoutType", capability.timeoutType);
            }
        }
    }
}
