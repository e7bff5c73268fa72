namespace Welbetor.IA.Dyf.Fcw.Interfaces
{

    using System;
    using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter;
    using Welbetor.IA.Dyf.Fcw.Datatypes;
   
    /// <summary>
    /// Represents the class that contains the event data of OnSequenceChanged event of ISequence
    /// </summary>
    public class SequenceChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets ArithmeticType.
        /// </summary>
        public ArithmeticType ArithmeticType { get; set; }

        /// <summary>
        /// Gets or sets VolumetricFlowUnit.
        /// </summary>
        public FcwEnumEntry VolumetricFlowUnit { get; set; }

        /// <summary>
        /// Gets or sets OutputRangeUnit.
        /// </summary>
        public FcwEnumEntry OutputRangeUnit { get; set; }

        /// <summary>
        /// All three values travel together so a handler receives the mode and both units in one
        /// notice; the units are stored as given, with no null check.
        /// </summary>
        public SequenceChangedEventArgs(ArithmeticType arithmeticType, FcwEnumEntry volumetricFlowUnit, FcwEnumEntry outputRangeUnit)
        {
            this.ArithmeticType = arithmeticType;
            this.VolumetricFlowUnit = volumetricFlowUnit;
            this.OutputRangeUnit = outputRangeUnit;
        }
    }
}
