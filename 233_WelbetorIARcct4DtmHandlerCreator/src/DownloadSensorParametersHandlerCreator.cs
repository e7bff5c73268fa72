using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct4.Dtm.Parameters;
using Welbetor.IA.Rcct4.Dtm.Handler;
using Welbetor.IA.Rcct4.Dtm.Handler.DownloadParameters;

namespace Welbetor.IA.Rcct4.Dtm.HandlerCreator
{
    /// <summary>
    /// Builds request handlers for downloading sensor parameters: sensor type check, restore,
    /// confirmed download and configuration data read, in service and factory mode.
    /// </summary>
    public sealed class DownloadSensorParametersHandlerCreator : DtmHandlerCreator
    {
        private IFunctionAdaptor functionAdaptor { get; set; }

        private RcctParameterConfiguration parameters;

        private RcctConfigParametersConfiguration configParameters;

        public DownloadSensorParametersHandlerCreator(IFunctionAdaptor functionAdaptor, RcctParameterConfiguration parameters)
            : base(functionAdaptor, parameters)
        {
            this.functionAdaptor = functionAdaptor;
            this.parameters = parameters;
        }

        /// <summary>
        /// The base creator receives null in this overload, so only configParameters holds the
        /// settings.
        /// </summary>
        public DownloadSensorParametersHandlerCreator(IFunctionAdaptor functionAdaptor, RcctConfigParametersConfiguration parameters)
            : base(functionAdaptor, null)
        {
            this.functionAdaptor = functionAdaptor;
            this.configParameters = parameters;
        }

        /// <summary>
        /// A non-null lastHandler is returned unchanged; otherwise the download chain is built and
        /// its head returned. Every handler is initialised with configParameters.
        /// </summary>
        public override DtmRequestHandler GetMessageHandler(DtmRequestHandler lastHandler)
        {
            DtmRequestHandler handler = lastHandler;

            if (handler == null)
            {
                // Sensor type check first, then the restore of the sensor parameters, the confirmed
                // download, and the configuration data read, each the successor of the one before.
                var sensorType = (SensorTypeRequestHandler)CreateHandler(typeof(SensorTypeRequestHandler));
                sensorType.NeedSerivceMode = false;
                sensorType.NeedFactoryMode = false;
                sensorType.Init(this.functionAdaptor, this.configParameters);
                handler = sensorType;

                var downloadSensorParameters = (DownloadSensorParametersRequestHandler)CreateHandler(typeof(DownloadSensorParametersRequestHandler));
                downloadSensorParameters.NeedSerivceMode = true;
                downloadSensorParameters.NeedFactoryMode = true;
                downloadSensorParameters.Init(this.functionAdaptor, this.configParameters);
                sensorType.SetSuccessor(downloadSensorParameters);

                var confirmedDownload = (ConfirmedSensorParamDownloadRequestHandler)CreateHandler(typeof(ConfirmedSensorParamDownloadRequestHandler));
                confirmedDownload.NeedSerivceMode = true;
                confirmedDownload.NeedFactoryMode = true;
                confirmedDownload.Init(this.functionAdaptor, this.configParameters);
                downloadSensorParameters.SetSuccessor(confirmedDownload);

                var configurationData = (DeviceConfigurationDataRequestHandler)CreateHandler(typeof(DeviceConfigurationDataRequestHandler));
                configurationData.NeedSerivceMode = true;
                configurationData.NeedFactoryMode = true;
                configurationData.Init(this.functionAdaptor, this.configParameters);
                confirmedDownload.SetSuccessor(configurationData);
            }
            return handler;
        }
    }
}
