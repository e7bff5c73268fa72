using System.Collections.Generic;
using System.Linq;

using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct4.Dtm.Handler.DownloadParameters
{
    /// <summary>
    /// A batch of writes that all share one access mode; the list is created empty and can only be
    /// filled, not replaced.
    /// </summary>
    public class WriteRequestInfoGroup
    {
        private AccessAtrributes accessAttributes = AccessAtrributes.Custom;
        public AccessAtrributes AccessAttributes
        {
            get { return accessAttributes; }
            set { accessAttributes = value; }
        }

        private List<WriteRequestInfo> rquests = new List<WriteRequestInfo>();
        public List<WriteRequestInfo> WriteRquests
        {
            get { return this.rquests; }
        }

        /// <summary>
        /// Adaptor whose device data access the group writes through.
        /// </summary>
        public IFunctionAdaptor Adaptor { get; set; }

        /// <summary>
        /// Writes the group: PreWrite, then Write while the result is still true, then PostWrite.
        /// </summary>
        /// <returns>true if every step succeeded.</returns>
        public bool WriteToDevice()
        {
            bool result = true;
            PreWrite(ref result);
            if (result)
            {
                Write(ref result);
            }

            PostWrite(ref result);
            return result;
        }

        /// <summary>
        /// Step before the write; the plain group needs none.
        /// </summary>
        protected virtual void PreWrite(ref bool result)
        {
        }

        /// <summary>
        /// Writes all requests of the group in one batch; true when no response carries error info.
        /// </summary>
        protected virtual void Write(ref bool result)
        {
            var asyncResult = Adaptor.DeviceDataAccess.BeginWrite(WriteRquests, null, null, null);
            var responses = Adaptor.DeviceDataAccess.EndWrite(asyncResult).ToList();
            result = responses.Count == WriteRquests.Count && responses.FirstOrDefault(t => t.ErrorInfo != null) == null;
        }

        /// <summary>
        /// Step after the write; the plain group needs none.
        /// </summary>
        protected virtual void PostWrite(ref bool result)
        {
        }

        /// <summary>
        /// Whether a parameter of the given download model may join this group: same access mode.
        /// </summary>
        public virtual bool VerifyParameter(GroupModel parameter)
        {
            return parameter != null && parameter.AccessAttributes == AccessAttributes;
        }
    }
}
