namespace SOLNOTEC.BaseClass
{
    using System;

    /// <summary>
    ///  Names the entity-model api item that a class or enum stands for.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class SOLNOTECApiAttribute : Attribute
    {
        public SOLNOTECApiAttribute(string name) { this.name = name; }

        public string name { get; }
    }
}
