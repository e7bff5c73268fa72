using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.FlowConfigurationMode
{
    /// <summary>
    /// This class provides Information that is passed to the UI
    /// </summary>
    [DataContract]
    public class ModeSelectionInfo
    {
        /// <summary>
        /// List of Arithmetic type Integer Values
        /// </summary>        
        [DataMember]
        public int ArithmeticType { get; set; }

        /// <summary>
        /// Represents the Volumetric Flow Which has all the details of Combo Box
        /// </summary>
        [DataMember]
        public EnumInfo VolumetricFlow { get; set; }

        /// <summary>
        /// Represents the Output Range Which has all the details of Combo Box
        /// </summary>
        [DataMember]
        public EnumInfo OutputRange { get; set; }
    }
}
