/*
 * Sets up the service function when it is initialized. After base initialization it fills one
 * ServiceDtmFunction with parameter definitions and a HART parameter access built from the
 * function component and a set of read commands. It then registers handlers for five request types
 * in HandlerManager. The parameter handlers share that serviceDtmFunction instance, while the
 * memory-read and clear-recover-count handlers use the function component directly.
 */
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.EJX910.Service.BL.Hart.MessageHandlers;
using Welbetor.IA.Dtm.EJX910.Service.BL.Hart.Parameters;
using Welbetor.IA.EJX910.Service.Datatypes.UIDataAccessMessages;
using Welbetor.IA.Service.BL;
using Welbetor.IA.Service.BL.Hart;

namespace Welbetor.IA.Dtm.EJX910.Service.BL.Hart
{ 
    public class Service2DtmFunction : ServiceDtmFunctionBase
    {
        protected ServiceDtmFunction serviceDtmFunction = new ServiceDtmFunction();
        
        public override void Initialize(IFunctionAdaptor functionComponent)
        {
            base.Initialize(functionComponent);
            
            // Parameters and ParameterAccess are set before the handlers below receive
            // serviceDtmFunction, so the parameter handlers see a fully filled object.
            serviceDtmFunction.Parameters = new Service2Parameters().GetParameters();
            serviceDtmFunction.ParameterAccess = new HartParameterAccess(functionComponent, new Service2ReadCommands().GetReadCommands());

            // Dictionary.Add throws ArgumentException if HandlerManager already holds a handler
            // for that message type.
            HandlerManager.RequestHandlers.Add(typeof(GetBusIdRequestMessage), new Dtm.EJX910.Service.BL.Hart.MessageHandlers.GetBusIdRequestHandler());
            HandlerManager.RequestHandlers.Add(typeof(ReadParameterRequestMessage), new Dtm.EJX910.Service.BL.Hart.MessageHandlers.ReadParameterRequestHandler(serviceDtmFunction));
            HandlerManager.RequestHandlers.Add(typeof(GetParameterValueRequestMessage), new Dtm.EJX910.Service.BL.Hart.MessageHandlers.GetParameterValueRequestHandler(serviceDtmFunction));
            HandlerManager.RequestHandlers.Add(typeof(ReadMemoryRequestMessage), new Dtm.EJX910.Service.BL.Hart.MessageHandlers.ReadMemoryRequestHandler(functionComponent));
            HandlerManager.RequestHandlers.Add(typeof(ClearRecoverCountRequestMessage), new Dtm.EJX910.Service.BL.Hart.MessageHandlers.ClearRecoverCountRequestHandler(functionComponent));
        }
    }
}
