/*
 * Final wizard page that shows the trend verification report and saves it. On entry it copies the
 * stored drawer and comments into a lazily created ReportViewModel. It then fills that same object
 * from VFResult.DeviceInfoItems and the TrendBitmap bytes. Both the Back action and refresh
 * requests write the drawer and comments back to VFResult.TrendReportInfo before calling
 * SaveToDataset. After that, Back returns to the first wizard page, while refresh rebuilds the
 * report on the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Windows;

using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Model;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Report;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    public class TuhcReportViewModel : WizardPageBase
    {
        public override string Name
        {
            get { return string.Empty; }
        }

        public override string Header
        {
            get { return string.Empty; }
        }

        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);

            // Drawer and comments are restored before UpdateReportData, so the rebuilt report
            // shows the saved text.
            ReportViewModel.Drawer = vfResult.TrendReportInfo.ReportDrawer;
            ReportViewModel.Comments = vfResult.TrendReportInfo.ReportComments;

            UpdateReportData();
        }

        private ReportViewModel reportViewModel = null;

        private byte[] trendBitmap = null;

        /// <summary>
        /// Back saves and leaves, Refresh saves and rebuilds, and any other id goes to the base
        /// class.
        /// </summary>
        public override void InvokeWizardAction(int actionId)
        {
            switch (actionId)
            {
                case (int)WizardActionId.Back:
                    OnBackButton();
                    break;

                case (int)WizardActionId.Refresh:
                    RefreshReport();
                    break;

                default:
                    base.InvokeWizardAction(actionId);
                    break;
            }
        }

        public TuhcReportViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            this.wizardActions = new List<WizardActionItem>();

            // Only a Back action is added here, placed on the left.
            wizardActions.Add(new WizardActionItem((int)WizardActionId.Back,
                Resources.Label_Back, Resources.Label_Back, true, true, ActionItemPostion.Left));
        }

        public ReportViewModel ReportViewModel
        {
            get
            {
                // Created on first access. The refresh handler is attached only here, and because
                // ConvertReportModel returns this same instance, the subscription stays in place.
                if (reportViewModel == null)
                {
                    reportViewModel = new ReportViewModel()
                    {
                        UICultureInfo = new CultureInfo(FunctionContext.CurrentCulture.LCID)
                    };

                    reportViewModel.RefreshRequestEvent += reportViewModel_RefreshRequestEvent;
                }
                return reportViewModel;
            }
            set
            {
                // Notification is raised on every assignment, including when UpdateReportData
                // assigns back the same instance.
                reportViewModel = value;
                RaisePropertyChanged("ReportViewModel");
            }
        }

        private void reportViewModel_RefreshRequestEvent(object sender, EventArgs e)
        {
            RefreshReport();
        }

        private VFResult vfResult
        {
            get { return FunctionContext.VFResult; }
        }

        #region TRendReportデータ

        public byte[] TrendBitmap
        {
            get { return trendBitmap; }
            set
            {
                trendBitmap = value;
            }
        }

        protected void OnDataSaveAction(bool result, string error)
        {
            // Runs as the SaveToDataset callback from OnBackButton.
            FunctionContext.EndBusy();

            if (!result)
            {
                FunctionContext.FrameUi.ShowMessageBox(Resources.VerificationReportGenerationError, Resources.Rotamass,
                    MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            EnableDisableButton(WizardActionId.Back, true);
            EnableDisableButton(WizardActionId.Refresh, true);
            RaiseFunctionChanged();

            // Returns to the first page whether or not the save succeeded.
            this.Wizard.GoBackTo(0);
        }

        private void OnBackButton()
        {
            // The current drawer and comments are copied into VFResult before saving, so the
            // dataset holds the edited text.
            vfResult.TrendReportInfo.ReportDrawer = ReportViewModel.DrawerValue;
            vfResult.TrendReportInfo.ReportComments = ReportViewModel.CommentsValue;

            // Both actions stay disabled until OnDataSaveAction enables them again.
            EnableDisableButton(WizardActionId.Back, false);
            EnableDisableButton(WizardActionId.Refresh, false);
            RaiseFunctionChanged();

            SaveToDataset(OnDataSaveAction);
        }

        protected void EnableDisableButton(WizardActionId actionId, bool enabled)
        {
            WizardActionItem actionItem = null;
            // Ids with no matching item are ignored; the constructor adds only Back.
            actionItem = wizardActions.Find(item => item.ID == (int)actionId);
            if (actionItem != null)
            {
                actionItem.Enabled = enabled;
            }
        }

        private void UpdateReportData()
        {
            // ConvertReportModel fills and returns the existing instance, so this assignment
            // mainly raises the change notification.
            ReportViewModel = ConvertReportModel();

        }

        public void RefreshReport()
        {
            vfResult.TrendReportInfo.ReportDrawer = ReportViewModel.DrawerValue;
            vfResult.TrendReportInfo.ReportComments = ReportViewModel.CommentsValue;

            FunctionContext.StartBusy();

            // The report is rebuilt whatever the save result. The rebuild is queued on
            // FunctionContext's dispatcher instead of running inside the save callback.
            SaveToDataset((r, error) =>
                {
                    FunctionContext.EndBusy();
                    var dispatcher = FunctionContext.Dispatcher;

                    dispatcher.BeginInvoke(new Action(() =>
                        {
                            Debug.WriteLine("ReportView -> RefreshReport");
                            UpdateReportData();
                            ReportViewModel.OnRefresh();
                        }));
                });
        }

        public Report.ReportViewModel ConvertReportModel()
        {
            // Works on the existing ReportViewModel instance rather than on a new one.
            Report.ReportViewModel obj = ReportViewModel;

            // Any exception, such as a null DeviceInfoItems or a missing entry, stops the
            // remaining assignments. Fields already set and earlier values stay, and the object is
            // still returned.
            try
            {
                if (vfResult.DeviceInfoItems.IsRemote)
                {
                    obj.VerificationDeviceType = VerificationDeviceType.Remote;
                }
                else
                {
                    obj.VerificationDeviceType = VerificationDeviceType.Integral;
                }

                obj.ModelSuffixCode = vfResult.DeviceInfoItems.ModelSuffixCode;

                // These four fields take a new label from the resources but keep the device's
                // value; the other fields keep the device's own name.
                obj.TransmitterSerialNumber = ConvertorDeviceInformationModelToVerificationItem(
                    new DeviceInformationModel(Resources.New_TransmitterSerialNumber,
                        vfResult.DeviceInfoItems.TransmitterSerialNumber.Value));

                obj.MainSoftwareRevision = ConvertorDeviceInformationModelToVerificationItem(
                    new DeviceInformationModel(Resources.New_MainSoftwareRevision,
                        vfResult.DeviceInfoItems.MainSoftwareRevision.Value));

                obj.IndicatiorSoftwareRevision = ConvertorDeviceInformationModelToVerificationItem(
                    vfResult.DeviceInfoItems.IndicatiorSoftwareRevision);

                obj.Tag = ConvertorDeviceInformationModelToVerificationItem(
                    vfResult.DeviceInfoItems.Tag);

                obj.Operationtime = ConvertorDeviceInformationModelToVerificationItem(
                    new DeviceInformationModel(Resources.New_OperationTime,
                        vfResult.DeviceInfoItems.Operationtime.Value));

                obj.SensorSerialNumber = ConvertorDeviceInformationModelToVerificationItem(
                    new DeviceInformationModel(Resources.New_SensorSerialNumber,
                        vfResult.DeviceInfoItems.SensorSerialNumber.Value));

                obj.SensorSoftwareRevision = ConvertorDeviceInformationModelToVerificationItem(
                    vfResult.DeviceInfoItems.SensorSoftwareRevision);

                obj.SK20 = ConvertorSensorConstantModelToVerificationItemNoTuhc(
                      vfResult.DeviceInfoItems.SK20);
                obj.KD = ConvertorSensorConstantModelToVerificationItemNoTuhc(
                      vfResult.DeviceInfoItems.KD);
                obj.Fl20 = ConvertorSensorConstantModelToVerificationItemNoTuhc(
                      vfResult.DeviceInfoItems.Fl20);

                // If TrendBitmap is still null, the report gets no image.
                obj.ReportImageItems.ImageSource = TrendBitmap;
            }
            catch
            {

            }
            return obj;
        }

        private VerificationItemNew ConvertorSensorConstantModelToVerificationItemNoTuhc(SensorConstantModel sensorConstantModel)
        {
            // Value and unit are joined with no separator; for example, 12 and "Hz" give "12Hz".
            // The value is formatted with the current culture.
            string value = String.Format("{0}{1}", sensorConstantModel.Value, sensorConstantModel.Unit);
            return new VerificationItemNew(sensorConstantModel.Name, value);
        }

        private VerificationItemNew ConvertorDeviceInformationModelToVerificationItem(DeviceInformationModel deviceInformationModel)
        {

            string value = deviceInformationModel.Value;

            // A value of exactly "R0.00.00" is shown as the no-display label instead; the
            // comparison is case-sensitive.
            if (String.Compare(value, "R0.00.00") == 0)
            {
                value = Resources.Label_no_display_available;
            }

            var item = new VerificationItemNew(deviceInformationModel.Name, value);

            return item;
        }

        #endregion
    }
}
