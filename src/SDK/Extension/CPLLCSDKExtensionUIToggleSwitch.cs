#region

using System;

#endregion

namespace SOLNOTEC.SDK.Extension;

/// <summary>
/// CPLLCSDKExtensionUIToggleSwitch: an on/off switch. The device's state is shown with setValue; a
/// switch from the page or a sequence reaches onValueChanged.
/// </summary>
public class CPLLCSDKExtensionUIToggleSwitch : CPLLCSDKExtensionUIBase
{
    /// <summary>
    /// onValueChanged
    /// </summary>
    public Action<bool> onValueChanged;

    /// <summary>
    /// the texts of the two states
    /// </summary>
    private readonly string onText;
    private readonly string offText;

    public CPLLCSDKExtensionUIToggleSwitch(ICPLLCOwner owner, string name, int group, string onText, string offText) : base(owner, name, group)
    {
        this.onText = onText;
        this.offText = offText;
    }

    /// <summary>
    /// hasSequence: sequences may switch it; hasSave: its value is saved with the host
    /// </summary>
    public bool hasSequence { get; set; }
    public bool hasSave { get; set; }

    /// <summary>
    /// Value
    /// </summary>
    public bool Value { get; private set; }

    public override void establishAttributes()
    {
        if (hasSave) owner.nd.addSaved(key("Value"), false);
    }

    public override void retrieveAttributes()
    {
        if (hasSave) Value = owner.nd.getSaved(key("Value"), Value);
    }

    public override void establishProperties()
    {
        base.establishProperties();
        addProperty("Label", name);
        addProperty("Value", Value);
        addProperty("Status", Value ? onText : offText);
    }

    public override void establishActions()
    {
        addAction("Toggle", args => change(parameter(args, !Value)));
        if (!hasSequence) return;
        addSequence<bool>("On", name + " " + onText, false, args => change(true));
        addSequence<bool>("Off", name + " " + offText, false, args => change(false));
    }

    public void initializeUI(string label)
    {
        setProperty("Label", label);
        setValue(Value);
    }

    public override string createUI(int space = 15)
    {
        return uiElement("ToggleSwitch", space, CPLLCSDKUIX.uiLabel(key("Label")) + CPLLCSDKUIX.uiToggleValue(key("Value")) + CPLLCSDKUIX.uiStatus(key("Status")) + CPLLCSDKUIX.uiAction(key("Toggle")));
    }

    /// <summary>
    /// setValue: shows the device's state
    /// </summary>
    public void setValue(bool value)
    {
        Value = value;
        setProperty("Value", value);
        setProperty("Status", value ? onText : offText);
    }

    /// <summary>
    /// change: a switch from the page or a sequence
    /// </summary>
    private void change(bool value)
    {
        setValue(value);
        if (hasSave) owner.nd.storeSaved(key("Value"), value);
        onValueChanged?.Invoke(value);
    }
}
