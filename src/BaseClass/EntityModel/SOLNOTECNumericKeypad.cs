namespace SOLNOTEC.BaseClass.EntityModel;

using System;

[SOLNOTECApi("numericKeypad")]
public partial class SOLNOTECNumericKeypad
{
    bool _hasText = true;
    string _text = string.Empty;
    bool _hasAsterisk = true;
    bool _hasBackspace = true;
    bool _hasClear = true;
    bool _hasComma = true;
    bool _hasEnter = true;
    bool _hasHyphen = true;
    bool _hasNumber = true;
    bool _hasPeriod = true;
    bool _hasPound = true;

    public SOLNOTECNumericKeypad() { }

    /// <summary>
    /// <para>Indicates if the associated device supports text display.</para>
    /// </summary>
    public bool hasText
    {
        get { return _hasText; }
        set { _hasText = value; }
    }

    /// <summary>
    /// <para>Device display values.</para>
    /// </summary>
    public string text
    {
        get { return _text; }
        set { _text = value; }
    }

    /// <summary>
    /// <para>Indicates if the associated device supports the function.</para>
    /// </summary>
    public bool hasAsterisk
    {
        get { return _hasAsterisk; }
        set { _hasAsterisk = value; }
    }

    /// <summary>
    /// <para>Indicates if the associated device supports the function.</para>
    /// </summary>
    public bool hasBackspace
    {
        get { return _hasBackspace; }
        set { _hasBackspace = value; }
    }

    /// <summary>
    /// <para>Indicates if the associated device supports the function.</para>
    /// </summary>
    public bool hasClear
    {
        get { return _hasClear; }
        set { _hasClear = value; }
    }

    /// <summary>
    /// <para>Indicates if the associated device supports the function.</para>
    /// </summary>
    public bool hasComma
    {
        get { return _hasComma; }
        set { _hasComma = value; }
    }

    /// <summary>
    /// <para>Indicates if the associated device supports the function.</para>
    /// </summary>
    public bool hasEnter
    {
        get { return _hasEnter; }
        set { _hasEnter = value; }
    }

    /// <summary>
    /// <para>Indicates if the associated device supports the function.</para>
    /// </summary>
    public bool hasHyphen
    {
        get { return _hasHyphen; }
        set { _hasHyphen = value; }
    }

    /// <summary>
    /// <para>Indicates if the associated device supports the function.</para>
    /// </summary>
    public bool hasNumber
    {
        get { return _hasNumber; }
        set { _hasNumber = value; }
    }

    /// <summary>
    /// <para>Indicates if the associated device supports the function.</para>
    /// </summary>
    public bool hasPeriod
    {
        get { return _hasPeriod; }
        set { _hasPeriod = value; }
    }

    /// <summary>
    /// <para>Indicates if the associated device supports the function.</para>
    /// </summary>
    public bool hasPound
    {
        get { return _hasPound; }
        set { _hasPound = value; }
    }

    public Action<SOLNOTECCommandFunction> onAsterisk;
    public Action<SOLNOTECCommandFunction> onBackspace;
    public Action<SOLNOTECCommandFunction> onClear;
    public Action<SOLNOTECCommandFunction> onComma;
    public Action<SOLNOTECCommandFunction> onEnter;
    public Action<SOLNOTECCommandFunction> onHyphen;
    public Action<long, SOLNOTECCommandFunction> onNumber;
    public Action<SOLNOTECCommandFunction> onPeriod;
    public Action<SOLNOTECCommandFunction> onPound;
}
