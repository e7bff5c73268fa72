/*
 * Request contract mapping string keys to DataValue objects for writing.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    [DataContract]
    [KnownType(typeof(DataValue))]
    public class WriteParameterRequestMessage : AdvFuncRequestMessage
    {
        /// <summary>
        /// Dictionary keys are unique, so a key cannot be written twice in one request.
        /// </summary>
        [DataMember]
        public Dictionary<string, DataValue> Parameters { get; set; }
    }
}
