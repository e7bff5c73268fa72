/*
 * Exposes the main view model to the function manager through IFunctionProvider, so the host can
 * read and trigger the standard and custom action lists. Each action list is read from the view
 * model whenever it is asked for. RaiseOnFunctionChangedEvent sends subscribers a snapshot of both
 * lists, taken when the event is raised. Both invoke methods start the view model call through
 * delegate BeginInvoke, so they return to the host before the action has run. The view model given
 * to the constructor is the only state, and every member uses it.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.DRS.Datatypes.Messages;
using Welbetor.IA.DRS.UI.Resources;
using Welbetor.IA.DRS.UI.ViewModel;

namespace Welbetor.IA.DRS.UI
{
    /// <summary>
    /// ユーザーインターフェース (UI) で動作を実現する
    /// アドバンス機器設定機能を一つのまとめて、
    /// 機能管理に登録できる
    /// ヘルプのメニュー、見積り一覧の右クリックメニュー、
    /// 見積もりの説明欄の下のメニュー表示。
    /// 貯蔵タンクの使用限界寸法計算書の場合は、
    /// <example>
    /// 〇起動<br/>
    /// 〇報告書の作成
    /// </example>
    /// 等が入ります。
    /// </summary>
    public class FunctionProvider : IFunctionProvider
    {
        /// <summary>
        /// Source of both action lists and target of both invoke calls; only the constructor
        /// assigns it.
        /// </summary>
        private DRSMainViewModel viewModel;

        /// <summary>
        /// Passing the reference of <see cref="DRSMainViewModel"/> to manage <see cref="YApplicationSpecificActionItem"/> Insert.
        /// </summary>
        /// <param name="viewModel"></param>
        public FunctionProvider(DRSMainViewModel viewModel)
        {
            // There is no null check here, so a null view model shows up only later, as an
            // exception on the first property read or invocation.
            this.viewModel = viewModel;
        }

        #region IFunctionProvider Members

        #region ApplicationSpecificActions

        /// <summary>
        /// IDevicePropertiesのFunction実装クラスは、このプロパティを実装する場合、
        /// OnFunctionChangedイベントを発生するようにしてください。
        /// </summary>
        public IEnumerable<YApplicationSpecificActionItem> CustomActions
        {
            get 
            {
                // Nothing is cached, so each read returns whatever collection the view model holds
                // at that moment.
                return viewModel.CustomActions;
            }
        }

        public void RaiseOnFunctionChangedEvent()
        {
            // The null test skips raising when nothing has subscribed; otherwise both lists are
            // read anew for the event arguments.
            if (OnFunctionChanged != null)
                OnFunctionChanged(
                    this,
                    new FunctionChangedEventArgs(
                        this.StandardActions,
                        this.CustomActions));
        }

        /// <summary>
        /// ApplicationSpecificActionsの変更する場合、アドバンス機能アプリケーションから発生するイベント。
        /// </summary>
        public event FunctionChangedEventHandler OnFunctionChanged;

        #endregion ApplicationSpecificActions

        #region StandardActions

        /// <summary>
        /// 標準アクション一覧
        /// </summary>
        public IEnumerable<YStandardActionItem> StandardActions
        {
            get 
            {
                return viewModel.StandardActions;
            }
        }

        #endregion StandardActions

        /// <summary>
        /// ApplicationSpecificAction.Action呼び出し
        /// </summary>
        /// <param name="actionId">custom action id</param>
        public void InvokeCustomAction(int actionId)
        {
            // The closure captures actionId, so the queued call uses the value passed in even
            // though it runs later.
            Action invokeAction = new Action(() =>
            {
                viewModel.InvokeCustomAction(actionId);
            });

            // A null callback and state mean nothing is notified when the call ends; the caller
            // returns at once and gets no result.
            invokeAction.BeginInvoke(null, null);
        }

        /// <summary>
        /// StandardAction.Action呼び出し
        /// </summary>
        /// <param name="actionId">standard action id</param>
        public void InvokeStandardAction(YStandardActionId actionId)
        {
            Action invokeAction = new Action(() =>
            {
                viewModel.InvokeStandardAction(actionId);
            });

            // Same asynchronous start as for custom actions: the host is not blocked while the
            // view model handles the standard action.
            invokeAction.BeginInvoke(null, null);
        }

        #endregion IFunctionProvider Members
    }
}
