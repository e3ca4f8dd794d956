#region

using SOLNOTEC.BaseClass;

#endregion

namespace SOLNOTEC.SDK.Extension;

/// <summary>
/// CPLLCSDKExtensionUIPrompts: the configuration items for a page's title and its open and close
/// controls (icon, command, feedback); their values land in the page's settings.
/// </summary>
public class CPLLCSDKExtensionUIPrompts : CPLLCSDKExtensionUIBase
{
    /// <summary>
    /// settings
    /// </summary>
    private readonly CPLLCSDKDeviceSettings settings;

    public CPLLCSDKExtensionUIPrompts(ICPLLCOwner owner, SOLNOTECBaseDevice device, CPLLCSDKDeviceSettings settings, int group, bool flag) : base(owner, device?.Name, group)
    {
        this.settings = settings;
    }

    public override void establishAttributes()
    {
        if (settings.promptFields) owner.nd.addControlsTitle(settings.uiTitle);
        if (!settings.promptIcons) return;
        owner.nd.addControlsOpen(settings.iconOpen, "Open", settings.uiOpen, settings.uiOpenFeedback);
        owner.nd.addControlsClose(settings.iconClose, "Close", settings.uiClose, settings.uiCloseFeedback);
    }

    public override void retrieveAttributes()
    {
        if (settings.promptFields) settings.uiTitle = read("ControlsTitle", settings.uiTitle);
        if (!settings.promptIcons) return;
        settings.iconOpen = read("OpenIcon", settings.iconOpen);
        settings.uiOpen = read("OpenUI", settings.uiOpen);
        settings.uiOpenFeedback = read("OpenFeedback", settings.uiOpenFeedback);
        settings.iconClose = read("CloseIcon", settings.iconClose);
        settings.uiClose = read("CloseUI", settings.uiClose);
        settings.uiCloseFeedback = read("CloseFeedback", settings.uiCloseFeedback);
    }

    /// <summary>
    /// read: the configured text, or the current one where none is configured
    /// </summary>
    private string read(string id, string current)
    {
        var value = owner.nd.getString(id);
        return string.IsNullOrEmpty(value) ? current : value;
    }
}
