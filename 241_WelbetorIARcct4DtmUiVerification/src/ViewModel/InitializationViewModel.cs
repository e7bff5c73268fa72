using System.Collections.Generic;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Model;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel
{
    /// <summary>
    /// The main page of the verification: shows the last results of the standard check, the tube
    /// health check and the take reference, and starts each check, the trend and the report (the
    /// pages of <see cref="VerificationSteps"/>).
    /// </summary>
    public class InitializationViewModel : WizardPageBase
    {
        private ICommand startStandardCommand;
        private ICommand startTubeHealthCheckCommand;
        private ICommand startTakeReferenceCommand;
        private ICommand showTrendCommand;
        private ICommand generateReportCommand;

        public InitializationViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
        }

        public override string Name
        {
            get { return string.Empty; }
        }

        public override string Header
        {
            get { return string.Empty; }
        }

        private VFResult VfResult
        {
            get { return this.FunctionContext.VFResult; }
        }

        /// <summary>
        /// Results of the standard check, built fresh on each read.
        /// </summary>
        public List<VerificationDisplayResult> StandardResults
        {
            get
            {
                var results = new List<VerificationDisplayResult>();
                foreach (VerificationResult item in new[] { VfResult.DeviceFailureResult, VfResult.HardwareFailureResult, VfResult.SensorFailureResult, VfResult.ConfigurationResult })
                {
                    results.Add(new VerificationDisplayResult()
                    {
                        Name = item.Name,
                        Result = item.Result,
                        LastTime = GetDateTimeToString(item.Result, item.LastTime),
                    });
                }
                return results;
            }
        }

        /// <summary>
        /// Result of the take reference, built fresh on each read.
        /// </summary>
        public VerificationDisplayResult TakeReferenceResult
        {
            get
            {
                VerificationResult item = VfResult.TakeReferenceResult;
                return new VerificationDisplayResult()
                {
                    Name = item.Name,
                    Result = item.Result,
                    LastTime = GetDateTimeToString(item.Result, item.LastTime),
                };
            }
        }

        public ICommand StartStandardCommand
        {
            get { return startStandardCommand ?? (startStandardCommand = new RelayCommand(p => GoTo(VerificationSteps.Standard))); }
        }

        public ICommand StartTubeHealthCheckCommand
        {
            get { return startTubeHealthCheckCommand ?? (startTubeHealthCheckCommand = new RelayCommand(p => GoTo(VerificationSteps.TubeHealthCheck))); }
        }

        public ICommand StartTakeReferenceCommand
        {
            get { return startTakeReferenceCommand ?? (startTakeReferenceCommand = new RelayCommand(p => GoTo(VerificationSteps.TakeReference))); }
        }

        public ICommand ShowTrendCommand
        {
            get { return showTrendCommand ?? (showTrendCommand = new RelayCommand(p => GoTo(VerificationSteps.Trend))); }
        }

        public ICommand GenerateReportCommand
        {
            get { return generateReportCommand ?? (generateReportCommand = new RelayCommand(p => GoTo(VerificationSteps.GeneralReport))); }
        }

        /// <summary>
        /// Opens the page of the given step; the page ids are the VerificationSteps values.
        /// </summary>
        private void GoTo(VerificationSteps step)
        {
            (this.Wizard as Wizard).GoNext((int)step);
        }
    }
}
