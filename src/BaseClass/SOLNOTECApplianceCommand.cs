/*
 * Plain data for one appliance command: the string properties start empty rather than null, type
 * keeps its enum default, and enabled starts true until a driver clears it.
 */
namespace SOLNOTEC.BaseClass
{
    //--------------------------------------------------------

    /// <summary>
    ///  A command an appliance accepts (sent with SOLNOTECApplianceDevice.setCommand(id)).
    /// </summary>
    public class SOLNOTECApplianceCommand
    {
        public string id { get; set; } = string.Empty;
        public string name { get; set; } = string.Empty;
        public string icon { get; set; } = string.Empty;
        public SOLNOTECApplianceCommandType type { get; set; }
        public bool enabled { get; set; } = true;
    }
}
