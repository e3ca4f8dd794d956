/*
 * Holds twelve shade fault indicators, each as a pair of boolean properties: a has-flag and a
 * value. Every has-flag starts true and every value starts false, so a new instance reports all
 * twelve indicators as present and none as raised. Each getter and setter only reads or writes its
 * own backing field. Nothing links a flag to its value, so writing a value leaves its has-flag
 * unchanged, and clearing a has-flag leaves the stored value readable.
 */
using SOLNOTEC.Utilities;

namespace SOLNOTEC.BaseClass.EntityModel
{
    /// <summary>
    /// Tagged with the key shadeErrorStatus through SOLNOTECApi. Nothing in the class reads this
    /// attribute.
    /// </summary>
    [SOLNOTECApi("shadeErrorStatus")]
    public class SOLNOTECShadeErrorStatus
    {
        /// <summary>
        /// Starts true, so a consumer that never sets it sees the firmware-load indicator as
        /// present, with firmwareLoadError still at its default of false.
        /// </summary>
        bool _hasFirmwareLoadError = true;
        public bool hasFirmwareLoadError { get { return this._hasFirmwareLoadError; } set { this._hasFirmwareLoadError = value; } }

        /// <summary>
        /// Has no initializer, so it starts false. Reading this property alone cannot tell a
        /// reported false from one that was never written. Only the paired has-flag can separate
        /// the two, and only if whoever writes the value also keeps the flag up to date.
        /// </summary>
        bool _firmwareLoadError;
        public bool firmwareLoadError { get { return this._firmwareLoadError; } set { this._firmwareLoadError = value; } }

        bool _hasFirmwareUpgradeInProgress = true;
        public bool hasFirmwareUpgradeInProgress { get { return this._hasFirmwareUpgradeInProgress; } set { this._hasFirmwareUpgradeInProgress = value; } }

        bool _firmwareUpgradeInProgress;
        public bool firmwareUpgradeInProgress { get { return this._firmwareUpgradeInProgress; } set { this._firmwareUpgradeInProgress = value; } }

        bool _hasLatchedOvercurrent = true;
        public bool hasLatchedOvercurrent { get { return this._hasLatchedOvercurrent; } set { this._hasLatchedOvercurrent = value; } }

        bool _latchedOvercurrent;
        public bool latchedOvercurrent { get { return this._latchedOvercurrent; } set { this._latchedOvercurrent = value; } }

        bool _hasMotorCommunicationError = true;
        public bool hasMotorCommunicationError { get { return this._hasMotorCommunicationError; } set { this._hasMotorCommunicationError = value; } }

        bool _motorCommunicationError;
        public bool motorCommunicationError { get { return this._motorCommunicationError; } set { this._motorCommunicationError = value; } }

        bool _hasMotorDriverOvercurrent = true;
        public bool hasMotorDriverOvercurrent { get { return this._hasMotorDriverOvercurrent; } set { this._hasMotorDriverOvercurrent = value; } }

        bool _motorDriverOvercurrent;
        public bool motorDriverOvercurrent { get { return this._motorDriverOvercurrent; } set { this._motorDriverOvercurrent = value; } }

        bool _hasMotorDriverOvertemperature = true;
        public bool hasMotorDriverOvertemperature { get { return this._hasMotorDriverOvertemperature; } set { this._hasMotorDriverOvertemperature = value; } }

        bool _motorDriverOvertemperature;
        public bool motorDriverOvertemperature { get { return this._motorDriverOvertemperature; } set { this._motorDriverOvertemperature = value; } }

        bool _hasMotorDriverOvervoltage = true;
        public bool hasMotorDriverOvervoltage { get { return this._hasMotorDriverOvervoltage; } set { this._hasMotorDriverOvervoltage = value; } }

        bool _motorDriverOvervoltage;
        public bool motorDriverOvervoltage { get { return this._motorDriverOvervoltage; } set { this._motorDriverOvervoltage = value; } }

        bool _hasMotorDriverUndervoltage = true;
        public bool hasMotorDriverUndervoltage { get { return this._hasMotorDriverUndervoltage; } set { this._hasMotorDriverUndervoltage = value; } }

        bool _motorDriverUndervoltage;
        public bool motorDriverUndervoltage { get { return this._motorDriverUndervoltage; } set { this._motorDriverUndervoltage = value; } }

        bool _hasObstacleDetected = true;
        public bool hasObstacleDetected { get { return this._hasObstacleDetected; } set { this._hasObstacleDetected = value; } }

        bool _obstacleDetected;
        public bool obstacleDetected { get { return this._obstacleDetected; } set { this._obstacleDetected = value; } }

        /// <summary>
        /// This pair is independent of latchedOvercurrent and the motorDriverOvercurrent pair.
        /// Setting one of these overcurrent values changes none of the others.
        /// </summary>
        bool _hasOvercurrentProtection = true;
        public bool hasOvercurrentProtection { get { return this._hasOvercurrentProtection; } set { this._hasOvercurrentProtection = value; } }

        bool _overcurrentProtection;
        public bool overcurrentProtection { get { return this._overcurrentProtection; } set { this._overcurrentProtection = value; } }

        bool _hasThermalProtection = true;
        public bool hasThermalProtection { get { return this._hasThermalProtection; } set { this._hasThermalProtection = value; } }

        bool _thermalProtection;
        public bool thermalProtection { get { return this._thermalProtection; } set { this._thermalProtection = value; } }

        /// <summary>
        /// This is the last of the twelve pairs. A new indicator follows the same layout: a
        /// has-flag field initialised to true, then a value field with no initializer.
        /// </summary>
        bool _hasTorqueExceeded = true;
        public bool hasTorqueExceeded { get { return this._hasTorqueExceeded; } set { this._hasTorqueExceeded = value; } }

        bool _torqueExceeded;
        public bool torqueExceeded { get { return this._torqueExceeded; } set { this._torqueExceeded = value; } }
    }
}
