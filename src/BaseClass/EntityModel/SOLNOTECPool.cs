namespace SOLNOTEC.BaseClass.EntityModel;

using System.Collections.Generic;

[SOLNOTECApi("pool")]
public class SOLNOTECPool
{
    bool _hasIsEnabled = true;
    bool _isEnabled;
    bool _hasParts = true;
    List<SOLNOTECBaseDevice> _parts = new List<SOLNOTECBaseDevice>();
    bool _hasSections = true;
    Dictionary<string, SOLNOTECPoolSection> _sections = new Dictionary<string, SOLNOTECPoolSection>();
    bool _hasType = true;
    SOLNOTECPoolType _type;

    public SOLNOTECPool() { }

    /// <summary>
    /// <para>Indicates if the isEnabled property is supported.</para>
    /// </summary>
    public bool hasIsEnabled
    {
        get { return _hasIsEnabled; }
        set { _hasIsEnabled = value; }
    }

    /// <summary>
    /// <para>Indicates if the pool is enabled for logical control.</para>
    /// </summary>
    public bool isEnabled
    {
        get { return _isEnabled; }
        set { _isEnabled = value; }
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
    /// <para>List of logical members of the pool.</para>
    /// </summary>
    public List<SOLNOTECBaseDevice> parts
    {
        get { return _parts; }
        set { _parts = value; }
    }

    /// <summary>
    /// <para>Indicates if the sections property is supported.</para>
    /// </summary>
    public bool hasSections
    {
        get { return _hasSections; }
        set { _hasSections = value; }
    }

    /// <summary>
    /// <para>The subdivisions of the pool.</para>
    /// </summary>
    public Dictionary<string, SOLNOTECPoolSection> sections
    {
        get { return _sections; }
        set { _sections = value; }
    }

    /// <summary>
    /// <para>Indicates if the type property is supported.</para>
    /// </summary>
    public bool hasType
    {
        get { return _hasType; }
        set { _hasType = value; }
    }

    /// <summary>
    /// <para>The type of the pool.</para>
    /// </summary>
    public SOLNOTECPoolType type
    {
        get { return _type; }
        set { _type = value; }
    }
}
