namespace Welbetor.IA.Rcct.Common.DataTypes
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The EnumMember names are what go on the wire, so renaming a member breaks stored or
    /// exchanged data.
    /// </summary>
    [DataContract]
    public enum AccessAtrributes
    {
        [EnumMember]Custom,
        [EnumMember]Service,
        [EnumMember]Factory,

        /// <summary>
        /// Download modes of a configuration parameter (RcctConfigParametersInfo.DownloadMode):
        /// none, written while online, written offline.
        /// </summary>
        [EnumMember]NONE,
        [EnumMember]ONLINE,
        [EnumMember]OFFLINE
    }

    /// <summary>
    /// Analog output select types.
    /// </summary>
    public enum AnalogOutputSelectTypes
    {
        /// <summary>
        /// None.
        /// </summary>
        None,

        /// <summary>
        /// Mass flow.
        /// </summary>
        MassFlow,

        /// <summary>
        /// Density.
        /// </summary>
        Density,

        /// <summary>
        /// Temperature.
        /// </summary>
        Temperature,

        /// <summary>
        /// Pressure.
        /// </summary>
        Pressure,

        /// <summary>
        /// Volume flow.
        /// </summary>
        VolumeFlow,

        /// <summary>
        /// Reference density.
        /// </summary>
        ReferenceDensity,

        /// <summary>
        /// Relative density.
        /// </summary>
        RelativeDensity,

        /// <summary>
        /// Corrected volume flow.
        /// </summary>
        CorrectedVolumeFlow,

        /// <summary>
        /// Concentration.
        /// </summary>
        Concentration,

        /// <summary>
        /// Net mass flow 1.
        /// </summary>
        NetMassFlow1,

        /// <summary>
        /// Net mass flow 2.
        /// </summary>
        NetMassFlow2,

        /// <summary>
        /// Net volume flow 1
        /// </summary>
        NetVolumeFlow1,

        /// <summary>
        /// Net volume flow 2
        /// </summary>
        NetVolumeFlow2,

        /// <summary>
        /// Net Corrected volume flow.
        /// </summary>
        NetCorrectedVolumeFlow,

         /// <summary>
        /// Batch.
        /// </summary>
        Batch
    }

    /// <summary>
    /// Integral comes first, so it is the default value of 0.
    /// </summary>
    public enum DeviceType
    {
        Integral,

        Remote
    }

    /// <summary>
    /// Diagnostic event types.
    /// </summary>
    public enum EventType
    {
        /// <summary>
        /// System alarm.
        /// </summary>
        SystemAlarm,

        /// <summary>
        /// Process alarm.
        /// </summary>
        ProcessAlarm,

        /// <summary>
        /// Settings alarm.
        /// </summary>
        SettingsAlarm,

        /// <summary>
        /// Warning.
        /// </summary>
        Warning,

        /// <summary>
        /// Information.
        /// </summary>
        Information
    }

    /// <summary>
    /// NE107 machine healt status enums.
    /// </summary>
    public enum NE107Statuses
    {
        /// <summary>
        /// Failure.
        /// </summary>
        Failure = 3,

        /// <summary>
        /// Maintenance Required.
        /// </summary>
        MaintenanceRequired = 1,

        /// <summary>
        /// No Status.
        /// </summary>
        NoStatus = 0,

        /// <summary>
        /// Check Function.
        /// </summary>
        CheckFunction = 5,

        /// <summary>
        /// Out of Spec.
        /// </summary>
        OutofSpec = 4,
    }

    /// <summary>
    /// Output function types.
    /// </summary>
    public enum OutputSelectTypes
    {
        Normal,
        Liquid,
        Concentration,
        Batch,
        /// <summary>
        /// No output category: the generators skip it.
        /// </summary>
        Default,

        /// <summary>
        /// Analog output choices offered after a restore: none, average temperature, maximum
        /// temperature, and maximum/minimum/average temperature.
        /// </summary>
        None,
        AvgTemp,
        MaxTemp,
        MaxMinAvgTemp
    }

    /// <summary>
    /// Function types of the analog function blocks (enum index of the block type parameter).
    /// </summary>
    public enum AnalogFunctionTypes
    {
        None,
        AverageTemperature,
        MaxTemperature,
        MinTemperature
    }

    /// <summary>
    /// SI control code of the device (enum index of the SI option parameter).
    /// </summary>
    public enum SICodeType
    {
        NONSI,
        SI
    }

    /// <summary>
    /// Item ids of the sensor parameters (RcctConfigParametersInfo.ItemId).
    /// </summary>
    public enum SensorParameterIndex
    {
        SerialNumber = 49,
        SensorType = 50
    }

    /// <summary>
    /// This shares its name with System.Windows.Visibility, so qualify it wherever both namespaces
    /// are in scope.
    /// </summary>
    public enum Visibility
    {
        NotApplicable, Hidden, Visible
    }

    public enum WriteProtectEnum
    {
        /// <summary>
        /// NotWriteProtected is 0 and WriteProtected is 1. The 250 to 253 values are fixed special
        /// states.
        /// </summary>
        NotWriteProtected, WriteProtected, NotUsed = 250, None = 251, Unknown = 252, Special = 253
    }
}

namespace Welbetor.IA.Rcct.Common.DataTypes.Actions
{
    /// <summary>
    /// The values are explicit because the host passes them through InvokeStandardAction.
    /// </summary>
    public enum RcctStandardActionId
    {
        Apply = 0,
        Close = 1,
        Help = 2,
        // Move to the previous / next item of the function's own list.
        PreviousItem = 3,
        NextItem = 4
    }
}
