#region

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace SOLNOTEC.SDK.Extension;

/// <summary>
/// CPLLCSDKExtensionUIButtonList: a row of buttons of which one is selected. The entries (label,
/// icon, ...) come from the configuration, one item a button, or from the device (setItems). A
/// press reaches onButtonPressed; the entry numbered Repeat (1-based) repeats instead and reaches
/// onButtonRepeat with the last selection.
/// </summary>
public class CPLLCSDKExtensionUIButtonList : CPLLCSDKExtensionUIBase
{
    /// <summary>
    /// onButtonPressed (index), onButtonRepeat (index, last index), onStateChanged (icon, label)
    /// </summary>
    public Action<int> onButtonPressed;
    public Action<int, int> onButtonRepeat;
    public Action<string, string> onStateChanged;

    /// <summary>
    /// coverType (the icon without one of its own), item (the configuration name), number of buttons,
    /// the selected entry and the events of the entries
    /// </summary>
    private readonly string coverType;
    private readonly string item;
    private readonly int number;
    protected int current = -1;
    private readonly List<SOLNOTECEvent> pressedEvents = new List<SOLNOTECEvent>();

    public CPLLCSDKExtensionUIButtonList(ICPLLCOwner owner, string coverType, int group, string item, int number) : base(owner, item, group)
    {
        this.coverType = coverType ?? string.Empty;
        this.item = item ?? string.Empty;
        this.number = Math.Max(0, number);
    }

    /// <summary>
    /// Parameters (the names of an entry's fields), Example, Values (the entries), fromDevice,
    /// Repeat and RepeatName
    /// </summary>
    public string[] Parameters { get; set; } = { "Label", "Icon" };
    public string Example { get; set; } = string.Empty;
    public List<string[]> Values { get; private set; } = new List<string[]>();
    public bool fromDevice { get; set; }
    public int Repeat { get; set; }
    public string RepeatName { get; set; }

    public override void establishAttributes()
    {
        owner.nd.addSaved(key("Selected"), -1L);
        if (fromDevice) return;
        for (int i = 1; i <= number; i++) owner.nd.addParameters(item + i, item + " " + i, Parameters, Example);
    }

    public override void retrieveAttributes()
    {
        if (fromDevice) return;
        var count = Math.Max(1, Parameters?.Length ?? 0);
        Values = Enumerable.Range(1, number).Select(i => owner.nd.getParameters(item + i, count)).Where(v => v[0].Length > 0).ToList();
    }

    public override void establishProperties()
    {
        base.establishProperties();
        addProperty("Icon", getIcon());
        addProperty("Label", getLabel());
        for (int i = 0; i < number; i++)
        {
            addProperty("Label" + i, entryLabel(i));
            addProperty("Icon" + i, entryIcon(i));
            addProperty("Active" + i, i == current);
            addProperty("Visible" + i, i < Values.Count);
        }
    }

    public override void establishActions()
    {
        for (int i = 0; i < number; i++)
        {
            var index = i;
            addAction("Press" + i, args => press(index));
        }
    }

    public override void establishEvents()
    {
        removeEvents();
        pressedEvents.Clear();
        for (int i = 0; i < Values.Count; i++) pressedEvents.Add(addEvent("Pressed" + i, name + ": " + entryLabel(i)));
    }

    public override void initializeUI()
    {
        show();
    }

    public override string createUI(int space = 15)
    {
        return CPLLCSDKUIX.uiButtonGroupBegin(key("Visible"), space) + CPLLCSDKUIX.cEOL + string.Concat(Enumerable.Range(0, number).Select(i => CPLLCSDKUIX.uiBeginOfLine("ButtonElement", space + 3) + CPLLCSDKUIX.uiId(key("Press" + i)) + CPLLCSDKUIX.uiLabel(key("Label" + i)) + CPLLCSDKUIX.uiIcon(key("Icon" + i)) + CPLLCSDKUIX.uiBound("Active", key("Active" + i)) + CPLLCSDKUIX.uiAction(key("Press" + i)) + CPLLCSDKUIX.uiVisible(key("Visible" + i)) + CPLLCSDKUIX.uiEnabled(key("Enabled")) + CPLLCSDKUIX.uiEndofLine())) + CPLLCSDKUIX.uiButtonGroupEnd(space) + CPLLCSDKUIX.cEOL;
    }

    /// <summary>
    /// setItems: the entries, given by the device
    /// </summary>
    public void setItems(IEnumerable<string[]> items)
    {
        Values = (items ?? Enumerable.Empty<string[]>()).Where(v => v != null && v.Length > 0).ToList();
        if (current >= Values.Count) current = -1;
        show();
    }

    /// <summary>
    /// press: selects an entry, or repeats with the repeat entry
    /// </summary>
    public void press(int index)
    {
        if (index < 0 || index >= Values.Count) return;
        if (index < pressedEvents.Count) pressedEvents[index].Trigger();
        if (Repeat > 0 && index == Repeat - 1)
        {
            onButtonRepeat?.Invoke(index, current);
            return;
        }
        select(index);
        owner.nd.storeSaved(key("Selected"), (long)index);
        onButtonPressed?.Invoke(index);
    }

    /// <summary>
    /// next: presses the entry after the selected one
    /// </summary>
    public void next()
    {
        if (Values.Count > 0) press((current + 1) % Values.Count);
    }

    /// <summary>
    /// restore: presses the entry saved at the last press
    /// </summary>
    public void restore()
    {
        press((int)owner.nd.getSaved(key("Selected"), -1L));
    }

    public string getIcon()
    {
        return current < 0 ? string.Empty : entryIcon(current);
    }

    public string getLabel()
    {
        return current < 0 ? string.Empty : entryLabel(current);
    }

    /// <summary>
    /// select: shows an entry as the selected one
    /// </summary>
    protected void select(int index)
    {
        current = index;
        show();
        onStateChanged?.Invoke(getIcon(), getLabel());
    }

    private string entryLabel(int i)
    {
        if (Repeat > 0 && i == Repeat - 1 && !string.IsNullOrEmpty(RepeatName)) return RepeatName;
        return i < Values.Count ? Values[i][0] : string.Empty;
    }

    private string entryIcon(int i)
    {
        return i < Values.Count && Values[i].Length > 1 && Values[i][1].Length > 0 ? Values[i][1] : coverType;
    }

    private void show()
    {
        setProperty("Icon", getIcon());
        setProperty("Label", getLabel());
        for (int i = 0; i < number; i++)
        {
            setProperty("Label" + i, entryLabel(i));
            setProperty("Icon" + i, entryIcon(i));
            setProperty("Active" + i, i == current);
            setProperty("Visible" + i, i < Values.Count);
        }
    }
}
