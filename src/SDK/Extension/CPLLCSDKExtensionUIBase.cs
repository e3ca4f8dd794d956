#region

using System;
using System.Collections.Generic;
using System.Globalization;
using Crestron.DeviceDrivers.EntityModel.Data;

#endregion

namespace SOLNOTEC.SDK.Extension;

/// <summary>
/// CPLLCSDKExtensionUIBase: the common part of every page widget. A widget owns host properties and
/// actions named after its group id (UI{group}{part}), and emits its markup through CPLLCSDKUIX.
/// </summary>
public class CPLLCSDKExtensionUIBase : IDisposable
{
    /// <summary>
    /// consoleHandler
    /// </summary>
    protected Action<string> consoleHandler;

    /// <summary>
    /// onException
    /// </summary>
    public Action<string, Exception> onException;

    /// <summary>
    /// owner, name and group of the widget
    /// </summary>
    protected readonly ICPLLCOwner owner;
    protected readonly string name;
    protected readonly int group;

    /// <summary>
    /// the host properties, actions and events this widget made
    /// </summary>
    private readonly List<string> propertyKeys = new List<string>();
    private readonly List<string> actionKeys = new List<string>();
    private readonly List<string> eventKeys = new List<string>();

    public CPLLCSDKExtensionUIBase(ICPLLCOwner owner, string name, int group)
    {
        this.owner = owner;
        this.name = name ?? string.Empty;
        this.group = group;
    }

    /// <summary>
    /// onConsole
    /// </summary>
    public Action<string> onConsole
    {
        get { return (owner?.isTesting ?? true) ? consoleHandler : null; }
        set { consoleHandler = value; }
    }

    /// <summary>
    /// Link: the widget's tracing follows its owner (onConsole), so a widget of its own has nothing to link
    /// </summary>
    public virtual void Link(bool isTesting)
    {
    }

    public virtual void establishAttributes()
    {
    }

    public virtual void retrieveAttributes()
    {
    }

    public virtual void establishProperties()
    {
        addProperty("Visible", true);
        addProperty("Enabled", true);
    }

    public virtual void establishActions()
    {
    }

    public virtual void establishEvents()
    {
    }

    public virtual void initializeUI()
    {
    }

    public virtual void updateUI(bool visible = true, bool enabled = true)
    {
        setProperty("Visible", visible);
        setProperty("Enabled", enabled);
    }

    public virtual string createUI(int space = 15)
    {
        return string.Empty;
    }

    public virtual void Dispose()
    {
        foreach (var k in propertyKeys)
        {
            if (owner.Properties.TryGetValue(k, out var p))
            {
                p.Remove();
                owner.Properties.Remove(k);
            }
        }
        foreach (var k in actionKeys)
        {
            SOLNOTECAction.Remove(owner, k);
        }
        propertyKeys.Clear();
        actionKeys.Clear();
        removeEvents();
    }

    /// <summary>
    /// key: the host name of a part of this widget
    /// </summary>
    protected string key(string part)
    {
        return "UI" + group.ToString(CultureInfo.InvariantCulture) + part;
    }

    /// <summary>
    /// addProperty: makes (or remakes) a host property of this widget with its first value
    /// </summary>
    protected void addProperty<T>(string part, T value)
    {
        var k = key(part);
        if (owner.Properties.TryGetValue(k, out var old)) old.Remove();
        owner.Properties[k] = new SOLNOTECProperty<T>(owner, k) { onConsole = consoleHandler, onException = onException, Value = value };
        if (!propertyKeys.Contains(k)) propertyKeys.Add(k);
    }

    /// <summary>
    /// setProperty: sends a value to a host property of this widget, once it exists
    /// </summary>
    protected void setProperty<T>(string part, T value)
    {
        if (owner.Properties.TryGetValue(key(part), out var p) && p is SOLNOTECProperty<T> property)
        {
            property.Value = value;
        }
    }

    /// <summary>
    /// addAction: a command of this widget that the page (dnav:) or the host runs
    /// </summary>
    protected void addAction(string part, Action<IDictionary<string, DriverEntityValue>> handler)
    {
        var k = key(part);
        SOLNOTECAction.Remove(owner, k);
        SOLNOTECAction.UI(owner, k).onExecuted += (n, args) => run(part, () => handler(args));
        if (!actionKeys.Contains(k)) actionKeys.Add(k);
    }

    /// <summary>
    /// addSequence: a command that sequences offer under its label, with an optional value
    /// </summary>
    protected void addSequence<T>(string part, string label, bool hasValue, Action<IDictionary<string, DriverEntityValue>> handler)
    {
        var k = key(part);
        SOLNOTECAction.Remove(owner, k);
        var action = new SOLNOTECAction(owner, k, label) { onConsole = consoleHandler, onException = onException };
        if (hasValue) action.AddParameter<T>("value");
        action.onExecuted += (n, args) => run(part, () => handler(args));
        action.Create(true, false);
        if (!actionKeys.Contains(k)) actionKeys.Add(k);
    }

    /// <summary>
    /// addEvent: an event of this widget that sequences start from
    /// </summary>
    protected SOLNOTECEvent addEvent(string part, string text)
    {
        if (!eventKeys.Contains(key(part))) eventKeys.Add(key(part));
        return new SOLNOTECEvent(owner, key(part), text, true) { onConsole = consoleHandler, onException = onException };
    }

    /// <summary>
    /// addChangeEvent: a pair of events of this widget, for a state turning true and turning false
    /// </summary>
    protected SOLNOTECChangeEvent addChangeEvent(string onPart, string onText, string offPart, string offText)
    {
        foreach (var part in new[] { onPart, offPart }) if (!eventKeys.Contains(key(part))) eventKeys.Add(key(part));
        return new SOLNOTECChangeEvent(owner, key(onPart), onText, key(offPart), offText) { onConsole = consoleHandler, onException = onException };
    }

    /// <summary>
    /// removeEvents: takes the events this widget made off the host
    /// </summary>
    protected void removeEvents()
    {
        foreach (var k in eventKeys) SOLNOTECEvent.Remove(owner, k);
        eventKeys.Clear();
    }

    /// <summary>
    /// parameter: the value a command brings, or the fallback
    /// </summary>
    protected static T parameter<T>(IDictionary<string, DriverEntityValue> args, T fallback, string name = "value")
    {
        if (args == null || !args.TryGetValue(name, out var v)) return fallback;
        try
        {
            return v.GetValueAs<T>();
        }
        catch (Exception)
        {
            return fallback;
        }
    }

    /// <summary>
    /// run: calls back into the page, reporting what goes wrong
    /// </summary>
    protected void run(string what, Action action)
    {
        try
        {
            onConsole?.Invoke(string.Format("{0} {1} {2}", GetType().Name, name, what));
            action();
        }
        catch (Exception ex)
        {
            onException?.Invoke(GetType().Name + " " + name + " " + what, ex);
        }
    }

    /// <summary>
    /// uiElement: one self-closing element with the widget's id, visibility and enabling
    /// </summary>
    protected string uiElement(string element, int space, string attributes)
    {
        return CPLLCSDKUIX.uiBeginOfLine(element, space) + CPLLCSDKUIX.uiId(key(string.Empty)) + attributes + CPLLCSDKUIX.uiVisible(key("Visible")) + CPLLCSDKUIX.uiEnabled(key("Enabled")) + CPLLCSDKUIX.uiEndofLine();
    }
}
