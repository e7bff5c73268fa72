/*
 * Drives the wizard page that edits a table of Reynolds numbers and matching coefficients for the
 * chosen primary device. InitViewModel asks the data proxy for the stored setup info, and
 * OnInitViewModelCompleted then fails, skips the page, or fills the table. When it fills the table
 * it also sets the point count, which enables that many rows. The point count text, validated to
 * the range 2 through 20, controls which rows are enabled whenever it is set. ProcessData checks
 * the page and every row, copies the enabled rows back into the setup info and sends it for
 * saving. Import and Export move the table through a comma separated text file whose first line
 * carries a marker and the point count.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Welbetor.IA.ExpandFcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Calculations.Datatypes.Expand;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Actions;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.Resource.Properties;
using Welbetor.IA.Fcw.UI.Common.Attributes;
using Welbetor.IA.Fcw.UI.Common.Utility;
using System.IO;
using System.ComponentModel;
using System.Text;

namespace Welbetor.IA.ExpandFcw.UI.FlowCoefficientAndDischargeCoefficientSetup
{
    /// <summary>
    /// class of Flow Coefficient And Discharge Coefficient Set up
    /// </summary>
    public class FlowCoefficientDischargeCoefficientVM : FcwWizardContext, IDataErrorInfo
    {

        #region Fields

        private readonly List<FcwApplicationSpecificActionItem> customActions;

        private readonly List<FcwStandardActionItem> standardActions;

        private string primaryDeviceAndDescription;

        /// <summary>
        /// Set from the load reply and reused by StoreValues, so ProcessData needs a completed load
        /// before it runs.
        /// </summary>
        private FlowCoefficientSetupInfo flowCoefficientSetupInfo;

        private ICommand import;

        private ICommand export;

        private string numberOfPlots;

        private CoefficientTableVM coefficientTableViewModel;

        #endregion Fields

        #region Ctor

        public FlowCoefficientDischargeCoefficientVM()
        {
            customActions = new List<FcwApplicationSpecificActionItem>();
            standardActions = new List<FcwStandardActionItem>();
        }

        #endregion Ctor

        #region Properties

        [Validate("NumberOfPlots")]
        public string NumberOfPlots
        {
            get
            {
                return numberOfPlots;
            }

            set
            {
                numberOfPlots = value;
                // Rows are enabled from the new text before the change notice; text that is not a
                // whole number makes Convert.ToInt32 throw here.
                OnNumberOfPointsChanged();
                OnPropertyChanged("NumberOfPlots");
            }
        }

        /// <summary>
        /// Gets or sets the Header string
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        /// Gets or sets the Primary Device and Description string
        /// </summary>
        public string PrimaryDeviceAndDescription
        {
            get
            {
                return primaryDeviceAndDescription;
            }

            set
            {
                primaryDeviceAndDescription = value;
                OnPropertyChanged("PrimaryDeviceAndDescription");
            }
        }

        #endregion Properties

        #region Commands

        public ICommand Import
        {
            get
            {
                // Any exception raised while importing, such as a line with fewer than three
                // fields or a point count that is not an integer, ends in the invalid-file
                // message.
                return import ?? (import = new RelayCommand(param =>
                {
                    try
                    {
                        ImportPlotData();
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(Errors.ImportInvalidFileError, Resources.Error);
                    }
                }));
            }
        }

        public ICommand Export
        {
            get
            {
                // Unlike Import, errors raised while writing the file are not caught here.
                return export ?? (export = new RelayCommand(param => ExportPlotData()));
            }
        }

        #endregion Commands

        #region IsValid

        [Validate("CoefficientTableViewModel")]
        public CoefficientTableVM CoefficientTableViewModel
        {
            get
            {
                // Created lazily on first use with the Header and culture known at that moment;
                // OnInitViewModelCompleted sets Header on it again once the header is chosen.
                return coefficientTableViewModel ?? (coefficientTableViewModel = new CoefficientTableVM(Header, Context.CultureID));
            }

            set
            {
                coefficientTableViewModel = value;
                OnPropertyChanged("CoefficientTableViewModel");
            }
        }

        #endregion IsValid

        #region Public Overrides

        protected override void ProcessData()
        {
            // IsValid runs this page's own validation; a failed check reports an error result and
            // sends nothing.
            if (!IsValid)
            {
                OnSaveCompleted_Handler(new Result { HasError = true });
                return;
            }

            // When this data view appears, by pressing the display screen switching button continuously, when validating other data views, discontinue the validation of this data view if an error is detected.
            var tmpNode = CoefficientTableViewModel.CoefficientComponent.Any(item => !item.IsValid);
            if (tmpNode)
            {
                OnSaveCompleted_Handler(new Result { HasError = true });
                return;
            }

            // StoreValues must run first so the request carries the table as currently shown.
            StoreValues();
            var requestMessage = new List<FcwRequestMessage> { new SetFlowCoefficientSetupInfoRequestMessage(flowCoefficientSetupInfo) };
            Context.UiDataAccessProxyAgent.ProcessMessage(requestMessage, responses2 =>
            {
                // Only the save's own reply counts as success; anything else is a failed save.
                if (responses2 != null && responses2.Count > 0 && responses2[0] is SetFlowCoefficientSetupInfoResponseMessage)
                {
                    OnSaveCompleted_Handler(new Result());
                }
                else
                {
                    OnSaveCompleted_Handler(new Result { HasError = true });
                }
            });
        }

        protected override IEnumerable<FcwApplicationSpecificActionItem> GetCustomActions()
        {
            return customActions;
        }

        protected override IEnumerable<FcwStandardActionItem> GetStandardActions()
        {
            return standardActions;
        }

        protected override void InitViewModel()
        {
            var requestMessages = new List<FcwRequestMessage>
            {
                new GetFlowCoefficientSetupInfoRequestMessage()
            };

            // The reply is passed to OnInitViewModelCompleted, which reports how the wizard should
            // continue.
            this.Context.UiDataAccessProxyAgent.ProcessMessage(requestMessages, this.OnInitViewModelCompleted);
        }

        protected override string GetImageSource()
        {
            return "FluidTypeSetup.png";
        }

        #endregion Public Overrides

        #region IDataErrorInfo
        public string Error { get; private set; }

        public string this[string propertyName]
        {
            get { return PerformValidation(propertyName); }
        }

        #region Private
        /// <summary>Performs the validation.</summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns> The error </returns>
        private string PerformValidation(string propertyName)
        {
            // Returns an empty string when the value is valid or the name is unknown, and never
            // sets the Error property.
            string error = string.Empty;
            switch (propertyName)
            {
                case "NumberOfPlots":
                    if (string.IsNullOrEmpty(NumberOfPlots))
                    {
                        error = ResourceUtil.GetResource(typeof(Errors), "ValueIsNull", Context.CultureID) as string;
                    }
                    else
                    {
                        int iValue;
                        // Parsing as Int32 screens out text that is not a whole number that fits;
                        // the range check after it uses the parsed value.
                        if (!int.TryParse(NumberOfPlots, NumberStyles.Integer, CultureInfo.CurrentCulture, out iValue))
                        {
                            error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", Context.CultureID) as string;
                        }
                        else if (iValue > 20 || iValue < 2)
                        {
                            // The accepted range is 2 to 20 inclusive, matching the 20 table rows;
                            // for example "1" and "21" both give the out-of-range message.
                            error = ResourceUtil.GetResource(typeof(Errors), "OutofRange", Context.CultureID) as string;
                        }
                    }

                    break;
            }

            return error;
        }
        #endregion Private
        public bool IsValid
        {
            get { return DataErrorInfoValidationUtil.Validate(this).IsValid; }
        }
        #endregion IDataErrorInfo
        #region Private Methods

        /// <summary>
        /// Done when call the method GetDescription, Values will get and update the values from DB.
        /// </summary>
        /// <param name="responses">Responses from datamodel</param>
        private void OnInitViewModelCompleted(List<FcwResponseMessage> responses)
        {
            // An empty or missing reply fails initialisation; a reply of another type or one
            // without setup info fails too.
            if (responses != null && responses.Count > 0)
            {
                var resFlowCoefficientSetupInfo = responses[0] as GetFlowCoefficientSetupInfoResponseMessage;
                if( resFlowCoefficientSetupInfo?.FlowCoefficientSetupInfo == null )
                {
                    OnInitializeCompleted_Handler(WizardResultCode.Failed);
                    return;
                }

                flowCoefficientSetupInfo = resFlowCoefficientSetupInfo.FlowCoefficientSetupInfo;

                // Any option value other than 2 skips this page rather than failing it.
                if (flowCoefficientSetupInfo.UI_DisCoeffOption != 2L)
                {//if Fixed value option
                    OnInitializeCompleted_Handler(WizardResultCode.Skip);
                    return;
                }

                string peName = flowCoefficientSetupInfo.UI_PEName;
                // Only this one name loses its bracketed standard suffix for display; other names
                // are shown unchanged.
                if( peName == "Calibrated Cone meters [ISO 5167-5]" )
                {
                    peName = "Calibrated Cone meters";
                }

                PrimaryDeviceAndDescription = peName;

                // Both listed device types get the flow coefficient header; every other type gets
                // the discharge coefficient header.
                if( flowCoefficientSetupInfo.UI_PEType == (int)ExpandFcw.Datatypes.PrimaryDeviceAndPipeSetup.PrimaryDeviceType.UserDefinedMode2 || flowCoefficientSetupInfo.UI_PEType == (int)ExpandFcw.Datatypes.PrimaryDeviceAndPipeSetup.PrimaryDeviceType.PitotTube )
                {
                    Header = Resources.FlowCoe;
                }
                else
                {
                    Header = Resources.DischargeCoefficient;
                }

                CoefficientTableViewModel.Header = Header;
                // The row loop below indexes CoefficientComponent right after this assignment, so
                // it relies on the table supplying rows again once it is given null.
                CoefficientTableViewModel.CoefficientComponent = null;

                // Number of points range is from 2 to 20
                NumberOfPlots = flowCoefficientSetupInfo.UI_TableNumOfPoints.ToString(CultureInfo.CurrentCulture);

                // The point count is set before the values so the rows are already enabled when
                // their values are validated; the loop relies on both stored lists holding at
                // least that many entries.
                for( int i = 0; i < flowCoefficientSetupInfo.UI_TableNumOfPoints; i++ )
                {
                    CoefficientTableViewModel.CoefficientComponent[i].ReynoldsNumber = flowCoefficientSetupInfo.ReynoldsNumberList[i].ToString( CultureInfo.CurrentCulture );
                    CoefficientTableViewModel.CoefficientComponent[i].Coefficient = flowCoefficientSetupInfo.CoefficientList[i].ToString( CultureInfo.CurrentCulture );
                }

                OnInitializeCompleted_Handler(WizardResultCode.Next);
            }
            else
            {
                OnInitializeCompleted_Handler(WizardResultCode.Failed);
            }
        }

        #region Set Default enabled

        /// <summary>
        /// Called when [number of points changed].
        /// </summary>
        private void OnNumberOfPointsChanged()
        {
            if (CoefficientTableViewModel != null)
            {
                // Always walks 20 rows, so the table must hold at least 20; with a count of 5,
                // rows 0 to 4 are enabled and rows 5 to 19 disabled.
                for (int i = 0; i < 20; ++i)
                {
                    CoefficientTableViewModel.CoefficientComponent[i].IsEnabled = i < Convert.ToInt32(NumberOfPlots, CultureInfo.CurrentCulture);
                }
            }
        }
        #endregion Set Default enabled

        #region Export

        /// <summary>
        /// Export(output) the Plot Data in the .csv or .tsv file
        /// </summary>
        private void ExportPlotData()
        {
            // Export returns quietly when the page or any row is invalid, without opening the
            // dialog.
            if (!IsValid)
            {
                return;
            }

            // When the user presses the export button, even if there are multiple invalid IP in Coefficient after the verification of other data views, the error message should not be displayed.
            var tmpNode = CoefficientTableViewModel.CoefficientComponent.Any(item => !item.IsValid);
            if (tmpNode)
            {
                return;
            }

            var saveFileDialog = new SaveFileDialog { FileName = string.Empty, AddExtension = false, Filter = "CSV File(*.CSV) | *.CSV | TSV File(*.TSV) | *.TSV", DefaultExt = ".CSV" };
            var dialogOk = saveFileDialog.ShowDialog();
            // A cancelled or closed dialog writes nothing.
            if (dialogOk != true)
            {
                return;
            }

            var fileName = saveFileDialog.FileName;

            // pass the data to the file
            var export = new StringBuilder();
            // ImportPlotData reads the third field of this line back as the point count and checks
            // the first field as the marker.
            var firstLine = "FlowNaviR2.02" + "," + "Number of points" + "," + NumberOfPlots;
            export.AppendLine(firstLine);
            export.AppendLine("#" + "," + "Renolds Number" + ", " + "Coefficient");
            // Only the enabled rows, the first NumberOfPlots of them, are written.
            for (int i = 0; i < Convert.ToInt32(NumberOfPlots, CultureInfo.CurrentCulture); ++i)
            {
                var data = CoefficientTableViewModel.CoefficientComponent[i];
                var first = data.Number.ToString(CultureInfo.CurrentCulture);
                // Values are read in the current culture and written in the invariant culture with
                // round-trip format, so a value typed as 1234,5 under a comma-decimal culture is
                // written as 1234.5.
                var second = Convert.ToDouble(data.ReynoldsNumber, CultureInfo.CurrentCulture).ToString("R", CultureInfo.InvariantCulture);
                var third = Convert.ToDouble(data.Coefficient, CultureInfo.CurrentCulture).ToString("R", CultureInfo.InvariantCulture);

                // Fields are joined with commas even when the TSV filter is chosen, and the values
                // are written in the invariant culture.
                string newData = string.Format(CultureInfo.CurrentCulture, "{0},{1},{2}", first, second, third);
                export.AppendLine(newData);
            }

            // An existing file of the same name is overwritten.
            File.WriteAllText(fileName, export.ToString());
        }
        #endregion Export

        #region import
        /// <summary>
        /// Import(Input) the Plot Data from .csv or .tsv file
        /// </summary>
        private void ImportPlotData()
        {
            var openFileDialog = new OpenFileDialog { FileName = string.Empty, Filter = "CSV File (*.CSV) | *.CSV|TSV File(*.TSV) | *.TSV" };
            var dialogOk = openFileDialog.ShowDialog();
            var importPlotList = new ObservableCollection<CoefficientItemNode>();
            if (dialogOk != true)
            {
                return;
            }

            using (var reader = new StreamReader(File.OpenRead(openFileDialog.FileName)))
            {
                string line = reader.ReadLine();

                // Check the line is not null
                if (line != null)
                {
                    string[] parseLine = line.Split(',');
                    // Only the first field is checked against the marker that ExportPlotData
                    // writes; the point count is taken from the third field at the end.
                    if (parseLine[0] != "FlowNaviR2.02")
                    {
                        MessageBox.Show(Errors.ImportInvalidFileError, Resources.Error);
                        return;
                    }

                    // Ignore the Header Line
                    reader.ReadLine();

                    // Read and add the data
                    for (int count = 1; count <= 20; ++count)
                    {
                        // Up to 20 nodes are built, one per position. Lines present become filled
                        // rows numbered by position, ignoring the file's own number field, and
                        // positions past the end of the file get empty rows.
                        if (!reader.EndOfStream)
                        {
                            var token = reader.ReadLine();

                            if (token == null)
                            {
                                continue;
                            }

                            string[] values = token.Split(',');
                            // Each field is converted from invariant to current-culture text; a
                            // line with fewer than three fields throws and ends in the Import
                            // command's error message.
                            importPlotList.Add(new CoefficientItemNode(count, ToCurrentCulture(values[1]), ToCurrentCulture(values[2]), Context.CultureID));
                        }
                        else
                        {
                            importPlotList.Add(new CoefficientItemNode(count, Context.CultureID));
                        }

                        // Each node after the first is linked both ways to the one before it,
                        // which the Reynolds number order check needs.
                        if (count != 1)
                        {
                            importPlotList[count - 1].SetPrevious(importPlotList[count - 2]);
                            importPlotList[count - 2].SetNext(importPlotList[count - 1]);
                        }
                    }

                    // Changing the CoefficientComponent of CoefficientTableVM will trigger all the other places where CoefficientComponent is bound to CoefficientItemNode
                    CoefficientTableViewModel.CoefficientComponent = importPlotList;
                    // Set after the rows are replaced so that the enabled flags land on the new
                    // nodes; a count that is not an integer throws here.
                    NumberOfPlots = parseLine[2];
                }
                else
                {
                    MessageBox.Show(Errors.ImportInvalidFileError, Resources.Error);
                }
            }
        }
        private static string ToCurrentCulture(string value)
        {
            double number;
            // Text that does not parse in the invariant culture is returned unchanged, leaving row
            // validation to judge it; "0.001" becomes "0,001" under a comma-decimal culture.
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number.ToString("R", CultureInfo.CurrentCulture) : value;
        }
        #endregion import
        #region StoreValues
        /// <summary>
        /// Set the input data from User Interface
        /// </summary>
        private void StoreValues()
        {
            // The lists are cleared and refilled so they hold exactly as many entries as the point
            // count, taken in order from the first rows.
            flowCoefficientSetupInfo.UI_TableNumOfPoints = Convert.ToUInt32(NumberOfPlots, CultureInfo.CurrentCulture);

            flowCoefficientSetupInfo.ReynoldsNumberList.Clear();
            flowCoefficientSetupInfo.CoefficientList.Clear();

            for (int i = 0; i < Convert.ToInt32(NumberOfPlots, CultureInfo.CurrentCulture); i++)
            {
                flowCoefficientSetupInfo.ReynoldsNumberList.Add(Convert.ToDouble(CoefficientTableViewModel.CoefficientComponent[i].ReynoldsNumber, CultureInfo.CurrentCulture));
                flowCoefficientSetupInfo.CoefficientList.Add(Convert.ToDouble(CoefficientTableViewModel.CoefficientComponent[i].Coefficient, CultureInfo.CurrentCulture));
            }
        }
        #endregion StoreValues
        #endregion Private Methods
    }
}
