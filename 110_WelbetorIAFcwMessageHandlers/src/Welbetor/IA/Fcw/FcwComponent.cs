/*
 * Holds the calculations implementation obtained from AssemblyUtil.GetCalculationInstance at
 * construction; the public setter lets callers replace it afterwards.
 */
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Common.Utility;

namespace Welbetor.IA.Fcw
{
    public class FcwComponent
    {
        private IFcwCalculations fcwCalculations;

        public IFcwCalculations FcwCalculations
        {
            get
            {
                return fcwCalculations;
            }

            set
            {
                fcwCalculations = value;
            }
        }

        public FcwComponent()
        {
            FcwCalculations = AssemblyUtil.GetCalculationInstance();
        }
    }
}
