/*
 * Wraps one device as a child entity of a parent extension and drives a CPLLCSDKDeviceModel for
 * it. The constructor takes the parent's args, resources, testing flag and licence flag, then
 * builds the model with this child as its owner. Link wires the child's logging and exception
 * routing into the model before linking it. Update, licence changes and Remove are forwarded to
 * the same model, and Remove disposes it.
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
    /// CP-LLC SDKDevice.
    /// </summary>
    public class CPLLCSDKDeviceChild : CPLLCSDKExtensionBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="device"></param>
        /// <param name="id"></param>
        public CPLLCSDKDeviceChild(CPLLCSDKExtensionBase parent, SOLNOTECBaseDevice device, string id)
            : base(parent.Args, parent.Resources, id)
        {
            this.parent = parent;
            Child = device;
            this.Device = device;
            Entity = this;
            Base = this;
            // The testing and licence flags are copied from the parent once, at construction.
            // After that, licence changes only arrive through licenseStateChanged.
            isTesting = parent.isTesting;
            isLicensed = parent.isLicensed;
            isEnabled = true;
            // This flag is set on the base settings before the model is built, because the model's
            // constructor reads owner.Settings from this child.
            Settings.isExtension = false;
            // The model receives this child as its owner, so its property, polling and extension
            // calls all act on this child.
            Model = new CPLLCSDKDeviceModel(this, device);
        }

        #region Callbacks

        /// <summary>
        /// Child Exception Callback
        /// </summary>
        public Action<string, Exception> onChildException;

        #endregion

        #region Properties

        /// <summary>
        /// CP-LLC Device.
        /// </summary>
        public SOLNOTECBaseDevice Child { get; private set; }

        #region Device

        /// <summary>
        /// CP-LLC SDK Device Model.
        /// </summary>
        public CPLLCSDKDeviceModel Model { get; private set; }

        /// <summary>
        /// Parent reference.
        /// </summary>
        internal CPLLCSDKExtensionBase parent { get; set; }

        #endregion

        #endregion

        #region Methods
        /// <summary>
        /// Link.
        /// </summary>
        public void Link()
        {
            onConsole?.Invoke($"{Child.Name}:Link");

            // The callbacks are assigned before Model.Link because Link logs and reports its
            // failures through them. Passing the onException method group sends model errors
            // through the override below.
            Model.onConsole = toConsole;
            Model.onException = onException;
            Model.Link();
        }

        /// <summary>
        /// Update Entity.
        /// </summary>
        public void Update()
        {
            onConsole?.Invoke($"{Child.Name}:Update");

            Model.Update();
        }

        /// <inheritdoc/>
        public override void licenseStateChanged(bool state)
        {
            onConsole?.Invoke($"{Child.Name}:LicenseStateChanged {state}");
            isLicensed = state;
            // The flag is stored on this child first, because the model's own Update checks
            // owner.isLicensed.
            Model.licenseStateChanged(state);
        }

        /// <inheritdoc/>
        public override void onException(string area, Exception ex)
        {
            // If a child exception handler is set, it takes the exception instead of the base
            // handling; otherwise the base behaviour applies.
            if (onChildException != null)
                onChildException(area, ex);
            else
                base.onException(area, ex);
        }

        /// <summary>
        /// Remove device
        /// </summary>
        public void Remove()
        {
            onConsole?.Invoke($"{Child.Name}:Remove");
            // Disposing the model stops polling on this child and disposes the model's
            // capabilities.
            Model.Dispose();
        }

        #endregion
    }
}
