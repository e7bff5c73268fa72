/*
 * Serves a read-noise-ratio-auto request by delegating the actual read to an abstract method a
 * subclass implements. It wraps the returned float, success flag and error in a
 * ReadNoiseRatioAutoResponseMessage. A request of another type returns null. Any exception during
 * the read or reply construction yields a reply carrying only IsSucceed = false.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    public abstract class ReadNoiseRatioAutoRequestHandler : MaintenanceRequestHandler
    {
        public ReadNoiseRatioAutoRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            this.ComponentAdaptor = componentAdaptor;

        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            if (requestMessage is ReadNoiseRatioAutoRequestMessage)
            {
                try
                {
                    ParameterAccessError responseError = null;
                    float noiseRatioAuto = float.NaN;
                    bool reqResult = false;

                    {
                        // The result flag maps straight to IsSucceed, and the value is sent even
                        // when the flag is false.
                        reqResult = ReadNoiseRatioAuto(out noiseRatioAuto, out responseError);
                    }

                    {
                        ReadNoiseRatioAutoResponseMessage message = new ReadNoiseRatioAutoResponseMessage();
                        message.IsSucceed = reqResult;
                        message.ErrorInfo = responseError;

                        message.NoiseRatioAuto = noiseRatioAuto;
                        return message;
                    }
                }
                catch { }

                // Exception path: no ErrorInfo is attached, so the caller sees a failure with no
                // error detail.
                ReadNoiseRatioAutoResponseMessage res = new ReadNoiseRatioAutoResponseMessage();
                res.IsSucceed = false;
                return res;
            }
            else return null;
        }

        /// <summary>
        /// IsSucceed in the reply comes from this return value.
        /// </summary>
        protected abstract bool ReadNoiseRatioAuto(out float noiseRatioAuto, out ParameterAccessError error);
    }
}
