/*
 * Adds configuration items for where a page appears (home or room screen, tap and tile only) and
 * copies them back into its settings. Each item is added and read only when its prompt flag is
 * set.
 */
#region

using SOLNOTEC.BaseClass;

#endregion

namespace SOLNOTEC.SDK.Extension;

/// <summary>
/// CPLLCSDKExtensionUIScreen: the configuration items that place a page (home or room screen, tap,
/// tile only); their values land in the page's settings.
/// </summary>
public class CPLLCSDKExtensionUIScreen : CPLLCSDKExtensionUIBase
{
    /// <summary>
    /// settings
    /// </summary>
    private readonly CPLLCSDKDeviceSettings settings;

    public CPLLCSDKExtensionUIScreen(ICPLLCOwner owner, SOLNOTECBaseDevice device, CPLLCSDKDeviceSettings settings, int group) : this(owner, device?.Name, settings, group)
    {
    }

    public CPLLCSDKExtensionUIScreen(ICPLLCOwner owner, string name, CPLLCSDKDeviceSettings settings, int group) : base(owner, name, group)
    {
        this.settings = settings;
    }

    public override void establishAttributes()
    {
        // Home and room share one screen item and its two defaults.
        if (settings.promptScreen) owner.nd.addScreen(settings.defHome, settings.defRoom);
        if (settings.promptClick) owner.nd.addClick(settings.defClick);
        if (settings.promptTileOnly) owner.nd.addTileOnly(settings.defTileOnly);
    }

    public override void retrieveAttributes()
    {
        // When a prompt is off, its default is copied instead. For example, promptClick false with
        // defClick true gives hasClick true, so each has* value is set after this call.
        settings.hasHome = settings.promptScreen ? owner.nd.getBool("ScreenHome") : settings.defHome;
        settings.hasRoom = settings.promptScreen ? owner.nd.getBool("ScreenRoom") : settings.defRoom;
        settings.hasClick = settings.promptClick ? owner.nd.getBool("Click") : settings.defClick;
        settings.hasTileOnly = settings.promptTileOnly ? owner.nd.getBool("TileOnly") : settings.defTileOnly;
    }
}
