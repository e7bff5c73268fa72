namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Class RollbackParameter.
    /// </summary>
    [Serializable]
    [DataContract]
    public class RollbackParameter
    {
        /// <summary>
        /// Gets or sets the name of the parameter.
        /// </summary>
        /// <value>The name of the parameter.</value>
        [DataMember]
        public string ParameterName { get; set; }

        /// <summary>
        /// Gets or sets the original value.
        /// </summary>
        /// <value>The original value.</value>
        [DataMember]
        public string OriginalValue { get; set; }
    }
}
