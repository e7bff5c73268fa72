/*
 * Holds the calculations object the handlers work with; the constructor fills it from
 * AssemblyUtil.GetCalculationsInstance2, and the setter can replace it at any time.
 */
using Welbetor.IA.Fcw;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Common.Utility;

namespace Welbetor.IA.ExpandFcw
{
    public class ExpandFcwComponent
    {
        private IFcwCalculations fcwCalculations;
        public IFcwCalculations FcwCalculations 
        {
            get
            {
                return this.fcwCalculations;
            }
            set
            {
                this.fcwCalculations = value;
            }
        }

        public ExpandFcwComponent()
        {
            // Each new component asks AssemblyUtil for an instance.
            this.fcwCalculations = AssemblyUtil.GetCalculationsInstance2();
        }
    }
}
