/*
 * Converts parameter values between their live form and the form kept in a dataset. It looks up
 * the HART parameter for each id and uses that parameter's value type, data size and packed-ASCII
 * flag to drive DataValueConverter. A failed conversion gives null instead of an exception, and
 * ids with no known parameter pass through unchanged.
 */
using System;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers;
using Welbetor.IA.Dtm.VerificationTool.BL.HART;

namespace Welbetor.IA.Dtm.VerificationTool.BL.CA.HART
{
    public class DatasetDataConverter : IDatasetDataConverter
    {
        public IHartParameterProvider ParameterProvider { get; set; }

        public DataValue ConvertFromSaveDataValue(string id, DataValue value)
        {
            DataValue newValue = null;
            // ParameterProvider must be set before either method runs, since it is dereferenced
            // here; a null lookup result means the value is handed back as it came.
            var hartParameter = this.ParameterProvider.GetParameter(id);
            if (hartParameter != null)
            {
                try
                {
                    newValue = DataValueConverter.ConvertToDataValue(value, hartParameter.ValueType,
                        hartParameter.DataSize, hartParameter.IsPacedASCIIString);
                }
                catch
                {
                    newValue = null;
                }
            }
            else
            {
                return value;
            }

            return newValue;
        }

        public DataValue ConvertToSaveDataValue(string id, DataValue value)
        {
            var hartParameter = this.ParameterProvider.GetParameter(id);
            if (hartParameter != null)
            {
                try
                {
                    return DataValueConverter.GetBytes(value, hartParameter.ValueType, hartParameter.DataSize,hartParameter.IsPacedASCIIString);
                }
                catch
                {
                    return null;
                }
            }

            // With no known parameter, only null or a raw BinaryByteArrayValue is stored as is;
            // any other value type is refused with NotSupportedException.
            if(value == null || value is BinaryByteArrayValue)
            {
                return value;
            }
            else
            {
                throw new NotSupportedException();
            }
        }
    }
}
