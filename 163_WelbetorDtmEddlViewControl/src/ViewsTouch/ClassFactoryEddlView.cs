/*
 * Turns EDDL item descriptions into WPF ContentControl views. CreateInstance sends items that
 * implement IItemCustomInformation down the custom path and all other items to
 * CreateItemBaseInstance. That method switches on the item type, casts to the matching interface
 * and, for menus, variables, charts and grids, picks a view class by a second property (menu
 * style, value type, chart type or orientation). Each choice ends in a static CreateInstance call
 * on a view class. Unhandled types, unhandled sub-kinds and failed casts leave the result null, so
 * callers must handle a null control. The factory holds no per-item state, and mainFrame is passed
 * by ref down the chain but only read here.
 */
using System;
using System.Windows.Controls;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.Views.Factory;
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.Infrastructure.DataTypes;
using Welbetor.Dtm.EddlViewControl.Views;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    public class ClassFactoryEddlView : IEddlViewFactory
    {
        /// <summary>
        /// Created on the first call to CreateClassFactoryEddlView and then handed back on every
        /// later call.
        /// </summary>
        private static ClassFactoryEddlView _eddlView;

        /// <summary>
        /// The first call creates the instance; every later call returns that same object.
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
        /// A null item gives null at once, without touching mainFrame or qual.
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
            // An item that implements IItemCustomInformation goes only to the custom path and
            // never reaches the type switch. A custom item of a type with no custom view therefore
            // gives null, even if its base type would have had a view.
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

        /// <summary>
        /// Public so callers can skip the custom check and force the item-type switch. Each case
        /// casts to the interface for its type with "as", so an item whose type tag disagrees with
        /// its runtime interface gives null rather than throwing.
        /// </summary>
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


            switch (_item.type)
            {

                case ItemType.MENU:
                    {
                        IMenu _menu = _item as IMenu;
                        if (null != _menu)
                        {
                            content = CreateMenuInstance(ref mainFrame, _menu, qual);
                        }
                    }
                    break;
                case ItemType.VARIABLE:
                    {
                        IVariable _var = _item as IVariable;
                        if (null != _var)
                        {
                            content = CreateVariableInstance(ref mainFrame, _var, qual);
                        }
                    }
                    break;
                case ItemType.METHOD:
                    {
                        // Methods get no cast; the base item goes straight to the method view, so
                        // this case does not return null on a cast failure.
                        content = EddlMethodView.CreateInstance(mainFrame, _item, qual);
                    }
                    break;
                case ItemType.EDIT_DISP:
                    {
                        IEditDisplay _editDisp = _item as IEditDisplay;
                        if (null != _editDisp)
                        {
                            content = CreateEditDisplayInstance(ref mainFrame, _editDisp, qual);
                        }
                    }
                    break;

                case ItemType.IMAGE:
                    {
                        IImage _image = _item as IImage;
                        if (null != _image)
                        {
                            content = CreateImageInstance(ref mainFrame, _image, qual);
                        }
                    }
                    break;

                case ItemType.CHART:
                    {
                        IChart _chart = _item as IChart;
                        if (null != _chart)
                        {
                            content = CreateChartInstance(ref mainFrame, _chart, qual);
                        }
                    }
                    break;

                case ItemType.GRAPH:
                    {
                        IGraph _graph = _item as IGraph;
                        if (null != _graph)
                        {
                            content = CreateGraphInstance(ref mainFrame, _graph, qual);
                        }
                    }
                    break;
                case ItemType.STATIC_STRING:
                    // A static string becomes a view only when the qualifier is STRING_ITEM; with
                    // any other qualifier this case returns null.
                    if (qual == QualifierType.STRING_ITEM && null != _item)
                    {
                        content = CreateStaticStringInstance(ref mainFrame, _item, qual);
                    }
                    break;

                case ItemType.GRID:
                    {
                        IGrid _grid = _item as IGrid;
                        if (null != _grid)
                        {
                            content = CreateGridInstance(ref mainFrame, _grid, qual);
                        }
                    }
                    break;

                // These four types fall through to default, as does any type not listed, and the
                // method returns null.
                case ItemType.FILE:
                case ItemType.LIST:
                case ItemType.ITEM_ARRAY:
                case ItemType.COLLECTION:
                // unsupported
                default:
                    break;
            }

            return content;
        }

        /// <summary>
        /// Only the UiFunctionAccess custom type has a view. Every other custom type, and an item
        /// that fails the cast, gives null.
        /// </summary>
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

            if (CustomProperty == CustomItemType.UiFunctionAccess)
            {
                content = CustomEddlUiFunctionAccessView.CreateInstance(mainFrame, _item, qual);
            }

            return content;
        }

        /// <summary>
        /// Unlike the other entry points, this takes no qualifier or null check. It hands the
        /// parent menu item and its child items to the layout view as they are, and returns
        /// whatever that view returns.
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

            // UNDEFINED, WINDOW and MENU all become a button that opens the menu. GROUP becomes a
            // group box and PAGE becomes a tab page. A style not listed here leaves content null.
            switch (_menuItem.style)
            {
                case MenuStyle.UNDEFINED:
                case MenuStyle.WINDOW:
                case MenuStyle.MENU:
                    content = EddlButtonMenuView.CreateInstance(mainFrame, _menuItem);
                    break;
                case MenuStyle.GROUP:
                    content = EddlGroupBoxMenuView.CreateInstance(mainFrame, _menuItem);
                    break;
                case MenuStyle.PAGE:
                    content = EddlTabPageMenuView.CreateInstance(mainFrame, _menuItem);
                    break;
            }
            return content;
        }

        private ContentControl CreateVariableInstance(ref IWpfEddlCommunicateFunction mainFrame, IVariable _variableItem, QualifierType qual)
        {
            ContentControl content = null;

            // The raw type code in type_size is cast to the HART ValueType enum before the switch.
            // For example, FLOAT, DOUBLE, UNSIGNED and INTEGER all share the numeric view. UNUSED
            // and any code outside the listed members fall to the base variable view, so every
            // variable gets some view.
            switch ((Welbetor.Dds.Hart.ValueType)_variableItem.type_size.type)
            {
                case Welbetor.Dds.Hart.ValueType.ASCII:
                case Welbetor.Dds.Hart.ValueType.PACKED_ASCII:
                    content = EddlStrVariableView.CreateInstance(mainFrame, _variableItem, qual);
                    break;

                case Welbetor.Dds.Hart.ValueType.FLOAT:
                case Welbetor.Dds.Hart.ValueType.DOUBLE:
                case Welbetor.Dds.Hart.ValueType.UNSIGNED:
                case Welbetor.Dds.Hart.ValueType.INTEGER:
                    content = EddlNumericVariableView.CreateInstance(mainFrame, _variableItem, qual);
                    break;

                case Welbetor.Dds.Hart.ValueType.ENUMERATED:
                    content = EddlEnumVariableView.CreateInstance(mainFrame, _variableItem, qual);
                    break;

                case Welbetor.Dds.Hart.ValueType.BIT_ENUMERATED:
                    content = EddlBitEnumVariableView.CreateInstance(mainFrame, _variableItem, qual);
                    break;
                case Welbetor.Dds.Hart.ValueType.DATE:
                    content = EddlDateVariableView.CreateInstance(mainFrame, _variableItem, qual);
                    break;
                case Welbetor.Dds.Hart.ValueType.TIME_VALUE:
                    content = EddlTimeValueVariableView.CreateInstance(mainFrame, _variableItem, qual);
                    break;
                case Welbetor.Dds.Hart.ValueType.UNUSED:
                default:
                    content = EddlVariableViewBase.CreateInstance(mainFrame, _variableItem, qual);
                    break;
            }

            return content;
        }

        private ContentControl CreateEditDisplayInstance(ref IWpfEddlCommunicateFunction mainFrame, IEditDisplay _editDispItem, QualifierType qual)
        {
            ContentControl content;
            
            // The qualifier is accepted but not passed on; edit displays always become a button
            // view.
            content = content = EddlButtonEditDisplayView.CreateInstance(mainFrame, _editDispItem);
            return content;
        }

        private ContentControl CreateImageInstance(ref IWpfEddlCommunicateFunction mainFrame, IImage _imageItem, QualifierType qual)
        {
            // The image view gets the qualifier, unlike the edit display view.
            return EddlImageView.CreateInstance(mainFrame, _imageItem, qual);
        }
        
        private ContentControl CreateChartInstance(ref IWpfEddlCommunicateFunction mainFrame, IChart _chartItem, QualifierType qual)
        {
            ContentControl content = null;

            // SCOPE, SWEEP and STRIP all map to the trend view, while HORIZONTAL_BAR and
            // VERTICAL_BAR share the gauge view with GAUGE. Any other chart type leaves content
            // null.
            switch (_chartItem.chart_type)
            {
                case ChartType.GAUGE:
                    content = EddlGaugeView.CreateInstance(mainFrame, _chartItem, qual);
                    break;

                case ChartType.SCOPE:
                case ChartType.SWEEP:
                    content = EddlTrendView.CreateInstance(mainFrame, _chartItem, qual);
                    break;

                case ChartType.STRIP:
                    content = EddlTrendView.CreateInstance(mainFrame, _chartItem, qual);
                    break;

                case ChartType.HORIZONTAL_BAR:
                case ChartType.VERTICAL_BAR:
                    content = EddlGaugeView.CreateInstance(mainFrame, _chartItem, qual);
                    break;
            }
            return content;
        }

        private ContentControl CreateGraphInstance(ref IWpfEddlCommunicateFunction mainFrame, IGraph _graphItem, QualifierType qual)
        {
            // Every graph goes to the one graph view, with no switch on its properties.
            ContentControl content = EddlGraphView.CreateInstance(mainFrame, _graphItem, qual);
            return content;
        }

        private ContentControl CreateGridInstance(ref IWpfEddlCommunicateFunction mainFrame, IGrid _graphItem, QualifierType qual)
        {
            ContentControl content = null;
            // Only an orient value of exactly 1 selects the horizontal grid; every other value, 0
            // included, selects the vertical grid.
            if (_graphItem.orient == 1)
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
            // Reached only for STATIC_STRING items whose qualifier is STRING_ITEM.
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
