namespace SOLNOTEC.BaseClass
{
    using System.Globalization;

    /// <summary>
    ///  A value with its minimum, maximum and step.
    /// </summary>
    public class SOLNOTECRange
    {
        public double min { get; set; }
        public double max { get; set; }
        public double step { get; set; }
        public double value { get; set; }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0}:{1}:{2}", min, max, step);
    }
}
