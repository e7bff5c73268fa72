/*
 * Supplies three interface implementations whose members all throw NotSupportedException, so
 * direct communication, advanced data-access messaging and DTM runtime information cannot be used
 * through these objects. A caller that reaches any member, including a property getter, gets that
 * exception instead of a value.
 */
using System;
using System.Collections.Generic;

using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Communication;

namespace DeviceDtm.Dtm
{
    /// <summary>
    /// Direct transaction requests are unsupported: Begin, Cancel, End and the
    /// CommunicationReference getter all throw.
    /// </summary>
    public class YFunctionDirectCommunication : IFunctionDirectCommunication
    {
        public IAsyncResult BeginCommunicationRequest(IEnumerable<TransactionRequestInfo> request, TransactionPriority priority, Fdt.ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public void CancelCommunicationRequest(IAsyncResult asyncResult)
        {
            throw new NotSupportedException();
        }

        public Guid CommunicationReference
        {
            get { throw new NotSupportedException(); }
        }

        public IEnumerable<TransactionResponseInfo> EndCommunicationRequest(IAsyncResult asyncResult)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Advanced data-access messages cannot be sent; each of the Begin, Cancel and End calls
    /// throws.
    /// </summary>
    public class YAdvanceDataAccess : IAdvanceDataAccess
    {
        public IAsyncResult BeginSendDataAccessMessage(IEnumerable<DataAccessMessage> message, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public void CancelSendDataAccessMessage(IAsyncResult asyncResult)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<DataAccessResponseInfo> EndSendDataAccessMessage(IAsyncResult asyncResult)
        {
            throw new NotSupportedException();
        }
    }
    /// <summary>
    /// Reading any of the eight runtime information properties throws NotSupportedException, so no
    /// device type, revision, path or support level is available from this object.
    /// </summary>
    public class YDtmRuntimeInformation : IDtmRuntimeInformation
    {

        public string DeviceTypeID
        {
            get { throw new NotSupportedException(); }
        }

        public string DeviceTypeName
        {
            get { throw new NotSupportedException(); }
        }

        public string DtmRootPath
        {
            get { throw new NotSupportedException(); }
        }

        public string HardwareRevision
        {
            get { throw new NotSupportedException(); }
        }

        public string ManufacturerID
        {
            get { throw new NotSupportedException(); }
        }

        public string ProtocolID
        {
            get { throw new NotSupportedException(); }
        }

        public string SoftwareRevision
        {
            get { throw new NotSupportedException(); }
        }

        public string SupportLevel
        {
            get { throw new NotSupportedException(); }
        }
    }
}
