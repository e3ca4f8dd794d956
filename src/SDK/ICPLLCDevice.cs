namespace SOLNOTEC.SDK
{
    /// <summary>
    /// A device that a driver publishes on its owner's entity.
    /// </summary>
    public interface ICPLLCDevice
    {
    }

    /// <summary>
    /// A device that also draws its own extension page.
    /// </summary>
    public interface ICPLLCDeviceExtension
    {
    }
}
