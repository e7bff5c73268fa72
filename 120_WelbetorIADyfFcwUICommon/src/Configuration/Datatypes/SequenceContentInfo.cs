namespace Welbetor.IA.Dyf.Fcw.UI.Common.Configuration.Datatypes
{
    using System.Collections.Generic;

    /// <summary>
    /// The sequence config class. This class will be serialized to FcwConfigration.xml
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SequenceViewInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SequenceViewModelInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(IdentifierInfo))]
    public class SequenceContentInfo
    {
        /// <summary>
        /// These members make up the XML form of a sequence; renaming a field changes the member
        /// name the serializer expects.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        private SequenceViewInfo viewInfo;

        [System.Runtime.Serialization.DataMemberAttribute]
        private SequenceViewModelInfo viewModelInfo;

        /// <summary>
        /// The stored list is returned as is through Identifiers, so callers can see later changes
        /// to it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        private List<IdentifierInfo> identifiers;

        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceContentInfo" /> class.
        /// </summary>
        /// <param name="viewInfo">The view information.</param>
        /// <param name="viewModelInfo">The view model information.</param>
        /// <param name="identifiers">The identifiers list.</param>
        public SequenceContentInfo(
            SequenceViewInfo viewInfo,
            SequenceViewModelInfo viewModelInfo,
            List<IdentifierInfo> identifiers)
        {
            // Either info may be null; GetSequenceView reads both Assembly values without a null
            // check.
            this.viewInfo = viewInfo;
            this.viewModelInfo = viewModelInfo;
            this.identifiers = identifiers;
        }

        /// <summary>
        /// Gets the view information.
        /// </summary>
        public SequenceViewInfo ViewInfo
        {
            get
            {
                return this.viewInfo;
            }
        }

        /// <summary>
        /// Gets the view model information.
        /// </summary>
        public SequenceViewModelInfo ViewModelInfo
        {
            get
            {
                return this.viewModelInfo;
            }
        }

        /// <summary>
        /// Gets the identifiers.
        /// </summary>
        public IEnumerable<IdentifierInfo> Identifiers
        {
            get
            {
                return this.identifiers;
            }
        }
    }
}
