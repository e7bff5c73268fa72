/*
 * Fits x/y samples with a Levenberg-Marquardt-style solver held in the `lm` field, using one of
 * three models: A*x^2 + B*x + C/x + D in Solve, a quadratic in Solve3, and a line in Solve2. Each
 * Solve variant copies the inputs, builds the model and its parameter derivatives as delegates,
 * and hands them to `lm.Solve`. GetCoefs, GetFitError and GetCalculatedValues then read from that
 * same instance. Callers must therefore call a Solve variant first, and each read reflects only
 * the most recent Solve.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.BL.Concentration
{
    /// <summary>
    /// Class stand for Least Mean Square Calculating for Advance Coef
    /// </summary>
    public class AdvanceCalcLMFittingRev4 : IRCCTSolver, IDisposable
    {
        /// <summary>
        /// One solver instance shared by every Solve variant and every getter, so a new Solve
        /// replaces the previous fit's results.
        /// </summary>
        private LM lm;
        public AdvanceCalcLMFittingRev4()
        {
            lm = new LM();
        }

        /// <summary>
        /// Set virtual for rewrite on CalculationLiquid Class
        /// </summary>
        /// <param name="xValues"></param>
        /// <param name="yValues"></param>
        /// <param name="initialValues"></param>
        /// <param name="referenceDensity"></param>
        /// <param name="numberOfParamters"></param>
        public virtual void Solve(IEnumerable<double> xValues, IEnumerable<double> yValues, IEnumerable<double> initialValues, double referenceDensity, int numberOfParamters)
        {
            // The inputs are copied into lists once so that lazy enumerables are evaluated a
            // single time and can be turned into arrays for the solver.
            List<double> tempList = new List<double>(xValues);
            List<double> yList = new List<double>(yValues);
            double[] yFit = new double[tempList.Count];

            // Every entry of yFit is set to 1 before it is passed to lm.Solve as its third
            // argument; the array has one slot per x value.
            for (int i = 0; i < tempList.Count; i++)
            {
                yFit[i] = 1;
            }
            // Four-term model y = T0*x^2 + T1*x + T2/x + T3. For example, T = {1, 2, 4, 3} at x =
            // 2 gives 4 + 4 + 2 + 3 = 13. An x of 0 makes the T2/x term infinite in double
            // arithmetic.
            Func<double, double[], double> resultFunc = (X, T) =>
            {
                return new Func<double, double>((z) => T[0] * z * z + T[1] * z + T[2] / z + T[3]).Invoke(X);
            };
            // Returns the partial derivatives with respect to T0..T3 in the same order as the
            // model terms (x^2, x, 1/x, 1); their count must equal numberOfParamters, which
            // callers pass as 4.
            Func<double, double[]> derivativeFunc = (X) =>
            {
                double t1 = X * X;
                double t2 = X;
                double t3 = 1 / X;
                double t4 = 1;
                return new double[] { t1, t2, t3, t4 };
            };
            lm.Solve(tempList.ToArray(), yList.ToArray(), yFit, numberOfParamters, resultFunc, derivativeFunc);
        }

        /// <summary>
        /// Set virtual for rewrite on CalculationSlurry Class
        /// </summary>
        /// <param name="xValues"></param>
        /// <param name="yValues"></param>
        /// <param name="initialValues"></param>
        /// <param name="referenceDensity"></param>
        /// <param name="numberOfParamters"></param>
        public virtual void Solve3(IEnumerable<double> xValues, IEnumerable<double> yValues, IEnumerable<double> initialValues, double referenceDensity, int numberOfParamters)
        {
            List<double> tempList = new List<double>(xValues);
            List<double> yList = new List<double>(yValues);
            double[] yFit = new double[tempList.Count];

            for (int i = 0; i < tempList.Count; i++)
            {
                yFit[i] = 1;
            }
            // Quadratic model y = T0*x^2 + T1*x + T2 with three parameters; T = {1, 2, 3} at x = 2
            // gives 4 + 4 + 3 = 11.
            Func<double, double[], double> resultFunc = (X, T) =>
            {
                return new Func<double, double>((z) => T[0] * z * z + T[1] * z + T[2]).Invoke(X);
            };
            // Derivatives x^2, x and 1 line up with T0, T1 and T2 of the quadratic above.
            Func<double, double[]> derivativeFunc = (X) =>
            {
                double t1 = X * X;
                double t2 = X;
                double t3 = 1;
                return new double[] { t1, t2, t3 };
            };
            lm.Solve(tempList.ToArray(), yList.ToArray(), yFit, numberOfParamters, resultFunc, derivativeFunc);
        }

        public virtual void Solve2(IEnumerable<double> xValues, IEnumerable<double> yValues, IEnumerable<double> initialValues, double referenceDensity, int numberOfParamters)
        {
            List<double> tempList = new List<double>(xValues);
            List<double> yList = new List<double>(yValues);
            double[] yFit = new double[tempList.Count];

            for (int i = 0; i < tempList.Count; i++)
            {
                yFit[i] = 1;
            }
            // Straight-line model y = T0*x + T1; T = {2, 5} at x = 3 gives 11.
            Func<double, double[], double> resultFunc = (X, T) =>
            {
                return new Func<double, double>((z) => T[0] * z + T[1]).Invoke(X);
            };
            // Derivatives x and 1 line up with the slope T0 and the intercept T1.
            Func<double, double[]> derivativeFunc = (X) =>
            {
                double t1 = X;
                double t2 = 1;
                return new double[] { t1, t2 };
            };
            lm.Solve(tempList.ToArray(), yList.ToArray(), yFit, numberOfParamters, resultFunc, derivativeFunc);
        }


        /// <summary>
        /// Chi-squared error of the last fit, read from the shared solver.
        /// </summary>
        public double GetFitError()
        {
            return lm.GetChiSquaredError();
        }

        /// <summary>
        /// Coefficients of the last fit, in the same order as the T array of the model that was
        /// solved.
        /// </summary>
        public double[] GetCoefs()
        {
            return lm.GetResult();
        }

        /// <summary>
        /// Model values at each input x from the last fit, in input order.
        /// </summary>
        public double[] GetCalculatedValues()
        {
            return lm.GetCalculatedValues();
        }

        #region IDisposable Members

        /// <summary>
        /// The only state the dispose pattern touches; nothing else is released.
        /// </summary>
        private bool mDisposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only sets the flag, whether it is called from Dispose or from the finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.mDisposed)
            {
                mDisposed = true;
            }
        }

        ~AdvanceCalcLMFittingRev4()
        {
            Dispose(false);
        }
        #endregion
    }
}
