/*
 * Picks the view model for a parsed device item. A single shared factory, returned by
 * CreateClassFactoryEddlViewModel, dispatches CreateInstance on the item's type tag. Variables go
 * to CreateVariableInstance, which chooses a string, numeric, enumerated, bit-enumerated or base
 * variable view model from the variable's value type. Menus go to CreateMenuInstance. Item types
 * without a case give null, so callers must handle a null result.
 */
using System;
using System.Windows.Controls;
// For WPF
using Fdt.Dtm.Infrastructure;
using Welbetor.Dtm.QualeNor.Common;
using Welbetor.Dds.Hart;

namespace Welbetor.Dtm.QualeNor
{
    public class ClassFactoryEddlViewModel 
    {
        /// <summary>
        /// Shared instance, created on the first CreateClassFactoryEddlViewModel call and returned
        /// by every later one.
        /// </summary>
        private static ClassFactoryEddlViewModel _eddlView = null;

        public static ClassFactoryEddlViewModel CreateClassFactoryEddlViewModel()
        {
            if (_eddlView == null)
            {
                _eddlView = new ClassFactoryEddlViewModel();
            }

            return _eddlView;
        }

        public IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            // A null item is rejected before its type is read.
            if (_item == null)
            {
                throw new ArgumentNullException("IItemBaseInformation");
            }

            IEddlBaseItem eddlView = null;

            switch (_item.type)
            {
                case ItemType.MENU:
                    // An item tagged MENU is expected to implement IMenu; the tag, not the
                    // object's class, picks the branch.
                    IMenu menu = _item as IMenu;
                    eddlView = this.CreateMenuInstance(menu);
                    break;

                case ItemType.VARIABLE:
                    IVariable variable = _item as IVariable;
                    eddlView = this.CreateVariableInstance(variable);
                    break;

                default:
                    break;
            }

            return eddlView;
        }

        private IEddlBaseItem CreateMenuInstance(IMenu _menuItem)
        {
            IEddlBaseItem returnValue = null;

            switch (_menuItem.style)
            {
                case MenuStyle.MENU:
                    break;

                case MenuStyle.DIALOG:
                    break;

                case MenuStyle.PAGE:
                    break;

                default:
                    break;
            }

            return returnValue;
        }

        private IEddlBaseItem CreateVariableInstance(IVariable _variableItem)
        {
            IEddlBaseItem returnValue = null;

            // The type code is cast through int into the Hart ValueType enum, so matching goes by
            // number. Any code without a named case, INDEX included, falls to
            // EddlVariableViewModelBase.
            switch ((Welbetor.Dds.Hart.ValueType)(int)_variableItem.type_size.type)
            {
                // Both ASCII encodings share the string view model.
                case Welbetor.Dds.Hart.ValueType.ASCII:
                case Welbetor.Dds.Hart.ValueType.PACKED_ASCII:
                    returnValue = EddlStrVariableViewModel.CreateInstance(_variableItem);
                    break;

                case Welbetor.Dds.Hart.ValueType.INTEGER:
                case Welbetor.Dds.Hart.ValueType.UNSIGNED:
                case Welbetor.Dds.Hart.ValueType.FLOAT:
                case Welbetor.Dds.Hart.ValueType.DOUBLE:
                    returnValue = EddlNumericVariableViewModel.CreateInstance(_variableItem);
                    break;

                case Welbetor.Dds.Hart.ValueType.ENUMERATED:
                    returnValue = EddlEnumVariableViewModel.CreateInstance(_variableItem);
                    break;

                case Welbetor.Dds.Hart.ValueType.BIT_ENUMERATED:
                    returnValue = EddlBitEnumVariableViewModel.CreateInstance(_variableItem);
                    break;

                // Date and time values get no view model here and return null.
                case Welbetor.Dds.Hart.ValueType.DATE_AND_TIME:
                case Welbetor.Dds.Hart.ValueType.TIME_VALUE:
                    break;

                case Welbetor.Dds.Hart.ValueType.INDEX:
                default:
                    returnValue = EddlVariableViewModelBase.CreateInstance(_variableItem);
                    break;   
            }

            return returnValue;
        }
    }
}
