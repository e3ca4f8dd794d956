namespace SOLNOTEC.BaseClass.EntityModel;

using System;
using System.Collections.Generic;

[SOLNOTECApi("poolPart")]
public class SOLNOTECPoolPart
{
    bool _hasProperties = true;
    List<SOLNOTECPoolPartProperty> _properties = new List<SOLNOTECPoolPartProperty>();
    bool _hasSectionId = true;
    string _sectionId = string.Empty;
    bool _hasType = true;
    SOLNOTECPoolPartPartType _type;
    List<SOLNOTECPoolPartValue> _values = new List<SOLNOTECPoolPartValue>();

    public SOLNOTECPoolPart() { }

    /// <summary>
    /// <para>Indicates if the properties property is supported.</para>
    /// </summary>
    public bool hasProperties
    {
        get { return _hasProperties; }
        set { _hasProperties = value; }
    }

    /// <summary>
    /// <para>The presented properties for the pool component in its current configuration.</para>
    /// </summary>
    public List<SOLNOTECPoolPartProperty> properties
    {
        get { return _properties; }
        set { _properties = value; }
    }

    /// <summary>
    /// <para>Indicates if the sectionId property is supported.</para>
    /// </summary>
    public bool hasSectionId
    {
        get { return _hasSectionId; }
        set { _hasSectionId = value; }
    }

    /// <summary>
    /// <para>The pool section that this pool component resides.</para>
    /// </summary>
    public string sectionId
    {
        get { return _sectionId; }
        set { _sectionId = value; }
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
    /// <para>The PoolPartPartType for the pool component.</para>
    /// </summary>
    public SOLNOTECPoolPartPartType type
    {
        get { return _type; }
        set { _type = value; }
    }

    /// <summary>
    /// <para>List of values for the pool component.</para>
    /// </summary>
    public List<SOLNOTECPoolPartValue> values
    {
        get { return _values; }
        set { _values = value; }
    }

    /// <summary>
    /// <para>Adds a value to the pool part to support the desired property and if it is settable a command to support setting its value.</para>
    /// </summary>
    public SOLNOTECPoolPartValue addValue(
        string key,
        SOLNOTECPoolValueKind kind,
        SOLNOTECPoolPartRenderHint hint,
        string parent = null,
        bool settable = false
    )
    {
        values.RemoveAll(x => x.Key == key);
        properties.RemoveAll(x => x.Name == name(key));
        var value = new SOLNOTECPoolPartValue
        {
            Key = key,
            Kind = kind,
            Property = new SOLNOTECPoolPartProperty
            {
                Name = name(key),
                RenderHint = hint,
                ParentProperty = string.IsNullOrEmpty(parent) ? string.Empty : name(parent),
                SetCommand = settable ? command(key) : string.Empty
            }
        };
        values.Add(value);
        properties.Add(value.Property);
        return value;
    }

    /// <summary>
    /// <para>Gets a pool part value with the provided key.</para>
    /// </summary>
    public SOLNOTECPoolPartValue value(string key)
    {
        return values.Find(x => x.Key == key);
    }

    /// <summary>
    /// <para>Creates the well known property name for the provided part value key.</para>
    /// </summary>
    public static string name(string key)
    {
        return "poolPart:" + key;
    }

    /// <summary>
    /// <para>Creates the well known set command name for the provided part value key.</para>
    /// </summary>
    public static string command(string key)
    {
        return string.Format("poolPart:set{0}{1}", char.ToUpperInvariant(key[0]), key.Substring(1));
    }
}
