#region

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace SOLNOTEC.SDK.Extension;

/// <summary>
/// CPLLCSDKExtensionUISignal: one on/off signal of a CPLLCSDKExtensionUISignalList.
/// </summary>
public class CPLLCSDKExtensionUISignal
{
    /// <summary>
    /// the list it belongs to, its place there and its configured name
    /// </summary>
    private readonly CPLLCSDKExtensionUISignalList list;
    internal readonly int index;
    internal string Name = string.Empty;

    internal CPLLCSDKExtensionUISignal(CPLLCSDKExtensionUISignalList list, int index)
    {
        this.list = list;
        this.index = index;
    }

    /// <summary>
    /// State
    /// </summary>
    public bool State { get; internal set; }

    public void raise()
    {
        list.change(this, true);
    }

    public void lower()
    {
        list.change(this, false);
    }
}

/// <summary>
/// CPLLCSDKExtensionUISignalList: on/off signals; those given a name in the configuration are used
/// and shown. A change from the page, the host or raise/lower reaches onStateChanged.
/// </summary>
public class CPLLCSDKExtensionUISignalList : CPLLCSDKExtensionUIBase
{
    /// <summary>
    /// onStateChanged (index, state)
    /// </summary>
    public Action<int, bool> onStateChanged;

    /// <summary>
    /// coverType: the icon of the signals
    /// </summary>
    private readonly string coverType;

    public CPLLCSDKExtensionUISignalList(ICPLLCOwner owner, string coverType, int group, int number) : base(owner, coverType, group)
    {
        this.coverType = coverType ?? string.Empty;
        Signals = Enumerable.Range(0, Math.Max(0, number)).Select(i => new CPLLCSDKExtensionUISignal(this, i)).ToList();
    }

    /// <summary>
    /// Signals, Used (those with a name) and Count (of the used)
    /// </summary>
    public List<CPLLCSDKExtensionUISignal> Signals { get; }
    public List<CPLLCSDKExtensionUISignal> Used => Signals.Where(s => s.Name.Length > 0).ToList();
    public int Count => Used.Count;

    public override void establishAttributes()
    {
        foreach (var s in Signals) owner.nd.addString(key("Name" + (s.index + 1)), "Signal " + (s.index + 1), "Name of signal " + (s.index + 1) + " (empty: not used)", string.Empty, false, false);
    }

    public override void retrieveAttributes()
    {
        foreach (var s in Signals) s.Name = (owner.nd.getString(key("Name" + (s.index + 1))) ?? string.Empty).Trim();
    }

    public override void establishProperties()
    {
        base.establishProperties();
        foreach (var s in Signals)
        {
            addProperty("Label" + (s.index + 1), s.Name);
            addProperty("State" + (s.index + 1), s.State);
        }
    }

    public override void establishActions()
    {
        foreach (var s in Signals) addAction("Signal" + (s.index + 1), args => change(s, parameter(args, !s.State)));
    }

    public override void initializeUI()
    {
        foreach (var s in Signals)
        {
            setProperty("Label" + (s.index + 1), s.Name);
            setProperty("State" + (s.index + 1), s.State);
        }
    }

    public override string createUI(int space = 15)
    {
        return string.Concat(Used.Select(s => CPLLCSDKUIX.uiBeginOfLine("ToggleSwitch", space) + CPLLCSDKUIX.uiId(key("Signal" + (s.index + 1))) + CPLLCSDKUIX.uiAttribute("Icon", coverType) + CPLLCSDKUIX.uiLabel(key("Label" + (s.index + 1))) + CPLLCSDKUIX.uiToggleValue(key("State" + (s.index + 1))) + CPLLCSDKUIX.uiAction(key("Signal" + (s.index + 1))) + CPLLCSDKUIX.uiVisible(key("Visible")) + CPLLCSDKUIX.uiEnabled(key("Enabled")) + CPLLCSDKUIX.uiEndofLine()));
    }

    /// <summary>
    /// change: a signal's new state is shown and handed to the page
    /// </summary>
    internal void change(CPLLCSDKExtensionUISignal signal, bool state)
    {
        if (signal.State == state) return;
        signal.State = state;
        setProperty("State" + (signal.index + 1), state);
        onStateChanged?.Invoke(signal.index, state);
    }
}
