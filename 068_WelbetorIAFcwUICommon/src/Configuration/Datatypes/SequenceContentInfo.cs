using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.UI.Common.Configuration.Datatypes
{
    /// <summary>
    /// Defines a class for view and view model assembly/class name.
    /// </summary>
    [KnownType(typeof(SequenceViewModelInfo))]
    [KnownType(typeof(IdentifierInfo))]
    [DataContract]
    [KnownType(typeof(SequenceViewInfo))]
    public class SequenceContentInfo
    {
        [DataMember]
        private SequenceViewInfo viewInfo;

        [DataMember]
        private SequenceViewModelInfo viewModelInfo;

        [DataMember]
        private List<IdentifierInfo> identifiers;

        /// <summary>
        /// Initializes a new instance of the SequenceContentInfo
        /// </summary>
        /// <param name="viewInfo">View information</param>
        /// <param name="viewModelInfo">View model information</param>
        /// <param name="identifiers">List of identifiers</param>
        public SequenceContentInfo(SequenceViewInfo viewInfo, SequenceViewModelInfo viewModelInfo, List<IdentifierInfo> identifiers)
        {
            // Only the view is mandatory; the view model and identifiers may be null, so callers
            // must check ViewModelInfo and Identifiers before use.
            if (viewInfo == null)
            {
                throw new ArgumentNullException("viewInfo");
            }

            this.viewInfo = viewInfo;
            this.viewModelInfo = viewModelInfo;
            // A null identifiers list makes Identifiers return null rather than an empty sequence.
            this.identifiers = identifiers;
        }

        /// <summary>
        /// gets the view information
        /// </summary>
        public SequenceViewInfo ViewInfo
        {
            get { return this.viewInfo; }
        }

        /// <summary>
        /// gets the view model information
        /// </summary>
        public SequenceViewModelInfo ViewModelInfo
        {
            get { return this.viewModelInfo; }
        }

        /// <summary>
        /// gets the list of identifiers.
        /// </summary>
        public IEnumerable<IdentifierInfo> Identifiers
        {
            get { return this.identifiers; }
        }
    }

    /// <summary>
    /// Contains the view assembly and class name
    /// </summary>
    [DataContract]
    public class SequenceViewInfo
    {
        [DataMember]
        private string assembly;

        [DataMember]
        private string className;

        /// <summary>
        /// Initializes a new instance of SequenceViewInfo
        /// </summary>
        /// <param name="assembly">Assembly</param>
        /// <param name="className">Class name</param>
        public SequenceViewInfo(string assembly, string className)
        {
            // Unlike SequenceViewModelInfo, null assembly or class names are accepted here; a null
            // assembly would fail later when its path is combined.
            this.assembly = assembly;
            this.className = className;
        }

        /// <summary>
        /// gets the assembly information.
        /// </summary>
        public string Assembly
        {
            get { return this.assembly; }
        }

        /// <summary>
        /// gets the class name information.
        /// </summary>
        public string ClassName
        {
            get { return this.className; }
        }
    }

    /// <summary>
    /// Contains the view model assembly and class name
    /// </summary>
    [DataContract]
    public class SequenceViewModelInfo
    {
        [DataMember]
        private string assembly;

        [DataMember]
        private string className;

        /// <summary>
        /// Initializes a new instance of SequenceViewModelInfo
        /// </summary>
        /// <param name="assembly">Assembly</param>
        /// <param name="className">Class name</param>
        public SequenceViewModelInfo(string assembly, string className)
        {
            // Both names are later used to load a type by reflection, so they are required.
            if (assembly == null)
            {
                throw new ArgumentNullException("assembly");
            }

            if (className == null)
            {
                throw new ArgumentNullException("className");
            }

            this.assembly = assembly;
            this.className = className;
        }

        /// <summary>
        /// gets the assembly information.
        /// </summary>
        public string Assembly
        {
            get { return this.assembly; }
        }

        /// <summary>
        /// gets the class name information.
        /// </summary>
        public string ClassName
        {
            get { return this.className; }
        }
    }
}
