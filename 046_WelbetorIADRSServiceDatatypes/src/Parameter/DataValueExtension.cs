/*
 * Produces a new DataValue with the same content as a given one. It switches on the Datatype tag
 * and calls the matching subclass constructor with the source's Value. Null input, or a tag that
 * the switch does not cover, gives null.
 */
using System;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.DRS.Service.Datatypes.Parameter
{
    public static class DataValueExtension
    {
        /// <summary>
        /// As an extension method it can be called on a null reference without throwing, so the
        /// null check has to come first.
        /// </summary>
        public static DataValue CopyDataValue(this DataValue value)
        {
            if (value != null)
            {
                // Each case requires the Datatype tag to match the runtime subclass. If they
                // differ, the as-cast yields null and reading Value throws NullReferenceException.
                switch (value.Datatype)
                {
                    case Datatype.BinaryBitArray:
                        return new BinaryBitArrayValue((value as BinaryBitArrayValue).Value);
                    case Datatype.BinaryByteArray:
                        return new BinaryByteArrayValue((value as BinaryByteArrayValue).Value);
                    case Datatype.Boolean:
                        return new BooleanValue((value as BooleanValue).Value);
                    case Datatype.DatatypeInfo:
                        return new DatatypeInfoValue((value as DatatypeInfoValue).Value);
                    case Datatype.DateTime:
                        return new DateTimeValue((value as DateTimeValue).Value);
                    case Datatype.Double:
                        return new DoubleValue((value as DoubleValue).Value);
                    case Datatype.Enum:
                        return new EnumValue((value as EnumValue).Value);
                    case Datatype.Float:
                        return new FloatValue((value as FloatValue).Value);
                    case Datatype.Int:
                        return new IntValue((value as IntValue).Value);
                    case Datatype.Long:
                        return new LongValue((value as LongValue).Value);
                    case Datatype.SignedByte:
                        return new SignedByteValue((value as SignedByteValue).Value);
                    case Datatype.String:
                        return new StringValue((value as StringValue).Value);
                    case Datatype.TimeSpan:
                        return new TimeSpanValue((value as TimeSpanValue).Value);
                    case Datatype.UInt:
                        return new UIntValue((value as UIntValue).Value);
                    case Datatype.ULong:
                        return new ULongValue((value as ULongValue).Value);
                }
            }
            // Reached for null input and for any Datatype that has no case here, so callers must
            // be ready to get a null copy.
            return null;
        }
    }
}
