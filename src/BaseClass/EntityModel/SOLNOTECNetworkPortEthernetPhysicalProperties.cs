namespace SOLNOTEC.BaseClass.EntityModel;


[SOLNOTECApi("networkPort:EthernetPhysicalProperties")]
public class SOLNOTECNetworkPortEthernetPhysicalProperties
{
    bool _IsAutoNegotiationEnabled;
    SOLNOTECNetworkPortEthernetDuplexMode _DuplexMode;
    long _LinkSpeedMbps;

    public SOLNOTECNetworkPortEthernetPhysicalProperties() { }

    /// <summary>
    /// <para>TRUE indicates the port will automatically negotiate with the counterparty for duplex and speed settings.
    /// If true, the DuplexMode and LinkSpeedMbps properties should NOT be used.
    /// FALSE indicates that the DuplexMode and LinkSpeedMbps properties must be used to properly configure the port.
    /// Both devices must have the same DuplexMode and LinkSpeedMbps set, otherwise the port will only use the slower line speed.</para>
    /// <para>value: TRUE or FALSE</para>
    /// </summary>
    public bool IsAutoNegotiationEnabled
    {
        get { return _IsAutoNegotiationEnabled; }
        set { _IsAutoNegotiationEnabled = value; }
    }

    /// <summary>
    /// <para>Determines the duplex mode to use when not in auto-negotiation mode. Duplex mode must be the same on both sides of a link.</para>
    /// <para>value: network port ethernet duplex mode enumeration</para>
    /// </summary>
    public SOLNOTECNetworkPortEthernetDuplexMode DuplexMode
    {
        get { return _DuplexMode; }
        set { _DuplexMode = value; }
    }

    /// <summary>
    /// <para>Sets the transmission speed of the port. Both sides of the link MUST have the same speed setting.</para>
    /// <para>value: ethernet port line speed in mbps</para>
    /// </summary>
    public long LinkSpeedMbps
    {
        get { return _LinkSpeedMbps; }
        set { _LinkSpeedMbps = value; }
    }
}
