using System.Collections.Generic;

namespace SOLNOTEC.SDK
{
    /// <summary>
    /// A typed configuration value; setting a different value marks it changed.
    /// </summary>
    /// <typeparam name="T">type of the value</typeparam>
    public class SOLNOTECAttribute<T> : ICPLLCAttribute
    {
        private readonly string id;
        private T value;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">configuration item identifier</param>
        public SOLNOTECAttribute(string id)
        {
            this.id = id;
            this.Type = SOLNOTECGetType.getPropertyType<T>();
        }

        /// <summary>
        /// The value
        /// </summary>
        public T Value
        {
            get => value;
            set
            {
                if (!EqualityComparer<T>.Default.Equals(this.value, value))
                {
                    this.Changed = true;
                }
                this.value = value;
            }
        }

        /// <summary>
        /// The value changed since the flag was cleared
        /// </summary>
        public bool Changed { get; set; }

        /// <summary>
        /// Hide the value when it is shown, e.g. a password
        /// </summary>
        public bool isMasked { get; set; }

        /// <summary>
        /// The kind of value held
        /// </summary>
        public PropertyTypes Type { get; }

        /// <summary>
        /// Identifier and value, masked when secret
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} = {1}", id, isMasked ? "****" : value?.ToString());
        }
    }
}
