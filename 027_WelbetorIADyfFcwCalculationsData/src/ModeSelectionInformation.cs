using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter;

namespace Welbetor.IA.Dyf.Fcw.Calculations.Datatypes
{
    /// <summary>
    /// This datatype defines the flow configuration mode of the DYF calculations in
    /// GetModeSelectionInfo and SetModeSelectionInfo: the arithmetic type and the volumetric flow
    /// and output range units with the lists they are chosen from.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ModeSelectionInformation
    {
        /// <summary>
        /// Gets or sets the arithmetic type (ARITH_TYPE).
        /// </summary>
        [DataMember(IsRequired = true)]
        public int DYF_ArithType { get; set; }

        /// <summary>
        /// Gets or sets the volumetric flow unit (AR_VOLUME_FLOW_UNIT).
        /// </summary>
        [DataMember(IsRequired = true)]
        public int DYF_VolumetricFlowUnit { get; set; }

        /// <summary>
        /// Gets or sets the output range unit (OUT_RANGE.UNITS_INDEX).
        /// </summary>
        [DataMember(IsRequired = true)]
        public int DYF_OutRangeUnit { get; set; }

        /// <summary>
        /// Gets or sets the volumetric flow units.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<FcwEnumEntry> FlowUnits { get; set; }

        /// <summary>
        /// Gets or sets the output range units.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<FcwEnumEntry> OutputRangeUnits { get; set; }
    }
}
