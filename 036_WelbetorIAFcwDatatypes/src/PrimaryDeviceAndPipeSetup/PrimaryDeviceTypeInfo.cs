/*
 * Describes a primary device by its kind and type code, both fixed at construction; the Fix
 * subclass adds a discharge coefficient and a gas expansion factor that can be set later.
 */
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.PrimaryDeviceAndPipeSetup
{
    /// <summary>
    /// KnownType names the type code class and the device kind enum as types the serializer accepts
    /// for this contract.
    /// </summary>
    [DataContract]
    [KnownType(typeof(PrimaryDeviceTypeCode))]
    [KnownType(typeof(PrimaryDeviceType))]
    public class PrimaryDeviceTypeInfo
    {
        [DataMember]
        PrimaryDeviceType type;
        [DataMember]
        PrimaryDeviceTypeCode primaryDeviceTypeCode;
        public PrimaryDeviceTypeCode PrimaryDeviceTypeCode 
        {
            get
            { 
                return primaryDeviceTypeCode;
            }
        }
        public PrimaryDeviceType Type
        {
            get
            {
                return type;
            }
        }


        /// <summary>
        /// Stores both arguments as given, with no null check, so PrimaryDeviceTypeCode may be
        /// null.
        /// </summary>
        public PrimaryDeviceTypeInfo(PrimaryDeviceType primaryDeviceType, PrimaryDeviceTypeCode deviceTypeCode)
        {
            type = primaryDeviceType;
            primaryDeviceTypeCode = deviceTypeCode;
        }
    }

    [DataContract]
    public class FixPrimaryDeviceTypeInfo : PrimaryDeviceTypeInfo
    {
        [DataMember]
        public double DischargeCoefficient { get; set; }
        [DataMember]
        public double GasExpansionFactor { get; set; }
        /// <summary>
        /// Always passes PrimaryDeviceType.Fix, so Type reads Fix on every instance built this way.
        /// </summary>
        public FixPrimaryDeviceTypeInfo(PrimaryDeviceTypeCode deviceTypeCode) : base(PrimaryDeviceType.Fix, deviceTypeCode)
        {
        }
    }
}
