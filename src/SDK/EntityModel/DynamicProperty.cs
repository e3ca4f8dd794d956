namespace SOLNOTEC.SDK.EntityModel.EntityModel.EntityModel
{
    /// <summary>
    /// The properties that every device model publishes beside its capabilities (CPLLCSDKDeviceModel).
    /// </summary>
    public static class DynamicProperty
    {
        public const string IS_AVAILABLE = "isAvailable";
        public const string IS_ENABLED = "isEnabled";
    }
}
