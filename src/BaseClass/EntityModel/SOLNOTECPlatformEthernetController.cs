namespace SOLNOTEC.BaseClass.EntityModel;

using System;

[SOLNOTECApi("platformEthernetController")]
public class SOLNOTECPlatformEthernetController
{
    bool _hasAddDevice = true;
    bool _hasRemoveDevice = true;

    public SOLNOTECPlatformEthernetController() { }

    /// <summary>
    /// <para>Indicates if the addDevice command is supported.</para>
    /// </summary>
    public bool hasAddDevice
    {
        get { return _hasAddDevice; }
        set { _hasAddDevice = value; }
    }

    /// <summary>
    /// <para>Indicates if the removeDevice command is supported.</para>
    /// </summary>
    public bool hasRemoveDevice
    {
        get { return _hasRemoveDevice; }
        set { _hasRemoveDevice = value; }
    }

    public Func<string, string> onAddDevice;
    public Action<string> onRemoveDevice;
}
