/*
 * Pairs a request that adds no fields to its base with a response whose only added field is a
 * success flag, both serialized as data contracts.
 */
namespace Welbetor.IA.EJX910.Service.Datatypes.UIDataAccessMessages
{
    using System.Runtime.Serialization;
    using Fdt.Dtm.DataAccess;
    using Welbetor.IA.AdvanceFunction.UI.DataTypes;



    [DataContract]
    public class ClearRecoverCountRequestMessage : ServiceRequestMessage
    {

    }


    [DataContract]
    public class ClearRecoverCountResponseMessage : ServiceResponseMessage
    {
        /// <summary>
        /// The flag of action result
        /// </summary>
        [DataMember]
        public bool IsSucceed { get; set; }
    }

}
