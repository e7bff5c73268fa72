/*
 * Reads a batch of 40 latch parameters: amplitudes a, b, c and njls for band offsets +0 to +8,
 * plus the basic, max and two noise band indices. On a successful read, ParseSignalStrengthData
 * builds an 18-entry signal strength list, placing the nine measured offsets at positions starting
 * from the basic band and filling the rest with zeros, and collects the band indices into maxBand.
 * Any exception during parsing becomes a MalformedResponse error with all outputs null. A failed
 * read also leaves outputs null and takes the error from the first response entry that reports
 * one.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using System.Collections.Generic;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.License.Management;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    /// <summary>
    /// Handler for read signal strength data request 
    /// </summary>
    public partial class HartReadSignalStrengthDataRequestHandler : ReadSignalStrengthDataRequestHandler
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="HartReadSignalStrengthDataRequestHandler" /> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        public HartReadSignalStrengthDataRequestHandler(IFunctionComponentAdaptor componentAdaptor) : base(componentAdaptor)
        {
        }
        #endregion

        /// <summary>
        /// Reads the signal strength data.
        /// </summary>
        /// <param name="signalStrenthData">The signal strenth data.</param>
        /// <param name="maxBand">The maximum band.</param>
        /// <param name="nRcalBand_1">The n rcal band_1.</param>
        /// <param name="nRcalBand_2">The n rcal band_2.</param>
        /// <param name="error">The error.</param>
        /// <returns>Read result</returns>
        protected override bool ReadSignalStrengthData(out List<SignalStrenthData> signalStrenthData, out BandData maxBand, out BandData nRcalBand_1, out BandData nRcalBand_2, out ParameterAccessError error)
        {
            error = null;
            // The last four ids are read directly below by name; the 36 amplitude ids are passed
            // on through the id-keyed dictionary to ParserSignalData.
            var parameters = new List<string> {"Latch basic+0 band amp a",
                                                               "Latch basic+0 band amp b",
                                                               "Latch basic+0 band amp c",
                                                               "Latch basic+0 band amp njls",

                                                               "Latch basic+1 band amp a",
                                                               "Latch basic+1 band amp b",
                                                               "Latch basic+1 band amp c",
                                                               "Latch basic+1 band amp njls",

                                                               "Latch basic+2 band amp a",
                                                               "Latch basic+2 band amp b",
                                                               "Latch basic+2 band amp c",
                                                               "Latch basic+2 band amp njls",

                                                               "Latch basic+3 band amp a",
                                                               "Latch basic+3 band amp b",
                                                               "Latch basic+3 band amp c",
                                                               "Latch basic+3 band amp njls",

                                                               "Latch basic+4 band amp a",
                                                               "Latch basic+4 band amp b",
                                                               "Latch basic+4 band amp c",
                                                               "Latch basic+4 band amp njls",

                                                               "Latch basic+5 band amp a",
                                                               "Latch basic+5 band amp b",
                                                               "Latch basic+5 band amp c",
                                                               "Latch basic+5 band amp njls",

                                                               "Latch basic+6 band amp a",
                                                               "Latch basic+6 band amp b",
                                                               "Latch basic+6 band amp c",
                                                               "Latch basic+6 band amp njls",

                                                               "Latch basic+7 band amp a",
                                                               "Latch basic+7 band amp b",
                                                               "Latch basic+7 band amp c",
                                                               "Latch basic+7 band amp njls",

                                                               "Latch basic+8 band amp a",
                                                               "Latch basic+8 band amp b",
                                                               "Latch basic+8 band amp c",
                                                               "Latch basic+8 band amp njls",

                                                                "Latch basic band",
                                                                "Latch max band",
                                                                "Latch noise band 1",
                                                                "Latch noise band 2"
                                                                };

            List<ReadParameterResponseInfo> resps = null ;
            var readResult = ComponentAdaptor.ReadParameter(parameters, out resps);
            if (readResult)
            {
                // Here the parse result replaces readResult, so a malformed reply turns a
                // successful read into a false return with its own error.
                readResult = ParseSignalStrengthData(resps, out signalStrenthData, out maxBand, out nRcalBand_1, out nRcalBand_2, out error);
            }
            else
            {
                // All outputs are null on a failed read, unlike the zero-filled list built when
                // parsing succeeds.
                signalStrenthData = null;
                maxBand = null;
                nRcalBand_1 = null;
                nRcalBand_2 = null;
                error = null;
                // The first entry with a set ErrorInfo other than NoError supplies error; if none
                // does, error stays null while false is returned.
                foreach (ReadParameterResponseInfo readparameterResponse in resps)
                {
                    if (readparameterResponse != null && readparameterResponse.ErrorInfo != null && readparameterResponse.ErrorInfo.Error != DataAccessError.NoError)
                    {
                        error = readparameterResponse.ErrorInfo;
                        break;
                    }
                }
            }

            return readResult;
        }

        private bool ParseSignalStrengthData(List<ReadParameterResponseInfo> resps, out List<SignalStrenthData> signalStrenthData, out BandData maxBand, out BandData nRcalBand_1, out BandData nRcalBand_2, out ParameterAccessError error)
        {
            // The first reply per Id wins, so a repeated id does not throw from Dictionary.Add.
            Dictionary<string, DataValue> values = new Dictionary<string, DataValue>();
            resps.ForEach(r =>
            {
                if (!values.ContainsKey(r.Id))
                {
                    values.Add(r.Id, r.Value);
                }
            });

            bool result = true;
            // The catch covers every failure below, including a missing key, a conversion that
            // yields no byte array, an empty array, or a missing offset in the amplitude
            // dictionary, and turns each into MalformedResponse.
            try
            {
                // Only byte 0 is used as the basic band index; it positions the nine measured
                // offsets in the 18-entry list.
                byte basicBand = ((DataValue<byte[]>)DataValueConverter.ConvertToDataValue(values["Latch basic band"], Datatype.BinaryByteArray) as BinaryByteArrayValue).Value[0];

                var signalDataDic = ParserSignalData(values);

                signalStrenthData = CreateSignalStrendData(signalDataDic, basicBand);

                // maxBand collects all four band indices; the basic band is converted a second
                // time from the same entry rather than reusing basicBand.
                maxBand = new BandData();
                maxBand.LatchBasicBand = ((DataValue<byte[]>)DataValueConverter.ConvertToDataValue(values["Latch basic band"], Datatype.BinaryByteArray) as BinaryByteArrayValue).Value[0];
                maxBand.LatchMaxBand = ((DataValue<byte[]>)DataValueConverter.ConvertToDataValue(values["Latch max band"], Datatype.BinaryByteArray) as BinaryByteArrayValue).Value[0];
                maxBand.LatchNoiseBand1 = ((DataValue<byte[]>)DataValueConverter.ConvertToDataValue(values["Latch noise band 1"], Datatype.BinaryByteArray) as BinaryByteArrayValue).Value[0];
                maxBand.LatchNoiseBand2 = ((DataValue<byte[]>)DataValueConverter.ConvertToDataValue(values["Latch noise band 2"], Datatype.BinaryByteArray) as BinaryByteArrayValue).Value[0];

                // The two noise band outputs are returned as new BandData objects with no fields
                // set here.
                nRcalBand_1 = new BandData();
                nRcalBand_2 = new BandData();

                error = null;
            }
            catch
            {
                // On any parse exception every output is set to null, so callers do not receive a
                // partly filled result.
                signalStrenthData = null;
                maxBand = null;
                nRcalBand_1 = null;
                nRcalBand_2 = null;
                error = new ParameterAccessError
                {
                    Error = DataAccessError.MalformedResponse,
                    ErrorCode = string.Empty
                };
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Accepts band indices 0 to 18 inclusive; CreateSignalStrendData uses it to decide whether
        /// the measured window is placed at all.
        /// </summary>
        private bool IsValidBasicBand(byte basicBand)
        {
            return basicBand >= 0 && basicBand <= 18;
        }

        private List<SignalStrenthData> CreateSignalStrendData(Dictionary<int, SignalStrenthData> signalDataDic, byte basicBand)
        {
            List<SignalStrenthData> result = new List<SignalStrenthData>();
            // Builds exactly 18 entries, indices 0 to 17, each tagged with its index as SubBand
            // and cast to FrequencySections.
            for (int i = 0; i < 18; i++)
            {
                // An index i inside the window basicBand to basicBand + 8 takes offset i -
                // basicBand. For basicBand 5, indices 5 to 13 take offsets 0 to 8. For basicBand
                // 12, indices 12 to 17 take offsets 0 to 5, and offsets 6 to 8 are not used. For
                // basicBand 18 no index qualifies and every entry is zero. A basic band above 18
                // fails IsValidBasicBand and also yields all zeros.
                if (IsValidBasicBand(basicBand) && i >= basicBand && i <= basicBand + 8)
                {
                    // A missing offset key throws KeyNotFoundException, which the caller's catch
                    // turns into MalformedResponse.
                    var value = signalDataDic[i - basicBand];
                    value.Frequency = (FrequencySections)i;
                    value.SubBand = i;
                    result.Add(value);
                }
                else
                {
                    // Positions outside the window get a zero-amplitude entry, so the list length
                    // stays 18 whatever the basic band.
                    result.Add(new SignalStrenthData
                    {
                        Frequency = (FrequencySections)i,
                        SubBand = i,
                        SiganlA = 0.0,
                        SiganlB = 0.0,
                        SiganlC = 0.0,
                        NJLS = 0.0
                    });
                }
            }

            return result;
        }
    }
}
