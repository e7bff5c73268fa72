using System;

namespace Welbetor.IA.DRS.Datatypes.DataTypes
{
    /// <summary>
    /// This is the UnitSystemAttribute class.
    /// </summary>
    public class UnitSystemAttribute : Attribute
    {
        /// <summary>
        /// Gets the unit system.
        /// </summary>
        /// <value>The unit system.</value>
        public UnitSystems UnitSystem { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnitSystemAttribute" /> class.
        /// </summary>
        /// <param name="sys">The sys.</param>
        public UnitSystemAttribute(UnitSystems sys)
        {
            // The attribute is read back by EnumHelper.GetUnitSystemType; enum fields without it
            // are treated as UnitSystems.Unit1 there.
            this.UnitSystem = sys;
        }
    }    
}
