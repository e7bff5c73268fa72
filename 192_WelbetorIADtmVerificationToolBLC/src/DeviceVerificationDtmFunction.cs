/*
 * Abstract HART verification function that supplies its base class with the standard VF tables.
 * These are the parameter list, the read and write commands, the parameters each command carries,
 * and the dataset name-to-symbol map. Each Get method builds fresh objects on every call. The
 * message handler manager is created once, on first access, from HartParameterAccessor.
 */
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.Device.AdvFunc;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Parameters;
using Welbetor.IA.Dtm.VerificationTool.BL.CA.HART.Parameters;
using Welbetor.IA.Dtm.VerificationTool.BL.HART;
using Welbetor.IA.Device.AdvFunc.Datatypes;

namespace Welbetor.IA.Dtm.VerificationTool.BL.CA.HART
{
    public abstract class DeviceVerificationDtmFunction : VerificationDtmFunctionBase
    {
        MessageHandlerManager messageHandlerManager;

        public override Welbetor.IA.Dtm.Device.AdvFunc.BL.AdvFuncMessageHandlerManager MessageHandlerMananger
        {
            get
            {
                // Created lazily, so HartParameterAccessor is read only when the manager is first
                // needed. The registration after it goes through AddMessageHandler, which adds or
                // replaces the handler for GetDeviceTypeInfoFromBLRequestMessage and passes this
                // function to it.
                if (messageHandlerManager == null)
                {
                    this.messageHandlerManager = new MessageHandlerManager(this.HartParameterAccessor);

                    messageHandlerManager.AddMessageHandler(typeof(Welbetor.IA.VerificationTool.Datatypes.Messages.GetDeviceTypeInfoFromBLRequestMessage),
                        new Welbetor.IA.Dtm.VerificationTool.BL.HART.MessageHandlers.HartGetDeviceInfoFromBLRequestHandler(this));
                }

                return messageHandlerManager;
            }
        }

        protected override List<HartDeviceParameter> GetParameters()
        {
            return new HartParameters().DeviceParameters.ToList();
        }

        protected override Dictionary<string, List<ParameterParser>> GetReadCmdParameters()
        {
            return new StandardVFReadCmdParametersDictionary().GetReadCmdParameters();
        }

        protected override Dictionary<string, ReadCommand> GetReadCommands()
        {
            return new StandardVFReadCommands().GetReadCommands();
        }
        protected override Dictionary<string, string> GetWriteCmdParameters()
        {
            return new StandardVFWriteCmdParametersDictionary().GetWriteCmdParameters();
        }
        protected override Dictionary<string, WriteCommand> GetWriteCommands()
        {
            // Write commands come from the same StandardVFReadCommands type that supplies the read
            // commands.
            return new StandardVFReadCommands().GetWriteCommands();
        }

        protected override Dictionary<string, string> GetDatasetSymbolIdDictionary()
        {
            return new DatasetSymbolIdDictionary().GetSymbolIdDictionay();
        }
    }
}
