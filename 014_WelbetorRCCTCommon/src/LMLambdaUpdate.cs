namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// Implementation of the 'lambda' value for lambda update strategy.
    /// </summary>
    public class LMLambdaUpdate : ILambdaUpdate
    {
        /// <summary>
        /// The damping value always moves by a factor of ten from its reset value of 0.001.
        /// </summary>
        private double lambda;

        /// <summary>
        /// Constructor for lambda update strategy.
        /// </summary>
        public LMLambdaUpdate()
        {
            Reset();
        }

        /// <summary>
        /// Resets lambda to its default value.
        /// </summary>
        public void Reset()
        {
            lambda = 0.001;
        }

        /// <summary>
        /// Increases lambda value.
        /// </summary>
        public void Increase()
        {
            // Increase moves 0.001 to 0.01. There is no upper bound, so repeated calls can reach
            // infinity.
            lambda *= 10;
        }

        /// <summary>
        /// Decreases lambda value.
        /// </summary>
        public void Decrease()
        {
            // Decrease moves 0.001 to 0.0001. There is no lower bound, so repeated calls approach
            // zero.
            lambda *= 0.1;
        }

        /// <summary>
        /// Gets the new value for alpha.
        /// </summary>
        /// <returns>New alpha value.</returns>
        public double AlphaUpdate()
        {
            // Example: at the reset value the result is 1.001, and after one Increase it is 1.01.
            return 1 + lambda;
        }
    }
}
