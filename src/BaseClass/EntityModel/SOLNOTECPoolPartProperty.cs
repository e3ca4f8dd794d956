/*
 * Holds how one pool part property is described: a name, a render hint, disabled and unavailable
 * flags, a parent property name and a set command. The strings start empty and the flags start
 * false.
 */
namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("poolPart:Property")]
    public class SOLNOTECPoolPartProperty {
        private string _name = string.Empty;
        public string Name {
            get { return _name; }
            set { _name = value; }
        }

        private SOLNOTECPoolPartRenderHint _renderHint = default(SOLNOTECPoolPartRenderHint);
        public SOLNOTECPoolPartRenderHint RenderHint {
            get { return _renderHint; }
            set { _renderHint = value; }
        }

        private bool _isDisabled = default(bool);
        public bool IsDisabled {
            get { return _isDisabled; }
            set { _isDisabled = value; }
        }

        private bool _isUnavailable = default(bool);
        public bool IsUnavailable {
            get { return _isUnavailable; }
            set { _isUnavailable = value; }
        }

        private string _parentProperty = string.Empty;
        public string ParentProperty {
            get { return _parentProperty; }
            set { _parentProperty = value; }
        }

        /// <summary>
        /// SOLNOTECPoolPartValue.canSet tests this string, so leaving it null or empty makes canSet
        /// false on every value that shares this property object.
        /// </summary>
        private string _setCommand = string.Empty;
        public string SetCommand {
            get { return _setCommand; }
            set { _setCommand = value; }
        }
    }
}
