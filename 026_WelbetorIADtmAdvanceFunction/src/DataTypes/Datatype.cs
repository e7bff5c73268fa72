using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
	/// <summary>
	/// Enumerates the supported data types in Darwin
	/// </summary>
	[DataContract]
	public enum Datatype
	{
		/// <summary>
		/// Float
		/// </summary>
		[EnumMember]
		Float,

		/// <summary>
		/// Double
		/// </summary>
        [EnumMember]
        Double,

		/// <summary>
		/// Byte
		/// </summary>
        [EnumMember]
        Byte,

		/// <summary>
		/// Int
		/// </summary>
        [EnumMember]
        Int,

		/// <summary>
		/// Long
		/// </summary>
        [EnumMember]
        Long,

		/// <summary>
		/// UInt
		/// </summary>
        [EnumMember]
        UInt,

		/// <summary>
		/// ULong
		/// </summary>
        [EnumMember]
        ULong,

		/// <summary>
		/// DateTime
		/// </summary>
        [EnumMember]
        DateTime,

		/// <summary>
		/// TimeSpan
		/// </summary>
        [EnumMember]
        TimeSpan = 10,

		/// <summary>
		/// String
		/// </summary>
        [EnumMember]
        String = 11,

		/// <summary>
		/// BinaryByteArray
		/// </summary>
        [EnumMember]
        BinaryByteArray = 12,

 		/// <summary>
		/// BinaryBitArray
		/// </summary>
        [EnumMember]
        BinaryBitArray = 13,

		/// <summary>
		/// Enumerator
		/// </summary>
		[EnumMember]
		Enumerator = 14,

		/// <summary>
        /// Boolean value
        /// </summary>
        [EnumMember]
		Boolean = 15,

        /// <summary>
        /// SByte value
        /// </summary>
        [EnumMember]
        SByte = 16,

        /// <summary>
        /// Values 8 and 9 are skipped, so a new member added after DateTime would take 8, not 10;
        /// numbers must stay stable for serialized data.
        /// </summary>
        [EnumMember]
        DatatypeInfo = 100,

        /// <summary>
        /// Types of the device data converters that have no member above: each is its own value,
        /// since the converters switch on them next to String, DateTime, SByte, BinaryBitArray
        /// and Enumerator.
        /// </summary>
        [EnumMember]
        Int8 = 17,
        [EnumMember]
        ShortDateTime = 18,
        [EnumMember]
        LongString = 19,
        [EnumMember]
        FlexEnum = 20,
        [EnumMember]
        RangeEnum = 21,
        [EnumMember]
        Null = 22,

        /// <summary>
        /// HART device parameter types that the data converter leaves as read: packed BCD digits,
        /// a value of any type, and a 32-bit code passed through as it came.
        /// </summary>
        [EnumMember]
        Bcd = 24,
        [EnumMember]
        Variant = 25,
        [EnumMember]
        U32 = 26,

        /// <summary>
        /// Second names of the members above, used by the device data converters; they are not
        /// data contract members, so a value always travels under its first name.
        /// </summary>
        SignedByte = SByte,
        Integer = Int,
        UnsignedInteger = UInt,
        Unsigned64 = ULong,
        ASCIIString = String,
        ByteArray = BinaryByteArray,
        BitArray = BinaryBitArray,
        EnumString = Enumerator,
        Enum = Enumerator,
        Index = UInt,
        Opaque = BinaryByteArray,
        DIA_STRING = BinaryByteArray,
        Float32 = Float,
        Float64 = Double,
        Int32 = Int,
        Int64 = Long,
        UInt32 = UInt,
        Ascii = String,
        Unsigned = UInt,
        ARRAY = BinaryByteArray,
        Enumerated = Enumerator,
        ENUMSET = Enumerator,
        ENUMERATE = Enumerator,
        PackedAscii = String,
        Bitstring = BinaryBitArray,
        BitEnumerated = BinaryBitArray,
        OctetString = BinaryByteArray,
        VisibleString = String,
        Unsigned8 = Byte,
        Unsigned16 = UInt,
        Date = DateTime,
        DATE = DateTime,
        BOOL = Boolean,
        BUFFER = BinaryByteArray,
        DOUBLE = Double,
        LONG = Long,
        BIT_ENUMERATED = BinaryBitArray,
        ENUMERATED = Enumerator,
        FLOAT = Float,
        STRING = String,
        UNSIGNED = UInt,

        /// <summary>
        /// Kinds that the verification handlers name beside the ones above and that no value
        /// class here carries.
        /// </summary>
        [EnumMember] EnumValue = 27,
        [EnumMember] Ia_EnumString = 28,
        [EnumMember] Time = 29,
        [EnumMember] TimeValue = 30,
        [EnumMember] DurationTime = 31,
        [EnumMember] TimeStamp = 32,
        [EnumMember] IaSystemTag = 33,
        [EnumMember] VariablePressure = 34,
        [EnumMember] ASCIISTRING = 35,
        [EnumMember] BAG = 36,
        [EnumMember] BITENUM32 = 37,
        [EnumMember] HANDLE = 38,
        [EnumMember] HANDLELIST = 39,
        [EnumMember] MENU = 40,
        [EnumMember] NAN_DATATYPE = 41,
        [EnumMember] OBJECT_DATATYPE = 42,

        /// <summary>
        /// Second names used by the verification tool's variable tables and converters.
        /// </summary>
        FloatingPoint = Float,
        Unsigned32 = U32,
        BitString = BinaryBitArray,
        UINT8 = Byte,
        UINT16 = UInt,
        UINT32 = UInt,
        INT16 = Int,
        INT32 = Int,
        ENUMERATION = Enumerator,
        S8 = SByte,
        Binary = BinaryByteArray,
        UnsignedByte = Byte,
        UnsignedWord = UInt,
        UnsignedShort = UInt,
        Word = UInt,
        SelectionVariable = Enumerator,
        Signed = Int,
        ASCII = String,

        [EnumMember]
        Unknown = -1
	}
}
