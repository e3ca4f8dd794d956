/*
 * Declares the value sets of the entity model; most carry a SOLNOTECApi attribute whose string
 * pairs a scope with a type name, such as "batteryInformation:BatterySize". No member has an
 * explicit value, so each takes its declaration index starting at 0, and inserting or reordering
 * members shifts every later number. The nine enums at the end declare no members, so the only
 * value such a type holds by default is 0, which has no name.
 */
namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("batteryInformation:BatterySize")]
    public enum SOLNOTECBatteryInformationBatterySize
    {
        /// <summary>
        /// Values run from Aaa = 0 to Other = 7 in the order listed.
        /// </summary>
        Aaa,
        Aa,
        C,
        D,
        N,
        NineVolt,
        Proprietary,
        Other
    }

    [SOLNOTECApi("batteryInformation:BatteryState")]
    public enum SOLNOTECBatteryInformationBatteryState
    {
        /// <summary>
        /// Unknown is 0, so a field of this type that was never assigned reads as Unknown rather
        /// than as a real battery state.
        /// </summary>
        Unknown,
        Missing,
        Good,
        Low,
        Critical
    }

    [SOLNOTECApi("cameraExposure:ExposureMode")]
    public enum SOLNOTECCameraExposureExposureMode
    {
        /// <summary>
        /// FullAuto is 0 and is what an unassigned field of this type holds.
        /// </summary>
        FullAuto,
        Manual,
        ShutterPriority,
        IrisPriority,
        GainPriority,
        IrisAuto,
        ShutterAuto,
        GainAuto,
        Bright
    }

    [SOLNOTECApi("crestron:CommandFunction")]
    public enum SOLNOTECCommandFunction
    {
        Pulse,
        High,
        Low
    }

    [SOLNOTECApi("devicePower:State")]
    public enum SOLNOTECDevicePowerState
    {
        /// <summary>
        /// Off = 0 through PoweringOff = 3, the same names in the same order as SOLNOTECPowerState
        /// in the BaseClass namespace, so a cast through the integer maps each member to its
        /// same-named counterpart there.
        /// </summary>
        Off,
        PoweringOn,
        On,
        PoweringOff
    }

    [SOLNOTECApi("errorIndicator:DeviceErrorCodeSeverity")]
    public enum SOLNOTECErrorIndicatorDeviceErrorCodeSeverity
    {
        /// <summary>
        /// Unknown is 0; the other severities follow as Error, Warning, Info, so the number rises
        /// as severity falls.
        /// </summary>
        Unknown,
        Error,
        Warning,
        Info
    }

    [SOLNOTECApi("crestron:IconCategory")]
    public enum SOLNOTECIconCategory
    {
        Light,
        Dark
    }

    [SOLNOTECApi("imageZoom:ZoomMode")]
    public enum SOLNOTECImageZoomZoomMode
    {
        Composite,
        PreferOptical,
        PreferDigital,
        OnlyOptical,
        OnlyDigital
    }

    [SOLNOTECApi("mediaContentContext:Suitability")]
    public enum SOLNOTECMediaContentContextSuitability
    {
        /// <summary>
        /// Ordered from least to most suited, Unsuitable = 0 up to Priority = 5, with Unknown in
        /// the middle at 2, so comparing numbers ranks suitability only when Unknown is handled on
        /// its own.
        /// </summary>
        Unsuitable,
        Unlikely,
        Unknown,
        Secondary,
        Primary,
        Priority
    }

    [SOLNOTECApi("mediaDevice:ConnectorType")]
    public enum SOLNOTECMediaDeviceConnectorType
    {
        /// <summary>
        /// Custom is 0; because each member's number is its position, new connector kinds belong at
        /// the end.
        /// </summary>
        Custom,
        AnalogAudio,
        CoaxAudio,
        OpticalAudio,
        CompositeVideo,
        Vga,
        Rgbhv,
        Dvi,
        Hdmi,
        Stream,
        Expander,
        Generic,
        Sdi,
        DisplayPort,
        Usb,
        SVideo,
        ComponentVideo,
        Arc
    }

    [SOLNOTECApi("mediaDevice:ContentAttribute")]
    public enum SOLNOTECMediaDeviceContentAttribute
    {
        Video,
        Audio,
        StereoAudio,
        MultichannelAudio,
        MultichannelAudioDownmix
    }

    [SOLNOTECApi("mediaStream:Encoding")]
    public enum SOLNOTECMediaStreamEncoding
    {
        /// <summary>
        /// Mixes video codecs, container formats (Avi, Webm, Mp4) and audio codecs in one list;
        /// H264 is 0 and Flac is 16.
        /// </summary>
        H264,
        Hevc,
        Vvc,
        Vp8,
        Vp9,
        Av1,
        Vc1,
        Avi,
        Webm,
        Mp4,
        Aac,
        Aptx,
        Opus,
        Vorbis,
        Pcm,
        Mp3,
        Flac
    }

    [SOLNOTECApi("networkPort:EthernetDuplexMode")]
    public enum SOLNOTECNetworkPortEthernetDuplexMode
    {
        Half,
        Full
    }

    [SOLNOTECApi("occupancySensorConfiguration:IndicatorOperation")]
    public enum SOLNOTECOccupancySensorConfigurationIndicatorOperation
    {
        Disabled,
        FollowsMotion
    }

    [SOLNOTECApi("occupancySensorConfiguration:TimeoutType")]
    public enum SOLNOTECOccupancySensorConfigurationTimeoutType
    {
        LocallySet,
        ProgrammaticallySet
    }

    [SOLNOTECApi("pingDeviceMonitoring:PingTargetRebootMode")]
    public enum SOLNOTECPingDeviceMonitoringPingTargetRebootMode
    {
        AnyOffline,
        AllOffline
    }

    [SOLNOTECApi("poolPart:PartType")]
    public enum SOLNOTECPoolPartPartType
    {
        Unknown,
        FilterPump,
        OtherPump,
        Heater,
        Relay,
        Setpoint,
        AirTemperature,
        WaterTemperature,
        Sensor,
        Lights,
        PoolLights
    }

    [SOLNOTECApi("poolPart:RenderHint")]
    public enum SOLNOTECPoolPartRenderHint
    {
        OnOff,
        OnOffValues,
        SetpointTarget,
        SetpointActual,
        Slider,
        Status
    }

    [SOLNOTECApi("pool:Type")]
    public enum SOLNOTECPoolType
    {
        Pool,
        Spa,
        Other
    }

    /// <summary>
    /// Unlike its neighbours, this enum has no SOLNOTECApi attribute.
    /// </summary>
    public enum SOLNOTECPoolValueKind
    {
        OnOff,
        Number,
        Text
    }

    [SOLNOTECApi("powerBank:ControlMode")]
    public enum SOLNOTECPowerBankControlMode
    {
        FullControl,
        CycleOnly
    }

    [SOLNOTECApi("powerOverEthernetPort:AttachmentStatus")]
    public enum SOLNOTECPowerOverEthernetPortAttachmentStatus
    {
        Attached,
        NotAttached,
        Indeterminate
    }

    [SOLNOTECApi("rebootController:RebootStatus")]
    public enum SOLNOTECRebootControllerRebootStatus
    {
        Unknown,
        Idle,
        Rebooting
    }

    [SOLNOTECApi("sceneController:SaveError")]
    public enum SOLNOTECSceneControllerSaveError
    {
        Unknown,
        Other,
        Conflict,
        Denied,
        Full,
        Invalid
    }

    [SOLNOTECApi("sceneController:SceneType")]
    public enum SOLNOTECSceneControllerSceneType
    {
        Unknown,
        Other,
        Light,
        Camera,
        Audio,
        Video
    }

    [SOLNOTECApi("schedulingService:AttendeeStatus")]
    public enum SOLNOTECSchedulingServiceAttendeeStatus
    {
        /// <summary>
        /// Each member here also carries its own SOLNOTECApi string, identical to the member name.
        /// </summary>
        [SOLNOTECApi("Accepted")]
        Accepted,
        [SOLNOTECApi("Declined")]
        Declined,
        [SOLNOTECApi("Tentative")]
        Tentative,
        [SOLNOTECApi("None")]
        None
    }

    [SOLNOTECApi("schedulingService:MeetingDuration")]
    public enum SOLNOTECSchedulingServiceMeetingDuration
    {
        /// <summary>
        /// Identifiers cannot start with a digit, hence the underscore; the underlying values are
        /// 0, 1 and 2, so casting to int gives the position, not 30, 60 or 90 minutes.
        /// </summary>
        _30,
        _60,
        _90
    }

    /// <summary>
    /// Declares no members, so every value of this type is only a number and Enum.IsDefined returns
    /// false for each of them.
    /// </summary>
    public enum SOLNOTECSchedulingServiceMeetingStatus { }

    public enum SOLNOTECSecuritySystemArmingMode { }

    public enum SOLNOTECSecuritySystemArmingOperation { }

    public enum SOLNOTECSecuritySystemFunctionButtonIcon { }

    public enum SOLNOTECSecuritySystemIndicatorLightState { }

    public enum SOLNOTECSecuritySystemZoneType { }

    public enum SOLNOTECShadeAdvancedMotorControlsRemoteSwitchMode { }

    public enum SOLNOTECShadeLimitSettingsDirection { }

    public enum SOLNOTECTemperatureScaleUnits { }
}
