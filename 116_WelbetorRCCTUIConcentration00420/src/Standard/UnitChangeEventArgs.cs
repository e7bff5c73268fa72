namespace Welbetor.RCCT.UI.Concentration_004204.Standard
{
    using System;
    using Welbetor.RCCT.Common;
    
    /// <summary>
    /// Event arguments for a density unit change
    /// </summary>
    public class UnitChangeEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnitChangeEventArgs"/> class.
        /// </summary>
        /// <param name="oldUnit">Unit before the change</param>
        /// <param name="newUnit">Unit after the change</param>
        public UnitChangeEventArgs(EnumUnit oldUnit, EnumUnit newUnit)
        {
            // The old and new unit can be equal, for example on the first assignment of Unit.
            OldUnit = oldUnit;
            NewUnit = newUnit;
        }

        /// <summary>
        /// Gets or sets oldUnit
        /// </summary>
        public EnumUnit OldUnit { get; set; }

        /// <summary>
        /// Gets or sets NewUnit
        /// </summary>
        public EnumUnit NewUnit { get; set; } 
    }
}
