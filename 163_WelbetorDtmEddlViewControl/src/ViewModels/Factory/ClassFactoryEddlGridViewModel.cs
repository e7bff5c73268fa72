/*
 * Builds grid view models for EDDL items. CreateClassFactoryEddlViewModel lazily creates one
 * shared factory and hands it out on every call. CreateInstance switches on the item's type tag:
 * menus go to the menu base factory, and variables go to a view model picked by the variable's
 * value type. Any other item type gives null. The factory keeps no per-item state, so the shared
 * instance serves every caller alike.
 */
using System;
using Welbetor.Dtm.EddlViewControl.ViewModels.ViewModelGridData;
using Welbetor.Dds.Hart;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;

namespace Welbetor.Dtm.EddlViewControl.ViewModels.Factory
{
    public class ClassFactoryEddlGridViewModel
    {
        #region フィールド

        /// <summary>
        /// The shared instance, set on the first call and never cleared afterwards.
        /// </summary>
        private static ClassFactoryEddlGridViewModel _eddlView;

        #endregion

        #region プロパティ


        #endregion

        #region Function members

        #region public functions

        /// <summary>
        /// Class行サービスを生成
        /// </summary>
        /// <returns>Class行サービス</returns>
        public static ClassFactoryEddlGridViewModel CreateClassFactoryEddlViewModel()
        {
            // Creates the factory only on the first call. Later calls return the same object.
            if (_eddlView == null)
            {
                _eddlView = new ClassFactoryEddlGridViewModel();
            }
            return _eddlView;
        }

        /// <summary>
        /// EDDL画面のインスタンスを生成する
        /// </summary>
        /// <param name="_item">ItemID, LocalParameterまたはVariableIdsを指定してあるDESCRIPTOR</param>
        /// <returns></returns>
        public IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            // A null item throws at once instead of falling through and returning null.
            if (_item == null) throw new ArgumentNullException("IItemBaseInformation");
            IEddlBaseItem ret = null;

            // Only MENU and VARIABLE items produce a view model. Any other type leaves ret null,
            // so callers must handle a null result.
            switch (_item.type)
            {
                case ItemType.MENU:
                    // The as-cast relies on the type tag matching the object's interface. On a
                    // mismatch, null reaches CreateMenuInstance, which then reads style from it.
                    IMenu menu_item = _item as IMenu;
                    ret = this.CreateMenuInstance(menu_item);
                    break;

                case ItemType.VARIABLE:
                    IVariable varibale_item = _item as IVariable;
                    ret = this.CreateVariableInstance(varibale_item);
                    break;
            }

            return ret;
        }
        #endregion

        #region private functions

        /// <summary>
        /// Menu行サービスを生成
        /// </summary>
        /// <param name="_menuItem">IMenu</param>
        /// <returns>Menu行サービス</returns>
        private IEddlBaseItem CreateMenuInstance(IMenu _menuItem)
        {
            IEddlBaseItem result =  null;
            // Every style takes the default branch, so all menus go to
            // EddlMenuViewModelBase.CreateInstance whatever their style.
            switch ( _menuItem.style )
            {
                default:
                    result = EddlMenuViewModelBase.CreateInstance(_menuItem);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Variable行サービスを生成
        /// </summary>
        /// <param name="_variableItem">IVariable</param>
        /// <returns>Variable行サービス</returns>
        private IEddlBaseItem CreateVariableInstance(IVariable _variableItem)
        {
            IEddlBaseItem result = null;
            // The raw type code is cast to the value type enum to choose a specialised grid view
            // model. For example, FLOAT and UNSIGNED share the numeric model, and ASCII and
            // PASSWORD share the string model.
            switch ((Welbetor.Dds.Hart.ValueType)_variableItem.type_size.type)
            {
                case Welbetor.Dds.Hart.ValueType.ASCII:
                case Welbetor.Dds.Hart.ValueType.PASSWORD:
                    result = EddlGridStrVariableViewModel.CreateInstance(_variableItem);
                    break;

                case Welbetor.Dds.Hart.ValueType.INTEGER:
                case Welbetor.Dds.Hart.ValueType.FLOAT:
                case Welbetor.Dds.Hart.ValueType.UNSIGNED:
                case Welbetor.Dds.Hart.ValueType.DOUBLE:
                    result = EddlGridNumericVariableViewModel.CreateInstance( _variableItem );
                    break;
                case Welbetor.Dds.Hart.ValueType.ENUMERATED:
                    result = EddlGridEnumVariableViewModel.CreateInstance( _variableItem );
                    break;

                case Welbetor.Dds.Hart.ValueType.BIT_ENUMERATED:
                    result = EddlGridBitEnumVariableViewModel.CreateInstance( _variableItem );
                    break;
                case Welbetor.Dds.Hart.ValueType.DATE:
                    result = EddlGridDateVariableViewModel.CreateInstance(_variableItem);
                    break;
                case Welbetor.Dds.Hart.ValueType.TIME_VALUE:
                    result = EddlGridTimeValueVariableViewModel.CreateInstance(_variableItem);
                    break;

                // Any value type not listed above, including an unrecognised code, falls back to
                // the generic variable view model.
                default:
                    result = EddlVariableViewModelBase.CreateInstance(_variableItem);
                    break;
            }
            return result;
        }

        #endregion
        #endregion
    }
}
