namespace Welbetor.IA.AdvFunc.FF.Interfaces
{
    using System.Collections.Generic;
    using Datatypes;

    /// <summary>
    /// Interface to build information of parameters.
    /// </summary>
    public interface IParameterInfoBuilder
    {
        /// <summary>
        /// Gets the parameter information.
        /// </summary>
        /// <returns>Collection of parameter information.</returns>
        IDictionary<string, FFParameterInfo> GetParameterInfo();

        /// <summary>
        /// Gets the datatype information builder.
        /// </summary>
        /// <returns>Instance of <see cref="IDatatypeInfoBuilder" />.</returns>
        IDatatypeInfoBuilder GetDatatypeInfoBuilder();
    }

    /// <summary>
    /// Specifies a set of features with the exchange of information.
    /// </summary>
    public enum Location
    {
        /// <summary>
        /// Default.
        /// </summary>
        Default = 0,

        /// <summary>
        /// Specifies support for Japan region.
        /// </summary>
        Japan = 1,

        /// <summary>
        /// Specifies support for other regions.
        /// </summary>
        Others = 2
    }
}
