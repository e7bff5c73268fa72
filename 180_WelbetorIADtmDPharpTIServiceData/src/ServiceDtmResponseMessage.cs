/*
 * Wraps an advanced-function response as a DTM response message for data contract serialization
 * and adds no state of its own.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.DPharpTI.Service.Datatypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Datatypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.DPharpTI.Service.Datatypes
{
    [DataContract]
    [KnownType(typeof(ServiceResponseMessage))]
    [KnownType(typeof(AdvanceFunctionResponseMessage))]
    [KnownType(typeof(AdvFuncDtmResponseMessage))]
    [KnownType(typeof(AdvFuncResponseMessage))]
    public class ServiceDtmResponseMessage : AdvFuncDtmResponseMessage
    {
        /// <summary>
        /// Leaves all initialization to the base parameterless constructor.
        /// </summary>
        public ServiceDtmResponseMessage() { }

        /// <summary>
        /// The base class alone decides how the wrapped response is stored.
        /// </summary>
        public ServiceDtmResponseMessage(AdvanceFunctionResponseMessage message)
            : base(message)
        {

        }
    }
}
