/*
 * Declares a Begin/Cancel/End asynchronous contract for sending batches of data access messages
 * and collecting their response infos.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;


namespace Welbetor.IA.Dtm.AdvanceFunction.Interface
{
    public interface IAdvanceDataAccess
	{
        IAsyncResult BeginSendDataAccessMessage(IEnumerable<DataAccessMessage> message, AsyncCallback callback, object asyncState);
        void CancelSendDataAccessMessage(IAsyncResult asyncResult);        
        /// <summary>
        /// Takes the IAsyncResult from BeginSendDataAccessMessage and yields the response infos.
        /// </summary>
        IEnumerable<DataAccessResponseInfo> EndSendDataAccessMessage(IAsyncResult asyncResult);
	}
}
