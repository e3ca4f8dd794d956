#region

using System;
using System.Linq;

#endregion

namespace SOLNOTEC.SDK.Extension;

/// <summary>
/// CPLLCSDKExtensionUIDNAV: a direction pad. A key from the page or the host reaches onKeyPressed
/// (1 up, 2 down, 3 left, 4 right, 5 home); with hasEvent each key also fires an event.
/// </summary>
public class CPLLCSDKExtensionUIDNAV : CPLLCSDKExtensionUIBase
{
    /// <summary>
    /// the keys, in the order of their numbers
    /// </summary>
    private static readonly string[] keys = { "Up", "Down", "Left", "Right", "Home" };

    /// <summary>
    /// onKeyPressed
    /// </summary>
    public Action<long> onKeyPressed;

    /// <summary>
    /// the events of the keys
    /// </summary>
    private SOLNOTECEvent[] keyEvents;

    public CPLLCSDKExtensionUIDNAV(ICPLLCOwner owner, string name, int group) : base(owner, name, group)
    {
    }

    /// <summary>
    /// hasEvent: each key fires an event
    /// </summary>
    public bool hasEvent { get; set; }

    public override void establishProperties()
    {
        base.establishProperties();
        addProperty("Label", name);
    }

    public override void establishActions()
    {
        for (int i = 0; i < keys.Length; i++)
        {
            long number = i + 1;
            addAction(keys[i], args => press(number));
        }
    }

    public override void establishEvents()
    {
        removeEvents();
        keyEvents = hasEvent ? keys.Select(k => addEvent(k + "Pressed", name + " " + k)).ToArray() : null;
    }

    public override void initializeUI()
    {
        setProperty("Label", name);
    }

    public override string createUI(int space = 15)
    {
        return uiElement("DNav", space, CPLLCSDKUIX.uiLabel(key("Label")) + string.Concat(keys.Select(k => CPLLCSDKUIX.uiDNAVAction(k + "Action", key(k)))));
    }

    private void press(long number)
    {
        onKeyPressed?.Invoke(number);
        keyEvents?[number - 1].Trigger();
    }
}
