using System;
using Fdt.Dtm;
using Fdt.Dtm.Infrastructure;
using System.Windows;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Fdt.Dtm.Functions;
using Fdt.Dtm.CommonComponent.Contract;
using DeviceDtm.Dtm.Configuration;
using System.Collections.ObjectModel;

namespace DeviceDtm.Dtm
{
    /// <summary>
    /// Implementation of the DeviceDataset of the device DTM.
    /// </summary>
    [DataContract]
    [KnownType(typeof(Fdt.Dtm.Network.DeviceAddress<Fdt.Dtm.Network.Hart.HartDeviceAddress>))]
    [KnownType(typeof(DtmConfigurationItem))]
    public class YDeviceDataset : DeviceDataset
    {

        #region implementation PersistencyWorkflow

        /// <summary>
        /// Initializes a new instance of the <see
        /// cref="YDeviceDataset"/> class.
        /// </summary>
        public YDeviceDataset() : base()
        {
            // Stamps the format version so that older saved blobs can be recognised when they are
            // loaded.
            this.Version = CurrentVersion;
        }

        #region property

        /// <summary>
        /// Each dictionary maps a parameter name to its saved value. All start as null, so readers
        /// must check for null before use.
        /// </summary>
        [DataMember]
        public Dictionary<string, ItemValueDataSet> OnlineVariables { get; set; } = null;
        [DataMember]
        public Dictionary<string, ItemValueDataSet> OfflineVariables { get; set; } = null;
        [DataMember]
        public Dictionary<string, ItemValueDataSet> UploadVariables { get; set; } = null;
        [DataMember]
        public Dictionary<string, ItemValueDataSet> OnlinePrintVariables { get; set; } = null;

        [DataMember]
        public Dictionary<string, ItemValueDataSet> AFPVariables { get; set; } = null;

        [DataMember]
        public DtmConfigurationItem DtmConfigurationItemData { get; set; } = null;

        #endregion

        /// <summary>
        /// Data format version number between 1..N. Update this value by one
        /// each time the format of the DTMs persistency blob are changing.
        /// </summary>
        private const Int32 CurrentVersion = 2;
        #endregion

        /// <summary>
        /// Changing this string stops datasets saved under the old key from being found.
        /// </summary>
        public const string PersistencyKey = "Welbetor_Devce_Dataset";
    }
    /// <summary>
    /// One saved parameter value together with the label, unit, size, scale and display data needed
    /// to show it again. The Edit fields hold a separately edited value alongside it.
    /// </summary>
    [DataContract]
    public class ItemValueDataSet
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ItemValueDataSet"/> class.
        /// </summary>
        /// <param name="data">Value data.</param>
        /// <param name="label">Value label.</param>
        /// <param name="unit">Value unit.</param>
        /// <param name="size">Value type size.</param>
        /// <param name="type">Value instance of VariableType.</param>
        /// <param name="scale">Value scale.</param>
        /// <param name="display">Value display format.</param>
        /// <param name="enumValues">Value enum values.</param>
        /// <param name="editData">Edit value data.</param>
        /// <param name="editUnit">Edit value unit.</param>
        /// <param name="editSize">Edit value type size.</param>
        /// <param name="editScale">Edit value scale.</param>
        /// <param name="editDisplay">Edit value display format.</param>
        /// <param name="editEnumValues">Edit value enum values.</param>
        public ItemValueDataSet(byte[] data, string label, string unit, UInt32 size, UInt32 type,
            double scale, string display, ObservableCollection<Welbetor.Dds.Hart.ENUM_VALUE> enumValues,
            byte[] editData = null, string editUnit = "", UInt32 editSize = 0, double editScale = 0.0, String editDisplay = "",
            ObservableCollection<Welbetor.Dds.Hart.ENUM_VALUE> editEnumValues = null)
        {
            this.Byte = data;
            // Uses local time, so values saved in different time zones cannot be ordered by this
            // field.
            this.SavedTime = DateTime.Now;
            this.Label = label;
            this.Unit = unit;
            this.TypeSize = size;
            this.Type = type;
            this.Scale = scale;
            this.Display = display;
            this.EnumValues = enumValues;

            // The edit fields default to null, empty text or zero when no edited value is given.
            this.EditByte = editData;
            this.EditUnit = editUnit;
            this.EditTypeSize = editSize;
            this.EditScale = editScale;
            this.EditDisplay = editDisplay;
            this.EditEnumValues = editEnumValues;
        }

        #region 値
        
        [DataMember]
        public byte[] Byte { get; set; }

        [DataMember]
        public DateTime SavedTime { get; set; }
        [DataMember]
        public string Label { get; set; }
        [DataMember]
        public string Unit { get; set; }
        [DataMember]
        public UInt32 TypeSize { get; set; }
        [DataMember]
        public UInt32 Type { get; set; }
        [DataMember]
        public double Scale { get; set; }
        [DataMember]
        public string Display { get; set; }
        [DataMember]
        public ObservableCollection<Welbetor.Dds.Hart.ENUM_VALUE> EnumValues { get; set; }

        [DataMember]
        public byte[] EditByte { get; set; }
        [DataMember]
        public string EditUnit { get; set; }
        [DataMember]
        public UInt32 EditTypeSize { get; set; }
        [DataMember]
        public double EditScale { get; set; }
        [DataMember]
        public string EditDisplay { get; set; }
        [DataMember]
        public ObservableCollection<Welbetor.Dds.Hart.ENUM_VALUE> EditEnumValues { get; set; }

        #endregion
    }
}
