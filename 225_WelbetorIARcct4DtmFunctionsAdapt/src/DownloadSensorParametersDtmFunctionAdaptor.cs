/*
 * Pairs the download-sensor-parameters function with its parameter info builder, so the shared
 * base can forward calls to the function and use the builder in Initialize.
 */
namespace Welbetor.IA.Rcct4.Dtm.Functions.Adaptor.FF
{
    using Welbetor.IA.Dtm.Rcct4.FF.ParameterInfoBuilder;
    using Welbetor.IA.Rcct4.Dtm.Function.DownloadParameters;
    using Welbetor.IA.AdvFunc.FF.Interfaces;

    public class DownloadSensorParametersDtmFunctionAdaptor : BaseDtmFunctionAdaptor
    {
        public DownloadSensorParametersDtmFunctionAdaptor()
        {
            this.adaptedFunction = new DownloadSensorParametersDtmFunctionFF();
        }

        protected override IParameterInfoBuilder GetParameterInfoBuilder()
        {
            // A fresh builder is created on every Initialize call.
            return new DownloadSensorParameterFFParameterInfoBuilder(false);
        }
    }
}
