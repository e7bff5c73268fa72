namespace Welbetor.IA.Dyf.Fcw.UI.Common.Configuration.Datatypes
{
    /// <summary>
    /// The configration class of sequence view object. This object will be serialized to FcwConfiguration.xml.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class SequenceViewInfo
    {
        /// <summary>
        /// Assembly is a file name combined with the common files path in
        /// FcwSequenceUtility.GetType, and is not an assembly display name.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        private string assembly;

        [System.Runtime.Serialization.DataMemberAttribute]
        private string className;

        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceViewInfo"/> class.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <param name="className">Name of the class.</param>
        public SequenceViewInfo(string assembly, string className)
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
