/*
 * Serves as the base for HART service functions. Subclasses supply the parameter list, the read
 * and write command tables, and the maps from commands to parameters. On first access the class
 * builds a single HartParameterAccessor from those maps and a single MessageHandlerManager around
 * that same accessor. Initialize must run before parameters can be accessed: it calls the base
 * first, then attaches a fresh HartParameterAccess carrying the command tables and a
 * DatasetAccess, both built from the function adaptor.
 */
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.Device.AdvFunc.BL;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Parameters;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Datatypes;
using Welbetor.IA.Dtm.DPharpTI.Service.Datatypes;
using System.Collections.Generic;


namespace Welbetor.IA.Dtm.DPharpTI.Service.BL.HART
{
    public abstract class ServiceDtmFunctionBase : AdvFunctionBaseBL
    {
        HartParameterAccessor hartParameterAccessor;
        MessageHandlerManager messageHandlerMananger;

        /// <summary>
        /// GetParameters, GetReadCmdParameters and GetWriteCmdParameters are called once per
        /// instance, when the accessor is first built. GetReadCommands and GetWriteCommands are
        /// called on every Initialize.
        /// </summary>
        protected abstract List<HartDeviceParameter> GetParameters();
        protected abstract Dictionary<string, Welbetor.IA.Dtm.AdvFunc.Comm.ReadCommand> GetReadCommands();
        protected abstract Dictionary<string, Welbetor.IA.Dtm.AdvFunc.Comm.WriteCommand> GetWriteCommands();

        protected abstract Dictionary<string, List<ParameterParser>> GetReadCmdParameters();
        protected abstract Dictionary<string, string> GetWriteCmdParameters();
        /// <summary>
        /// The accessor doubles as the function component adaptor, so the base class and the
        /// message handlers work on the same object.
        /// </summary>
        public override Device.AdvFunc.Interfaces.IFunctionComponentAdaptor FunctionComponentAdaptor
        {
            get { return HartParameterAccessor; }
        }

        public override void Initialize(IFunctionAdaptor functionComponent)
        {
            base.Initialize(functionComponent);
            // Reading the property here creates the accessor if it does not exist yet. Calling
            // Initialize again replaces both access objects with new ones.
            HartParameterAccessor.ParameterAccess = CreateHartParameterAccess(functionComponent);
            HartParameterAccessor.DatasetAccess = CreateDatasetAccess(functionComponent);
        }

        private HartParameterAccess CreateHartParameterAccess(IFunctionAdaptor functionComponent)
        {
            HartParameterAccess parameterAccess = new HartParameterAccess(functionComponent);
            parameterAccess.ReadCommands = GetReadCommands();
            parameterAccess.WriteCommands = GetWriteCommands();
            return parameterAccess;
        }

        private DatasetAccess CreateDatasetAccess(IFunctionAdaptor functionComponent)
        {
            return new DatasetAccess(functionComponent);
        }


        public HartParameterAccessor HartParameterAccessor
        {
            get {
                // The accessor is built once and then reused, so later changes in what the
                // subclass would return are not picked up.
                if (hartParameterAccessor == null)
                {
                    hartParameterAccessor = new HartParameterAccessor();
                    hartParameterAccessor.Parameters = GetParameters();
                    hartParameterAccessor.ReadCmdParameters = GetReadCmdParameters();
                    hartParameterAccessor.WriteCmdParameters = GetWriteCmdParameters();
                }
                return hartParameterAccessor;
            }
        }

        public override AdvFuncMessageHandlerManager MessageHandlerMananger
        {
            get
            {
                if (messageHandlerMananger == null)
                {
                    // This passes the same accessor instance, so the handlers use the access
                    // objects that Initialize attaches to it.
                    messageHandlerMananger = new MessageHandlerManager(HartParameterAccessor);

                }
                return messageHandlerMananger;
            }
        }

        /// <summary>
        /// Wraps each advanced-function response item in the service-specific response message
        /// type.
        /// </summary>
        protected override AdvFuncDtmResponseMessage CreateDtmResponseMessage(AdvanceFunctionResponseMessage item)
        {
            return new ServiceDtmResponseMessage(item);
        }
    }
}
