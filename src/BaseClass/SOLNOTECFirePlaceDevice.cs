/*
 * Extends SOLNOTECRelayLightsDevice with a flame level and an optional built-in fan, each modeled
 * as a capability flag plus a range. Its action methods are virtual and do nothing until a driver
 * overrides them.
 */
using Crestron.SimplSharp;


namespace SOLNOTEC.BaseClass
{
    public class SOLNOTECFirePlaceDevice : SOLNOTECRelayLightsDevice
    {

        #region Variables

        #region Private

        /// <summary>
        /// hasSetFlame gates flame. This flag and both fan flags start false, so a new fireplace
        /// reports neither flame levels nor a fan.
        /// </summary>
        private bool _hasSetFlame;
        /// <summary>
        /// Both ranges here use SOLNOTECRange's parameterless constructor with no initializer, so
        /// their limits and value come from its defaults until a driver assigns them. setFlame and
        /// setFanSpeed take a long.
        /// </summary>
        private SOLNOTECRange _flame = new SOLNOTECRange();
        private bool _hasFan;
        /// <summary>
        /// fanIsOn is state, held separately from hasFan. The fan is switched through setFanOn and
        /// setFanOff rather than a single bool method, and neither method updates this field here.
        /// </summary>
        private bool _fanIsOn;
        /// <summary>
        /// Fan on/off support and fan speed support are flagged separately, so a fan can be
        /// switchable without having an adjustable speed.
        /// </summary>
        private bool _hasSetFan;
        private SOLNOTECRange _fanSpeed = new SOLNOTECRange();

        #endregion

        #region Accessors

        /// <summary>
        /// Whether the FirePlace device has Flame Levels
        /// </summary>
        public bool hasSetFlame
        {
            get { return _hasSetFlame; }
            set { _hasSetFlame = value; }
        }

        /// <summary>
        /// The Current Flame Level
        /// </summary>
        public SOLNOTECRange flame
        {
            get { return _flame; }
            set { _flame = value; }
        }

        /// <summary>
        /// Whether the Unit has an Integrated Fan
        /// </summary>
        public bool hasFan
        {
            get { return _hasFan; }
            set { _hasFan = value; }
        }

        /// <summary>
        /// Whether the Fan is Currently ON
        /// </summary>
        public bool fanIsOn
        {
            get { return _fanIsOn; }
            set { _fanIsOn = value; }
        }

        /// <summary>
        /// Whether the Unit's Fan has Speed Control
        /// </summary>
        public bool hasSetFan
        {
            get { return _hasSetFan; }
            set { _hasSetFan = value; }
        }

        /// <summary>
        /// The Device Fan Speed (if Available)
        /// </summary>
        public SOLNOTECRange fanSpeed
        {
            get { return _fanSpeed; }
            set { _fanSpeed = value; }
        }

        #endregion

        #endregion

        #region Functions

        /// <summary>
        /// Set the Flame Level
        /// </summary>
        /// <param name="value">Flame Level</param>
        public virtual void setFlame(long value)
        {

        }

        /// <summary>
        /// Turn the Fan On
        /// </summary>
        public virtual void setFanOn()
        {

        }

        /// <summary>
        /// Turn the Fan Off
        /// </summary>
        public virtual void setFanOff()
        {

        }

        /// <summary>
        /// Set the Fan Speed
        /// </summary>
        /// <param name="value">Fan Speed</param>
        public virtual void setFanSpeed(long value)
        {

        }

        #endregion

    }
}
