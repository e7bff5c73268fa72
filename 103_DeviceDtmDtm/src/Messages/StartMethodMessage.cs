/*
 * Request to start one or more methods named by symbol, carrying an IsMethod flag, paired with a
 * response that has no members.
 */
#region

using System;
using System.Runtime.Serialization;
using Fdt.Dtm;
using Fdt.Dtm.Infrastructure.DtmMessages;

#endregion

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class StartMethodRequestMessage : DtmRequestMessage
    {
        #region Constructors
        [DataMember]
        public string[] SymName;
        /// <summary>
        /// Field initializers run before any constructor body, so this overload leaves IsMethod
        /// true, and the three-argument overload then overwrites it.
        /// </summary>
        public StartMethodRequestMessage(Guid invokeId, string[] symName)
        {
            SymName = symName;
        }

        /// <summary>
        /// isMethod tells a method the operator started (true) from EDDL actions run around a
        /// read or write (false).
        /// </summary>
        public StartMethodRequestMessage(Guid invokeId, string[] symName, bool isMethod)
            : this(invokeId, symName)
        {
            IsMethod = isMethod;
        }

        /// <summary>
        /// DataContractSerializer does not run initializers when reading, so a received message
        /// takes IsMethod from the stream.
        /// </summary>
        [DataMember]
        public bool IsMethod = true;

        #endregion
    }

    [DataContract]
    public class StartMethodResponseMessage : DtmResponseMessage
    {
        #region Constructors

        public StartMethodResponseMessage()
        {
        }

        #endregion
    }
}
