/*
 * Writes new density and temperature unit choices to the device, skips any unit the request leaves
 * as kUnitBlank, and reports either success or a configuration-write error. Other request types go
 * to the successor, or raise FdtOperationFailedException when there is none. Each chosen unit
 * becomes an enumeration write entry that carries the device index from EnumUnitDDMap and the
 * description from UnitDetail, all under one request id. The entries go out in a single Begin/End
 * write, and a failure produces an error response rather than null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Datatypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Request;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Response;
using Welbetor.IA.Rcct4.Dtm.Parameters;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Concentration
{
    public sealed class WriteDensTempUnitRequestHandler : DtmRequestHandler
    {
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            WriteDensTempUnitDtmResponseMessage writeDensTempResponseMessage = null;
            var writeDensTempUnit = requestMessage as WriteDensTempUnitDtmRequestMessage;
            if (writeDensTempUnit == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                throw new Fdt.FdtOperationFailedException("Failed to process request");
            }
            Guid requestId = Guid.NewGuid();
            List<WriteRequestInfo> writeRequestInfos = new List<WriteRequestInfo>();
            try
            {
                // Both units are optional, so when both are blank the write is still issued with
                // an empty list.
                if (writeDensTempUnit.TemperatureUnit != EnumUnit.kUnitBlank)
                {
                    // The EnumUnit member name is looked up in EnumUnitDDMap, and the numeric
                    // value of that member is the device index. Enum.Parse throws
                    // ArgumentException for a name with no counterpart, and the catch turns that
                    // into the error response.
                    uint tempIndex = (uint)(EnumUnitDDMap)Enum.Parse(typeof(EnumUnitDDMap), writeDensTempUnit.TemperatureUnit.ToString());
                    // The description is written together with the index in the EnumEntry sent to
                    // the device.
                    string tempDesc = UnitDetail.GetTemperatureUnits().FirstOrDefault((a) => { return a.UnitKey == writeDensTempUnit.TemperatureUnit; })
                        .UnitDescription;
                    writeRequestInfos.Add(new WriteRequestInfo(requestId, Parameter.GetSpecificParameter(DD4Parameter.TemprtureUnit))
                    {
                        Value = new EnumValue(new EnumEntry(tempIndex, tempDesc))
                    });
                }
               
                if (writeDensTempUnit.DensityUnit != EnumUnit.kUnitBlank)
                {
                    uint densIndex = (uint)(EnumUnitDDMap)Enum.Parse(typeof(EnumUnitDDMap), writeDensTempUnit.DensityUnit.ToString());
                    string densDesc = UnitDetail.GetDensityUnits().FirstOrDefault((b) => { return b.UnitKey == writeDensTempUnit.DensityUnit; })
                        .UnitDescription;
                    // Follows the same index-and-description scheme as the temperature entry, but
                    // targets a parameter obtained by number instead of by DD4Parameter name.
                    writeRequestInfos.Add(new WriteRequestInfo(requestId, Parameter.GetSpecificParameter(9037))
                    {
                        Value = new EnumValue(new EnumEntry(densIndex, densDesc))
                    });
                }

                var writeAsyncResult = Adaptor.DeviceDataAccess.BeginWrite(writeRequestInfos, null, null, null);
                var response1 = Adaptor.DeviceDataAccess.EndWrite(writeAsyncResult).ToList();
                // Success depends only on CheckResponseErrorInfoUtility accepting the write
                // responses for this request id; otherwise the dens/temp unit error is returned
                // with the error flag set.
                if (CheckResponseErrorInfoUtility.IsValidResponse(requestId, response1))
                {
                    writeDensTempResponseMessage = new WriteDensTempUnitDtmResponseMessage(null, false);
                }
                else
                {
                    writeDensTempResponseMessage = new WriteDensTempUnitDtmResponseMessage(new ErrorInformation(Message.ERR_CONFIG_WRITE_DENS_TEMP_UNIT_FAILED_TITLE,
                        Message.ERR_CONFIG_WRITE_DENS_TEMP_UNIT_FAILED_MESSAGE), true);
                }
            }
            catch (Exception e)
            {
                // Exceptions produce the same error response as a rejected write and are then
                // logged, so this path never returns null.
                writeDensTempResponseMessage = new WriteDensTempUnitDtmResponseMessage(new ErrorInformation(Message.ERR_CONFIG_WRITE_DENS_TEMP_UNIT_FAILED_TITLE,
                        Message.ERR_CONFIG_WRITE_DENS_TEMP_UNIT_FAILED_MESSAGE), true);
                LoggerUtility.Log(e.Message, e.StackTrace);
            }
            return writeDensTempResponseMessage;
        }

    }
}
