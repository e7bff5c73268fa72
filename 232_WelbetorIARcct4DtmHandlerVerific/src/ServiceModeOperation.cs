/*
 * Switches the device into and out of a service mode by writing a code to the PROTECTION_key_code
 * parameter through the device data access given to the constructor. Callers enter the mode, do
 * their work, then leave it. Each call returns success as a bool and leaves HasCommunicationError
 * set for the caller to inspect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    internal class ServiceModeOperation
    {
        /// <summary>
        /// This code is written to enter the mode; writing 0 leaves it.
        /// </summary>
        private const uint EnterModeCode = 21325u;
        private const uint LeaveModeCode = 0u;

        private IDeviceDataAccess deviceDataAccess;

        protected bool hasCommunicationError = false;
        public bool HasCommunicationError
        {
            get { return this.hasCommunicationError; }
        }

        public ServiceModeOperation(IDeviceDataAccess access)
        {
            if (access == null)
            {
                throw new ArgumentNullException("access");
            }

            this.deviceDataAccess = access;
        }

        public bool EnterServiceMode()
        {
            return this.WriteServiceCode(EnterModeCode);
        }

        public bool LeaveServiceMode()
        {
            return this.WriteServiceCode(LeaveModeCode);
        }

        private bool WriteServiceCode(uint code)
        {
            var requests = new List<WriteRequestInfo>()
            {
                new WriteRequestInfo(Guid.NewGuid(), new Parameter("PROTECTION_key_code", "")) { Value = new UIntValue(code) }
            };

            var iasyncReadResult = this.deviceDataAccess.BeginWrite(requests, null, null, null);
            var writeResponse = this.deviceDataAccess.EndWrite(iasyncReadResult).ToList();

            // Returns false when the write response is empty. Otherwise it returns the result of
            // CheckResponseErrorInfo, whose out value lands in hasCommunicationError; an empty
            // response leaves that field as it was.
            return (writeResponse != null && writeResponse.Count > 0) && writeResponse.Cast<TransactionResponseInfo>().ToList().CheckResponseErrorInfo(out this.hasCommunicationError);
        }
    }
}
