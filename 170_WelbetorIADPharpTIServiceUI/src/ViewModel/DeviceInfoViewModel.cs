/*
 * Turns a ServiceOutput into a bindable device-information panel. Update walks the format's info
 * entries and pairs each label with the parameter output at that entry's value index. It then
 * replaces the whole item list in one step so the view rebinds once. The optional header entry and
 * write-protect entry are read the same way, and the write-protect text is parsed into a lock flag
 * that drives LockVisibility. Every setter except WriteLock raises a change notification, so
 * bindings see the lock only through LockVisibility.
 */
using Welbetor.IA.WPF.Toolkit.MVVM;
using System.Collections.ObjectModel;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.DPharpTI.Service.UI.Model;

namespace Welbetor.IA.DPharpTI.Service.UI.ViewModel
{
    public class DeviceInfoViewModel : ObservableObject
    {
        private ObservableCollection<DeviceInfoItem> items;
        public ObservableCollection<DeviceInfoItem> Items
        {
            get
            {
                return items;
            }
            set
            {
                items = value;
                RaisePropertyChanged("Items");
            }
        }

        private DeviceInfoItem headerItem;
        public DeviceInfoItem HeaderItem
        {
            get
            {
                return headerItem;
            }
            set
            {
                headerItem = value;
                RaisePropertyChanged("HeaderItem");
            }
        }

        private bool writeLock;
        public bool WriteLock
        {
            get
            {
                return writeLock;
            }
            set
            {
                writeLock = value;
                // The flag is copied straight into LockVisibility, so true gives a visible lock
                // and false hides it.
                if (writeLock)
                {
                    LockVisibility = true;
                }
                else
                {
                    LockVisibility = false;
                }
            }
        }

        private bool lockVisibility;
        public bool LockVisibility
        {
            get
            {
                return lockVisibility;
            }
            set
            {
                lockVisibility = value;
                RaisePropertyChanged("LockVisibility");
            }
        }

        private string iconPath = string.Empty;
        public string IconPath
        {
            get
            {
                return iconPath;
            }
            set
            {
                iconPath = value;
                RaisePropertyChanged("IconPath");
            }
        }

        /// <summary>
        /// DeviceInformationFormat and its Infos list are dereferenced without null checks, so the
        /// output's Variables must carry a complete format.
        /// </summary>
        public void Update(ServiceOutput serviceOutput)
        {
            // Building a fresh collection and assigning it once raises a single Items notification
            // instead of one per item, and drops entries left over from the previous call.
            ObservableCollection<DeviceInfoItem> newItems = new ObservableCollection<DeviceInfoItem>();
            foreach(var info in serviceOutput.Variables.DeviceInformationFormat.Infos)
            {
                DeviceInfoItem item = new DeviceInfoItem()
                {
                    Label = info.Label,
                    Value = serviceOutput.GetParameterOutput(info.ValueIndex)
                };
                newItems.Add(item);
            }
            Items = newItems;
            // When HeaderInfo is null, the HeaderItem from an earlier call is kept, not cleared.
            if(serviceOutput.Variables.DeviceInformationFormat.HeaderInfo != null)
            {
                var header = serviceOutput.Variables.DeviceInformationFormat.HeaderInfo;
                HeaderItem = new DeviceInfoItem()
                {
                    Label = header.Label,
                    Value = serviceOutput.GetParameterOutput(header.ValueIndex)
                };
            }
            // When WriteProtectInfo is null, WriteLock keeps its earlier value.
            if( serviceOutput.Variables.DeviceInformationFormat.WriteProtectInfo != null)
            {
                var lockItem = serviceOutput.Variables.DeviceInformationFormat.WriteProtectInfo;
                bool isLock = false;
                // bool.TryParse accepts only true or false in any letter case, with surrounding
                // whitespace; any other text, such as "1" or null, leaves the lock off.
                if( bool.TryParse(serviceOutput.GetParameterOutput(lockItem.ValueIndex), out isLock))
                {
                    WriteLock = isLock;
                }
                else
                {
                    WriteLock = false;
                }
            }
            // IconPath is assigned unconditionally, so a null path in the format replaces the
            // empty-string default.
            IconPath = serviceOutput.Variables.DeviceInformationFormat.IconPath;
        }
    }

    /// <summary>
    /// Label and Value are plain auto-properties that raise no notifications; new values reach the
    /// view only when Update replaces Items or HeaderItem.
    /// </summary>
    public class DeviceInfoItem : ObservableObject
    {
        public string Label { get; set; }

        public string Value { get; set; }
    }
}
