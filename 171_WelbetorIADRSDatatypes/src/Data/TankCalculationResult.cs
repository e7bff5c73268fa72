using System.Runtime.Serialization;

namespace Welbetor.IA.DRS.Datatypes.Data
{
    /// <summary>
    /// This is the TankCalculationResult class.
    /// </summary>
    [DataContract]
    public class TankCalculationResult
    {
        /// <summary>
        /// Gets or sets the pressure.
        /// </summary>
        /// <value>The pressure.</value>
        [DataMember]
        public double Pressure { get; set; }
        /// <summary>
        /// Gets or sets the volume.
        /// </summary>
        /// <value>The volume.</value>
        [DataMember]
        public double Volume { get; set; }    

        /// <summary>
        /// Initializes a new instance of the <see cref="TankCalculationResult" /> class.
        /// </summary>
        public TankCalculationResult() 
        { 
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TankCalculationResult" /> class.
        /// </summary>
        /// <param name="volume">The volume.</param>
        /// <param name="pressure">The pressure.</param>
        public TankCalculationResult(double volume, double pressure)
        {
            // The constructor takes volume first and pressure second, the reverse of the property
            // order; swapping the arguments silently swaps the table axes.
            this.Pressure = pressure;
            this.Volume = volume;
        }

    }
}
