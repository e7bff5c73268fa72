/*
 * Supplies LM's diagonal multiplier and adjusts it after each step.
 */
namespace Welbetor.RCCT.Common
{
    public interface ILambdaUpdate
    {
        void Increase();
        void Decrease();
        double AlphaUpdate();
        void Reset();
    }
}
