/*
 * Builds, on demand, a four-step chain of DTM request handlers for backing up parameters and
 * returns its head. GetMessageHandler links serial-number read, backup to file, sensor parameter
 * backup and configuration data read through SetSuccessor. A request therefore enters at the
 * serial-number step. The first step needs neither service nor factory mode, and the last two need
 * both. Each step is initialised with the shared function adaptor and configParameters.
 */
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct4.Dtm.Parameters;
using Welbetor.IA.Rcct4.Dtm.Handler.BackUpParameters;
using Welbetor.IA.Rcct4.Dtm.Handler;

namespace Welbetor.IA.Rcct4.Dtm.HandlerCreator
{
    public sealed class BackUpParametersHandlerCreator : DtmHandlerCreator
    {
        private IFunctionAdaptor functionAdaptor { get; set; }

        private RcctParameterConfiguration parameters;

        /// <summary>
        /// Handed to every handler's Init; only the second constructor assigns it.
        /// </summary>
        private RcctConfigParametersConfiguration configParameters;

        public BackUpParametersHandlerCreator(IFunctionAdaptor functionAdaptor, RcctParameterConfiguration parameters)
            : base(functionAdaptor, parameters)
        {
            this.functionAdaptor = functionAdaptor;
            this.parameters = parameters;
        }

        /// <summary>
        /// Hands null parameters to the base and keeps the config parameters for building the
        /// chain.
        /// </summary>
        public BackUpParametersHandlerCreator(IFunctionAdaptor functionAdaptor, RcctConfigParametersConfiguration parameters)
            : base(functionAdaptor, null)
        {
            this.functionAdaptor = functionAdaptor;
            this.configParameters = parameters;
        }

        public override DtmRequestHandler GetMessageHandler(DtmRequestHandler lastHandler)
        {
            DtmRequestHandler handler = lastHandler;

            // A non-null lastHandler is returned unchanged, so the chain is built only when none
            // exists yet.
            if (handler == null)
            {
                var requestSensorSwAndHw = (SensorSerialNumberRequestHandler)CreateHandler(typeof(SensorSerialNumberRequestHandler));    
                requestSensorSwAndHw.NeedSerivceMode = false;
                requestSensorSwAndHw.NeedFactoryMode = false;
                requestSensorSwAndHw.Init(this.functionAdaptor, this.configParameters);
                handler = requestSensorSwAndHw;

                var backupParaFile = CreateHandler(typeof(BackupToFileRequestHandler));
                backupParaFile.Init(this.functionAdaptor, this.configParameters);
                // The file backup becomes the head's successor, so the serial-number handler stays
                // the returned entry point.
                handler.SetSuccessor(backupParaFile);

                var backupSensorParameters = (BackupParametersRequestHandler)CreateHandler(typeof(BackupParametersRequestHandler));
                backupSensorParameters.NeedSerivceMode = true;
                backupSensorParameters.NeedFactoryMode = true;
                backupSensorParameters.Init(this.functionAdaptor, this.configParameters);
                backupParaFile.SetSuccessor(backupSensorParameters);
               
                var backupConfigurationData = (DeviceConfigurationDataRequestHandler)CreateHandler(typeof(DeviceConfigurationDataRequestHandler));
                backupConfigurationData.NeedSerivceMode = true;
                backupConfigurationData.NeedFactoryMode = true;
                backupConfigurationData.Init(this.functionAdaptor, this.configParameters);
                // The configuration data read is the chain's last link; nothing is set as its
                // successor.
                backupSensorParameters.SetSuccessor(backupConfigurationData);
            }
            return handler;
        }
    }
}
