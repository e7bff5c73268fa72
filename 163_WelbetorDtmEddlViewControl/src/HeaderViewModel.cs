/*
 * Holds the data for the device header: model, type, revision, vendor, tag, descriptor, message,
 * write lock, device ID and icon, exposed as bindable properties. Create with the communication
 * interface must come first, because SetDeviceIcon and SetDeviceInfo call through it.
 * SetDeviceInfo checks the communication status. When connected, it reads the static device
 * information and then fills the tag fields asynchronously from device variables, decoding the raw
 * bytes with the two converters. When offline, it blanks those fields. Most setters raise
 * OnPropertyChanged, but Model and DeviceTypeID do not.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Fdt.Dtm.Infrastructure.UserInterface;

namespace Welbetor.Dtm.EddlViewControl
{
    public class HeaderViewModel : EddlViewModelBase
    {
        private const string _deviceIcon = "Device.bmp";
        private const string _defaultIcon = "Default.bmp";
        private string _model;
        private string _deviceType;
        private string _deviceRevision;
        private string _vendor;
        private string _vendorId;
        private string _deviceIconPath;
        private string _deviceTag;
        private string _descriptor;
        private string _message;
        private string _longTag;
        private string _deviceTypeID;
        private string _deviceID;
        private string _writeLockValue;
        private Visibility _longTagVisibility;
        private bool _writeLock;
        private bool _lockVisibility;
        /// <summary>
        /// Set by Create(ref IWpfEddlCommunicateFunction). It is used for every device and folder
        /// lookup, including the icon search that the DeviceRevision setter can start.
        /// </summary>
        private IWpfEddlCommunicateFunction eddlCommFunc;

        public string Model
        {
            get { return _model; }
            private set
            {
                _model = value;
            }
        }

        public string DeviceTypeID
        {
            get
            {
                return _deviceTypeID;
            }
            private set
            {
                _deviceTypeID = value;
            }
        }

        public string DeviceType
        {
            get { return _deviceType; }
            private set
            {
                _deviceType = value;
                OnPropertyChanged("DeviceType");
            }
        }

        public string DeviceRevision
        {
            get { return _deviceRevision; }
            // After a revision change, the icon is searched again whenever the current
            // DeviceIconPath does not name an existing file; File.Exists is false for a null or
            // empty path.
            private set
            {
                _deviceRevision = value;
                OnPropertyChanged("DeviceRevision");
                if (!File.Exists(DeviceIconPath))
                {
                    SetDeviceIcon();
                }
            }
        }

        public string Vendor
        {
            get { return _vendor; }
            private set
            {
                _vendor = value;
                OnPropertyChanged("Vendor");
            }
        }

        public string VendorId
        {
            get { return _vendorId; }
            private set
            {
                _vendorId = value;
                OnPropertyChanged("VendorId");
            }
        }

        public string DeviceIconPath
        {
            get { return _deviceIconPath; }
            private set
            {
                _deviceIconPath = value;
                OnPropertyChanged("DeviceIconPath");
            }
        }

        public string DeviceTag
        {
            get { return _deviceTag; }
            set
            {
                _deviceTag = value;
                OnPropertyChanged("DeviceTag");
            }
        }

        public string Descriptor
        {
            get { return _descriptor; }
            set
            {
                _descriptor = value;
                OnPropertyChanged("Descriptor");
            }
        }

        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                OnPropertyChanged("Message");
            }
        }

        public string LongTag
        {
            get { return _longTag; }
            set
            {
                _longTag = value;
                OnPropertyChanged("LongTag");
            }
        }

        public string DeviceID
        {
            get { return _deviceID; }
            set
            {
                _deviceID = value;
                OnPropertyChanged("DeviceID");
            }
        }

        public bool WriteLock
        {
            get
            {
                return _writeLock;
            }

            // WriteLock raises no change notification itself. Instead it drives LockVisibility and
            // the "Yes"/"No" text that the view binds to.
            set
            {
                _writeLock = value;
                if (_writeLock)
                {
                    LockVisibility = true;
                    WriteLockValue = "Yes";
                }
                else
                {
                    LockVisibility = false;
                    WriteLockValue = "No";
                }
            }
        }

        public bool LockVisibility
        {
            get
            {
                return _lockVisibility;
            }

            set
            {
                _lockVisibility = value;
                OnPropertyChanged("LockVisibility");
            }
        }

        public string WriteLockValue
        {
            get
            {
                return _writeLockValue;
            }

            set
            {
                _writeLockValue = value;
                OnPropertyChanged("WriteLockValue");
            }
        }

        public Visibility LongTagVisibility
        {
            get { return _longTagVisibility; }
            set
            {
                _longTagVisibility = value;
                OnPropertyChanged("LongTagVisibility");
            }
        }

        public SolidColorBrush LabelForeground
        {
            get { return _labelForeground; }
            set
            {
                _labelForeground = value;
                OnPropertyChanged("LabelForeground");
            }
        }

        public SolidColorBrush ValueForeground
        {
            get { return _valueForeground; }
            set
            {
                _valueForeground = value;
                OnPropertyChanged("ValueForeground");
            }
        }

        public void Create(ref IWpfEddlCommunicateFunction _eddlCommFunc)
        {
            eddlCommFunc = _eddlCommFunc;
            SetDeviceIcon();
        }

        /// <summary>
        /// Sets the identity from the caller's values. DeviceRevision is assigned before
        /// DeviceIconPath is blanked, so the revision setter's icon lookup runs first and its
        /// result is then replaced by an empty path.
        /// </summary>
        public void Create(ref string model, ref string devTypeID, ref string devRev)
        {
            Model = model;
            DeviceTypeID = devTypeID;
            DeviceRevision = devRev;
            DeviceIconPath = "";
        }

        /// <summary>
        /// A device-specific Device.bmp in the device config folder is preferred, with Default.bmp
        /// in the general config folder as the fallback. If neither file exists, DeviceIconPath
        /// keeps its previous value.
        /// </summary>
        protected void SetDeviceIcon()
        {
            string path;
            eddlCommFunc.ReadDeviceConfigFolderPath(out path);
            if (File.Exists(path + @"\" + _deviceIcon))
            {
                DeviceIconPath = path + @"\" + _deviceIcon;
            }
            else
            {
                eddlCommFunc.ReadConfigFolderPath(out path);
                if (File.Exists(path + @"\" + _defaultIcon))
                {
                    DeviceIconPath = path + @"\" + _defaultIcon;
                }
            }
        }

        /// <summary>
        /// Both branches read the static device information; they differ only in whether the device
        /// variables are requested or blanked.
        /// </summary>
        public void SetDeviceInfo()
        {
            bool IsConnected = eddlCommFunc.GetCommunicationStatus();
            if (IsConnected)
            {
                SetObtainedValues();
            }
            else
            {
                SetInitialValues();
            }
        }

        private void SetObtainedValues()
        {
            string model, deviceTypeName, devTypeID, devRev, vendor, vendorID;
            eddlCommFunc.ReadDeviceInformation(out model, out deviceTypeName, out devTypeID, out devRev, out vendor, out vendorID);

            Model = model;
            DeviceTypeID = devTypeID;
            // The type is shown as the name followed by the ID in parentheses, for example
            // "Sensor" and "12" give "Sensor(12)".
            DeviceType = deviceTypeName + "(" + devTypeID + ")";
            Vendor = vendor;
            VendorId = vendorID;
            {
                var variableList = new List<string> {
                    "tag", "descriptor", "message", "write_protect", "device_id"
                };
                eddlCommFunc.GetItemValue(variableList, (response, responseCodes, deviceStatuses, commError) =>
                {
                    // The five fields are applied only when the response holds as many entries as
                    // names were requested, so a partial reply changes none of them.
                    if (variableList.Count == response.Count)
                    {
                        DeviceTag = ConvertBytesToStr(response["tag"], response["tag"].Length);
                        Descriptor = ConvertBytesToStr(response["descriptor"], response["descriptor"].Length);
                        Message = ConvertBytesToStr(response["message"], response["message"].Length);
                        // ToBoolean looks only at the first byte: any nonzero value means
                        // write-protected.
                        WriteLock = BitConverter.ToBoolean(response["write_protect"], 0);
                        // The device ID is shown as at least six uppercase hex digits, taken from
                        // the first four bytes of the reply.
                        DeviceID = ConvertBytesToUint(response["device_id"], response["device_id"].Length, "X6");
                    }
                }, true);
            }
            // The long tag field appears only for models whose name contains "HART7". Its value
            // arrives asynchronously, after the field has already been made visible.
            if (_model.Contains("HART7"))
            {
                var variableList = new List<string> {
                    "longTag"
                };
                eddlCommFunc.GetItemValue(variableList, (response, responseCodes, deviceStatuses, commError) =>
                {
                    if (response.Count != 0)
                    {
                        LongTag = ConvertBytesToStr(response["longTag"], response["longTag"].Length);
                    }
                }, true);
                LongTagVisibility = Visibility.Visible;
            }
            else
            {
                LongTagVisibility = Visibility.Collapsed;
            }
            try
            {
                // devRev is taken as hex and shown in decimal, so "0A" becomes "10". If it cannot
                // be parsed, the catch block reads transmitter_revision from the device instead.
                int rev = Convert.ToInt32(devRev, 16);
                DeviceRevision = rev.ToString();
            }
            catch
            {
                var variableList = new List<string>() { "transmitter_revision" };
                eddlCommFunc.GetItemValue(variableList, (response, responseCodes, deviceStatuses, commError) =>
                {
                    if (response.Count != 0)
                    {
                        // The revision bytes are formatted as hex and parsed back as base 16 to
                        // get the decimal text; one byte 0x0B, for example, ends up as "11".
                        var convertDevrev = ConvertBytesToUint(response["transmitter_revision"], response["transmitter_revision"].Length, "X");
                        DeviceRevision = Convert.ToInt32(convertDevrev, 16).ToString();
                    }
                }, true);
            }
        }

        /// <summary>
        /// The offline path: identity comes from the stored device information, and the device-read
        /// fields are cleared.
        /// </summary>
        private void SetInitialValues()
        {
            string model, deviceTypeName, devTypeID, devRev, vendor, vendorID;
            eddlCommFunc.ReadDeviceInformation(out model, out deviceTypeName, out devTypeID, out devRev, out vendor, out vendorID);

            Model = model;
            DeviceTypeID = devTypeID;
            DeviceType = deviceTypeName + "(" + devTypeID + ")";
            Vendor = vendor;
            VendorId = vendorID;
            DeviceTag = "";
            Descriptor = "";
            Message = "";
            WriteLock = false;
            DeviceID = "";
            // Offline, the revision string is used as it is, without the hex-to-decimal conversion
            // done in the connected path.
            DeviceRevision = devRev;
            // This runs after WriteLock = false, which had set the text to "No", so the lock text
            // shows blank offline while LockVisibility stays false.
            WriteLockValue = "";
            if (_model.Contains("HART7"))
            {
                LongTag = "";
                LongTagVisibility = Visibility.Visible;
            }
            else
            {
                LongTagVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Each byte is mapped straight to the char with that code. Everything from the first zero
        /// byte onward becomes NUL, and Trim then strips it, so bytes 65, 66, 0, 67 give "AB". A
        /// leading zero byte gives an empty string.
        /// </summary>
        private string ConvertBytesToStr(byte[] bytes, int byteSize)
        {
            char[] char_process = new char[bytes.Length];
            string temp;
            bool find = false;
            for (int i = 0; i < bytes.Length; i++)
            {
                if (bytes[i] == 0)
                {
                    find = true;
                }
                if (find)
                {
                    char_process[i] = Convert.ToChar(0);
                }
                else
                {
                    char_process[i] = Convert.ToChar(bytes[i]);
                }
            }

            temp = new string(char_process);
            return temp.Trim('\0');
        }

        private string ConvertBytesToUint(byte[] bytes, int byteSize, string format = "X")
        {
            // Rounds byteSize up to a multiple of 4, so 3 bytes give 4 and 5 bytes give 8. The
            // copy is zero-padded to that length so that ToUInt32 can always read four bytes.
            uint size = (((uint)(byteSize - 1) / 4) + 1) * 4;
            byte[] bytes_process = new byte[byteSize];

            Array.Copy(bytes, 0, bytes_process, 0, byteSize);
            Array.Resize(ref bytes_process, (int)size);
            // Only the first four bytes are read, in BitConverter's machine byte order. On a
            // little-endian machine, bytes 01 02 03 become 0x030201, and "X6" formats that as
            // "030201".
            uint local_uint32 = BitConverter.ToUInt32(bytes_process, 0);

            uint result = Convert.ToUInt32(local_uint32);
            // An empty or null format falls back to plain uppercase hex.
            if (string.IsNullOrEmpty(format))
            {
                format = "X";
            }

            return result.ToString(format);
        }

        private SolidColorBrush _labelForeground = new SolidColorBrush(Color.FromArgb(255, 111, 134, 152));
        private SolidColorBrush _valueForeground = new SolidColorBrush(Color.FromArgb(255, 45, 70, 80));
    }
}
