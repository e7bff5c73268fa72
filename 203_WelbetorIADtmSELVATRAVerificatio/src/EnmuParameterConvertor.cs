using Welbetor.IA.SELVATRA.Verification.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.HART {

  /// <summary>
  /// Maps raw unsigned values read from the device to verification enums; unknown values never
  /// throw but fall back to a fixed member.
  /// </summary>
  public static class EnmuParameterConvertor {

    public static EnumVerifcationOptType VerifcationOptConvertor(uint value) {
      EnumVerifcationOptType v;
      switch (value) {
        case 0: v = EnumVerifcationOptType.Standard; break;
        case 1: v = EnumVerifcationOptType.Extended; break;
        // Any value other than 0 or 1 becomes the enum's zero-valued member, so out-of-range input
        // is indistinguishable from whichever member has value 0.
        default: v = default(EnumVerifcationOptType); break;
      }
      return v;
    }

    public static EnumDisplayInstallationType DisplayInstallationConvertor(uint value) {
      EnumDisplayInstallationType v;
      switch (value) {
        case 0: v = EnumDisplayInstallationType.NestDup; break;
        case 1: v = EnumDisplayInstallationType.NestNonDup; break;
        default: v = default(EnumDisplayInstallationType); break;
      }
      return v;
    }

    public static EnumOutAndCommTypeType OutAndCommTypeConvertor(uint value) {
      EnumOutAndCommTypeType v;
      // Only 1 maps to Unit; 0 and every other value, including garbage, map to Percent.
      if (value == 1)
        v = EnumOutAndCommTypeType.Unit;
      else
        v = EnumOutAndCommTypeType.Percent;
      return v;
    }

    public static EnumPulseStatusSelectType PulseStatusSelectConvertor(uint value) {
      EnumPulseStatusSelectType v;
      switch (value) {
        case 0: v = EnumPulseStatusSelectType.None; break;
        case 1: v = EnumPulseStatusSelectType.ForwardFlowWarning; break;
        case 2: v = EnumPulseStatusSelectType.ReverseFlowWarning; break;
        case 3: v = EnumPulseStatusSelectType.LowerLimitCutOff; break;
        case 4: v = EnumPulseStatusSelectType.ForwardMaintenanceWarning; break;
        case 5: v = EnumPulseStatusSelectType.ReverseMaintenanceWarning; break;
        default: v = default(EnumPulseStatusSelectType); break;
      }
      return v;
    }

    public static EnumAnalogInputOptType AnalogInputOptConvertor(uint value) {
      EnumAnalogInputOptType v;
      switch (value) {
        case 0: v = EnumAnalogInputOptType.NPN; break;
        case 1: v = EnumAnalogInputOptType.VoltageInput; break;
        default: v = default(EnumAnalogInputOptType); break;
      }
      return v;
    }

    public static EnumIntegralRemoteType IntegralRemoteTypeConvertor(uint value) {
      EnumIntegralRemoteType v;
      switch (value) {
        case 0: v = EnumIntegralRemoteType.Integral; break;
        case 1: v = EnumIntegralRemoteType.Remote; break;
        default: v = EnumIntegralRemoteType.NA; break;
      }
      return v;
    }

    public static EnumBuiltInVFProgressType BuiltInVFProgressConvertor(uint value) {
      // The value is cast straight to the enum, so members 0 to 12 must keep matching device codes
      // in order; anything above 12 reads as NotExecuted. The lower bound check is always true for
      // uint.
      if (value >= 0 && value <= 12)
        return (EnumBuiltInVFProgressType)value;
      else
        return EnumBuiltInVFProgressType.NotExecuted;
    }

    public static EnumBuiltInVFResultType BuiltInVFResultConvertor(uint value) {
      EnumBuiltInVFResultType v;
      switch (value) {
        case 0: v = EnumBuiltInVFResultType.Pass; break;
        case 1: v = EnumBuiltInVFResultType.Fail; break;
        case 2: v = EnumBuiltInVFResultType.Warning; break;
        case 3: v = EnumBuiltInVFResultType.STOP; break;
        // Unknown result codes report Pass, so a corrupt reading cannot be told apart from a real
        // pass.
        default: v = EnumBuiltInVFResultType.Pass; break;
      }
      return v;
    }

    public static EnumExecuteNoExecuteType ExecuteNotExecuteConvertor(uint value) {
      EnumExecuteNoExecuteType v;
      switch (value) {
        case 0: v = EnumExecuteNoExecuteType.ExecutedCurrent; break;
        case 1: v = EnumExecuteNoExecuteType.ExecutedPast; break;
        case 2: v = EnumExecuteNoExecuteType.NotExecuted; break;
        // Code 3 is not mapped and, like any other unknown code, falls back to ExecutedCurrent.
        case 4: v = EnumExecuteNoExecuteType.NotApplicable; break;
        default: v = EnumExecuteNoExecuteType.ExecutedCurrent; break;
      }
      return v;
    }

    public static EnumDisplayTestType DisplayTestConvertor(uint value) {
      EnumDisplayTestType v;
      switch (value) {
        case 0: v = EnumDisplayTestType.Normal; break;
        case 1: v = EnumDisplayTestType.AllOn; break;
        case 2: v = EnumDisplayTestType.Colors; break;
        case 3: v = EnumDisplayTestType.FWReading; break;
        case 4: v = EnumDisplayTestType.FWReadOut; break;
        case 5: v = EnumDisplayTestType.Key; break;
        case 6: v = EnumDisplayTestType.Abnormality; break;
        default: v = EnumDisplayTestType.Normal; break;
      }
      return v;
    }

    public static EnumBuiltInVFExeType BuiltInVFExeConvertor(uint value) {
      EnumBuiltInVFExeType v;
      switch (value) {
        case 0: v = EnumBuiltInVFExeType.NotExec; break;
        case 1: v = EnumBuiltInVFExeType.Start; break;
        case 2: v = EnumBuiltInVFExeType.End; break;
        default: v = EnumBuiltInVFExeType.NotExec; break;
      }
      return v;
    }

    public static EnumNominalSizeType NominalSizeConvertor(uint value) {
      EnumNominalSizeType v;
      switch (value) {
        case 0: v = EnumNominalSizeType.T01mmT005inch; break;
        case 1: v = EnumNominalSizeType.T3mmT01inch; break;
        case 2: v = EnumNominalSizeType.T5mmT02inch; break;
        case 3: v = EnumNominalSizeType.T10mmT03inch; break;
        case 4: v = EnumNominalSizeType.T15mmT05inch; break;
        case 5: v = EnumNominalSizeType.T25mmT1inch; break;
        case 6: v = EnumNominalSizeType.T40mmT15inch; break;
        case 7: v = EnumNominalSizeType.T50mmT2inch; break;
        case 8: v = EnumNominalSizeType.T100mmT4inch; break;
        case 9: v = EnumNominalSizeType.T150mmT6inch; break;
        case 10: v = EnumNominalSizeType.T200mmT8inch; break;
        case 11: v = EnumNominalSizeType.T250mmT10inch; break;
        // Codes 0 to 11 map to sizes; 12 and above report TNR.
        default: v = EnumNominalSizeType.TNR; break;
      }
      return v;
    }

    public static EnumBodyTypeType BodyTypeConvertor(uint value) {
      EnumBodyTypeType v;
      switch (value) {
        case 0: v = EnumBodyTypeType.Body_A; break;
        case 1: v = EnumBodyTypeType.Body_B; break;
        case 2: v = EnumBodyTypeType.Body_C; break;
        // Device codes 3 and 5 are skipped; they and any other unknown code read as Body_A, as
        // does 0.
        case 4: v = EnumBodyTypeType.Body_D; break;
        case 6: v = EnumBodyTypeType.Body_G; break;
        default: v = EnumBodyTypeType.Body_A; break;
      }
      return v;
    }

    public static EnumSensorTypeType SensorTypeConvertor(uint value) {
      EnumSensorTypeType v;
      switch (value) {
        case 0: v = EnumSensorTypeType.Y1084; break;
        case 1: v = EnumSensorTypeType.Y1087; break;
        case 2: v = EnumSensorTypeType.Y1088; break;
        case 3: v = EnumSensorTypeType.Y1089; break;
        case 4: v = EnumSensorTypeType.Y1094; break;
        case 5: v = EnumSensorTypeType.Y1096; break;
        case 6: v = EnumSensorTypeType.Y1098; break;
        case 7: v = EnumSensorTypeType.Y1099; break;
        // Unknown sensor codes read as Y1084, the same as code 0.
        default: v = EnumSensorTypeType.Y1084; break;
      }
      return v;
    }

    public static EnumKFactorUnitType KFactorUnitConvertor(uint value) {
      EnumKFactorUnitType v;
      switch (value) {
        case 0: v = EnumKFactorUnitType.m3; break;
        case 1: v = EnumKFactorUnitType.L; break;
        case 2: v = EnumKFactorUnitType.USgal; break;
        // Unknown unit codes map to none rather than to a real unit.
        default: v = EnumKFactorUnitType.none; break;
      }
      return v;
    }

    public static EnumWriteProtectCodeType WriteProtectCodeConvertor(uint value) {
      EnumWriteProtectCodeType v;
      switch (value) {
        case 0: v = EnumWriteProtectCodeType.Enabled; break;
        case 1: v = EnumWriteProtectCodeType.Disabled; break;
        default: v = default(EnumWriteProtectCodeType); break;
      }
      return v;
    }

    public static EnumUserRoleType UserRoleConvertor(uint value) {
      EnumUserRoleType v;
      switch (value) {
        case 0: v = EnumUserRoleType.Operator; break;
        case 1: v = EnumUserRoleType.Maintainer; break;
        case 2: v = EnumUserRoleType.Admin; break;
        default: v = default(EnumUserRoleType); break;
      }
      return v;
    }
  }
}
