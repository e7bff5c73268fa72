/*
 * Contract for a factory that builds a ContentControl from two item descriptors and a qualifier,
 * with the main frame passed by reference.
 */
using System.Windows;
using System.Windows.Controls;
using Welbetor.Dds.Hart;
using Fdt.Dtm.Infrastructure.UserInterface;

namespace Welbetor.Dtm.EddlViewControl.Views.Factory
{
    /// <summary>
    /// Declared without an access modifier, so the interface is internal and visible only within
    /// this assembly.
    /// </summary>
    interface IOfflineEddlViewFactory
    {
        #region public functions
        /// <summary>
        /// EDDL画面のインスタンスを生成する
        /// </summary>
        /// <param name="mainFrame">画面に渡す引数</param>
        /// <param name="_item1">ItemID, LocalParameterまたはVariableIdsを指定してあるDESCRIPTOR</param>
        /// <param name="_item2">ItemID, LocalParameterまたはVariableIdsを指定してあるDESCRIPTOR</param>
        /// <param name="qual">Qualifier</param>
        /// <returns></returns>
        ContentControl CreateInstance(ref IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item1, IItemBaseInformation _item2, QualifierType qual);
        #endregion
    }
}
