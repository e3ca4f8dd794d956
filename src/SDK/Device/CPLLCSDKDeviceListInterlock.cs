using System.Linq;
using static SOLNOTEC.SDK.Device.CPLLCSDKDeviceButtonList;
using static SOLNOTEC.SDK.Extension.CPLLCSDKUIX;

using Crestron.SimplSharp;
using Crestron.DeviceDrivers.SDK;

using SOLNOTEC.SDK;
using SOLNOTEC.BaseClass;
using SOLNOTEC.SDK.Extension;
namespace SOLNOTEC.SDK.Device
{
    public class CPLLCSDKDeviceListInterlock : CPLLCSDKDeviceButtonList
    {
        /// <summary>
        /// Constructor for CPLLCSDKDeviceListInterlock
        /// </summary>
        /// <param name="owner">ICPLLCOwner to use receiving and sending data</param>
        /// <param name="device">SOLNOTECListButtonsDevice instance to use as display into owner device</param>
        /// <param name="item">string definition to search realated items between project and extension</param>
        /// <param name="number">Number of buttons to adapt standard project</param>
        public CPLLCSDKDeviceListInterlock(ICPLLCOwner owner, SOLNOTECListButtonsDevice device, string item, int number = 10) :
            base(owner, device, item, number)
        {
        }
        /// <summary>
        /// Create sublist by custom definition
        /// </summary>
        /// <param name="item">string definition to search realated items between project and extension</param>
        /// <param name="number">Number of buttons to adapt standard project</param>
        protected override CPLLCSDKExtensionUIButtonList newList(string item, int number)
        {
            onConsole?.Invoke($"{device.Name} new list loading - [{item}] binding {number}");
            return new CPLLCSDKExtensionUIListInterlock(GetOwner(), device.coverType, 100, item, number);
        }

        /// <summary>
        /// Assign to each position a string according to extract values from buttons
        /// </summary>
        public string Current
        {
            get { return ((_list as CPLLCSDKExtensionUIListInterlock)?.Current) ?? string.Empty; }
        }

        /// <summary>
        /// Change selection to update text to view
        /// </summary>
        /// <param name="mode">Selection mode to apply to the list</param>
        public void setMode(string mode)
        {
            onConsole?.Invoke($"{device.Name} new selection mode: {mode}");
            (_list as CPLLCSDKExtensionUIListInterlock)?.setMode(mode);
        }

    }
}
