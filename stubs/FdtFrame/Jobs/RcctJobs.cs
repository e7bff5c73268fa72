// Stand-in for the FDT frame application: the jobs of the concentration measurement setup of the RCCT3 and Rcct4
// devices (part 220's DTM functions, the calculation handlers of part 054, the calculation logic that part 214's RCCT
// configuration names for the revision).
// The Rcct4 functions are opened from the device type's AFP.config (7000 standard, 7001 advanced). The RCCT3 functions
// (RCCT3StandardDtmFunction, RCCT3AdvancedDtmFunction) stand in the AFP.config of the RCCT3 device under the same ids:
// the frame creates them as DefaultAdvanceFunctionProvider.GetDtmFunction does, on the device model's function adaptor.
using System;
using System.Globalization;
using System.Linq;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Infrastructure;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Dtm.Message;
using Welbetor.IA.Rcct4.Dtm.Function.Concentration;
using Welbetor.IA.Rcct4.Message.Request;
using Welbetor.IA.Rcct4.Message.Response;

namespace FdtFrame.Jobs
{
    public static class RcctJobs
    {
        /// <summary>
        /// RCCT3 standard concentration: fits the density of the carrier over temperature.
        /// Input: the reference temperature (degC), then temperature:density pairs (degC:kg/m3).
        /// </summary>
        public static string Rcct3Concentration(Frame frame, string[] input)
        {
            return Standard(frame, new RCCT3StandardDtmFunction(), Constants.RCCT3, input);
        }

        /// <summary>
        /// RCCT3 advanced concentration: fits the concentration over the density of the carrier at the reference
        /// temperature (A*X^2 + B*X + C/X + D; two or three pairs give the line or the quadratic).
        /// Input: the reference density (kg/m3), then density:concentration pairs (kg/m3:%).
        /// </summary>
        public static string Rcct3AdvancedConcentration(Frame frame, string[] input)
        {
            return Advanced(frame, new RCCT3AdvancedDtmFunction(), Constants.RCCT3, input);
        }

        /// <summary>Rcct4 advanced concentration (function 7001). Input as for rcct3advancedconcentration.</summary>
        public static string Rcct4AdvancedConcentration(Frame frame, string[] input)
        {
            return Advanced(frame, null, Constants.RCCT4, input);
        }

        /// <summary>
        /// Rcct4 standard concentration through the FF function adaptor of part 225 (StandardDtmFunctionAdaptor, the
        /// class an FF device's AFP.config names for 7000): it wraps the function adaptor in the FF one (the FF data
        /// accesses of part 165 over the parameter tables of part 190) and hands the request to the function.
        /// Input as for rcct3concentration.
        /// </summary>
        public static string Rcct4FfConcentration(Frame frame, string[] input)
        {
            return Standard(frame, new Welbetor.IA.Rcct4.Dtm.Functions.Adaptor.FF.StandardDtmFunctionAdaptor(), Constants.RCCT4, input);
        }

        private static string Standard(Frame frame, IYDtmFunction rcct3, string revision, string[] input)
        {
            var request = new Rcct4StandardCalculationRequestMessage
            {
                Revision = revision, XUnit = EnumUnit.kUnitDegC, YUnit = EnumUnit.kUnitKgCum,
                ReferenceTemperature = decimal.Parse(input[0], CultureInfo.InvariantCulture),
            };
            request.IDReferences.Add(new IDReference { ID = 0, Label = "Carrier" });
            request.CalculationData.Add(new Calculation(Pairs(input.Skip(1))) { ID = 0 });
            var result = (Rcct4StandardCalculationResponseMessage)Calculate(frame, rcct3, 7000, request, out string text);
            text += "messages: " + result.BLErrorMessages.ToString().Trim() + "\n";
            foreach (var r in result.Results)
            {
                text += string.Format(CultureInfo.InvariantCulture, "reference density {0:0.00} kg/m3, A {1:0.000000} 1/degC, B {2:0.00000000} 1/degC2\n", r.ReferenceDensity, r.CoefA, r.CoefB);
            }
            return text;
        }

        private static string Advanced(Frame frame, IYDtmFunction rcct3, string revision, string[] input)
        {
            var request = new Rcct4AdvancedCalculationRequestMessage { Revision = revision, XUnit = EnumUnit.kUnitDegC, YUnit = EnumUnit.kUnitKgCum };
            request.IDReferences.Add(new IDReference { ID = 0, Label = "Carrier" });
            request.CalculationData.Add(new Calculation(Pairs(input.Skip(1))) { ID = 0, ReferenceDensity = decimal.Parse(input[0], CultureInfo.InvariantCulture) });
            var result = (Rcct4AdvancedCalculationResponseMessage)Calculate(frame, rcct3, 7001, request, out string text);
            text += "messages: " + result.BLErrorMessages.ToString().Trim() + "\n";
            foreach (var r in result.Results)
            {
                text += string.Format(CultureInfo.InvariantCulture, "A {0:0.0000}, B {1:0.0000}, C {2:0.0000}, D {3:0.0000}\n", r.CoefA, r.CoefB, r.CoefC, r.CoefD);
                text += string.Join(", ", r.ResultDataPairs.Select(p => string.Format(CultureInfo.InvariantCulture, "{0:0.###}:{1:0.###}", p.XValue, p.YValue))) + "\n";
            }
            return text;
        }

        /// <summary>
        /// Starts an offline DTM instance, opens the Rcct4 function of the id (or initializes the given RCCT3 function on
        /// the device model's function adaptor) and hands it the calculation request.
        /// </summary>
        private static object Calculate(Frame frame, IYDtmFunction function, int functionId, Welbetor.IA.Rcct.BaseMessage.RcctBaseRequestMessage request, out string text)
        {
            frame.Start(DatasetState.DatasetCreate);
            Guid invokeId;
            if (function == null)
            {
                function = frame.OpenFunction(functionId, out invokeId);
            }
            else
            {
                invokeId = Guid.NewGuid();
                function.Initialize(((DeviceDtm.Dtm.YDtmFunctionsManager)frame.Model.DtmFunctionsManager).GetYFunctionAdaptor);
            }
            var response = (ConcentrationDtmResponseMessage)Frame.SendToFunction(function, new ConcentrationDtmRequestMessage(invokeId, request));
            frame.Host.Release(false);
            text = string.Format("function: {0}\n", function.GetType().FullName);
            return response.RcctBaseResponseMessage;
        }

        internal static System.Collections.Generic.List<DataPair> Pairs(System.Collections.Generic.IEnumerable<string> input)
        {
            return input.Select(p => p.Split(':')).Select(p => new DataPair(decimal.Parse(p[0], CultureInfo.InvariantCulture), decimal.Parse(p[1], CultureInfo.InvariantCulture))).ToList();
        }
    }
}
