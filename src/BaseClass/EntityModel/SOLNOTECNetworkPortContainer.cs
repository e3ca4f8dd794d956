namespace SOLNOTEC.BaseClass.EntityModel;

using System.Collections.Generic;

[SOLNOTECApi("networkPortContainer")]
public class SOLNOTECNetworkPortContainer
{
    bool _hasPorts = true;
    List<SOLNOTECBaseDevice> _ports = new List<SOLNOTECBaseDevice>();

    public SOLNOTECNetworkPortContainer() { }

    /// <summary>
    /// <para>Indicates if the ports property is supported.</para>
    /// </summary>
    public bool hasPorts
    {
        get { return _hasPorts; }
        set { _hasPorts = value; }
    }

    /// <summary>
    /// <para>Device references to be used for network port capabilities.</para>
    /// </summary>
    public List<SOLNOTECBaseDevice> ports
    {
        get { return _ports; }
        set { _ports = value; }
    }
}
