/*
 * Supplies the read requests, write requests and read parsing that BaseDataAccess uses to move a
 * verification-result byte array to and from one instance data symbol. The constructor requires an
 * IInstanceDataAccess, which is exposed through the DataAccess override.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    /// <summary>
    /// VF Result Dataset Access
    /// </summary>
    internal class VFResultDatasetAccess : BaseDataAccess<byte[]>
    {
        private IInstanceDataAccess instanceDataAccess;

        public override IDataAccess DataAccess
        {
            get { return instanceDataAccess; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="access"></param>
        public VFResultDatasetAccess(IInstanceDataAccess access)
        {
            // Null is rejected here, so DataAccess is never null on a constructed instance.
            if (null == access)
            {
                throw new ArgumentNullException("access");
            }

            instanceDataAccess = access;
        }
        protected override List<ReadRequestInfo> CreateReadRequests()
        {
            // Each call makes a fresh request ID for a single read of the symbol's value, using an
            // empty parameter name.
            Guid requestId = System.Guid.NewGuid();
            return new List<ReadRequestInfo>
            {
                new ReadRequestInfo(requestId, new Parameter(VerificationConstants.VFResultData_SymbolId, string.Empty), 0, DataAttributeType.Value), 
            };
        }

        protected override List<WriteRequestInfo> CreateWriteRequests(byte[] vfResultdata)
        {
            Guid requestId = System.Guid.NewGuid();

            // The byte array is wrapped as a BinaryByteArrayValue and sent as one write request.
            WriteRequestInfo writeRequest = new WriteRequestInfo(requestId, new Parameter(VerificationConstants.VFResultData_SymbolId, string.Empty))
            {
                Value = new BinaryByteArrayValue(vfResultdata)
            };

            return new List<WriteRequestInfo>
            {
                writeRequest
            };
        }

        protected override byte[] ParseReadResponse(List<ReadResponseInfo> list)
        {
            // Only the first reply is used; its value must be a BinaryByteArrayValue, whose byte
            // array is returned.
            return ((DataValue<byte[]>)list.FirstOrDefault().DataValue as BinaryByteArrayValue).Value;
        }
    }
}
