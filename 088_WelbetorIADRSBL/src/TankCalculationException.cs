/*
 * Exception for tank calculations that carries an ErrorCode; its Message reads e.g. "Tank
 * Calculation Exception: OverRange", and OverRange has the value 2.
 */
using Welbetor.IA.DRS.BL.Resources;

namespace Welbetor.IA.DRS.BL
{
    public class TankCalculationException : System.Exception
    {
        public enum ErrorCode
        {
            InvalidParameter = 1,
            OverRange,
        }

        public ErrorCode Code { get; set; }

        public override string Message
        {
            get { return "Tank Calculation Exception: " + Code; }
        }
    }
}
