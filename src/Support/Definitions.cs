namespace SOLNOTEC.SDK.Support
{
    /// <summary>
    /// The strings that SOLNOTECAnalog reads.
    /// </summary>
    public static class Definitions
    {
        public const string textErrorAnalog = "{0} value {1}";      // base ToString, value
        public const string textExceptionApplyAnalogValue = "SOLNOTECAnalog.onAnalog()";
    }
}
