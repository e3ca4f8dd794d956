// Stand-in of the Crestron Home host's SDK: not the real SDK.
// Namespaces that the driver only imports; nothing in them is used.
namespace Crestron.DeviceDrivers.EntityModel { internal static class NamespaceMarker { } }
namespace Crestron.DeviceDrivers.EntityModel.Schema { internal static class NamespaceMarker { } }
namespace Crestron.DeviceDrivers.SDK.EntityModel.Data { internal static class NamespaceMarker { } }
namespace Crestron.DeviceDrivers.SDK.EntityModel.Custom { internal static class NamespaceMarker { } }
namespace Crestron.DeviceDrivers.SDK.EntityModel.Constructs { internal static class NamespaceMarker { } }
namespace Crestron.DeviceDrivers.SDK.Data { internal static class NamespaceMarker { } }
namespace Crestron.DeviceDrivers.SDK.Typeless { internal static class NamespaceMarker { } }

namespace Crestron.DeviceDrivers.SDK
{
    /// <summary>What the host hands a driver when it creates it.</summary>
    public class DriverControllerCreationArgs { }

    /// <summary>The host's resources for a driver.</summary>
    public class DriverImplementationResources { }

    /// <summary>The host's logger for a component.</summary>
    public interface IComponentLogger { }
}
