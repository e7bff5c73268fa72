/*
 * Abstract builder that turns one IOSignalInfoSetting, checked against its
 * IOSignalInfoConfiguration, into a process data item. Initialize creates the object stored in
 * IOSignalInfo, the Build steps fill it in, and GetIOSignalInfo hands it out.
 */
using Fdt.Dtm.IO;

namespace Fdt.Dtm.Infrastructure
{
    public abstract class BaseIOSignalInfoBuilder
    {
        /// <summary>
        /// Holds the object under construction; subclasses create it in Initialize, and each Build
        /// method writes into it.
        /// </summary>
        protected virtual IOSignalInfo IOSignalInfo { get; set; }

        public abstract void Initialize();

        public abstract void BuildIOSignalInfo(IOSignalInfoSetting ioSignalInfoSetting);

        public abstract void BuildUnitInfoRef(IOSignalInfoSetting ioSignalInfoSetting, IOSignalInfoConfiguration ioSignalInfoConfiguration);

        public abstract void BuildAlarmInfoRefs(IOSignalInfoSetting ioSignalInfoSetting, IOSignalInfoConfiguration ioSignalInfoConfiguration);

        public abstract void BuildRangeInfoRefs(IOSignalInfoSetting ioSignalInfoSetting, IOSignalInfoConfiguration ioSignalInfoConfiguration);

        public abstract void BuildSubstituteValueRef(IOSignalInfoSetting ioSignalInfoSetting, IOSignalInfoConfiguration ioSignalInfoConfiguration);

        public abstract void BuildDeviceDataRef(IOSignalInfoSetting ioSignalInfoSetting, IOSignalInfoConfiguration ioSignalInfoConfiguration);

        public abstract void BuildProtocolSpecificInfo(IOSignalInfoSetting ioSignalInfoSetting);

        public abstract ProcessDataItem GetIOSignalInfo();
    }
}
