/*
 * Fits density as rho0·(1 + A·x + B·x²), where rho0 is the reference density passed in. Solve
 * leaves both A and B free, while SolveWithCoefA holds A at a given value and fits only B. Both
 * methods build unit weights plus model and derivative delegates and hand them to the same lm.
 * GetCoefs, GetCalculatedValues and GetFitError then read from lm, so they reflect whichever solve
 * ran last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.RCCT.Common;

namespace Welbetor.RCCT.BL.Concentration_004204
{
    public class StandardCalcLMFittingRev3 : IRCCTSolver, IDisposable
    {
	    #region Public Methods
		public StandardCalcLMFittingRev3() 
        {
            lm = new LM();
        }

        public virtual void Solve(IEnumerable<double> xValues, IEnumerable<double> yValues, IEnumerable<double> initialValues
                                   , double referenceDensity, int numberOfParamters)
        {
            var yValuesList = new List<double>(yValues);
            var xValuesList = new List<double>(xValues);

            var weight = new double[xValuesList.Count];
            for (int i = 0; i < xValuesList.Count; i++)
            {
                weight[i] = 1;
            }

			Func<double, double[], double> fp = delegate(double X, double[] T)
			{
				Func<double, double> fnx1 = delegate(double z)
				{
					// T[0] is A and T[1] is B. With rho0 = 1000, x = 10, A = -0.0005 and B =
					// 0.000001 this gives 1000·(1 - 0.005 + 0.0001) = 995.1.
					return referenceDensity * (T[0] * z + T[1] * z * z + 1);
				};
				var errorResult = fnx1(X);

				return errorResult;
			};

			// Derivatives are rho0 * x and rho0 * x^2, matching the scale of fp.
			Func<double, double[]> fpder = delegate(double X)
			{
				var xs = referenceDensity * X;
				var xs2 = referenceDensity * X * X;

				return new[] { xs, xs2 };
			};

            lm.Solve(xValuesList.ToArray(),
                     yValuesList.ToArray(),
                     weight,
                     numberOfParamters,
                    fp,
                     fpder);
        }

		public void SolveWithCoefA(IEnumerable<double> xValues, IEnumerable<double> yValues, IEnumerable<double> initialValues,
										   double referenceDensity, double coefA, int numberOfParamters)
		{
			var yValuesList = new List<double>(yValues);
			var xValuesList = new List<double>(xValues);

			var weight = new double[xValuesList.Count];
			for (int i = 0; i < xValuesList.Count; i++)
			{
				weight[i] = 1;
			}

			Func<double, double[], double> fp = delegate(double X, double[] T)
			{
				Func<double, double> fnx1 = delegate(double z)
				{
					// A is the fixed coefA argument, so T holds a single entry, B.
					return referenceDensity * (coefA * z + T[0] * z * z + 1);
				};
				var errorResult = fnx1(X);

				return errorResult;
			};

			Func<double, double[]> fpder = delegate(double X)
			{
				var xs2 = referenceDensity * X * X;

				// Only B is free, so there is one derivative; StandardCalculation passes 1 as
				// numberOfParamters to match.
				return new[] { xs2 };
			};

			lm.Solve(xValuesList.ToArray(),
					 yValuesList.ToArray(),
					 weight,
					 numberOfParamters,
					fp,
					 fpder);
		}

		public double GetFitError()
		{
			return lm.GetChiSquaredError();
		}

		public double[] GetCoefs()
		{
			return lm.GetResult();
		}

		public double[] GetCalculatedValues()
		{
			return lm.GetCalculatedValues();
		}

	    public void Dispose()
	    {
		    if (lm != null)
		    {
			    lm = null;
		    }
	    }
	    #endregion

		#region Private Fields
        private LM lm;
        #endregion
	}
}
