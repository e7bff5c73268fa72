/*
 * Converts raw unsigned codes read from the device into the verification tool's enum types, with
 * one static method per parameter. Each method is a pure lookup with no shared state. Most methods
 * map each code by an explicit case, so the enum's numeric values need not match the device codes.
 * BuiltInVFProgressConvertor is the exception, because it casts directly. No method throws on an
 * unknown code. Depending on the method, an unknown code falls back to the enum's zero value, to a
 * NAN member, or to the same member as code 0.
 */
using Welbetor.IA.SELVATRA.Verification.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.HART {

  public static class EnmuParameterConvertor {

    /// <summary>
    /// Codes 0 and 1 are mapped by explicit case, so Invalid and Valid need not have the numeric
    /// values 0 and 1 in the enum.
    /// </summary>
    public static EnumVerifcationOptType VerifcationOptConvertor(uint value) {
      EnumVerifcationOptType v;
      switch (value) {
        case 0: v = EnumVerifcationOptType.VerifcationOpt_Invalid; break;
        case 1: v = EnumVerifcationOptType.VerifcationOpt_Valid; break;
        // default(EnumVerifcationOptType) is the enum's zero value, so a code of 2 or more returns
        // whichever member holds zero and gives no sign of an error.
        default: v = default(EnumVerifcationOptType); break;
      }
      return v;
    }

    public static EnumDisplayInstallationType DisplayInstallationConvertor(uint value) {
      EnumDisplayInstallationType v;
      switch (value) {
        case 0: v = EnumDisplayInstallationType.DisplayInstallation_Invalid; break;
        case 1: v = EnumDisplayInstallationType.DisplayInstallation_Valid; break;
        // Codes of 2 or more return the enum's zero value, not an explicit error member.
        default: v = default(EnumDisplayInstallationType); break;
      }
      return v;
    }

    public static EnumOutAndCommTypeType OutAndCommTypeConvertor(uint value) {
      EnumOutAndCommTypeType v;
      // Only 1 maps to Hart; 0 and every other value, including garbage, map to FF.
      if (value == 1)
        v = EnumOutAndCommTypeType.OutAndCommType_Hart;
      else
        v = EnumOutAndCommTypeType.OutAndCommType_FF;
      return v;
    }

    /// <summary>
    /// Codes 0 to 5 select the pulse output mode. For example, 3 gives PulseStatusSelect_Frequency.
    /// </summary>
    public static EnumPulseStatusSelectType PulseStatusSelectConvertor(uint value) {
      EnumPulseStatusSelectType v;
      switch (value) {
        case 0: v = EnumPulseStatusSelectType.PulseStatusSelect_Off; break;
        case 1: v = EnumPulseStatusSelectType.PulseStatusSelect_ScaledPulse; break;
        case 2: v = EnumPulseStatusSelectType.PulseStatusSelect_UnScaledPulse; break;
        case 3: v = EnumPulseStatusSelectType.PulseStatusSelect_Frequency; break;
        case 4: v = EnumPulseStatusSelectType.PulseStatusSelect_Alarm; break;
        case 5: v = EnumPulseStatusSelectType.PulseStatusSelect_LimitSwitch; break;
        // Codes 6 and above fall back to the enum's zero value.
        default: v = default(EnumPulseStatusSelectType); break;
      }
      return v;
    }

    public static EnumAnalogInputOptType AnalogInputOptConvertor(uint value) {
      EnumAnalogInputOptType v;
      switch (value) {
        case 0: v = EnumAnalogInputOptType.AnalogInputOpt_Invalid; break;
        case 1: v = EnumAnalogInputOptType.AnalogInputOpt_Valid; break;
        // Codes of 2 or more return the enum's zero value.
        default: v = default(EnumAnalogInputOptType); break;
      }
      return v;
    }

    public static EnumIntegralRemoteType IntegralRemoteTypeConvertor(uint value) {
      EnumIntegralRemoteType v;
      switch (value) {
        case 0: v = EnumIntegralRemoteType.IntegralRemoteType_Integral; break;
        case 1: v = EnumIntegralRemoteType.IntegralRemoteType_Remote; break;
        // Any code other than 0 or 1, such as 7, yields the explicit IntegralRemoteType_NAN member
        // and not the enum's zero value.
        default: v = EnumIntegralRemoteType.IntegralRemoteType_NAN; break;
      }
      return v;
    }

    /// <summary>
    /// For example, 5 returns the member whose numeric value is 5, and 13 returns
    /// BuiltInVFProgress_NotExecute.
    /// </summary>
    public static EnumBuiltInVFProgressType BuiltInVFProgressConvertor(uint value) {
      // The value is cast straight to the enum, so members 0 to 12 must keep matching device codes
      // in order; anything above 12 reads as BuiltInVFProgress_NotExecute. The lower bound check is always true for
      // uint.
      if (value >= 0 && value <= 12)
        return (EnumBuiltInVFProgressType)value;
      else
        return EnumBuiltInVFProgressType.BuiltInVFProgress_NotExecute;
    }

    public static EnumBuiltInVFResultType BuiltInVFResultConvertor(uint value) {
      EnumBuiltInVFResultType v;
      switch (value) {
        case 0: v = EnumBuiltInVFResultType.BuiltInVFResult_Passed; break;
        case 1: v = EnumBuiltInVFResultType.BuiltInVFResult_Failed; break;
        case 2: v = EnumBuiltInVFResultType.BuiltInVFResult_Warning; break;
        case 3: v = EnumBuiltInVFResultType.BuiltInVFResult_Canceled; break;
        // Unknown result codes report Passed, so a corrupt reading cannot be told apart from a real
        // pass.
        default: v = EnumBuiltInVFResultType.BuiltInVFResult_Passed; break;
      }
      return v;
    }

    public static EnumExecuteNoExecuteType ExecuteNotExecuteConvertor(uint value) {
      EnumExecuteNoExecuteType v;
      switch (value) {
        // Code 0 and every unmapped code both yield ExecuteCancel, so the two cannot be told apart
        // after conversion.
        case 0: v = EnumExecuteNoExecuteType.ExecuteCancel; break;
        case 1: v = EnumExecuteNoExecuteType.ExecuteAO; break;
        case 2: v = EnumExecuteNoExecuteType.ExecutePO; break;
        // Code 3 is not mapped and, like any other unknown code, falls back to ExecuteCancel.
        case 4: v = EnumExecuteNoExecuteType.ExecuteSO; break;
        default: v = EnumExecuteNoExecuteType.ExecuteCancel; break;
      }
      return v;
    }

    public static EnumDisplayTestType DisplayTestConvertor(uint value) {
      EnumDisplayTestType v;
      switch (value) {
        case 0: v = EnumDisplayTestType.DisplayTestType_Not_Execute; break;
        case 1: v = EnumDisplayTestType.DisplayTestType_Execute; break;
        case 2: v = EnumDisplayTestType.DisplayTestType_All_On; break;
        case 3: v = EnumDisplayTestType.DisplayTestType_All_Off; break;
        case 4: v = EnumDisplayTestType.DisplayTestType_Only_Numeric; break;
        case 5: v = EnumDisplayTestType.DisplayTestType_Only_Unit; break;
        case 6: v = EnumDisplayTestType.DisplayTestType_Only_Icon; break;
        // Codes 7 and above read as DisplayTestType_Not_Execute, the same result as code 0.
        default: v = EnumDisplayTestType.DisplayTestType_Not_Execute; break;
      }
      return v;
    }

    public static EnumBuiltInVFExeType BuiltInVFExeConvertor(uint value) {
      EnumBuiltInVFExeType v;
      switch (value) {
        case 0: v = EnumBuiltInVFExeType.BuiltInVFExe_NotExecute; break;
        case 1: v = EnumBuiltInVFExeType.BuiltInVFExe_Execute; break;
        case 2: v = EnumBuiltInVFExeType.BuiltInVFExe_Cancel; break;
        // Only codes 1 and 2 give a result other than NotExecute. Code 0 and codes 3 and above all
        // read as BuiltInVFExe_NotExecute.
        default: v = EnumBuiltInVFExeType.BuiltInVFExe_NotExecute; break;
      }
      return v;
    }

    public static EnumNominalSizeType NominalSizeConvertor(uint value) {
      EnumNominalSizeType v;
      switch (value) {
        // Codes are dense indices into sizes in ascending order, not millimetre values. Code 2
        // means 25 mm, not 2 mm, and code 11 means 400 mm.
        case 0: v = EnumNominalSizeType.NominalSize_10mm; break;
        case 1: v = EnumNominalSizeType.NominalSize_15mm; break;
        case 2: v = EnumNominalSizeType.NominalSize_25mm; break;
        case 3: v = EnumNominalSizeType.NominalSize_40mm; break;
        case 4: v = EnumNominalSizeType.NominalSize_50mm; break;
        case 5: v = EnumNominalSizeType.NominalSize_80mm; break;
        case 6: v = EnumNominalSizeType.NominalSize_100mm; break;
        case 7: v = EnumNominalSizeType.NominalSize_150mm; break;
        case 8: v = EnumNominalSizeType.NominalSize_200mm; break;
        case 9: v = EnumNominalSizeType.NominalSize_250mm; break;
        case 10: v = EnumNominalSizeType.NominalSize_300mm; break;
        case 11: v = EnumNominalSizeType.NominalSize_400mm; break;
        // Codes 0 to 11 map to sizes; 12 and above report NominalSize_NAN.
        default: v = EnumNominalSizeType.NominalSize_NAN; break;
      }
      return v;
    }

    public static EnumBodyTypeType BodyTypeConvertor(uint value) {
      EnumBodyTypeType v;
      switch (value) {
        case 0: v = EnumBodyTypeType.BodyType_General_type; break;
        case 1: v = EnumBodyTypeType.BodyType_OneSizeReducedBoreType; break;
        case 2: v = EnumBodyTypeType.BodyType_TwoSizeReducedBoreType; break;
        // Device codes 3 and 5 are skipped; they and any other unknown code read as
        // BodyType_General_type, as does 0.
        case 4: v = EnumBodyTypeType.BodyType_HighPressureType; break;
        case 6: v = EnumBodyTypeType.BodyType_DualSensorType; break;
        default: v = EnumBodyTypeType.BodyType_General_type; break;
      }
      return v;
    }

    public static EnumSensorTypeType SensorTypeConvertor(uint value) {
      EnumSensorTypeType v;
      switch (value) {
        // Each odd code is the WithTempSensor variant of the even code before it. For example, 4
        // is the cryogenic type and 5 is the cryogenic type with a temperature sensor.
        case 0: v = EnumSensorTypeType.SensorType_GeneralType; break;
        case 1: v = EnumSensorTypeType.SensorType_GeneralTypeWithTempSensor; break;
        case 2: v = EnumSensorTypeType.SensorType_HighTemperatureType; break;
        case 3: v = EnumSensorTypeType.SensorType_HighTemperatureTypeWithTempSensor; break;
        case 4: v = EnumSensorTypeType.SensorType_CryogenicType; break;
        case 5: v = EnumSensorTypeType.SensorType_CryogenicTypeWithTempSensor; break;
        case 6: v = EnumSensorTypeType.SensorType_LongNeckType; break;
        case 7: v = EnumSensorTypeType.SensorType_LongNeckTypeWithTempSensor; break;
        // Unknown sensor codes read as SensorType_GeneralType, the same as code 0.
        default: v = EnumSensorTypeType.SensorType_GeneralType; break;
      }
      return v;
    }

    public static EnumKFactorUnitType KFactorUnitConvertor(uint value) {
      EnumKFactorUnitType v;
      switch (value) {
        case 0: v = EnumKFactorUnitType.KFactorUnit_pm3; break;
        case 1: v = EnumKFactorUnitType.KFactorUnit_pl; break;
        case 2: v = EnumKFactorUnitType.KFactorUnit_pUSgal; break;
        // Unknown unit codes map to KFactorUnit_NAN rather than to a real unit.
        default: v = EnumKFactorUnitType.KFactorUnit_NAN; break;
      }
      return v;
    }

    public static EnumWriteProtectCodeType WriteProtectCodeConvertor(uint value) {
      EnumWriteProtectCodeType v;
      switch (value) {
        case 0: v = EnumWriteProtectCodeType.WriteProtectCode_No; break;
        case 1: v = EnumWriteProtectCodeType.WriteProtectCode_Yes; break;
        // Codes of 2 or more return the enum's zero value.
        default: v = default(EnumWriteProtectCodeType); break;
      }
      return v;
    }

    public static EnumUserRoleType UserRoleConvertor(uint value) {
      EnumUserRoleType v;
      switch (value) {
        case 0: v = EnumUserRoleType.UserRole_Customer; break;
        case 1: v = EnumUserRoleType.UserRole_Service; break;
        case 2: v = EnumUserRoleType.UserRole_Factory; break;
        // Codes of 3 or more return the enum's zero value, whichever role member holds it.
        default: v = default(EnumUserRoleType); break;
      }
      return v;
    }
  }
}
