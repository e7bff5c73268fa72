/*
 * Sets up the HART verification function for the standard device variant. After base
 * initialization it fills a single HartVerificationToolDtmFunction with parameter tables, read and
 * write command sets, the dataset symbol ID table and access objects. It then registers one
 * request handler per message type with HandlerManager. All handlers except the online-state one
 * share that function object, so state set through one request is seen by the others. Initialize
 * must run before messages are dispatched.
 */
using System.Diagnostics;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Parameters;
using Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Parameters.Commands;
using Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.MessageHandlers;
using Welbetor.IA.Dtm.VerificationTool.Common;
using Welbetor.IA.Dtm.VerificationTool.Common.Hart;
using Welbetor.IA.Dtm.VerificationTool.BL.CA.HART;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART
{
    public class StandardVFDtmFunction : VerificationToolDtmFunctionBase
    {
		static StandardVFDtmFunction()
		{
			// Runs once per type and hooks assembly resolution for the whole application domain.
			// Each failed load writes the requested name to Trace and returns null, so the load
			// still fails as it would without the hook.
			AppDomain.CurrentDomain.AssemblyResolve += delegate(object s, ResolveEventArgs e)
			{
				Trace.WriteLine(e.Name);
				return null;
			};
		}

        public override void Initialize(IFunctionAdaptor functionComponent)
        {
            base.Initialize(functionComponent);
            // The tables must be in place on vfDtmFunction before any handler uses it to read or
            // write.
            vfDtmFunction.Parameters = new StandardVFParameters().GetParameters();
            vfDtmFunction.ReadCmdParameters = new StandardVFReadCmdParametersDictionary().GetReadCmdParameters();
            vfDtmFunction.WriteCmdParameters= new StandardVFWriteCmdParametersDictionary().GetWriteCmdParameters();
            vfDtmFunction.DataSetSymbolIdTable = new DatasetSymbolIdDictionary().GetSymbolIdDictionay();
            // The adaptor passed to Initialize is also used by the parameter and dataset access
            // objects.
            vfDtmFunction.ParameterAccess = new HartParameterAccess(functionComponent)
            {
                ReadCommands =new StandardVFReadCommands().GetReadCommands(),
                WriteCommands = new StandardVFReadCommands().GetWriteCommands()
            };

            vfDtmFunction.DatasetAccess = new DatasetAccess(functionComponent);

            // Each message type can be added only once, because Dictionary.Add throws
            // ArgumentException on a duplicate key.
            HandlerManager.RequestHandlers.Add(typeof(Welbetor.IA.VerificationTool.Datatypes.Messages.ReadParameterRequestMessage), new ReadParameterRequestHandler(vfDtmFunction));
            HandlerManager.RequestHandlers.Add(typeof(Welbetor.IA.VerificationTool.Datatypes.Messages.WriteParameterRequestMessage), new WriteParameterRequestHandler(vfDtmFunction));
            HandlerManager.RequestHandlers.Add(typeof(Welbetor.IA.VerificationTool.Datatypes.Messages.SaveToDatasetRequestMessage), new SaveToDatasetRequestHandler(vfDtmFunction));
            HandlerManager.RequestHandlers.Add(typeof(Welbetor.IA.VerificationTool.Datatypes.Messages.VerificationResultReadRequestMessage), new VerificationResultReadRequestHandler(vfDtmFunction));
            HandlerManager.RequestHandlers.Add(typeof(Welbetor.IA.VerificationTool.Datatypes.Messages.VerificationResultWriteRequestMessage), new VerificationResultWriteRequestHandler(vfDtmFunction));
            HandlerManager.RequestHandlers.Add(typeof(Welbetor.IA.VerificationTool.Datatypes.Messages.ReadDeviceTypeIDRequestMessage), new ReadDeviceTypeIDRequestHandler(vfDtmFunction));
            // This handler takes the function adaptor rather than vfDtmFunction.
            HandlerManager.RequestHandlers.Add(typeof(Welbetor.IA.VerificationTool.Datatypes.Messages.GetDtmOnlineStateRequestMessage), new GetDtmOnlineStateRequestHandler(functionComponent));
            HandlerManager.RequestHandlers.Add(typeof(Welbetor.IA.VerificationTool.Datatypes.Messages.ActivateDtmRequestMessage), new ActivateDtmRequestHandler(vfDtmFunction));
            HandlerManager.RequestHandlers.Add(typeof(Welbetor.IA.VerificationTool.Datatypes.Messages.LoadFromDatasetRequestMessage), new LoadFromDatasetRequestHandler(vfDtmFunction));
        }

        /// <summary>
        /// Created together with this instance, so it already exists when Initialize fills it.
        /// </summary>
        private HartVerificationToolDtmFunction vfDtmFunction = new HartVerificationToolDtmFunction();

    }
}
