/*
 * Fits density data with the solver held in the `lm` field. Solve fits T0 + T1*x + T2*x^2 with
 * three free parameters. SolveWithCoefA fits only the x^2 coefficient of referenceDensity*(coefA*x
 * + T0*x^2 + 1), with referenceDensity and coefA held fixed. The getters read the coefficients,
 * chi-squared error and fitted values of whichever Solve ran last on the shared instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.BL.Concentration
{
    public class StandardCalcLMFittingRev4 : IRCCTSolver, IDisposable
    {
        /// <summary>
        /// Shared by both Solve methods and all getters; each Solve replaces the previous fit.
        /// </summary>
        private LM lm;
        public StandardCalcLMFittingRev4()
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
            // Copies the inputs once and builds a yFit array with one entry per x, each set to 1,
            // for lm.Solve.
            List<double> tempList = new List<double>(xValues);
            List<double> yList = new List<double>(yValues);
            double[] yFit = new double[tempList.Count];

            for (int i = 0; i < tempList.Count; i++)
            {
                yFit[i] = 1;
            }
            // Quadratic y = T0 + T1*x + T2*x^2 with the constant term first. For example, T =
            // {1000, -0.5, 0.001} at x = 10 gives 1000 - 5 + 0.1 = 995.1.
            Func<double, double[], double> resultFunc = (X, T) =>
            {
                return new Func<double, double>((z) => T[0] + T[1] * z + T[2] * (z * z)).Invoke(X);
            };
            // Derivatives 1, x and x^2 follow the same order as T0, T1 and T2.
            Func<double, double[]> derivativeFunc = (X) =>
            {
                double t1 = 1;
                double t2 = X;
                double t3 = X * X;
                return new double[] { t1, t2, t3 };
            };
            lm.Solve(tempList.ToArray(), yList.ToArray(), yFit, numberOfParamters, resultFunc, derivativeFunc);
        }

        /// <summary>
        /// Holds referenceDensity and coefA fixed and fits only T0. For example, referenceDensity =
        /// 1000, coefA = 0.001 and T0 = 0.0001 at x = 10 give 1000 * (0.01 + 0.01 + 1) = 1020.
        /// </summary>
        public void SolveWithCoefA(IEnumerable<double> xValues, IEnumerable<double> yValues, IEnumerable<double> initialValues, double referenceDensity, double coefA, int numberOfParamters)
        {
            List<double> tempList = new List<double>(xValues);
            List<double> yList = new List<double>(yValues);
            double[] yFit = new double[tempList.Count];

            for (int i = 0; i < tempList.Count; i++)
            {
                yFit[i] = 1;
            }
            Func<double, double[], double> resultFunc = (X, T) =>
            {
                return new Func<double, double>((z) => referenceDensity * (coefA * z + T[0] * z * z + 1)).Invoke(X);
            };
            Func<double, double[]> derivativeFunc = (X) =>
            {

                // Partial derivative of the z^2 term only, so numberOfParamters must be 1; it
                // carries the referenceDensity factor that multiplies that term in the model.
                double t3 = referenceDensity * X * X;
                return new double[] { t3};
            };
            lm.Solve(tempList.ToArray(), yList.ToArray(), yFit, numberOfParamters, resultFunc, derivativeFunc);
        }

        /// <summary>
        /// Chi-squared error of the last Solve.
        /// </summary>
        public double GetFitError()
        {
            return lm.GetChiSquaredError();
        }

        /// <summary>
        /// Coefficients of the last Solve: three for Solve and one for SolveWithCoefA.
        /// </summary>
        public double[] GetCoefs()
        {
            return lm.GetResult();
        }

        public double[] GetCalculatedValues()
        {
            return lm.GetCalculatedValues();
        }

        #region IDisposable Members

        /// <summary>
        /// Dispose only sets this flag; no other resource is held.
        /// </summary>
        private bool mDisposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this.mDisposed)
            {
                mDisposed = true;
            }
        }

        ~StandardCalcLMFittingRev4()
        {
            Dispose(false);
        }
        #endregion


    }
}
