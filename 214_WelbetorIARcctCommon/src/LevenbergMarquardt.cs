namespace Welbetor.IA.Rcct.Common
{
    #region Structs

    /// <summary>
    /// A struct with array members: copying it copies the references, so the copies share the same
    /// arrays.
    /// </summary>
    public struct Solution
    {
        public double[] parameters { get; set; }
        public double[,] alpha { get; set; }
        public double[] beta { get; set; }
        public double chiSquaredError { get; set; }
        public double[] yCalculatedValues { get; set; }
        public double[,] dydpCalculatedValues { get; set; }
    }
    #endregion
    #region Interface
    /// <summary>
    /// https://en.wikipedia.org/wiki/Levenberg–Marquardt_algorithm
    /// This adjusts a damping factor during iterative fitting. Reset restores the starting state
    /// before a new solve.
    /// </summary>
    public interface ILambdaUpdate
    {
        void Reset();
        void Increase();
        void Decrease();
        double AlphaUpdate();
    }
    #endregion

    #region public class
    // https://en.wikipedia.org/wiki/Levenberg–Marquardt_algorithm
    /// <summary>
    /// Increases or decreases the damping factor lambda and derives the factor applied to the diagonal of alpha.
    /// </summary>
    public class LMLambdaUpdate : ILambdaUpdate
    {
        #region Private Fields

        /// <summary>
        /// The lambda
        /// </summary>
        private double lambda;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LMLambdaUpdate"/> class.
        /// </summary>
        public LMLambdaUpdate()
        {
            this.Reset();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void Reset()
        {
            // Starting damping is 0.001, which makes the first diagonal factor 1.001.
            this.lambda = 1e-3;
        }

        /// <summary>
        /// Increases this instance.
        /// </summary>
        public void Increase()
        {
            // Each rejected step multiplies lambda by 10 and each accepted one by 0.1. Three
            // rejections after Reset give lambda 1 and a factor of 2.
            this.lambda *= 10;
        }

        /// <summary>
        /// Decreases this instance.
        /// </summary>
        public void Decrease()
        {
            this.lambda *= .1;
        }

        /// <summary>
        /// Gets the factor applied to the diagonal of alpha.
        /// </summary>
        /// <returns>return alpha update</returns>
        public double AlphaUpdate()
        {
            return 1 + this.lambda;
        }
        #endregion
    }
    #endregion

}
