#region

using System;

#endregion

namespace SOLNOTEC.SDK.Extension;

/// <summary>
/// CPLLCSDKExtensionUIToggle: a close and an open button over one value (true: closed). A press
/// reaches onButtonPressed and onValueChanged; every new value reaches onStateChanged with its label
/// and feedback texts.
/// </summary>
public class CPLLCSDKExtensionUIToggle : CPLLCSDKExtensionUIBase
{
    /// <summary>
    /// onButtonPressed, onStateChanged (label, feedback), onValueChanged
    /// </summary>
    public Action onButtonPressed;
    public Action<string, string> onStateChanged;
    public Action<bool> onValueChanged;

    /// <summary>
    /// the two buttons, and the event pair for sequences
    /// </summary>
    protected readonly CPLLCSDKUIXButton close;
    protected readonly CPLLCSDKUIXButton open;
    private SOLNOTECChangeEvent changeEvent;
    private bool value;

    public CPLLCSDKExtensionUIToggle(ICPLLCOwner owner, string name, CPLLCSDKDeviceSettings settings, int group, CPLLCSDKUIXButton close, CPLLCSDKUIXButton open, bool flag) : base(owner, name, group)
    {
        this.close = close ?? new CPLLCSDKUIXButton();
        this.open = open ?? new CPLLCSDKUIXButton();
    }

    /// <summary>
    /// Value: true when closed; set by the page when the PIN locks or unlocks
    /// </summary>
    public bool Value
    {
        get { return value; }
        set { this.value = value; }
    }

    public override void establishProperties()
    {
        base.establishProperties();
        addProperty("Close", close.uiText);
        addProperty("Open", open.uiText);
        addProperty("CloseActive", value);
        addProperty("OpenActive", !value);
        addProperty("Feedback", getFB());
    }

    public override void establishActions()
    {
        if (close.active) addAction("Close", args => press(true));
        if (open.active) addAction("Open", args => press(false));
    }

    public override void establishEvents()
    {
        removeEvents();
        changeEvent = addChangeEvent("Closed", name + " " + close.text, "Opened", name + " " + open.text);
    }

    public override void initializeUI()
    {
        resetUi();
    }

    public override string createUI(int space = 15)
    {
        return CPLLCSDKUIX.uiButtonGroupBegin(space) + CPLLCSDKUIX.cEOL + button(close, "Close", space + 3) + button(open, "Open", space + 3) + CPLLCSDKUIX.uiButtonGroupEnd(space) + CPLLCSDKUIX.cEOL;
    }

    /// <summary>
    /// setValue: shows the device's state
    /// </summary>
    public void setValue(bool value)
    {
        this.value = value;
        changeEvent?.Update(value);
        resetUi();
        onStateChanged?.Invoke(getLabel(), getFB());
    }

    /// <summary>
    /// getFB: the feedback text of the state
    /// </summary>
    public virtual string getFB()
    {
        var b = value ? close : open;
        return string.IsNullOrEmpty(b.uiFeedback) ? b.text : b.uiFeedback;
    }

    /// <summary>
    /// getLabel: the label of the state
    /// </summary>
    public string getLabel()
    {
        var b = value ? close : open;
        return string.IsNullOrEmpty(b.uiText) ? b.text : b.uiText;
    }

    /// <summary>
    /// resetUi: shows the buttons for the current value again
    /// </summary>
    public void resetUi()
    {
        setProperty("Close", close.uiText);
        setProperty("Open", open.uiText);
        setProperty("CloseActive", value);
        setProperty("OpenActive", !value);
        setProperty("Feedback", getFB());
    }

    /// <summary>
    /// press: a press of the close (true) or open (false) button
    /// </summary>
    protected void press(bool closing)
    {
        onButtonPressed?.Invoke();
        setValue(closing);
        onValueChanged?.Invoke(closing);
    }

    /// <summary>
    /// button: the markup of one button
    /// </summary>
    protected string button(CPLLCSDKUIXButton b, string part, int space)
    {
        if (!b.active) return string.Empty;
        return CPLLCSDKUIX.uiBeginOfLine("ButtonElement", space) + CPLLCSDKUIX.uiId(key(part)) + CPLLCSDKUIX.uiAttribute("Icon", b.icon) + CPLLCSDKUIX.uiLabel(key(part)) + CPLLCSDKUIX.uiBound("Active", key(part + "Active")) + CPLLCSDKUIX.uiStatus(key("Feedback")) + CPLLCSDKUIX.uiAction(key(part)) + CPLLCSDKUIX.uiVisible(key("Visible")) + CPLLCSDKUIX.uiEnabled(key("Enabled")) + CPLLCSDKUIX.uiEndofLine();
    }
}
