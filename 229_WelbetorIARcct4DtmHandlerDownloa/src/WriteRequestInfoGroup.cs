using System.Collections.Generic;

using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct4.Dtm.Handler.DownloadParameters
{
    /// <summary>
    /// A batch of writes that all share one access mode; the list is created empty and can only be
    /// filled, not replaced.
    /// </summary>
    public class WriteRequestInfoGroup
    {
        private AccessAtrributes accessAttributes = AccessAtrributes.Normal;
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
    }
}
