/*
 * Holds one scene's name, its active and toggle flags, and the scene types it applies to. Every
 * flag starts false and the list starts empty.
 */
using System.Collections.Generic;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("sceneController:Scene")]
    public class SOLNOTECSceneControllerScene {
        private string _name = string.Empty;
        public string Name {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// SupportsIsActive and IsActive are separate fields, and nothing here ties one to the
        /// other. IsActive keeps whatever was last written even when SupportsIsActive is false.
        /// </summary>
        private bool _supportsIsActive = default(bool);
        public bool SupportsIsActive {
            get { return _supportsIsActive; }
            set { _supportsIsActive = value; }
        }

        private bool _isActive = default(bool);
        public bool IsActive {
            get { return _isActive; }
            set { _isActive = value; }
        }

        private bool _isToggle = default(bool);
        public bool IsToggle {
            get { return _isToggle; }
            set { _isToggle = value; }
        }

        private List<SOLNOTECSceneControllerSceneType> _applicableSceneTypes = new List<SOLNOTECSceneControllerSceneType>();
        public List<SOLNOTECSceneControllerSceneType> ApplicableSceneTypes {
            get { return _applicableSceneTypes; }
            set { _applicableSceneTypes = value; }
        }
    }
}
