/*
 * Describes a scene controller. Four callbacks carry commands in: recall, save, start cycling and
 * stop cycling. The fields report cycling state, the numbered-scene range and the scenes
 * themselves, each beside a has-flag that starts true. onSaveScene is the only callback that
 * returns a value, a SOLNOTECSceneControllerSceneSaveResult, so the outcome of a save goes
 * straight back to the caller and is not stored.
 */
using System.Collections.Generic;
using System;

namespace SOLNOTEC.BaseClass.EntityModel
{
    /// <summary>
    /// The callbacks are fields that stay null until a driver assigns them. The matching
    /// hasRecallScene, hasSaveScene, hasStartCycling and hasStopCycling flags are stored separately
    /// from them.
    /// </summary>
    [SOLNOTECApi("sceneController")]
    public partial class SOLNOTECSceneController {
    
        public Action<string> onRecallScene;
        public Func<string,string,SOLNOTECSceneControllerSceneSaveResult> onSaveScene;
        public Action onStartCycling;
        public Action onStopCycling;
    
        private bool _hasIsCycling = true;
        /// <summary>
        /// If the isCycling property is reported
        /// </summary>
        public bool hasIsCycling { 
            get { return _hasIsCycling; }
            set { _hasIsCycling = value; }
        }

        /// <summary>
        /// onStartCycling and onStopCycling do not touch isCycling here. It keeps its last value,
        /// false at first, until the driver writes it.
        /// </summary>
        private bool _isCycling = default(bool);
        /// <summary>
        /// If scenes are currently cycling
        /// </summary>
        public bool isCycling { 
            get { return _isCycling; }
            set { _isCycling = value; }
        }

        private bool _hasNumberedScenes = true;
        /// <summary>
        /// If the device has numbered scenes
        /// </summary>
        public bool hasNumberedScenes { 
            get { return _hasNumberedScenes; }
            set { _hasNumberedScenes = value; }
        }

        /// <summary>
        /// Starts as a new instance rather than null, so the range can be read before the device
        /// fills in its bounds.
        /// </summary>
        private SOLNOTECRange _numberedScenes = new SOLNOTECRange();
        /// <summary>
        /// Returns the range of allowed number scenes (if supported by the device)
        /// </summary>
        public SOLNOTECRange numberedScenes { 
            get { return _numberedScenes; }
            set { _numberedScenes = value; }
        }

        private bool _hasNumberedScenesApplicableTypes = true;
        /// <summary>
        /// If the device reports the scene types applicable to numbered scenes
        /// </summary>
        public bool hasNumberedScenesApplicableTypes { 
            get { return _hasNumberedScenesApplicableTypes; }
            set { _hasNumberedScenesApplicableTypes = value; }
        }

        /// <summary>
        /// Starts empty. It is separate from the types each scene carries in
        /// SOLNOTECSceneControllerScene.ApplicableSceneTypes.
        /// </summary>
        private List<SOLNOTECSceneControllerSceneType> _numberedScenesApplicableTypes = new List<SOLNOTECSceneControllerSceneType>();
        /// <summary>
        /// Returns the scene types indicating which numbered scenes can be configured
        /// </summary>
        public List<SOLNOTECSceneControllerSceneType> numberedScenesApplicableTypes { 
            get { return _numberedScenesApplicableTypes; }
            set { _numberedScenesApplicableTypes = value; }
        }

        private bool _hasScenes = true;
        /// <summary>
        /// If the device reports its scenes
        /// </summary>
        public bool hasScenes { 
            get { return _hasScenes; }
            set { _hasScenes = value; }
        }

        /// <summary>
        /// The key is any string the driver picks. A default Dictionary compares keys
        /// case-sensitively, and one key cannot hold two scenes.
        /// </summary>
        private Dictionary<string,SOLNOTECSceneControllerScene> _scenes = new Dictionary<string,SOLNOTECSceneControllerScene>();
        /// <summary>
        /// Returns the scenes and scene configurations for each scene (keyed by an arbitrary sceneKey value)
        /// </summary>
        public Dictionary<string,SOLNOTECSceneControllerScene> scenes { 
            get { return _scenes; }
            set { _scenes = value; }
        }

        private bool _hasRecallScene = true;
        /// <summary>
        /// If the device exposes the recall scene action
        /// </summary>
        public bool hasRecallScene { 
            get { return _hasRecallScene; }
            set { _hasRecallScene = value; }
        }

        private bool _hasSaveScene = true;
        /// <summary>
        /// If the device exposes the scene save action
        /// </summary>
        public bool hasSaveScene { 
            get { return _hasSaveScene; }
            set { _hasSaveScene = value; }
        }

        private bool _hasStartCycling = true;
        /// <summary>
        /// If the device exposes the start cycling action
        /// </summary>
        public bool hasStartCycling { 
            get { return _hasStartCycling; }
            set { _hasStartCycling = value; }
        }

        private bool _hasStopCycling = true;
        /// <summary>
        /// If the device exposes the stop cycling action
        /// </summary>
        public bool hasStopCycling { 
            get { return _hasStopCycling; }
            set { _hasStopCycling = value; }
        }
    }
}
