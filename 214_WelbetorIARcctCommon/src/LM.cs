using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Welbetor.IA.Rcct.Common
{
    /// <summary>
    /// Fits model parameters to weighted data points by damped least squares. Each iteration builds
    /// the normal equations from the derivatives, solves for a step, and keeps the step only if
    /// chi-squared drops. State is kept between calls, and Solve overwrites it.
    /// </summary>
    public class LM
    {
        #region Private Fields

        /// <summary>
        /// The m x values
        /// </summary>
        private double[] mXValues;
        /// <summary>
        /// The m y values
        /// </summary>
        private double[] mYValues;
        /// <summary>
        /// The sigma
        /// </summary>
        private double[] mWeights;
        /// <summary>
        /// The m function
        /// </summary>
        private Func<double, double[], double> mFunction;
        /// <summary>
        /// The m func differentiation
        /// </summary>
        private Func<double, double[]> mFuncDifferentiation;

        /// <summary>
        /// The m iteration
        /// </summary>
        private int mNumberOfIteration = 10000;

        /// <summary>
        /// The m lambda
        /// </summary>
        private ILambdaUpdate mLambda;


        /// <summary>
        /// The amount of parameters.
        /// </summary>
        private int mNumberOfParamters;

        /// <summary>
        /// The delta parameter
        /// </summary>
        private double[] mDeltaParam;

        /// <summary>
        /// The m solution
        /// </summary>
        private Solution mSolution;

        /// <summary>
        /// The m solution try
        /// </summary>
        private Solution mSolutionTry;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LM"/> class.
        /// </summary>
        public LM()
        {
            this.mLambda = new LMLambdaUpdate();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LM"/> class.
        /// </summary>
        /// <param name="lambdaUpdate">The lambda update.</param>
        public LM(ILambdaUpdate lambdaUpdate)
        {
            // A null argument falls back to the default damping schedule.
            this.mLambda = lambdaUpdate == null ? new LMLambdaUpdate() : lambdaUpdate;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Solves the specified x.
        /// </summary>
        /// <param name="X">The x.</param>
        /// <param name="Y">The y.</param>
        /// <param name="SIG">The sigma.</param>
        /// <param name="numberOfParamters">The amount of parameters.</param>
        /// <param name="func">The function.</param>
        /// <param name="funcDifferentiation">The function differentiation.</param>
        public void Solve(
            double[] X,
            double[] Y,
            double[] SIG,
            int numberOfParamters,
            Func<double, double[], double> func,
            Func<double, double[]> funcDifferentiation)
        {
            this.mNumberOfParamters = numberOfParamters;
            // The point count comes from X. Y and SIG must have at least that many entries; extra
            // entries are ignored.
            int nx = X.Length;
            this.mFunction = func;
            this.mFuncDifferentiation = funcDifferentiation;
            // Copies the inputs, so later changes to the caller's arrays do not affect the fit.
            this.mXValues = Enumerable.Range(0, nx).Select(i => X[i]).ToArray();
            this.mYValues = Enumerable.Range(0, nx).Select(i => Y[i]).ToArray();
            this.mWeights = Enumerable.Range(0, nx).Select(i => SIG[i]).ToArray();

            // Initiaze solutions
            this.mSolution = new Solution();
            // Parameters start at zero, so every fit begins from the zero vector and the model
            // must be evaluable there.
            this.mSolution.parameters = new double[numberOfParamters];
            this.mSolution.alpha = new double[numberOfParamters, numberOfParamters];
            this.mSolution.beta = new double[numberOfParamters];
            this.mSolution.chiSquaredError = 0;
            this.mSolution.yCalculatedValues = new double[nx];
            this.mSolution.dydpCalculatedValues = new double[nx, numberOfParamters];

            // A separate buffer that Converge writes each trial step into and returns.
            this.mSolutionTry = new Solution();
            this.mSolutionTry.parameters = new double[numberOfParamters];
            this.mSolutionTry.alpha = new double[numberOfParamters, numberOfParamters];
            this.mSolutionTry.beta = new double[numberOfParamters];
            this.mSolutionTry.chiSquaredError = 0;
            this.mSolutionTry.yCalculatedValues = new double[nx];
            this.mSolutionTry.dydpCalculatedValues = new double[nx, numberOfParamters];

            this.mDeltaParam = new double[numberOfParamters];
            // Always runs the full iteration count; there is no early stop on convergence.
            this.Calculate(this.mNumberOfIteration);
        }

        /// <summary>
        /// Gets the result.
        /// </summary>
        /// <returns>Parameters computed from least square error</returns>
        public double[] GetResult()
        {
            // Returns the internal array, not a copy.
            return this.mSolution.parameters;
        }

        /// <summary>
        /// Gets the chi squared error.
        /// </summary>
        /// <returns>Chi-squared error.</returns>
        public double GetChiSquaredError()
        {
            return this.mSolution.chiSquaredError;
        }

        /// <summary>
        /// Gets the calculated values.
        /// </summary>
        /// <returns>Y calculated values</returns>
        public double[] GetCalculatedValues()
        {
            return this.mSolution.yCalculatedValues;
        }

        /// <summary>
        /// Calculates the specified amount of repeats.
        /// </summary>
        /// <param name="repeat">The repeat.</param>
        protected void Calculate(int repeat)
        {
            // Damping goes back to its starting value before each fit. The starting chi-squared
            // and fitted values come from the initial parameters.
            this.mLambda.Reset();
            this.CalculateChiSquaredError(ref this.mSolution);

            for (int i = 0; i < repeat; i++)
            {
                // Derivatives, alpha and beta are rebuilt from the current solution in this order.
                // Beta also relies on the fitted values from the last chi-squared pass on this
                // same solution.
                this.CalculateDYDP(ref this.mSolution);
                this.UpdateAlpha(ref this.mSolution);
                this.UpdateBeta(ref this.mSolution);
                var tempSolution = this.Converge(this.mSolution);
                this.CalculateChiSquaredError(ref tempSolution);

                // The numeric addition happens before string concatenation, so i = 0 prints "1:
                // Chi2 = ...".
                Debug.WriteLine(i + 1 + ": Chi2 = " + tempSolution.chiSquaredError);
                // A step is accepted only if it strictly lowers chi-squared, and then damping
                // shrinks. Otherwise the parameters stay put and damping grows, so the next step
                // is shorter.
                if (tempSolution.chiSquaredError < this.mSolution.chiSquaredError)
                {
                    this.mLambda.Decrease();
                    this.mSolution = tempSolution;
                }
                else
                {
                    this.mLambda.Increase();
                }
            }
        }

        /// <summary>
        /// Converges the specified s.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <returns>New solution.</returns>
        protected Solution Converge(Solution s)
        {
            // With the default update the diagonal is scaled by 1 + lambda, e.g. 1.001 right after
            // Reset. Off-diagonal terms are copied unchanged.
            var alphaUpdate = this.mLambda.AlphaUpdate();

            for (int i = 0; i < this.mNumberOfParamters; i++)
            {
                for (int j = 0; j < this.mNumberOfParamters; j++)
                {
                    this.mSolutionTry.alpha[i, j] = s.alpha[i, j];
                }

                this.mSolutionTry.alpha[i, i] = s.alpha[i, i] * alphaUpdate;
                // Beta is copied because the solver overwrites its right-hand side with the step.
                this.mDeltaParam[i] = s.beta[i];
            }

            // Needs a solver for CA*DeltaPrams = beta
            // https://en.wikipedia.org/wiki/Gaussian_elimination
            this.AugmentMethod(this.mSolutionTry.alpha, this.mNumberOfParamters, this.mDeltaParam);

            // The step is added to the parameters of s, the accepted solution.
            for (int i = 0; i < this.mNumberOfParamters; i++)
            {
                this.mSolutionTry.parameters[i] = s.parameters[i] + this.mDeltaParam[i];
            }

            return this.mSolutionTry;
        }

        /// <summary>
        /// Calculates the dydp.
        /// </summary>
        /// <param name="s">The s.</param>
        protected void CalculateDYDP(
            ref Solution s)
        {
            // The derivative callback receives only x, never the current parameters. It must
            // return at least as many values as there are parameters.
            for (int i = 0; i < mXValues.Length; i++)
            {
                var dydpValues = this.mFuncDifferentiation(this.mXValues[i]);
                for (int j = 0; j < this.mSolution.parameters.Length; j++)
                {
                    s.dydpCalculatedValues[i, j] = dydpValues[j];
                }
            }
        }

        /// <summary>
        /// Calculates the chi squared error.
        /// </summary>
        /// <param name="s">The s solution (reference).</param>
        protected void CalculateChiSquaredError(ref Solution s)
        {
            // Each term is the squared residual over sigma squared. For example, y 5, fit 4 and
            // sigma 0.5 give 1 / 0.25 = 4. A zero sigma makes the term infinite or NaN.
            for (int i = 0; i < mXValues.Length; i++)
            {
                // f[i] = pred[i] = pred[i](ptest).
                // (y[i] - f[i])^2
                // Sum[(y[i] - f[i])^2 / sd^2]

                s.yCalculatedValues[i] = this.mFunction(this.mXValues[i], s.parameters);
                var chi = this.mYValues[i] - s.yCalculatedValues[i];

                s.chiSquaredError += (chi * chi) / (mWeights[i] * mWeights[i]);
            }
        }

        /// <summary>
        /// Updates the alpha.
        /// </summary>
        /// <param name="s">The s solution (reference).</param>
        protected void UpdateAlpha(ref Solution s)
        {
            // Only the lower triangle (j <= i) is cleared and summed; the upper triangle is
            // mirrored afterwards.
            for (int i = 0; i < s.parameters.Length; i++)
            {
                for (int j = 0; j <= i; j++)
                {
                    s.alpha[i, j] = 0;
                }
            }

            for (int k = 0; k < mXValues.Length; k++)
            {
                for (int i = 0; i < s.parameters.Length; i++)
                {
                    // alpha[i, j] sums, over all points, dy/dp_i times dy/dp_j divided by sigma
                    // squared.
                    double wt = s.dydpCalculatedValues[k, i] / (mWeights[k] * mWeights[k]);
                    for (int j = 0; j <= i; j++)
                    {
                        s.alpha[i, j] += wt
                            * s.dydpCalculatedValues[k, j];
                    }
                }
            }

            // Mirrors the lower triangle into the upper one, so the solver sees the full symmetric
            // matrix.
            for (int j = 1; j < s.parameters.Length; j++)
            {
                for (int i = 0; i <= j - 1; i++)
                {
                    s.alpha[i, j] = s.alpha[j, i];
                }
            }
        }

        /// <summary>
        /// Updates the beta.
        /// </summary>
        /// <param name="s">The s solution (reference).</param>
        protected void UpdateBeta(ref Solution s)
        {
            for (int j = 0; j < s.parameters.Length; j++)
            {
                s.beta[j] = 0;
            }

            for (int k = 0; k < mXValues.Length; k++)
            {
                // Beta sums the residual times the derivative over sigma squared. The residual
                // uses the fitted values from the last chi-squared pass.
                var delta = this.mYValues[k] - s.yCalculatedValues[k];

                for (int j = 0; j < s.parameters.Length; j++)
                {
                    double wt = s.dydpCalculatedValues[k, j] / (mWeights[k] * mWeights[k]);
                    s.beta[j] += delta * wt;
                }
            }
        }

        /// <summary>
        /// Augments the method.
        /// http://rosettacode.org/wiki/Gaussian_elimination#C.23
        /// </summary>
        /// <param name="a">The A. As in CA * delta params = beta</param>
        /// <param name="n">What value n is.</param>
        /// <param name="b">The b. As in CA * delta params = beta; receives the solution.</param>
        /// <returns>Always true.</returns>
        private bool AugmentMethod(double[,] a, int n, double[] b)
        {
            // Gauss-Jordan elimination on a copy of a, so the caller's matrix is left unchanged.
            // Only b is overwritten, with the solution.
            double t = 0.0d;

            // augmented matrix, x = b[]
            var x = new double[n, n + 1];
            for (int i = 0; i < n; ++i)
            {
                for (int j = 0; j < n; ++j)
                {
                    x[i, j] = a[i, j];
                }

                x[i, n] = b[i];
            }

            // column to n - 1
            for (int i = 0; i < n; ++i)
            {
                // find pivot row
                for (int j = i + 1; j < n; ++j)
                {
                    // Swaps whenever a lower row has a larger magnitude in column i, so row i ends
                    // up holding the largest pivot. A singular matrix gives infinities or NaN
                    // rather than an exception.
                    if (Math.Abs(x[j, i]) > Math.Abs(x[i, i]))
                    {
                        for (int k = 0; k < n + 1; ++k)
                        {
                            t = x[i, k];
                            x[i, k] = x[j, k];
                            x[j, k] = t;
                        }
                    }
                }

                // Scales the pivot row to a leading 1, then clears column i from every other row
                // above and below, so no back-substitution is needed.
                t = x[i, i];

                for (int j = 0; j < n + 1; j++)
                {
                    x[i, j] /= t;
                }

                for (int j = 0; j < n; j++)
                {
                    if (j != i)
                    {
                        t = x[j, i];
                        for (int k = 0; k < n + 1; k++)
                        {
                            x[j, k] -= t * x[i, k];
                        }
                    }
                }
            }

            // get the answers
            for (int i = 0; i < n; ++i)
            {
                // Column n now holds the solution. For 2x = 4 and y = 3 it reads 2 and 3.
                b[i] = x[i, n];
            }

            // The result is always true and carries no error status.
            return true;
        }
        #endregion
    }
}
