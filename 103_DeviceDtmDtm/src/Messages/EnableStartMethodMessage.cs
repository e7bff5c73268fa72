/*
 * Request and response pair for the EnableStartMethod exchange. The request carries no members.
 * The response holds one serialized bool, EnableStartMethod, which its constructor sets.
 */
using System;
using System.Runtime.Serialization;
using Fdt.Dtm;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class EnableStartMethodRequestMessage : DtmRequestMessage
    {
        #region Constructors

        public EnableStartMethodRequestMessage(Guid invokeId)
        {
        }

        #endregion
    }

    [DataContract]
    public class EnableStartMethodResponseMessage : DtmResponseMessage
    {
        #region Constructors
        [DataMember]
        public bool EnableStartMethod;
        public EnableStartMethodResponseMessage(bool enableStartMethod)
        {
            EnableStartMethod = enableStartMethod;
        }

        #endregion
    }
}
