/*
 * Solve takes x and y samples, starting values, a reference density and a parameter count; the
 * getters then return coefficients, fit error and fitted values.
 */
using System.Collections.Generic;

namespace Welbetor.RCCT.Common
{
    public interface IRCCTSolver
    {
        void Solve(IEnumerable<double> xValues, IEnumerable<double> yValues,
            IEnumerable<double> initialValues, double referenceDensity, int numberOfParamters);

        double[] GetCoefs();

        double GetFitError();

        double[] GetCalculatedValues();
    }
}
