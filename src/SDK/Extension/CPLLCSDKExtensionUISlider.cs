#region

using System;

#endregion

namespace SOLNOTEC.SDK.Extension;

/// <summary>
/// CPLLCSDKExtensionUISlider: a number within a range. The device's number is shown with setValue;
/// a number from the page or a sequence reaches onValueChanged.
/// </summary>
public class CPLLCSDKExtensionUISlider<T> : CPLLCSDKExtensionUIBase
{
    /// <summary>
    /// onValueChanged
    /// </summary>
    public Action<T> onValueChanged;

    /// <summary>
    /// units, and the range
    /// </summary>
    private readonly string units;
    private T min;
    private T max;
    private T step;

    public CPLLCSDKExtensionUISlider(ICPLLCOwner owner, string name, int group, string units) : base(owner, name, group)
    {
        this.units = units ?? string.Empty;
        Label = name;
    }

    /// <summary>
    /// Label, Format (text after the number), SequenceName (the name sequences set it by);
    /// hasSave: the number is saved with the host; useGroup: the slider has a control group of its own
    /// </summary>
    public string Label { get; set; }
    public string Format { get; set; }
    public string SequenceName { get; set; }
    public bool hasSave { get; set; }
    public bool useGroup { get; set; }

    /// <summary>
    /// Value
    /// </summary>
    public T Value { get; private set; }

    public override void establishAttributes()
    {
        if (hasSave) owner.nd.addSaved(key("Value"), Value);
    }

    public override void retrieveAttributes()
    {
        if (hasSave) Value = owner.nd.getSaved(key("Value"), Value);
    }

    public override void establishProperties()
    {
        base.establishProperties();
        addProperty("Label", Label);
        addProperty("Format", string.IsNullOrEmpty(Format) ? units : Format);
        addProperty("Min", min);
        addProperty("Max", max);
        addProperty("Step", step);
        addProperty("Value", Value);
    }

    public override void establishActions()
    {
        addAction("Set", args => change(parameter(args, Value)));
        if (!string.IsNullOrEmpty(SequenceName)) addSequence<T>("Sequence", SequenceName, true, args => change(parameter(args, Value)));
    }

    public override void initializeUI()
    {
        initializeUI(Label);
    }

    public void initializeUI(string label)
    {
        setProperty("Label", label);
        setProperty("Format", string.IsNullOrEmpty(Format) ? units : Format);
        publishRange();
        setProperty("Value", Value);
    }

    public override string createUI(int space = 15)
    {
        var slider = uiElement("Slider", useGroup ? space + 3 : space, CPLLCSDKUIX.uiLabel(key("Label")) + CPLLCSDKUIX.uiSliderValue(key("Value")) + CPLLCSDKUIX.uiBound("Min", key("Min")) + CPLLCSDKUIX.uiBound("Max", key("Max")) + CPLLCSDKUIX.uiBound("Step", key("Step")) + CPLLCSDKUIX.uiFormat(key("Format")) + CPLLCSDKUIX.uiAction(key("Set")));
        return useGroup ? CPLLCSDKUIX.uiControlGroupBegin(space) + slider + CPLLCSDKUIX.uiControlGroupEnd(space) : slider;
    }

    /// <summary>
    /// setRange: the range, before the properties are made
    /// </summary>
    public void setRange(T min, T max, T step)
    {
        this.min = min;
        this.max = max;
        this.step = step;
    }

    /// <summary>
    /// updateRange: a new range, shown at once
    /// </summary>
    public void updateRange(T min, T max, T step)
    {
        setRange(min, max, step);
        publishRange();
    }

    /// <summary>
    /// setValue: shows the device's number
    /// </summary>
    public void setValue(T value)
    {
        Value = value;
        setProperty("Value", value);
    }

    /// <summary>
    /// change: a number from the page or a sequence
    /// </summary>
    private void change(T value)
    {
        setValue(value);
        if (hasSave) owner.nd.storeSaved(key("Value"), value);
        onValueChanged?.Invoke(value);
    }

    private void publishRange()
    {
        setProperty("Min", min);
        setProperty("Max", max);
        setProperty("Step", step);
    }
}
