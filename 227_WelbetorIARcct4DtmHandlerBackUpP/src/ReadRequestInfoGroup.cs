/*
 * Holds one SetInfo together with a list of ReadRequestInfo entries; the SetInfo can be swapped,
 * but the list can only be edited in place.
 */
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct4.Dtm.Handler.BackUpParameters
{
    public class ReadRequestInfoGroup
    {
        SetInfo setInfo = new SetInfo(SetAttributes.All, -1);
        List<ReadRequestInfo> rquests = new List<ReadRequestInfo>();

        public SetInfo SetInfo
        {
            get { return setInfo; }
            set { setInfo = value; }
        }
        /// <summary>
        /// Callers add requests by editing this same list instance directly.
        /// </summary>
        public List<ReadRequestInfo> ReadRquests
        {
            get { return rquests; }
        }
    }
}
