/*
 * One LM candidate. Because it is a struct of array references, copying it shares the arrays
 * instead of duplicating them.
 */
namespace Welbetor.RCCT.Common
{
    public struct Solution
    {
        public double[] parameters;
        public double[,] alpha;
        public double[] beta;
        public double chiSquaredError;
        public double[] yCalculatedValues;
        public double[,] dydpCalculatedValues;
    }
}
