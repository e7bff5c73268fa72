#region using directives
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

using Welbetor.IA.Fcw.Datatypes.PrimaryDeviceAndPipeSetup;
using Welbetor.IA.Fcw.UI.Common.Utility;
#endregion

namespace Welbetor.IA.Fcw.UI.PrimaryDeviceAndPipeSetup
{
    /// <summary>
    /// PrimaryDeviceTypeInfoConfigItem
    /// </summary>
    [DataContractAttribute]
    [KnownTypeAttribute(typeof(PrimaryDeviceType))]
    public class PrimaryDeviceTypeInfoConfigItem
    {
        /// <summary>
        /// Primary Device type
        /// </summary>
        [DataMemberAttribute]
        private PrimaryDeviceType type;

        /// <summary>
        /// primary Device type code
        /// </summary>
        [DataMemberAttribute]
        private ReadOnlyCollection<PrimaryDeviceTypeCode> primaryDeviceTypeCode;

        /// <summary>
        /// PrimaryDeviceType
        /// </summary>
        public ReadOnlyCollection<PrimaryDeviceTypeCode> PrimaryDeviceTypeCode
        {
            // Callers cannot add or remove codes through this collection, but it still reflects
            // the list passed to the constructor.
            get { return primaryDeviceTypeCode; }
        }

        /// <summary>
        /// Primary Device type
        /// </summary>
        public PrimaryDeviceType Type
        {
            get { return type; }
        }

        /// <summary>
        /// Display name of the primary device type
        /// </summary>
        public string Name
        {
            // The display text comes from the enum value through EnumUtil, so ToString and any
            // list bound to this item show the same text.
            get { return EnumUtil.ToEnumString(type, false); }
        }

        /// <summary>
        /// PrimaryDeviceTypeInfoConfigItem
        /// </summary>
        /// <param name="type">PrimaryDeviceType</param>
        /// <param name="deviceTypeCode"> PrimaryDeviceTypeCode </param>
        public PrimaryDeviceTypeInfoConfigItem(PrimaryDeviceType type, IList<PrimaryDeviceTypeCode> deviceTypeCode)
        {
            // The type has no setter. After construction it changes only through deserialization
            // of the private field.
            this.type = type;
            // ReadOnlyCollection wraps the caller's list rather than copying it, so later changes
            // to that list show through here. A null list throws ArgumentNullException from the
            // ReadOnlyCollection constructor.
            this.primaryDeviceTypeCode = new ReadOnlyCollection<PrimaryDeviceTypeCode>(deviceTypeCode);
        }

        /// <summary>
        /// Primary Device type info config item to String
        /// </summary>
        /// <returns>
        /// Name
        /// </returns>
        public override string ToString()
        {
            // Returning Name lets a bound list or combo box show the device type without a display
            // template.
            return this.Name;
        }
    }

    /// <summary>
    /// FixPrimaryDeviceTypeInfoConfigItem
    /// </summary>
    [KnownTypeAttribute(typeof(PrimaryDeviceType))]
    [DataContractAttribute]
    [KnownTypeAttribute(typeof(PrimaryDeviceTypeInfoConfigItem))]
    public class FixPrimaryDeviceTypeInfoConfigItem : PrimaryDeviceTypeInfoConfigItem
    {
        /// <summary>
        /// Gas Expansion Factor
        /// </summary>
        [DataMemberAttribute]
        private double gasExpansionFactor;

        /// <summary>
        /// Discharge Coefficient
        /// </summary>
        [DataMemberAttribute]
        private double dischargeCoefficient;

        /// <summary>
        /// Gets or sets Gas Expansion Factor
        /// </summary>
        public double GasExpansionFactor
        {
            get { return this.gasExpansionFactor; }
            // These two values have no range checks, so any double is stored as given, including
            // zero, negatives and NaN.
            set { this.gasExpansionFactor = value; }
        }

        /// <summary>
        /// Gets or sets Discharge Coefficient
        /// </summary>
        public double DischargeCoefficient
        {
            get { return dischargeCoefficient; }
            set { this.dischargeCoefficient = value; }
        }

        /// <summary>
        /// Initializes a new instance of the FixPrimaryDeviceTypeInfoConfigItem class.
        /// </summary>
        /// <param name="deviceTypeCode">Primary Device TypeCode</param>
        public FixPrimaryDeviceTypeInfoConfigItem(IList<PrimaryDeviceTypeCode> deviceTypeCode)
            : base(PrimaryDeviceType.Fix, deviceTypeCode)
        {
        }
    }

    /// <summary>
    /// PrimaryDeviceTypeInfoConfiguration
    /// This class is used for loading primary device config item
    /// </summary>
    [KnownTypeAttribute(typeof(FixPrimaryDeviceTypeInfoConfigItem))]
    [DataContractAttribute(IsReference = true)]
    [KnownType(typeof(PrimaryDeviceTypeCode))]
    [KnownType(typeof(PrimaryDeviceType))]
    [KnownTypeAttribute(typeof(PrimaryDeviceTypeInfoConfigItem))]
    public class PrimaryDeviceTypeInfoConfiguration
    {
        /// <summary>
        /// The Primary Device TypeInfo config items
        /// </summary>
        [DataMemberAttribute(Name = "PrimaryDeviceTypeInfoConfigItems")]
        private ReadOnlyCollection<PrimaryDeviceTypeInfoConfigItem> primaryDeviceConfigurationTypeInfo;

        /// <summary>
        /// Gets PrimaryDeviceTypeInfoConfigItem
        /// </summary>
        /// <value>
        /// The primary device configuration type info
        /// </value>
        public ReadOnlyCollection<PrimaryDeviceTypeInfoConfigItem> PrimaryDeviceConfigurationTypeInfo
        {
            // This is the collection the constructor was given. It is never null, because the
            // constructor rejects a null list. An empty list is accepted and gives an empty
            // collection.
            get { return primaryDeviceConfigurationTypeInfo; }
        }


        /// <summary>
        /// Initializes a new instance of the
        /// PrimaryDeviceTypeInfoConfiguration class.
        /// </summary>
        /// <param name="configItems">Primarydevi
        /// ceTypeInfo configuration items</param>
        public PrimaryDeviceTypeInfoConfiguration(
            IList<PrimaryDeviceTypeInfoConfigItem> configItems)
        {
            if (configItems == null)
            {
                throw new ArgumentNullException("configItems");
            }

            // The list is wrapped rather than copied. The serialized member name is fixed by the
            // DataMember attribute, so renaming this field does not change the contract.
            this.primaryDeviceConfigurationTypeInfo = new ReadOnlyCollection<PrimaryDeviceTypeInfoConfigItem>(configItems);
        }
    }
}
