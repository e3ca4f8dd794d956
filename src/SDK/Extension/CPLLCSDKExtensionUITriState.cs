#region

using System;
using SOLNOTEC.BaseClass;

#endregion

namespace SOLNOTEC.SDK.Extension;

/// <summary>
/// CPLLCSDKExtensionUITriState: the close and open buttons of CPLLCSDKExtensionUIToggle with a stop
/// button and tilt commands; while the device moves, the feedback is the moving text of its way.
/// </summary>
public class CPLLCSDKExtensionUITriState : CPLLCSDKExtensionUIToggle
{
    /// <summary>
    /// onStopPressed, onTiltPressed (true: tilt open)
    /// </summary>
    public Action onStopPressed;
    public Action<bool> onTiltPressed;

    /// <summary>
    /// device and stop button
    /// </summary>
    private readonly SOLNOTECBaseDevice device;
    private readonly CPLLCSDKUIXButton stop;

    public CPLLCSDKExtensionUITriState(ICPLLCOwner owner, SOLNOTECBaseDevice device, CPLLCSDKDeviceSettings settings, int group, CPLLCSDKUIXButton close, CPLLCSDKUIXButton open, CPLLCSDKUIXButton stop) : base(owner, device?.Name, settings, group, close, open, false)
    {
        this.device = device;
        this.stop = stop ?? new CPLLCSDKUIXButton();
    }

    public override void establishProperties()
    {
        base.establishProperties();
        addProperty("Stop", stop.uiText);
        addProperty("StopActive", false);
    }

    public override void establishActions()
    {
        base.establishActions();
        if (stop.active) addAction("Stop", args => { onButtonPressed?.Invoke(); onStopPressed?.Invoke(); });
        addAction("TiltOpen", args => onTiltPressed?.Invoke(true));
        addAction("TiltClose", args => onTiltPressed?.Invoke(false));
    }

    public override string createUI(int space = 15)
    {
        return CPLLCSDKUIX.uiButtonGroupBegin(space) + CPLLCSDKUIX.cEOL + button(close, "Close", space + 3) + button(stop, "Stop", space + 3) + button(open, "Open", space + 3) + CPLLCSDKUIX.uiButtonGroupEnd(space) + CPLLCSDKUIX.cEOL;
    }

    /// <summary>
    /// getFB: the moving text while the device moves, else the feedback of its state
    /// </summary>
    public override string getFB()
    {
        var moving = device as SOLNOTECBaseDeviceOpenCloseStop;
        if (moving == null || !moving.isMoving) return base.getFB();
        var text = (moving.state == SOLNOTECMoveState.closing ? close : open).uiMoving;
        return string.IsNullOrEmpty(text) ? base.getFB() : text;
    }
}
