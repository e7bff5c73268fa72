/*
 * Displays device header information through a HeaderViewModel and refreshes it over time. The
 * first Create hands the communication function to the view model and starts a one-shot timer that
 * fires after one second. Each callback refreshes the device information and rearms the timer for
 * sixty seconds. Dispose stops the timer and detaches the view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Welbetor.Dds.Hart;
using Welbetor.Dtm.QualeNor;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;

using System.Threading;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Interaction logic for HeaderView.xaml
    /// </summary>
    public partial class HeaderView : UserControl, IDisposable
    {
        Timer Timer;
        /// <summary>
        /// HeaderViewが使用するViewModel
        /// </summary>
        protected HeaderViewModel viewModel = new HeaderViewModel();
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HeaderView()
        {
            InitializeComponent();        //UI_Eventを初期化する
            this.DataContext = viewModel;
        }


        /// <summary>
        /// 共通の生成 HeaderView独自の生成は別のCreateメソッドを実行する。
        /// </summary>
        public void Create(ref IWpfEddlCommunicateFunction _eddlCommFunc)
        {
            viewModel.Create(ref _eddlCommFunc);
            // This Timer constructor passes the timer itself as the callback state, and
            // TimerCallback relies on that to rearm it.
            Timer = new Timer(TimerCallback);
            if (Timer == null)
                return;
            // A period of -1 turns off repeated firing, so each tick happens only when the
            // previous callback rearms the timer.
            Timer.Change(1000, -1);
        }
        /// <summary>
        /// 装置情報からの生成
        /// </summary>
        public void Create(ref string model, ref string devType, ref string devRev)
        {
            viewModel.Create(ref model, ref devType, ref devRev);
            this.DataContext = viewModel;
        }

        /// <summary>
        /// HeaderViewの文字色を変更する
        /// </summary>
        /// <param name="labelColor">ラベル文字色</param>
        /// <param name="valueColor">値文字色</param>
        public void ChangeHeaderTextColor(SolidColorBrush labelColor, SolidColorBrush valueColor)
        {
            viewModel.LabelForeground = labelColor;
            viewModel.ValueForeground = valueColor;
        }

        public void TimerCallback(Object state)
        {
            try
            {
            viewModel.SetDeviceInfo();
            Timer t = state as Timer;
            // The timer is rearmed after the refresh, so a refresh that runs long delays the next
            // one instead of overlapping it.
            t.Change(60000, -1);
            }
            catch (Exception)
            {
                // An exception from the refresh or the rearm disposes the timer, so no further
                // refreshes run.
                if (Timer != null)
                {
                    Timer.Dispose();
                    Timer = null;
                }
            }
        }
        /// <summary>
        /// タイマーを停止する
        /// </summary>
        public void Dispose()
        {
            if (Timer != null)
            {
                Timer.Dispose();
                Timer = null;
            }
            this.DataContext = null;
            this.viewModel=null;
        }
    }
}
