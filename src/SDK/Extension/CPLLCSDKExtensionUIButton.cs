/*
 * A button widget built from a CPLLCSDKUIXButton description, which it keeps as Value and may
 * edit. Configuration attributes can replace the described text and icon. Host properties carry
 * the label, icon, feedback and visibility that the markup from createUI binds to. A Press action,
 * made only when the description has one, forwards to onButtonPressed. The Pressed event fires
 * only through triggerEvent, so it exists only after establishEvents.
 */
#region

using System;

#endregion

namespace SOLNOTEC.SDK.Extension;

/// <summary>
/// CPLLCSDKExtensionUIButton: one button described by a CPLLCSDKUIXButton. A press from the page or
/// the host reaches onButtonPressed; triggerEvent fires the button's event for sequences.
/// </summary>
public class CPLLCSDKExtensionUIButton : CPLLCSDKExtensionUIBase
{
    /// <summary>
    /// onButtonPressed
    /// </summary>
    public Action onButtonPressed;

    /// <summary>
    /// pressedEvent
    /// </summary>
    private SOLNOTECEvent pressedEvent;

    /// <summary>
    /// defaultText: the button's own text, shown again when the Text item is cleared
    /// </summary>
    private readonly (string text, string uiText) defaultText;

    /// <summary>
    /// A null name falls back to the button's text, and a null button becomes a default
    /// description, so Value is never null.
    /// </summary>
    public CPLLCSDKExtensionUIButton(ICPLLCOwner owner, string name, int group, CPLLCSDKUIXButton button) : base(owner, name ?? button?.text, group)
    {
        Value = button ?? new CPLLCSDKUIXButton();
        // Kept before retrieveAttributes can overwrite Value.text, so an empty Text attribute
        // restores the described text.
        defaultText = (Value.text, Value.uiText);
    }

    /// <summary>
    /// Value
    /// </summary>
    public CPLLCSDKUIXButton Value { get; }

    public override void establishAttributes()
    {
        // With noAttributes nothing is registered, and retrieveAttributes also returns early.
        if (Value.noAttributes) return;
        owner.nd.addString(key("Text"), name + " Text", "Text of the " + name + " button", Value.text, false, false);
        owner.nd.addString(key("Icon"), name + " Icon", "Icon of the " + name + " button", Value.icon, false, false);
    }

    public override void retrieveAttributes()
    {
        if (Value.noAttributes) return;
        var text = owner.nd.getString(key("Text"));
        var icon = owner.nd.getString(key("Icon"));
        (Value.text, Value.uiText) = string.IsNullOrEmpty(text) ? defaultText : (text, text);
        // An empty Icon attribute keeps the current icon instead of clearing it.
        if (!string.IsNullOrEmpty(icon)) Value.icon = icon;
    }

    public override void establishProperties()
    {
        base.establishProperties();
        addProperty("Label", label());
        addProperty("Icon", Value.icon);
        addProperty("Feedback", Value.uiFeedback);
        // Overrides the true that the base gave Visible, so an inactive button starts hidden.
        setProperty("Visible", Value.active);
    }

    public override void establishActions()
    {
        if (Value.hasAction) addAction("Press", args => onButtonPressed?.Invoke());
    }

    public override void establishEvents()
    {
        // Removing first keeps a repeated call from leaving the earlier Pressed event on the host.
        removeEvents();
        pressedEvent = addEvent("Pressed", name + " Pressed");
    }

    public override void initializeUI()
    {
        setProperty("Label", label());
        setProperty("Icon", Value.icon);
        setProperty("Feedback", Value.uiFeedback);
        setProperty("Visible", Value.active);
    }

    /// <summary>
    /// updateUI: new text and icon, shown or hidden, enabled or not
    /// </summary>
    public void updateUI(string text, string icon, bool visible, bool enabled)
    {
        Value.text = text;
        Value.uiText = text;
        Value.icon = icon;
        Value.active = visible;
        setProperty("Label", label());
        setProperty("Icon", icon);
        // Calls the base overload for Visible and Enabled; Feedback is left as it was.
        updateUI(visible, enabled);
    }

    public override string createUI(int space = 15)
    {
        var action = Value.hasAction ? CPLLCSDKUIX.uiAction(key("Press")) + CPLLCSDKUIX.uiActionParameters(Value.actionParameters) : string.Empty;
        var navigation = Value.hasNavigation ? CPLLCSDKUIX.uiNavigation(Value.navigation) + CPLLCSDKUIX.uiNavigationParameters(Value.navigationParameters) : string.Empty;
        // Feedback binds either as a status icon or as plain status.
        var statusIcon = Value.hasStatusIcon ? CPLLCSDKUIX.uiStatusIcon(key("Feedback")) : CPLLCSDKUIX.uiStatus(key("Feedback"));
        return uiElement("ButtonElement", space, CPLLCSDKUIX.uiLabel(key("Label")) + CPLLCSDKUIX.uiIcon(key("Icon")) + statusIcon + action + navigation);
    }

    /// <summary>
    /// triggerEvent: fires the button's event
    /// </summary>
    public void triggerEvent()
    {
        // Does nothing until establishEvents has made the event.
        pressedEvent?.Trigger();
    }

    private string label()
    {
        // With uiText empty and text "Open", the label is "Open".
        return string.IsNullOrEmpty(Value.uiText) ? Value.text : Value.uiText;
    }
}
