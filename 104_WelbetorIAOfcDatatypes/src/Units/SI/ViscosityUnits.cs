using Welbetor.IA.Ofc.Datatypes;
using System.Diagnostics.CodeAnalysis;


namespace Welbetor.IA.Ofc.Datatypes.Units.SI
{
    /// <summary>
    /// The SI viscosity units.
    /// </summary>
    public enum ViscosityUnits
    {
        /// <summary>
        /// Pascal seconds.
        /// </summary>
        [YDisplay("Pa sec")]
        PascalSecond
    }
}
