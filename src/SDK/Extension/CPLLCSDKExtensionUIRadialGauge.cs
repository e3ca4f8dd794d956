#region

using System;
using System.Linq;

#endregion

namespace SOLNOTEC.SDK.Extension;

/// <summary>
/// CPLLCSDKExtensionUIRadialGauge: a number on a dial between a minimum and a maximum, with up to
/// three lines of text in it.
/// </summary>
public class CPLLCSDKExtensionUIRadialGauge<T> : CPLLCSDKExtensionUIBase
{
    /// <summary>
    /// the dial's range, its value and its lines
    /// </summary>
    private readonly T min;
    private readonly T max;
    private readonly string[] lines;
    private T value;

    public CPLLCSDKExtensionUIRadialGauge(ICPLLCOwner owner, string name, int group, T min, T max, int lines) : base(owner, name, group)
    {
        this.min = min;
        this.max = max;
        this.lines = Enumerable.Repeat(string.Empty, Math.Max(1, Math.Min(3, lines))).ToArray();
    }

    public override void establishProperties()
    {
        base.establishProperties();
        addProperty("Min", min);
        addProperty("Max", max);
        addProperty("Value", value);
        for (int i = 0; i < lines.Length; i++) addProperty("Line" + (i + 1), lines[i]);
    }

    public override void initializeUI()
    {
        setProperty("Min", min);
        setProperty("Max", max);
        setProperty("Value", value);
        for (int i = 0; i < lines.Length; i++) setProperty("Line" + (i + 1), lines[i]);
    }

    public override string createUI(int space = 15)
    {
        return uiElement("RadialGauge", space, CPLLCSDKUIX.uiRadialValue(key("Value")) + CPLLCSDKUIX.uiBound("Min", key("Min")) + CPLLCSDKUIX.uiBound("Max", key("Max")) + string.Concat(Enumerable.Range(1, lines.Length).Select(i => CPLLCSDKUIX.uiBound("Line" + i + "Label", key("Line" + i)))));
    }

    /// <summary>
    /// setValue: the number shown
    /// </summary>
    public void setValue(T value)
    {
        this.value = value;
        setProperty("Value", value);
    }

    /// <summary>
    /// setLines: the text shown in the dial
    /// </summary>
    public void setLines(string line1, string line2, string line3)
    {
        var text = new[] { line1, line2, line3 };
        for (int i = 0; i < lines.Length; i++)
        {
            lines[i] = text[i] ?? string.Empty;
            setProperty("Line" + (i + 1), lines[i]);
        }
    }
}
