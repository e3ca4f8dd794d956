namespace SOLNOTEC.BaseClass.EntityModel;

using System;

[SOLNOTECApi("platformPairing")]
public class SOLNOTECPlatformPairing
{
    bool _hasIsPairing = true;
    bool _isPairing;
    bool _hasDisablePairing = true;
    bool _hasEnablePairing = true;

    public SOLNOTECPlatformPairing() { }

    /// <summary>
    /// <para>Indicates if the isPairing property is supported.</para>
    /// </summary>
    public bool hasIsPairing
    {
        get { return _hasIsPairing; }
        set { _hasIsPairing = value; }
    }

    /// <summary>
    /// <para>Indicates whether or not the platform attempts to pair.</para>
    /// </summary>
    public bool isPairing
    {
        get { return _isPairing; }
        set { _isPairing = value; }
    }

    /// <summary>
    /// <para>Indicates if the disablePairing command is supported.</para>
    /// </summary>
    public bool hasDisablePairing
    {
        get { return _hasDisablePairing; }
        set { _hasDisablePairing = value; }
    }

    /// <summary>
    /// <para>Indicates if the enablePairing command is supported.</para>
    /// </summary>
    public bool hasEnablePairing
    {
        get { return _hasEnablePairing; }
        set { _hasEnablePairing = value; }
    }

    public Action onDisablePairing;
    public Action onEnablePairing;
}
