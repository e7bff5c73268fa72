/*
 * Supplies the device header shown in the touch view: identity fields, tag texts, write-lock
 * state, long tag and an icon path, each exposed as a bindable property. Create(ref
 * IWpfEddlCommunicateFunction) must run first, because the icon lookup and both value paths go
 * through the stored communication interface. SetDeviceInfo then picks a path: with communication
 * up and error-free it reads identity data and requests tag, descriptor, message, write_protect,
 * device_id and, for wide device type ids, longTag as raw bytes that the private converters turn
 * into text; otherwise it fills the same fields with blanks. WriteLock drives LockVisibility and
 * WriteLockValue.
 */
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.DtmMessages;
using Fdt.Dtm.Infrastructure.UserInterface;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media;

namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    public class HeaderViewModel : EddlViewModelBase
    {
        public HeaderViewModel() { }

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
        /// Set only by the Create overload that takes it; SetDeviceIcon, SetDeviceInfo and the
        /// DeviceRevision setter all call through it.
        /// </summary>
        private IWpfEddlCommunicateFunction eddlCommFunc;

        private SolidColorBrush _labelForeground = new SolidColorBrush(Color.FromArgb(255, 111, 134, 152));
        private SolidColorBrush _valueForeground = new SolidColorBrush(Color.FromArgb(255, 45, 70, 80));

        /// <summary>
        /// File names looked up by SetDeviceIcon: the device icon in the device config folder, and
        /// the default icon in the general config folder.
        /// </summary>
        private const string _deviceIcon = @"Device.bmp";
        private const string _defaultIcon = @"Default.bmp";
        /// <summary>
        /// While false, the reads pass true as the last GetItemValue argument; when true, that
        /// argument comes from WpfFunctionHelper.UseDragonX for the device type id.
        /// </summary>
        private bool requestDds = false;


        //
        // Property
        //
        #region Properties

        #region Model
        /// <summary>
        /// This Property gets Model Value When Model is changed. 
        /// </summary>
        public string Model
        {
            // Model and DeviceTypeID raise no PropertyChanged, so a binding sees a later change
            // only when it reads the value again.
            get { return _model; }
            private set
            {
                _model = value;
            }
        }
        #endregion Model

        #region DeviceTypeID
        /// <summary>
        /// This Property gets Device Type ID Value When Model is changed. 
        /// </summary>
        public string DeviceTypeID
        {
            get { return _deviceTypeID; }
            private set
            {
                _deviceTypeID = value;
            }
        }
        #endregion DeviceTypeID

        #region DeviceType
        /// <summary>
        /// This Property gets DeviceType Value When Model is changed. 
        /// Ex) Device Type:57(0x39)
        /// </summary>
        public string DeviceType
        {
            get { return _deviceType; }
            private set
            {
                _deviceType = value;
                this.OnPropertyChanged("DeviceType");
            }
        }
        #endregion DeviceType

        #region DeviceRevision
        /// <summary>
        /// This Property gets Revision Value When Model is changed. 
        /// </summary>
        public string DeviceRevision
        {
            get { return _deviceRevision; }
            private set
            {
                _deviceRevision = value;
                this.OnPropertyChanged("DeviceRevision");

                // File.Exists is false for a null or empty path, so setting a revision while no
                // icon file is known triggers a fresh lookup; that lookup needs eddlCommFunc
                // already set by Create.
                if (!System.IO.File.Exists(DeviceIconPath))
                {
                    SetDeviceIcon();
                }
            }
        }
        #endregion DeviceRevision

        #region Vendor
        /// <summary>
        /// This Property gets Vendor Value When Model is changed. 
        /// </summary>
        public string Vendor
        {
            get { return _vendor; }
            private set
            {
                _vendor = value;
                this.OnPropertyChanged("Vendor");
            }
        }
        #endregion Vendor
        #region VendorId
        /// <summary>
        /// This Property gets VendorId Value When Model is changed. 
        /// </summary>
        public string VendorId
        {
            get { return _vendorId; }
            private set
            {
                _vendorId = value;
                this.OnPropertyChanged("VendorId");
            }
        }
        #endregion VendorId
        #region DeviceIconPath
        /// <summary>
        /// This Property gets  Value When Model is changed. 
        /// </summary>
        public string DeviceIconPath
        {
            get { return _deviceIconPath; }
            private set
            {
                _deviceIconPath = value;
                this.OnPropertyChanged("DeviceIconPath");
            }
        }
        #endregion DeviceIconPath

        #region DeviceTag
        public string DeviceTag
        {
            get { return _deviceTag; }
            set
            {
                _deviceTag = value;
                this.OnPropertyChanged("DeviceTag");
            }
        }
        #endregion DeviceTag
        #region Descriptor
        public string Descriptor
        {
            get { return _descriptor; }
            set
            {
                _descriptor = value;
                this.OnPropertyChanged("Descriptor");
            }
        }
        #endregion Descriptor
        #region Message
        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                this.OnPropertyChanged("Message");
            }
        }
        #endregion Message
        #region LongTag
        public string LongTag
        {
            get { return _longTag; }
            set
            {
                _longTag = value;
                this.OnPropertyChanged("LongTag");
            }
        }
        #endregion LongTag
        #region DeviceID
        public string DeviceID
        {
            get { return _deviceID; }
            set
            {
                _deviceID = value;
                this.OnPropertyChanged("DeviceID");
            }
        }
        #endregion DeviceID
        #region WriteLock
        /// <summary>
        /// The setter raises no notification for WriteLock itself; it mirrors the flag into
        /// LockVisibility and into WriteLockValue as "Yes" or "No", and those two notify.
        /// </summary>
        public bool WriteLock
        {
            get { return _writeLock; }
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
        #endregion WriteLock

        #region LockVisibility
        public bool LockVisibility
        {
            get { return _lockVisibility; }
            set
            {
                _lockVisibility = value;
                this.OnPropertyChanged("LockVisibility");
            }
        }
        #endregion LockVisibility

        #region WriteLockValue
        public string WriteLockValue
        {
            get { return _writeLockValue; }
            set
            {
                _writeLockValue = value;
                this.OnPropertyChanged("WriteLockValue");
            }
        }
        #endregion WriteLockValue

        #region LongTagVisibility
        /// <summary>
        /// This Property gets Long Tag Visibility Value When Model is changed. 
        /// </summary>
        public Visibility LongTagVisibility
        {
            get { return _longTagVisibility; }
            set
            {
                _longTagVisibility = value;
                this.OnPropertyChanged("LongTagVisibility");
            }
        }
        #endregion LongTagVisibility

        #region LabelForeground
        public SolidColorBrush LabelForeground
        {
            get { return _labelForeground; }
            set
            {
                _labelForeground = value;
                this.OnPropertyChanged("LabelForeground");
            }
        }
        #endregion LabelForeground

        #region ValuedForeground
        public SolidColorBrush ValueForeground
        {
            get { return _valueForeground; }
            set
            {
                _valueForeground = value;
                this.OnPropertyChanged("ValueForeground");
            }
        }
        #endregion ValuedForeground

        #region RequestDds
        public bool RequestDds
        {
            get { return requestDds; }
            set { requestDds = value; }
        }
        #endregion RequestDds
        #endregion Properties


        //
        // Method
        //
        #region public void Create(IWpfEddlCommunicateFunction _eddlCommFunc)
        public void Create(ref IWpfEddlCommunicateFunction _eddlCommFunc)
        {
            // The interface is stored before SetDeviceIcon, which reads the folder paths through
            // it.
            eddlCommFunc = _eddlCommFunc;

            SetDeviceIcon();
        }
        #endregion public void Create(IWpfEddlCommunicateFunction _eddlCommFunc)

        #region public void Create(ref String model, ref String devTypeID, ref String devRev)
        public void Create(ref string model, ref string devTypeID, ref string devRev)
        {
            // Sets identity without any device read. DeviceRevision is assigned before
            // DeviceIconPath is cleared, so any icon the revision setter found is replaced by an
            // empty path.
            Model = model;
            DeviceTypeID = devTypeID;
            DeviceRevision = devRev;
            DeviceIconPath = "";
        }
        #endregion public void Create(ref String model, ref String devTypeID, ref String devRev)

        #region public void SetDeviceIcon()
        /// <summary>
        /// Set Device Dtm Icon of Old DTM. Old DTM Has No "Device.bmp" File.
        /// </summary>
        public void SetDeviceIcon()
        {
            // Set Device Config Folder Path.
            string configFolderPath;
            // Looks for <device config folder>\Device.bmp first, and if it is absent checks
            // <config folder>\Default.bmp. When neither file exists DeviceIconPath keeps its
            // previous value.
            eddlCommFunc.ReadDeviceConfigFolderPath(out configFolderPath);

            // If exist BMP File, Change Device BMP File.
            if (System.IO.File.Exists(configFolderPath + "\\" + _deviceIcon))
            {
                DeviceIconPath = configFolderPath + "\\" + _deviceIcon;
            }
            else
            {
                // Set Default Device Config Folder Path.
                eddlCommFunc.ReadConfigFolderPath(out configFolderPath);
                if (System.IO.File.Exists(configFolderPath + "\\" + _defaultIcon))
                {
                    DeviceIconPath = configFolderPath + "\\" + _defaultIcon;
                }
            }
        }
        #endregion public void SetDeviceIcon()

        #region public void SetDeviceInfo()
        public void SetDeviceInfo()
        {
            // Live values are read only when GetCommunicationStatus is true and
            // HasCommunicationError is false; any other combination shows the blank header.
            bool commStatus = eddlCommFunc.GetCommunicationStatus();
            bool commError = eddlCommFunc.HasCommunicationError();
            if (commStatus && !commError)
                SetObtainedValues();
            else
                SetInitialValues();
        }
        #endregion public void SetDeviceInfo()

        #region private void SetObtainedValues()
        private void SetObtainedValues()
        {
            string model, devTypeDisp, devTypeId, devRev, driverRev, vendorId;
            this.eddlCommFunc.ReadDeviceInformation(out model, out devTypeDisp, out devTypeId, out devRev, out driverRev, out vendorId);
            Model = model;
            DeviceTypeID = devTypeId;
            // DeviceType joins the display text with the id in parentheses, e.g. display "Sensor"
            // and id "39" give "Sensor(39)".
            DeviceType = devTypeDisp + "(" + devTypeId + ")";

            // メーカーID のみ直接 DD から取得
            VendorId = vendorId;

            bool isDragonX = true;
            if (requestDds)
            {
                isDragonX = WpfFunctionHelper.UseDragonX(devTypeId);
            }

            // All five items go in one request. device_id is formatted "X6", so bytes 0x34, 0x12,
            // 0x00 read on a little-endian machine give "001234".
            List<string> items = new List<string>() { 
					"tag"
					, "descriptor"
					, "message"
					, "write_protect" 
					, "device_id" 
						};
            // A name missing from the response, for example after a communication error, is
            // treated as an empty value.
            this.eddlCommFunc.GetItemValue(
                items,
                (response, responseCodes, deviceStatuses, commError) =>
                {
                    DeviceTag = ConvertBytesToStr(response.ContainsKey("tag") ? response["tag"] : null);
                    Descriptor = ConvertBytesToStr(response.ContainsKey("descriptor") ? response["descriptor"] : null);
                    Message = ConvertBytesToStr(response.ContainsKey("message") ? response["message"] : null);
                    WriteLock = ConvertBytesToBool(response.ContainsKey("write_protect") ? response["write_protect"] : null);
                    DeviceID = ConvertBytesToUint(response.ContainsKey("device_id") ? response["device_id"] : null, "X6");
                },
                isDragonX);


            #region Long Tag
            // Respecify ProtocalType specify in a model by Long Tag
            var val = Convert.ToInt32(devTypeId, 16);

            // Long Tag is disp only in Universal.
            if (val > 0xFF)
            {
                // Get "longTag" via Command 0 or Dds directly mainly.
                List<string> items2 = new List<string>() { "longTag" };
                // The device type id string is parsed as hex, and only values above 0xFF request
                // longTag and show it. For example "E0A5" is 57509, so the long tag row is
                // visible, while "39" is 57 and the row is collapsed.
                this.eddlCommFunc.GetItemValue(
                    items2,
                    (response, responseCodes, deviceStatuses, commError) =>
                    {
                        // longTag is indexed only when the response has entries, so an empty
                        // response leaves LongTag as it was.
                        if (response.Count != 0)
                        {
                            LongTag = ConvertBytesToStr(response["longTag"]);
                        }
                    },
                    isDragonX);

                // Visibility is set as soon as the request is issued and does not wait for LongTag
                // to be filled.
                LongTagVisibility = Visibility.Visible;
            }
            else
            {
                LongTagVisibility = Visibility.Collapsed;
            }
            #endregion Long Tag


            #region Revision
            try
            {
                int revisionDec;
                // The revision string is hex and is shown in decimal, e.g. "0A" becomes "10". If
                // it cannot be parsed, the catch requests transmitter_revision instead.
                revisionDec = Convert.ToInt32(devRev, 16);
                DeviceRevision = revisionDec.ToString();
            }
            catch
            {
                // NOTICE:DragonXが"number_revision"を返さないことへの対応
                List<string> items3 = new List<string>() { "transmitter_revision" };
                this.eddlCommFunc.GetItemValue(items3,
                    (response, responseCodes, deviceStatuses, commError) =>
                    {
                        if (response.Count != 0)
                        {
                            // The raw bytes go to a hex string and back to an int to give decimal
                            // text; e.g. a single byte 0x0B becomes "B" and then "11".
                            string revisionHex = ConvertBytesToUint(response["transmitter_revision"], "X");
                            DeviceRevision = Convert.ToInt32(revisionHex, 16).ToString();
                        }
                    },
                    isDragonX);
            }
            #endregion
        }
        #endregion private void SetObtainedValues()

        #region private void SetInitialValues()
        /// <summary>
        /// Fills the same properties as SetObtainedValues from ReadDeviceInformation alone, with
        /// every field that would come from a device read left blank.
        /// </summary>
        private void SetInitialValues()
        {
            string model, devTypeDisp, devTypeId, devRev, driverRev, vendorId;
            this.eddlCommFunc.ReadDeviceInformation(out model, out devTypeDisp, out devTypeId, out devRev, out driverRev, out vendorId);
            Model = model;
            DeviceTypeID = devTypeId;
            DeviceType = devTypeDisp + "(" + devTypeId + ")";

            VendorId = vendorId;

            #region Set Initial Value in Hart Module Communication Module
            DeviceTag = "";
            Descriptor = "";
            Message = "";
            WriteLock = false;
            DeviceID = "";

            // A null or empty revision stays empty; otherwise hex is shown in decimal, and a
            // string that is not hex is shown unchanged, e.g. "1F" becomes "31" while "A.1" stays
            // "A.1".
            if (devRev == null || devRev == "")
            {
                DeviceRevision = "";
            }
            else
            {
                try
                {
                    int revisionDec;
                    revisionDec = Convert.ToInt32(devRev, 16);
                    DeviceRevision = revisionDec.ToString();
                }
                catch (System.Exception)
                {
                    DeviceRevision = devRev;
                }
            }

            // WriteLock = false has just set WriteLockValue to "No"; this overrides it with an
            // empty string and leaves LockVisibility false.
            WriteLockValue = "";
            #region Long Tag

            // Respecify ProtocalType specify in a model by Long Tag
            var val = Convert.ToInt32(devTypeId, 16);

            // Long Tag is disp only in Universal.
            if (val > 0xFF)
            {
                // Get "longTag" via Command 0 or Dds directly mainly.
                LongTag = "";

                // The long tag row follows the same 0xFF rule as the live path but stays blank.
                LongTagVisibility = Visibility.Visible;
            }
            else
            {
                LongTagVisibility = Visibility.Collapsed;
            }

            #endregion Long Tag
            #endregion        
        }
        #endregion private void SetInitialValues()

        /// <summary>
        /// Maps each byte to the char with the same code, then blanks everything from the first
        /// zero byte on and trims the zeros. For example 0x41, 0x42, 0x00, 0x43 gives "AB", since
        /// the byte after the terminator is dropped. Null or empty input gives an empty string.
        /// </summary>
        private String ConvertBytesToStr(byte[] bytes)
        {
            if (bytes == null)
            {
                return string.Empty;
            }

            else if (bytes.Length == 0)
            {
                return string.Empty;
            }

            else
            {
                char[] clist = new char[bytes.Length];
                bool isNullFind = false;

                for (int i = 0; i < bytes.Length; i++)
                {
                    if (bytes[i] == 0)
                    {
                        isNullFind = true;
                    }

                    if (isNullFind)
                    {
                        clist[i] = Convert.ToChar(0);
                    }
                    else
                    {
                        clist[i] = Convert.ToChar(bytes[i]);
                    }
                }

                string s = new string(clist);
                return s.Trim('\0'); ;
            }
        }

        private string ConvertBytesToUint(byte[] bytes, string format = "X")
        {
            if (bytes == null)
            {
                // Null or empty input formats zero with the given format, e.g. "000000" for "X6".
                return 0.ToString(format);
            }

            else if (bytes.Length == 0)
            {
                return 0.ToString(format);
            }
            else
            {
                int length = bytes.Length;
                // Rounds the length up to a multiple of four so BitConverter.ToUInt32 can read
                // four bytes: length 3 gives (2/4+1)*4 = 4, and length 5 gives 8. Only the first
                // four bytes are read, in the machine's byte order, so any bytes beyond them are
                // ignored.
                uint nPadding = (uint)((length - 1) / 4 + 1) * 4;
                Byte[] data = new Byte[length];
                Array.Copy(bytes, 0, data, 0, length);
                Array.Resize<Byte>(ref data, (int)nPadding);
                uint dataTemp = BitConverter.ToUInt32(data, 0);
                UInt32 dataValue = Convert.ToUInt32(dataTemp);
                if (string.IsNullOrEmpty(format))
                {
                    format = "X";
                }
                return dataValue.ToString(format);
            }
        }

        private bool ConvertBytesToBool(byte[] bytes)
        {
            if (bytes == null)
            {
                return false;
            }


            else if (bytes.Length == 0)
            {
                return false;
            }

            else
            {
                // Only a first byte of exactly 1 gives true; any other value, and null or empty
                // input, gives false.
                return bytes[0] == 1 ? true : false;
            }
        }
    }
}
