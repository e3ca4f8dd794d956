namespace SOLNOTEC.SDK
{
    /// <summary>
    /// The kinds of value that a property or an attribute holds.
    /// </summary>
    public enum PropertyTypes
    {
        String,
        Double,
        Int16,
        Int32,
        Int64,
        Boolean,
        DriverEntityValueRange,
        DriverEntityValueRelativeRange,
        DriverEntityAvailableValue,
        Enum,
        Object,
        Objects
    }
}
