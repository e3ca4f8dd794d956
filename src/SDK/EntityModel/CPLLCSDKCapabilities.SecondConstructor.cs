/*
 * Part of the capabilities class that binds an instance to an owner and a device, and later
 * releases them. The constructor only stores the two references. Dispose logs through the console
 * callback and then clears both references. Because the message reads the device's name and model,
 * the logging has to happen before the references are nulled.
 */
#region Using Statements

using System;
using System.Numerics;
using SOLNOTEC.BaseClass;
using SOLNOTEC.BaseClass.EntityModel;
using SOLNOTEC.SDK.Extension;
using SOLNOTEC.SDK.EntityModel.EntityModel;
using Crestron.DeviceDrivers.EntityModel;
using Crestron.DeviceDrivers.EntityModel.Data;
using Crestron.DeviceDrivers.SDK.Data;
using Crestron.DeviceDrivers.SDK.EntityModel;
using Newtonsoft.Json.Linq;

#endregion

namespace SOLNOTEC.SDK.EntityModel
{
    /// <summary>
    /// CP-LLC SDK Capabilities.
    /// </summary>
    public partial class CPLLCSDKCapabilities : IDisposable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="device"></param>
        public CPLLCSDKCapabilities(ICPLLCOwner owner, SOLNOTECBaseDevice device)
        {
            this.owner = owner;
            this.device = device;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            onConsole?.Invoke($"{device.Name} ({device.Model}):Capabilities Dispose");

            // From here on, any member that dereferences owner or device would meet null, so
            // Dispose is meant to be the last call on the instance.
            owner = null;
            device = null;
        }
    }
}
