#region

using System;

#endregion

namespace SOLNOTEC.SDK.Extension;

/// <summary>
/// CPLLCSDKExtensionUIListInterlock: a CPLLCSDKExtensionUIButtonList whose selection the device
/// also sets (setMode), by the entry's label.
/// </summary>
public class CPLLCSDKExtensionUIListInterlock : CPLLCSDKExtensionUIButtonList
{
    public CPLLCSDKExtensionUIListInterlock(ICPLLCOwner owner, string coverType, int group, string item, int number) : base(owner, coverType, group, item, number)
    {
    }

    /// <summary>
    /// Current: the label of the selected entry
    /// </summary>
    public string Current => getLabel();

    /// <summary>
    /// setMode: shows the entry with this label as selected, without pressing it
    /// </summary>
    public void setMode(string mode)
    {
        var index = Values.FindIndex(v => string.Equals(v[0], mode, StringComparison.OrdinalIgnoreCase));
        if (index >= 0 && index != current) select(index);
    }
}
