/*
 * Acts as the page provider for the service wizard. It names the pages, starts at the Start page,
 * and builds a page view model for an ID. Each page it creates is initialized at once with this
 * wizard's Context, so all pages share one function context and its variables. Each CreatePage
 * call builds a new view model instance.
 */
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.DPharpTI.Service.UI.ViewModel
{
    public class ServiceWizard : BaseServiceWizard, IWizardPageProvider
    {
        /// <summary>
        /// 最初のページ
        /// </summary>
        public int FirstPage
        {
            get
            {
                return (int)ServicePages.Start;
            }
        }

        List<string> pageNames;
        /// <summary>
        /// ページ名
        /// </summary>
        public IList<string> PageNames
        {
            get
            {
                if (pageNames == null)
                {
                    // The list is built once and kept. The same instance is returned on every
                    // call.
                    pageNames = new List<string>() { "Start", "Uploading", "Result", "Report" };
                }
                return pageNames;
            }
        }
        /// <summary>
        /// ページを作る
        /// </summary>
        /// <param name="id"></param>
        /// <param name="wizard"></param>
        /// <returns></returns>
        public IWizardPage CreatePage(int id, Wizard wizard)
        {
            ServicePages pageid = (ServicePages)id;
            IWizardPage ret = null;
            // An ID outside the four known pages reaches the default branch and returns null.
            switch (pageid)
            {
                case ServicePages.Start:
                    ret = new ServiceStartViewModel(wizard, id);
                    break;
                case ServicePages.Uploading:
                    ret = new ServiceUploadingViewModel(wizard, id);
                    break;
                case ServicePages.Result:
                    ret = new ServiceResultViewModel(wizard, id);
                    break;
                case ServicePages.Report:
                    ret = new ServiceReportViewModel(wizard, id);
                    break;
                default:
                    break;
            }
            // The null from an unknown ID fails this type test, so it is returned without being
            // initialized.
            if (ret is ServiceBaseViewModel)
            {
                (ret as ServiceBaseViewModel).Initialize(this.Context);
            }

            return ret;
        }
    }
}
