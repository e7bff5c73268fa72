/*
 * Abstract base for device-specific verification functions that run over HART. Subclasses supply
 * the parameter, command and dataset tables. From these, the base lazily builds one
 * HartParameterAccessor and exposes it as the function component adaptor. Initialize runs the base
 * initialization first, then attaches parameter access (with the read and write commands) and
 * dataset access to that same accessor. The class also implements IGetDeviceTypeInfo, so it can
 * act as the info source for HartGetDeviceInfoFromBLRequestHandler, and it wraps outgoing
 * responses in VerificationToolDtmResponseMessage.
 */
using System.Collections.Generic;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;
using Welbetor.IA.Dtm.Device.AdvFunc.BL;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Datatypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.VerificationTool.BL.HART.MessageHandlers;
using Welbetor.IA.Dtm.VerificationTool.Datatypes;

namespace Welbetor.IA.Dtm.VerificationTool.BL.HART
{
    public abstract class VerificationDtmFunctionBase : AdvFunctionBaseBL, IGetDeviceTypeInfo
    {
        /// <summary>
        /// Cached accessor, null until HartParameterAccessor is first read.
        /// </summary>
        private HartParameterAccessor hartParameterAccessor;
        public override IFunctionComponentAdaptor FunctionComponentAdaptor
        {
            // Reading the adaptor triggers lazy construction, so the table getters may run before
            // Initialize.
            get { return HartParameterAccessor; }
        }

        public override void Initialize(IFunctionAdaptor functionComponent)
        {
            base.Initialize(functionComponent);
            // Attaches to the cached accessor, creating it first if needed, so the tables it
            // already holds are kept.
            HartParameterAccessor.ParameterAccess = CreateHartParameterAccess(functionComponent);
            HartParameterAccessor.DatasetAccess = CreateDatasetAccess(functionComponent);
        }

        private HartParameterAccess CreateHartParameterAccess(IFunctionAdaptor functionComponent)
        {
            // The command getters run on every call to Initialize, unlike the tables, which are
            // read once.
            return new HartParameterAccess(functionComponent) { ReadCommands = GetReadCommands(), WriteCommands = GetWriteCommands() };
        }
        private DatasetAccess CreateDatasetAccess(IFunctionAdaptor functionComponent)
        {
            return new DatasetAccess(functionComponent);
        }

        public HartParameterAccessor HartParameterAccessor
        {
            get
            {
                // Built on first access only, so each table getter below runs once per instance.
                if (hartParameterAccessor == null)
                {
                    hartParameterAccessor = new HartParameterAccessor();
                    hartParameterAccessor.Parameters = GetParameters();
                    hartParameterAccessor.ReadCmdParameters = GetReadCmdParameters();
                    hartParameterAccessor.WriteCmdParameters = GetWriteCmdParameters();
                    hartParameterAccessor.DataSetSymbolIdTable = GetDatasetSymbolIdDictionary();
                }
                return hartParameterAccessor;
            }
        }

        protected abstract List<HartDeviceParameter> GetParameters();
        protected abstract Dictionary<string, ReadCommand> GetReadCommands();
        protected abstract Dictionary<string, WriteCommand> GetWriteCommands();
        protected abstract Dictionary<string, List<ParameterParser>> GetReadCmdParameters();
        protected abstract Dictionary<string, string> GetWriteCmdParameters();
        protected abstract Dictionary<string, string> GetDatasetSymbolIdDictionary();

        public abstract DeviceTypeInfo GetInfo();

        /// <summary>
        /// Every response item gets wrapped in the verification tool's own message type.
        /// </summary>
        protected override AdvFuncDtmResponseMessage CreateDtmResponseMessage(AdvanceFunctionResponseMessage item)
        {
            return new VerificationToolDtmResponseMessage(item);
        }
    }
}
