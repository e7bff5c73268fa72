namespace Welbetor.IA.Rcct.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Interface for all math solvers.
    /// </summary>
    public interface IRCCTSolver
    {
        /// <summary>
        /// A method to find the unknown quantities for the mathematically defined relation
        /// </summary>
        /// <param name="xValues">The independent(x) dataset</param>
        /// <param name="yValues">The dependent(y) dataset</param>
        /// <param name="initialValues">The initial guess</param>
        /// <param name="referenceDensity">The reference density.</param>
        /// <param name="numberOfParamters">The number of parameters.</param>
        void Solve(IEnumerable<double> xValues, IEnumerable<double> yValues, IEnumerable<double> initialValues, double referenceDensity, int numberOfParamters);

        /// <summary>
        /// A method return an array of solved coefficients in the order (D,C,B,A)
        /// </summary>
        /// <returns>Solved coeficients</returns>
        double[] GetCoefs();

        /// <summary>
        /// Approximation error for the solution
        /// </summary>
        /// <returns>size of the fit error</returns>
        double GetFitError();

        /// <summary>
        /// A method return an array of computed Y values based on the fitted curve
        /// </summary>
        /// <returns>an array of computed Y values</returns>
        double[] GetCalculatedValues();
    }
}
