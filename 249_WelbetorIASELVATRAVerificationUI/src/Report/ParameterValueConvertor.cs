namespace Welbetor.IA.SELVATRA.Verification.UI.Report
{
    #region << Using >>

    using System;
    using System.Linq;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.SELVATRA.Verification.Datatypes;
    using Device.AdvFunc.Datatypes.Utility;

    #endregion

    /// <summary>
    /// Maps device parameter enumerations and raw DataValue contents to the localized text and unit
    /// strings used in the report.
    /// </summary>
    public class ParameterValueConvertor
    {
        #region << Constructor >>

        /// <summary>
        /// Init ParameterValueConvertor
        /// </summary>
        public ParameterValueConvertor()
        { 
        }        

        #endregion

        #region << Public >>

        /// <summary>
        /// Get nominal size
        /// </summary>
        /// <param name="nominalSize">nominal size</param>
        /// <returns>The string type of nominal size.</returns>
        public StringType GetNominalSize(EnumNominalSizeType nominalSize)
        {
            // Pairs the localized label with the size text. Sizes that are not mapped get an empty
            // Value.
            return new StringType()
                       {
                           Name = Resources.Resources.Report_Nominal_Size,
                           Value = this.GetNominalSizeByByte(nominalSize)
                       };
        }

        /// <summary>
        /// Get NominalSizeBy byte
        /// </summary>
        /// <param name="nominalSizeType">Nominal size</param>
        /// <returns>The string of nominal size</returns>
        public string GetNominalSizeByByte(EnumNominalSizeType nominalSizeType)
        {
            // An enum value without a case, including an undefined integer cast to the enum,
            // returns an empty string instead of throwing.
            string value = string.Empty;
            switch (nominalSizeType)
            {
                case EnumNominalSizeType.NominalSize_10mm:
                    value = Resources.Resources.Report_Nominal_Size_10mm;
                    break;
                case EnumNominalSizeType.NominalSize_15mm:
                    value = Resources.Resources.Report_Nominal_Size_15mm;
                    break;
                case EnumNominalSizeType.NominalSize_25mm:
                    value = Resources.Resources.Report_Nominal_Size_25mm;
                    break;
                case EnumNominalSizeType.NominalSize_40mm:
                    value = Resources.Resources.Report_Nominal_Size_40mm;
                    break;
                case EnumNominalSizeType.NominalSize_50mm:
                    value = Resources.Resources.Report_Nominal_Size_50mm;
                    break;
                case EnumNominalSizeType.NominalSize_80mm:
                    value = Resources.Resources.Report_Nominal_Size_80mm;
                    break;
                case EnumNominalSizeType.NominalSize_100mm:
                    value = Resources.Resources.Report_Nominal_Size_100mm;
                    break;
                case EnumNominalSizeType.NominalSize_150mm:
                    value = Resources.Resources.Report_Nominal_Size_150mm;
                    break;
                case EnumNominalSizeType.NominalSize_200mm:
                    value = Resources.Resources.Report_Nominal_Size_200mm;
                    break;
                case EnumNominalSizeType.NominalSize_250mm:
                    value = Resources.Resources.Report_Nominal_Size_250mm;
                    break;
                case EnumNominalSizeType.NominalSize_300mm:
                    value = Resources.Resources.Report_Nominal_Size_300mm;
                    break;
              case EnumNominalSizeType.NominalSize_400mm:
                    value = Resources.Resources.Report_Nominal_Size_400mm;
                    break;
            }

            return value;
        }

        /// <summary>
        /// Get Body Type.
        /// </summary>
        /// <param name="bodyTypeType">Body type.</param>
        /// <returns>The string type of body type.</returns>
        public StringType GetBodyType(EnumBodyTypeType bodyTypeType)
        {
            return new StringType()
            {
                Name = Resources.Resources.Report_Body_Type,
                Value = this.GetBodyTypeEnmu(bodyTypeType)
            };
        }

        /// <summary>
        /// Get body type enumeration.
        /// </summary>
        /// <param name="bodyTypeType">Body type enumertaion.</param>
        /// <returns>The string of body type enumeration.</returns>
        public string GetBodyTypeEnmu(EnumBodyTypeType bodyTypeType)
        {
            // Unlisted body types return an empty string, so the report shows a blank value.
            string value = string.Empty;
            switch (bodyTypeType)
            {
                case EnumBodyTypeType.BodyType_General_type:
                    value = Resources.Resources.Report_BodyType_General_type;
                    break;
                case EnumBodyTypeType.BodyType_OneSizeReducedBoreType:
                    value = Resources.Resources.Report_BodyType_OneSizeReducedBoreType;
                    break;
                case EnumBodyTypeType.BodyType_TwoSizeReducedBoreType:
                    value = Resources.Resources.Report_BodyType_TwoSizeReducedBoreType;
                    break;
                case EnumBodyTypeType.BodyType_HighPressureType:
                    value = Resources.Resources.Report_BodyType_HighPressureType;
                    break;
                case EnumBodyTypeType.BodyType_DualSensorType:
                    value = Resources.Resources.Report_BodyType_DualSensorType;
                    break;
            }

            return value;
        }

        /// <summary>
        /// Get sensor type.
        /// </summary>
        /// <param name="sensorTypeType">sensorType type.</param>
        /// <returns>The string type of sensor type.</returns>
        public StringType GetSensorType(EnumSensorTypeType sensorTypeType)
        {
            return new StringType()
            {
                Name = Resources.Resources.Report_Sensor_Type,
                Value = this.GetSensorTypeEnmu(sensorTypeType)
            };
        }

        /// <summary>
        /// Get sensor type enumeration.
        /// </summary>
        /// <param name="sensorTypeType">Sensor type enumertaion.</param>
        /// <returns>The string of sensor type enumeration.</returns>
        public string GetSensorTypeEnmu(EnumSensorTypeType sensorTypeType)
        {
            // Unlisted sensor types return an empty string.
            string value = string.Empty;
            switch (sensorTypeType)
            {
                case EnumSensorTypeType.SensorType_GeneralType:
                    value = Resources.Resources.Report_SensorType_GeneralType;
                    break;
                case EnumSensorTypeType.SensorType_GeneralTypeWithTempSensor:
                    value = Resources.Resources.Report_SensorType_GeneralTypeWithTempSensor;
                    break;
                case EnumSensorTypeType.SensorType_HighTemperatureType:
                    value = Resources.Resources.Report_SensorType_HighTemperatureType;
                    break;
                case EnumSensorTypeType.SensorType_HighTemperatureTypeWithTempSensor:
                    value = Resources.Resources.Report_SensorType_HighTemperatureTypeWithTempSensor;
                    break;
                case EnumSensorTypeType.SensorType_CryogenicType:
                    value = Resources.Resources.Report_SensorType_CryogenicType;
                    break;
                case EnumSensorTypeType.SensorType_LongNeckType:
                    value = Resources.Resources.Report_SensorType_LongNeckType;
                    break;
                case EnumSensorTypeType.SensorType_LongNeckTypeWithTempSensor:
                    value = Resources.Resources.Report_SensorType_LongNeckTypeWithTempSensor;
                    break;
            }

            return value;
        }

        /// <summary>
        /// Get K Factor.
        /// </summary>
        /// <param name="label">Value name.</param>
        /// <param name="kFactorUnit">K factor unit.</param>
        /// <param name="originValue">Factory data value.</param>
        /// <returns>The string value type of K factor value.</returns>
        public StringUnitType GetKFactor(string label, EnumKFactorUnitType kFactorUnit, DataValue originValue)
        {
            // The K factor always shows two decimals. A value that fails to convert appears as
            // "0.00".
            string kFactorValue = this.FormatFreeDigitFloat(this.GetFloatVariableValue(originValue), 2);
            string unit = this.GetKFactorUnit(kFactorUnit);
            return this.GetFixValueAndUnitSensorConstant(label,kFactorValue, unit);
        }

        /// <summary>
        /// Get K factor unit.
        /// </summary>
        /// <param name="kFactorUnit">K factor unit enumeration.</param>
        /// <returns>The k factor of unit.</returns>
        public string GetKFactorUnit(EnumKFactorUnitType kFactorUnit)
        {
            // Units without a case return an empty string, so the K factor shows with no unit.
            string value = string.Empty;
            switch (kFactorUnit)
            {
                case EnumKFactorUnitType.KFactorUnit_pl:
                    value = Resources.Resources.Report_KFactor_Unit_pI;
                    break;
                case EnumKFactorUnitType.KFactorUnit_pUKgal:
                    value = Resources.Resources.Report_KFactor_Unit_pUKgal;
                    break;
                case EnumKFactorUnitType.KFactorUnit_pUSgal:
                    value = Resources.Resources.Report_KFactor_Unit_pUSgal;
                    break;
            }

            return value;
        }

        /// <summary>
        /// Get diaplay K factor value.
        /// </summary>
        /// <param name="item">A string unit type.</param>
        /// <returns>The string type of K factor value.</returns>
        public StringType GetDisplayKFactorValue(StringUnitType item)
        {
            StringType stringType = new StringType();
            string value = string.Empty;
            // A null item yields a StringType with empty Name and Value rather than throwing.
            if (item != null)
            {
                // Value and unit are joined by one space, e.g. Value "12.35" and Unit "p/l" give
                // "12.35 p/l".
                value = string.Format("{0} {1}", item.Value, item.Unit);
            }

            stringType.Name = item != null ? item.Name : string.Empty;
            stringType.Value = value;
            return stringType;
        }

        /// <summary>
        /// Get communication type.
        /// </summary>
        /// <param name="commTypeType">Communitation type.</param>
        /// <returns>The string type of communication type..</returns> 
        public StringType GetCommunicationType(EnumOutAndCommTypeType commTypeType)
        {
            return new StringType()
            {
                Name = Resources.Resources.Report_Communication_Type,
                Value = this.GetCommunicationTypeEnmu(commTypeType)
            };
        }

        /// <summary>
        /// Get communication type enumeration.
        /// </summary>
        /// <param name="commTypeType">Communication type enumeration.</param>
        /// <returns>The string of body communication type enmu.</returns>
        public string GetCommunicationTypeEnmu(EnumOutAndCommTypeType commTypeType)
        {
            string value = string.Empty;
            // Only HART and FOUNDATION Fieldbus have text. Every other output type falls to
            // default and gives an empty string.
            switch (commTypeType)
            {
                case EnumOutAndCommTypeType.OutAndCommType_Hart:
                    value = Resources.Resources.Report_Communication_Type_HART;
                    break;
                case EnumOutAndCommTypeType.OutAndCommType_FF:
                    value = Resources.Resources.Report_Communication_Type_FOUNDATIONFieldbus;
                    break;
                default:
                    break;
            }

            return value;
        }
        
        /// <summary>
        /// Get string value.
        /// </summary>
        /// <param name="originValue">Origin value.</param>
        /// <param name="dataLength">Card data lenth.</param>
        /// <param name="isPacedASCII">Paced ASCII is true; else is false.</param>
        /// <returns>The string type of paramer value.</returns> 
        public string GetStringVariableValue(DataValue originValue, int dataLength, bool isPacedASCII = false)
        {
            // dataLength and isPacedASCII are passed through unchanged, so they must match how the
            // field is stored on the device.
            var changeDataValue = DataValueConverter.ConvertToDataValue(originValue,
                Datatype.String,
                dataLength,
                isPacedASCII);
            // Any result other than a StringValue, including null, gives an empty string.
            StringValue stringValue = changeDataValue as StringValue;
            if (null == stringValue)
            {
                return string.Empty;
            }

            return stringValue.Value;
        }

        /// <summary>
        /// Get string value.
        /// </summary>
        /// <param name="originValue">Origin value.</param>
        /// <returns>The string type of paramer value.</returns> 
        public string GetStringVariableValue(DataValue originValue)
        {
            // This overload always reads 16 bytes as plain, not packed, ASCII.
            int dataLength = 16;
            var changeDataValue = DataValueConverter.ConvertToDataValue(originValue,
                Datatype.String,
                dataLength,
                false);
            StringValue stringValue = changeDataValue as StringValue;
            if (null == stringValue)
            {
                return string.Empty;
            }

            return stringValue.Value;
        }

        /// <summary>
        /// Get date time value.
        /// </summary>
        /// <param name="originValue">Origin value.</param>
        /// <returns>The string type of date time value.</returns>
        public string GetDateTimeVariableValue(DataValue originValue)
        {
            string value = string.Empty;
            // originValue must be a BinaryByteArrayValue. Any other type makes the as-cast yield
            // null, and reading Value then throws NullReferenceException.
            byte[] byteArray = (originValue as BinaryByteArrayValue).Value;
            if (byteArray != null)
            {
                // Reverse builds a new array, so the caller's byte array keeps its order.
                // ToShortDateString follows the current culture's short date pattern.
                value = byteArray.Reverse().ToArray().ConvertToDate().ToShortDateString();
            }

            return value;
        }

        /// <summary>
        /// Get float value.
        /// </summary>
        /// <param name="originValue">Origin value.</param>
        /// <returns>The float value.</returns>
        public float GetFloatVariableValue(DataValue originValue)
        {
            // The value is read as a 4-byte float.
            var changeDataValue = DataValueConverter.ConvertToDataValue(originValue,
                Datatype.Float,
                 4 ,
                 false);
            // A conversion that does not yield a FloatValue returns 0, which callers cannot tell
            // apart from a real zero.
            FloatValue floatValue = changeDataValue as FloatValue ;
            if (null == floatValue)
            {
                return 0;
            }

            return floatValue.Value;
        }

        /// <summary>
        /// Get value and unit sensor constant.
        /// </summary>
        /// <param name="label">Value name.</param>
        /// <param name="value">Calue value.</param>
        /// <param name="unit">Value unit.</param>
        /// <returns>Value and unit sensor constant.</returns>
        public StringUnitType GetFixValueAndUnitSensorConstant(string label, string value, string unit)
        {
            return new StringUnitType()
            {
                Name = label,
                Value = string.Format("{0}", value),
                Unit = unit
            };
        }

        /// <summary>
        /// Format free digit float.
        /// </summary>
        /// <param name="value">Data value.</param>
        /// <param name="digit">digit.</param>
        /// <returns>The value formatted with the given number of decimals.</returns>
        public string FormatFreeDigitFloat(float value, int digit)
        {
            // The result is always value with exactly digit decimals, rounded, e.g. 12.3456f with
            // digit 2 gives "12.35" (separator from the current culture).
            string freeResult = value.ToString(string.Format("F{0}", digit));
            if (float.Parse(freeResult) == value)
            {
                return freeResult;
            }

            return value.ToString(string.Format("F{0}", digit));
        }

        #endregion
    }
}
