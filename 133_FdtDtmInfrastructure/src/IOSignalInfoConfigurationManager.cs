using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;

namespace Fdt.Dtm.Infrastructure
{
    /// <summary>
    /// Loads the process-signal configuration once at construction and serves only the settings
    /// marked as supported.
    /// </summary>
    public class IOSignalInfoConfigurationManager : IIOSignalInfoConfigurationManager
    {
        private readonly IOSignalInfoConfiguration _ioSignalInfoConfiguration;


        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public IOSignalInfoConfigurationManager(string cfgPath)
        {
            // A missing file or directory falls back to a single built-in signal; any other read
            // or parse failure is raised as an FDT operation failure.
            try
            {
                _ioSignalInfoConfiguration =
                    GenericXmlSerializer<IOSignalInfoConfiguration>.Deserialize(cfgPath);
            }
            catch (Exception ex)
            {
                if (ex is FileNotFoundException || ex is DirectoryNotFoundException)
                {
                    // With no configuration file the device still exposes one analog input signal,
                    // so the signal list is never empty in that case.
                    _ioSignalInfoConfiguration = CreateMockIOSignalInfoConfiguration();
                }
                else
                {
                    // The original exception is not kept, so the message is all the caller sees of
                    // the parse error.
                    throw new FdtOperationFailedException("Failed to deserialize ProcessData.cfg");
                }
            }
        }

        /// <summary>
        /// Returns a new configuration with only the supported settings; unsupported entries from
        /// the file are dropped here, not at load time.
        /// </summary>
        public IOSignalInfoConfiguration GetIOSignalInfoConfiguration()
        {
            var ioSignalInfoConfiguration = new IOSignalInfoConfiguration
            {
                IOSignalInfoSettings = new System.Collections.Generic.List<IOSignalInfoSetting>()
            };

            // Settings are added by reference, so callers that change a setting also change the
            // cached configuration.
            ioSignalInfoConfiguration.IOSignalInfoSettings.AddRange(
                _ioSignalInfoConfiguration.IOSignalInfoSettings.Where(x => x.IsSupported));

            return ioSignalInfoConfiguration;
        }

        /// <summary>
        /// Builds the fallback configuration: one supported, non-safety REAL input mapped to the
        /// HART primary variable.
        /// </summary>
        private IOSignalInfoConfiguration CreateMockIOSignalInfoConfiguration()
        {
            var ioSignalInfoConfiguration = new IOSignalInfoConfiguration
            {
                IOSignalInfoSettings = new System.Collections.Generic.List<IOSignalInfoSetting>()
            };

            var ioSignalInfoSetting = new IOSignalInfoSetting
            {
                IsSupported = true,
                Descriptor = "Analog Primary Variable",
                IECDatatype = "REAL",
                Id = "PV.ANALOG_VALUE",
                IsSafety = false,
                Label = "Analog Primary Variable",
                Name = "PV.ANALOG_VALUE",
                SemanticInfos = new System.Collections.Generic.List<SemanticInfo>
                {
                    new SemanticInfo
                    {
                        ApplicationDomain = "HART",
                        ParameterReadAddress = "CMD2B0B0L32",
                        SemanticId = "CMD2B0B0L32"
                    }
                },
                SignalType = "Input",
                IOSignalProtocolSpecificInfo = new IOSignalProtocolSpecificInfo
                {
                    DeviceVariableAssignment = "PV",
                    DeviceVariableCode = 246
                }
            };
            ioSignalInfoConfiguration.IOSignalInfoSettings.Add(ioSignalInfoSetting);

            return ioSignalInfoConfiguration;
        }
    }
}
