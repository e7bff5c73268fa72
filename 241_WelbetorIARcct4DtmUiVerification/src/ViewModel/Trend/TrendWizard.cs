/*
 * Supplies the pages of a trend wizard by turning a page id into one of three view models. The
 * trend page and the report-graph page share the one TrendSetting instance held here. The graph
 * page also gets TrendDataProvider, and the report page gets the TrendBitmap bytes when it is
 * created. Each created page that derives from WizardPageBase is initialized with Context before
 * it is returned.
 */
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.Navigation;
using System.Drawing.Imaging;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    public class TrendWizard : BaseVerificationWizard, IWizardPageProvider
    {
        private byte[] trendBitmapBytes = null;
        public byte[] TrendBitmap
        {
            get { return trendBitmapBytes; }
            set { trendBitmapBytes = value; }
        }
        public ITrendDataProvider TrendDataProvider { get; set; }
        private TrendSetting trendSetting = new TrendSetting();

        /// <summary>
        /// TrendSetting
        /// </summary>
        public TrendSetting TrendSetting
        {
            get { return trendSetting; }
        }

        /// <summary>
        /// <see cref="IWizardPageProvider.CreatePage"/>
        /// </summary>
        public IWizardPage CreatePage(int id, Wizard wizard)
        {
            // The id is cast straight to TrendSteps. An id that matches none of the three cases
            // leaves vm null, and null is returned.
            TrendSteps pageType = (TrendSteps)id;
            IWizardPage vm = null;
            switch (pageType)
            {
                case TrendSteps.Trend:
                    vm = new TuhcTrendViewModel(wizard, id, this.TrendSetting);
                    break;
                case TrendSteps.ReportGraph:
                    vm = new TuhcReportGraphViewModel(wizard, id, TrendDataProvider, this.TrendSetting);
                    break;
                case TrendSteps.Report:
                    // The bitmap reference is taken when the page is created, so assigning
                    // TrendBitmap afterwards does not reach a report page that already exists.
                    vm = new TuhcReportViewModel(wizard, id) { TrendBitmap = TrendBitmap };
                    break;
            }
            if (vm is WizardPageBase)
                (vm as WizardPageBase).Initialize(Context);

            return vm;
        }

        private List<string> pageNames;

        /// <summary>
        /// <see cref="IWizardPageProvider.PageNames"/>
        /// </summary>
        public IList<string> PageNames
        {
            get
            {
                // The list is created empty on first access and then reused, so callers always get
                // the same list and anything they add stays in it.
                if (pageNames == null)
                {
                    pageNames = new List<string>();
                }
                return pageNames;
            }
        }

        /// <summary>
        /// <see cref="IWizardPageProvider.FirstPage"/>
        /// </summary>
        public int FirstPage
        {
            get { return (int)0; }
        }
    }
}
