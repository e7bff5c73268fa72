using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dtm.QualeNor.Common;

namespace Welbetor.Dtm.QualeNor.Service
{
    /// <summary>
    /// Interaction logic for Service2View.xaml
    /// </summary>
    public partial class Service2View : UserControl
    {
        Service2ViewModel viewModel;
        ParameterInfoList paramInfoList;

        /// <summary>
        /// Default constructor
        /// </summary>
        public Service2View(ref IWpfEddlCommunicateFunction mainWindow, string _model)
        {
            this.InitializeComponent();

            // Get parameter info list
            this.paramInfoList = new ParameterInfoList();

            // Default memory read input: address 0 and a length of four bytes.
            tbAddress.Text = "000000";
            tbLength.Text = "4";
            tbData.Text = "00000000";

            viewModel = new Service2ViewModel();
            viewModel.MainWindow = mainWindow;
            viewModel.PopulateParamList(paramInfoList);

            // The data model is loaded before the first read, and its constructor receives the
            // view model.
            viewModel.LoadAsm(_model);
            // Set DataContext
            this.DataContext = viewModel;

            InitReadParameters();
        }

        #region Private Methods

        #region FunctionClose

        /// <summary>
        /// This method calls when the function call 1303h.
        /// </summary>
        public void FunctionClose()
        {
            viewModel.FunctionClose();
        }

        #endregion//FunctionClose

        private void InitReadParameters()
        {
            viewModel.InitReadParameters();
        }

        /// <summary>
        /// 内部データ取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InternalDataRead_Click(object sender, RoutedEventArgs e)
        {
            viewModel.InternalDataRead();
        }

        /// <summary>
        /// リカバークリア
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RecoverCountClear_Click(object sender, RoutedEventArgs e)
        {
            viewModel.RecoverCountClear();
        }

        /// <summary>
        /// メモリ情報取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReadMemoryRead_Click(object sender, RoutedEventArgs e)
        {
            // The text box values are passed on unchecked; ReadMemoryRead parses them and ignores
            // the click on bad input.
            viewModel.ReadMemoryRead(tbAddress.Text, tbLength.Text);
        }

        /// <summary>
        /// Event triggered by button click to copy to clipboard
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CopyToClipboard_Click(object sender, RoutedEventArgs e)
        {
            viewModel.CopyToClipboard();
        }

        /// <summary>
        /// Event triggered by button click to save as CSV
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveToCSV_Click(object sender, RoutedEventArgs e)
        {
            viewModel.SaveToCSV();
        }

        #endregion //Private Methods
    }
}
