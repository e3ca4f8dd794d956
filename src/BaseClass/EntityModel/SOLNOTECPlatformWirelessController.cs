/*
 * Platform wireless controller capability with one command, removeDevice, which is exposed through
 * a support flag and a handler that takes a string.
 */
namespace SOLNOTEC.BaseClass.EntityModel;

using System;

[SOLNOTECApi("platformWirelessController")]
public class SOLNOTECPlatformWirelessController
{
    /// <summary>
    /// Starts as true, so removeDevice is reported as supported unless a caller clears it.
    /// </summary>
    bool _hasRemoveDevice = true;

    public SOLNOTECPlatformWirelessController() { }

    /// <summary>
    /// <para>Indicates if the removeDevice command is supported.</para>
    /// </summary>
    public bool hasRemoveDevice
    {
        get { return _hasRemoveDevice; }
        set { _hasRemoveDevice = value; }
    }

    /// <summary>
    /// Stays null until assigned.
    /// </summary>
    public Action<string> onRemoveDevice;
}
