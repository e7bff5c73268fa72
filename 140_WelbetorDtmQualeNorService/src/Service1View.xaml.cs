using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dtm.QualeNor.Common;

namespace Welbetor.Dtm.QualeNor.Service
{
    /// <summary>
    /// Interaction logic for Service1View.xaml
    /// </summary>
    public partial class Service1View : UserControl
    {
        Service1ViewModel viewModel;
        ParameterInfoList paramInfoList;

        private BackgroundWorker worker;
        /// <summary>
        /// Default constructor
        /// </summary>
        public Service1View(ref IWpfEddlCommunicateFunction mainWindow, string _model)
        {
            this.InitializeComponent();

            // Unloading cancels the worker; a cancellation is noticed only before the read starts,
            // not during the wait that follows.
            this.Unloaded += ServicePanel_Unloaded;
            

            // Get parameter info list
            this.paramInfoList = new ParameterInfoList();

            viewModel = new Service1ViewModel();
            viewModel.MainWindow = mainWindow;
            viewModel.PopulateDatas(paramInfoList);
            
            // The view model must load the device library before the first read starts.
            viewModel.LoadAsm(_model);

            // Set DataContext
            this.DataContext = viewModel;

            //進捗バー初期化
            SetProgressBar();

            //ステータスバーを非表示
            this.progressBar.Visibility = Visibility.Hidden;

            //パラメータ取得(BackGroundWorker)
            InitRunWorker();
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

        #region BackGroundWorker

        /// <summary>
        /// バックグラウンドでのパラメータ取得
        /// </summary>
        private void InitRunWorker()
        {
            this.progressBar.Visibility = Visibility.Visible;

            // パラメータ取得
            worker.RunWorkerAsync();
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

        /// <summary>
        /// 進捗バー初期化
        /// </summary>

        private void SetProgressBar()
        {
            //バーの初期値
            this.progressBar.Value = 0;
            //プログレスバーイベントの初期化

            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            //バーの動作
            worker.DoWork += this.WorkerDoWork;
            //バー進捗状況変更イベント
            worker.ProgressChanged += this.WorkerProgressChanged;
            //バーの動作完了イベント
            worker.RunWorkerCompleted += this.WorkerRunWorkerCompleted;

        }

        /// <summary>
        /// プログレスバーイベント処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkerDoWork(object sender, DoWorkEventArgs e)
        {
            //プログレスバー呼び出し
            worker.ReportProgress(1);
            // Cancellation is checked once, before the read; once the read has begun, the loop
            // waits until the counter reaches its maximum.
            if (worker.CancellationPending == true)
            {
                e.Cancel = true;
            }
            else
            {
                // -----Read requested parameters
                viewModel.ReadParameters(worker);

                //パラメータ取得完了まで待機
                while (viewModel.BarMaximum != viewModel.ProgressBarCounter)
                {
                    System.Threading.Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// プログレスバー進捗状態を表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            //メッセージボックスに送りデータ数、受けデータ番目を表示
            this.txtMessage.Text = "Now uploading...  " + e.ProgressPercentage + "/" + viewModel.BarMaximum;

            //プログレスバーを表示
            this.progressBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// プログレス動作完了（パラメータ取得完了）後の動作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkerRunWorkerCompleted(object sender,RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (e.Error != null)
                {
                    MessageBox.Show(e.Error.ToString());
                }
                else if (e.Cancelled == false)            
                {
                    //ステータスバーを停止
                    progressBar.Value = 0;

                    //取得したパラメータをコントロールへ表示
                    viewModel.DisplayServiceInfo();

                    // Get output message
                    this.txtMessage.Text = viewModel.OutputMessage;

                    //ステータスバーを非表示
                    progressBar.Visibility = Visibility.Collapsed;
                }
            }

            catch (Exception)
            {
            }
        }

        /// <summary>
        /// View Unload時に発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ServicePanel_Unloaded(object sender, RoutedEventArgs e)
        {
            //バックグラウンドによるパラメータ取得を停止
            worker.CancelAsync();
        }
        #endregion//BagroundWorker

        #endregion //Private Methods
    }
}
