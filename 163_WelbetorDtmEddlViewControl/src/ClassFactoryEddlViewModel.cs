/*
 * Builds the view model that matches one EDDL item, without creating any view. CreateInstance
 * branches on the item's type. Menus go to CreateMenuInstance and get the menu view model base,
 * and variables go to CreateVariableInstance, which picks a view model by value type. The factory
 * is shared through CreateClassFactoryEddlViewModel and holds no other state. Menu and variable
 * are the only item types that produce a result; other types give null.
 */
using System;
using Fdt.Dtm.Infrastructure;
using Welbetor.Dds.Hart;
using ValueType = Welbetor.Dds.Hart.ValueType;
using EddlTimeValueVariableViewModel = Welbetor.Dtm.EddlViewControl.ViewModelTouch.EddlTimeValueVariableViewModel;

namespace Welbetor.Dtm.EddlViewControl
{
    public class ClassFactoryEddlViewModel
    {
        /// <summary>
        /// Created on the first call to CreateClassFactoryEddlViewModel and returned to every later
        /// caller.
        /// </summary>
        private static ClassFactoryEddlViewModel _eddlView = null;

        /// <summary>
        /// Create an instance object of the Eddl ViewModel.
        /// </summary>
        /// <returns>Class factory object of Eddl ViewModel.</returns>
        public static ClassFactoryEddlViewModel CreateClassFactoryEddlViewModel()
        {
            if (_eddlView == null)
            {
                _eddlView = new ClassFactoryEddlViewModel();
            }
            return _eddlView;
        }

        /// <summary>
        /// Create an WPF Control instance of IEddlItemBase class.
        /// </summary>
        /// <param name="_item">IEddlItemBase item.</param>
        /// <returns>ContentControl instance object or null.</returns>
        /// <exception cref="System.ArgumentNullException">_item was null.</exception>
        public IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            // Here a null item throws ArgumentNullException, where the view factories return null
            // instead.
            if (_item == null)
            {
                throw new ArgumentNullException("IItemBaseInformation");
            }

            IEddlBaseItem eddlBaseItem = null;
            // Any item type other than MENU or VARIABLE returns null even though the item was not
            // null.
            switch (_item.type)
            {
                //メニュータイプクラス
                case ItemType.MENU:
                    var item = _item as IMenu;
                    eddlBaseItem = CreateMenuInstance(item);
                    break;
                //バリアブルタイプクラス
                case ItemType.VARIABLE:
                    var varItem = _item as IVariable;
                    eddlBaseItem = CreateVariableInstance(varItem);
                    break;
                
            }

            return eddlBaseItem;
        }

        /// <summary>
        /// Create an WPF Control instance of IMenu class.
        /// </summary>
        /// <param name="_menuItem">IMenu item.</param>
        /// <returns>ContentControl instance object or null.</returns>
        private IEddlBaseItem CreateMenuInstance(IMenu _menuItem)
        {
            IEddlBaseItem eddlBaseItem = null;

            switch (_menuItem.style)
            {
                case MenuStyle.UNDEFINED:
                case MenuStyle.MENU:     //Menuスタイル
                case MenuStyle.TABLE:

                case MenuStyle.GROUP: //GroupBoxスタイル
                    break;
                case MenuStyle.PAGE: //TabSheetスタイル
                    break;
            }
            // Every menu style, listed or not, leaves the switch and gets the same menu view model
            // base.
            eddlBaseItem = EddlMenuViewModelBase.CreateInstance(_menuItem);
            return eddlBaseItem;
        }

        /// <summary>
        /// Create an WPF Control instance of IVariable class.
        /// </summary>
        /// <param name="_variableItem">IVariable item.</param>
        /// <returns>ContentControl instance object or null.</returns>
        private IEddlBaseItem CreateVariableInstance(IVariable _variableItem)
        {
            IEddlBaseItem eddlBaseItem = null;
            // The numeric type code is cast to ValueType, so codes with no named member reach the
            // default branch.
            switch ((Welbetor.Dds.Hart.ValueType)_variableItem.type_size.type)
            {
                case Welbetor.Dds.Hart.ValueType.ASCII:  
                case Welbetor.Dds.Hart.ValueType.PACKED_ASCII:
                case Welbetor.Dds.Hart.ValueType.PASSWORD:
                    eddlBaseItem = EddlStrVariableViewModel.CreateInstance(_variableItem);
                    break;
                case Welbetor.Dds.Hart.ValueType.FLOAT:
                case Welbetor.Dds.Hart.ValueType.DOUBLE:
                case Welbetor.Dds.Hart.ValueType.INTEGER:
                case Welbetor.Dds.Hart.ValueType.UNSIGNED:
                    eddlBaseItem = EddlNumericVariableViewModel.CreateInstance(_variableItem);
                    break;
                case Welbetor.Dds.Hart.ValueType.ENUMERATED:
                    eddlBaseItem = EddlEnumVariableViewModel.CreateInstance(_variableItem);
                    break;
                case Welbetor.Dds.Hart.ValueType.BIT_ENUMERATED:
                    eddlBaseItem = EddlBitEnumVariableViewModel.CreateInstance(_variableItem);
                    break;
                case Welbetor.Dds.Hart.ValueType.DATE:
                    eddlBaseItem = EddlDateVariableViewModel.CreateInstance(_variableItem);
                    break;
                case Welbetor.Dds.Hart.ValueType.TIME_VALUE:
                    // Through the using alias at the top of the file, this resolves to the class
                    // in the ViewModelTouch namespace.
                    eddlBaseItem = EddlTimeValueVariableViewModel.CreateInstance(_variableItem);
                    break;
                case Welbetor.Dds.Hart.ValueType.MAX_TYPE:
                case Welbetor.Dds.Hart.ValueType.UNUSED:
                default:
                    // MAX_TYPE, UNUSED and unknown codes get the base variable view model.
                    eddlBaseItem = EddlVariableViewModelBase.CreateInstance((IItemBaseInformation)_variableItem);
                    break;
            }

            return eddlBaseItem;
        }
        
    }
}
