/*
 * Holds the identify state of an entity tagged deviceIdentification: isIdentifying, start and stop
 * callbacks, and three has flags that start true. isIdentifying starts false. Nothing in this
 * class sets it when a callback is assigned; it changes only through its setter.
 */
using System;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("deviceIdentification")]
    public class SOLNOTECDeviceIdentification
    {
        public Action onStartIdentifying;
        public Action onStopIdentifying;

        private bool _hasIsIdentifying = true;
        private bool _isIdentifying;

        private bool _hasStartIdentifying = true;
        private bool _hasStopIdentifying = true;

        public bool hasIsIdentifying
        {
            get { return _hasIsIdentifying; }
            set { _hasIsIdentifying = value; }
        }

        public bool isIdentifying
        {
            get { return _isIdentifying; }
            set { _isIdentifying = value; }
        }

        public bool hasStartIdentifying
        {
            get { return _hasStartIdentifying; }
            set { _hasStartIdentifying = value; }
        }

        public bool hasStopIdentifying
        {
            get { return _hasStopIdentifying; }
            set { _hasStopIdentifying = value; }
        }
    }
}
