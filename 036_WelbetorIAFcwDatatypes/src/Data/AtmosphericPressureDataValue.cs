namespace Welbetor.IA.Fcw.Datatypes.Data
{
    using System.Runtime.Serialization;
    using Welbetor.IA.Fcw.Datatypes.Units;

    /// <summary>
    /// A data entity for containing presure data and its physical unit
    /// </summary>
    [DataContract]
    [KnownType(typeof(AtmosphericPressureUnits))]
    public class AtmosphericPressureDataValue : DataValue<AtmosphericPressureUnits>
    {
        /// <summary>
        /// A DataContractSerializer does not run this constructor, so a deserialized instance takes
        /// its unit from the stream, not from this default.
        /// </summary>
        public AtmosphericPressureDataValue() : base(DataValueType.Atmosphere)
        {
            //Make default Unit to kPaA
            this.Unit = AtmosphericPressureUnits.KPaAbsolute;
        }
    }
}
