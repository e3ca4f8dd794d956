/*
 * A data-available check, raw stream access as object, and a flush.
 */
namespace SOLNOTEC.Support
{
    internal interface ICPLLCWSStream
    {
        bool onIsDataAvailable();
        object onGetStream();
        void onFlushStream();

    }
}
