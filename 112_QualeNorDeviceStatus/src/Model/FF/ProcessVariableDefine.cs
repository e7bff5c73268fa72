/*
 * Describes one process value: where on the device it is read (FB, Parameter, SubParameter) and
 * how its unit is obtained, either as fixed text or from a separate parameter.
 */
using QualeNor.Model;
using System;
using System.Collections.Generic;

namespace QualeNor.DeviceStatus.Model.FF
{
    public class ProcessVariableDefine
    {
        public ProcessVariableDefine(
            string label,
            string help,
            string fb,
            string parameter,
            string subParameter,
            string fixedunit,
            string unitfb,
            string unitparameter,
            string unitsubparameter,
            TUnitType unitType,
            TValueType valueType,
            TValueType unitValueType)
        {
            Label = label;
            Help = help;
            FB = fb;
            Parameter = parameter;
            SubParameter = subParameter;
            ValueType = valueType;
            // UnitType picks which fields FFDevice uses: UnitFB, UnitParameter and
            // UnitSubParameter for PARREF, FixedUnit for CONSTANT.
            UnitType = unitType;
            UnitFB = unitfb;
            UnitParameter = unitparameter;
            UnitSubParameter = unitsubparameter;
            FixedUnit = fixedunit;
            UnitValueType = unitValueType;
        }
      
        /// <summary>
        /// Label names both the float variable's parameter info and the FFProcessVariable built
        /// from it.
        /// </summary>
        public String Label { get; set; }
        public String Help { get; set; }
        public String FB { get; set; }
        public String Parameter { get; set; }
        public String SubParameter { get; set; }
        public TValueType ValueType { get; set; }
        public TUnitType UnitType { get; set; }
        public String FixedUnit { get; set; }
        public String UnitFB { get; set; }
        public String UnitParameter { get; set; }
        public String UnitSubParameter { get; set; }
        public TValueType UnitValueType { get; set; }
        /// <summary>
        /// Not set by the constructor, so it stays null until assigned.
        /// </summary>
        public Dictionary<object, String> UnitList { get; set; }
    }
}
