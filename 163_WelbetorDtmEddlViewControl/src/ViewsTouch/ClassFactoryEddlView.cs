using System;
using System.Windows.Controls;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.ViewModel;
using Welbetor.Dtm.EddlViewControl.Views.Factory;
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.Infrastructure.DataTypes;
using Welbetor.Dtm.EddlViewControl.Views;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    /// <summary>
    /// Maps each device-description item to the WPF control that displays it. Every Create method
    /// returns null when no control applies, so callers must handle a null result.
    /// </summary>
    public class ClassFactoryEddlView : IEddlViewFactory
    {
        private static ClassFactoryEddlView _eddlView;

        /// <summary>
        /// Lazily created shared instance. The check is not locked, so two threads calling at once
        /// could each build one; the class holds no state besides this field.
        /// </summary>
        public static ClassFactoryEddlView CreateClassFactoryEddlView()
        {
            if (null == _eddlView)
            {
                _eddlView = new ClassFactoryEddlView();
            }

            return _eddlView;
        }

        /// <summary>
        /// Entry point. Custom items are checked first because an IItemCustomInformation still
        /// carries a base item type, and that type would otherwise send it down the base switch.
        /// Returns null for a null item.
        /// </summary>
        public ContentControl CreateInstance
            (ref IWpfEddlCommunicateFunction mainFrame,
             IItemBaseInformation _item,
             QualifierType qual)
        {
            ContentControl content = null;
            if (null == _item)
            {
                return content;
            }
            if (_item is IItemCustomInformation)
            {
                content = CreateItemCustomInstance(ref mainFrame, _item, qual);
            }
            else
            {
                content = CreateItemBaseInstance(ref mainFrame, _item, qual);
            }
            return content;
        }

        public ContentControl CreateItemBaseInstance
            (ref IWpfEddlCommunicateFunction mainFrame,
             IItemBaseInformation _item,
             QualifierType qual)
        {
            ContentControl content = null;

            if (null == _item)
            {
                return content;
            }


            // Branches on the declared type and then casts. When the declared type and the runtime
            // interface disagree, the cast yields null and no control is built.
            switch (_item.type)
            {

                case ItemType.ItemType_Menu:
                    {
                        IMenu _menu = _item as IMenu;
                        if (null != _menu)
                        {
                            content = CreateMenuInstance(ref mainFrame, _menu, qual);
                        }
                    }
                    break;
                case ItemType.ItemType_Variable:
                    {
                        IVariable _var = _item as IVariable;
                        if (null != _var)
                        {
                            content = CreateVariableInstance(ref mainFrame, _var, qual);
                        }
                    }
                    break;
                case ItemType.ItemType_Method:
                    {
                        // Methods go straight to their view as the base item, with no interface
                        // cast.
                        content = EddlMethodView.CreateInstance(mainFrame, _item, qual);
                    }
                    break;
                case ItemType.ItemType_EditDisplay:
                    {
                        IEditDisplay _editDisp = _item as IEditDisplay;
                        if (null != _editDisp)
                        {
                            content = CreateEditDisplayInstance(ref mainFrame, _editDisp, qual);
                        }
                    }
                    break;

                case ItemType.ItemType_Image:
                    {
                        IImage _image = _item as IImage;
                        if (null != _image)
                        {
                            content = CreateImageInstance(ref mainFrame, _image, qual);
                        }
                    }
                    break;

                case ItemType.ItemType_Chart:
                    {
                        IChart _chart = _item as IChart;
                        if (null != _chart)
                        {
                            content = CreateChartInstance(ref mainFrame, _chart, qual);
                        }
                    }
                    break;

                case ItemType.ItemType_Graph:
                    {
                        IGraph _graph = _item as IGraph;
                        if (null != _graph)
                        {
                            content = CreateGraphInstance(ref mainFrame, _graph, qual);
                        }
                    }
                    break;
                case ItemType.ItemType_StaticString:
                    // Static text is shown only under the EDDtoAdv qualifier; under any other
                    // qualifier this case returns null. The null test repeats the guard at the top
                    // of the method.
                    if (qual == QualifierType.QualifierTypeEDDtoAdv && null != _item)
                    {
                        content = CreateStaticStringInstance(ref mainFrame, _item, qual);
                    }
                    break;

                case ItemType.ItemType_Grid:
                    {
                        IGrid _grid = _item as IGrid;
                        if (null != _grid)
                        {
                            content = CreateGridInstance(ref mainFrame, _grid, qual);
                        }
                    }
                    break;

                // These types, and any unlisted one, fall through to a null result, so they are
                // left out of the display.
                case ItemType.ItemType_Blob:
                case ItemType.ItemType_File:
                case ItemType.ItemType_List:
                case ItemType.ItemType_ItemArray:
                case ItemType.ItemType_Collection:
                // unsupported
                default:
                    break;
            }

            return content;
        }

        public ContentControl CreateItemCustomInstance
            (ref IWpfEddlCommunicateFunction mainFrame,
             IItemBaseInformation _item,
             QualifierType qual)
        {
            ContentControl content = null;

            if (null == _item)
            {
                return content;
            }

            IItemCustomInformation _customItem = _item as IItemCustomInformation;

            if (null == _customItem)
            {
                return content;
            }

            CustomItemType CustomProperty = _customItem.Type;

            // Only the UI-function-access custom type has a view; every other custom type yields
            // null.
            if (CustomProperty == CustomItemType.EddlUiFunctionAccess)
            {
                content = CustomEddlUiFunctionAccessView.CreateInstance(mainFrame, _item, qual);
            }

            return content;
        }

        /// <summary>
        /// Builds the layout for a menu and its child items together. It does not check for null,
        /// unlike the per-item path.
        /// </summary>
        public ContentControl CreateLayoutViewInstance
            (ref IWpfEddlCommunicateFunction mainFrame,
             IItemBaseInformation _menuItem,
             IItemBaseInformation[] _menu_item_Items)
        {
            ContentControl content = null;

            content = MenuItemLayoutView.CreateInstance(mainFrame, _menuItem, _menu_item_Items);
            return content;
        }

        private ContentControl CreateMenuInstance(ref IWpfEddlCommunicateFunction mainFrame, IMenu _menuItem, QualifierType qual)
        {
            // TAB_PAGE: edd_instance_menu_item
            // GROUP_BOX: edd_display_menu_item  
            // BUTTON_MENU: display_key_menu_item

            ContentControl content = null;

            // Unknown and frame styles reuse the button-menu view. A style missing from this
            // switch leaves the result null.
            switch (_menuItem.style)
            {
                case MenuStyle.MenuStyle_UKNOWN:
                case MenuStyle.MenuStyle_FRAME:
                case MenuStyle.MenuStyle_DISPLAY_KEY_MENU:
                    content = EddlButtonMenuView.CreateInstance(mainFrame, _menuItem);
                    break;
                case MenuStyle.MenuStyle_EDD_DISPLAY_MENU:
                    content = EddlGroupBoxMenuView.CreateInstance(mainFrame, _menuItem);
                    break;
                case MenuStyle.MenuStyle_EDD_INSTANCE_MENU:
                    content = EddlTabPageMenuView.CreateInstance(mainFrame, _menuItem);
                    break;
            }
            return content;
        }

        private ContentControl CreateVariableInstance(ref IWpfEddlCommunicateFunction mainFrame, IVariable _variableItem, QualifierType qual)
        {
            ContentControl content = null;

            // The raw type code is cast to the value-type enum. A code outside the listed cases
            // lands in default and gets the generic variable view, so variables always get a
            // control.
            switch ((Welbetor.Dds.Hart.ValueType)_variableItem.type_size.type)
            {
                case Welbetor.Dds.Hart.ValueType.eAscii:
                case Welbetor.Dds.Hart.ValueType.ePackedAscii:
                    content = EddlStrVariableView.CreateInstance(mainFrame, _variableItem, qual);
                    break;

                case Welbetor.Dds.Hart.ValueType.eFloat:
                case Welbetor.Dds.Hart.ValueType.eDouble:
                // Unsigned and integer variables share the numeric view with floating-point ones.
                case Welbetor.Dds.Hart.ValueType.eUnsigned32:
                case Welbetor.Dds.Hart.ValueType.eInteger:
                    content = EddlNumericVariableView.CreateInstance(mainFrame, _variableItem, qual);
                    break;

                case Welbetor.Dds.Hart.ValueType.eEnumerated:
                    content = EddlEnumVariableView.CreateInstance(mainFrame, _variableItem, qual);
                    break;

                case Welbetor.Dds.Hart.ValueType.eBitEnumerated:
                    content = EddlBitEnumVariableView.CreateInstance(mainFrame, _variableItem, qual);
                    break;
                case Welbetor.Dds.Hart.ValueType.eDate:
                    content = EddlDateVariableView.CreateInstance(mainFrame, _variableItem, qual);
                    break;
                case Welbetor.Dds.Hart.ValueType.eTimeValue:
                    content = EddlTimeValueVariableView.CreateInstance(mainFrame, _variableItem, qual);
                    break;
                case Welbetor.Dds.Hart.ValueType.eUnknown:
                default:
                    content = EddlVariableViewBase.CreateInstance(mainFrame, _variableItem, qual);
                    break;
            }

            return content;
        }

        private ContentControl CreateEditDisplayInstance(ref IWpfEddlCommunicateFunction mainFrame, IEditDisplay _editDispItem, QualifierType qual)
        {
            ContentControl content;
            
            content = content = EddlButtonEditDisplayView.CreateInstance(mainFrame, _editDispItem);
            return content;
        }

        private ContentControl CreateImageInstance(ref IWpfEddlCommunicateFunction mainFrame, IImage _imageItem, QualifierType qual)
        {
            return EddlImageView.CreateInstance(mainFrame, _imageItem, qual);
        }
        
        private ContentControl CreateChartInstance(ref IWpfEddlCommunicateFunction mainFrame, IChart _chartItem, QualifierType qual)
        {
            ContentControl content = null;

            // Scope, sweep and strip charts all use the trend view; histogram and bar charts use
            // the gauge view. A chart type not listed here returns null.
            switch (_chartItem.chart_type)
            {
                case ChartType.ChartType_Gauge:
                    content = EddlGaugeView.CreateInstance(mainFrame, _chartItem, qual);
                    break;

                case ChartType.ChartType_Scope:
                case ChartType.ChartType_Sweep:
                    content = EddlTrendView.CreateInstance(mainFrame, _chartItem, qual);
                    break;

                case ChartType.ChartType_Strip:
                    content = EddlTrendView.CreateInstance(mainFrame, _chartItem, qual);
                    break;

                case ChartType.ChartType_Histogram:
                case ChartType.ChartType_Bar:
                    content = EddlGaugeView.CreateInstance(mainFrame, _chartItem, qual);
                    break;
            }
            return content;
        }

        private ContentControl CreateGraphInstance(ref IWpfEddlCommunicateFunction mainFrame, IGraph _graphItem, QualifierType qual)
        {
            ContentControl content = EddlGraphView.CreateInstance(mainFrame, _graphItem, qual);
            return content;
        }

        private ContentControl CreateGridInstance(ref IWpfEddlCommunicateFunction mainFrame, IGrid _graphItem, QualifierType qual)
        {
            ContentControl content = null;
            // Only an orientation equal to HORIZONTAL gets the horizontal grid; every other value,
            // including unknown ones, gets the vertical layout.
            if (_graphItem.orient == (uint)GridOrientation.GridOrientation_HORIZONTAL)
            {
                content = Welbetor.Dtm.EddlViewControl.Views.GridDataViews.EddlGridViewHorizontal.CreateInstance(mainFrame, _graphItem, qual);
            }
            else
            {
                content = Welbetor.Dtm.EddlViewControl.Views.GridDataViews.EddlGridViewVertical.CreateInstance(mainFrame, _graphItem, qual);
            }
            return content;
        }
        
        private ContentControl CreateStaticStringInstance(ref IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _staticStringItem, QualifierType qual)
        {
            ContentControl content = EddlStaticStringView.CreateInstance(mainFrame, _staticStringItem, qual);
            return content;
        }


        //reference menu items for exception case non edd_Menus
        public static string[] exceptionMenuList = {
                                                      "gauges_page_edd",
													  "charts_page_edd",
													  "save_csv_page_edd"
                                                  };
    }
}
