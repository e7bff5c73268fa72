namespace Welbetor.IA.AdvFunc.FF.Interfaces
{
    using Fdt.Datatypes;
    using Welbetor.IA.AdvFunc.FF.Datatypes;

    /// <summary>
    /// Interface to build information of datatype.
    /// </summary>
    public interface IDatatypeInfoBuilder
    {
        /// <summary>
        /// Gets the datatype information of parameter.
        /// </summary>
        /// <param name="parameter">Parameter for which to get information.</param>
        /// <returns>Datatype information of parameter.</returns>
        DatatypeInfo GetDatatypeInfo(string parameter);

        /// <summary>
        /// Gets the datatype information of parameter.
        /// </summary>
        /// <param name="parameter">Parameter for which to get information.</param>
        /// <param name="location">Valid sets of datatypes per location.</param>
        /// <returns>Datatype information of parameter.</returns>
        DatatypeInfo GetDatatypeInfo(string parameter, Location location);
    }
}
