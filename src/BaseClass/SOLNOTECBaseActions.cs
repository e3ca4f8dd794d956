/*
 * Base class for connection-level objects. It carries the callbacks a caller assigns to hear
 * console text, errors and device events, plus identity and link state that only subclasses can
 * change through protected setters. Nothing in this class invokes the callbacks; they are public
 * fields that stay null until assigned, so any code raising them has to null-check.
 */
using System;

namespace SOLNOTEC.BaseClass
{
    //--------------------------------------------------------

    public class SOLNOTECBaseActions : IDisposable
    {
        public Action<string> onConsole;
        public Action<string, Exception> onException;

        //standard callbacks with messages from base message parsing
        public Action onBegin;
        public Action onEnd;
        public Action<SOLNOTECBaseDevice> onAdd;
        public Action<SOLNOTECBaseDevice> onUpdate;

        //other network callbacks
        public Action onInvalidIP;
        public Action onInvalidLogin;
        public Action<string> onError;
        public Action onInvalidToken;
        public Action onInvalidConnection;

        /// <summary>
        /// The lower polling bound of 30. It is also the default for pollingSeconds below and for
        /// the pollingMin of every SOLNOTECBaseDevice.
        /// </summary>
        public const int pollingMin = 30;

        private string _Address = string.Empty;
        private string _MAC = string.Empty;
        private string _Model = string.Empty;
        private string _SerialNumber = string.Empty;
        private string _FirmwareVersion = string.Empty;

        private bool _isLinked = false;
        private bool _isOnline = false;
        private bool _isCentigrade = false;

        /// <summary>
        /// Starts at pollingMin, but the public setter accepts any value, including zero or values
        /// below 30.
        /// </summary>
        private int _pollingSeconds = pollingMin;

        //------------------------

        public SOLNOTECBaseActions()
        {
        }

        //------------------------

        public virtual string Address
        {
            get
            {
                return _Address;
            }

            // This protected setter, like those on the properties that follow, lets a subclass
            // fill in what it learns from the device while outside code can only read. Each
            // property is virtual, so a subclass can also replace the getter entirely.
            protected set
            {
                _Address = value;
            }
        }


        public virtual string MAC
        {
            get
            {
                return _MAC;
            }
            protected set
            {
                _MAC = value;
            }
        }

        public virtual string Model
        {
            get
            {
                return _Model;
            }
            protected set
            {
                _Model = value;
            }
        }

        public virtual string SerialNumber
        {
            get
            {
                return _SerialNumber;
            }
            protected set
            {
                _SerialNumber = value;
            }
        }

        public virtual string FirmwareVersion
        {
            get
            {
                return _FirmwareVersion;
            }
            protected set
            {
                _FirmwareVersion = value;
            }
        }


        /// <summary>
        /// isLinked, isOnline and isCentigrade all start false and change only when a subclass sets
        /// them.
        /// </summary>
        public virtual bool isLinked
        {
            get
            {
                return _isLinked;
            }
            protected set
            {
                _isLinked = value;
            }
        }

        public virtual bool isOnline
        {
            get
            {
                return _isOnline;
            }
            protected set
            {
                _isOnline = value;
            }
        }

        public virtual bool isCentigrade
        {
            get
            {
                return _isCentigrade;
            }
            protected set
            {
                _isCentigrade = value;
            }
        }

        public virtual int pollingSeconds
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

        //------------------------

        public virtual void Dispose()
        {
        }
    }
}
