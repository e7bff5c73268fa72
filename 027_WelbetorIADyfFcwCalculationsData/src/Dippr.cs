using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Calculations.Datatypes
{
    /// <summary>
    /// One DIPPR fluid property entry of the DYF calculations: carried in the gas and liquid DIPPR
    /// lists of the fluid type setup and in OperatingRangeInformation.DipprInfo.
    /// </summary>
    [Serializable]
    [DataContract]
    public class Dippr
    {
        /// <summary>
        /// Gets or sets the DIPPR fluid name.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string DipprName { get; set; }

        /// <summary>
        /// Gets or sets the DIPPR id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int DipprID { get; set; }

        /// <summary>
        /// Gets or sets the minimum of the fluid temperature range.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double DipprTmin { get; set; }

        /// <summary>
        /// Gets or sets the maximum of the fluid temperature range.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double DipprTmax { get; set; }

        /// <summary>
        /// Gets or sets the minimum of the fluid pressure range.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double DipprPmin { get; set; }

        /// <summary>
        /// Gets or sets the maximum of the fluid pressure range.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double DipprPmax { get; set; }
    }
}
