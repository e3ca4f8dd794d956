/*
 * Keeps a list of strings and shows a window of them through a fixed set of one-line text
 * displays, moving the window by a page when the Previous or Next button is pressed. The
 * constructor builds the child displays and buttons. Link, establishProperties, initializeUI,
 * createUI and Dispose hand each step on to every item getItems returns, so the children are
 * wired, published and freed along with this control. show repaints the rows from offset and
 * enables each button only when there is a page in that direction.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace SOLNOTEC.SDK.Extension;

/// <summary>
/// CPLLCSDKExtensionUITextList: lines of text shown one a row, with an optional header and, when
/// paging, Previous and Next buttons that turn the rows over. (getItems is in CPLLCSDKExtensionUITextList.Items.cs.)
/// </summary>
public partial class CPLLCSDKExtensionUITextList : CPLLCSDKExtensionUIBase
{
    /// <summary>
    /// the lines, and the first one shown
    /// </summary>
    private List<string> lines = new List<string>();
    /// <summary>
    /// Index into lines of the text in the first row; it is reset to 0 when a new list would leave
    /// it past the end.
    /// </summary>
    private int offset;

    public CPLLCSDKExtensionUITextList(ICPLLCOwner owner, string name, int group, int rows, bool hasHeader, bool hasPaging) : base(owner, name, group)
    {
        // Child keys come from group * 1000 + i, so with group 5 and 3 rows the rows are 5001 to
        // 5003, the header is 5000 and the buttons are 5998 and 5999; they stay apart only while
        // rows is below 998. The 0 passed to each display makes it show one line.
        Rows = Enumerable.Range(1, Math.Max(1, rows)).Select(i => new CPLLCSDKExtensionUITextDisplay(owner, string.Empty, group * 1000 + i, 0)).ToList();
        if (hasHeader) Header = new CPLLCSDKExtensionUITextDisplay(owner, name, group * 1000, 0);
        if (!hasPaging) return;
        Previous = new CPLLCSDKExtensionUIButton(owner, name, group * 1000 + 998, new CPLLCSDKUIXButton { text = "Previous", uiText = "Previous", icon = "Previous", active = true, noAttributes = true });
        Next = new CPLLCSDKExtensionUIButton(owner, name, group * 1000 + 999, new CPLLCSDKUIXButton { text = "Next", uiText = "Next", icon = "Next", active = true, noAttributes = true });
        // A page is Rows.Count lines, so Previous and Next move the window by the number of rows.
        Previous.onButtonPressed = () => turn(-Rows.Count);
        Next.onButtonPressed = () => turn(Rows.Count);
    }

    /// <summary>
    /// Header, Previous, Next and Rows
    /// </summary>
    public CPLLCSDKExtensionUITextDisplay Header { get; }
    public CPLLCSDKExtensionUIButton Previous { get; }
    public CPLLCSDKExtensionUIButton Next { get; }
    public List<CPLLCSDKExtensionUITextDisplay> Rows { get; }

    public override void Link(bool isTesting)
    {
        base.Link(isTesting);
        foreach (var item in getItems())
        {
            // Children report through this control's console and exception handlers.
            item.onConsole = consoleHandler;
            item.onException = onException;
            item.Link(isTesting);
        }
    }

    public override void establishProperties()
    {
        base.establishProperties();
        foreach (var item in getItems())
        {
            item.establishProperties();
            item.establishActions();
        }
    }

    public override void initializeUI()
    {
        foreach (var item in getItems()) item.initializeUI();
        // Runs after the children's own initializeUI, so the rows end up with the current lines
        // and visibility.
        show();
    }

    public override string createUI(int space = 15)
    {
        return CPLLCSDKUIX.uiControlGroupBegin(key("Visible"), space) + CPLLCSDKUIX.cEOL + string.Concat(getItems().Select(i => i.createUI(space + 3))) + CPLLCSDKUIX.uiControlGroupEnd(space) + CPLLCSDKUIX.cEOL;
    }

    /// <summary>
    /// setLines: the lines to show
    /// </summary>
    public void setLines(List<string> lines)
    {
        // The list is copied, so later changes to the caller's list only appear after another
        // setLines call; null becomes an empty list.
        this.lines = lines?.ToList() ?? new List<string>();
        // For example, offset 6 with a new list of 4 lines falls back to 0, the first page.
        if (offset >= this.lines.Count) offset = 0;
        show();
    }

    public override void Dispose()
    {
        foreach (var item in getItems()) item.Dispose();
        base.Dispose();
    }

    /// <summary>
    /// turn: moves the rows over the lines by a page
    /// </summary>
    private void turn(int by)
    {
        var to = offset + by;
        // With 3 rows, 7 lines and offset 6, Next gives 9, which is not below 7, so it is ignored;
        // Previous gives 3.
        if (to < 0 || to >= lines.Count) return;
        offset = to;
        show();
    }

    private void show()
    {
        for (int i = 0; i < Rows.Count; i++)
        {
            var n = offset + i;
            Rows[i].setText(n < lines.Count ? lines[n] : string.Empty, null, null, null);
            // Rows past the last line are hidden rather than shown empty.
            Rows[i].updateUI(n < lines.Count, true);
        }
        Previous?.updateUI(true, offset > 0);
        // With 3 rows and 7 lines, offset 3 gives 6 < 7, so Next stays enabled; offset 6 gives 9,
        // so it is disabled.
        Next?.updateUI(true, offset + Rows.Count < lines.Count);
    }
}
