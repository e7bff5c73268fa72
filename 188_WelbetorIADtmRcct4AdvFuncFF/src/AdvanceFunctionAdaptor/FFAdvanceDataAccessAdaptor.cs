using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;

namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.AdvanceFunctionAdaptor
{
    /// <summary>
    /// IAdvanceDataAccess whose members all throw NotImplementedException. FunctionAdaptor does not
    /// hand out this type.
    /// </summary>
    public class FFAdvanceDataAccessAdaptor : IAdvanceDataAccess
    {
        /// <summary>
        /// Begins the send data access message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        public IAsyncResult BeginSendDataAccessMessage(IEnumerable<DataAccessMessage> message, AsyncCallback callback, object asyncState)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Cancels the send data access message.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        public void CancelSendDataAccessMessage(IAsyncResult asyncResult)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Ends the send data access message.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        public IEnumerable<DataAccessResponseInfo> EndSendDataAccessMessage(IAsyncResult asyncResult)
        {
            throw new NotImplementedException();
        }
    }
}
