using System.Collections.Generic;
using System.Windows.Controls;

namespace Welbetor.Dtm.QualeNor
{
    /// <summary>
    /// One status group of the device status screen (one AlarmList entry): the caption with the
    /// group's summary icon, and below it one StatusViewItem per status bit, put into StatusItems
    /// by DeviceStatusView. The group hides itself by the summary status and the check boxes.
    /// </summary>
    public partial class StatusView : UserControl
    {
        public StatusView(DeviceStatusViewModel viewModel, KeyValuePair<string, string> alarm)
        {
            InitializeComponent();
            // Key = name of the status item list (key into StatusSummaryItems), Value = caption.
            this.Tag = alarm.Key;
            CaptionText.Text = alarm.Value;
            this.DataContext = viewModel;
        }
    }
}
