using System;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.FlowNavigator.FF.Interfaces;

namespace Welbetor.IA.Dtm.FlowNavigator.Fcw.FF.Handlers
{
    //The interface for handler chains
    public interface IHandlerCreator
    {
        /// <summary>
        /// Get or set the ending of chains of handler.
        /// </summary>
        RequestHandler LastHandler { get; set; }

        /// <summary>
        /// Get a chains of handlers in the form of instances
        /// of FcwRequestHandler
        /// </summary>
        /// <param name="lastHandler">This object act as start point of chain.</param>
        /// <returns>Object of type FcwRequestHandler as result of making chain of object.</returns>
        RequestHandler GetMessageHandler(RequestHandler lastHandler);
    }
    /// <summary>
    ///Class To construct the chains of handlers for Ff DTM
    /// </summary>
    public class HandlerCreator : IHandlerCreator
    {
        #region Private fields
        //To get or set the last handler of chains
        private RequestHandler lastHandler;

        //Fdt object which used for collecting information from FDT environment
        private IFunctionAdaptor functionAdaptor;

        //The object uses to interact with the device directly
        private IAdvanceFunctionAdaptor ffAdvanceFunctionAdaptor;
        #endregion

        #region Properties
        //Getter and Setter properties for last handler member
        public RequestHandler LastHandler
        {
            // LastHandler is only stored here; GetMessageHandler neither reads nor sets it.
            get {
                return lastHandler;
            }
            set {
                lastHandler = value;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="adaptor">Fdt object argument</param>
        /// <param name="ffFunctionAdaptor">AdvanceFunctionAdaptor argument</param>
        public HandlerCreator(IFunctionAdaptor adaptor, IAdvanceFunctionAdaptor ffFunctionAdaptor)
        {
            // Both adaptors are required because every handler built below talks to the device
            // through them.
            if (null == adaptor)
	        {
		        throw new ArgumentNullException("adaptor");
	        }
            if (null == ffFunctionAdaptor)
            {
                throw new ArgumentNullException("ffFunctionAdaptor");
            }
            functionAdaptor = adaptor;
            ffAdvanceFunctionAdaptor = ffFunctionAdaptor;
        }
        #endregion

        #region Methods
        /// <summary>
        /// This method acts as handler chain builder, giving chains of handler requestHandler(operations).
        /// </summary>
        /// <param name="requestHandler">The root node of the Chains of handlers (Ff operations)</param>
        /// <returns> A chain of handlers with SaveDataHandler
        /// object as the end node of the chains.</returns>
        public RequestHandler GetMessageHandler(RequestHandler requestHandler)
        {
            //Create Getunits request handler
            GetUnitsHandler dtmGetunitsHandler = new GetUnitsHandler(functionAdaptor, ffAdvanceFunctionAdaptor);
            // With no root given, GetUnitsHandler becomes the head of the chain; otherwise it is
            // appended after the given root.
            if (null == requestHandler)
            {
                requestHandler = dtmGetunitsHandler;
            }
            else
            {
                // SetSuccessor is called on the given handler itself, so only that handler is
                // linked, not the end of any chain it already has.
                requestHandler.SetSuccessor(dtmGetunitsHandler);
            }
            //Create get data request handler
            GetDataHandler dtmGetDataHandler = new GetDataHandler(functionAdaptor);
            //Set to the property Successor of GetUnits Request handler the get dateset Handler as GetUnitsHandler end node
            dtmGetunitsHandler.SetSuccessor(dtmGetDataHandler);
            //Create save to dataset request read handler
            SaveDataHandler dtmSaveHandler = new SaveDataHandler(functionAdaptor);
            //Set to the property Successor of Get dateset request handler the save to dataset request handler as GetUnitsHandler end node
            dtmGetDataHandler.SetSuccessor(dtmSaveHandler);

            //Get the start node
            return requestHandler;
        }
        #endregion

    }
}
