using System;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct4.Dtm.Parameters;
using Welbetor.IA.Rcct4.Dtm.Handler;
using Welbetor.IA.Rcct4.Dtm.Handler.DownloadParameters;

namespace Welbetor.IA.Rcct4.Dtm.HandlerCreator
{
    /// <summary>
    /// The download chains of the Download*ParametersHandlerCreator classes. Every handler is
    /// initialised with configParameters and is the successor of the one before; the download
    /// steps need service mode, and factory mode where needFactoryMode says so.
    /// </summary>
    internal static class DownloadParametersChain
    {
        /// <summary>
        /// Sensor type check first (in neither mode), then the restore of the sensor parameters,
        /// the confirmed download and the configuration data read. Returns the head.
        /// </summary>
        internal static DtmRequestHandler Sensor(Func<Type, DtmRequestHandler> createHandler, IFunctionAdaptor functionAdaptor, RcctConfigParametersConfiguration configParameters, bool needFactoryMode)
        {
            var sensorType = (SensorTypeRequestHandler)createHandler(typeof(SensorTypeRequestHandler));
            sensorType.NeedSerivceMode = false;
            sensorType.NeedFactoryMode = false;
            sensorType.Init(functionAdaptor, configParameters);

            var downloadSensorParameters = (DownloadSensorParametersRequestHandler)createHandler(typeof(DownloadSensorParametersRequestHandler));
            downloadSensorParameters.NeedSerivceMode = true;
            downloadSensorParameters.NeedFactoryMode = needFactoryMode;
            downloadSensorParameters.Init(functionAdaptor, configParameters);
            sensorType.SetSuccessor(downloadSensorParameters);

            var confirmedDownload = (ConfirmedSensorParamDownloadRequestHandler)createHandler(typeof(ConfirmedSensorParamDownloadRequestHandler));
            confirmedDownload.NeedSerivceMode = true;
            confirmedDownload.NeedFactoryMode = needFactoryMode;
            confirmedDownload.Init(functionAdaptor, configParameters);
            downloadSensorParameters.SetSuccessor(confirmedDownload);

            var configurationData = (DeviceConfigurationDataRequestHandler)createHandler(typeof(DeviceConfigurationDataRequestHandler));
            configurationData.NeedSerivceMode = true;
            configurationData.NeedFactoryMode = needFactoryMode;
            configurationData.Init(functionAdaptor, configParameters);
            confirmedDownload.SetSuccessor(configurationData);
            return sensorType;
        }

        /// <summary>
        /// Restore of the user parameters first, then the confirmed download and the configuration
        /// data read. Returns the head.
        /// </summary>
        internal static DtmRequestHandler User(Func<Type, DtmRequestHandler> createHandler, IFunctionAdaptor functionAdaptor, RcctConfigParametersConfiguration configParameters, bool needFactoryMode)
        {
            var downloadUserParameters = (DownloadUserParametersRequestHandler)createHandler(typeof(DownloadUserParametersRequestHandler));
            downloadUserParameters.NeedSerivceMode = true;
            downloadUserParameters.NeedFactoryMode = needFactoryMode;
            downloadUserParameters.Init(functionAdaptor, configParameters);

            var confirmedDownload = (ConfirmedUserParamDownloadRequestHandler)createHandler(typeof(ConfirmedUserParamDownloadRequestHandler));
            confirmedDownload.NeedSerivceMode = true;
            confirmedDownload.NeedFactoryMode = needFactoryMode;
            confirmedDownload.Init(functionAdaptor, configParameters);
            downloadUserParameters.SetSuccessor(confirmedDownload);

            var configurationData = (DeviceConfigurationDataRequestHandler)createHandler(typeof(DeviceConfigurationDataRequestHandler));
            configurationData.NeedSerivceMode = true;
            configurationData.NeedFactoryMode = needFactoryMode;
            configurationData.Init(functionAdaptor, configParameters);
            confirmedDownload.SetSuccessor(configurationData);
            return downloadUserParameters;
        }
    }
}
