/*
 * Holds flow-coefficient setup data as a data contract that also carries [Serializable]. Every
 * member is marked required, so DataContractSerializer rejects input that lacks any one of them.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Fcw.Calculations.Datatypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Calculations.Datatypes.Expand
{
    [Serializable]
    [DataContract]
    public class FlowCoefficientSetupInfo
    {
        [DataMember(IsRequired = true)]
        public Int64 UI_DisCoeffOption { get; set; }
        /// <summary>
        /// This point count is stored on its own; nothing here derives it from the lengths of the
        /// two lists.
        /// </summary>
        [DataMember(IsRequired = true)]
        public UInt32 UI_TableNumOfPoints { get; set; }
        [DataMember(IsRequired = true)]
        public List<double> ReynoldsNumberList { get; set; }
        [DataMember(IsRequired = true)]
        public List<double> CoefficientList { get; set; }
        [DataMember(IsRequired = true)]
        public string UI_PEName { get; set; }
        [DataMember(IsRequired = true)]
        public int UI_PEType { get; set; }
    }
}
