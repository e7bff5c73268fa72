/*
 * Drives the report page of the wizard. When the page is entered, it takes
 * FunctionContext.ServiceOutputBackUp, which the result page stores, and puts its formatted text
 * and chart image path into the shared ReportViewModel. It also offers commands to go back and to
 * print through that model.
 */
using System.Linq;
using System.Windows;

using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;

using Welbetor.IA.AdvanceFunction.UI.DataTypes;

using Welbetor.IA.DPharpTI.Service.UI.Model;
using Welbetor.IA.DPharpTI.Service.UI.Utility;
using Welbetor.IA.DPharpTI.Service.UI.Views;
using Welbetor.IA.DPharpTI.Service.UI.Report;
using Welbetor.IA.DPharpTI.Service.UI.Report.ViewModel;
using Welbetor.IA.DPharpTI.Service.Datatypes;
using RES = Welbetor.IA.DPharpTI.Service.Resources.Resources;

using System.Windows.Input;

namespace Welbetor.IA.DPharpTI.Service.UI.ViewModel
{
    public class ServiceReportViewModel : ServiceBaseViewModel
    {
        private RelayCommand goBackCommand;
        /// <summary>
        /// Created once and kept for the life of the page, so each visit updates the same report
        /// models.
        /// </summary>
        private ReportViewModel reportViewModel = new ReportViewModel();
        private RelayCommand printpdfCommand;
        public override string Name
        {
            get { return ""; }
        }

        public ServiceReportViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {

        }

        public override void Initialize(ServiceFunctionContext context)
        {
            base.Initialize(context);
        }

        public override void OnNext(IWizardPage from)
        {
            // Content is rebuilt on each entry; with no backup output the report keeps whatever it
            // last showed.
            CreateOutput();
        }

        private void CreateOutput()
        {
            if (FunctionContext.ServiceOutputBackUp != null)
            {
                UpdateLogContent(FunctionContext.ServiceOutputBackUp);
            }
        }

        /// <summary>
        /// The text comes from the same output format and display-line factory as the result page's
        /// text. The chart path is the temporary image that the result page saved before navigating
        /// here.
        /// </summary>
        public void UpdateLogContent(ServiceOutput serviceOutput)
        {

            ServiceOutputCreater outputCreater = new ServiceOutputCreater(serviceOutput.Variables.OutputFormat, new OutputLineDisplayFactory(serviceOutput));
            this.ReportViewModel.ReportTextModel.LogContent = outputCreater.CreateOutput();
            this.ReportViewModel.ReportChartModel.LogChartImagePath = serviceOutput.ChartImagePath;
        }


        public ReportViewModel ReportViewModel
        {
            get { return this.reportViewModel; }
        }

        public ICommand GoBackCommand
        {
            get
            {
                return this.goBackCommand ?? (this.goBackCommand = new RelayCommand(p => this.OnGoBack(), p => this.OnCanGoBack()));
            }
        }

        private bool OnCanGoBack()
        {
            return true;
        }

        private void OnGoBack()
        {
            this.GoBack();
        }

        

        public ICommand PrintpdfCommand
        {
            get
            {
                // Created on first use and reused on every later get.
                return this.printpdfCommand ?? (this.printpdfCommand = new RelayCommand(p => this.OnPrint(), p => this.OnCanPrint()));
            }
        }

        private bool OnCanPrint()
        {
            return true;
        }

        /// <summary>
        /// Printing is left entirely to the ReportViewModel.
        /// </summary>
        private void OnPrint()
        {
            if (this.ReportViewModel != null)
            {
                this.ReportViewModel.OnPrint();
            }
        }
    }
}
