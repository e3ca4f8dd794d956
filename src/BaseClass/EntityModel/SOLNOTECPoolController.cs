namespace SOLNOTEC.BaseClass.EntityModel;

using System.Collections.Generic;

[SOLNOTECApi("poolController")]
public class SOLNOTECPoolController
{
    bool _hasIsPoolController = true;
    bool _isPoolController;
    bool _hasParts = true;
    List<SOLNOTECBaseDevice> _parts = new List<SOLNOTECBaseDevice>();
    List<SOLNOTECBaseDevice> _pools = new List<SOLNOTECBaseDevice>();

    public SOLNOTECPoolController() { }

    /// <summary>
    /// <para>Indicates if the isPoolController property is supported.</para>
    /// </summary>
    public bool hasIsPoolController
    {
        get { return _hasIsPoolController; }
        set { _hasIsPoolController = value; }
    }

    /// <summary>
    /// <para>Indicates if the device is capable of controlling a pool.</para>
    /// </summary>
    public bool isPoolController
    {
        get { return _isPoolController; }
        set { _isPoolController = value; }
    }

    /// <summary>
    /// <para>Indicates if the parts property is supported.</para>
    /// </summary>
    public bool hasParts
    {
        get { return _hasParts; }
        set { _hasParts = value; }
    }

    /// <summary>
    /// <para>List of subordinate components.</para>
    /// </summary>
    public List<SOLNOTECBaseDevice> parts
    {
        get { return _parts; }
        set { _parts = value; }
    }

    /// <summary>
    /// <para>List of subordinate pool devices.</para>
    /// </summary>
    public List<SOLNOTECBaseDevice> pools
    {
        get { return _pools; }
        set { _pools = value; }
    }
}
