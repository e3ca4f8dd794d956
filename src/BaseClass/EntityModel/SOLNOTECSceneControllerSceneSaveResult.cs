/*
 * Returned from onSaveScene to report a save. Id starts empty, Error starts at the enum's zero
 * value and ErrorMessage starts empty, so a fresh instance carries no id and no message.
 */
namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("sceneController:SceneSaveResult")]
    public class SOLNOTECSceneControllerSceneSaveResult {
        private string _id = string.Empty;
        public string Id {
            get { return _id; }
            set { _id = value; }
        }

        private SOLNOTECSceneControllerSaveError _error = default(SOLNOTECSceneControllerSaveError);
        public SOLNOTECSceneControllerSaveError Error {
            get { return _error; }
            set { _error = value; }
        }

        private string _errorMessage = string.Empty;
        public string ErrorMessage {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }
    }
}
