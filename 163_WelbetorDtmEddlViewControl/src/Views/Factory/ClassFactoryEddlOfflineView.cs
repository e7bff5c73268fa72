/*
 * Picks and builds the offline EDDL view control for an item. The static accessor hands out one
 * shared factory instance. CreateInstance sends blocks to the block view and variables to
 * CreateVariableInstance, which chooses a view type from the first variable's value type. Variable
 * views receive both items and the qualifier unchanged, while block views receive only the first
 * item. Null comes back whenever no view applies.
 */
namespace Welbetor.Dtm.EddlViewControl.Views.Factory
{
    using System.Windows.Controls;

    using Welbetor.Dds.Hart;

    using Fdt.Dtm.Infrastructure.UserInterface;
    using Welbetor.Dtm.EddlViewControl.ViewsTouch;
    using ValueType = Welbetor.Dds.Hart.ValueType;

    public class ClassFactoryEddlOfflineView : IOfflineEddlViewFactory
    {
        /// <summary>
        /// Shared instance, created on the first call to CreateClassFactoryOfflineEddlView and
        /// returned by every later call.
        /// </summary>
        private static ClassFactoryEddlOfflineView _eddlView = null;

        public static ClassFactoryEddlOfflineView CreateClassFactoryOfflineEddlView()
        {
            if (_eddlView == null)
            {
                _eddlView = new ClassFactoryEddlOfflineView();
            }

            return _eddlView;
        }

        /// <summary>
        /// The first item's type decides the view; a null first item, or a type other than VARIABLE
        /// and BLOCK, falls through and yields null.
        /// </summary>
        public ContentControl CreateInstance(ref IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item1, IItemBaseInformation _item2, QualifierType qual)
        {
            ContentControl result = null;
            if (_item1 == null)
            {
                return result;
            }

            switch (_item1.type)
            {
                case ItemType.VARIABLE:
                    IVariable _variableItem1 = _item1 as IVariable;
                    IVariable _variableItem2 = _item2 as IVariable;
                    // A variable view needs both items as IVariable; if either cast gives null,
                    // result stays null.
                    if ((_variableItem1 != null) && (_variableItem2 != null))
                    {
                        result = CreateVariableInstance(ref mainFrame, _variableItem1, _variableItem2, qual);
                    }

                    break;
                ////6.ブロック追加対応 2014/05/30
                case ItemType.BLOCK:
                    // Block views use only the first item; the second item and the qualifier are
                    // not passed on, and mainFrame is handed over by value.
                    result = EddlOfflineBlockView.CreateInstance(mainFrame, _item1);
                    break;
            }

            return result;
        }

        private ContentControl CreateVariableInstance(ref IWpfEddlCommunicateFunction mainFrame, IVariable _variableItem1, IVariable _variableItem2, QualifierType qual)
        {
            ContentControl result = null;
            // The variable's type_size.type is cast to the DDS ValueType enum, and only the first
            // item is consulted, so an ENUMERATED first item gets the enum view whatever the
            // second item's type.
            switch ((Welbetor.Dds.Hart.ValueType)_variableItem1.type_size.type)
            {
                ////数値
                case ValueType.FLOAT:
                case ValueType.UNSIGNED:
                case ValueType.INTEGER:
                case ValueType.DOUBLE:
                    result = EddlOfflineNumericVariableView.CreateInstance(mainFrame, _variableItem1, _variableItem2, qual);
                    break;

                ////文字列
                case ValueType.ASCII:
                case ValueType.PACKED_ASCII:
                    result = EddlOfflineStrVariableView.CreateInstance(mainFrame, _variableItem1, _variableItem2, qual);
                    break;

                ////列挙
                case ValueType.ENUMERATED:
                    result = EddlOfflineEnumVariableView.CreateInstance(mainFrame, _variableItem1, _variableItem2, qual);
                    break;
                    
                case ValueType.BIT_ENUMERATED:
                    result = EddlOfflineBitEnumVariableView.CreateInstance(mainFrame, _variableItem1, _variableItem2, qual);
                    break;

                ////日付
                case ValueType.DATE:
                    result = EddlOfflineDateVariableView.CreateInstance(mainFrame, _variableItem1, _variableItem2, qual);
                    break;

                ////時間
                case ValueType.TIME:
                    result = EddlOfflineTimeVariableView.CreateInstance(mainFrame, _variableItem1, _variableItem2, qual);
                    break;

                ////その他
                default:
                    // Any value type not listed above falls back to the generic offline variable
                    // view.
                    result = EddlOfflineVariableView.CreateInstance(mainFrame, _variableItem1, _variableItem2, qual);
                    break;
            }

            return result;
        }
    }
}
