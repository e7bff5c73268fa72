/*
 * Shows one EDDL function-access item as a user control and runs it from a button. CreateInstance
 * is the only way to get an instance, because the constructor is private. It pairs a new view with
 * a view model built from the item, passes the main frame and the view to the view model's Create,
 * and then binds the view model as the DataContext. A click forwards to the view model's Excecute,
 * and a double click is marked as handled.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using Fdt.Dtm.Infrastructure;

namespace Welbetor.Dtm.EddlViewControl
{
    public partial class CustomEddlUiFunctionAccessView : UserControl
    {

        #region 変数定義
        List<ContentControl> chilidViewItems;

        #endregion


        #region コンストラクタ

        /// <summary>
        /// The constructor is private, so every view is created through CreateInstance and receives
        /// its view model there.
        /// </summary>
        private CustomEddlUiFunctionAccessView()
        {
            this.InitializeComponent();

            this.chilidViewItems = new List<ContentControl>();
        }

        #endregion

        #region Viewの登録解除
        /// <summary>
        /// Viewの生成を行う
        /// </summary>
        /// <param name="_item">対応するデバイスEddlアイテム情報</param>
        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item, QualifierType qual)
        {
            ContentControl result = new CustomEddlUiFunctionAccessView();
            // The cast throws InvalidCastException if the factory returns any other type.
            CustomEddlUiFunctionAccessViewModel vm = (CustomEddlUiFunctionAccessViewModel)CustomEddlUiFunctionAccessViewModel.CreateInstance(_item);

            vm.Create(ref mainFrame, ref result);

            // DataContext is assigned only after Create has run, so bindings never see a view
            // model that has not been set up.
            result.DataContext = vm;
            return result;
        }
        #endregion

        #region 各種の更新

        /// <summary>
        /// 表示を子階層を更新する
        /// </summary>
        public void AddChildView(ContentControl viewItem)
        {
            this.chilidViewItems.Add(viewItem);
        }

        public void UpdateData(List<IEddlBaseItem> viewModels)
        {

        }

        #endregion
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext == null)
            {
                return;
            }

            // With any other DataContext type, the click does nothing.
            if (this.DataContext is CustomEddlUiFunctionAccessViewModel)
            {
                ((CustomEddlUiFunctionAccessViewModel)this.DataContext).Excecute();
            }
        }

        private void Button_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            //ボタンをダブルクリックしたときにMainFrame側でwebbrowserを開かないため。            
            e.Handled = true;
        }
    }
}
