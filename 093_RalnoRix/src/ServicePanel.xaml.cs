/*
 * Reads EJX device data through an EjxReader and shows it via ParamInfoList, which is the
 * DataContext. At construction, request containers for all 34 rows are built and split into
 * general, internal, recover-count and memory-read lists. The first general read runs on a
 * BackgroundWorker, while button handlers read synchronously on the UI thread. Each read sits
 * between InitFactoryMode and ResetFactoryMode, with buttons disabled while it runs. The copy and
 * CSV buttons export ParamInfoList as text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Collections;
using ServiceCommonUtils;


namespace RalnoRix
{
    /// <summary>
    /// Interaction logic for ServicePanel.xaml
    /// </summary>
    public partial class ServicePanel : UserControl
    {
        /// <summary>
        /// Must equal EjxReader's table length; the index ranges in CreateParametersList and
        /// CreateTextData assume that table's row order.
        /// </summary>
        private const int NUM_OF_PAIR_STRUCTS = 34;        //communication data count
        protected ParameterInfoList ParamInfoList;
        protected BaseDeviceReader DeviceReader;

        /// <summary>
        /// These lists are static, so all ServicePanel instances share them and each new instance
        /// rebuilds them in CreateParametersList.
        /// </summary>
        private static ArrayList AllParamData; //Store general information
        private static ArrayList InternalParamData; //Store internal information
        private static ArrayList RecoverParamData; //Reset the recover count
        private static ArrayList MemReadParamData; //Read memory value

        //Set progress bar
        private BackgroundWorker Worker = null;
        private string deviceName = "EJX (HART7)";

        public ServicePanel()
        {
            InitializeComponent();

            ParamInfoList = new ParameterInfoList();
            // Runs before DataContext is set and before the initial read, since it fills the
            // reader's parameters and builds the lists every read uses.
            InitDeviceParameters();

            SetProgressBar();

            tbAddress.Text = "00000000";
            tbLength.Text = "4";
            tbData.Text = "00000000";

            tbLabelAddress.Content = "Address (Hex)";
            tbLabelLength.Content = "Length (1-4)";
            tbLabelData.Content = "Data (Hex)";

            DataContext = ParamInfoList;

            // BeginInvoke runs the delegate on a thread-pool thread, which marshals
            // InitReadParameters back to the UI thread with Dispatcher.Invoke, so the constructor
            // returns before the initial read starts.
            Action initParamAsync = () => Dispatcher.Invoke(new Action(InitReadParameters), null);
            initParamAsync.BeginInvoke(null, null);
        }

        private void InitDeviceParameters()
        {
            DeviceReader = new EjxReader();
            DeviceReader.PopulateParamList(ParamInfoList);
            CreateParametersList();
        }

        private void CreateParametersList()
        {
            BaseDeviceReader.CommDeviceInfo commInfo = new BaseDeviceReader.CommDeviceInfo();
            AllParamData = new ArrayList();
            InternalParamData = new ArrayList();
            RecoverParamData = new ArrayList();
            MemReadParamData = new ArrayList();
            //Create a container for sending data.
            for (int readPointer = 0; readPointer < NUM_OF_PAIR_STRUCTS; readPointer++)
            {
                // Indexes 0 to 32 go into AllParamData; of those, 17 to 31 also go into
                // InternalParamData and 32 into RecoverParamData, while 33 goes only into
                // MemReadParamData.
                DeviceReader.SetParameterData(ref commInfo, readPointer);
                if (readPointer >= 0 && readPointer < 33)
                {
                    AllParamData.Add(commInfo);
                    if (readPointer >= 17 && readPointer < 32)
                    {
                        InternalParamData.Add(commInfo);
                    }
                    else if (readPointer == 32)
                    {
                        RecoverParamData.Add(commInfo);
                    }
                }
                else if (readPointer == 33)
                {
                    MemReadParamData.Add(commInfo);
                }
            }
        }

        private void SetProgressBar()
        {
            Worker = new BackgroundWorker();
            Worker.DoWork += WorkerDoWork;
            Worker.RunWorkerCompleted += WorkerRunWorkerCompleted;
        }

        private void InitReadParameters()
        {
            BtnEnableDisable(false);
            Worker.RunWorkerAsync();
        }

        //General data read
        private void WorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread; ResetFactoryMode sits in finally so factory mode is left
            // even when the read throws, and that exception reaches WorkerRunWorkerCompleted as
            // e.Error.
            DeviceReader.InitFactoryMode();
            try
            {
                DeviceReader.ReadParameters(AllParamData);
            }
            finally
            {
                DeviceReader.ResetFactoryMode();
            }
        }

        private void WorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                // Runs back on the UI thread; buttons are re-enabled whether or not the read
                // failed.
                MessageBox.Show(e.Error.Message);
            }
            BtnEnableDisable(true);
        }

        //Internal data read
        private void InternalDataRead_Click(object sender, RoutedEventArgs e)
        {
            BtnEnableDisable(false);

            DeviceReader.InitFactoryMode();
            DeviceReader.ReadParameters(InternalParamData);
            DeviceReader.ResetFactoryMode();

            BtnEnableDisable(true);
        }

        //Reset the recover count
        private void RecoverCountClear_Click(object sender, RoutedEventArgs e)
        {
            BtnEnableDisable(false);
            DeviceReader.InitFactoryMode();
            // The count is cleared first and then read again, so the shown value comes from the
            // device after the reset.
            DeviceReader.ResetRecover();
            DeviceReader.ReadParameters(RecoverParamData);
            DeviceReader.ResetFactoryMode();

            BtnEnableDisable(true);
        }

        //Memory Read
        private void ReadMemoryRead_Click(object sender, RoutedEventArgs e)
        {
            BtnEnableDisable(false);

            try
            {
                DeviceReader.InitFactoryMode();
                BaseDeviceReader.CommDeviceInfo commInfo = new BaseDeviceReader.CommDeviceInfo();
                // A fresh row-33 container is built here rather than reusing MemReadParamData, and
                // its address and length are then overwritten from the text boxes.
                DeviceReader.SetParameterData(ref commInfo, 33);
                // Convert.ToInt32 with base 16 returns the two's-complement value, so "80000000"
                // becomes int.MinValue and the uint cast gives back 0x80000000; invalid text
                // throws into the catch below.
                commInfo.variableData.m_nSendItem1 = (uint)Convert.ToInt32(tbAddress.Text, 16);
                commInfo.variableData.m_nParamSize = byte.Parse(tbLength.Text);

                DeviceReader.ReadParameters(commInfo);
                DeviceReader.ResetFactoryMode();
            }
            catch (Exception ex)
            {
                try
                {
                    // The try may have failed after InitFactoryMode, so leaving factory mode is
                    // attempted here; a failure of that call is dropped so the original error is
                    // the one shown.
                    DeviceReader.ResetFactoryMode();
                }
                catch (Exception)
                {
                }
                MessageBox.Show(ex.Message);
            }

            BtnEnableDisable(true);
        }

        private void CopyToClipboard_Click(object sender, RoutedEventArgs e)
        {
            BtnEnableDisable(false);

            if (ParamInfoList == null)
            {
                return;
            }

            IDataObject data = new DataObject();
            string printStr = string.Empty;
            CreateTextData(ref printStr);

            try
            {
                data.SetData(DataFormats.Text, printStr, true);
                // Passing true keeps the text on the clipboard after the application exits; a
                // clipboard exception is caught and dropped, so the buttons still get re-enabled.
                Clipboard.SetDataObject(data, true);
            }
            catch (Exception ex)
            {
            }

            BtnEnableDisable(true);
        }

        //Control Button activation
        private void BtnEnableDisable(bool status)
        {
            if (status == true)
            {
                btnInternalRead.IsEnabled = true;
                btnRecoverClear.IsEnabled = true;
                btnMemoryRead.IsEnabled = true;
                btnCopyClip.IsEnabled = true;
                btnSaveCSV.IsEnabled = true;
            }
            else
            {
                btnInternalRead.IsEnabled = false;
                btnRecoverClear.IsEnabled = false;
                btnMemoryRead.IsEnabled = false;
                btnCopyClip.IsEnabled = false;
                btnSaveCSV.IsEnabled = false;
            }
        }

        private void SaveToCSV_Click(object sender, RoutedEventArgs e)
        {
            BtnEnableDisable(false);

            if (ParamInfoList == null)
            {
                return;
            }

            string printStr = string.Empty;
            CreateTextData(ref printStr);
            FileWriter outFile = new FileWriter();
            outFile.SaveToCSVFile(printStr);

            BtnEnableDisable(true);
        }

        private void CreateTextData(ref string printStr)
        {
            deviceName = DeviceReader.GetDeviceType();
            // Month and day are padded to two digits but hour, minute and second are not, so
            // 9:05:07 prints as 9:5:7.
            printStr += string.Format(deviceName + " - Diagnosis Information  {0:00}/{1:00}/{2:d} {3:d}:{4:d}:{5:d}", DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Year, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            printStr += string.Format("{0}{0}", Environment.NewLine);

            ParameterInfo pInfo;

            // Stops one short of Size, so the last list entry is not written; headings at
            // positions 0, 17 and 32 assume the list follows EjxReader's table order.
            for (int i = 0; i < (ParamInfoList.Size - 1); i++)
            {
                pInfo = ParamInfoList[i];
                if (pInfo != null)
                {
                    if (i == 0)
                    {
                        printStr += string.Format("{0}************************************************************************{0}", Environment.NewLine);
                        printStr += string.Format("General Data", Environment.NewLine);
                        printStr += string.Format("{0}************************************************************************{0}", Environment.NewLine);
                        printStr += string.Format("{0}------------ Detailed Device Information -------------------------------{0}", Environment.NewLine);
                    }

                    if (i == 17)
                    {
                        printStr += string.Format("{0}------------ Internal Data ---------------------------------------------{0}", Environment.NewLine);
                    }

                    if (i == 32)
                    {
                        printStr += string.Format("{0}------------ Auto Recover Count ----------------------------------------{0}", Environment.NewLine);
                    }

                    // Each line left-aligns the label in 15 characters, then adds a tab, a comma
                    // and the display value, ending with CRLF.
                    printStr += string.Format("{0,-15:s}\t, {1:s}\r\n", pInfo.Label, pInfo.DisplayValue);
                }
            }
        }
    }
}
