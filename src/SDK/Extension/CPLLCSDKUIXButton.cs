#region

using SOLNOTEC.SDK.Host;

#endregion

namespace SOLNOTEC.SDK.Extension;

/// <summary>
///     CPLLCSDKUIXButton
/// </summary>
public class CPLLCSDKUIXButton
{
    /// <summary>
    ///     _index
    /// </summary>
    private int _index;

    /// <summary>
    ///     _id
    /// </summary>
    private string _id = string.Empty;

    /// <summary>
    ///     _icon
    /// </summary>
    private string _icon = string.Empty;

    /// <summary>
    ///     _text
    /// </summary>
    private string _text = string.Empty;

    /// <summary>
    ///     _uiText
    /// </summary>
    private string _uiText = string.Empty;

    /// <summary>
    ///     _uiFeedback
    /// </summary>
    private string _uiFeedback = string.Empty;

    /// <summary>
    ///     _uiMoving
    /// </summary>
    private string _uiMoving = string.Empty;

    /// <summary>
    ///     _active
    /// </summary>
    private bool _active;

    /// <summary>
    ///     _hasAction
    /// </summary>
    private bool _hasAction = true;

    /// <summary>
    ///     _actionParameters
    /// </summary>
    private string _actionParameters = string.Empty;

    /// <summary>
    ///     _hasNavigation
    /// </summary>
    private bool _hasNavigation;

    /// <summary>
    ///     _navigation
    /// </summary>
    private string _navigation = string.Empty;

    /// <summary>
    ///     _navigationParameters
    /// </summary>
    private string _navigationParameters = string.Empty;

    /// <summary>
    ///     _noAttributes
    /// </summary>
    private bool _noAttributes;

    /// <summary>
    ///     _hasStatusIcon
    /// </summary>
    private bool _hasStatusIcon;

    /// <summary>
    ///     CPLLCSDKUIXButton
    /// </summary>
    public CPLLCSDKUIXButton()
    {
    }

    /// <summary>
    ///     index
    /// </summary>
    public int index { get { return _index; } set { _index = value; } }

    /// <summary>
    ///     id
    /// </summary>
    public string id { get { return _id; } set { _id = value; } }

    /// <summary>
    ///     icon
    /// </summary>
    public string icon { get { return _icon; } set { _icon = value; } }

    /// <summary>
    ///     text
    /// </summary>
    public string text { get { return _text; } set { _text = value; } }

    /// <summary>
    ///     uiText
    /// </summary>
    public string uiText { get { return _uiText; } set { _uiText = value; } }

    /// <summary>
    ///     uiFeedback
    /// </summary>
    public string uiFeedback { get { return _uiFeedback; } set { _uiFeedback = value; } }

    /// <summary>
    ///     uiMoving
    /// </summary>
    public string uiMoving { get { return _uiMoving; } set { _uiMoving = value; } }

    /// <summary>
    ///     active
    /// </summary>
    public bool active { get { return _active; } set { _active = value; } }

    /// <summary>
    ///     hasAction
    /// </summary>
    public bool hasAction { get { return _hasAction; } set { _hasAction = value; } }

    /// <summary>
    ///     actionParameters
    /// </summary>
    public string actionParameters { get { return _actionParameters; } set { _actionParameters = value; } }

    /// <summary>
    ///     hasNavigation
    /// </summary>
    public bool hasNavigation { get { return _hasNavigation; } set { _hasNavigation = value; } }

    /// <summary>
    ///     navigation
    /// </summary>
    public string navigation { get { return _navigation; } set { _navigation = value; } }

    /// <summary>
    ///     navigationParameters
    /// </summary>
    public string navigationParameters { get { return _navigationParameters; } set { _navigationParameters = value; } }

    /// <summary>
    ///     noAttributes
    /// </summary>
    public bool noAttributes { get { return _noAttributes; } set { _noAttributes = value; } }

    /// <summary>
    ///     hasStatusIcon
    /// </summary>
    public bool hasStatusIcon { get { return _hasStatusIcon; } set { _hasStatusIcon = value; } }

    /// <summary>
    ///     ToString
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        return $$"""Button {{index}}{{id}} {{icon}}{{text}} {{active}} {{navigation}} {{hasAction}}""";
    }
}
