/*
 * Touch control for editing a numeric EDDL variable. CreateInstance builds the view, gets a view
 * model from the item, sets its qualifier, lets the view model set itself up with the
 * communication function and the view, and then binds it as DataContext. Gaining focus starts the
 * view model's pre-edit actions. Each text change validates the view model's DisplayValue and,
 * once an input status exists, hides the upload indicator and runs the post-edit actions. Dispose
 * passes disposal on to the DataContext.
 */
namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
	using System.Windows.Controls;

	using Fdt.Dtm.Infrastructure.UserInterface;
	using Welbetor.Dds.Hart;
	using Welbetor.Dtm.EddlViewControl.ViewModelTouch;

	/// <summary>
	/// EddlNumericVariableView.xaml の相互作用ロジック
	/// </summary>
	public partial class EddlNumericVariableView : IDisposable
	{
		/// <summary>
		/// EddlNumericVariableView を初期化します
		/// </summary>
		private EddlNumericVariableView()
		{
			// The constructor is private, so instances come only from CreateInstance, which also
			// attaches the view model.
			this.InitializeComponent();
		}

		/// <summary>
		/// UserControlのインスタンスを作成します
		/// </summary>
		/// <param name="mainFrame">EDDL通信機能の初期化パラメータ</param>
		/// <param name="_item">EDDLアイテム</param>
		/// <returns>UserControlのインスタンス</returns>
		public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item, QualifierType qual)
		{
			ContentControl view = new EddlNumericVariableView();
                                EddlNumericVariableViewModel viewModel = (EddlNumericVariableViewModel)(EddlNumericVariableViewModel.CreateInstance(_item));

			// Qual is assigned before Create runs, so the view model already holds the caller's
			// qualifier during its setup.
			viewModel.Qual = qual;

			/* UserControlの作成処理を実装します。 */
			viewModel.Create(ref mainFrame, ref view);
			// DataContext is assigned only after Create, and the event handlers below read the
			// view model back from it.
			view.DataContext = viewModel;

			return view;
		}

        /// <summary>
        /// EDDLの入力値が変更されたときに実行されるメソッド
        /// </summary>
        /// <param name="sender">変更がかけられたSender</param>
        /// <param name="e">入力値が変更されたときのイベントデータ</param>
        private void ViewVariableValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox propertyControl = sender as TextBox;

            if (propertyControl != null)
            {
                //viewModelから値が受信出来ていれば画像表示とツールチップを更新する
                EddlNumericVariableViewModel viewModel = this.DataContext as EddlNumericVariableViewModel;

                // Validation checks the view model's DisplayValue, not the sender's Text.
                viewModel.CheckValidation(viewModel.DisplayValue);

                // Set the timer state of parameter.
                if (viewModel.InputDataStatus != inputDataStates.None)
                {
                    // Any status other than None hides the upload indicator and runs the post-edit
                    // actions. With None, the handler only validates.
                    viewModel.RunningUpload = Visibility.Hidden;
                    viewModel.ExecutePostEditActions();
                }
            }
        }

		/// <summary>
		/// 配下にあるオブジェクトの Dispose メソッドを呼び出します
		/// </summary>
		public void Dispose()
		{
			// Only the DataContext is disposed. If it is null or not IDisposable, Dispose does
			// nothing.
			IDisposable item = this.DataContext as IDisposable;

			if (item != null)
			{
				item.Dispose();
			}
		}

		#region IU function
		private void ViewVariableValue_GotFocus(object sender, RoutedEventArgs e)
		{
			EddlNumericVariableViewModel viewModel = this.DataContext as EddlNumericVariableViewModel;

			if (viewModel == null)
			{
				return;
			}

			// Entering the text box runs the pre-edit actions, which pair with
			// ExecutePostEditActions in the text-change handler. A null DataContext skips them.
			viewModel.ExecutePreEditActions();
		}
		#endregion
	}
}
