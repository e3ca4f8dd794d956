namespace SOLNOTEC.Support
{
    internal interface j
    {
        bool onIsDataAvailable();
        object onGetStream();
        void onFlushStream();

    }
}
