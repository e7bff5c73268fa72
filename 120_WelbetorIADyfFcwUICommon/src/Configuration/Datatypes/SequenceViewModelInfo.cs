namespace Welbetor.IA.Dyf.Fcw.UI.Common.Configuration.Datatypes
{
    /// <summary>
    /// The configration class of sequence view model object. This object will be serialized to FcwConfiguration.xml.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class SequenceViewModelInfo
    {
        /// <summary>
        /// Assembly is combined with the common files path before loading, so it is a file name and
        /// not a full path.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        private string assembly;

        /// <summary>
        /// The class must have a public parameterless constructor, because Activator.CreateInstance
        /// builds it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        private string className;

        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceViewModelInfo"/> class.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <param name="className">Name of the class.</param>
        public SequenceViewModelInfo(string assembly, string className)
        {
            this.assembly = assembly;
            this.className = className;
        }

        /// <summary>
        /// Gets the assembly.
        /// </summary>
        public string Assembly
        {
            get
            {
                return this.assembly;
            }
        }

        /// <summary>
        /// Gets the name of the class.
        /// </summary>
        public string ClassName
        {
            get
            {
                return this.className;
            }
        }
    }
}
