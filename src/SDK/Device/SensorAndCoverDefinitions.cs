/*
 * The names the entity-only device pages (sensor, cover) publish: their properties, actions and events.
 */
namespace SOLNOTEC.SDK.Definitions
{
    /// <summary>
    /// The sensor entity's property and event names.
    /// </summary>
    public static class Properties
    {
        public const string AVAILABLE_PROPERTY_NAME = "IsAvailable";
        public const string ACTIVE_PROPERTY_NAME = "IsActive";
        public const string INITIALIZED_EVENT_NAME = "Initialized";
        public const string AVAILABILITY_EVENT_NAME = "AvailabilityChanged";
    }

    /// <summary>
    /// The entry entity's action and event names.
    /// </summary>
    public static class SOLNOTECNamespace
    {
        public const string Delimiter = ".";

        public static class Change
        {
            public const string Opened = "opened";
            public const string Opening = "opening";
            public const string Closing = "closing";
            public const string Closed = "closed";
        }

        public static class Entry
        {
            public static class Open { public const string Name = "Open"; }
            public static class Close { public const string Name = "Close"; }
            public static class Toggle { public const string Name = "Toggle"; }
            public static class HoldOpen { public const string Name = "HoldOpen"; }
            public static class Opening { public const string Name = "Opening"; }
            public static class Closing { public const string Name = "Closing"; }
        }
    }
}
