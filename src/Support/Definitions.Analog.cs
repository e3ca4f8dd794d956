namespace SOLNOTEC.SDK.Support
{
    // The texts that SOLNOTECAnalog reads.
    public static partial class Definitions
    {
        public const string textErrorAnalog = "{0}: analog value {1}";
        public const string textExceptionApplyAnalogValue = "SOLNOTECAnalog: exception applying the analog value";
    }
}
