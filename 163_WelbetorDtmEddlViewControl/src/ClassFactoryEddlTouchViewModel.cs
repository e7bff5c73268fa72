/*
 * Builds EDDL touch view models from item descriptions. CreateInstance dispatches on the item
 * kind, and a variable is dispatched again on its value type to one view model class's own
 * CreateInstance. A single factory object is shared through CreateClassFactoryEddlViewModel.
 */
using Fdt.Dtm.Infrastructure;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.ViewModelTouch;

namespace Welbetor.Dtm.EddlViewControl
{
    public class ClassFactoryEddlTouchViewModel
    {
        /// <summary>
        /// クロス生成<see cref="ClassFactoryEddlTouchViewModel"/> メソッド
        /// </summary>
        private static ClassFactoryEddlTouchViewModel _eddlView;
        /// <summary>
        /// Creates the factory on the first call and returns that same object on every later call.
        /// </summary>
        public static ClassFactoryEddlTouchViewModel CreateClassFactoryEddlViewModel()
        {
            if(_eddlView == null)
            {
                _eddlView= new ClassFactoryEddlTouchViewModel();
            }
            return _eddlView;
        }


        /// <summary>
        /// インスタンス生成<see cref="CreateInstance"/> メソッド
        /// </summary>
        /// <param name="_item">項目</param>
        public IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            // A null item is rejected at once, so the switch below can read its type safely.
            if (_item == null)
            {
                throw new System.ArgumentNullException("IItemBaseInformation");
             }
            
            IEddlBaseItem _eddlViewModelBase = null;
            // Only VARIABLE and MENU items produce a view model. Every other item kind falls
            // through the switch, and null is returned.
            switch (_item.type)
            {
                case ItemType.VARIABLE:
                    var variableItem = _item as IVariable;
                    _eddlViewModelBase = CreateVariableInstance(variableItem);
                    break;
                case ItemType.MENU:
                    var menuItem = _item as IMenu;
                    _eddlViewModelBase = CreateMenuInstance(menuItem);
                    break;
            }

            return _eddlViewModelBase;
        }

        /// <summary>
        /// 第1メニューインスタンス生成<see cref="CreateMenuInstance"/> メソッド
        /// </summary>
        /// <param name="_menuItem">第1メニュー項目</param>
        private IEddlBaseItem CreateMenuInstance(IMenu _menuItem)
        {
            IEddlBaseItem _eddlViewModelBase = null;
            // Menus have a single view model type, so no further dispatch by type is needed.
            _eddlViewModelBase = EddlMenuViewModelBase.CreateInstance(_menuItem);

            return _eddlViewModelBase;
        }




        /// <summary>
        /// 変数インスタンス生成<see cref="CreateVariableInstance"/> メソッド
        /// </summary>
        /// <param name="_variableItem">変数項目</param>
        private IEddlBaseItem CreateVariableInstance(IVariable _variableItem)
        {
            IEddlBaseItem _eddlViewModelBase = null;
            // The raw type code is cast to the Hart ValueType enum before the switch. For example,
            // ASCII and PACKED_ASCII both get the string view model, and DOUBLE, FLOAT, INTEGER
            // and UNSIGNED all share one numeric view model.
            switch ((Welbetor.Dds.Hart.ValueType)_variableItem.type_size.type)
            {
                case ValueType.ASCII:
                case ValueType.PACKED_ASCII:
                    _eddlViewModelBase = EddlStrVariableViewModel.CreateInstance(_variableItem);
                    break;
                case ValueType.DOUBLE:
                case ValueType.FLOAT:
                case ValueType.INTEGER:
                case ValueType.UNSIGNED:
                    _eddlViewModelBase = EddlNumericVariableViewModel.CreateInstance(_variableItem);
                    break;
                case ValueType.ENUMERATED:
                    _eddlViewModelBase = EddlEnumVariableViewModel.CreateInstance(_variableItem);
                    break;
                case ValueType.BIT_ENUMERATED:
                    _eddlViewModelBase = EddlBitEnumVariableViewModel.CreateInstance(_variableItem);
                    break;
                case ValueType.DATE:
                    _eddlViewModelBase = EddlDateVariableViewModel.CreateInstance(_variableItem);
                    break;
                case ValueType.TIME_VALUE:
                    _eddlViewModelBase = EddlTimeValueVariableViewModel.CreateInstance(_variableItem);
                    break;
                // Any value type not listed here, including a code outside the enum, gets the
                // generic variable view model instead of a specialised one.
                default:
                    _eddlViewModelBase = EddlVariableViewModelBase.CreateInstance(_variableItem);
                    break;
            }

            return _eddlViewModelBase;
        }





    }
}
