using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Common.DataTypes.Verification
{
    /// <summary>
    /// This class contains 
    /// 1) Name - Name of the validation property to which result (errors/warnings) is associated
    /// 2) ResultStatus- Enum representing Error/Warning.
    /// </summary>
    [DataContract]
    public class VerificationResultModel
    {
        /// <summary>
        /// Constructor to initialize the Verification result - Name and its associated result status.
        /// </summary>
        /// <param name="name">Name of validation property</param>
        /// <param name="result">Result status associated with the validation property</param>
        public VerificationResultModel(string name, ResultStatus result)
        {
            // Both setters are private. The data contract serializer still fills DataMember
            // properties on deserialization without running this constructor, so a received
            // instance keeps its Name and Result.
            Name = name;
            Result = result;
        }

        /// <summary>
        /// Gets the Name of the validation property
        /// </summary>
        [DataMember]
        public string Name { get; private set; }

        /// <summary>
        ///  Gets the Result status of the validation property
        /// </summary>
        [DataMember]
        public ResultStatus Result { get; private set; }
    }
}
