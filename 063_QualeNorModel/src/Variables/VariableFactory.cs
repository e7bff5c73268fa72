/*
 * Builds Variable objects from ParameterInfo descriptors. CreateVariable picks the subclass from
 * ValueType and attaches the descriptor. Byte, UInt16 and UInt32 parameters displayed as enums are
 * wrapped in a VariableEnum. Units are a separate step: CreateUnitVariable gives each variable
 * either a unit variable built from UintParameter or a constant string holding FixedUnit.
 */
using System;
using System.Collections.Generic;

namespace QualeNor.Model.Variables
{
    public static class VariableFactory
    {
        public static Variable CreateVariable(ParameterInfo pi)
        {
            Variable variable = null;
            switch (pi.ValueType)
            {
                case TValueType.VALTYPE_STRING:
                    variable = new VariableVisibleString();
                    break;
                case TValueType.VALTYPE_DATEANDTIME:
                    variable = new VairableDateTime();
                    break;
                case TValueType.VALTYPE_DATE:
                    variable = new VariableDate();
                    break;
                case TValueType.VALTYPE_SINGLE:
                    variable = new VariableFloat();
                    break;
                case TValueType.VALTYPE_UINT16:
                    variable = new VariableUInt16();
                    break;
                case TValueType.VALTYPE_UINT32:
                    variable = new VariableUInt32();
                    break;
                case TValueType.VALTYPE_BITSTRING:
                    variable = new VariableBitString();
                    break;
                case TValueType.VALTYPE_TIMEVALUE:
                    variable = new VariableTimeValue();
                    break;
                case TValueType.VALTYPE_SBYTE:
                    variable = new VariableSByte();
                    break;
                case TValueType.VALTYPE_BYTE:
                    variable = new VariableByte();
                    break;
                // Any value type without a case throws, so CreateVariable never returns null.
                default:
                    throw new NotImplementedException(string.Format("Not implemented variable type '{0}'.", pi.ValueType));
            }

            if (null != variable)
                variable.ParameterInfo = pi;

            Variable property = variable;
            // Only the integer types are wrapped; an enum display type on any other value type
            // keeps the plain variable. The wrapper holds the typed variable as ValueVariable and
            // takes NeedReadEnumItems from the descriptor.
            if (pi.DisplayType == TDisplayType.DISPLAYTYPE_ENUM)
            {
                if (pi.ValueType == TValueType.VALTYPE_BYTE
                    || pi.ValueType == TValueType.VALTYPE_UINT16
                    || pi.ValueType == TValueType.VALTYPE_UINT32)
                {
                    property = new VariableEnum()
                    {
                        ValueVariable = variable,
                        NeedReadEnumItems = pi.NeedReadEnumItems
                    };
                }
            }


            return property;
        }

        public static void CreateUnitVariable(List<Variable> list)
        {
            if (null != list)
                foreach (var variable in list)
                    CreateUnitVariable(variable);
        }

        public static void CreateUnitVariable(Variable v)
        {
            // v.ParameterInfo is read without a null check, so it must be set. UintParameter takes
            // priority over FixedUnit, and with neither one the Unit is left unchanged.
            if (v.ParameterInfo.UintParameter != null)
            {
                v.Unit = VariableFactory.CreateVariable(v.ParameterInfo.UintParameter);
            }
            else if (!String.IsNullOrEmpty(v.ParameterInfo.FixedUnit))
            {
                // IsConstant is set before DisplayValue in the initializer, so Read and Write skip
                // this unit. The setter stores the text as the local value through
                // ConvertToLocalValue, and the getter rebuilds the display from it.
                v.Unit = new VariableVisibleString() { IsConstant = true, DisplayValue = v.ParameterInfo.FixedUnit };
            }
        }

        public static List<Variable> CreateVariable(List<ParameterInfo> list)
        {
            List<Variable> variableList = new List<Variable>();
            // A null list throws here; the result keeps the input order and has no units yet.
            foreach (ParameterInfo pi in list)
            {
                Variable v = VariableFactory.CreateVariable(pi);
                variableList.Add(v);
            }
            return variableList;
        }
    }
}
