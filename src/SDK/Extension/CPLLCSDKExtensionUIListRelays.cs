#region

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace SOLNOTEC.SDK.Extension;

/// <summary>
/// CPLLCSDKExtensionUIListRelays: a list of relays, each named in the configuration (or by its
/// default name), shown on or off and switched from the page. A command ("On", "Off", "Press" or,
/// with hasCycle, "Pulse") reaches onCommand; a relay's secondary relays get a page of their own, and
/// their commands reach onSubCommand.
/// </summary>
public class CPLLCSDKExtensionUIListRelays : CPLLCSDKExtensionUIBase
{
    /// <summary>
    /// the commands a relay takes
    /// </summary>
    private static readonly string[] commands = { "On", "Off", "Press", "Pulse" };

    /// <summary>
    /// onCommand (index, command), onSubCommand (index, secondary, command)
    /// </summary>
    public Action<int, string> onCommand;
    public Action<int, int, string> onSubCommand;

    /// <summary>
    /// the relays' state, default names, secondary relays and on/off events
    /// </summary>
    private readonly string coverType;
    private readonly bool[] on;
    private readonly bool[] available;
    private readonly Dictionary<int, string> defaultNames = new Dictionary<int, string>();
    private readonly Dictionary<int, List<string>> subNames = new Dictionary<int, List<string>>();
    private readonly Dictionary<int, List<bool[]>> subStates = new Dictionary<int, List<bool[]>>();
    private bool hasProperties;
    private bool hasActions;
    private SOLNOTECChangeEvent[] relayEvents;

    public CPLLCSDKExtensionUIListRelays(ICPLLCOwner owner, string coverType, int group, string item, int number) : base(owner, item, group)
    {
        this.coverType = coverType ?? string.Empty;
        Item = item ?? string.Empty;
        Count = Math.Max(0, number);
        on = new bool[Count];
        available = Enumerable.Repeat(true, Count).ToArray();
    }

    /// <summary>
    /// hasCycle (relays pulse), hasSubItems (relays have secondary relays), hasTimer (relays have a run time)
    /// </summary>
    public bool hasCycle { get; set; }
    public bool hasSubItems { get; set; }
    public bool hasTimer { get; set; }

    /// <summary>
    /// Item (what a relay is called), Count, TileOn (the tile's word for on)
    /// </summary>
    public string Item { get; }
    public int Count { get; }
    public string TileOn => "On";

    public override void establishAttributes()
    {
        for (int i = 0; i < Count; i++)
        {
            owner.nd.addString(nameKey(i), Item + " " + (i + 1), "Name of " + Item.ToLower() + " " + (i + 1), string.Empty, false, false);
            if (hasTimer) owner.nd.addNumber(nameKey(i) + "Minutes", Item + " " + (i + 1) + " Minutes", "Minutes to run, 0 for no limit", 0, 0, 1440, false, false);
        }
    }

    public override void retrieveAttributes()
    {
        if (hasProperties) show();
    }

    public override void establishProperties()
    {
        base.establishProperties();
        for (int i = 0; i < Count; i++)
        {
            addProperty("Label" + i, ioLabel(i));
            addProperty("On" + i, on[i]);
            addProperty("Offline" + i, !available[i]);
            foreach (var j in subs(i)) addSubProperties(i, j);
        }
        hasProperties = true;
    }

    public override void establishActions()
    {
        for (int i = 0; i < Count; i++)
        {
            var index = i;
            foreach (var c in commands.Where(c => hasCycle || c != "Pulse")) addAction(c + i, args => onCommand?.Invoke(index, c));
            foreach (var j in subs(i)) addSubAction(i, j);
        }
        hasActions = true;
    }

    public override void establishEvents()
    {
        removeEvents();
        relayEvents = Enumerable.Range(0, Count).Select(i => addChangeEvent("OnEvent" + i, ioLabel(i) + " On", "OffEvent" + i, ioLabel(i) + " Off")).ToArray();
    }

    public override void initializeUI()
    {
        show();
    }

    public override string createUI(int space = 15)
    {
        return string.Concat(Enumerable.Range(0, Count).Select(i => CPLLCSDKUIX.uiBeginOfLine("ToggleSwitch", space) + CPLLCSDKUIX.uiId(key("Press" + i)) + CPLLCSDKUIX.uiAttribute("Icon", coverType) + CPLLCSDKUIX.uiLabel(key("Label" + i)) + CPLLCSDKUIX.uiToggleValue(key("On" + i)) + CPLLCSDKUIX.uiAction(key("Press" + i)) + (subs(i).Any() ? CPLLCSDKUIX.uiNavigation(key("Page" + i)) : string.Empty) + CPLLCSDKUIX.uiVisible(key("Visible")) + CPLLCSDKUIX.uiEnabled(key("Enabled")) + CPLLCSDKUIX.uiEndofLine()));
    }

    /// <summary>
    /// createPages: a page for each relay with secondary relays
    /// </summary>
    public string createPages()
    {
        return string.Concat(Enumerable.Range(0, Count).Where(i => subs(i).Any()).Select(i => CPLLCSDKUIX.uiPageBegin(key("Page" + i)) + CPLLCSDKUIX.uiControlGroupBegin(12) + CPLLCSDKUIX.cEOL + string.Concat(subs(i).Select(j => CPLLCSDKUIX.uiBeginOfLine("ToggleSwitch", 15) + CPLLCSDKUIX.uiId(key("Sub" + i + "_" + j)) + CPLLCSDKUIX.uiLabel(key("Label" + i + "_" + j)) + CPLLCSDKUIX.uiToggleValue(key("On" + i + "_" + j)) + CPLLCSDKUIX.uiAction(key("Sub" + i + "_" + j)) + CPLLCSDKUIX.uiEnabled(key("Enabled" + i + "_" + j)) + CPLLCSDKUIX.uiEndofLine())) + CPLLCSDKUIX.uiControlGroupEnd(12) + CPLLCSDKUIX.cEOL + CPLLCSDKUIX.uiPageEnd()));
    }

    /// <summary>
    /// createAlerts: an alert for each relay while it is unavailable
    /// </summary>
    public string createAlerts(int indent)
    {
        return string.Concat(Enumerable.Range(0, Count).Select(i => CPLLCSDKUIX.uiBeginOfLine("Alert", indent) + CPLLCSDKUIX.uiId(key("Alert" + i)) + CPLLCSDKUIX.uiMessageLabel(key("Label" + i)) + CPLLCSDKUIX.uiVisible(key("Offline" + i)) + CPLLCSDKUIX.uiEndofLine()));
    }

    public int countOn()
    {
        return on.Count(b => b);
    }

    /// <summary>
    /// ioLabel: the configured name of a relay, else its default name, else "Item n"
    /// </summary>
    public string ioLabel(int index)
    {
        var name = owner.nd.getString(nameKey(index));
        if (!string.IsNullOrEmpty(name)) return name.Trim();
        return defaultNames.TryGetValue(index, out var d) && !string.IsNullOrEmpty(d) ? d : Item + " " + (index + 1);
    }

    public bool isOn(int index)
    {
        return index >= 0 && index < Count && on[index];
    }

    public void setState(int index, bool on, bool available)
    {
        if (index < 0 || index >= Count) return;
        if (this.on[index] != on) relayEvents?[index].Update(on);
        this.on[index] = on;
        this.available[index] = available;
        setProperty("On" + index, on);
        setProperty("Offline" + index, !available);
    }

    /// <summary>
    /// setSubItems: the names of a relay's secondary relays; true when they changed
    /// </summary>
    public bool setSubItems(int index, List<string> names)
    {
        if (index < 0 || index >= Count) return false;
        names = names ?? new List<string>();
        if (subNames.TryGetValue(index, out var old) && old.SequenceEqual(names)) return false;
        subNames[index] = names.ToList();
        subStates[index] = names.Select(n => new[] { false, true }).ToList();
        foreach (var j in subs(index))
        {
            if (hasProperties) addSubProperties(index, j);
            if (hasActions) addSubAction(index, j);
        }
        return true;
    }

    public void setSubState(int index, int secondary, bool on, bool available)
    {
        if (!subStates.TryGetValue(index, out var states) || secondary < 0 || secondary >= states.Count) return;
        states[secondary] = new[] { on, available };
        setProperty("On" + index + "_" + secondary, on);
        setProperty("Enabled" + index + "_" + secondary, available);
    }

    /// <summary>
    /// getRunMinutes: the configured run time of a relay
    /// </summary>
    public long getRunMinutes(int index)
    {
        return owner.nd.getLong(nameKey(index) + "Minutes");
    }

    public void setDefaultName(int index, string name)
    {
        defaultNames[index] = name;
    }

    public void clearDefaultNames()
    {
        defaultNames.Clear();
    }

    private string nameKey(int index)
    {
        return Item + (index + 1);
    }

    private IEnumerable<int> subs(int index)
    {
        return subNames.TryGetValue(index, out var names) ? Enumerable.Range(0, names.Count) : Enumerable.Empty<int>();
    }

    private void addSubProperties(int i, int j)
    {
        addProperty("Label" + i + "_" + j, subNames[i][j]);
        addProperty("On" + i + "_" + j, subStates[i][j][0]);
        addProperty("Enabled" + i + "_" + j, subStates[i][j][1]);
    }

    private void addSubAction(int i, int j)
    {
        addAction("Sub" + i + "_" + j, args => onSubCommand?.Invoke(i, j, parameter(args, "Press", "command")));
    }

    private void show()
    {
        for (int i = 0; i < Count; i++)
        {
            setProperty("Label" + i, ioLabel(i));
            setProperty("On" + i, on[i]);
            setProperty("Offline" + i, !available[i]);
        }
    }
}
