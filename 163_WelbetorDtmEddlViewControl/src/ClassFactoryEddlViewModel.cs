using System;
using Fdt.Dtm.Infrastructure;
using Welbetor.Dds.Hart;
using ValueType = Welbetor.Dds.Hart.ValueType;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Factory for view models. Only one instance is kept, created on first request without
    /// locking.
    /// </summary>
    public class ClassFactoryEddlViewModel
    {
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
            // Unlike the view factories, a null item throws here instead of giving null.
            if (_item == null)
            {
                throw new ArgumentNullException("IItemBaseInformation");
            }

            IEddlBaseItem eddlBaseItem = null;
            // Only menus and variables are handled; any other type returns null.
            switch (_item.type)
            {
                //メニュータイプクラス
                case ItemType.iT_Menu:
                    // The cast result is not checked. An item whose type says menu but which is
                    // not an IMenu would give a NullReferenceException in CreateMenuInstance when
                    // its style is read.
                    var item = _item as IMenu;
                    eddlBaseItem = CreateMenuInstance(item);
                    break;
                //バリアブルタイプクラス
                case ItemType.iT_Variable:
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

            // This switch has no effect: every style falls through to the same base menu view
            // model below.
            switch (_menuItem.style)
            {
                case MenuStyle.MS_Unknown:
                case MenuStyle.MS_Menu:     //Menuスタイル
                case MenuStyle.MS_Table:

                case MenuStyle.MS_GroupBox: //GroupBoxスタイル
                    break;
                case MenuStyle.MS_TabSheet: //TabSheetスタイル
                    break;
            }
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
            // These branches mirror the online view factory so that each view gets the view model
            // of its own type.
            switch (_variableItem.type_size.type)
            {
                case Welbetor.Dds.Hart.ValueType.vT_ASCII:  
                case Welbetor.Dds.Hart.ValueType.vT_Password:
                    eddlBaseItem = EddlStrVariableViewModel.CreateInstance(_variableItem);
                    break;
                case Welbetor.Dds.Hart.ValueType.vT_Float:
                case Welbetor.Dds.Hart.ValueType.vT_HartFloat:
                case Welbetor.Dds.Hart.ValueType.vT_Signed:
                case Welbetor.Dds.Hart.ValueType.vT_Unsigned:
                    eddlBaseItem = EddlNumericVariableViewModel.CreateInstance(_variableItem);
                    break;
                case Welbetor.Dds.Hart.ValueType.vT_Enumerated:
                    eddlBaseItem = EddlEnumVariableViewModel.CreateInstance(_variableItem);
                    break;
                case Welbetor.Dds.Hart.ValueType.vT_BitEnumerated:
                    eddlBaseItem = EddlBitEnumVariableViewModel.CreateInstance(_variableItem);
                    break;
                case Welbetor.Dds.Hart.ValueType.vT_Time_Value:
                    eddlBaseItem = EddlDateVariableViewModel.CreateInstance(_variableItem);
                    break;
                case Welbetor.Dds.Hart.ValueType.vT_TimeValue:
                    eddlBaseItem = EddlTimeValueVariableViewModel.CreateInstance(_variableItem);
                    break;
                case Welbetor.Dds.Hart.ValueType.vT_Invalid:
                case Welbetor.Dds.Hart.ValueType.vT_Undefined:
                default:
                    // The cast picks the IItemBaseInformation overload of CreateInstance.
                    eddlBaseItem = EddlVariableViewModelBase.CreateInstance((IItemBaseInformation)_variableItem);
                    break;
            }

            return eddlBaseItem;
        }
        
    }
}
