/*
 * Defines the state and category value sets of the BaseClass layer. Member names are lower camel
 * case, so ToString yields text such as "poweringOn" or "garagedoor" exactly as spelled here, and
 * Enum.Parse matches these names case-sensitively unless the ignore-case overload is used. Each
 * member takes its declaration index from 0, so inserting or reordering members changes the stored
 * numbers.
 */
namespace SOLNOTEC.BaseClass
{
    public enum SOLNOTECApplianceStatus
    {
        /// <summary>
        /// unknown is 0, so an unset status reads as unknown; offline is last at 7.
        /// </summary>
        unknown,
        off,
        idle,
        running,
        paused,
        delayed,
        finished,
        offline
    }

    public enum SOLNOTECCameraMove
    {
        left,
        right,
        up,
        down,
        upLeft,
        upRight,
        downLeft,
        downRight,
        zoomIn,
        zoomOut,
        focusCloser,
        focusFarther,
        brightnessUp,
        brightnessDown
    }

    public enum SOLNOTECCoverCat
    {
        unknown,
        shade,
        curtain,
        garagedoor,
        door,
        gate
    }

    public enum SOLNOTECEntryError
    {
        /// <summary>
        /// none is 0, so a default value means no error.
        /// </summary>
        none,
        jammed,
        objectInPath,
        manuallyStopped,
        unknown
    }

    public enum SOLNOTECGeneratorStatus
    {
        unknown,
        ready,
        running,
        exercising,
        warning,
        stopped,
        offline
    }

    public enum SOLNOTECLightCat
    {
        unknown,
        switched,
        dimmable,
        dimmableTunable,
        colorHSV,
        colorHSVTunable
    }

    public enum SOLNOTECLightMode
    {
        hsv,
        cct
    }

    public enum SOLNOTECLockAccess
    {
        always,
        weekly,
        weeklyWithDuration,
        temporary
    }

    public enum SOLNOTECLockError
    {
        none,
        timedOut,
        invalidPin,
        duplicatePin,
        maxUserLimitReached,
        userNotFound,
        other
    }

    public enum SOLNOTECMoveState
    {
        unknown,
        closed,
        opening,
        opened,
        closing,
        stopped
    }

    public enum SOLNOTECPowerState
    {
        /// <summary>
        /// off = 0 through poweringOff = 3, the same order as SOLNOTECDevicePowerState.
        /// </summary>
        off,
        poweringOn,
        on,
        poweringOff
    }

    public enum SOLNOTECShowerMode
    {
        unknown,
        off,
        adjusting,
        almostReady,
        ready,
        paused
    }

    public enum SOLNOTECSnowMeltMode
    {
        unknown,
        off,
        idle,
        melting
    }

    public enum SOLNOTECSwitchCat
    {
        unknown,
        switched,
        outlet
    }

    public enum SOLNOTECWeatherSensorKind
    {
        temperature,
        soilMoisture,
        leak,
        airQuality
    }

    public enum SOLNOTECApplianceCommandType
    {
        /// <summary>
        /// A single member, boolean, with value 0.
        /// </summary>
        boolean
    }

    public enum SOLNOTECApplianceSettingType
    {
        boolean,
        range
    }

    public enum SOLNOTECLogicType
    {
        And,
        Or,
        Xor
    }

    public enum SOLNOTECSensorKind
    {
        /// <summary>
        /// none is 0, so an unassigned sensor kind means no sensor type.
        /// </summary>
        none,
        occupancy,
        water,
        proximity,
        contactClosure
    }
}
