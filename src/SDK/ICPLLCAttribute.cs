namespace SOLNOTEC.SDK
{
    /// <summary>
    /// A configuration value that the driver shares with its configuration (CPLLCIO).
    /// </summary>
    public interface ICPLLCAttribute
    {
        /// <summary>
        /// The value changed in the last apply.
        /// </summary>
        bool Changed { get; set; }

        /// <summary>
        /// The kind of value held.
        /// </summary>
        PropertyTypes Type { get; }
    }
}
