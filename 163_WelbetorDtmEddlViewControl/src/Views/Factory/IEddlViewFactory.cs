using System.Windows;
using System.Windows.Controls;
using Welbetor.Dtm.EddlViewControl.Views;
using Welbetor.Dtm.EddlViewControl.ViewModels.Factory;
using Welbetor.Dds.Hart;
using Fdt.Dtm.Infrastructure.UserInterface;

namespace Welbetor.Dtm.EddlViewControl.Views.Factory
{
    /// <summary>
    /// Builds the WPF content shown for a DD item. mainFrame is passed by ref, so an implementation
    /// can replace the caller's reference. CreateLayoutViewInstance takes the menu together with
    /// its child items.
    /// </summary>
    public interface IEddlViewFactory
    {
        #region public functions
        /// <summary>
        /// EDDL画面のインスタンスを生成する
        /// </summary>
        /// <param name="mainFrame">画面に渡す引数</param>
        /// <param name="_item">ItemID, LocalParameterまたはVariableIdsを指定してあるDESCRIPTOR</param>
        /// <param name="qual">Qualifier</param>
        /// <returns></returns>
        ContentControl CreateInstance(ref IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item, QualifierType qual);

        /// <summary>
        /// EDDL画面のインスタンスを生成する
        /// </summary>
        /// <param name="mainFrame">画面に渡す引数</param>
        /// <param name="_item">ItemID, LocalParameterまたはVariableIdsを指定してあるDESCRIPTOR/Variableまたはは通常のDDのitem</param>
        /// <param name="qual">Qualifier</param>
        /// <returns></returns>
        ContentControl CreateItemBaseInstance(ref IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item, QualifierType qual);

        /// <summary>
        /// EDDL画面のインスタンスを生成する
        /// </summary>
        /// <param name="mainFrame">画面に渡す引数</param>
        /// <param name="_item">ItemID, LocalParameterまたはVariableIdsを指定してあるDESCRIPTOR</param>
        /// <param name="qual">Qualifier</param>
        /// <returns></returns>
        ContentControl CreateItemCustomInstance(ref IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item, QualifierType qual);

        /// <summary>
        /// Layout画面のインスタンスを生成する
        /// </summary>
        /// <param name="mainFrame">画面に渡す引数</param>
        /// <param name="_menuItem">ItemID, LocalParameterまたはVariableIdsを指定してあるDESCRIPTOR</param>
        /// <param name="_menu_item_Items">_menu_item_Items</param>
        /// <returns></returns>
        ContentControl CreateLayoutViewInstance(ref IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _menuItem, IItemBaseInformation[] _menu_item_Items);
        #endregion
    }
}
