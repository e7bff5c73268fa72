/*
 * Shows a time-valued variable. CreateInstance pairs the view with its time view model and hands
 * over the qualifier before the view model's Create runs. Every text edit reruns the view model's
 * validation.
 */
using System.Windows;
using System.Windows.Controls;

using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;


using System.Windows.Markup;
using System.IO;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.QualeNor;
using Fdt.Dtm.CommonComponent.Contract;
using EddlTimeValueVariableViewModel = Welbetor.Dtm.EddlViewControl.ViewModelTouch.EddlTimeValueVariableViewModel;


namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// 時間型変数のビューです。
    /// </summary>
    public partial class EddlTimeValueVariableView : UserControl
    {
        private EddlTimeValueVariableView()
            : base()
        {
            InitializeComponent();
        }

        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item, QualifierType qual)
        {
            ContentControl component = new EddlTimeValueVariableView();
            var viewModel = (EddlTimeValueVariableViewModel)EddlTimeValueVariableViewModel.CreateInstance(_item);
            // The qualifier is set ahead of Create, so the view model already holds it while
            // Create runs against this control.
            viewModel.Qual = qual;
            viewModel.Create(ref mainFrame, ref component);
            component.DataContext = viewModel;
            return component;
        }

        /// <summary>
        /// TextBoxの文字が変更された際のイベント。
        /// MenuTreeItemVM内にあるInputCheckMethod(またはその内部でコールされているメソッド)を実行して、
        /// データ検査を行う。
        /// </summary>
        private void ViewVariableValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tbx = sender as TextBox;
            if (tbx != null)
            {
                //INPUTチェック
                EddlTimeValueVariableViewModel vm = this.DataContext as EddlTimeValueVariableViewModel;
                // Checks the view model's DisplayValue rather than tbx.Text.
                vm.CheckValidation(vm.DisplayValue);
                // Any status other than None sets RunningUpload to Hidden; a status of None leaves
                // RunningUpload as it was.
                if (vm.InputDataStatus != inputDataStates.None)
                    vm.RunningUpload = Visibility.Hidden;
            }
        }
    }
}
