/*
 * Holds the data of a verification report and fetches it from the device layer. GetReportContent
 * sends a start-diagnosis request whose enhanced flag comes from IsEnhancedReportEnabled.
 * OnDiagnosisCompleted copies the returned model into lists and strings, or shows an error box
 * when the reply is missing, of another type, or has no model. UpdateReportModel then raises
 * OnUpdateModel, which the report view uses to rebind and refresh, and signals completion through
 * the base class. OnRefresh repeats that update on the UI thread without sending a new request.
 * The list properties create empty lists on first access, and the fill methods refill them in
 * place, so bound sources keep the same list objects.
 */
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification.Model;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification.ViewModel
{
    public class ReportViewModel : VerificationViewModelBase, IDisposable
    {
        #region Private Members

        private int verificationDeviceType;
        private int specUncertainty = 0;

        /// <summary>
        /// Zero means standard only. GetReportContent asks for enhanced data on any nonzero value,
        /// but OnDiagnosisCompleted fills enhanced results only for exactly 1. For example, a value
        /// of 2 sends the enhanced flag but leaves EnhancedVerification unfilled.
        /// </summary>
        private int isEnhancedReportEnabled = 0;
        private string overallResult;
        private string drawer;
        private string modelSuffixCode;
        private string overallResultEnhanced;
        private string overallResultStandard;
        private string comments;
        private string flowMeter;

        private ReportTextModel reportTextModel;
        private List<VerificationItem> deviceInfo = null;
        private List<SensorItem> sensorConstants = null;
        private List<VerificationItem> enhancedVerification = null;
        private List<VerificationItem> standardVerification = null;

        private DateTime doltStandard;
        private DateTime doltEnhanced;
        /// <summary>
        /// Null until ReportDate is first read or set; reportDateStr always holds its short date
        /// form, or null.
        /// </summary>
        private DateTime? reportDate;
        private string reportDateStr;

        #endregion

        #region Public Properties

        public string FlowMeter
        {
            get { return flowMeter; }
            set { flowMeter = value; }
        }
        /// <summary>
        /// Null until ReportDate is read or set, then the current culture's short date form of that
        /// value.
        /// </summary>
        public string ReportDateStr
        {
            get
            {
                return reportDateStr;
            }
        }

        /// <summary>
        /// The first read with no date stored sets the date to now and fills the string, without
        /// raising a change notification.
        /// </summary>
        public DateTime? ReportDate
        {
            get 
            { 
              if (!reportDate.HasValue)
              {
                  reportDate = System.DateTime.Now;
                  reportDateStr = reportDate.Value.ToShortDateString();
              }
              return reportDate;
            }
            set
            {
                // Keeps the chosen day but adds the current hour, minute and second. For example,
                // a day picked at midnight and set at 14:05:30 becomes that day at 14:05:30. A
                // null value clears the date.
                reportDate = value?.AddHours(System.DateTime.Now.Hour).AddMinutes(System.DateTime.Now.Minute).AddSeconds(System.DateTime.Now.Second);
                // The string follows the stored value and becomes null when the date is cleared.
                reportDateStr = reportDate?.ToShortDateString();
                OnPropertyChanged("ReportDate");
            }
        }

        public string Comments
        {
            get { return comments; }
            set
            {
                comments = value;
                this.OnPropertyChanged("Comments");
            }
        }

        /// <summary>
        /// Written only by FillStandardVerification; stays null until a reply carries standard
        /// results.
        /// </summary>
        public string OverallResultStandard
        {
            get { return overallResultStandard; }
        }

        /// <summary>
        /// Written only by FillEnhancedVerification, so it stays null unless enhanced results were
        /// filled.
        /// </summary>
        public string OverallResultEnhanced
        {
            get { return overallResultEnhanced; }
        }

        public DateTime DoltEnhanced
        {
            get { return doltEnhanced; }
            set { doltEnhanced = value; }
        }

        public DateTime DoltStandard
        {
            get { return doltStandard; }
            set { doltStandard = value; }
        }

        /// <summary>
        /// This and the three list properties below create their list on first access, so they
        /// never return null.
        /// </summary>
        public List<VerificationItem> StandardVerification
        {
            get
            {
                if (standardVerification == null)
                {
                    standardVerification = new List<VerificationItem>();
                }
                return standardVerification;
            }
        }

        public List<VerificationItem> EnhancedVerification
        {
            get
            {
                if (enhancedVerification == null)
                {
                    enhancedVerification = new List<VerificationItem>();
                }
                return enhancedVerification;
            }
        }

        public List<SensorItem> SensorConstants
        {
            get
            {
                if (sensorConstants == null)
                {
                    sensorConstants = new List<SensorItem>();
                }
                return sensorConstants;
            }
        }

        public List<VerificationItem> DeviceInfo
        {
            get
            {
                if (deviceInfo == null)
                {
                    deviceInfo = new List<VerificationItem>();
                }
                return deviceInfo;
            }
        }

        public int SpecUncertainty
        {
            get { return specUncertainty; }
            set { specUncertainty = value; }
        }

        public string OverallResult
        {
            get { return overallResult; }
            set { overallResult = value; }
        }

        public string Drawer
        {
            get { return drawer; }
            set
            {
                drawer = value;
                this.OnPropertyChanged("Drawer");
            }
        }

        public string ModelSuffixCode
        {
            get { return modelSuffixCode; }
            set { modelSuffixCode = value; }
        }

        /// <summary>
        /// Created empty on first access and never replaced, so the report view always binds the
        /// same instance.
        /// </summary>
        public ReportTextModel ReportTextModel
        {
            get
            {
                if (reportTextModel == null)
                {
                    reportTextModel = new ReportTextModel();
                }
                return reportTextModel;
            }
        }

        /// <summary>
        /// FillDeviceHeader sets this to 1 for a remote device and leaves it unchanged otherwise;
        /// the default is 0.
        /// </summary>
        public int VerificationDeviceType
        {
            get { return verificationDeviceType; }
            set { verificationDeviceType = value; }
        }

        public int IsEnhancedReportEnabled
        {
            get { return isEnhancedReportEnabled; }
            set 
            { 
                isEnhancedReportEnabled = value;
                this.OnPropertyChanged("IsEnhancedReportEnabled");
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised with this model by UpdateReportModel; the report view subscribes to it to rebind
        /// and refresh.
        /// </summary>
        public event UpdateModel OnUpdateModel;

        #endregion

        #region Constructors

        /// <summary>
        /// The base constructor throws ArgumentNullException when functionComponent is null.
        /// </summary>
        public ReportViewModel(IUserInterfaceFunctionComponent functionComponent)
            : base(functionComponent)
        {

        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The reply arrives in OnDiagnosisCompleted through the asynchronous messaging callback,
        /// not on the caller's thread.
        /// </summary>
        public void GetReportContent()
        {
            base.ProcessMessage(new StartDiagnosisDtmRequestMessage(this.invokeId, IsEnhancedReportEnabled == 0 ? false : true), this.OnDiagnosisCompleted);
        }

        /// <summary>
        /// The start event is raised through the delegate's BeginInvoke, off the calling thread.
        /// After it returns, the completion callback runs the update synchronously on the UI thread
        /// through the operation controller.
        /// </summary>
        public void OnRefresh()
        {
            Action act = () =>
            {
                base.HandleOnVerificationActionExecutionStarted(this, new VerificationActionExecutionEventArgs(VerificationState.ReportViewer));
            };
            act.BeginInvoke((asyncResult) =>
            {
                DtmOperation op = new DtmOperation("OnRefresh",
                (context) =>
                {
                    // Reading ReportDate sets it to now when it is unset, so the date string
                    // exists before the view refreshes.
                    if (this.ReportDate.HasValue)
                    {
                        this.ReportDate.Value.GetDateTimeFormats(CultureInfo.CurrentCulture);
                    }
                    this.UpdateReportModel();
                }, null, null);
                dtmOperation.Start(op,
                    DtmOperationExecutionType.Synchronous,
                    DtmOperationThreadType.Ui);
            }, null);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Success requires a StartDiagnosisDtmResponseMessage with a non-null Model. A null reply,
        /// which ProcessMessage passes on after a send failure, ends in the error box.
        /// </summary>
        private void OnDiagnosisCompleted(DtmResponseMessage responseMessage)
        {
            bool success = false; 
            if (responseMessage != null && responseMessage is StartDiagnosisDtmResponseMessage)
            {
                var startReportDiag = responseMessage as StartDiagnosisDtmResponseMessage;
                if (startReportDiag.Model != null)
                {
                    ReportModel reportModel = startReportDiag.Model;
                    this.FillDeviceHeader(reportModel.IsRemote, reportModel.ModelSuffixCode);
                    this.FillDeviceInfo(reportModel.DeviceInformationModel);
                    this.FillSensorConstants(reportModel.SensorConstantModel);
                    this.FillStandardVerification(reportModel.StandardVerificationModel);
                    // Enhanced data is taken only when the flag is exactly 1; any other value
                    // keeps the previous enhanced list.
                    if (IsEnhancedReportEnabled == 1)
                    {
                        this.FillEnhancedVerification(reportModel.EnhancedVerificationModel);
                    }
                    // The overall status is stored as its ToString text; the result of each
                    // individual item is stored the same way.
                    this.OverallResult = reportModel.OverallStatus.ToString();
                    this.FlowMeter = Resources.OverallResultFlowmeter;
                    this.UpdateReportModel();
                    success = true;
                }
            }
            if (!success)
            {
                this.frameUi.ShowMessageBox(Resources.VerificationReportGenerationError, Resources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Listeners of OnUpdateModel run first. The completion event is raised whether or not
        /// anyone subscribed.
        /// </summary>
        private void UpdateReportModel()
        {
            if (OnUpdateModel != null)
            {
                OnUpdateModel(this);
            }
            base.HandleOnVerificationActionExecutionCompleted(this, new VerificationActionExecutionEventArgs(VerificationState.ReportViewer));
        }

        /// <summary>
        /// Content is replaced only when the model, its result list and at least one item exist. An
        /// empty or missing result keeps the earlier items, overall result, date and uncertainty.
        /// </summary>
        private void FillEnhancedVerification(EnhancedVerificationModel enhancedVerificationModel)
        {
            if (enhancedVerificationModel != null && enhancedVerificationModel.Result != null && enhancedVerificationModel.Result.Count > 0)
            {
                this.EnhancedVerification.Clear();
                enhancedVerificationModel.Result.ForEach((item) =>
                {
                    this.EnhancedVerification.Add(new VerificationItem(item.Name, item.Result.ToString()));
                });
                this.overallResultEnhanced = enhancedVerificationModel.OverallResult.ToString();
                // When the reply has no last-test date, the date from an earlier fill, or the
                // default DateTime, stays in place.
                if (enhancedVerificationModel.DateOfLastTest != null)
                {
                    this.DoltEnhanced = enhancedVerificationModel.DateOfLastTest.Value;
                }
                this.SpecUncertainty = enhancedVerificationModel.SpecUncertaintyLimit;
            }
        }

        /// <summary>
        /// No branch resets the device type for a local device, so a value of 1 from an earlier
        /// remote fill remains.
        /// </summary>
        private void FillDeviceHeader(bool isRemote, string suffixCode)
        {
            if (isRemote)
            {
                this.VerificationDeviceType = 1;
            }
            this.ModelSuffixCode = suffixCode;
        }

        /// <summary>
        /// A null or empty list keeps the earlier device rows; otherwise the same list is cleared
        /// and refilled in order.
        /// </summary>
        private void FillDeviceInfo(List<DeviceInformationModel> devInfo)
        {
            if (devInfo != null && devInfo.Count > 0)
            {
                this.DeviceInfo.Clear();
                devInfo.ForEach(item =>
                {
                    VerificationItem viewItem = new VerificationItem(item.Name, item.Value);
                    this.DeviceInfo.Add(viewItem);
                });
            }
        }

        /// <summary>
        /// Same refill rule as FillDeviceInfo, with each row carrying the constant's name, value
        /// and unit.
        /// </summary>
        private void FillSensorConstants(List<SensorConstantModel> constants)
        {
            if (constants != null && constants.Count > 0)
            {
                this.SensorConstants.Clear();
                constants.ForEach(constant =>
                {
                    SensorItem item = new SensorItem(constant.Name, constant.Value, constant.Unit);
                    this.SensorConstants.Add(item);
                });
            }
        }

        /// <summary>
        /// The same guard as FillEnhancedVerification applies; an empty or missing result keeps the
        /// earlier rows, overall result and date.
        /// </summary>
        private void FillStandardVerification(StandardVerificationModel standardVerificationModel)
        {
            if (standardVerificationModel != null && standardVerificationModel.Result  != null && standardVerificationModel.Result.Count > 0)
            {
                this.StandardVerification.Clear();
                standardVerificationModel.Result.ForEach((item) =>
                {
                    this.StandardVerification.Add(new VerificationItem(item.Name, item.Result.ToString()));
                });
                this.overallResultStandard = standardVerificationModel.OverallResult.ToString();
                if (standardVerificationModel.DateOfLastTest != null)
                {
                    this.DoltStandard = standardVerificationModel.DateOfLastTest.Value;
                }
            }
        }
        #endregion

        /// <summary>
        /// Supplies the abstract event that the base class requires.
        /// </summary>
        public override event MoveToNext OnMoveToNextState;

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }
}
