/*
 * Models an indicator light's reported color, RGB color, intensity, blink state and on/off state,
 * with one callback per command that changes them. Each state and each command has a has-flag
 * initialized to true. Properties are unchecked pass-throughs, so setting isOn or any other
 * property does not raise a callback.
 */
using System;
using System.Collections.Generic;

namespace SOLNOTEC.BaseClass.EntityModel
{
    /// <summary>
    /// The SOLNOTECApi attribute tags the class with the name indicatorLight, the same way the
    /// other entity classes here are tagged.
    /// </summary>
    [SOLNOTECApi("indicatorLight")]
    public class SOLNOTECIndicatorLight
    {

        /// <summary>
        /// The blink and on/off commands take no arguments; SetColor and SetColorRgb take a string,
        /// and SetIntensity takes a double. All stay null until wired.
        /// </summary>
        public Action onBlinkOff;
        public Action onBlinkOn;
        public Action onOff;
        public Action onOn;
        public Action<string> onSetColor;
        public Action<string> onSetColorRgb;
        public Action<double> onSetIntensity;

        private bool _hasColor = true;
        private string _color = String.Empty;
        private bool _hasColorRgb = true;
        /// <summary>
        /// Color and RGB color are kept as separate strings, both starting empty, and no format is
        /// enforced on either.
        /// </summary>
        private string _colorRgb = string.Empty;
        private bool _hasIntensity = true;
        private double _intensity;
        private SOLNOTECRange _intensityRange = new SOLNOTECRange(){};
        private bool _hasIsBlinking = true;
        private bool _isBlinking;
        private bool _hasIsOn = true;
        private bool _isOn;
        /// <summary>
        /// Starts empty; the color setter does not check its value against it.
        /// </summary>
        private List<string> _supportedColors = new List<string> { };

        private bool _hasBlinkOff = true;
        private bool _hasBlinkOn = true;
        private bool _hasOff = true;
        private bool _hasOn = true;
        private bool _hasSetColor = true;
        private bool _hasSetColorRgb = true;
        private bool _hasSetIntensity = true;

        public bool hasColor { get { return _hasColor; } set { _hasColor = value; } }
        public string color { get { return _color; } set { _color = value; } }
        public bool hasColorRgb { get { return _hasColorRgb; } set { _hasColorRgb = value; } }
        public string colorRgb { get { return _colorRgb; } set { _colorRgb = value; } }
        public bool hasIntensity { get { return _hasIntensity; } set { _hasIntensity = value; } }
        public double intensity { get { return _intensity; } set { _intensity = value; } }
        public SOLNOTECRange intensityRange { get { return _intensityRange; } set { _intensityRange = value; } }
        public bool hasIsBlinking { get { return _hasIsBlinking; } set { _hasIsBlinking = value; } }
        public bool isBlinking { get { return _isBlinking; } set { _isBlinking = value; } }
        public bool hasIsOn { get { return _hasIsOn; } set { _hasIsOn = value; } }
        public bool isOn { get { return _isOn; } set { _isOn = value; } }
        public List<string> supportedColors { get { return _supportedColors; } set { _supportedColors = value; } }
        public bool hasBlinkOff { get { return _hasBlinkOff; } set { _hasBlinkOff = value; } }
        public bool hasBlinkOn { get { return _hasBlinkOn; } set { _hasBlinkOn = value; } }
        public bool hasOff { get { return _hasOff; } set { _hasOff = value; } }
        public bool hasOn { get { return _hasOn; } set { _hasOn = value; } }
        public bool hasSetColor { get { return _hasSetColor; } set { _hasSetColor = value; } }
        public bool hasSetColorRgb { get { return _hasSetColorRgb; } set { _hasSetColorRgb = value; } }
        public bool hasSetIntensity { get { return _hasSetIntensity; } set { _hasSetIntensity = value; } }

    }
}
