namespace SOLNOTEC.BaseClass
{
    //--------------------------------------------------------

    /// <summary>
    ///  A device shown as a list of buttons; the presses reach the driver through the page's callbacks.
    /// </summary>
    public class SOLNOTECListButtonsDevice : SOLNOTECBaseDevice
    {
        public SOLNOTECListButtonsDevice()
        {
        }
    }
}
