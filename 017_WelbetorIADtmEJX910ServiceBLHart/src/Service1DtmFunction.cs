/*
 * Sets up a service DTM function for HART: Initialize runs the base setup, fills one shared
 * ServiceDtmFunction with the parameter list and a HART parameter access built from the read
 * commands, then registers request handlers keyed by request message type. The read-parameter and
 * get-parameter-value handlers both receive that same instance.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Service.BL.Hart;
using Welbetor.IA.Service.BL;

namespace Welbetor.IA.Dtm.EJX910.Service.BL.Hart
{     
    /// @brief Defines function to handle Service of DTM
    public class Service1DtmFunction : ServiceDtmFunctionBase
    {
        /// <summary>
        /// Created empty here, it gets its Parameters and ParameterAccess only in Initialize.
        /// </summary>
        ServiceDtmFunction serviceDtmFunction = new ServiceDtmFunction();

        /// @brief Initializes the DTM Function Components.
        /// @param[in] functionComponent The Function DTM component that raised onStart event.
        public override void Initialize(IFunctionAdaptor functionComponent)
        {
            base.Initialize(functionComponent);
            serviceDtmFunction.Parameters = new Parameters.Service1Parameters().GetParameters();
            // Parameter reads go through the function component that raised the start event.
            serviceDtmFunction.ParameterAccess = new HartParameterAccess(functionComponent, new Parameters.Service1ReadCommands().GetReadCommands());
            // The bus-id handler takes no shared state.
            HandlerManager.RequestHandlers.Add(typeof(Welbetor.IA.EJX910.Service.Datatypes.UIDataAccessMessages.GetBusIdRequestMessage), new MessageHandlers.GetBusIdRequestHandler());
            HandlerManager.RequestHandlers.Add(typeof(Welbetor.IA.EJX910.Service.Datatypes.UIDataAccessMessages.ReadParameterRequestMessage), new MessageHandlers.ReadParameterRequestHandler(serviceDtmFunction));
            HandlerManager.RequestHandlers.Add(typeof(Welbetor.IA.EJX910.Service.Datatypes.UIDataAccessMessages.GetParameterValueRequestMessage), new MessageHandlers.GetParameterValueRequestHandler(serviceDtmFunction));
        }
    }
}
