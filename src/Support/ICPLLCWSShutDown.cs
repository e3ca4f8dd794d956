/*
 * Declares onShutDown alone, so shutdown can be reached separately.
 */
namespace SOLNOTEC.Support
{
    interface ICPLLCWSShutDown
    {
        void onShutDown();
    }
}
