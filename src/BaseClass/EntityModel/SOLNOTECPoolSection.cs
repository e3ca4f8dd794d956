/*
 * Carries only a section name, which starts empty.
 */
namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("pool:Section")]
    public class SOLNOTECPoolSection {
        private string _name = string.Empty;
        public string Name {
            get { return _name; }
            set { _name = value; }
        }
    }
}
