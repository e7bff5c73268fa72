using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Common.DataTypes.Verification
{
    /// <summary>
    /// Represents sensor constant model.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SensorConstantModel
    {
        /// <summary>
        /// Initializes a new instance of the SensorConstantModel class. 
        /// </summary>
        /// <param name="name">Name of the constant factor.</param>
        /// <param name="value">Value of the constant factor.</param>
        /// <param name="unit">Unit of constant factor</param>
        public SensorConstantModel(string name, string value, string unit = "")
        {
            // The value is kept as text exactly as given.
            this.Name = name;
            this.Value = value;
            // Unit defaults to an empty string when not supplied.
            this.Unit = unit;
        }

        /// <summary>
        /// Gets the name of the constant factor.
        /// </summary>
        [DataMember]
        public string Name { get; private set; }

        /// <summary>
        /// Gets the value of the constant factor.
        /// </summary>
        [DataMember]
        public string Value { get; private set; }

        /// <summary>
        /// Gets the value of the unit
        /// </summary>
        [DataMember]
        public string Unit { get; private set; }
    }
}
