/*
 * Builds, on demand, the same four-step backup chain of DTM request handlers and returns its head:
 * serial-number read, backup to file, sensor parameter backup, then configuration data read. The
 * links are made through SetSuccessor. The chain differs in its mode flags: the first step needs
 * neither mode, and the last two need service mode but not factory mode. Every step is initialised
 * with the shared function adaptor and configParameters.
 */
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct4.Dtm.Parameters;
using Welbetor.IA.Rcct4.Dtm.Handler.BackUpParameters;
using Welbetor.IA.Rcct4.Dtm.Handler;

namespace Welbetor.IA.Rcct4.Dtm.HandlerCreator
{
    public sealed class BackUpParametersHandlerCreator2 : DtmHandlerCreator
    {
        private IFunctionAdaptor functionAdaptor { get; set; }

        private RcctParameterConfiguration parameters;

        /// <summary>
        /// Handed to every handler's Init; only the second constructor assigns it.
        /// </summary>
        private RcctConfigParametersConfiguration configParameters;

        public BackUpParametersHandlerCreator2(IFunctionAdaptor functionAdaptor, RcctParameterConfiguration parameters)
            : base(functionAdaptor, parameters)
        {
            this.functionAdaptor = functionAdaptor;
            this.parameters = parameters;
        }

        /// <summary>
        /// Hands null parameters to the base and keeps the config parameters for building the
        /// chain.
        /// </summary>
        public BackUpParametersHandlerCreator2(IFunctionAdaptor functionAdaptor, RcctConfigParametersConfiguration parameters)
            : base(functionAdaptor, null)
        {
            this.functionAdaptor = functionAdaptor;
            this.configParameters = parameters;
        }

        public override DtmRequestHandler GetMessageHandler(DtmRequestHandler lastHandler)
        {
            DtmRequestHandler handler = lastHandler;

            // A non-null lastHandler is returned unchanged; a chain is built only when none is
            // passed in.
            if (handler == null)
            {
                var requestSensorSwAndHw = (SensorSerialNumberRequestHandler)CreateHandler(typeof(SensorSerialNumberRequestHandler));
                requestSensorSwAndHw.NeedSerivceMode = false;
                requestSensorSwAndHw.NeedFactoryMode = false;
                requestSensorSwAndHw.Init(this.functionAdaptor, this.configParameters);
                handler = requestSensorSwAndHw;

                var backupParaFile = CreateHandler(typeof(BackupToFileRequestHandler));
                backupParaFile.Init(this.functionAdaptor, this.configParameters);
                // The serial-number handler remains the head, and the file backup follows it.
                handler.SetSuccessor(backupParaFile);

                var backupSensorParameters = (BackupParametersRequestHandler)CreateHandler(typeof(BackupParametersRequestHandler));
                backupSensorParameters.NeedSerivceMode = true;
                // Factory mode is off here, which sets this chain apart from the one in
                // BackUpParametersHandlerCreator.
                backupSensorParameters.NeedFactoryMode = false;
                backupSensorParameters.Init(this.functionAdaptor, this.configParameters);
                backupParaFile.SetSuccessor(backupSensorParameters);

                var backupConfigurationData = (DeviceConfigurationDataRequestHandler)CreateHandler(typeof(DeviceConfigurationDataRequestHandler));
                backupConfigurationData.NeedSerivceMode = true;
                backupConfigurationData.NeedFactoryMode = false;
                backupConfigurationData.Init(this.functionAdaptor, this.configParameters);
                // The configuration data read closes the chain, with no successor.
                backupSensorParameters.SetSuccessor(backupConfigurationData);
            }
            return handler;
        }
    }
}
