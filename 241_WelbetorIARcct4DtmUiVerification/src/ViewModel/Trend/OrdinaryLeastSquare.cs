namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Least squares fit of y = slope * x + intercept. The results stay valid until the next call
    /// to Calculate.
    /// </summary>
    internal class OrdinaryLeastSquare
    {
        private double slope;
        private double intercept;

        /// <summary>
        /// Calculate trend line by using ordinary least square.
        /// </summary>
        /// <param name="values">Original points, requires ascending sort.</param>
        /// <returns>True for calculate successfully, otherwise return false.</returns>
        public bool Calculate(IList<KeyValuePair<double, double>> values)
        {
            if (values == null || values.Count() < 2 || values.All(v => v.Key == values[0].Key))
            {
                return false;
            }

            double xx = 0;
            double xy = 0;
            double x1 = 0;
            double y1 = 0;
            int n = values.Count();

            foreach (KeyValuePair<double, double> value in values)
            {
                xx = xx + value.Key * value.Key;
                // Despite the names, xy holds the sum of y and y1 holds the sum of x times y.
                xy = xy + value.Value;
                x1 = x1 + value.Key;
                y1 = y1 + value.Key * value.Value;
            }

            // For example, for points (1,1), (2,3), (3,5): slope = (22*3 - 6*9) / (14*3 - 36) = 2,
            // and intercept = (14*9 - 6*22) / 6 = -1.
            this.slope = (y1 * n - x1 * xy) / (xx * n - x1 * x1);
            this.intercept = (xx * xy - x1 * y1) / (xx * n - x1 * x1);

            return true;
        }

        /// <summary>
        /// Get trend line value y by given x value.
        /// </summary>
        /// <param name="x">Value for x.</param>
        /// <returns>Value for y.</returns>
        public double GetY(double x)
        {
            return (this.slope * x) + this.intercept;
        }

        /// <summary>
        /// Get trend line value x by given y value.
        /// </summary>
        /// <param name="y">Value for y.</param>
        /// <returns>Value for x.</returns>
        public double GetX(double y)
        {
            // A zero slope makes this an infinite or NaN result.
            return (y - this.intercept) / this.slope;
        }
    }
}
