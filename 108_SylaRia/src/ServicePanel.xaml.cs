/*
 * Builds a user control that reads a fixed set of device parameters in the background and then
 * shows them as a text report. The constructor creates an EjxReader, builds the static lists of
 * parameters to read and sets up a BackgroundWorker, then queues the read onto the UI dispatcher
 * so it starts after construction. The worker switches the device into factory mode, reads each
 * listed parameter unless cancelled and reports a running count. On success the completed handler
 * fills an ErrRec from the read values, writes a decoded section and a raw upload section into
 * txtMessage, and enables the copy and save buttons. Unloading the control requests cancellation.
 */
#pragma warning disable 1591

namespace SylaRia
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Windows.Threading;
    using ServiceCommonUtils;
	
	/// <summary>
	/// Interaction logic for ServicePanel.xaml
	/// </summary>

	public partial class ServicePanel : UserControl
	{
		
		#region "Constructor"
		public ServicePanel()
		{
			InitializeComponent();
			// Cancellation is requested from the Unloaded handler, so a read still running when
			// the control leaves the visual tree stops before its next parameter.
			this.Unloaded += new RoutedEventHandler(ServicePanel_Unloaded);
			// barInfo is already set by its field initializer at this point; it becomes the
			// binding source for this control.
			this.DataContext = barInfo;

			ParamInfoList = new ParameterInfoList();
			OutputFormater = new OutputStringFormater();
			// Must run before the worker starts: it fills ParamInfoList, ParLabelLookup and the
			// static read lists that WorkerDoWork walks.
			InitDeviceParameters();
			SetProgressBar();
			// Hidden keeps the bar's layout space; InitReadParameters shows it and a successful
			// read collapses it.
			progressBar.Visibility = Visibility.Hidden;

			// The lambda runs on a thread pool thread and blocks on Dispatcher.Invoke until
			// InitReadParameters has run on the UI thread. The UI thread is busy in this
			// constructor, so the read cannot start until construction has finished.
			Action act = () => { Dispatcher dp = this.Dispatcher; dp.Invoke(new Action(InitReadParameters)); };
			act.BeginInvoke(null, null);
		}
		#endregion

		/// <summary>
		/// Runs on the UI thread through the dispatcher. Starting the worker from this thread lets
		/// its ProgressChanged and RunWorkerCompleted handlers update the controls directly. The
		/// export buttons stay disabled until a read completes successfully.
		/// </summary>
		private void InitReadParameters()
		{
			btnCopyClip.IsEnabled = false;
			btnSaveCSV.IsEnabled = false;
			progressBar.Visibility = Visibility.Visible;
			Worker.RunWorkerAsync();
		}

		 #region "Status Information"
		/// <summary>
		/// Number of entries built into AllParamData, and the value used as the progress bar's
		/// maximum.
		/// </summary>
		private const int NUM_OF_EJX_DEVINFO_PARAMETERS = 51;
		/// <summary>
		/// Size of VarPairData. At 0 its loop in WorkerDoWork never runs, so the progress count
		/// ends at BarMaximum (51).
		/// </summary>
		private const int NUM_OF_EJX_PARAMETERS = 0;
		/// <summary>
		/// Default label, replaced by DeviceReader.GetDeviceType() when the report is written.
		/// </summary>
		private string deviceName="EJX (HART7)";
     		#endregion

		#region "Protected Member & Comm Object"
		protected ParameterInfoList ParamInfoList;
		protected BaseDeviceReader DeviceReader;
         /// <summary>
         /// Null until PrepareDecodeStruct runs. DecodeData reads it, so the call order in
         /// WorkerRunWorkerCompleted is required.
         /// </summary>
         private ErrRec ErrorRecords;
		private OutputStringFormater OutputFormater;
		ProgressBarInfo barInfo = new ProgressBarInfo();
		private BackgroundWorker Worker;
        #endregion

		#region "Parameters Information"
		/// <summary>
		/// Static, so both lists are shared by every ServicePanel; each constructor rebuilds them.
		/// </summary>
		private static System.Collections.ArrayList AllParamData;
		private static System.Collections.ArrayList VarPairData;

		/// <summary>
		/// Filled by DeviceReader.CreateLabelInfo. UploadData numbers its report lines by position
		/// in this array.
		/// </summary>
		public LabelInfo[] ParLabelLookup;

		#region "Device Information"
		void InitDeviceParameters()
		{
			DeviceReader = new EjxReader();
			DeviceReader.PopulateParamList(ParamInfoList);
			DeviceReader.CreateLabelInfo(ref ParLabelLookup);

			CreateParametersList();
			CreateValiablePair();

			barInfo.BarMaximum = NUM_OF_EJX_DEVINFO_PARAMETERS;
		}

		void CreateParametersList()
		{
			BaseDeviceReader.CommDeviceInfo tempParamInfo = new BaseDeviceReader.CommDeviceInfo();
			AllParamData = new System.Collections.ArrayList();

			for (int index = 0; index < NUM_OF_EJX_DEVINFO_PARAMETERS; index++)
			{
				DeviceReader.SetParameterData(ref tempParamInfo, index);
				AllParamData.Add( tempParamInfo );
			}
		}

		void CreateValiablePair()
		{
			BaseDeviceReader.CommDeviceInfo tempVariableInfo = new BaseDeviceReader.CommDeviceInfo();
			VarPairData = new System.Collections.ArrayList();

			for (int index = 0; index < NUM_OF_EJX_PARAMETERS; index++)
			{
				DeviceReader.SetVariablePair(ref tempVariableInfo, index);
				VarPairData.Add(tempVariableInfo);
			}
		}
		#endregion
		#endregion
 
		#region "BackGroundWorker"
		private void SetProgressBar()
		{
			progressBar.Value = 0;
			// A new worker is created for each control. It supports cancellation because the
			// Unloaded handler calls CancelAsync.
			Worker = new BackgroundWorker();
			Worker.WorkerReportsProgress = true;
			Worker.WorkerSupportsCancellation = true;
			Worker.DoWork += new DoWorkEventHandler(WorkerDoWork);
			Worker.ProgressChanged += new ProgressChangedEventHandler(WorkerProgressChanged);
			Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WorkerRunWorkerCompleted);
		}

		private void WorkerDoWork(object sender, DoWorkEventArgs e)
		{
			int progress = 0;
			// Progress values are counts of parameters read, not percentages. They run from 0 up
			// to 51.
			Worker.ReportProgress(progress);
			// Paired with ResetFactoryMode in WorkerRunWorkerCompleted, which runs whether the
			// read finishes, is cancelled or throws.
			DeviceReader.InitFactoryMode();
			foreach (BaseDeviceReader.CommDeviceInfo param in AllParamData)
			{
				// Cancellation is checked only before each read, so a read already in progress
				// finishes first. e.Cancel makes the completed handler see Cancelled.
				if (Worker.CancellationPending == true)
				{
					e.Cancel = true;
					return;
				}
				DeviceReader.ReadParameters(param);
				progress += 1;
				Worker.ReportProgress(progress);
			}
			// Progress continues here from the first loop, but BarMaximum counts only the first
			// list. Any entries here would push the count past the bar's maximum.
			foreach (BaseDeviceReader.CommDeviceInfo param in VarPairData)
			{
				if (Worker.CancellationPending == true)
				{
					e.Cancel = true;
					return;
				}
				DeviceReader.ReadParameters(param);
				progress += 1;
				Worker.ReportProgress(progress);
			}
		}

		/// <summary>
		/// ProgressPercentage carries the read count. After 12 reads, for example, the text shows
		/// "Now uploading...  12/51".
		/// </summary>
		private void WorkerProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			txtMessage.Text = "Now uploading...  " + e.ProgressPercentage + "/" + barInfo.BarMaximum;
			progressBar.Value = e.ProgressPercentage;
		}

		private void WorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			progressBar.Value = 0;
			// The device leaves factory mode on every outcome, including cancellation and errors.
			DeviceReader.ResetFactoryMode();
			// Cancelled reads and exceptions thrown in WorkerDoWork end here. The buttons stay
			// disabled, and the bar stays visible at zero while the text keeps the last progress
			// message.
			if (e.Cancelled == true || e.Error != null)
			{
				return;
			}
			// Order matters: DisplayServiceInfo decodes from the ErrRec built here.
			PrepareDecodeStruct();
			DisplayServiceInfo();
			progressBar.Visibility = Visibility.Collapsed;
			btnCopyClip.IsEnabled = true;
			btnSaveCSV.IsEnabled = true;
		}

		void ServicePanel_Unloaded(object sender, RoutedEventArgs e)
		{
			// Only sets CancellationPending; WorkerDoWork sees it before its next read.
			Worker.CancelAsync();
		}

		private void PrepareDecodeStruct()
		{
			ErrorRecords = new ErrRec();
			ErrorRecords.currentErrorA = 0x00;
			ErrorRecords.currentErrorB = 0x00;			
			// Each value is turned into text and parsed back. Parse throws FormatException on text
			// such as "1.5", and OverflowException when the number does not fit the field, for
			// example a negative runtime for UInt64.
			ErrorRecords.runtime      = System.UInt64.Parse(ParamInfoList.GetItemByID("Runtime").Value.ToString());
			ErrorRecords.runtimeCount = System.Int64.Parse (ParamInfoList.GetItemByID("Runtime Count").Value.ToString());
			ErrorRecords.errRecCount  = System.Int32.Parse(ParamInfoList.GetItemByID("ErrRec Count").Value.ToString());
			ErrorRecords.errRecPoint  = 0;
			// Index n holds the value whose ID carries the number n+1. DecodeData later picks one
			// record through reqRec.
			ErrorRecords.errRecA[0]  = System.UInt64.Parse(ParamInfoList.GetItemByID("ErrRec 1A").Value.ToString());
			ErrorRecords.errRecA[1]  = System.UInt64.Parse(ParamInfoList.GetItemByID("ErrRec 2A").Value.ToString());
			ErrorRecords.errRecA[2]  = System.UInt64.Parse(ParamInfoList.GetItemByID("ErrRec 3A").Value.ToString());
			ErrorRecords.errRecA[3]  = System.UInt64.Parse(ParamInfoList.GetItemByID("ErrRec 4A").Value.ToString());
			ErrorRecords.errRecA[4]  = System.UInt64.Parse(ParamInfoList.GetItemByID("ErrRec 5A").Value.ToString());
			ErrorRecords.errRecA[5]  = System.UInt64.Parse(ParamInfoList.GetItemByID("ErrRec 6A").Value.ToString());
			ErrorRecords.errRecA[6]  = System.UInt64.Parse(ParamInfoList.GetItemByID("ErrRec 7A").Value.ToString());
			ErrorRecords.errRecA[7]  = System.UInt64.Parse(ParamInfoList.GetItemByID("ErrRec 8A").Value.ToString());
			ErrorRecords.errRecB[0]  = System.UInt64.Parse(ParamInfoList.GetItemByID("ErrRec 1B").Value.ToString());
			ErrorRecords.errRecB[1]  = System.UInt64.Parse(ParamInfoList.GetItemByID("ErrRec 2B").Value.ToString());
			ErrorRecords.errRecB[2]  = System.UInt64.Parse(ParamInfoList.GetItemByID("ErrRec 3B").Value.ToString());
			ErrorRecords.errRecB[3]  = System.UInt64.Parse(ParamInfoList.GetItemByID("ErrRec 4B").Value.ToString());
			ErrorRecords.errRecB[4]  = System.UInt64.Parse(ParamInfoList.GetItemByID("ErrRec 5B").Value.ToString());
			ErrorRecords.errRecB[5]  = System.UInt64.Parse(ParamInfoList.GetItemByID("ErrRec 6B").Value.ToString());
			ErrorRecords.errRecB[6]  = System.UInt64.Parse(ParamInfoList.GetItemByID("ErrRec 7B").Value.ToString());
			ErrorRecords.errRecB[7]  = System.UInt64.Parse(ParamInfoList.GetItemByID("ErrRec 8B").Value.ToString());
			ErrorRecords.interval[0] = System.Int32.Parse(ParamInfoList.GetItemByID("Interval 1").Value.ToString());
			ErrorRecords.interval[1] = System.Int32.Parse(ParamInfoList.GetItemByID("Interval 2").Value.ToString());
			ErrorRecords.interval[2] = System.Int32.Parse(ParamInfoList.GetItemByID("Interval 3").Value.ToString());
			ErrorRecords.interval[3] = System.Int32.Parse(ParamInfoList.GetItemByID("Interval 4").Value.ToString());
			ErrorRecords.interval[4] = System.Int32.Parse(ParamInfoList.GetItemByID("Interval 5").Value.ToString());
			ErrorRecords.interval[5] = System.Int32.Parse(ParamInfoList.GetItemByID("Interval 6").Value.ToString());
			ErrorRecords.interval[6] = System.Int32.Parse(ParamInfoList.GetItemByID("Interval 7").Value.ToString());
			ErrorRecords.interval[7] = System.Int32.Parse(ParamInfoList.GetItemByID("Interval 8").Value.ToString());
			ErrorRecords.maxMinCount = System.Int32.Parse(ParamInfoList.GetItemByID("MaxMin Count").Value.ToString());
			ErrorRecords.runtimeErr   = System.UInt64.Parse(ParamInfoList.GetItemByID("Runtime@Error(latest)").Value.ToString());
		}

		#endregion

		#region "Display Device Informmation"

		private void DisplayServiceInfo()
		{
			// The formatter reads values from this list, so it must be set before DecodeData and
			// UploadData format anything.
			OutputFormater.ParameterList = ParamInfoList;
			txtMessage.Text = string.Empty;
			string strTemp = string.Empty;
			deviceName = DeviceReader.GetDeviceType();
			// Month and day are padded to two digits, but hour, minute and second are not: 9 h 5
			// min 7 s prints as "9:5:7".
			strTemp = deviceName+" - Diagnosis Information  " + string.Format("{0:00}/{1:00}/{2:d} {3:d}:{4:d}:{5:d}\r\n", DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Year, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

			txtMessage.Text += strTemp;
			txtMessage.Text += "\r\n\r\n";
			DecodeData();
			txtMessage.Text += "\r\n\r\n";
			UploadData();
			}

		private void UploadData()
		{
			txtMessage.Text +=  "************************************************************************\r\n";
			txtMessage.Text +=  "Upload Data";
			txtMessage.Text +=  "\r\n";
			txtMessage.Text +=  "************************************************************************\r\n";
			txtMessage.Text +=  "\r\n";

			for (int i = 0; i < ParLabelLookup.Length; i++)
			{
				LabelInfo param = ParLabelLookup[i];
				ParameterInfo paraminfo = ParamInfoList.GetItemByID(param.ID);

				// Button-type parameters are skipped, but i still advances, so the printed
				// numbering has gaps where they sit.
				if (paraminfo.Type == TValueType.ttButton)
				{
					continue;
				}
				
				// The position is padded to two digits, so the seventh entry begins "07, ". The s
				// specifier has no effect on a string argument.
				string strData = string.Format("{0:00}, {1:s}", (i+1),param.Data);

				// Text and description types use the string formatter, date and time types use the
				// date formatter, and all other types use the hex-or-float upload formatter.
				switch (paraminfo.Type)
				{
					case TValueType.ttBSTR:
					case TValueType.ttDesc:
						txtMessage.Text += OutputFormater.UpdateBSTRDataString(param.ID, strData);
						break;
					case TValueType.ttDate:
					case TValueType.ttTime:
						txtMessage.Text += OutputFormater.UpdateDATEDataString(param.ID, strData);
						break;
					default:
						txtMessage.Text += OutputFormater.UpdateHEXorFLOATUploadString(param.ID, strData);
						break;
				}	

			}
		}

		#endregion



		#region "Displya Decode Data"


		protected void DecodeData()
		{
			txtMessage.Text +=  "************************************************************************\r\n";
			txtMessage.Text +=  "Decode Data";
			txtMessage.Text +=  "\r\n";
			txtMessage.Text +=  "************************************************************************\r\n";
			txtMessage.Text +=  "\r\n";

		txtMessage.Text +=  "------------Device Information -----------------------------------------\r\n";
		// The first argument is the parameter ID looked up in ParameterList; the second is the
		// label printed.
		txtMessage.Text +=  OutputFormater.UpdateBSTRDataString("PD Tag", "PD Tag");
		txtMessage.Text +=  OutputFormater.UpdateBSTRDataString("Sensor Serial Number", "Sensor Serial Number");
		txtMessage.Text +=  OutputFormater.UpdateDATEDataString("Manufacture Date",  "Manufacture Date");
		txtMessage.Text +=  OutputFormater.UpdateHEXorFLOATDecodeString("Soft rev",  "Soft rev");
		txtMessage.Text +=  "\r\n\r\n";
		txtMessage.Text +=  "------------Time Information--------------------------------------------\r\n";

			Decoder decoder = new Decoder();
			int id = 0;
		
			string strData = string.Empty;
			string strTemp = string.Empty;

			// Modes 0 and 1 write the time lines. Their return values are not checked, unlike
			// those of modes 2 and 3 below.
			decoder.decodeData(0, ErrorRecords, ref strTemp);
		txtMessage.Text +=  strTemp;
		
		txtMessage.Text +=  "\r\n";
			strTemp = string.Empty;
			decoder.decodeData(1, ErrorRecords, ref strTemp);
		txtMessage.Text +=  strTemp;
		
		txtMessage.Text +=  "\r\n\r\n";
		txtMessage.Text +=  "------------Error Record and Time Interval------------------------------\r\n";
		
			for (int i = 0; i < 8; i++)
			{
				// reqRec selects which of the eight stored records modes 2 and 3 decode.
				ErrorRecords.reqRec = i;
				if (i == 0)
				{
					strTemp = string.Format("Record {0:d} (latest):\r\n", i + 1);
				}
				else
				{
					strTemp = string.Format("Record {0:d}:\r\n", i + 1);
				}
				
				txtMessage.Text +=  strTemp;
				strTemp = "";
				strData = "";
				
				// Mode 3 yields the interval, which is printed only when the call returns 0.
				// Record 1 is measured from now, and for i = 2 the label reads "(2->3)".
				id = decoder.decodeData(3, ErrorRecords, ref strData);
				if (id == 0)
				{
					if (i == 0)
					{
						strTemp = string.Format("  Time interval (now->1): {0:s}\r\n",strData);
					}
					else
					{
						strTemp = string.Format("  Time interval ({0:d}->{1:d}): {2:s}\r\n", i , i + 1, strData);
					}

					txtMessage.Text +=  strTemp;
				}

				strData = "";
				// Mode 2 yields the record text, which is printed after its interval line when the
				// call returns 0.
				id = decoder.decodeData(2, ErrorRecords, ref strData);
				if (id == 0)
				{
					txtMessage.Text +=  strData;
					txtMessage.Text +=  "\r\n";
				}
			}
			
		txtMessage.Text +=  "\r\n\r\n";
		txtMessage.Text +=  "------------EEPROM Record Count-----------------------------------------\r\n";
		// Each line from here on shows one stored parameter, looked up by ID and printed under a
		// shorter label.
		txtMessage.Text +=  OutputFormater.UpdateHEXorFLOATDecodeString("Runtime Count","RunTime");
		txtMessage.Text +=  OutputFormater.UpdateHEXorFLOATDecodeString("ErrRec Count","ErrRec " );
		txtMessage.Text +=  OutputFormater.UpdateHEXorFLOATDecodeString("MaxMin Count",  "Max/Min" );
		txtMessage.Text +=  "\r\n\r\n";
		txtMessage.Text +=  "------------Sensor Error Count(RAM)-------------------------------------\r\n";
		txtMessage.Text +=  OutputFormater.UpdateHEXorFLOATDecodeString("Fc Unosc Count",  "Fc Unosc" );
		txtMessage.Text +=  OutputFormater.UpdateHEXorFLOATDecodeString("Fr Unosc Count",  "Fr Unosc" );
		txtMessage.Text +=  OutputFormater.UpdateHEXorFLOATDecodeString("Fc Outside Count",  "Fc Outside" );
		txtMessage.Text +=  OutputFormater.UpdateHEXorFLOATDecodeString("Fr Outside Count",  "Fr Outside" );

		txtMessage.Text +=  "\r\n\r\n";
		txtMessage.Text +=  "------------Maximum Range-----------------------------------------------\r\n";
		txtMessage.Text +=  OutputFormater.UpdateHEXorFLOATDecodeString("DP Max Range",  "DP Max Range");
		txtMessage.Text +=  OutputFormater.UpdateHEXorFLOATDecodeString("SP Max Range",  "SP Max Range");
		txtMessage.Text +=  "\r\n\r\n";
		txtMessage.Text +=  "------------Maximum/Minimum---------------------------------------------\r\n";
		txtMessage.Text +=  OutputFormater.UpdateHEXorFLOATDecodeString("DPcomp Max",  "DPcomp Max");
		txtMessage.Text +=  OutputFormater.UpdateHEXorFLOATDecodeString("DPcomp Min",  "DPcomp Min");
		txtMessage.Text +=  OutputFormater.UpdateHEXorFLOATDecodeString("SPcomp Max",  "SPcomp Max");
		txtMessage.Text +=  OutputFormater.UpdateHEXorFLOATDecodeString("SPcomp Min",  "SPcomp Min");
		txtMessage.Text +=  OutputFormater.UpdateHEXorFLOATDecodeString("CapTemp Max",  "CapTemp Max");
		txtMessage.Text +=  OutputFormater.UpdateHEXorFLOATDecodeString("CapTemp Min",  "CapTemp Min");
		txtMessage.Text +=  OutputFormater.UpdateHEXorFLOATDecodeString("AmpTemp Max",  "AmpTemp Max");
		txtMessage.Text +=  OutputFormater.UpdateHEXorFLOATDecodeString("AmpTemp Min",  "AmpTemp Min");
		txtMessage.Text +=  "\r\n\r\n";
		txtMessage.Text +=  "------------Sensor Frequency@ Error-------------------------------------\r\n";
		txtMessage.Text +=  OutputFormater.UpdateHEXorFLOATDecodeString("Fc@Error",  "Fc @ Error");
		txtMessage.Text +=  OutputFormater.UpdateHEXorFLOATDecodeString("Fr@Error",  "Fr @ Error");
		txtMessage.Text +=  OutputFormater.UpdateHEXorFLOATDecodeString("Fts@Error",  "Fts @ Error");
		txtMessage.Text +=  OutputFormater.UpdateHEXorFLOATDecodeString("Fta@Error",  "Fta @ Error");

		}

		#endregion

		#region "ToolBar button event handler"

		private void CopyToClipboard_Click(object sender, RoutedEventArgs e)
		{
			// The buttons are disabled while the text is copied and turned back on afterwards.
			btnCopyClip.IsEnabled = false;
			btnSaveCSV.IsEnabled = false;

			IDataObject obj = new DataObject();
			string sy = string.Empty;
			sy = txtMessage.Text;

			try
			{
				obj.SetData(DataFormats.Text, sy, true);
				// Passing true keeps the text on the clipboard after this application exits. Any
				// exception from either call is discarded, so the buttons are re-enabled in every
				// case.
				Clipboard.SetDataObject(obj, true);
			}
			catch (Exception) { }

			btnCopyClip.IsEnabled = true;
			btnSaveCSV.IsEnabled = true;
		}

		private void SaveToCSV_Click(object sender, RoutedEventArgs e)
		{
			btnCopyClip.IsEnabled = false;
			btnSaveCSV.IsEnabled = false;

			FileWriter FileWrt = new FileWriter();
			// The whole report text, with both the decoded and the upload sections, is passed to
			// FileWriter.
			FileWrt.SaveToCSVFile(txtMessage.Text);

			btnCopyClip.IsEnabled = true;
			btnSaveCSV.IsEnabled = true;
		}


		
		#endregion
	}
	/// <summary>
	/// Binding source for the panel. WorkerProgressChanged reads BarMaximum for the "/51" part of
	/// its text.
	/// </summary>
	public class ProgressBarInfo : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises PropertyChanged with the given name only when a handler is attached.
		/// </summary>
		private void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		private uint _barMaximum;
		/// <summary>
		/// Set once to 51 in InitDeviceParameters. The setter stores only a changed value.
		/// </summary>
		public uint BarMaximum
		{
			get { return _barMaximum; }
			set
			{
				if (_barMaximum != value)
				{
					_barMaximum = value;
				}
			}
		}
	}
}
#pragma warning restore 1591
