/*
 * Page factory for the tube health check wizard. CreatePage casts the requested id to
 * TubeHealthCheckSteps, builds the matching view model for Start, Executing, Finished or Canceled,
 * and initializes it with the wizard's Context before returning it. PageNames is created empty on
 * first use and never filled here, and FirstPage always returns 0.
 */
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.TubeHealthCheck;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.TubeHealthCheck
{
    /// <summary>
    ///
    /// </summary>
    public class TubeHealthCheckWizard : BaseVerificationWizard, IWizardPageProvider
    {
        List<string> pageNames = null;

        #region IWizardPageProvider

        /// <summary>
        /// CreatePage
        /// </summary>
        /// <param name="id"></param>
        /// <param name="wizard"></param>
        /// <returns></returns>
        public IWizardPage CreatePage(int id, Wizard wizard)
        {
            // The cast does not check the id. An id that matches no case leaves page null.
            TubeHealthCheckSteps step = (TubeHealthCheckSteps)id;

            IWizardPage page = null;
            switch (step)
            {
                case TubeHealthCheckSteps.Start:
                    page = new HealthCheckStartViewModel(wizard, id);
                    break;
                case TubeHealthCheckSteps.Executing:
                    page = new HealthCheckExecutingViewModel(wizard, id);
                    break;
                case TubeHealthCheckSteps.Finished:
                    page = new HealthCheckFinishedViewModel(wizard, id);
                    break;
                case TubeHealthCheckSteps.Canceled:
                    page = new HealthCheckCanceledViewModel(wizard, id);
                    break;
            }
            // A null page fails the "is" test, so an unmatched id returns null without calling
            // Initialize.
            if (page is WizardPageBase)
            {
                (page as WizardPageBase).Initialize(Context);
            }
            return page;
        }

        /// <summary>
        /// PageNames
        /// </summary>
        public IList<string> PageNames
        {
            get
            {
                // Created on first read, so callers never receive null. The list starts empty.
                if (this.pageNames == null)
                {
                    this.pageNames = new List<string>();
                }
                return this.pageNames;
            }
        }

        /// <summary>
        /// FirstPage
        /// </summary>
        public int FirstPage
        {
            // The wizard always starts at page id 0, which CreatePage casts to a
            // TubeHealthCheckSteps value.
            get { return 0; }
        }

        #endregion
    }
}
