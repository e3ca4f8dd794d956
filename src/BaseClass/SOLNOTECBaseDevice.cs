/*
 * Defines the shared device record and two kinds built on it: a device that moves between open and
 * closed, and a button that is pressed and released. The base record holds identity, address, the
 * on and available flags, polling limits and a capabilities object, all as plain stored properties
 * with no checks. onConsole and onException are public callback fields that derived devices call,
 * as the appliance device does for its warnings. The derived types add virtual hooks that do
 * nothing unless overridden, and pollingUpdate on the base is one such hook.
 */
using SOLNOTEC.BaseClass.EntityModel;
using System;

namespace SOLNOTEC.BaseClass
{
    //--------------------------------------------------------

    public class SOLNOTECBaseDevice
    {
        /// <summary>
        /// Both fields stay null until a caller assigns them. The appliance device's warnings
        /// invoke onConsole with ?.Invoke, so an unset handler is simply skipped.
        /// </summary>
        public Action<string> onConsole;
        public Action<string, Exception> onException;

        private string _ID = string.Empty;
        private string _Name = string.Empty;
        private string _Address = string.Empty;
        private string _URL = string.Empty;

        private string _Manufacturer = string.Empty;
        private string _Model = string.Empty;
        private string _SerialNumber = string.Empty;
        private string _MAC = string.Empty;
        private string _FirmwareVersion = string.Empty;

        /// <summary>
        /// Number and Index both start at 0 and are stored as given; nothing here keeps them unique
        /// across devices.
        /// </summary>
        private int _Number = 0;
        private int _Index = 0;

        private bool _isOn = false;
        /// <summary>
        /// A new device counts as available until told otherwise; the appliance device's ToString
        /// prints this flag.
        /// </summary>
        private bool _isAvailable = true;

        private bool _isInitialized = false;

        /// <summary>
        /// Polling starts off with pollingSeconds at 0. The limits default to 30, taken from
        /// SOLNOTECBaseActions.pollingMin, and 300. No setter clamps pollingSeconds between them,
        /// so a caller choosing an interval checks pollingMin and pollingMax itself.
        /// </summary>
        private bool _hasPolling = false;
        private int _pollingSeconds = 0;
        private int _pollingMin = SOLNOTECBaseActions.pollingMin;
        private int _pollingMax = 300;

        //------------------------

        public SOLNOTECBaseDevice()
        {
        }

        //------------------------

        public string ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
            }
        }


        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        public string Address
        {
            get
            {
                return _Address;
            }
            set
            {
                _Address = value;
            }
        }


        public string URL
        {
            get
            {
                return _URL;
            }
            set
            {
                _URL = value;
            }
        }

        public string Manufacturer
        {
            get
            {
                return _Manufacturer;
            }
            set
            {
                _Manufacturer = value;
            }
        }

        public string Model
        {
            get
            {
                return _Model;
            }
            set
            {
                _Model = value;
            }
        }

        public string SerialNumber
        {
            get
            {
                return _SerialNumber;
            }
            set
            {
                _SerialNumber = value;
            }
        }

        public string MAC
        {
            get
            {
                return _MAC;
            }
            set
            {
                _MAC = value;
            }
        }

        public string FirmwareVersion
        {
            get
            {
                return _FirmwareVersion;
            }
            set
            {
                _FirmwareVersion = value;
            }
        }


        public int Number
        {
            get
            {
                return _Number;
            }
            set
            {
                _Number = value;
            }
        }

        public int Index
        {
            get
            {
                return _Index;
            }
            set
            {
                _Index = value;
            }
        }

        public bool isOn
        {
            get
            {
                return _isOn;
            }
            set
            {
                _isOn = value;
            }
        }

        public bool isAvailable
        {
            get
            {
                return _isAvailable;
            }
            set
            {
                _isAvailable = value;
            }
        }


        public bool isInitialized
        {
            get
            {
                return _isInitialized;
            }
            set
            {
                _isInitialized = value;
            }
        }

        public bool hasPolling
        {
            get
            {
                return _hasPolling;
            }
            set
            {
                _hasPolling = value;
            }
        }

        public int pollingSeconds
        {
            get
            {
                return _pollingSeconds;
            }
            set
            {
                _pollingSeconds = value;
            }
        }

        public int pollingMin
        {
            get
            {
                return _pollingMin;
            }
            set
            {
                _pollingMin = value;
            }
        }

        public int pollingMax
        {
            get
            {
                return _pollingMax;
            }
            set
            {
                _pollingMax = value;
            }
        }

        //------------------------

        public virtual void pollingUpdate()
        {
        }


        //--------------Capabilities---------

        private SOLNOTECCapabilities _Capabilities = new SOLNOTECCapabilities();

        /// <summary>
        /// Each device gets its own capabilities object when it is constructed; the setter swaps in
        /// another instance.
        /// </summary>
        public SOLNOTECCapabilities Capabilities
        {
            get
            {
                return _Capabilities;
            }
            set
            {
                _Capabilities = value;
            }
        }
    }

    //--------------------------------------------------------

    public class SOLNOTECBaseDeviceOpenCloseStop : SOLNOTECBaseDevice
    {
        /// <summary>
        /// The move state starts as unknown, so isMoving stays false until state becomes opening or
        /// closing.
        /// </summary>
        private SOLNOTECMoveState _state = SOLNOTECMoveState.unknown;

        private bool _hasStop = false;
        private bool _hasEntry = false;

        /// <summary>
        /// transitionOpen and transitionClose both default to 5000 and are stored as given.
        /// hasTransition starts true, while hasStop and hasEntry start false.
        /// </summary>
        private bool _hasTransition = true;
        private long _transitionOpen = 5000;
        private long _transitionClose = 5000;

        public SOLNOTECBaseDeviceOpenCloseStop()
        {
        }

        public SOLNOTECMoveState state
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
            }
        }

        public bool hasStop
        {
            get
            {
                return _hasStop;
            }
            set
            {
                _hasStop = value;
            }
        }

        public bool hasEntry
        {
            get
            {
                return _hasEntry;
            }
            set
            {
                _hasEntry = value;
            }
        }


        public bool hasTransition
        {
            get
            {
                return _hasTransition;
            }
            set
            {
                _hasTransition = value;
            }
        }

        public long transitionOpen
        {
            get
            {
                return _transitionOpen;
            }
            set
            {
                _transitionOpen = value;
            }
        }

        public long transitionClose
        {
            get
            {
                return _transitionClose;
            }
            set
            {
                _transitionClose = value;
            }
        }

        public bool isMoving
        {
            get
            {
                // Only opening and closing count as moving; unknown and any other state give
                // false.
                return state == SOLNOTECMoveState.opening || state == SOLNOTECMoveState.closing;
            }
        }


    }

    //--------------------------------------------------------

    public class SOLNOTECButtonDevice : SOLNOTECBaseDevice
    {

        public SOLNOTECButtonDevice()
        {
        }

        /// <summary>
        /// Empty base hooks. Unlike the appliance set methods they log nothing, so a button type
        /// that does not override them silently ignores presses and releases.
        /// </summary>
        public virtual void setPress()
        {

        }

        public virtual void setRelease()
        {

        }
    }
}
