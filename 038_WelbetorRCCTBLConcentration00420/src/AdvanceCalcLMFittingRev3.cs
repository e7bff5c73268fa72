/*
 * Fits y = A·x² + B·x + C/x + D to measured points by passing the data, unit weights, the model
 * and its per-coefficient derivatives to an LM object. Call Solve first, then read GetCoefs,
 * GetCalculatedValues or GetFitError. All of these read back from the same lm object, so they
 * reflect the most recent Solve.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.RCCT.Common;

namespace Welbetor.RCCT.BL.Concentration_004204
{
    public class AdvanceCalcLMFittingRev3 : IRCCTSolver, IDisposable
    {
	    #region Public Methods
		public AdvanceCalcLMFittingRev3() 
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
                // Every point gets weight 1, so all points count equally.
                weight[i] = 1;
            }

			Func<double, double[], double> fp = delegate(double X, double[] T)
			{
				Func<double, double> fnx1 = delegate(double z)
				{
					// T[0..3] are A, B, C and D. For x = 2 and T = {1, 2, 3, 4} this gives 4 + 4 +
					// 1.5 + 4 = 13.5.
					return T[0]*z*z + T[1]*z + T[2]/z + T[3];
				};
				var errorResult = fnx1(X);

				return errorResult;
			};

			Func<double, double[]> fpder = delegate(double X)
			{
				var t2 = X * X;
				var t = X;
				var inv = 1 / X;
				var _1 = 1.0;
				
				// These are the partial derivatives of the model with respect to A, B, C and D, in
				// the same order as T. For x = 2 they are {4, 2, 0.5, 1}.
				return new[] { t2, t, inv, _1 };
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
