/*
 * Holds one value of a pool part under Key, with a shared property description and three setter
 * callbacks. Kind decides which of isOn, number or text is meaningful, because ToString reads only
 * the field that matches Kind. canSet is worked out from the property's SetCommand and is not
 * stored. Assigning a value field invokes no callback.
 */
using System.Collections.Generic;
using System;

namespace SOLNOTEC.BaseClass.EntityModel
{
    public class SOLNOTECPoolPartValue {
        public const string cvPrefix = "solnotecPool";
        public const string cvValueParameter = "value";

        /// <summary>
        /// These delegates are null until a driver assigns them. Nothing here picks one by Kind, so
        /// the caller must choose the one that matches Kind and check it for null.
        /// </summary>
        public Action<bool> onSetOn;
        public Action<double> onSetNumber;
        public Action<string> onSetText;
        public void set(bool on) { onSetOn?.Invoke(on); }
        public void setNumber(double number) { onSetNumber?.Invoke(number); }
        public void setText(string text) { onSetText?.Invoke(text); }
    
        private string _key = string.Empty;
        public string Key {
            get { return _key; }
            set { _key = value; }
        }
    
        private SOLNOTECPoolValueKind _kind = default(SOLNOTECPoolValueKind);
        public SOLNOTECPoolValueKind Kind {
            get { return _kind; }
            set { _kind = value; }
        }
    
        private SOLNOTECPoolPartProperty _property = new SOLNOTECPoolPartProperty();
        public SOLNOTECPoolPartProperty Property {
            get { return _property; }
            set { _property = value; }
        }
    
        private bool _isOn = default(bool);
        public bool isOn {
            get { return _isOn; }
            set { _isOn = value; }
        }
    
        private double _number = default(double);
        public double number {
            get { return _number; }
            set { _number = value; }
        }
    
        private string _text = string.Empty;
        public string text {
            get { return _text; }
            set { _text = value; }
        }
    
        /// <summary>
        /// range starts null, unlike the ranges other capabilities create up front, so readers must
        /// handle a missing range.
        /// </summary>
        private SOLNOTECRange _range = null;
        public SOLNOTECRange range {
            get { return _range; }
            set { _range = value; }
        }
    
        private string _units = string.Empty;
        public string units {
            get { return _units; }
            set { _units = value; }
        }
    
        private List<string> _available = new List<string>();
        public List<string> available {
            get { return _available; }
            set { _available = value; }
        }
    
        /// <summary>
        /// Recomputed on every read from Property.SetCommand. Changing the command on the shared
        /// property changes canSet at once.
        /// </summary>
        public bool canSet { 
            get { return !string.IsNullOrEmpty(Property.SetCommand); } 
        }
    
        public override string ToString()
        {
            // OnOff and Number have their own formats, and every other Kind falls through to the
            // text form. For example, Key "temp", Kind Number, number 28.5 and units "C" give
            // "temp: number: 28.5 C". Empty units leave a trailing space.
            switch (Kind) {
                case SOLNOTECPoolValueKind.OnOff:
                    return string.Format("{0}: isOn: {1}",Key,isOn);
                case SOLNOTECPoolValueKind.Number:
                    return string.Format("{0}: number: {1} {2}",Key,number,units);
                default:
                    return Key + ": text: " + text;
            }
        }
    
    }
}
