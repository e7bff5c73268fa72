namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.OutputHandler
{   
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;   
    using Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.OfcHandler;
    using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers;   
    using Datatypes = Welbetor.IA.Ofc.Datatypes;
    using OfcMessages = Welbetor.IA.Ofc.Datatypes.Messages;
   
    /// <summary>
    /// Get output Handler class
    /// </summary>
    public class GetOutputHandler : RequestHandler
    {       
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="GetOutputHandler" /> class.
        /// </summary>
        /// <param name="ofcFunctionAdaptor">instance of OFC FunctionAdaptor class</param>
        public GetOutputHandler(IOfcFunctionAdaptor ofcFunctionAdaptor)
            : base(ofcFunctionAdaptor)
        {          
        }
        #endregion
    }
}
