/*
 * Fits a model to weighted samples with a Levenberg–Marquardt loop. Solve copies the inputs,
 * allocates two Solution buffers that start from all-zero parameters, and runs Calculate for
 * NumberOfIteration steps. Each step fills the derivative table, builds alpha and beta, and lets
 * Converge solve the damped system with AugmentMethod. The trial is kept only if its chi-squared
 * is lower, and then the buffers swap. The ILambdaUpdate is reset for each solve and is told to
 * decrease or increase after every step.
 */
using System;
using System.Linq;

namespace Welbetor.RCCT.Common
{
    public class LM
    {
        /// <summary>
        /// Copies of the inputs that Solve takes; weights holds the per-point sigma that divides
        /// each residual.
        /// </summary>
        private double[] xValues, yValues, weights;
        private Func<double, double[], double> func;
        /// <summary>
        /// Gets only x, never the parameters, so the derivative table is the same on every
        /// iteration.
        /// </summary>
        private Func<double, double[]> funcDifferentiation;
        private ILambdaUpdate lambda;
        private int numberOfParamters;
        private double[] deltaParam;
        /// <summary>
        /// The accepted solution and the scratch buffer for trial steps swap whenever a trial is
        /// accepted, so no arrays are reallocated inside the loop.
        /// </summary>
        private Solution solution;
        private Solution solutionTry;

        /// <summary>
        /// Fixed step count with no convergence test, so every step always runs; set it before
        /// calling Solve.
        /// </summary>
        public int NumberOfIteration = 10000;

        public LM()
        {
            this.lambda = new LMLambdaUpdate();
        }

        public LM(ILambdaUpdate lambdaUpdate)
        {
            // A null update falls back to the default LMLambdaUpdate.
            this.lambda = lambdaUpdate ?? new LMLambdaUpdate();
        }

        /// <summary>
        /// Y and SIG are read only up to X.Length, so both must be at least that long; fitting
        /// always starts from all-zero parameters.
        /// </summary>
        public void Solve(double[] X, double[] Y, double[] SIG, int numberOfParamters, Func<double, double[], double> func, Func<double, double[]> funcDifferentiation)
        {
            int length = X.Length;
            this.numberOfParamters = numberOfParamters;
            this.func = func;
            this.funcDifferentiation = funcDifferentiation;
            this.xValues = Enumerable.Range(0, length).Select(i => X[i]).ToArray();
            this.yValues = Enumerable.Range(0, length).Select(i => Y[i]).ToArray();
            this.weights = Enumerable.Range(0, length).Select(i => SIG[i]).ToArray();

            solution = new Solution();
            solution.parameters = new double[numberOfParamters];
            solution.alpha = new double[numberOfParamters, numberOfParamters];
            solution.beta = new double[numberOfParamters];
            solution.chiSquaredError = 0;
            solution.yCalculatedValues = new double[length];
            solution.dydpCalculatedValues = new double[length, numberOfParamters];

            solutionTry = new Solution();
            solutionTry.parameters = new double[numberOfParamters];
            solutionTry.alpha = new double[numberOfParamters, numberOfParamters];
            solutionTry.beta = new double[numberOfParamters];
            solutionTry.chiSquaredError = 0;
            solutionTry.yCalculatedValues = new double[length];
            solutionTry.dydpCalculatedValues = new double[length, numberOfParamters];

            deltaParam = new double[numberOfParamters];

            Calculate(NumberOfIteration);
        }

        public double[] GetResult()
        {
            // Returns the accepted solution's own array, not a copy; before any Solve the field is
            // null.
            return solution.parameters;
        }

        public double GetChiSquaredError()
        {
            return solution.chiSquaredError;
        }

        public double[] GetCalculatedValues()
        {
            return solution.yCalculatedValues;
        }

        protected void Calculate(int repeat)
        {
            lambda.Reset();

            // Fills yCalculatedValues for the start point, which UpdateBeta needs before the first
            // step.
            CalculateChiSquaredError(ref solution);

            int k = 0;
            while (k < repeat)
            {
                CalculateDYDP(ref solution);

                UpdateAlpha(ref solution);
                UpdateBeta(ref solution);

                Solution solTry = Converge(solution);
                CalculateChiSquaredError(ref solTry);

                // Only a strictly lower value is accepted; an equal chi-squared counts as a
                // failure and raises lambda.
                if (solTry.chiSquaredError < solution.chiSquaredError)
                {
                    lambda.Decrease();
                    // Swaps the buffers, so the old accepted arrays become scratch space for the
                    // next trial.
                    Solution previous = solution;
                    solution = solTry;
                    solutionTry = previous;
                }
                else
                {
                    lambda.Increase();
                }

                k++;
            }
        }

        protected Solution Converge(Solution s)
        {
            // g scales only the diagonal; off-diagonal terms are copied unchanged.
            double g = lambda.AlphaUpdate();
            for (int j = 0; j < numberOfParamters; j++)
            {
                for (int k = 0; k < numberOfParamters; k++)
                {
                    solutionTry.alpha[j,k] = s.alpha[j,k]; 
                }

                solutionTry.alpha[j,j] = s.alpha[j,j] * g;
                // deltaParam starts as beta, and AugmentMethod overwrites it with the step.
                deltaParam[j] = s.beta[j];
            }
            // AugmentMethod either returns true or throws on a zero pivot.
            if (!AugmentMethod(solutionTry.alpha, numberOfParamters, deltaParam))
            {
                // fail
            }

            for (int j = 0; j < numberOfParamters; j++)
            {
                solutionTry.parameters[j] = s.parameters[j] + deltaParam[j];
            }

            return solutionTry;
        }

        protected void CalculateDYDP(ref Solution s)
        {
            for (int i = 0; i < xValues.Length; i++)
            {
                double[] values = funcDifferentiation.Invoke(xValues[i]);
                int j = 0;
                while (j < solution.parameters.Length)
                {
                    // values must hold at least as many entries as there are parameters.
                    s.dydpCalculatedValues[i, j] = values[j];
                    j++;
                }
            }
        }

        protected void CalculateChiSquaredError(ref Solution s)
        {
            s.chiSquaredError = 0;
            // compute sum(((y - yCal)/sig)^2)
            for (int i = 0; i < xValues.Length; i++)
            {
                // compute yCalculatedValues;
                s.yCalculatedValues[i] = func.Invoke(xValues[i], s.parameters);
                // compute chi error
                double diff = yValues[i] - s.yCalculatedValues[i];
                // Adds ((y - model)/sigma)^2; for example y 5, model 3 and sigma 2 add 1. A zero
                // sigma makes the term infinite or NaN.
                s.chiSquaredError = s.chiSquaredError + diff * diff / (weights[i] * weights[i]);
            }
        }

        protected void UpdateAlpha(ref Solution s)
        {
            // reset alpha
            for (int j = 0; j < s.parameters.Length; j++)
            {
                // Only the lower triangle is cleared, because the mirror step overwrites the upper
                // one.
                for (int k = 0; k <= j; k++)
                {
                    s.alpha[j,k] = 0;
                }
            }

            // calculate lower left triangle region
            for (int i = 0; i < xValues.Length; i++)
            {
                for (int j = 0; j < s.parameters.Length; j++)
                {
                    double w = s.dydpCalculatedValues[i,j] / (weights[i] * weights[i]);
                    for (int k = 0; k <= j; k++)
                    {
                        // alpha[j,k] accumulates dydp_j times dydp_k over sigma squared, summed
                        // across all points.
                        s.alpha[j,k] = s.alpha[j,k] + w * s.dydpCalculatedValues[i,k];
                    }
                }
            }

            // mirror alpha
            for (int j = 1; j < s.parameters.Length; j++)
            {
                for (int k = 0; k <= (j - 1); k++)
                {
                    // For three parameters this copies (1,0) to (0,1), (2,0) to (0,2) and (2,1) to
                    // (1,2).
                    s.alpha[k,j] = s.alpha[j,k];
                }
            }
        }

        protected void UpdateBeta(ref Solution s)
        {
            // reset beta
            for (int j = 0; j < s.parameters.Length; j++) s.beta[j] = 0.0;

            // compute W
            for (int i = 0; i < xValues.Length; i++)
            {
                // Uses the yCalculatedValues left in this buffer by the last
                // CalculateChiSquaredError, so that call must come first.
                double diff = yValues[i] - s.yCalculatedValues[i];
                for (int j = 0; j < s.parameters.Length; j++)
                {
                    double w = s.dydpCalculatedValues[i, j] / (weights[i] * weights[i]);
                    s.beta[j] = s.beta[j] + diff * w;
                }
            }
        }
                
        /// <summary>
        /// Solves a·x = b by Gauss–Jordan elimination with partial pivoting and writes x into b; a
        /// is copied and left unchanged. For example, a [[2,1],[1,3]] with b [3,5]: row 0
        /// normalizes to [1,0.5,1.5], and row 1 becomes [0,2.5,3.5], then [0,1,1.4]. Row 0 then
        /// becomes [1,0,0.8], so b ends as [0.8,1.4].
        /// </summary>
        public static bool AugmentMethod(double[,] a, int n, double[] b)
        {
            // variables
            double temp = 0;

            // concat
            double[,] concatAb = new double[n, n+1];
            for (int i=0; i<n; i++)
            {
                for (int j=0; j<n; j++)
                {
                    concatAb[i,j] = a[i,j];
                }
                
                concatAb[i, n] = b[i];
            }

            for (int i=0; i<n; i++)
            {
                for (int j=i + 1; j <n; j++)
                {
                    // Each lower row with a larger magnitude in column i is swapped up, so the
                    // largest ends at the pivot.
                    if (Math.Abs(concatAb[j,i]) > Math.Abs(concatAb[i,i]))
                    {
                        for (int k=0; k<n+1; k++)
                        {
                            temp = concatAb[i, k];
                            concatAb[i, k] = concatAb[j, k];
                            concatAb[j, k] = temp;
                        }
                    }
                }

                // Only an exact zero is rejected; very small pivots still proceed.
                if (concatAb[i, i] == 0.0)
                {
                    throw new Exception("LM Algorithm: There are free variables in equtions");
                }

                temp = concatAb[i, i];
                for (int j=0; j<n+1; j++)
                {
                    concatAb[i, j] = concatAb[i, j] / temp;
                }

                // Clears column i in every other row, above as well as below, so no
                // back-substitution is needed.
                for (int j=0; j<n; j++)
                {
                    if(j != i)
                    {
                        temp = concatAb[j, i];
                        for (int k = 0; k < n + 1; k++)
                        {
                            concatAb[j, k] = concatAb[j, k] - temp * concatAb[i, k];
                        }
                    }
                }                
            }

            // extract from concat back to b
            for (int i = 0; i < n; i++)
            {
                b[i] = concatAb[i, n];
            }

            return true;
        }
    }
}
