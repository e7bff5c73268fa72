// Stand-in for the FDT 2 standard library type Fdt.Dtm.DeviceClassification: the kind of field device a device type is.
namespace Fdt.Dtm
{
    public class DeviceClassification
    {
        public enum ClassificationId
        {
            Flow,
            Level,
            Pressure,
            Temperature,
            Valve,
            Positioner,
            Actuator,
            NumericControlRoboticControl,
            Encoder,
            SpeedDrive,
            Hmi,
            AnalogInput,
            AnalogOutput,
            DigitalInput,
            DigitalOutput,
            ElectrochemicalAnalyser,
            DtmSpecific,
            Universal,
            Analyser,
            RemoteIO,
            AnalogCombinedIO,
            DigitalCombinedIO,
            Recorder,
            Controller,
            Angle,
            LimitSwitch,
            Converter,
            Motor,
            Switchboard,
            CircuitBreaker,
            PowerMonitoring,
            DistributionPanel,
            Contactor,
            ProtectionStarter,
            SoftStarter,
            Drive,
            AxisControl,
            MotorControlCenter,
            ControlValve,
            Electrical,
            Density,
            Quality,
            SpeedOrRotaryFrequency,
            Radiation,
            WeightMass,
            DistanceOrPositionPresence,
            PushBtton,
            Joystick,
            Keypad,
            PilotLight,
            StackLight,
            Display,
            CombinedButtonsAndLights,
            OperatorStation,
            GeneralInput,
            GeneralOutput,
            CombinedInputOutput,
            Relay,
            Timer,
            Scanner,
            ProgrammableController,
            CommunicationAdapter,
            Gateway
        }

        public DeviceClassification(ClassificationId id)
        {
            Id = id;
        }

        public ClassificationId Id { get; set; }
    }
}
