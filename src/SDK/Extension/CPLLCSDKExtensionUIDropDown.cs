#region

using System;
using System.Collections.Generic;
using System.Linq;
using Crestron.DeviceDrivers.EntityModel.Data;

#endregion

namespace SOLNOTEC.SDK.Extension;

/// <summary>
/// CPLLCSDKExtensionUIDropDown: a choice among texts. The device's choice is shown with setValue; a
/// choice from the page or a sequence reaches onValueChanged, and with hasChoiceEvents each choice
/// fires its own event.
/// </summary>
public class CPLLCSDKExtensionUIDropDown : CPLLCSDKExtensionUIBase
{
    /// <summary>
    /// onValueChanged
    /// </summary>
    public Action<string> onValueChanged;

    /// <summary>
    /// the choices, and the events made for them
    /// </summary>
    private List<string> choices = new List<string>();
    private readonly Dictionary<string, SOLNOTECEvent> choiceEvents = new Dictionary<string, SOLNOTECEvent>();

    public CPLLCSDKExtensionUIDropDown(ICPLLCOwner owner, string name, int group, CPLLCSDKDeviceSettings settings) : base(owner, name, group)
    {
    }

    /// <summary>
    /// SequenceName: the name sequences choose by; hasSave: the choice is saved with the host;
    /// hasChoiceEvents: each choice fires an event
    /// </summary>
    public string SequenceName { get; set; }
    public bool hasSave { get; set; }
    public bool hasChoiceEvents { get; set; }

    /// <summary>
    /// Value
    /// </summary>
    public string Value { get; private set; } = string.Empty;

    public override void establishAttributes()
    {
        if (hasSave) owner.nd.addSaved(key("Value"), string.Empty);
    }

    public override void retrieveAttributes()
    {
        if (hasSave) Value = owner.nd.getSaved(key("Value"), Value) ?? string.Empty;
    }

    public override void establishProperties()
    {
        base.establishProperties();
        addProperty("Label", name);
        addProperty("Choices", available());
        addProperty("Value", Value);
    }

    public override void establishActions()
    {
        addAction("Select", args => change(parameter(args, Value)));
        if (!string.IsNullOrEmpty(SequenceName)) addSequence<string>("Sequence", SequenceName, true, args => change(parameter(args, Value)));
    }

    public override void establishEvents()
    {
        removeEvents();
        choiceEvents.Clear();
        if (!hasChoiceEvents) return;
        for (int i = 0; i < choices.Count; i++) choiceEvents[choices[i]] = addEvent("Choice" + i, (SequenceName ?? name) + ": " + choices[i]);
    }

    public void initializeUI(string label)
    {
        setProperty("Label", label);
        setProperty("Choices", available());
        setProperty("Value", Value);
    }

    public override string createUI(int space = 15)
    {
        return uiElement("DropDown", space, CPLLCSDKUIX.uiLabel(key("Label")) + CPLLCSDKUIX.uiBound("Items", key("Choices")) + CPLLCSDKUIX.uiValue(key("Value")) + CPLLCSDKUIX.uiAction(key("Select")));
    }

    /// <summary>
    /// setAvailable: the choices, before the properties are made
    /// </summary>
    public void setAvailable(IEnumerable<string> available)
    {
        choices = (available ?? Enumerable.Empty<string>()).ToList();
    }

    /// <summary>
    /// updateAvailable: new choices, shown at once
    /// </summary>
    public void updateAvailable(IEnumerable<string> available)
    {
        setAvailable(available);
        setProperty("Choices", this.available());
        if (hasChoiceEvents && choiceEvents.Count > 0) establishEvents();
    }

    /// <summary>
    /// setValue: shows the device's choice
    /// </summary>
    public void setValue(string value)
    {
        value = value ?? string.Empty;
        var changed = value != Value;
        Value = value;
        setProperty("Value", value);
        if (changed && choiceEvents.TryGetValue(value, out var choiceEvent)) choiceEvent.Trigger();
    }

    /// <summary>
    /// change: a choice from the page or a sequence
    /// </summary>
    private void change(string value)
    {
        setValue(value);
        if (hasSave) owner.nd.storeSaved(key("Value"), Value);
        onValueChanged?.Invoke(Value);
    }

    private List<DriverEntityAvailableValue> available()
    {
        return choices.Select(c => CPLLCIO.CreateAvailableValue(c, c)).ToList();
    }
}
