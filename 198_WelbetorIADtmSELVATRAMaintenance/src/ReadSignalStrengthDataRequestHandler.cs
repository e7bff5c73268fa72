/*
 * Answers a read-signal-strength maintenance request by calling the derived class's
 * ReadSignalStrengthData and packing its five out values into a
 * ReadSignalStrengthDataResponseMessage. A request of any other type gets null. An exception from
 * the read yields a response that only reports failure.
 */
using System.Collections.Generic;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    public abstract class ReadSignalStrengthDataRequestHandler : MaintenanceRequestHandler
    {
        //Constructor
        public ReadSignalStrengthDataRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            ComponentAdaptor = componentAdaptor;
        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(
            AdvanceFunctionRequestMessage requestMessage)
        {
            if (requestMessage is ReadSignalStrengthDataRequestMessage)
            {
                try
                {
                    List<SignalStrenthData> signalStrenthData;
                    BandData maxBand;
                    BandData nRcalBand_1;
                    BandData nRcalBand_2;
                    var isSuccessed = ReadSignalStrengthData(out signalStrenthData, out maxBand, out nRcalBand_1, out nRcalBand_2,
                        out var error);

                    // The boolean result and the error are copied as returned. The list is turned
                    // into an array, and the ?. makes a null list give a null array instead of
                    // throwing.
                    return new ReadSignalStrengthDataResponseMessage
                    {
                        IsSucceed = isSuccessed,
                        ErrorInfo = error,
                        SignalStrenthData = signalStrenthData?.ToArray(),
                        MaxBand = maxBand,
                        NRcalBand_1 = nRcalBand_1,
                        NRcalBand_2 = nRcalBand_2
                    };
                }
                catch
                {
                }

                // Reached only when the read throws. The exception is discarded, so no band data
                // or error detail reaches the caller.
                return new ReadSignalStrengthDataResponseMessage
                {
                    IsSucceed = false
                };
            }

            return null;
        }
        /// <summary>
        /// C# forces implementations to assign every out value before a normal return, even on
        /// failure.
        /// </summary>
        protected abstract bool ReadSignalStrengthData(
            out List<SignalStrenthData> signalStrenthData,
            out BandData maxBand,
            out BandData nRcalBand_1,
            out BandData nRcalBand_2,
            out ParameterAccessError error);
    }
}
