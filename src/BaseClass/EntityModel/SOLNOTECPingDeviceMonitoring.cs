namespace SOLNOTEC.BaseClass.EntityModel;

using System;
using System.Collections.Generic;

[SOLNOTECApi("pingDeviceMonitoring")]
public class SOLNOTECPingDeviceMonitoring
{
    bool _hasFailedPingAttempts = true;
    long _failedPingAttempts;
    bool _hasIsEnabled = true;
    bool _isEnabled;
    bool _hasNumberOfTargetsSupported = true;
    long _numberOfTargetsSupported;
    bool _hasPingDelay = true;
    long _pingDelay;
    SOLNOTECRange _pingDelayRange = new SOLNOTECRange();
    bool _hasPingInterval = true;
    long _pingInterval;
    SOLNOTECRange _pingIntervalRange = new SOLNOTECRange();
    bool _hasPingRetries = true;
    long _pingRetries;
    SOLNOTECRange _pingRetriesRange = new SOLNOTECRange();
    bool _hasPingTargets = true;
    List<string> _pingTargets = new List<string>();
    bool _hasPingTimeout = true;
    long _pingTimeout;
    SOLNOTECRange _pingTimeoutRange = new SOLNOTECRange();
    bool _hasRebootAttempts = true;
    long _rebootAttempts;
    SOLNOTECRange _rebootAttemptsRange = new SOLNOTECRange();
    bool _hasRebootMode = true;
    SOLNOTECPingDeviceMonitoringPingTargetRebootMode _rebootMode;
    bool _hasClearPingTargets = true;
    bool _hasDisable = true;
    bool _hasEnable = true;
    bool _hasSetPingDelay = true;
    bool _hasSetPingInterval = true;
    bool _hasSetPingRetries = true;
    bool _hasSetPingTargets = true;
    bool _hasSetPingTimeout = true;
    bool _hasSetRebootAttempts = true;
    bool _hasSetRebootMode = true;

    public SOLNOTECPingDeviceMonitoring() { }

    /// <summary>
    /// <para>Indicates if the failedPingAttempts property is supported.</para>
    /// </summary>
    public bool hasFailedPingAttempts
    {
        get { return _hasFailedPingAttempts; }
        set { _hasFailedPingAttempts = value; }
    }

    /// <summary>
    /// <para>The number of times that the device failed to ping the targets.</para>
    /// </summary>
    public long failedPingAttempts
    {
        get { return _failedPingAttempts; }
        set { _failedPingAttempts = value; }
    }

    /// <summary>
    /// <para>Indicates if the isEnabled property is supported.</para>
    /// </summary>
    public bool hasIsEnabled
    {
        get { return _hasIsEnabled; }
        set { _hasIsEnabled = value; }
    }

    /// <summary>
    /// <para>Value representing if ping monitoring is enabled.</para>
    /// </summary>
    public bool isEnabled
    {
        get { return _isEnabled; }
        set { _isEnabled = value; }
    }

    /// <summary>
    /// <para>Indicates if the numberOfTargetsSupported property is supported.</para>
    /// </summary>
    public bool hasNumberOfTargetsSupported
    {
        get { return _hasNumberOfTargetsSupported; }
        set { _hasNumberOfTargetsSupported = value; }
    }

    /// <summary>
    /// <para>The number of targets supported by the device.</para>
    /// </summary>
    public long numberOfTargetsSupported
    {
        get { return _numberOfTargetsSupported; }
        set { _numberOfTargetsSupported = value; }
    }

    /// <summary>
    /// <para>Indicates if the pingDelay property is supported.</para>
    /// </summary>
    public bool hasPingDelay
    {
        get { return _hasPingDelay; }
        set { _hasPingDelay = value; }
    }

    /// <summary>
    /// <para>The time to wait after the device has come online to start monitoring ping targets.</para>
    /// </summary>
    public long pingDelay
    {
        get { return _pingDelay; }
        set { _pingDelay = value; }
    }

    /// <summary>
    /// <para>Range of supported values for setting the pingDelay.</para>
    /// </summary>
    public SOLNOTECRange pingDelayRange
    {
        get { return _pingDelayRange; }
        set { _pingDelayRange = value; }
    }

    /// <summary>
    /// <para>Indicates if the pingInterval property is supported.</para>
    /// </summary>
    public bool hasPingInterval
    {
        get { return _hasPingInterval; }
        set { _hasPingInterval = value; }
    }

    /// <summary>
    /// <para>The time between pings.</para>
    /// </summary>
    public long pingInterval
    {
        get { return _pingInterval; }
        set { _pingInterval = value; }
    }

    /// <summary>
    /// <para>Range of supported values for setting the pingInterval.</para>
    /// </summary>
    public SOLNOTECRange pingIntervalRange
    {
        get { return _pingIntervalRange; }
        set { _pingIntervalRange = value; }
    }

    /// <summary>
    /// <para>Indicates if the pingRetries property is supported.</para>
    /// </summary>
    public bool hasPingRetries
    {
        get { return _hasPingRetries; }
        set { _hasPingRetries = value; }
    }

    /// <summary>
    /// <para>The number of times to try and ping a target before declaring it no longer responding.</para>
    /// </summary>
    public long pingRetries
    {
        get { return _pingRetries; }
        set { _pingRetries = value; }
    }

    /// <summary>
    /// <para>Range of supported values for setting the pingRetries.</para>
    /// </summary>
    public SOLNOTECRange pingRetriesRange
    {
        get { return _pingRetriesRange; }
        set { _pingRetriesRange = value; }
    }

    /// <summary>
    /// <para>Indicates if the pingTargets property is supported.</para>
    /// </summary>
    public bool hasPingTargets
    {
        get { return _hasPingTargets; }
        set { _hasPingTargets = value; }
    }

    /// <summary>
    /// <para>A list of text or IP addresses to ping.</para>
    /// </summary>
    public List<string> pingTargets
    {
        get { return _pingTargets; }
        set { _pingTargets = value; }
    }

    /// <summary>
    /// <para>Indicates if the pingTimeout property is supported.</para>
    /// </summary>
    public bool hasPingTimeout
    {
        get { return _hasPingTimeout; }
        set { _hasPingTimeout = value; }
    }

    /// <summary>
    /// <para>The time to wait for a ping to respond before declaring the address is not responding.</para>
    /// </summary>
    public long pingTimeout
    {
        get { return _pingTimeout; }
        set { _pingTimeout = value; }
    }

    /// <summary>
    /// <para>Range of supported values for setting the pingTimeout.</para>
    /// </summary>
    public SOLNOTECRange pingTimeoutRange
    {
        get { return _pingTimeoutRange; }
        set { _pingTimeoutRange = value; }
    }

    /// <summary>
    /// <para>Indicates if the rebootAttempts property is supported.</para>
    /// </summary>
    public bool hasRebootAttempts
    {
        get { return _hasRebootAttempts; }
        set { _hasRebootAttempts = value; }
    }

    /// <summary>
    /// <para>The number of times a device will attempt communication with a lost target before requesting a reboot.</para>
    /// </summary>
    public long rebootAttempts
    {
        get { return _rebootAttempts; }
        set { _rebootAttempts = value; }
    }

    /// <summary>
    /// <para>Range of supported values for setting the rebootAttempts.</para>
    /// </summary>
    public SOLNOTECRange rebootAttemptsRange
    {
        get { return _rebootAttemptsRange; }
        set { _rebootAttemptsRange = value; }
    }

    /// <summary>
    /// <para>Indicates if the rebootMode property is supported.</para>
    /// </summary>
    public bool hasRebootMode
    {
        get { return _hasRebootMode; }
        set { _hasRebootMode = value; }
    }

    /// <summary>
    /// <para>How to respond when a ping target is no longer responsive.</para>
    /// </summary>
    public SOLNOTECPingDeviceMonitoringPingTargetRebootMode rebootMode
    {
        get { return _rebootMode; }
        set { _rebootMode = value; }
    }

    /// <summary>
    /// <para>Indicates if the clearPingTargets command is supported.</para>
    /// </summary>
    public bool hasClearPingTargets
    {
        get { return _hasClearPingTargets; }
        set { _hasClearPingTargets = value; }
    }

    /// <summary>
    /// <para>Indicates if the disable command is supported.</para>
    /// </summary>
    public bool hasDisable
    {
        get { return _hasDisable; }
        set { _hasDisable = value; }
    }

    /// <summary>
    /// <para>Indicates if the enable command is supported.</para>
    /// </summary>
    public bool hasEnable
    {
        get { return _hasEnable; }
        set { _hasEnable = value; }
    }

    /// <summary>
    /// <para>Indicates if the setPingDelay command is supported.</para>
    /// </summary>
    public bool hasSetPingDelay
    {
        get { return _hasSetPingDelay; }
        set { _hasSetPingDelay = value; }
    }

    /// <summary>
    /// <para>Indicates if the setPingInterval command is supported.</para>
    /// </summary>
    public bool hasSetPingInterval
    {
        get { return _hasSetPingInterval; }
        set { _hasSetPingInterval = value; }
    }

    /// <summary>
    /// <para>Indicates if the setPingRetries command is supported.</para>
    /// </summary>
    public bool hasSetPingRetries
    {
        get { return _hasSetPingRetries; }
        set { _hasSetPingRetries = value; }
    }

    /// <summary>
    /// <para>Indicates if the setPingTargets command is supported.</para>
    /// </summary>
    public bool hasSetPingTargets
    {
        get { return _hasSetPingTargets; }
        set { _hasSetPingTargets = value; }
    }

    /// <summary>
    /// <para>Indicates if the setPingTimeout command is supported.</para>
    /// </summary>
    public bool hasSetPingTimeout
    {
        get { return _hasSetPingTimeout; }
        set { _hasSetPingTimeout = value; }
    }

    /// <summary>
    /// <para>Indicates if the setRebootAttempts command is supported.</para>
    /// </summary>
    public bool hasSetRebootAttempts
    {
        get { return _hasSetRebootAttempts; }
        set { _hasSetRebootAttempts = value; }
    }

    /// <summary>
    /// <para>Indicates if the setRebootMode command is supported.</para>
    /// </summary>
    public bool hasSetRebootMode
    {
        get { return _hasSetRebootMode; }
        set { _hasSetRebootMode = value; }
    }

    public Action onClearPingTargets;
    public Action onDisable;
    public Action onEnable;
    public Action<long> onSetPingDelay;
    public Action<long> onSetPingInterval;
    public Action<long> onSetPingRetries;
    public Action<List<string>> onSetPingTargets;
    public Action<long> onSetPingTimeout;
    public Action<long> onSetRebootAttempts;
    public Action<SOLNOTECPingDeviceMonitoringPingTargetRebootMode> onSetRebootMode;
}
