/*
 * Chooses the WPF control that shows one EDDL item in offline mode, where each variable comes as a
 * pair of items and both are handed to the view. CreateInstance branches on the first item's type.
 * Variables go on to CreateVariableInstance, which picks a view class by value type, and menus go
 * to the block view with only the first item. The factory keeps no state besides its own shared
 * instance, which it hands out through CreateClassFactoryOfflineEddlView. Item types other than
 * variable and menu produce null.
 */
using Fdt.Dtm.Infrastructure.UserInterface;
using System.Windows.Controls;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.Views;

namespace Welbetor.Dtm.EddlViewControl
{
    public class ClassFactoryEddlOfflineView
    {
        /// <summary>
        /// Holds the one factory instance; it is created on the first call to
        /// CreateClassFactoryOfflineEddlView and returned on every later call.
        /// </summary>
        private static ClassFactoryEddlOfflineView _eddlView = null;

        /// <summary>
        /// Create an instance object of the Eddl View Class factory.
        /// </summary>
        /// <returns>Class factory object of Eddl View.</returns>
        public static ClassFactoryEddlOfflineView CreateClassFactoryOfflineEddlView()
        {
            if (_eddlView == null)
            {
                _eddlView = new ClassFactoryEddlOfflineView();
            }
            return _eddlView;
        }

        /// <summary>
        /// Create an WPF Control instance of IEddlItemBase class.
        /// </summary>
        /// <param name="mainFrame">Main frame.</param>
        /// <param name="_item1">IEddlItemBase 1st item.</param>
        /// <param name="_item2">IEddlItemBase 2nd item.</param>
        /// <param name="qual">Device Status.</param>
        /// <returns>ContentControl instance object or null.</returns>
        public ContentControl CreateInstance(ref IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item1,
            IItemBaseInformation _item2, QualifierType qual)
        {
            ContentControl contentControl = null;
            // A null first item gives null at once; a null second item is only checked in the
            // variable branch.
            if (_item1 == null)
            {
                return contentControl;
            }

            switch (_item1.type)
            {
                // Variable Type class.
                case ItemType.VARIABLE:
                    var varitem1 = _item1 as IVariable;
                    var varitem2 = _item2 as IVariable;
                    // Both items must be IVariable. If either cast fails, no view is built and the
                    // caller gets null.
                    if (varitem1 != null && varitem2 != null)
                    {
                        contentControl = CreateVariableInstance(ref mainFrame, varitem1, varitem2, qual);
                    }

                    break;
                case ItemType.MENU:
                    // Menus use only the first item; the second item and qual are not passed on.
                    contentControl = EddlOfflineBlockView.CreateInstance(mainFrame, _item1);
                    break;
               
            }

            return contentControl;
        }

       
        
        /// <summary>
        /// Create an WPF Control instance of IVariable class.
        /// </summary>
        /// <param name="mainFrame">Main frame.</param>
        /// <param name="_variableItem1">IVariable item of device data.</param>
        /// <param name="_variableItem2">IVariable item of HHT data.</param>
        /// <param name="qual">Device Status.</param>
        /// <returns>ContentControl instance object or null.</returns>
        private ContentControl CreateVariableInstance(ref IWpfEddlCommunicateFunction mainFrame,
            IVariable _variableItem1, IVariable _variableItem2, QualifierType qual)
        {
            ContentControl contentControl = null;
            // The stored numeric type code is cast to ValueType, so a code with no named member
            // falls to the default branch. PACKED_ASCII is not listed here, so a packed string
            // variable gets EddlOfflineVariableView rather than the string view.
            switch ((Welbetor.Dds.Hart.ValueType)_variableItem1.type_size.type)
            {
                case Welbetor.Dds.Hart.ValueType.ASCII:  
                case Welbetor.Dds.Hart.ValueType.PASSWORD:
                    contentControl = EddlOfflineStrVariableView.CreateInstance(mainFrame, _variableItem1, _variableItem2, qual);
                    break;
                case Welbetor.Dds.Hart.ValueType.FLOAT:
                case Welbetor.Dds.Hart.ValueType.DOUBLE:
                case Welbetor.Dds.Hart.ValueType.INTEGER:
                case Welbetor.Dds.Hart.ValueType.UNSIGNED:
                    contentControl = EddlOfflineNumericVariableView.CreateInstance(mainFrame, _variableItem1, _variableItem2, qual);
                    break;
                case Welbetor.Dds.Hart.ValueType.ENUMERATED:
                    contentControl = EddlOfflineEnumVariableView.CreateInstance(mainFrame, _variableItem1, _variableItem2, qual);
                    break;
                case Welbetor.Dds.Hart.ValueType.BIT_ENUMERATED:
                    contentControl = EddlOfflineBitEnumVariableView.CreateInstance(mainFrame, _variableItem1, _variableItem2, qual);
                    break;
                case Welbetor.Dds.Hart.ValueType.DATE:
                    contentControl = EddlOfflineDateVariableView.CreateInstance(mainFrame, _variableItem1, _variableItem2, qual);
                    break;
                // TIME_VALUE builds no control, so the result stays null for time variables.
                case Welbetor.Dds.Hart.ValueType.TIME_VALUE:
                    break;
                case Welbetor.Dds.Hart.ValueType.MAX_TYPE:
                case Welbetor.Dds.Hart.ValueType.UNUSED:
                // MAX_TYPE, UNUSED and any other code share the generic variable view, so every
                // value type except TIME_VALUE yields a control.
                default:
                    contentControl = EddlOfflineVariableView.CreateInstance(mainFrame, _variableItem1, _variableItem2, qual);
                    break;
            }
            return contentControl;
        }
    }

}
