/*
 * A report page that fills a report view model from the device information in the function
 * context's verification result and writes the edited drawer and comment text back before saving
 * the dataset. On entry, OnNext copies the stored drawer and comments into the report model and
 * rebuilds it. A refresh, raised either as a wizard action or by the report's own refresh request,
 * writes the edits back, saves, and then rebuilds the report on the dispatcher. Back writes the
 * same fields and disables its buttons while the save runs. The save callback then re-enables them
 * and returns the wizard to page 0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Report;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    public class TuhcReportViewModel : WizardPageBase
    {
        private ReportViewModel reportViewModel;
        private byte[] trendBitmap;

        public override string Name
        {
            get
            {
                // Empty, so this page supplies no name text of its own; Header below does the
                // same.
                return string.Empty;
            }
        }

        public override string Header
        {
            get
            {
                return string.Empty;
            }
        }

        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);
            // The first access to ReportViewModel creates the model lazily, and the stored drawer
            // and comments are set before UpdateReportData rebuilds the remaining fields.
            ReportViewModel.Drawer = this.vfResult.TrendReportInfo.ReportDrawer;
            ReportViewModel.Comments = this.vfResult.TrendReportInfo.ReportComments;
            this.UpdateReportData();
        }

        public override void InvokeWizardAction(int actionId)
        {
            switch (actionId)
            {
                case (int)WizardActionId.Back:
                    this.OnBackButton();
                    break;
                case (int)WizardActionId.Refresh:
                    this.RefreshReport();
                    break;
                default:
                    base.InvokeWizardAction(actionId);
                    break;
            }
        }

        public TuhcReportViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // Only a Back item is listed, so EnableDisableButton finds no Refresh item and skips
            // it.
            this.wizardActions = new List<WizardActionItem>()
                                 {
                                     new WizardActionItem((int)WizardActionId.Back, 
                                     Resources.Label_Back, 
                                     Resources.Label_Back, 
                                     true, 
                                     true, 
                                     ActionItemPostion.Left)
                                 };
        }

        public ReportViewModel ReportViewModel
        {
            get
            {
                // Creates the model once, with a culture rebuilt from the current culture's LCID,
                // and subscribes the refresh handler only at creation. A model assigned through
                // the setter is not subscribed here.
                if (reportViewModel == null)
                {
                    reportViewModel = new ReportViewModel() { UICultureInfo = new CultureInfo(FunctionContext.CurrentCulture.LCID) };
                    reportViewModel.RefreshRequestEvent += new EventHandler(reportViewModel_RefreshRequestEvent);
                }
                return reportViewModel;
            }
            set
            {
                reportViewModel = value;
                RaisePropertyChanged("ReportViewModel");
            }
        }

        private void reportViewModel_RefreshRequestEvent(object sender, EventArgs e)
        {
            this.RefreshReport();
        }

        private Verification2.Model.VFResult vfResult
        {
            get
            {
                return this.FunctionContext.VFResult;
            }
        }

        /// <summary>
        /// Plain storage that ConvertReportModel copies into the report image. Setting it later has
        /// no visible effect until the next conversion.
        /// </summary>
        public byte[] TrendBitmap
        {
            get
            {
                return this.trendBitmap;
            }
            set
            {
                this.trendBitmap = value;
            }
        }

        /// <summary>
        /// Completion callback for the Back save. When result is false, an error box is shown
        /// first, but in both cases the buttons are re-enabled and the wizard returns to page 0.
        /// The error text is not used.
        /// </summary>
        protected void OnDataSaveAction(bool result, string error)
        {
            this.FunctionContext.EndBusy();
            if (!result)
            {
                this.FunctionContext.FrameUi.ShowMessageBox(Resources.VerificationReportGenerationError, Resources.Rotamass,
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
            this.EnableDisableButton(WizardActionId.Back, true);
            this.EnableDisableButton(WizardActionId.Refresh, true);
            this.RaiseFunctionChanged();

            this.Wizard.GoBackTo(0);
        }

        private void OnBackButton()
        {
            // The edited drawer and comments are copied into the stored result before the save
            // starts.
            this.vfResult.TrendReportInfo.ReportDrawer = this.ReportViewModel.DrawerValue;
            this.vfResult.TrendReportInfo.ReportComments = this.ReportViewModel.CommentsValue;
            // Both buttons stay disabled while the save is in flight, and OnDataSaveAction turns
            // them back on.
            this.EnableDisableButton(WizardActionId.Back, false);
            this.EnableDisableButton(WizardActionId.Refresh, false);
            this.RaiseFunctionChanged();
            this.SaveToDataset(OnDataSaveAction);
        }

        protected void EnableDisableButton(WizardActionId actionId, bool enabled)
        {
            // Looks the item up by its numeric ID; when no item matches, the call does nothing.
            WizardActionItem item = this.wizardActions.Find(it => it.ID == (int)actionId);
            if (item != null)
            {
                item.Enabled = enabled;
            }
        }

        private void UpdateReportData()
        {
            // ConvertReportModel fills and returns the same instance it reads from
            // ReportViewModel, so this assignment mainly raises PropertyChanged for the rebuilt
            // data.
            this.ReportViewModel = this.ConvertReportModel();
        }

        public void RefreshReport()
        {
            this.vfResult.TrendReportInfo.ReportDrawer = this.ReportViewModel.DrawerValue;
            this.vfResult.TrendReportInfo.ReportComments = this.ReportViewModel.CommentsValue;
            // Paired with EndBusy inside the save callback. The callback ignores the save result
            // and error, so the report is rebuilt even when the save fails.
            this.FunctionContext.StartBusy();
            this.SaveToDataset((r, error) =>
            {
                this.FunctionContext.EndBusy();
                // The rebuild and OnRefresh are posted to the dispatcher instead of running inside
                // the save callback.
                this.FunctionContext.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.UpdateReportData();
                    this.ReportViewModel.OnRefresh();
                }), null);
            });
        }

        public ReportViewModel ConvertReportModel()
        {
            // Fills the existing report model in place rather than creating a new one.
            ReportViewModel verificationReportViewModel = this.ReportViewModel;
            // The empty catch means any exception partway through returns the model with only the
            // fields set before the throw.
            try
            {
                // A remote device maps to type 1, and any other device maps to 0.
                if (this.vfResult.DeviceInfoItems.IsRemote)
                {
                    verificationReportViewModel.VerificationDeviceType = 1;
                }
                else
                {
                    verificationReportViewModel.VerificationDeviceType = 0;
                }
                verificationReportViewModel.ModelSuffixCode = this.vfResult.DeviceInfoItems.ModelSuffixCode;

                // Transmitter serial, main software revision, operation time and sensor serial are
                // rebuilt with a resource label as their name plus the stored Value. Indicator
                // revision, tag and sensor software revision keep their stored names.
                var deviceInformationModel = new DeviceInformationModel(
                    Resources.New_TransmitterSerialNumber,
                    this.vfResult.DeviceInfoItems.TransmitterSerialNumber.Value);
                verificationReportViewModel.TransmitterSerialNumber =
                    ConvertorDeviceInformationModelToVerificationItem(deviceInformationModel);

                var deviceInformationModel1 = new DeviceInformationModel(
                    Resources.New_MainSoftwareRevision,
                    this.vfResult.DeviceInfoItems.MainSoftwareRevision.Value);
                verificationReportViewModel.MainSoftwareRevision =
                    ConvertorDeviceInformationModelToVerificationItem(deviceInformationModel1);
              
                verificationReportViewModel.IndicatiorSoftwareRevision =
                        ConvertorDeviceInformationModelToVerificationItem(this.vfResult.DeviceInfoItems.IndicatiorSoftwareRevision);

                verificationReportViewModel.Tag =
                       ConvertorDeviceInformationModelToVerificationItem(this.vfResult.DeviceInfoItems.Tag);

                var deviceInformationModel3 = new DeviceInformationModel(
                        Resources.New_OperationTime,
                        this.vfResult.DeviceInfoItems.Operationtime.Value);
                verificationReportViewModel.Operationtime =
                    ConvertorDeviceInformationModelToVerificationItem(deviceInformationModel3);

                var deviceInformationModel4 = new DeviceInformationModel(
                    Resources.New_SensorSerialNumber, 
                    this.vfResult.DeviceInfoItems.SensorSerialNumber.Value);
                verificationReportViewModel.SensorSerialNumber =
                    ConvertorDeviceInformationModelToVerificationItem(deviceInformationModel4);

                verificationReportViewModel.SensorSoftwareRevision =
                    ConvertorDeviceInformationModelToVerificationItem(this.vfResult.DeviceInfoItems.SensorSoftwareRevision);

                // The three sensor constants are converted by joining value and unit without a
                // separator.
                verificationReportViewModel.SK20 = ConvertorSensorConstantModelToVerificationItemNoTuhc(
                    this.vfResult.DeviceInfoItems.SK20);
                verificationReportViewModel.KD = ConvertorSensorConstantModelToVerificationItemNoTuhc(
                    this.vfResult.DeviceInfoItems.KD);
                verificationReportViewModel.Fl20 = ConvertorSensorConstantModelToVerificationItemNoTuhc(
                    this.vfResult.DeviceInfoItems.Fl20);

                verificationReportViewModel.ReportImageItems.ImageSource = this.TrendBitmap;
            }
            catch
            {
            }
            return verificationReportViewModel;
        }

        private Verification3.Model.VerificationItemNew ConvertorSensorConstantModelToVerificationItemNoTuhc(SensorConstantModel sensorConstantModel)
        {
            // For example, a Value of 1.5 with a Unit of "kg" becomes "1.5kg". A null unit adds
            // nothing, because string.Format writes null arguments as empty text.
            string value = string.Format("{0}{1}", sensorConstantModel.Value, sensorConstantModel.Unit);

            return new Verification3.Model.VerificationItemNew(sensorConstantModel.Name, value);
        }

        private Verification3.Model.VerificationItemNew ConvertorDeviceInformationModelToVerificationItem(DeviceInformationModel deviceInformationModel)
        {
            string value = deviceInformationModel.Value;
            // Only the exact text "R0.00.00" is replaced with the no-display label, using
            // culture-sensitive, case-sensitive comparison. A null value compares unequal and is
            // passed through unchanged.
            if (string.Compare(value, "R0.00.00") == 0)
            {
                value = Resources.Label_no_display_available;
            }
            return new Verification3.Model.VerificationItemNew(deviceInformationModel.Name, value);
        }
    }
}
