/*
 * Code-behind for the event grid that highlights related rows while the mouse is over one of its
 * combo boxes. On enter or leave, the hovered row's IsHighlight flag is set. Then every row whose
 * matching column has a parent with the same ParentAlarmID is flagged too, so rows grouped under
 * one parent alarm light up together. The combo box's Name selects which column is compared:
 * EventSetting, AckBehavior or DeviceBehavior.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct4.Dtm.Ui.EventManagement.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.EventManagement.View
{
    /// <summary>
    /// Interaction logic for EventMngtDatagridView.xaml
    /// </summary>
    public partial class EventMngtDatagridView : UserControl
    {
        public EventMngtDatagridView()
        {
            InitializeComponent();
        }

        private void ComboBox_MouseEnter(object sender, MouseEventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            var dataItem = comboBox.DataContext;
            (dataItem as RCCTEventParametersInfo).IsHighlight = true;

            // Extends the highlight from the hovered row to its siblings. The view's DataContext
            // must be an EventManagementDatagridViewModel.
            setIsHighlightValue(sender, true);
        }

        private void ComboBox_MouseLeave(object sender, MouseEventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            var dataItem = comboBox.DataContext;
            (dataItem as RCCTEventParametersInfo).IsHighlight = false;

            // Leave clears the same group that enter lit, using the same lookup.
            setIsHighlightValue(sender, false);
        }

        private void setIsHighlightValue(object sender, bool isHighlight)
        {
            IEnumerable<RCCTEventParametersInfo> listHighilightItem = new List<RCCTEventParametersInfo>();
            EventManagementDatagridViewModel vm = DataContext as EventManagementDatagridViewModel;
            int id = 0;
            ComboBox comboBox = (ComboBox)sender;
            // Combo box names must match these cases exactly; with any other name, only the
            // hovered row is highlighted.
            switch (comboBox.Name)
            {

                case "EventSetting":
                    listHighilightItem = vm.Events.Where(a => a.EventSetting.HasParent);
                    id = (comboBox.DataContext as RCCTEventParametersInfo).EventSetting.ParentAlarmID;
                    foreach (var dataItem in listHighilightItem)
                    {
                        // Example: if the hovered row's ParentAlarmID is 12, each row that has a
                        // parent with ParentAlarmID 12 is flagged.
                        if (dataItem.EventSetting.ParentAlarmID == id)
                        {
                            // The row is looked up again by AlarmID, so when AlarmIDs repeat, only
                            // the first match gets the flag.
                            vm.Events.FirstOrDefault(a => a.AlarmID == dataItem.AlarmID).IsHighlight = isHighlight;
                        }
                    }

                    break;
                case "AckBehavior":
                    listHighilightItem = vm.Events.Where(a => a.AckBehavior.HasParent);
                    id = (comboBox.DataContext as RCCTEventParametersInfo).AckBehavior.ParentAlarmID;
                    foreach (var dataItem in listHighilightItem)
                    {
                        if (dataItem.AckBehavior.ParentAlarmID == id)
                        {
                            vm.Events.FirstOrDefault(a => a.AlarmID == dataItem.AlarmID).IsHighlight = isHighlight;
                        }
                    }

                    break;
                case "DeviceBehavior":
                    listHighilightItem = vm.Events.Where(a => a.DeviceBehavior.HasParent);
                    id = (comboBox.DataContext as RCCTEventParametersInfo).DeviceBehavior.ParentAlarmID;
                    foreach (var dataItem in listHighilightItem)
                    {
                        if (dataItem.DeviceBehavior.ParentAlarmID == id)
                        {
                            vm.Events.FirstOrDefault(a => a.AlarmID == dataItem.AlarmID).IsHighlight = isHighlight;
                        }
                    }

                    break;
                default:
                    break;
            }
        }
    }
}
