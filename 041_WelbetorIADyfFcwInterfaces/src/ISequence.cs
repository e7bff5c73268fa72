namespace Welbetor.IA.Dyf.Fcw.Interfaces
{
    using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter;
    using Welbetor.IA.Dyf.Fcw.Datatypes;

    /// <summary>
    /// Sequence Changed event delegate
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The sequence changed event arguments.</param>
    public delegate void SequenceChanged(object sender, SequenceChangedEventArgs e);

    /// <summary>
    /// Represents Sequence class
    /// </summary>
    public interface ISequence
    {
        /// <summary>
        /// Event for sequence mode and option change.
        /// </summary>
        event SequenceChanged OnSequenceChanged;

        /// <summary>
        /// The set mode and options.
        /// </summary>
        /// <param name="arithType">Sets arithmetic type.</param>
        /// <param name="volumetricFlowUnit">Sets volumetric flow unit.</param>
        /// <param name="outputRangeUnit">Sets output range unit.</param>
        void SetMode(ArithmeticType arithType, FcwEnumEntry volumetricFlowUnit, FcwEnumEntry outputRangeUnit);
    }
}
