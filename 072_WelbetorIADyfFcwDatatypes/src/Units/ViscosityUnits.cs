namespace Welbetor.IA.Dyf.Fcw.Datatypes.Units
{
    /// <summary>
    /// Defines the Viscosity units.
    /// </summary>
    public enum ViscosityUnits
    {
        /// <summary>
        /// None 
        /// </summary>
        [YDisplay("None")]
        None = -1,

        /// <summary>
        /// PascalSecond
        /// </summary>
        [YDisplay("Pa sec")]
        PascalSecond = 0, 

        /// <summary>
        /// PoundPerFeetSecond
        /// </summary>
        [YDisplay("lb/ft sec")]
        PoundPerFeetSecond = 1,

        /// <summary>
        /// Same as PascalSecond.
        /// </summary>
        [YDisplay("Pa sec")]
        KgMSec = PascalSecond,

        /// <summary>
        /// Same as PascalSecond.
        /// </summary>
        [YDisplay("Pa sec")]
        Pas = PascalSecond,

        /// <summary>
        /// Same as PoundPerFeetSecond.
        /// </summary>
        [YDisplay("lb/ft sec")]
        lbFtSec = PoundPerFeetSecond,

        /// <summary>
        /// Same as PoundPerFeetSecond.
        /// </summary>
        [YDisplay("lb/ft sec")]
        LbFtSec = PoundPerFeetSecond
    }
}
