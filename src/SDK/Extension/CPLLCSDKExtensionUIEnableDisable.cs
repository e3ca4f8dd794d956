#region

using System;

#endregion

namespace SOLNOTEC.SDK.Extension;

/// <summary>
/// CPLLCSDKExtensionUIEnableDisable: switches a page on or off; the state is saved with the host and
/// read back at the next start.
/// </summary>
public class CPLLCSDKExtensionUIEnableDisable : CPLLCSDKExtensionUIBase
{
    /// <summary>
    /// onValueChanged
    /// </summary>
    public Action<bool> onValueChanged;

    /// <summary>
    /// stateEvent: the enabled and disabled events for sequences
    /// </summary>
    private SOLNOTECChangeEvent stateEvent;

    public CPLLCSDKExtensionUIEnableDisable(ICPLLCOwner owner, string name, int group) : base(owner, name, group)
    {
    }

    /// <summary>
    /// State
    /// </summary>
    public bool State { get; private set; } = true;

    public override void establishAttributes()
    {
        owner.nd.addSaveEnabled();
    }

    public override void retrieveAttributes()
    {
        State = owner.nd.getSaved("Enabled", true);
        owner.isEnabled = State;
    }

    public override void establishProperties()
    {
        base.establishProperties();
        addProperty("Label", name);
        addProperty("Value", State);
    }

    public override void establishActions()
    {
        addSequence<bool>("Set", name, true, args => setState(parameter(args, !State)));
    }

    public override void establishEvents()
    {
        removeEvents();
        stateEvent = addChangeEvent("EnabledEvent", name + " Enabled", "DisabledEvent", name + " Disabled");
    }

    public override void initializeUI()
    {
        setProperty("Label", name);
        setProperty("Value", State);
    }

    /// <summary>
    /// setState: a new state from the host is saved, shown and handed to the page
    /// </summary>
    private void setState(bool state)
    {
        if (state == State) return;
        State = state;
        owner.isEnabled = state;
        owner.nd.updateSaveEnabled(state);
        setProperty("Value", state);
        stateEvent?.Update(state);
        onValueChanged?.Invoke(state);
    }
}
