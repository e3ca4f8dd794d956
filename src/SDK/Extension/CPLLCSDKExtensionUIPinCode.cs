#region

using System;
using SOLNOTEC.BaseClass;
using SOLNOTEC.Support;

#endregion

namespace SOLNOTEC.SDK.Extension;

/// <summary>
/// CPLLCSDKExtensionUIPinCode: locks a page behind the PIN configured for it. The right PIN unlocks
/// the page until no one has used it for the configured number of seconds.
/// </summary>
public class CPLLCSDKExtensionUIPinCode : CPLLCSDKExtensionUIBase
{
    /// <summary>
    /// disabledP: what a disabled page shows instead of its state
    /// </summary>
    public static string disabledP = "Disabled";

    /// <summary>
    /// onPinLocked, onPinUnLocked
    /// </summary>
    public Action onPinLocked;
    public Action onPinUnLocked;

    /// <summary>
    /// settings, the configured PIN, its timeout, the lock state and its events
    /// </summary>
    private readonly CPLLCSDKDeviceSettings settings;
    private string pin = string.Empty;
    private long timeout;
    private bool locked;
    private SOLNOTECTimer lockTimer;
    private readonly object timerLock = new object();
    private SOLNOTECChangeEvent lockEvent;

    public CPLLCSDKExtensionUIPinCode(ICPLLCOwner owner, SOLNOTECBaseDevice device, CPLLCSDKDeviceSettings settings, int group) : this(owner, device?.Name, settings, group)
    {
    }

    public CPLLCSDKExtensionUIPinCode(ICPLLCOwner owner, string name, CPLLCSDKDeviceSettings settings, int group) : base(owner, name, group)
    {
        this.settings = settings;
    }

    /// <summary>
    /// hasPinCode: a PIN is configured and the page is locked
    /// </summary>
    public bool hasPinCode
    {
        get { return pin.Length > 0 && locked; }
    }

    public override void establishAttributes()
    {
        if (settings.promptPin) owner.nd.addPinCode();
    }

    public override void retrieveAttributes()
    {
        pin = settings.promptPin ? (owner.nd.getString("Pin") ?? string.Empty).Trim() : string.Empty;
        timeout = owner.nd.getLong("PinTimeout");
        if (timeout <= 0) timeout = 10;
        stopTimer();
        locked = pin.Length > 0;
    }

    public override void establishProperties()
    {
        base.establishProperties();
        addProperty("Locked", hasPinCode);
        addProperty("Message", string.Empty);
    }

    public override void establishActions()
    {
        addAction("Unlock", args => unlock(parameter(args, string.Empty)));
        addAction("Lock", args => lockPage());
    }

    public override void establishEvents()
    {
        removeEvents();
        lockEvent = pin.Length > 0 ? addChangeEvent("LockedEvent", name + " Locked", "UnlockedEvent", name + " Unlocked") : null;
    }

    public override void initializeUI()
    {
        setProperty("Locked", hasPinCode);
        setProperty("Message", string.Empty);
    }

    public override void updateUI(bool visible = true, bool enabled = true)
    {
        base.updateUI(visible && pin.Length > 0, enabled);
        setProperty("Locked", hasPinCode);
    }

    public override string createUI(int space = 15)
    {
        return uiElement("PinCode", space, CPLLCSDKUIX.uiAttribute("Locked", key("Locked").bind()) + CPLLCSDKUIX.uiMessageLabel(key("Message")) + CPLLCSDKUIX.uiAction(key("Unlock")) + CPLLCSDKUIX.uiButtonAction(key("Lock")));
    }

    /// <summary>
    /// timerExtend: a use of the page keeps it unlocked for another timeout
    /// </summary>
    public void timerExtend()
    {
        lock (timerLock)
        {
            if (lockTimer == null) return;
            lockTimer.Dispose();
            lockTimer = new SOLNOTECTimer(lockPage, timeout);
        }
    }

    public override void Dispose()
    {
        stopTimer();
        base.Dispose();
    }

    /// <summary>
    /// unlock: the right PIN opens the page, a wrong one is reported
    /// </summary>
    private void unlock(string code)
    {
        if (pin.Length == 0 || !locked) return;
        if (code.Trim() != pin)
        {
            setProperty("Message", "Invalid PIN");
            return;
        }
        locked = false;
        lock (timerLock)
        {
            lockTimer?.Dispose();
            lockTimer = new SOLNOTECTimer(lockPage, timeout);
        }
        setProperty("Message", string.Empty);
        setProperty("Locked", false);
        lockEvent?.Update(false);
        onPinUnLocked?.Invoke();
    }

    /// <summary>
    /// lockPage: closes the page again
    /// </summary>
    private void lockPage()
    {
        stopTimer();
        if (pin.Length == 0 || locked) return;
        locked = true;
        setProperty("Locked", true);
        lockEvent?.Update(true);
        onPinLocked?.Invoke();
    }

    private void stopTimer()
    {
        lock (timerLock)
        {
            lockTimer?.Dispose();
            lockTimer = null;
        }
    }
}
