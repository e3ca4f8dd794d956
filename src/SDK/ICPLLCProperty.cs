namespace SOLNOTEC.SDK
{
    /// <summary>
    /// A property that the driver publishes on its entity.
    /// </summary>
    public interface ICPLLCProperty
    {
        /// <summary>
        /// The name the host knows the property by.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Takes the property off the entity.
        /// </summary>
        void Remove();
    }

    /// <summary>
    /// A property with a value of type T.
    /// </summary>
    public interface ICPLLCProperty<T> : ICPLLCProperty
    {
    }
}
