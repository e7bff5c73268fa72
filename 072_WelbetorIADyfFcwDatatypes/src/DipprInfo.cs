using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes
{
    /// <summary>
    /// The Container class hold Information related Dippr Fluid
    /// </summary>
    [DataContract]
    public class DipprInfo
    {
        /// <summary>
        /// Gets or sets Dippr Fluid Name
        /// </summary>
        [DataMember]
        public string DipprName { get; set; }

        /// <summary>
        /// Gets or sets Dippr Id
        /// </summary>
        [DataMember]
        public int DipprID { get; set; }

        /// <summary>
        /// Gets or sets Dippr Fluid Temperature range minimum
        /// </summary>
        [DataMember]
        public double DipprTmin { get; set; }

        /// <summary>
        /// Gets or sets Dippr Fluid Temperature range maximum
        /// </summary>
        [DataMember]
        public double DipprTmax { get; set; }

        /// <summary>
        /// Gets or sets Dippr Fluid Pressure range minimum
        /// </summary>
        [DataMember]
        public double DipprPmin { get; set; }

        /// <summary>
        /// Gets or sets Dippr Fluid Pressure range maximum
        /// </summary>
        [DataMember]
        public double DipprPmax { get; set; }
    }
}
