using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Properties;



namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Model

{
    /// <summary>

    /// ReportTextModel is a model about the content

    /// of TTF report. all of the content is defined.

    /// </summary>

    public class ReportTextModelNew

    {

        #region private fields

        /// <summary>
        /// Every text is read from Resources once, while the instance is built, under the UI
        /// culture in effect then. A later culture change needs a new instance.
        /// </summary>
        private string deviceInfo = Resources.DeviceInfoOperationTime;

        private string header = Resources.Header;

        private string title = Resources.Title_RotamssTI_TotalHealthCheck;

        private string verifiReportSubTitle = Resources.SubTile_VerificationReport;

        private string tubeHealthCheckReportSubTitle = Resources.SubTile_TubeHealthCheckReport;

        private string integral = Resources.Integral;

        private string remote = Resources.Remote;

        private string verificationItem = Resources.VerificationItem;

        private string standardVerification = Resources.StandardVerification;

        private string additionalVerification = Resources.Additionalverification;

        private string result = Resources.Result;

        private string date = Resources.Date;

        /// <summary>
        /// The "verified by" text is kept under the name drawer and exposed as Drawer.
        /// </summary>
        private string drawer = Resources.Verified_by;

        private string signature = Resources.Signature;

        /// <summary>
        /// The labels for each result state are plain texts. Nothing in this class picks one for a
        /// given result.
        /// </summary>
        private string passed = Resources.Label_Result_Passed;

        private string failed = Resources.Label_Result_Failed;
        //warning, error, unknown
        private string warning = Resources.Label_Warning;

        private string error = Resources.Label_Error;

        private string unknown = Resources.Unknown;

        /// <summary>
        /// This holds the SuffixCode resource and is exposed as ModelSuffix.
        /// </summary>
        private string modelSuffix = Resources.SuffixCode;
        //comments
        private string comments = Resources.Comments;
       
        //Actual events
        private string actualEventsTitle = Resources.New_ActualEvent;
        //Last valid value
        private string lastValidValueTitle = Resources.New_LastValidValue;
        //Tube Health Check
        private string tubeHealthCheckTitle = Resources.Label_Enhanced_TubeHealthCheck;
        //Environmental Check Data
        private string environmentalCheckDataTitle = Resources.New_EnvironmentalCheckData;
        //Stiffness - Reference Data
        private string stiffnessReferenceData = Resources.Label_Stiffness_Reference_Data;
        //Stiffness - Data of Last Check
        private string stiffnessDataOfLastCheck = Resources.Label_Stiffness_Data_Of_Last_Check;
        //Stiffness - Data of Actual Check
        private string stiffnessDataOfActualCheck = Resources.Label_Stiffness_Data_Of_Actual_Check;
        //Sensor Constants
        private string sensorConstantsTitle = Resources.New_SensorConstants;
        //Legend;Check Results
        private string legendCheckResults = Resources.New_LegendCheckResults;
        //Passed - Verification test completed successfully. No errors were detected.
        private string passedDescription = Resources.New_PassedDescription;
        //Error - Verification test completed. One of more errors wehre detected.
        private string errorDescription = Resources.New_ErrorDescription;
        //Warning - Verification not completed-the transmitter did not respond in time.
        private string warnigDescription = Resources.New_WarnigDescription;
        //Unknown - Verification not completed-no userinput.
        private string unknownDescription = Resources.New_UnknownDescription;
        //Actual Verification Status
        private string actualVerificationStatus = Resources.New_ActualVerificationStatus;
        //Overall Device Status
        private string overallDeviceStatus = Resources.New_OverallDeviceStatus;
        //Date of last check
        private string dateOfLastCheck = Resources.New_DateOfLastCheck;
        //* TubeHealthCheck has encountered failure error. Please refer to Event record
        private string errorResultDescription = Resources.New_ErrorResultDescription;
        #endregion

        /// <summary>
        /// All properties are getter-only, so the report can read these texts but never change
        /// them. Binding to them can only be one-way.
        /// </summary>
        public string DeviceInfo
        {
            // Returns the DeviceInfoOperationTime resource text.
            get { return deviceInfo; }
        }

        public string Header
        {

            get { return header; }

        }

        public string Title

        {

            get { return title; }

        }

        public string VerifiReportSubTitle

        {

            get { return verifiReportSubTitle; }

        }

        public string TubeHealthCheckReportSubTitle
        {
            get { return tubeHealthCheckReportSubTitle; }
        }
        public string Integral

        {

            get { return integral; }

        }

        public string Remote

        {

            get { return remote; }

        }

        public string VerificationItem

        {

            get { return verificationItem; }

        }

        public string StandardVerification

        {

            get { return standardVerification; }

        }

        public string AdditionalVerification

        {

            get { return additionalVerification; }

        }

        public string Result

        {

            get { return result; }

        }

        public string Date

        {

            get { return date; }

        }

        /// <summary>
        /// Any binding by name must use Drawer, not the resource name Verified_by.
        /// </summary>
        public string Drawer

        {

            get { return drawer; }

        }

        public string Signature

        {

            get { return signature; }

        }

        public string Passed

        {

            get { return passed; }

        }

        public string Failed

        {

            get { return failed; }

        }

        public string Warning

        {

            get { return warning; }

        }

        public string Error

        {

            get { return error; }

        }

        //Unknown

        public string Unknown

        {

            get { return unknown; }

        }

        /// <summary>
        /// Exposes the SuffixCode resource under a different name, so bind to ModelSuffix.
        /// </summary>
        public string ModelSuffix

        {

            get { return modelSuffix; }

        }
        public string Comments

        {

            get { return comments; }

        }

        public string ActualEventsTitle
        {
            get { return actualEventsTitle; }
        }

        public string LastValidValueTitle
        {
            get { return lastValidValueTitle; }
        }

        public string TubeHealthCheckTitle
        {
            get { return tubeHealthCheckTitle; }
        }

        public string EnvironmentalCheckDataTitle
        {
            get { return environmentalCheckDataTitle; }
        }

        public string StiffnessReferenceData
        {
            get { return stiffnessReferenceData; }
        }

        public string StiffnessDataOfLastCheck
        {
            get { return stiffnessDataOfLastCheck; }
        }

        public string StiffnessDataOfActualCheck
        {
            get { return stiffnessDataOfActualCheck; }
        }

        public string SensorConstantsTitle
        {
            get { return sensorConstantsTitle; }
        }

        public string LegendCheckResults
        {
            get { return legendCheckResults; }
        }

        /// <summary>
        /// The four description texts below go with the legend title in LegendCheckResults. Each
        /// explains one result label.
        /// </summary>
        public string PassedDescription
        {
            get { return passedDescription; }
        }

        public string ErrorDescription
        {
            get { return errorDescription; }
        }

        /// <summary>
        /// The property name is spelled as it stands, and any binding by name must match it
        /// exactly.
        /// </summary>
        public string WarnigDescription
        {
            get { return warnigDescription; }
        }

        public string UnknownDescription
        {
            get { return unknownDescription; }
        }

        public string ActualVerificationStatus
        {
            get { return actualVerificationStatus; }
        }

        public string OverallDeviceStatus
        {
            get { return overallDeviceStatus; }
        }

        public string DateOfLastCheck
        {
            get { return dateOfLastCheck; }
        }

        /// <summary>
        /// This text starts with an asterisk, so it reads as a footnote to a marked result.
        /// </summary>
        public string ErrorResultDescription
        {
            get { return errorResultDescription; }
        }

    }

}
