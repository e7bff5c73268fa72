/*
 * HART version of the signal builder: Initialize creates an IOSignalInfo<HartIOSignalInfo>, and
 * BuildProtocolSpecificInfo fills its ProtocolSpecificInfo from the setting's
 * DeviceVariableAssignment text and DeviceVariableCode.
 */
using System;
using Fdt.Dtm.IO;
using Fdt.Dtm.IO.Hart;

namespace Fdt.Dtm.Infrastructure
{
    public sealed class HartIOSignalInfoBuilder : IOSignalInfoBuilder
    {
        public override void Initialize()
        {
            IOSignalInfo = new IOSignalInfo<HartIOSignalInfo>();
        }

        public override void BuildProtocolSpecificInfo(IOSignalInfoSetting ioSignalInfoSetting)
        {
            if (ioSignalInfoSetting == null)
            {
                throw new ArgumentNullException("ioSignalInfoSetting");
            }

            if (ioSignalInfoSetting.IOSignalProtocolSpecificInfo == null)
            {
                return;
            }

            // The cast yields null when IOSignalInfo was created by another Initialize, and then
            // nothing is attached.
            var ioSignalInfo = IOSignalInfo as IOSignalInfo<HartIOSignalInfo>;
            if (ioSignalInfo == null)
            {
                return;
            }


            HartIOSignalInfo.VariableAssignment variableAssignment;
            // This TryParse is case-sensitive; text that does not parse throws
            // FdtOperationFailedException, while a missing IOSignalProtocolSpecificInfo was
            // already skipped above.
            if (Enum.TryParse(ioSignalInfoSetting.IOSignalProtocolSpecificInfo.DeviceVariableAssignment, out variableAssignment))
            {
                ioSignalInfo.ProtocolSpecificInfo = new HartIOSignalInfo(variableAssignment,
                    ioSignalInfoSetting.IOSignalProtocolSpecificInfo.DeviceVariableCode);
            }
            else
            {
                throw new FdtOperationFailedException("Failed to parse DeviceVariableAssignment");
            }
        }
    }
}
