/*
 * Default builder for a protocol-neutral IOSignalInfo, copying the fields of one
 * IOSignalInfoSetting into it. Callers run Initialize first, because every Build step writes into
 * the IOSignalInfo property it creates, then the Build methods, then GetIOSignalInfo to take the
 * result. A null setting or configuration raises FdtOperationFailedException, and so does enum
 * text that does not parse. HartIOSignalInfoBuilder derives from this class and replaces
 * Initialize and BuildProtocolSpecificInfo, so the shared steps work on its generic signal info.
 */
using System;
using System.Linq;
using Fdt.Datatypes;
using Fdt.Dtm.IO;

namespace Fdt.Dtm.Infrastructure
{
    public class IOSignalInfoBuilder : BaseIOSignalInfoBuilder
    {
        /// <summary>
        /// Must run before any Build call; calling it again replaces the object and discards
        /// everything built so far.
        /// </summary>
        public override void Initialize()
        {
            IOSignalInfo = new IOSignalInfo();
        }

        /// <summary>
        /// Null or empty strings in the setting leave the matching field as it was, so only
        /// filled-in elements overwrite; IsSafety is copied as it is, and IsLocked and
        /// FrameApplicationTag are reset to false and empty on every call.
        /// </summary>
        public override void BuildIOSignalInfo(IOSignalInfoSetting ioSignalInfoSetting)
        {
            if (ioSignalInfoSetting == null)
            {
                throw new FdtOperationFailedException("ioSignalInfoSetting is null.");
            }

            // Id
            if (!string.IsNullOrEmpty(ioSignalInfoSetting.Id))
            {
                IOSignalInfo.Id = ioSignalInfoSetting.Id;
            }

            // Name
            if (!string.IsNullOrEmpty(ioSignalInfoSetting.Name))
            {
                IOSignalInfo.Name = ioSignalInfoSetting.Name;
            }

            // Descriptor
            if (!string.IsNullOrEmpty(ioSignalInfoSetting.Descriptor))
            {
                IOSignalInfo.Descriptor = ioSignalInfoSetting.Descriptor;
            }

            // IEC data type
            if (!string.IsNullOrEmpty(ioSignalInfoSetting.IECDatatype))
            {
                IECDatatype iecDatatype;
                // Parsing ignores case, so "abc" and "ABC" match the same member; Enum.TryParse
                // also accepts numeric text, and any other text throws instead of leaving a
                // default.
                if (Enum.TryParse(ioSignalInfoSetting.IECDatatype, true, out iecDatatype))
                {
                    IOSignalInfo.IECDatatype = iecDatatype;
                }
                else
                {
                    throw new FdtOperationFailedException("Failed to parse IECDatatype.");
                }
            }

            // Label
            if (!string.IsNullOrEmpty(ioSignalInfoSetting.Label))
            {
                IOSignalInfo.Label = ioSignalInfoSetting.Label;
            }

            // RoutedIOSignalId
            if (!string.IsNullOrEmpty(ioSignalInfoSetting.RoutedIOSignalId))
            {
                IOSignalInfo.RoutedIOSignalId = ioSignalInfoSetting.RoutedIOSignalId;
            }

            // IsSafety
            IOSignalInfo.IsSafety = ioSignalInfoSetting.IsSafety;

            // IsLocked
            IOSignalInfo.IsLocked = false;

            // FrameApplicationTag
            IOSignalInfo.FrameApplicationTag = string.Empty;

            // Signal type
            if (!string.IsNullOrEmpty(ioSignalInfoSetting.SignalType))
            {
                SignalType signalType;
                // Same case-insensitive parse as IECDatatype above.
                if (Enum.TryParse(ioSignalInfoSetting.SignalType, true, out signalType))
                {
                    IOSignalInfo.SignalType = signalType;
                }
                else
                {
                    throw new FdtOperationFailedException("Failed to parse SignalType.");
                }
            }
        }

        /// <summary>
        /// Sets UnitInfoRef only when the setting names a unit signal whose Id also appears among
        /// the configuration's settings; a reference to an Id not found there is left out without
        /// an error. Example: UnitInfoRef Id "U1" and a setting with Id "U1" give an IOSignalRef
        /// whose IOSignalId is "U1".
        /// </summary>
        public override void BuildUnitInfoRef(IOSignalInfoSetting ioSignalInfoSetting, IOSignalInfoConfiguration ioSignalInfoConfiguration)
        {
            if (ioSignalInfoSetting == null)
            {
                throw new FdtOperationFailedException("ioSignalInfoSetting is null");
            }

            if (ioSignalInfoConfiguration == null)
            {
                throw new FdtOperationFailedException("ioSignalInfoConfiguration is null");
            }

            // IOSignalInfoSettings must be non-null here, because Any is called on it.
            if (ioSignalInfoSetting.UnitInfoRef != null && 
                ioSignalInfoConfiguration.IOSignalInfoSettings.Any(x => x.Id == ioSignalInfoSetting.UnitInfoRef.Id))
            {
                IOSignalInfo.UnitInfoRef = new IOSignalRefs
                {
                    IOSignalRef = new IOSignalRef
                    {
                        IOSignalId = ioSignalInfoSetting.UnitInfoRef.Id
                    }
                };
            }
        }

        /// <summary>
        /// Like BuildRangeInfoRefs, BuildSubstituteValueRef and BuildDeviceDataRef, this only
        /// checks its arguments: a null setting or configuration throws, and IOSignalInfo stays as
        /// it was.
        /// </summary>
        public override void BuildAlarmInfoRefs(IOSignalInfoSetting ioSignalInfoSetting, IOSignalInfoConfiguration ioSignalInfoConfiguration)
        {
            if (ioSignalInfoSetting == null)
            {
                throw new FdtOperationFailedException("ioSignalInfoSetting is null");
            }

            if (ioSignalInfoConfiguration == null)
            {
                throw new FdtOperationFailedException("ioSignalInfoConfiguration is null");
            }
        }

        public override void BuildRangeInfoRefs(IOSignalInfoSetting ioSignalInfoSetting, IOSignalInfoConfiguration ioSignalInfoConfiguration)
        {
            if (ioSignalInfoSetting == null)
            {
                throw new FdtOperationFailedException("ioSignalInfoSetting is null");
            }

            if (ioSignalInfoConfiguration == null)
            {
                throw new FdtOperationFailedException("ioSignalInfoConfiguration is null");
            }
        }

        public override void BuildSubstituteValueRef(IOSignalInfoSetting ioSignalInfoSetting, IOSignalInfoConfiguration ioSignalInfoConfiguration)
        {
            if (ioSignalInfoSetting == null)
            {
                throw new FdtOperationFailedException("ioSignalInfoSetting is null");
            }

            if (ioSignalInfoConfiguration == null)
            {
                throw new FdtOperationFailedException("ioSignalInfoConfiguration is null");
            }
        }

        public override void BuildDeviceDataRef(IOSignalInfoSetting ioSignalInfoSetting, IOSignalInfoConfiguration ioSignalInfoConfiguration)
        {
            if (ioSignalInfoSetting == null)
            {
                throw new FdtOperationFailedException("ioSignalInfoSetting is null");
            }

            if (ioSignalInfoConfiguration == null)
            {
                throw new FdtOperationFailedException("ioSignalInfoConfiguration is null");
            }
        }

        /// <summary>
        /// The base version only checks its argument; HartIOSignalInfoBuilder overrides it to
        /// attach protocol data.
        /// </summary>
        public override void BuildProtocolSpecificInfo(IOSignalInfoSetting ioSignalInfoSetting)
        {
            if (ioSignalInfoSetting == null)
            {
                throw new FdtOperationFailedException("ioSignalInfoSetting is null");
            }
        }

        /// <summary>
        /// Returns the object held in IOSignalInfo as a ProcessDataItem; it is null if Initialize
        /// has not run.
        /// </summary>
        public override ProcessDataItem GetIOSignalInfo()
        {
            return IOSignalInfo;
        }
    }
}
