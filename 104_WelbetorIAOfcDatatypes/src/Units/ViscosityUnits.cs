using Welbetor.IA.Ofc.Datatypes;
using System.Diagnostics.CodeAnalysis;


namespace Welbetor.IA.Ofc.Datatypes.Units
{
    /// <summary>
    /// The viscosity units.
    /// </summary>
    public enum ViscosityUnits
    {
        /// <summary>
        /// Pascal seconds.
        /// </summary>
        [YDisplay("Pa sec")]
        PascalSecond,

        /// <summary>
        /// Pound per feet seconds.
        /// </summary>
        [YDisplay("lb/ft sec")]
        PoundPerFeetSecond,

        /// <summary>
        /// Millipascal second.
        /// </summary>
        [YDisplay("mPa s")]
        mPa,

        /// <summary>
        /// Centipoise.
        /// </summary>
        [YDisplay("cP")]
        cP
    }
}
