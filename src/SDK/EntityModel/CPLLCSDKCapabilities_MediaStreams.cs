using System;
using System.Collections.Generic;
using System.Linq;
using Crestron.DeviceDrivers.EntityModel.Data;
using Crestron.DeviceDrivers.EntityModel.Schema;
namespace SOLNOTEC.SDK.EntityModel
{
    public partial class CPLLCSDKCapabilities
    {
        private void Setup(SOLNOTEC.BaseClass.EntityModel.SOLNOTECMediaStream b)
        {
            this.onConsole?.Invoke("Setup(" + Name + ") Setting Up SOLNOTECMediaStream");
            if (b.hasDecoders)
            {
                this.ComponentInterface<System.Collections.Generic.Dictionary<System.String, SOLNOTEC.BaseClass.EntityModel.SOLNOTECMediaStreamDecoder>>("decoders");
            }
            if (b.hasEncoders)
            {
                this.ComponentInterface<System.Collections.Generic.Dictionary<System.String, SOLNOTEC.BaseClass.EntityModel.SOLNOTECMediaStreamEncoder>>("encoders");
            }
            if (b.hasSetDecodingLocation)
            {
                this.MethodInterface("SetDecodingLocation", new Action<SOLNOTECAction>(Documentation.SetDecodingLocation), dicttoobj => b.SetDecodingLocation(
                    dicttoobj["channelName"].StringValue
                    , dicttoobj["streamName"].StringValue
                    , dicttoobj["destinationLocation"].StringValue
                    , dicttoobj["media"].StringValue
                 ));
            }
            if (b.hasSetEncoderName)
            {
                this.MethodInterface("SetEncoderName", new Action<SOLNOTECAction>(Documentation.SetEncoderName), dicttoobj => b.SetEncoderName(
                    dicttoobj["name"].StringValue
                 ));
            }
            if (b.hasSetEncodingLocation)
            {
                this.MethodInterface("SetEncodingLocation", new Action<SOLNOTECAction>(Documentation.SetEncodingLocation), dicttoobj => b.SetEncodingLocation(
                    dicttoobj["channelName"].StringValue
                    , dicttoobj["streamName"].StringValue
                    , dicttoobj["destinationLocation"].StringValue
                    , dicttoobj["media"].StringValue
                 ));
            }
            if (b.hasStartDecoding)
            {
                this.MethodInterface("StartDecoding", new Action<SOLNOTECAction>(Documentation.StartDecoding), dicttoobj => b.StartDecoding(
                    dicttoobj["channelName"].StringValue
                    , dicttoobj["streamName"].StringValue
                    , dicttoobj["media"].StringValue
                 ));
            }
            if (b.hasStartEncoding)
            {
                this.MethodInterface("StartEncoding", new Action<SOLNOTECAction>(Documentation.StartEncoding), dicttoobj => b.StartEncoding(
                    dicttoobj["channelName"].StringValue
                    , dicttoobj["streamName"].StringValue
                    , dicttoobj["destinationLocation"].StringValue
                    , dicttoobj["media"].StringValue
                 ));
            }
            if (b.hasStopDecoding)
            {
                this.MethodInterface("StopDecoding", new Action<SOLNOTECAction>(Documentation.StopDecoding), dicttoobj => b.StopDecoding(
                    dicttoobj["channelName"].StringValue
                    , dicttoobj["streamName"].StringValue
                    , dicttoobj["media"].StringValue
                 ));
            }
            if (b.hasStopEncoding)
            {
                this.MethodInterface("StopEncoding", new Action<SOLNOTECAction>(Documentation.StopEncoding), dicttoobj => b.StopEncoding(
                    dicttoobj["channelName"].StringValue
                    , dicttoobj["streamName"].StringValue
                    , dicttoobj["destinationLocation"].StringValue
                    , dicttoobj["media"].StringValue
                 ));
            }
        }
        private void Update(SOLNOTEC.BaseClass.EntityModel.SOLNOTECMediaStream b)
        {
            this.onConsole?.Invoke("Update(" + Name + ") Setting SOLNOTECMediaStream");
            if (b.hasDecoders)
            {
                this.ComponentInterface<System.Collections.Generic.Dictionary<System.String, SOLNOTEC.BaseClass.EntityModel.SOLNOTECMediaStreamDecoder>>("decoders", b.decoders);
            }
            if (b.hasEncoders)
            {
                this.ComponentInterface<System.Collections.Generic.Dictionary<System.String, SOLNOTEC.BaseClass.EntityModel.SOLNOTECMediaStreamEncoder>>("encoders", b.encoders);
            }
        }
        private void Setup(SOLNOTEC.BaseClass.EntityModel.SOLNOTECMenuButton b)
        {
            this.onConsole?.Invoke("Setup(" + Name + ") Setting Up SOLNOTECMenuButton");
            if (b.hasBack)
            {
                this.MethodInterface("Back", new Action<SOLNOTECAction>(Documentation.Back), dicttoobj => b.Back());
            }
            if (b.hasClear)
            {
                this.MethodInterface("Clear", new Action<SOLNOTECAction>(Documentation.Clear), dicttoobj => b.Clear());
            }
            if (b.hasDown)
            {
                this.MethodInterface("Down", new Action<SOLNOTECAction>(Documentation.Down), dicttoobj => b.Down());
            }
            if (b.hasExit)
            {
                this.MethodInterface("Exit", new Action<SOLNOTECAction>(Documentation.Exit), dicttoobj => b.Exit());
            }
            if (b.hasHome)
            {
                this.MethodInterface("Home", new Action<SOLNOTECAction>(Documentation.Home), dicttoobj => b.Home());
            }
            if (b.hasInfo)
            {
                this.MethodInterface("Info", new Action<SOLNOTECAction>(Documentation.Info), dicttoobj => b.Info());
            }
            if (b.hasLeft)
            {
                this.MethodInterface("Left", new Action<SOLNOTECAction>(Documentation.Left), dicttoobj => b.Left());
            }
            if (b.hasMenu)
            {
                this.MethodInterface("Menu", new Action<SOLNOTECAction>(Documentation.Menu), dicttoobj => b.Menu());
            }
            if (b.hasOptions)
            {
                this.MethodInterface("Options", new Action<SOLNOTECAction>(Documentation.Options), dicttoobj => b.Options());
            }
            if (b.hasPageDown)
            {
                this.MethodInterface("PageDown", new Action<SOLNOTECAction>(Documentation.PageDown), dicttoobj => b.PageDown());
            }
            if (b.hasPageUp)
            {
                this.MethodInterface("PageUp", new Action<SOLNOTECAction>(Documentation.PageUp), dicttoobj => b.PageUp());
            }
            if (b.hasPopupMenu)
            {
                this.MethodInterface("PopupMenu", new Action<SOLNOTECAction>(Documentation.PopupMenu), dicttoobj => b.PopupMenu());
            }
            if (b.hasRight)
            {
                this.MethodInterface("Right", new Action<SOLNOTECAction>(Documentation.Right), dicttoobj => b.Right());
            }
            if (b.hasSearch)
            {
                this.MethodInterface("Search", new Action<SOLNOTECAction>(Documentation.Search), dicttoobj => b.Search());
            }
            if (b.hasSelect)
            {
                this.MethodInterface("Select", new Action<SOLNOTECAction>(Documentation.Select), dicttoobj => b.Select());
            }
            if (b.hasSettings)
            {
                this.MethodInterface("Settings", new Action<SOLNOTECAction>(Documentation.Settings), dicttoobj => b.Settings());
            }
            if (b.hasTopMenu)
            {
                this.MethodInterface("TopMenu", new Action<SOLNOTECAction>(Documentation.TopMenu), dicttoobj => b.TopMenu());
            }
            if (b.hasUp)
            {
                this.MethodInterface("Up", new Action<SOLNOTECAction>(Documentation.Up), dicttoobj => b.Up());
            }
        }
        private void Update(SOLNOTEC.BaseClass.EntityModel.SOLNOTECMenuButton b)
        {
            this.onConsole?.Invoke("Update(" + Name + ") Setting SOLNOTECMenuButton");
        }
        private void Setup(SOLNOTEC.BaseClass.EntityModel.SOLNOTECNumericKeypad b)
        {
            this.onConsole?.Invoke("Setup(" + Name + ") Setting Up SOLNOTECNumericKeypad");
            if (b.hasText)
            {
                this.ComponentInterface<System.String>("text");
            }
            if (b.hasAsterisk)
            {
                this.MethodInterface("Asterisk", new Action<SOLNOTECAction>(Documentation.Asterisk), dicttoobj => b.Asterisk());
            }
            if (b.hasBackspace)
            {
                this.MethodInterface("Backspace", new Action<SOLNOTECAction>(Documentation.Backspace), dicttoobj => b.Backspace());
            }
            if (b.hasClear)
            {
                this.MethodInterface("Clear", new Action<SOLNOTECAction>(Documentation.Clear), dicttoobj => b.Clear());
            }
            if (b.hasComma)
            {
                this.MethodInterface("Comma", new Action<SOLNOTECAction>(Documentation.Comma), dicttoobj => b.Comma());
            }
            if (b.hasEnter)
            {
                this.MethodInterface("Enter", new Action<SOLNOTECAction>(Documentation.Enter), dicttoobj => b.Enter());
            }
            if (b.hasHyphen)
            {
                this.MethodInterface("Hyphen", new Action<SOLNOTECAction>(Documentation.Hyphen), dicttoobj => b.Hyphen());
            }
            if (b.hasNumber)
            {
                this.MethodInterface("Number", new Action<SOLNOTECAction>(Documentation.Number), dicttoobj => b.Number(
                    dicttoobj["number"].StringValue
                 ));
            }
            if (b.hasPeriod)
            {
                this.MethodInterface("Period", new Action<SOLNOTECAction>(Documentation.Period), dicttoobj => b.Period());
            }
            if (b.hasPound)
            {
                this.MethodInterface("Pound", new Action<SOLNOTECAction>(Documentation.Pound), dicttoobj => b.Pound());
            }
        }
        private void Update(SOLNOTEC.BaseClass.EntityModel.SOLNOTECNumericKeypad b)
        {
            this.onConsole?.Invoke("Update(" + Name + ") Setting SOLNOTECNumericKeypad");
            if (b.hasText)
            {
                this.ComponentInterface<System.String>("text", b.text);
            }
        }
        private void Setup(SOLNOTEC.BaseClass.EntityModel.SOLNOTECLightDimmerConfiguration b)
        {
            this.onConsole?.Invoke("Setup(" + Name + ") Setting Up SOLNOTECLightDimmerConfiguration");
            if (b.hasMaximumLevel || b.hasSetMaximumLevel) /// Ranging for maximumLevel
            {
                this.RangeInterface("maximumLevelRange", b.maximumLevelRange);
            }
            if (b.hasMinimumLevel || b.hasSetMinimumLevel) /// Ranging for minimumLevel
            {
                this.RangeInterface("minimumLevelRange", b.minimumLevelRange);
            }
            if (b.hasMaximumLevel)
            {
                this.ComponentInterface<System.Double>("maximumLevel", "maximumLevelRange", null, null, null, null, null);
            }
            if (b.hasMinimumLevel)
            {
                this.ComponentInterface<System.Double>("minimumLevel", "minimumLevelRange", null, null, null, null, null);
            }
            if (b.hasRaiseLowerTime)
            {
                this.ComponentInterface<System.Int64>("raiseLowerTime", null, null, null, null, null, null);
            }
            if (b.hasSetMaximumLevel)
            {
                this.MethodInterface("SetMaximumLevel", new Action<SOLNOTECAction>(Documentation.SetMaximumLevel), dicttoobj => b.SetMaximumLevel(
                    dicttoobj["level"].GetValueAs<double>()
                 ));
            }
            if (b.hasSetMinimumLevel)
            {
                this.MethodInterface("SetMinimumLevel", new Action<SOLNOTECAction>(Documentation.SetMinimumLevel), dicttoobj => b.SetMinimumLevel(
                    dicttoobj["level"].GetValueAs<double>()
                 ));
            }
            if (b.hasSetRaiseLowerTime)
            {
                this.MethodInterface("SetRaiseLowerTime", new Action<SOLNOTECAction>(Documentation.SetRaiseLowerTime), dicttoobj => b.SetRaiseLowerTime(
                    dicttoobj["raiseLowerTime"].NumberLongValue
                 ));
            }
        }
        private void Update(SOLNOTEC.BaseClass.EntityModel.SOLNOTECLightDimmerConfiguration b)
        {
            this.onConsole?.Invoke("Update(" + Name + ") Setting SOLNOTECLightDimmerConfiguration");
            if (b.hasMaximumLevel)
            {
                this.ComponentInterface<System.Double>("maximumLevel", b.maximumLevel);
            }
            if (b.hasMaximumLevel || b.hasSetMaximumLevel) /// Ranging for maximumLevel
            {
                Ranger("maximumLevelRange", b.maximumLevelRange);
            }
            if (b.hasMinimumLevel)
            {
                this.ComponentInterface<System.Double>("minimumLevel", b.minimumLevel);
            }
            if (b.hasMinimumLevel || b.hasSetMinimumLevel) /// Ranging for minimumLevel
            {
                Ranger("minimumLevelRange", b.minimumLevelRange);
            }
            if (b.hasRaiseLowerTime)
            {
                this.ComponentInterface<System.Int64>("raiseLowerTime", b.raiseLowerTime);
            }
        }
        private void Setup(SOLNOTEC.BaseClass.EntityModel.SOLNOTECNetworkAdapterInformation b)
        {
            this.onConsole?.Invoke("Setup(" + Name + ") Setting Up SOLNOTECNetworkAdapterInformation");
            if (b.hasAdapters)
            {
                this.ComponentInterface<System.Collections.Generic.Dictionary<System.String, SOLNOTEC.BaseClass.EntityModel.SOLNOTECNetworkAdapterInformationAdapter>>("adapters");
            }
        }
        private void Update(SOLNOTEC.BaseClass.EntityModel.SOLNOTECNetworkAdapterInformation b)
        {
            this.onConsole?.Invoke("Update(" + Name + ") Setting SOLNOTECNetworkAdapterInformation");
            if (b.hasAdapters)
            {
                this.ComponentInterface<System.Collections.Generic.Dictionary<System.String, SOLNOTEC.BaseClass.EntityModel.SOLNOTECNetworkAdapterInformationAdapter>>("adapters", b.adapters);
            }
        }
        private void Setup(SOLNOTEC.BaseClass.EntityModel.SOLNOTECNetworkPort b)
        {
            this.onConsole?.Invoke("Setup(" + Name + ") Setting Up SOLNOTECNetworkPort");
            if (b.hasIsEnabled)
            {
                this.ComponentInterface<System.Boolean>("isEnabled");
            }
            if (b.hasIsLinkUp)
            {
                this.ComponentInterface<System.Boolean>("isLinkUp");
            }
            if (b.hasNumber)
            {
                this.ComponentInterface<System.Int64>("number");
            }
            if (b.hasPhysicalStatus)
            {
                this.ComponentInterface<SOLNOTEC.BaseClass.EntityModel.SOLNOTECNetworkPortEthernetPhysicalProperties>("physicalStatus");
            }
            if (b.hasDisable)
            {
                this.MethodInterface("Disable", null, dicttoobj => b.Disable());
            }
            if (b.hasEnable)
            {
                this.MethodInterface("Enable", null, dicttoobj => b.Enable());
            }
        }
        private void Update(SOLNOTEC.BaseClass.EntityModel.SOLNOTECNetworkPort b)
        {
            this.onConsole?.Invoke("Update(" + Name + ") Setting SOLNOTECNetworkPort");
            if (b.hasIsEnabled)
            {
                this.ComponentInterface<System.Boolean>("isEnabled", b.isEnabled);
            }
            if (b.hasIsLinkUp)
            {
                this.ComponentInterface<System.Boolean>("isLinkUp", b.isLinkUp);
            }
            if (b.hasNumber)
            {
                this.ComponentInterface<System.Int64>("number", b.number);
            }
            if (b.hasPhysicalStatus)
            {
                this.ComponentInterface<SOLNOTEC.BaseClass.EntityModel.SOLNOTECNetworkPortEthernetPhysicalProperties>("physicalStatus", b.physicalStatus);
            }
        }
        private void Setup(SOLNOTEC.BaseClass.EntityModel.SOLNOTECNetworkPortContainer b)
        {
            this.onConsole?.Invoke("Setup(" + Name + ") Setting Up SOLNOTECNetworkPortContainer");
            if (b.hasPorts)
            {
                this.MergeListing("ports", b.ports);
            }
        }
        private void Update(SOLNOTEC.BaseClass.EntityModel.SOLNOTECNetworkPortContainer b)
        {
            this.onConsole?.Invoke("Update(" + Name + ") Setting SOLNOTECNetworkPortContainer");
            if (b.hasPorts)
            {
                this.Merger("ports", b.ports);
            }
        }
        private void Setup(SOLNOTEC.BaseClass.EntityModel.SOLNOTECOccupancySensorConfiguration b)
        {
            this.onConsole?.Invoke("Setup(" + Name + ") Setting Up SOLNOTECOccupancySensorConfiguration");
            if (b.hasProgrammaticTimeout || b.hasSetProgrammaticTimeout) /// Ranging for programmaticTimeout
            {
                this.RangeInterface("programmaticTimeoutRange", b.programmaticTimeoutRange);
            }
            if (b.hasIndicatorOperation)
            {
                this.ComponentInterface<SOLNOTEC.BaseClass.EntityModel.SOLNOTECOccupancySensorConfigurationIndicatorOperation>("indicatorOperation");
            }
            if (b.hasLocalTimeout)
            {
                this.ComponentInterface<System.String>("localTimeout");
            }
            if (b.hasProgrammaticTimeout)
            {
                this.ComponentInterface<System.Int64>("programmaticTimeout", "programmaticTimeoutRange", null, null, null, null, null);
            }
            if (b.hasSupportedIndicatorOperations)
            {
                this.ComponentInterface<System.Collections.Generic.List<SOLNOTEC.BaseClass.EntityModel.SOLNOTECOccupancySensorConfigurationIndicatorOperation>>("supportedIndicatorOperations");
            }
            if (b.hasTimeoutType)
            {
                this.ComponentInterface<SOLNOTEC.BaseClass.EntityModel.SOLNOTECOccupancySensorConfigurationTimeoutType>("timeoutType");
            }
            if (b.hasSetIndicatorOperation)
            {
                this.MethodInterface("SetIndicatorOperation", new Action<SOLNOTECAction>(Documentation.SetIndicatorOperation), dicttoobj => b.SetIndicatorOperation(
                    dicttoobj["operation"].ObjectValue.ToValue<SOLNOTEC.BaseClass.EntityModel.SOLNOTECOccupancySensorConfigurationIndicatorOperation>()
                 ));
            }
            if (b.hasSetProgrammaticTimeout)
            {
                this.MethodInterface("SetProgrammaticTimeout", new Action<SOLNOTECAction>(Documentation.SetProgrammaticTimeout), dicttoobj => b.SetProgrammaticTimeout(
                    dicttoobj["timeout"].NumberLongValue
                 ));
            }
            if (b.hasSetTimeoutType)
            {
                this.MethodInterface("SetTimeoutType", new Action<SOLNOTECAction>(Documentation.SetTimeoutType), dicttoobj => b.SetTimeoutType(
                    dicttoobj["type"].ObjectValue.ToValue<SOLNOTEC.BaseClass.EntityModel.SOLNOTECOccupancySensorConfigurationTimeoutType>()
                 ));
            }
        }
        private void Update(SOLNOTEC.BaseClass.EntityModel.SOLNOTECOccupancySensorConfiguration b)
        {
            this.onConsole?.Invoke("Update(" + Name + ") Setting SOLNOTECOccupancySensorConfiguration");
            if (b.hasIndicatorOperation)
            {
                this.ComponentInterface<SOLNOTEC.BaseClass.EntityModel.SOLNOTECOccupancySensorConfigurationIndicatorOperation>("indicatorOperation", b.indicatorOperation);
            }
            if (b.hasLocalTimeout)
            {
                this.ComponentInterface<System.String>("localTimeout", b.localTimeout);
            }
            if (b.hasProgrammaticTimeout)
            {
                this.ComponentInterface<System.Int64>("programmaticTimeout", b.programmaticTimeout);
            }
            if (b.hasProgrammaticTimeout || b.hasSetProgrammaticTimeout) /// Ranging for programmaticTimeout
            {
                Ranger("programmaticTimeoutRange", b.programmaticTimeoutRange);
            }
            if (b.hasSupportedIndicatorOperations)
            {
                this.ComponentInterface<System.Collections.Generic.List<SOLNOTEC.BaseClass.EntityModel.SOLNOTECOccupancySensorConfigurationIndicatorOperation>>("supportedIndicatorOperations", b.supportedIndicatorOperations);
            }
            if (b.hasTimeoutType)
            {
                this.ComponentInterface<SOLNOTEC.BaseClass.EntityModel.SOLNOTECOccupancySensorConfigurationTimeoutType>("timeoutType", b.timeoutType);
            }
        }
    }
}
