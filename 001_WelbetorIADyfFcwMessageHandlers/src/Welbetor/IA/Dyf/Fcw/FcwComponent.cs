/*
 * Holds the calculations instance obtained from AssemblyUtil at construction; FcwHandlerManager
 * reads it once and shares it with every handler it builds.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Common.Utility;

namespace Welbetor.IA.Dyf.Fcw
{
    public class FcwComponent
    {
        private IFcwCalculations fcwCalculations;

        public IFcwCalculations FcwCalculations
        {
            get { return fcwCalculations; }
            set { fcwCalculations = value; }
        }

        public FcwComponent()
        {
            this.fcwCalculations = AssemblyUtil.GetCalculationInstance();
        }
    }
}
