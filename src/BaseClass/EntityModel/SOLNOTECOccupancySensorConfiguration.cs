namespace SOLNOTEC.BaseClass.EntityModel;

using System;
using System.Collections.Generic;

[SOLNOTECApi("occupancySensorConfiguration")]
public partial class SOLNOTECOccupancySensorConfiguration
{
    bool _hasIndicatorOperation = true;
    SOLNOTECOccupancySensorConfigurationIndicatorOperation _indicatorOperation;
    bool _hasLocalTimeout = true;
    string _localTimeout = string.Empty;
    bool _hasProgrammaticTimeout = true;
    long _programmaticTimeout;
    SOLNOTECRange _programmaticTimeoutRange = new SOLNOTECRange();
    bool _hasSupportedIndicatorOperations = true;
    List<SOLNOTECOccupancySensorConfigurationIndicatorOperation> _supportedIndicatorOperations =
        new List<SOLNOTECOccupancySensorConfigurationIndicatorOperation>();
    bool _hasTimeoutType = true;
    SOLNOTECOccupancySensorConfigurationTimeoutType _timeoutType;
    bool _hasSetIndicatorOperation = true;
    bool _hasSetProgrammaticTimeout = true;
    bool _hasSetTimeoutType = true;

    public SOLNOTECOccupancySensorConfiguration() { }

    /// <summary>
    /// <para>Indicates if the indicatorOperation property is supported.</para>
    /// </summary>
    public bool hasIndicatorOperation
    {
        get { return _hasIndicatorOperation; }
        set { _hasIndicatorOperation = value; }
    }

    /// <summary>
    /// <para>How the occupancy indicator is configured to operate.</para>
    /// </summary>
    public SOLNOTECOccupancySensorConfigurationIndicatorOperation indicatorOperation
    {
        get { return _indicatorOperation; }
        set { _indicatorOperation = value; }
    }

    /// <summary>
    /// <para>Indicates if the localTimeout property is supported.</para>
    /// </summary>
    public bool hasLocalTimeout
    {
        get { return _hasLocalTimeout; }
        set { _hasLocalTimeout = value; }
    }

    /// <summary>
    /// <para>The localTimeout property indicates how long after the last occupancy event occured to wait before reporting idle.</para>
    /// </summary>
    public string localTimeout
    {
        get { return _localTimeout; }
        set { _localTimeout = value; }
    }

    /// <summary>
    /// <para>Indicates if the programmaticTimeout property is supported.</para>
    /// </summary>
    public bool hasProgrammaticTimeout
    {
        get { return _hasProgrammaticTimeout; }
        set { _hasProgrammaticTimeout = value; }
    }

    /// <summary>
    /// <para>The programmaticTimeout property indicates how long after the last occupancy event occured to wait before reporting idle.</para>
    /// </summary>
    public long programmaticTimeout
    {
        get { return _programmaticTimeout; }
        set { _programmaticTimeout = value; }
    }

    /// <summary>
    /// <para>Range of valid values for the programmaticTimeout.</para>
    /// </summary>
    public SOLNOTECRange programmaticTimeoutRange
    {
        get { return _programmaticTimeoutRange; }
        set { _programmaticTimeoutRange = value; }
    }

    /// <summary>
    /// <para>Indicates if the supportedIndicatorOperations property is supported.</para>
    /// </summary>
    public bool hasSupportedIndicatorOperations
    {
        get { return _hasSupportedIndicatorOperations; }
        set { _hasSupportedIndicatorOperations = value; }
    }

    /// <summary>
    /// <para>The supported indicator operations for this occupancy sensor.</para>
    /// </summary>
    public List<SOLNOTECOccupancySensorConfigurationIndicatorOperation> supportedIndicatorOperations
    {
        get { return _supportedIndicatorOperations; }
        set { _supportedIndicatorOperations = value; }
    }

    /// <summary>
    /// <para>Indicates if the timeoutType property is supported.</para>
    /// </summary>
    public bool hasTimeoutType
    {
        get { return _hasTimeoutType; }
        set { _hasTimeoutType = value; }
    }

    /// <summary>
    /// <para>The method of programmatic timeout to use for the occupancy sensor.</para>
    /// </summary>
    public SOLNOTECOccupancySensorConfigurationTimeoutType timeoutType
    {
        get { return _timeoutType; }
        set { _timeoutType = value; }
    }

    /// <summary>
    /// <para>Indicates if the setIndicatorOperation command is supported.</para>
    /// </summary>
    public bool hasSetIndicatorOperation
    {
        get { return _hasSetIndicatorOperation; }
        set { _hasSetIndicatorOperation = value; }
    }

    /// <summary>
    /// <para>Indicates if the setProgrammaticTimeout command is supported.</para>
    /// </summary>
    public bool hasSetProgrammaticTimeout
    {
        get { return _hasSetProgrammaticTimeout; }
        set { _hasSetProgrammaticTimeout = value; }
    }

    /// <summary>
    /// <para>Indicates if the setTimeoutType command is supported.</para>
    /// </summary>
    public bool hasSetTimeoutType
    {
        get { return _hasSetTimeoutType; }
        set { _hasSetTimeoutType = value; }
    }

    public Action<SOLNOTECOccupancySensorConfigurationIndicatorOperation> onSetIndicatorOperation;
    public Action<long> onSetProgrammaticTimeout;
    public Action<SOLNOTECOccupancySensorConfigurationTimeoutType> onSetTimeoutType;
}
