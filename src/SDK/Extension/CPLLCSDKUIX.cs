#region

using SOLNOTEC.BaseClass;
using SOLNOTEC.SDK.Host;
using SOLNOTEC.Support;
using System;

#endregion

// ReSharper disable  InconsistentNaming
// ReSharper disable  StringLiteralTypo

namespace SOLNOTEC.SDK.Extension;

/// <summary>
/// CPLLCSDKUIX
/// </summary>
public static class CPLLCSDKUIX
{
    /// <summary>
    /// cEOL
    /// </summary>
    public const string cEOL = "\r\n";

    /// <summary>
    /// uiRemoveSpaces
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public static string uiRemoveSpaces(this string input)
    {
        return input.Replace(" ", string.Empty);
    }

    /// <summary>
    /// uiSingular
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public static string uiSingular(this string input)
    {
        return input.TrimEnd('s');
    }

    /// <summary>
    /// bind
    /// </summary>
    /// <param name="property"></param>
    /// <returns></returns>
    public static string bind(this string property)
    {
        return "{" + property + "}";
    }

    /// <summary>
    /// translate
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static string translate(this string key)
    {
        return "fr:" + key;
    }

    /// <summary>
    /// fixedName
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static string fixedName(this string name)
    {
        return "fn:" + name;
    }

    /// <summary>
    /// fixedBool
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string fixedBool(this bool value)
    {
        return value ? "fb:true" : "fb:false";
    }

    /// <summary>
    /// variable
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static string variable(this string name)
    {
        return "var:" + name;
    }

    /// <summary>
    /// command
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static string command(this string name)
    {
        return "dnav:" + name;
    }

    /// <summary>
    /// navigate
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public static string navigate(this string target)
    {
        if (string.IsNullOrEmpty(target)) return target;
        if (target == "return" || target.StartsWith("return:") || target.StartsWith("spanel://")) return target;
        return "spanel://" + target;
    }

    /// <summary>
    /// uiHeader
    /// </summary>
    /// <param name="home"></param>
    /// <param name="room"></param>
    /// <returns></returns>
    public static string uiHeader(bool home = false, bool room = true)
    {
        var homeString = home.fixedBool();
        var roomString = room.fixedBool();
        return "<SmartGraphics><DynamicControl>" + string.Format("<IsContainer> {0}fb:true{1}</IsContainer>", " ", cEOL) + string.Format("   <WhiteSpace>normal</WhiteSpace>{0}{1}", " ", cEOL) + string.Format("   <Control Name='Dynamic'>{0}{1}", " ", cEOL) + string.Format("      <AttributeList Name='Root' IsRoot='fb:true'>{0}         <Attribute Name='Prefix'><Value>{1}{2}</Value></Attribute>{3}", " ", homeString, roomString, cEOL) + string.Format("      </AttributeList>{0}   </Control></DynamicControl>{1}  <PageList>{1}", " ", cEOL);
    }

    /// <summary>
    /// uiHeader
    /// </summary>
    /// <param name="home"></param>
    /// <param name="room"></param>
    /// <param name="click"></param>
    /// <param name="tile"></param>
    /// <returns></returns>
    public static string uiHeader(bool home = false, bool room = true, bool click = false, bool tile = false, bool pin = false)
    {
        if (home || pin)
        {
            click = false;
            tile = false;
        }

        if (click == false && tile)
        {
            tile = false;
        }

        var homeString = home.fixedBool();
        var roomString = room.fixedBool();
        var tileString = !tile ? "      <Tile>fb:false</Tile>" : string.Empty;
        if (!tile && !click) tileString = "      <Tile>fb:false</Tile>";
        var clickString = !click ? string.Empty : "      <SingleClick>fb:true</SingleClick>";
        return "<SmartGraphics><DynamicControl>" + string.Format("<IsContainer> {0}fb:true{1}</IsContainer>", " ", cEOL) + string.Format("   <WhiteSpace>normal</WhiteSpace>{0}{1}", " ", cEOL) + string.Format("   <Control Name='Dynamic'>{0}      <AttributeList Name='Root' IsRoot='fb:true'>{1}{2}{3}", " ", tileString, clickString, cEOL) + string.Format("{0}        <Attribute Name='Prefix'><Value>{1}{2}</Value></Attribute>{3}", " ", homeString, roomString, cEOL) + string.Format("      </AttributeList>{0}   </Control></DynamicControl>{1}  <PageList>{1}", " ", cEOL);
    }

    /// <summary>
    /// uiTile
    /// </summary>
    /// <returns></returns>
    public static string uiTile(bool home, bool room, string icon, string? status = null, string? action = null, string? navigation = null, string? secondaryIcon = null, string? altIconText = null, int indent = 3)
    {
        return uiBeginOfLine("Tile", indent) + uiAttribute("Icon", icon) + uiAttribute("AltIconText", altIconText) + uiAttribute("Status", status) + uiAttribute("Action", string.IsNullOrEmpty(action) ? null : action.command()) + uiAttribute("Navigate", navigation.navigate()) + uiAttribute("SecondaryIcon", secondaryIcon) + uiAttribute("Home", home.fixedBool()) + uiAttribute("Room", room.fixedBool()) + uiEndofLine();
    }

    /// <summary>
    /// uiPageBegin
    /// </summary>
    /// <param name="page"></param>
    /// <param name="isDefault"></param>
    /// <returns></returns>
    public static string uiPageBegin(string page, bool isDefault = false)
    {
        string isDefaultString = isDefault.fixedBool();
        return string.Format("{0}  <Page Name='{1}' IsDefault='{2}'>{3}", " ", page, isDefaultString, cEOL) + string.Format("{0}     <IconSet>{1}", " ", cEOL);
    }

    /// <summary>
    /// uiPageSubTitle
    /// </summary>
    /// <param name="page"></param>
    /// <returns></returns>
    public static string uiPageSubTitle(string page)
    {
        return page + "_subtitle";
    }

    /// <summary>
    /// uiPageBegin
    /// </summary>
    /// <param name="page"></param>
    /// <param name="title"></param>
    /// <param name="inputParameters"></param>
    /// <returns></returns>
    public static string uiPageBegin(string page, string title, string? inputParameters = null)
    {
        return string.Format("{0}  <Page Name='{1}'>", " ", page) + "      <PageDetails SubTitleParameter='" + title + "'>" + "      <Buttons Type='Button'><ButtonElement Label='{" + uiPageSubTitle(page) + "}' ActionProperty='{Details}'/></Buttons></PageDetails>" + (string.IsNullOrEmpty(inputParameters) ? string.Empty : "      <InputParams>" + inputParameters + "      </InputParams>") + cEOL + string.Format("{0}     <IconSet>{1}", " ", cEOL);
    }

    /// <summary>
    /// uiPageEnd
    /// </summary>
    /// <returns></returns>
    public static string uiPageEnd()
    {
        return string.Format("{0}     </IconSet>{1}", " ", cEOL) + string.Format("{0}  </Page>{1}", " ", cEOL);
    }

    /// <summary>
    /// uiAlertsBegin
    /// </summary>
    /// <returns></returns>
    public static string uiAlertsBegin(int indent = 3)
    {
        return new string(' ', indent) + "<Alerts>";
    }

    /// <summary>
    /// uiAlertsEnd
    /// </summary>
    /// <returns></returns>
    public static string uiAlertsEnd(int indent = 3)
    {
        return new string(' ', indent) + "</Alerts>";
    }

    /// <summary>
    /// uiFooter
    /// </summary>
    /// <returns></returns>
    public static string uiFooter(string alerts = "")
    {
        return string.Format("{0}  </PageList>{1}", " ", cEOL) + (string.IsNullOrEmpty(alerts) ? string.Format("{0}<Alerts></Alerts>{1}", " ", cEOL) : uiAlertsBegin() + alerts + uiAlertsEnd()) + "</SmartGraphics>";
    }

    /// <summary>
    /// uiControlGroupBegin
    /// </summary>
    /// <returns></returns>
    public static string uiControlGroupBegin(int indent = 12)
    {
        return new string(' ', indent) + "<ControlGroups>";
    }

    /// <summary>
    /// uiControlGroupBegin
    /// </summary>
    /// <param name="visible"></param>
    /// <returns></returns>
    public static string uiControlGroupBegin(string visible, int indent = 12)
    {
        return new string(' ', indent) + "<ControlGroups " + uiVisible(visible) + ">";
    }

    /// <summary>
    /// uiButtonGroupBegin
    /// </summary>
    /// <returns></returns>
    public static string uiButtonGroupBegin(int indent = 15)
    {
        return new string(' ', indent) + "<Buttons Type='Button'>";
    }

    /// <summary>
    /// uiButtonGroupBegin
    /// </summary>
    /// <param name="visible"></param>
    /// <returns></returns>
    public static string uiButtonGroupBegin(string visible, int indent = 15)
    {
        return new string(' ', indent) + "<Buttons Type='Button' " + uiVisible(visible) + ">";
    }

    /// <summary>
    /// uiButtonGroupEnd
    /// </summary>
    /// <returns></returns>
    public static string uiButtonGroupEnd(int indent = 15)
    {
        return new string(' ', indent) + "</Buttons>";
    }

    /// <summary>
    /// uiControlGroupEnd
    /// </summary>
    /// <returns></returns>
    public static string uiControlGroupEnd(int indent = 12)
    {
        return new string(' ', indent) + "</ControlGroups>";
    }

    /// <summary>
    /// uiBeginOfLine
    /// </summary>
    /// <param name="element"></param>
    /// <param name="indent"></param>
    /// <returns></returns>
    public static string uiBeginOfLine(string element, int indent)
    {
        return string.Format("{0}<{1} ", new string(' ', indent), element);
    }

    /// <summary>
    /// uiBeginOfLine
    /// </summary>
    /// <param name="indent"></param>
    /// <returns></returns>
    public static string uiBeginOfLine(int indent)
    {
        return new string(' ', indent);
    }

    /// <summary>
    /// uiNewLine
    /// </summary>
    /// <param name="indent"></param>
    /// <returns></returns>
    public static string uiNewLine(int indent)
    {
        return cEOL + new string(' ', indent);
    }

    /// <summary>
    /// uiEndofLine
    /// </summary>
    /// <param name="close"></param>
    /// <returns></returns>
    public static string uiEndofLine(bool close = true)
    {
        return (close ? "/>" : string.Empty) + cEOL;
    }

    /// <summary>
    /// uiEndElement
    /// </summary>
    /// <param name="element"></param>
    /// <param name="indent"></param>
    /// <returns></returns>
    public static string uiEndElement(string element, int indent)
    {
        return new string(' ', indent) + "</" + element + ">" + cEOL;
    }

    /// <summary>
    /// uiAttribute
    /// </summary>
    /// <param name="name"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string uiAttribute(string name, string? value)
    {
        if (string.IsNullOrEmpty(value)) return string.Empty;
        return name + "='" + value + "' ";
    }

    /// <summary>
    /// uiBound
    /// </summary>
    /// <param name="name"></param>
    /// <param name="property"></param>
    /// <returns></returns>
    public static string uiBound(string name, string property)
    {
        return uiAttribute(name, property.bind());
    }

    /// <summary>
    /// uiCommand
    /// </summary>
    /// <param name="name"></param>
    /// <param name="command"></param>
    /// <returns></returns>
    public static string uiCommand(string name, string command)
    {
        return uiAttribute(name, command.command());
    }

    /// <summary>
    /// uiFixedBool
    /// </summary>
    /// <param name="name"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string uiFixedBool(string name, bool value)
    {
        return uiAttribute(name, value.fixedBool());
    }

    /// <summary>
    /// uiId
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static string uiId(string id)
    {
        return "ID='" + id + "' ";
    }

    /// <summary>
    /// uiIcon
    /// </summary>
    /// <param name="property"></param>
    /// <returns></returns>
    public static string uiIcon(string property)
    {
        return uiBound("Icon", property);
    }

    /// <summary>
    /// uiStatus
    /// </summary>
    /// <param name="property"></param>
    /// <returns></returns>
    public static string uiStatus(string property)
    {
        return uiBound("Status", property);
    }

    /// <summary>
    /// uiStatusIcon
    /// </summary>
    /// <param name="property"></param>
    /// <returns></returns>
    public static string uiStatusIcon(string property)
    {
        return uiBound("StatusIcon", property);
    }

    /// <summary>
    /// uiLabel
    /// </summary>
    /// <param name="property"></param>
    /// <returns></returns>
    public static string uiLabel(string property)
    {
        return uiBound("Label", property);
    }

    /// <summary>
    /// uiSecondaryLabel
    /// </summary>
    /// <param name="property"></param>
    /// <returns></returns>
    public static string uiSecondaryLabel(string property)
    {
        return uiBound("SecondaryLabel", property);
    }

    /// <summary>
    /// uiValue
    /// </summary>
    /// <param name="property"></param>
    /// <returns></returns>
    public static string uiValue(string property)
    {
        return uiBound("Value", property);
    }

    /// <summary>
    /// uiToggleValue
    /// </summary>
    /// <param name="property"></param>
    /// <returns></returns>
    public static string uiToggleValue(string property)
    {
        return uiBound("ToggleValue", property);
    }

    /// <summary>
    /// uiSliderValue
    /// </summary>
    /// <param name="property"></param>
    /// <returns></returns>
    public static string uiSliderValue(string property)
    {
        return uiBound("SliderValue", property);
    }

    /// <summary>
    /// uiTitle
    /// </summary>
    /// <param name="property"></param>
    /// <returns></returns>
    public static string uiTitle(string property)
    {
        return uiBound("Title", property);
    }

    /// <summary>
    /// uiLine1Label
    /// </summary>
    /// <param name="property"></param>
    /// <returns></returns>
    public static string uiLine1Label(string property)
    {
        return uiBound("Line1Label", property);
    }

    /// <summary>
    /// uiLine2Label
    /// </summary>
    /// <param name="property"></param>
    /// <returns></returns>
    public static string uiLine2Label(string property)
    {
        return uiBound("Line2Label", property);
    }

    /// <summary>
    /// uiLine3Label
    /// </summary>
    /// <param name="property"></param>
    /// <returns></returns>
    public static string uiLine3Label(string property)
    {
        return uiBound("Line3Label", property);
    }

    /// <summary>
    /// uiButtonLabel
    /// </summary>
    /// <param name="property"></param>
    /// <returns></returns>
    public static string uiButtonLabel(string property)
    {
        return uiBound("ButtonLabel", property);
    }

    /// <summary>
    /// uiVisible
    /// </summary>
    /// <param name="property"></param>
    /// <returns></returns>
    public static string uiVisible(string property)
    {
        return uiBound("VisibleProperty", property);
    }

    /// <summary>
    /// uiEnabled
    /// </summary>
    /// <param name="property"></param>
    /// <returns></returns>
    public static string uiEnabled(string property)
    {
        return uiBound("EnabledProperty", property);
    }

    /// <summary>
    /// uiFormat
    /// </summary>
    /// <param name="property"></param>
    /// <returns></returns>
    public static string uiFormat(string property)
    {
        return uiBound("Format", property);
    }

    /// <summary>
    /// uiRadialValue
    /// </summary>
    /// <param name="property"></param>
    /// <returns></returns>
    public static string uiRadialValue(string property)
    {
        return uiBound("RadialValue", property);
    }

    /// <summary>
    /// uiGaugeFillColor
    /// </summary>
    /// <param name="property"></param>
    /// <returns></returns>
    public static string uiGaugeFillColor(string property)
    {
        return uiBound("GaugeFillColor", property);
    }

    /// <summary>
    /// uiErrorText
    /// </summary>
    /// <param name="property"></param>
    /// <returns></returns>
    public static string uiErrorText(string property)
    {
        return uiBound("ErrorText", property);
    }

    /// <summary>
    /// uiSource
    /// </summary>
    /// <param name="property"></param>
    /// <returns></returns>
    public static string uiSource(string property)
    {
        return uiBound("Source", property);
    }

    /// <summary>
    /// uiMessageLabel
    /// </summary>
    /// <param name="property"></param>
    /// <returns></returns>
    public static string uiMessageLabel(string property)
    {
        return uiBound("MessageLabel", property);
    }

    public static string uiProceedButtonLabel(string property)
    {
        return uiBound("ProceedButtonLabel", property);
    }

    public static string uiCancelButtonLabel(string property)
    {
        return uiBound("CancelButtonLabel", property);
    }

    /// <summary>
    /// uiItemLabel
    /// </summary>
    /// <param name="subProperty"></param>
    /// <returns></returns>
    public static string uiItemLabel(string subProperty)
    {
        return uiAttribute("SubTitleParameter", "{" + subProperty + "}");
    }

    /// <summary>
    /// uiAction
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    public static string uiAction(string command)
    {
        return uiCommand("Action", command);
    }

    /// <summary>
    /// uiButtonAction
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    public static string uiButtonAction(string command)
    {
        return uiCommand("ButtonAction", command);
    }

    /// <summary>
    /// uiProceedAction
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    public static string uiProceedAction(string command)
    {
        return uiCommand("ProceedButtonAction", command);
    }

    /// <summary>
    /// uiButtonPressAction
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    public static string uiButtonPressAction(string command)
    {
        return uiCommand("ButtonPressAction", command);
    }

    /// <summary>
    /// uiDNAVAction
    /// </summary>
    /// <param name="name"></param>
    /// <param name="command"></param>
    /// <returns></returns>
    public static string uiDNAVAction(string name, string command)
    {
        return uiCommand(name, command);
    }

    /// <summary>
    /// uiNavigation
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public static string uiNavigation(string target)
    {
        return uiAttribute("Navigate", target.navigate());
    }

    /// <summary>
    /// uiActionParameters
    /// </summary>
    /// <param name="parameters"></param>
    /// <returns></returns>
    public static string uiActionParameters(string parameters)
    {
        return uiAttribute("Params", parameters);
    }

    /// <summary>
    /// uiNavigationParameters
    /// </summary>
    /// <param name="parameters"></param>
    /// <returns></returns>
    public static string uiNavigationParameters(string parameters)
    {
        return uiAttribute("NavParams", parameters);
    }

    /// <summary>
    /// uiInputParameters
    /// </summary>
    /// <param name="parameters"></param>
    /// <returns></returns>
    public static string uiInputParameters(string parameters)
    {
        return uiAttribute("InputParameter", parameters);
    }

    /// <summary>
    /// cleanIt
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public static string cleanIt(string input)
    {
        return input.Replace("fr:", string.Empty);
    }

    public static CPLLCSDKUIXButton openButton(CPLLCSDKDeviceSettings settings)
    {
        return new CPLLCSDKUIXButton { icon = settings.iconOpen, text = settings.textOpen, uiText = cleanIt(settings.uiOpen), uiFeedback = cleanIt(settings.uiOpenFeedback), uiMoving = cleanIt(settings.uiOpening), active = settings.hasOpen };
    }

    public static CPLLCSDKUIXButton closeButton(CPLLCSDKDeviceSettings settings)
    {
        return new CPLLCSDKUIXButton { icon = settings.iconClose, text = settings.textClose, uiText = cleanIt(settings.uiClose), uiFeedback = cleanIt(settings.uiCloseFeedback), uiMoving = cleanIt(settings.uiClosing), active = settings.hasClose };
    }

    public static CPLLCSDKUIXButton stopButton(SOLNOTECBaseDeviceOpenCloseStop device, CPLLCSDKDeviceSettings settings)
    {
        return new CPLLCSDKUIXButton { icon = settings.iconStop, text = settings.textStop, uiText = cleanIt(settings.uiStop), uiFeedback = cleanIt(settings.uiStopFeedback), uiMoving = cleanIt(settings.uiStop), active = device.hasStop };
    }
}
