/*
 * Describes a controllable camera as a set of capability flags, current readings and numeric
 * ranges, plus a list of video streams, and exposes every camera action as a virtual method with
 * an empty body. State comes in through the public properties. They are plain get/set pairs with
 * no checks or change notification, so whatever a driver assigns is exactly what a caller reads
 * back. Actions go out through the set* methods, which do nothing here. A derived driver overrides
 * the ones its hardware supports, and the has* flags, which all start false, describe which of
 * them apply. No call order is enforced.
 */
using System;
using System.Collections.Generic;
using Crestron.SimplSharp;


namespace SOLNOTEC.BaseClass
{
    /// <summary>
    /// Extends SOLNOTECBaseDevice with camera state only. Every action below has an empty body, so
    /// calling, for example, setZoom(5, null) on an instance whose driver did not override it
    /// returns without effect or error, and the zoom range's value stays at whatever was last
    /// assigned.
    /// </summary>
    public class SOLNOTECCameraDevice : SOLNOTECBaseDevice
    {

        #region Variables

        #region Private

        /// <summary>
        /// Starts as an empty list rather than null, so callers can enumerate streams on a fresh
        /// camera. The setter stores whatever list it is given, including null, without copying it.
        /// </summary>
        private List<SOLNOTECCameraStream> _streams = new List<SOLNOTECCameraStream>();
        /// <summary>
        /// Capability flags like this one default to false, so a new camera advertises no pan,
        /// tilt, zoom, focus, brightness, privacy, power or preset features until a driver turns
        /// them on.
        /// </summary>
        private bool _hasPanTilt;
        /// <summary>
        /// A separate flag from hasPanTilt, so pan/tilt angle control and combined diagonal
        /// movement can be advertised independently of each other.
        /// </summary>
        private bool _hasDiagonal;
        /// <summary>
        /// Pairs with setOrientation, whose pan and tilt angles are both nullable, so a call may
        /// carry only one of the two angles.
        /// </summary>
        private bool _hasOrientation;
        /// <summary>
        /// Pan defaults to a full circle: min -180 to max 180 in steps of 1 gives a span of 360,
        /// with value starting at the midpoint 0.
        /// </summary>
        private SOLNOTECRange _pan = new SOLNOTECRange
        {
            min = -180,
            max = 180,
            step = 1,
            value = 0
        };
        /// <summary>
        /// Tilt spans half as much as pan: -90 to 90 is 180 units in steps of 1, again starting at
        /// the midpoint 0.
        /// </summary>
        private SOLNOTECRange _tilt = new SOLNOTECRange
        {
            min = -90,
            max = 90,
            step = 1,
            value = 0
        };
        /// <summary>
        /// hasZoom and hasZoomLevel are independent flags, so a camera can report zoom control
        /// without reporting a zoom level, or the reverse.
        /// </summary>
        private bool _hasZoom;
        private bool _hasZoomLevel;
        /// <summary>
        /// Zoom is the only default range with a fractional step. 1 to 10 in steps of 0.1 is (10 -
        /// 1) / 0.1 = 90 steps, and value starts at the minimum 1 rather than 0.
        /// </summary>
        private SOLNOTECRange _zoom = new SOLNOTECRange
        {
            min = 1,
            max = 10,
            step = 0.1,
            value = 1
        };
        private bool _hasFocus;
        private bool _hasFocusLevel;
        /// <summary>
        /// Focus runs 0 to 100 in whole steps and starts at its minimum 0. hasFocus and
        /// hasFocusLevel split control from level reporting, the same way the zoom flags do.
        /// </summary>
        private SOLNOTECRange _focus = new SOLNOTECRange
        {
            min = 0,
            max = 100,
            step = 1,
            value = 0
        };
        /// <summary>
        /// Each auto feature is a capability flag paired with a state flag. hasAutoFocus says
        /// whether autoFocus applies at all, and autoFocus itself starts false.
        /// </summary>
        private bool _hasAutoFocus;
        private bool _autoFocus;
        private bool _hasBrightness;
        /// <summary>
        /// Brightness is the only range that starts mid-scale: 50 on a 0 to 100 range, so a fresh
        /// camera reports half brightness rather than the minimum.
        /// </summary>
        private SOLNOTECRange _brightness = new SOLNOTECRange
        {
            min = 0,
            max = 100,
            step = 1,
            value = 50
        };
        private bool _hasAutoBrightness;
        private bool _autoBrightness;
        /// <summary>
        /// Pairs with setStep, which takes its direction in the same SOLNOTECCameraMove type that
        /// setMove and setMoveStop use.
        /// </summary>
        private bool _hasStep;
        private bool _hasCalibrate;
        private bool _hasPrivacy;
        /// <summary>
        /// Current privacy state, held independently of hasPrivacy. Nothing here keeps isPrivacy
        /// false when hasPrivacy is false.
        /// </summary>
        private bool _isPrivacy;
        private bool _hasPower;
        /// <summary>
        /// Power starts as on even though hasPower starts false, so a camera whose power cannot be
        /// controlled still reports itself as on. Note that setPower takes a bool while this field
        /// holds a SOLNOTECPowerState.
        /// </summary>
        private SOLNOTECPowerState _power = SOLNOTECPowerState.on;
        /// <summary>
        /// Holds a count, not a list, and is 0 by default. setPresetRecall and setPresetSave each
        /// take a single int position, and nothing here checks that position against this count.
        /// </summary>
        private int _presets;
        /// <summary>
        /// Kept separate from presets, so a camera can offer recall of its presets without allowing
        /// setPresetSave.
        /// </summary>
        private bool _hasPresetSave;

        #endregion

        #region Accessors

        /// <summary>
        /// A list of available MJPEG Streams (URLs)
        /// </summary>
        public List<SOLNOTECCameraStream> streams
        {
            // Returns the stored list itself, so adding or removing streams through this getter
            // changes the camera's list directly, without going through the setter.
            get { return _streams; }
            set { _streams = value; }
        }

        /// <summary>
        /// Whether the camera has Pan/Tilt Angles and Control
        /// </summary>
        public bool hasPanTilt
        {
            get { return _hasPanTilt; }
            set { _hasPanTilt = value; }
        }

        /// <summary>
        /// Whether the camera has Horozontal and Vertical Panning and Tilt Movement
        /// </summary>
        public bool hasDiagonal
        {
            get { return _hasDiagonal; }
            set { _hasDiagonal = value; }
        }

        /// <summary>
        /// Whether the camera has Preset Orientation Control
        /// </summary>
        public bool hasOrientation
        {
            get { return _hasOrientation; }
            set { _hasOrientation = value; }
        }

        /// <summary>
        /// Pan
        /// </summary>
        public SOLNOTECRange pan
        {
            get { return _pan; }
            set { _pan = value; }
        }

        /// <summary>
        /// Tilt
        /// </summary>
        public SOLNOTECRange tilt
        {
            get { return _tilt; }
            set { _tilt = value; }
        }

        /// <summary>
        /// Whether the camera has Zoom Control
        /// </summary>
        public bool hasZoom
        {
            get { return _hasZoom; }
            set { _hasZoom = value; }
        }

        /// <summary>
        /// Whether the camera has Zoom Level
        /// </summary>
        public bool hasZoomLevel
        {
            get { return _hasZoomLevel; }
            set { _hasZoomLevel = value; }
        }
        
        /// <summary>
        /// Zoom
        /// </summary>
        public SOLNOTECRange zoom
        {
            get { return _zoom; }
            set { _zoom = value; }
        }

        /// <summary>
        /// Whether the camera has Focus Capabilities
        /// </summary>
        public bool hasFocus
        {
            get { return _hasFocus; }
            set { _hasFocus = value; }
        }

        /// <summary>
        /// Whether the camera has Focus Level
        /// </summary>
        public bool hasFocusLevel
        {
            get { return _hasFocusLevel; }
            set { _hasFocusLevel = value; }
        }
        
        /// <summary>
        /// Focus
        /// </summary>
        public SOLNOTECRange focus
        {
            get { return _focus; }
            set { _focus = value; }
        }

        /// <summary>
        /// Whether the camera has Auto Focus
        /// </summary>
        public bool hasAutoFocus
        {
            get { return _hasAutoFocus; }
            set { _hasAutoFocus = value; }
        }

        /// <summary>
        /// Whether Auto Focus is Enabled
        /// </summary>
        public bool autoFocus
        {
            get { return _autoFocus; }
            set { _autoFocus = value; }
        }

        /// <summary>
        /// Whether the camera has a Brightness Level
        /// </summary>
        public bool hasBrightness
        {
            get { return _hasBrightness; }
            set { _hasBrightness = value; }
        }
        
        /// <summary>
        /// Brightness
        /// </summary>
        public SOLNOTECRange brightness
        {
            get { return _brightness; }
            set { _brightness = value; }
        }

        /// <summary>
        /// Whether the camera has Auto Brightness
        /// </summary>
        public bool hasAutoBrightness
        {
            get { return _hasAutoBrightness; }
            set { _hasAutoBrightness = value; }
        }

        /// <summary>
        /// Whether Auto Brightness is Enabled
        /// </summary>
        public bool autoBrightness
        {
            get { return _autoBrightness; }
            set { _autoBrightness = value; }
        }

        /// <summary>
        /// Whether the Camera has Step Control
        /// </summary>
        public bool hasStep
        {
            get { return _hasStep; }
            set { _hasStep = value; }
        }

        /// <summary>
        /// Whether the Pan/Tilt Camera can Calibrate
        /// </summary>
        public bool hasCalibrate
        {
            get { return _hasCalibrate; }
            set { _hasCalibrate = value; }
        }

        /// <summary>
        /// Whether the Camera has Privacy Mode
        /// </summary>
        public bool hasPrivacy
        {
            get { return _hasPrivacy; }
            set { _hasPrivacy = value; }
        }

        /// <summary>
        /// Whether the Privacy is Enabled
        /// </summary>
        public bool isPrivacy
        {
            get { return _isPrivacy; }
            set { _isPrivacy = value; }
        }

        /// <summary>
        /// Whether the Camera Power can be controlled
        /// </summary>
        public bool hasPower
        {
            get { return _hasPower; }
            set { _hasPower = value; }
        }

        /// <summary>
        /// The Cmaera Power State
        /// </summary>
        public SOLNOTECPowerState power
        {
            get { return _power; }
            set { _power = value; }
        }

        /// <summary>
        /// The Number of Camera Presets
        /// </summary>
        public int presets
        {
            get { return _presets; }
            set { _presets = value; }
        }

        /// <summary>
        /// Whether the Current Camera Postion can be Saved as a Preset position
        /// </summary>
        public bool hasPresetSave
        {
            get { return _hasPresetSave; }
            set { _hasPresetSave = value; }
        }

        #endregion

        #endregion

        #region Functions

        /// <summary>
        /// Set Camera Movement
        /// </summary>
        /// <param name="move">(Pan-Left, Pan-Right, etc.)</param>
        /// <param name="speed">Pan Speed</param>
        /// <param name="tiltSpeed">Tilt Speed (If Full Control is Available)</param>
        public virtual void setMove(SOLNOTECCameraMove move, double speed, double tiltSpeed)
        {

        }

        /// <summary>
        /// Stop Camera Movement
        /// </summary>
        /// <param name="move">(Pan-Left, Pan-Right, etc.)</param>
        public virtual void setMoveStop(SOLNOTECCameraMove move)
        {

        }

        /// <summary>
        /// Pan/Tilt Camera Step
        /// </summary>
        /// <param name="move">(North, Northeast, East, etc.)</param>
        /// <param name="speed">Pan Speed</param>
        /// <param name="tiltSpeed">Tilt Speed</param>
        public virtual void setStep(SOLNOTECCameraMove move, double speed, double tiltSpeed)
        {

        }

        /// <summary>
        /// Set Camera Orientation
        /// </summary>
        /// <param name="panAngle">Pan Angle (Nullable)</param>
        /// <param name="tiltAngle">Tilt Angle (Nullable)</param>
        /// <param name="panSpeed">Pan Speed</param>
        /// <param name="tiltSpeed">Tilt Speed</param>
        public virtual void setOrientation(double? panAngle, double? tiltAngle, double panSpeed, double tiltSpeed)
        {

        }

        /// <summary>
        /// Set the Camera Zoom
        /// </summary>
        /// <param name="level">Zoom Level or Position</param>
        /// <param name="speed">Zoom Speed (If Handling Speed)</param>
        public virtual void setZoom(double level, double? speed)
        {

        }

        /// <summary>
        /// Set Camera Focus
        /// </summary>
        /// <param name="level">Focus Level or Position</param>
        public virtual void setFocus(double level)
        {

        }

        /// <summary>
        /// Trigger a Camera Focus
        /// </summary>
        public virtual void setFocusTrigger()
        {

        }

        /// <summary>
        /// Calibrate the Camera
        /// </summary>
        public virtual void setCalibrate()
        {

        }

        /// <summary>
        /// Set Camera Auto Focus
        /// </summary>
        /// <param name="enable">Enable/Disable</param>
        public virtual void setAutoFocus(bool enable)
        {

        }

        /// <summary>
        /// Set Camera Brightness
        /// </summary>
        /// <param name="level">Brightness Level or Position</param>
        public virtual void setBrightness(double level)
        {

        }

        /// <summary>
        /// Set Camera Auto Brightness
        /// </summary>
        /// <param name="enable">Enable/Disable</param>
        public virtual void setAutoBrightness(bool enable)
        {

        }

        /// <summary>
        /// Control the Privacy Mode
        /// </summary>
        /// <param name="enable">Enable/Disable</param>
        public virtual void setPrivacy(bool enable)
        {

        }

        /// <summary>
        /// Set the Camera Power
        /// </summary>
        /// <param name="on">ON/OFF</param>
        public virtual void setPower(bool on)
        {

        }

        /// <summary>
        /// Recall a Camera Preset
        /// </summary>
        /// <param name="preset">Preset Position</param>
        public virtual void setPresetRecall(int preset)
        {

        }

        /// <summary>
        /// Save a Preset
        /// </summary>
        /// <param name="preset">Preset Position</param>
        public virtual void setPresetSave(int preset)
        {

        }

        #endregion

    }
}
