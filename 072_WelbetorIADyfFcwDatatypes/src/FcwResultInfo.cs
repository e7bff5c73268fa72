using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes
{
    /// <summary>
    /// Container class for Result values and Description
    /// </summary>
    [DataContract]
    [KnownType(typeof(FcwResult))]    
    public class FcwResultInfo
    {
        /// <summary>
        /// Variable for Format Result values
        /// </summary>
        [DataMember]
        private FcwResult result;

        /// <summary>
        /// Variable for Format Result values
        /// </summary>
        [DataMember]
        private string description;

        /// <summary>
        /// Description property
        /// </summary>
        public string Description
        {
            get
            {
                // This is a plain field-backed property; the fields carry the DataMember
                // attribute, so renaming them changes the serialized contract.
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        /// <summary>
        /// Result property
        /// </summary>
        public FcwResult Result
        {
            get
            {
                // The result is returned as stored; a new instance holds the default FcwResult
                // until it is set.
                return this.result;
            }
            set
            {
                this.result = value;
            }
        }
    }
}
