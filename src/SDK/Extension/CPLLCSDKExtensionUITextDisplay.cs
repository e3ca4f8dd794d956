#region

using System;
using System.Linq;

#endregion

namespace SOLNOTEC.SDK.Extension;

/// <summary>
/// CPLLCSDKExtensionUITextDisplay: a title over up to four lines of text.
/// </summary>
public class CPLLCSDKExtensionUITextDisplay : CPLLCSDKExtensionUIBase
{
    /// <summary>
    /// rows: how many lines it shows, the count its callers pass and one more
    /// </summary>
    private readonly int rows;
    private readonly string[] lines = { string.Empty, string.Empty, string.Empty, string.Empty };

    public CPLLCSDKExtensionUITextDisplay(ICPLLCOwner owner, string name, int group, int textRowCount) : base(owner, name, group)
    {
        rows = Math.Max(1, Math.Min(4, textRowCount + 1));
    }

    public override void establishProperties()
    {
        base.establishProperties();
        addProperty("Title", name);
        for (int i = 0; i < rows; i++) addProperty("Line" + (i + 1), lines[i]);
    }

    public override void initializeUI()
    {
        setProperty("Title", name);
        for (int i = 0; i < rows; i++) setProperty("Line" + (i + 1), lines[i]);
    }

    public override string createUI(int space = 15)
    {
        return uiElement("TextDisplay", space, CPLLCSDKUIX.uiTitle(key("Title")) + string.Concat(Enumerable.Range(1, rows).Select(i => CPLLCSDKUIX.uiBound("Line" + i + "Label", key("Line" + i)))));
    }

    /// <summary>
    /// setText: the lines to show
    /// </summary>
    public void setText(string line1, string line2, string line3, string line4)
    {
        var text = new[] { line1, line2, line3, line4 };
        for (int i = 0; i < lines.Length; i++)
        {
            lines[i] = text[i] ?? string.Empty;
            if (i < rows) setProperty("Line" + (i + 1), lines[i]);
        }
    }
}
