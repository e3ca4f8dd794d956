namespace SOLNOTEC.Support
{
    interface z
    {
        void onShutDown();
    }
}
