/*
 * Chooses the WPF control that shows one EDDL item against live device data. CreateInstance
 * branches on the item's type: menus go to CreateMenuInstance, which picks a view by menu style,
 * and variables go to CreateVariableInstance, which picks one by value type. Edit displays get a
 * button view, and methods go straight to the method view. A single factory instance is shared
 * through CreateClassFactoryEddlView, and the methods keep no other state. When a type, style or
 * cast has no match, the caller gets null.
 */
using System.Windows.Controls;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;

namespace Welbetor.Dtm.EddlViewControl
{
    public class ClassFactoryEddlView
    {
        /// <summary>
        /// Set on the first call to CreateClassFactoryEddlView; later calls return this same
        /// object.
        /// </summary>
        private static ClassFactoryEddlView _eddlView = null;

        /// <summary>
        /// Create an instance object of the Eddl View Class factory.
        /// </summary>
        /// <returns>Class factory object of Eddl View.</returns>
        public static ClassFactoryEddlView CreateClassFactoryEddlView()
        {
            if (_eddlView == null)
            {
                _eddlView = new ClassFactoryEddlView();
            }
            return _eddlView;
        }

        /// <summary>
        /// Create an WPF Control instance of IEddlItemBase class.
        /// </summary>
        /// <param name="mainFrame">Main frame.</param>
        /// <param name="_item">IEddlItemBase item</param>
        /// <param name="qual">Device Status.</param>
        /// <returns>ContentControl instance object or null.</returns>
        public ContentControl CreateInstance(ref IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item, QualifierType qual)
        {
            ContentControl contentControl = null;
            // A null item returns null rather than throwing.
            if (_item == null)
            {
                return contentControl;
            }

            // Only MENU, VARIABLE, METHOD and EDIT_DISP are handled; any other item type leaves
            // the result null.
            switch (_item.type)
            {
                //メニュータイプクラス
                case ItemType.MENU:
                    var item = _item as IMenu;
                    // The item's type tag and its runtime interface can disagree. A failed cast
                    // leaves null instead of passing null on to the style switch.
                    if (item != null)
                    {
                        contentControl = CreateMenuInstance(ref mainFrame, item, qual);
                    }
                    break;
                //バリアブルタイプクラス
                case ItemType.VARIABLE:
                    var varItem = _item as IVariable;
                    if (varItem != null)
                    {
                        contentControl = CreateVariableInstance(ref mainFrame, varItem, qual);
                    }
                    break;
                // Method items skip any cast check and go to the view with the base item as is.
                case ItemType.METHOD:
                    contentControl = EddlMethodView.CreateInstance(mainFrame, _item, qual);
                    break;
                case ItemType.EDIT_DISP:
                    var edit = _item as IEditDisplay;
                    if (edit != null)
                    {
                        contentControl = CreateEditDisplayInstance(ref mainFrame, edit, qual);
                    }
                    break;
                
            }
            
            return contentControl;
        }

        
        /// <summary>
        /// Public and static, so the same array is shared by every caller; the factory methods here
        /// do not read it.
        /// </summary>
        public static string[] exceptionMenuList = new string[] { "gauges_page_edd", "charts_page_edd", "save_csv_page_edd" };

        /// <summary>
        /// Create an WPF Control instance of IMenu class.
        /// </summary>
        /// <param name="mainFrame">Main frame.</param>
        /// <param name="_menuItem">IMenu item.</param>
        /// <param name="qual">Device Status.</param>
        /// <returns>ContentControl instance object or null.</returns>
        private ContentControl CreateMenuInstance(ref IWpfEddlCommunicateFunction mainFrame, IMenu _menuItem, QualifierType qual)
        {
            ContentControl contentControl = null;
            // UNDEFINED, MENU and TABLE all become a button view. GROUP becomes a group box and
            // PAGE a tab page; any other style value leaves null.
            switch (_menuItem.style)
            {
                case MenuStyle.UNDEFINED://不明
                case MenuStyle.MENU:     //Menuスタイル
                case MenuStyle.TABLE://tableスタイル
                    contentControl = EddlButtonMenuView.CreateInstance(mainFrame, _menuItem);
                    break; //ボタンビュー
                case MenuStyle.GROUP: //GroupBoxスタイル
                    contentControl = EddlGroupBoxMenuView.CreateInstance(mainFrame, _menuItem);
                    break; //グループビュー
                case MenuStyle.PAGE: //TabSheetスタイル
                    contentControl = EddlTabPageMenuView.CreateInstance(mainFrame, _menuItem);
                    break; //Tabビュー
            }
            return contentControl;
        }

        /// <summary>
        /// Create an WPF Control instance of IVariable class.
        /// </summary>
        /// <param name="mainFrame">Main frame.</param>
        /// <param name="_variableItem">IVariable item.</param>
        /// <param name="qual">Device Status.</param>
        /// <returns>ContentControl instance object or null.</returns>
        private ContentControl CreateVariableInstance(ref IWpfEddlCommunicateFunction mainFrame, IVariable _variableItem, QualifierType qual)
        {
            ContentControl contentControl = null;
            // The numeric type code is cast to ValueType; a code with no named member takes the
            // default branch below.
            switch ((Welbetor.Dds.Hart.ValueType)_variableItem.type_size.type)
            {
                // Plain, packed and password strings all use the same string view.
                case Welbetor.Dds.Hart.ValueType.ASCII:  
                case Welbetor.Dds.Hart.ValueType.PACKED_ASCII:
                case Welbetor.Dds.Hart.ValueType.PASSWORD:
                    contentControl = EddlStrVariableView.CreateInstance(mainFrame, _variableItem, qual);
                    break;
                case Welbetor.Dds.Hart.ValueType.FLOAT:
                case Welbetor.Dds.Hart.ValueType.DOUBLE:
                case Welbetor.Dds.Hart.ValueType.INTEGER:
                case Welbetor.Dds.Hart.ValueType.UNSIGNED:
                    contentControl = EddlNumericVariableView.CreateInstance(mainFrame, _variableItem, qual);
                    break;
                case Welbetor.Dds.Hart.ValueType.ENUMERATED:
                    contentControl = EddlEnumVariableView.CreateInstance(mainFrame, _variableItem, qual);
                    break;
                case Welbetor.Dds.Hart.ValueType.BIT_ENUMERATED:
                    contentControl = EddlBitEnumVariableView.CreateInstance(mainFrame, _variableItem, qual);
                    break;
                case Welbetor.Dds.Hart.ValueType.DATE:
                    contentControl = EddlDateVariableView.CreateInstance(mainFrame, _variableItem, qual);
                    break;
                // Time values have their own view here, so every value type yields a control.
                case Welbetor.Dds.Hart.ValueType.TIME_VALUE:
                    contentControl = EddlTimeValueVariableView.CreateInstance(mainFrame, _variableItem, qual);
                    break;
                // MAX_TYPE, UNUSED and unknown codes fall back to the base variable view.
                case Welbetor.Dds.Hart.ValueType.MAX_TYPE:
                case Welbetor.Dds.Hart.ValueType.UNUSED:
                default:
                    contentControl = EddlVariableViewBase.CreateInstance(mainFrame, _variableItem, qual);
                    break;
            }
            return contentControl;
        }

        /// <summary>
        /// Create an WPF Control instance of IEditDisplay class.
        /// </summary>
        /// <param name="mainFrame">Main frame.</param>
        /// <param name="_editDispItem">IEdit Display item.</param>
        /// <param name="qual">Device Status.</param>
        /// <returns>ContentControl instance object or null.</returns>
        private ContentControl CreateEditDisplayInstance(ref IWpfEddlCommunicateFunction mainFrame, IEditDisplay _editDispItem, QualifierType qual)
        {
            // Every edit display gets a button view whatever its contents; qual is not passed on.
            ContentControl contentControl;

            contentControl = contentControl = EddlButtonEditDisplayView.CreateInstance(mainFrame, _editDispItem);
            return contentControl;
        }
        
    }
}
