using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes
{
    /// <summary>
    /// The private fields carry the contract, so the public property names do not appear in the
    /// serialized data.
    /// </summary>
    [DataContract]
     [KnownType(typeof(FcwResult))]
    public class FcwResultInfo
    {
        /// <summary>
        /// Renaming this field, or the description field below, changes the serialized member name
        /// and breaks exchange with existing counterparts.
        /// </summary>
        [DataMember]
        private FcwResult result;

        [DataMember]
        private string description;

        /// <summary>
        /// Description of the result
        /// </summary>
        public string Description
        {
            get
            {
                return this.description;
            }

            set
            {
                this.description = value;
            }
        }

        /// <summary>
        /// Result value identifier. If the Result value is FcwResult.OK the calculation
        /// has not lead to any problems.
        /// </summary>
        public FcwResult Result
        {
            get
            {
                return this.result;
            }

            set
            {
                this.result = value;
            }
        }
    }

}
