/*
 * Runs one step of a device method in a touch view. When the DTM sends a
 * MethodContentsUpdateMessage, OnDtmSpecificEventOccurred fills ContentsArea with a message,
 * value-edit or menu view and sets up the two buttons and an optional auto-close timer. The OK
 * path (a click or a timer tick, both through performOk) and the abort path read the answer from
 * that child view through IMethodManager and send it to the DTM as a
 * MethodResultsUpdateRequestMessage. Once that send completes, they set an empty modal result and
 * request the function to close, so the next method step can run. The abort path first sends a
 * SetMethodAbortRequestMessage and blocks until it completes. Send and close errors are caught and
 * dropped on every path.
 */
namespace DeviceDtm.Gui.TouchViews
{
    using System;
    using System.Windows;
    using System.Windows.Threading;
    using DeviceDtm.Dtm;
    using DeviceDtm.Dtm.Messages;
    using Fdt;
    using Fdt.Dtm;
    using Fdt.Dtm.Functions;
    using Welbetor.Dtm.EddlViewControl.MethodDialog;
    using Welbetor.Dtm.EddlViewControl.ViewsTouch.MethodDialog;
    using DispMessageView = Welbetor.Dtm.EddlViewControl.ViewsTouch.MethodDialog.DispMessageView;
    using EditDeviceValueView = Welbetor.Dtm.EddlViewControl.ViewsTouch.MethodDialog.EditDeviceValueView;
    using SelectFromMenuView = Welbetor.Dtm.EddlViewControl.ViewsTouch.MethodDialog.SelectFromMenuView;
    using SelectFromMenuViewBitEnum = Welbetor.Dtm.EddlViewControl.ViewsTouch.MethodDialog.SelectFromMenuViewBitEnum;

    /// <summary>
    /// Interaction logic for MethodExecView.xaml
    /// </summary>
    public partial class MethodExecView : YWpfFunction
    {
        /// <summary>
        /// 決定ボタン押下時の結果.
        /// 1.OK
        /// 2.Auto Close
        /// 3.Abort
        /// </summary>
        private int OkResult  = 1;

        /// <summary>
        /// Abortボタン押下時の結果.
        /// </summary>
        private int AbortResult   = 3;

        /// <summary>
        /// Methodの種類
        /// </summary>
        private MethodType _contentsType;

        /// <summary>
        /// AutoClose設定時のinterval
        /// </summary>
        private DispatcherTimer _delayTimer;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MethodExecView()
        {
            this.InitializeComponent();

            // One timer is created for the whole life of the view and reused for every message,
            // and its Tick is wired only here, so restarting it in OnDtmSpecificEventOccurred
            // never adds another handler.
            this._delayTimer          = new DispatcherTimer();
            this._delayTimer.Tick    += delay_Tick;
        }

        /// <summary>
        /// OkButton Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ok_Click(object sender, RoutedEventArgs e)
        {
            this.performOk();
        }

        /// <summary>
        /// Okボタンの操作
        /// </summary>
        private void performOk()
        {
            // Disabling both buttons before the send keeps a second press from sending a second
            // result while the first one is still in flight.
            this.button1.IsEnabled = false;
            this.button2.IsEnabled = false;
            // Stops a pending auto-close so delay_Tick cannot call performOk again after a manual
            // OK; when the tick itself calls performOk, this stop makes the timer fire only once.
            if(this._delayTimer.IsEnabled)
            {
                this._delayTimer.Stop();
            }
            // Relies on OnDtmSpecificEventOccurred having put one method view into ContentsArea;
            // the first child supplies the answer that is sent.
            IMethodManager methodManager   = this.ContentsArea.Children[0] as IMethodManager;
            object result   = methodManager.GetResult();
            DtmRequestMessage requestMessage;
            // Only the bit-enum menu sets the last constructor argument to true; every other view,
            // and every abort, sends false.
            if(methodManager is SelectFromMenuViewBitEnum)
            {
                requestMessage   = new MethodResultsUpdateRequestMessage(this._contentsType, this.OkResult, result,true);
            }
            else
            {
                requestMessage   = new MethodResultsUpdateRequestMessage(this._contentsType, this.OkResult, result, false);
            }
            // The send is asynchronous, so performOk returns at once; the callback runs later,
            // when the send finishes or fails.
            this.DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage> { requestMessage }
            , null
            , asyncSendMessages =>
                {
                    try
                    {
                        // Any exception from EndSendMessages is swallowed, so the close request
                        // below is still made.
                        this.DtmUiMessaging.EndSendMessages(asyncSendMessages);
                    }
                    catch(Exception exception)
                    {
                        // We sent a command that took too long to respond, we can safetly ignore all responses
                    }
                    // 終了通知をして次のメソッドを実行できる状態にする
                    DispatchCall(() =>
                    {
                        try
                        {
                           // The close is requested only after the results message has been sent,
                           // so the DTM has the answer before this view goes away.
                           this.Function.SetModalResult(new FunctionResult());
                           this.Function.SendCloseRequest();
                        }
                        catch(Exception exception)
                        {
                            // We have closed the function, we can safetly ignore the response from this call
                        }
                    }, true);
                }
         ,null
         );
        }

        /// <summary>
        /// Abortボタン押下時に呼ばれるイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void abort_Click(object sender, RoutedEventArgs e)
        {
            // Same guard as in performOk: once abort has begun, no further clicks and no timer
            // tick can send another result.
            this.button1.IsEnabled = false;
            this.button2.IsEnabled = false;
            if(this._delayTimer.IsEnabled)
            {
                this._delayTimer.Stop();
            }
            IMethodManager methodManager = this.ContentsArea.Children[0] as IMethodManager;
            // The view's current answer is still read and sent along with the abort result 3.
            object result = methodManager.GetResult();

            // device command abort
            this.SetAbortedFlag(new SetMethodAbortRequestMessage());

            // abort window
            this.CloseMethod(new MethodResultsUpdateRequestMessage(this._contentsType, this.AbortResult, result, false));
        }

        /// <summary>
        /// アボートボタン押下時に中断フラグをDevicDtmに渡す
        /// </summary>
        /// <param name="requestMessage">abort フラグをセットするメッセージ</param>
        private void SetAbortedFlag(SetMethodAbortRequestMessage requestMessage)
        {
            // Unlike CloseMethod, this keeps the returned handle so the caller can wait for the
            // send.
            var waitHandle = this.DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage> { requestMessage }
                                                         , null
                                                         , asyncSendMessages =>
                                                         {
                                                            try
                                                            {
                                                                this.DtmUiMessaging.EndSendMessages(asyncSendMessages);
                                                            }
                                                            catch (Exception exception)
                                                            {
                                                                // We sent a command that took too long to respond, we can safetly ignore all responses
                                                            }
                                                         }
                                                         , null
                                                         );
            // Blocks the caller until the abort send signals completion, so the abort request is
            // done before abort_Click sends the results message.
            waitHandle.AsyncWaitHandle.WaitOne();
        }

        /// <summary>
        /// WPF画面を終了して次のメソッドを実行できるようにする
        /// </summary>
        /// <param name="requestMessage">結果をセットするメッセージ</param>
        private void CloseMethod(MethodResultsUpdateRequestMessage requestMessage)
        {
            // Same send-then-close sequence as performOk, but the message is built by the caller,
            // which always passes false as the bit-enum flag.
            this.DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage> { requestMessage }
            , null
            , asyncSendMessages =>
            {
                try
                {
                    this.DtmUiMessaging.EndSendMessages(asyncSendMessages);
                }
                catch (Exception exception)
                {
                    // We sent a command that took too long to respond, we can safetly ignore all responses
                }
                // 終了通知をして次のメソッドを実行できる状態にする
                DispatchCall(() =>
                {
                    try
                    {
                        this.Function.SetModalResult(new FunctionResult());
                        this.Function.SendCloseRequest();
                    }
                    catch (Exception exception)
                    {
                        // We have closed the function, we can safetly ignore the response from this call
                    }
                }, true);
            }
     , null
     );
        }

        /// <summary>
        /// Ackタイマーの操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void delay_Tick(object sender, EventArgs e)
        {
            // Reached only when OnDtmSpecificEventOccurred started the timer for a timed message;
            // it acts as an OK press, and OkResult is 1 then, because the timer starts only when
            // NoAck is not -1.
            this.performOk();
        }

        /// <summary>
        /// DTM側から送られたメッセージを解析
        /// </summary>
        /// <param name="message"></param>
        public override void OnDtmSpecificEventOccurred(DtmEventMessage message)
        {
            if(message is MethodContentsUpdateMessage)
            {
                // Every update starts with both buttons visible and the results reset to 1 and 3,
                // so visibility and an auto-close result left over from the previous method step
                // do not carry over.
                this.button2.Visibility   = Visibility.Visible;
                this.button1.Visibility   = Visibility.Visible;
                MethodContentsUpdateMessage updateMessage    = (MethodContentsUpdateMessage)message;
                this._contentsType            = updateMessage.ContentsType;
                this.OkResult                 = 1;
                this.AbortResult              = 3;
                if(this._contentsType           == MethodType.DisplayMessage)
                {
                    DispMessageView view    = new DispMessageView();
                    view.Create(updateMessage.Title, updateMessage.Text, updateMessage.NoAck);
                    this.ContentsArea.Children.Clear();
                    this.ContentsArea.Children.Add(view);
                    // NoAck -1 makes OK send result 2 instead of 1; the buttons stay visible, no
                    // timer starts, and button2 gets focus in the else branch below.
                    if(updateMessage.NoAck  == -1)
                    {
                        this.OkResult    = 2;
                        this.AbortResult = 3;
                    }
                    // NoAck 0 without B_NoAck hides only button1; button2 stays and gets focus in
                    // the else branch below.
                    if(updateMessage.NoAck == 0 &&  !updateMessage.B_NoAck)
                    {
                        this.button1.Visibility   = Visibility.Collapsed;
                    }
                    // With B_NoAck false, any other NoAck is a delay in seconds: both buttons are
                    // hidden and the message closes itself. For example, NoAck 5 gives a 5-second
                    // interval, after which delay_Tick calls performOk. With B_NoAck true this
                    // branch is skipped whatever NoAck holds.
                    if(!updateMessage.B_NoAck && updateMessage.NoAck != -1 && updateMessage.NoAck != 0)
                    {
                        this.button2.Visibility   = Visibility.Collapsed;
                        this.button1.Visibility   = Visibility.Collapsed;
                        this._delayTimer.Interval = new TimeSpan(0, 0, updateMessage.NoAck);
                        this._delayTimer.Start();
                    }
                    else
                    {
                        // Focusable is set first because WPF's Focus does nothing on an element
                        // that cannot take focus.
                        this.button2.Focusable   = true;
                        this.button2.Focus();
                    }
                }
                else if(this._contentsType      == MethodType.EditDeviceValue)
                {
                    // Value editing keeps both buttons visible, and the edit view takes the
                    // initial focus instead of a button.
                    EditDeviceValueView view        = new EditDeviceValueView();
                    view.Create(updateMessage.Title, updateMessage.Text, updateMessage.Vari, updateMessage.Val, updateMessage.Unit, updateMessage.Type);
                    this.ContentsArea.Children.Clear();
                    this.ContentsArea.Children.Add(view);
                    view.SetInitialFocus();
                }
                else
                {
                    // Every other method type is handled as a menu choice; a non-null BitValue
                    // picks the bit-enum menu, which later makes performOk send true as its flag.
                    if(updateMessage.BitValue == null)
                    {
                        SelectFromMenuView view    = new SelectFromMenuView();
                        view.Create(updateMessage.Title, updateMessage.Text, updateMessage.SelectList, updateMessage.Answer);
                        this.ContentsArea.Children.Clear();
                        this.ContentsArea.Children.Add(view);
                        view.SetInitialFocus();
                    }
                    else
                    {
                        SelectFromMenuViewBitEnum view    = new SelectFromMenuViewBitEnum();
                        view.Create(updateMessage.Title, updateMessage.Text, updateMessage.SelectList, updateMessage.BitValue, updateMessage.Answer);
                        this.ContentsArea.Children.Clear();
                        this.ContentsArea.Children.Add(view);
                        view.SetInitialFocus();
                    }
                }

                // Checked after the view is built so it overrides every visibility set above: once
                // the method is aborted, button1 is hidden for any content type.
                if(updateMessage.IsMethodAborted)
                {
                    this.button1.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// 終了通知
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="asyncState"></param>
        public override void OnDtmFunctionClose(Fdt.ProgressCallback progress, object asyncState)
        {
            // The base close runs first; stopping a running timer afterwards keeps a pending tick
            // from calling performOk and sending a result for a function that is already closing.
            base.OnDtmFunctionClose(progress, asyncState);
            if (this._delayTimer == null)
            {
                return;
            }
            if (this._delayTimer.IsEnabled)
            {
                this._delayTimer.Stop();
            }
        }
    }
}
