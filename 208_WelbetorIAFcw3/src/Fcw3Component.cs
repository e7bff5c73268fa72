/*
 * Holds the calculations object that Fcw3HandlerManager hands to every handler creator, filled
 * once at construction from AssemblyUtil.GetCalculationsInstance.
 */
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw3.Common;

namespace Welbetor.IA.Fcw3
{
    public class Fcw3Component
    {
        private IFcwCalculations fcwCalculations;
        public IFcwCalculations FcwCalculations
        {
            get { return fcwCalculations; }
            set { fcwCalculations = value; }
        }

        public Fcw3Component()
        {
            fcwCalculations = AssemblyUtil.GetCalculationsInstance();
        }
    }
}
