/*
 * Describes the parameters this service reads and writes, and hands out the matching Variable
 * objects. ParameterDefine lists each parameter by block, parameter and element name, type, byte
 * size, format and access. Initialize passes that list to LoadCommonVariables, after which the
 * lookup properties resolve Variables by label through FindVariable and FindVariables. Every list
 * and lookup is built on first access and cached, so Initialize must run before the Variable
 * properties are read.
 */
using System;
using System.Collections.Generic;
using QualeNor.Model;
using QualeNor.Model.Variables;

namespace QualeNor.Service.DYF.Model
{
    public class DYFRev3Service2Variables : VariablesTable
    {

        List<ParameterInfo> parameterDefine;
        public virtual void Initialize()
        {
            LoadCommonVariables(ParameterDefine);
        }
        public List<ParameterInfo> ParameterDefine
        {
            get
            {
                // Built only once; later reads return the same list instance, so any change a
                // caller makes to it persists.
                if (parameterDefine == null)
                {
                    // Eight entries, and the first text of each is the label the lookup properties
                    // match on. "Flow rate" and "Flow span" also carry a UintParameter that reads
                    // their units index as a 2-byte enum, and "Sensor SN" is a writable 32-byte
                    // string.
                    parameterDefine = new List<ParameterInfo>
                       {
                           new ParameterInfo(-1, "Set vortex frequency", "TB", "TEST_56", "", TValueType.VALTYPE_SINGLE, 4, false, ":G", "Hz",ParameterAccessibility.READ | ParameterAccessibility.WRITE,TDisplayType.DISPLAYTYPE_VALUE),
                           new ParameterInfo(-1, "Flow rate","TB","PRIMARY_VALUE" ,"VALUE" ,TValueType.VALTYPE_SINGLE ,4,false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                           {
                               UintParameter = new ParameterInfo(-1, "" ,"TB" , "PRIMARY_VALUE_RANGE" , "UNITS_INDEX" , TValueType.VALTYPE_UINT16 ,2, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_ENUM)
                           },
                           new ParameterInfo(-1, "Flow velocity","TB","FLOW_VELOCITY","" ,TValueType.VALTYPE_SINGLE ,4,false, ":G", "m/s", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),   
                           new ParameterInfo(-1, "Vortex frequency","TB","VORTEX_FREQUENCY","" ,TValueType.VALTYPE_SINGLE ,4,false, ":G", "Hz", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE), 
                           new ParameterInfo(-1, "Flow span","AI1" ,"XD_SCALE" ,"EU_100" ,TValueType.VALTYPE_SINGLE ,4,false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                           {
                               UintParameter = new ParameterInfo(-1, "" , "AI1"  , "XD_SCALE" , "UNITS_INDEX" ,TValueType.VALTYPE_UINT16,2,false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_ENUM)
                           },
                           new ParameterInfo(-1, "Span velocity","TB","SPAN_VELOCITY","",TValueType.VALTYPE_SINGLE ,4,false, ":G", "m/s", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),   
                           new ParameterInfo(-1, "Span frequency","TB","SPAN_FREQUENCY","" ,TValueType.VALTYPE_SINGLE ,4,false, ":G", "Hz", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                           new ParameterInfo(-1, "Sensor SN", "TB", "SENSOR_SN",  "", TValueType.VALTYPE_STRING, 32, false, ":s", "", ParameterAccessibility.READ | ParameterAccessibility.WRITE, TDisplayType.DISPLAYTYPE_VALUE)
                       };
                }
                return parameterDefine;
            }
        }  

        /// <summary>
        /// Label pair matching the first ParameterDefine entry; a new LabelInfo is created on every
        /// read.
        /// </summary>
        public LabelInfo VortexFrequencySimulationLabelInfo
        {
            get
            {
                return new LabelInfo("Set vortex frequency", "Set vortex frequency");
            }
        }

        public LabelInfo SensorSerialNumberLabelInfo
        {
            get
            {
                return new LabelInfo("Sensor SN", "Sensor SN");
            }
        }

        /// <summary>
        /// Six labels in display order, one for each read-only flow value in ParameterDefine;
        /// CheckFlowData resolves them.
        /// </summary>
        public List<LabelInfo> ChekcFlowDataGroup
        {
            get
            {
                return new List<LabelInfo>()
                {
                    new LabelInfo("Flow rate","Flow rate") ,
                    new LabelInfo( "Flow velocity" ,"Flow velocity") ,   
                    new LabelInfo( "Vortex frequency","Vortex frequency") , 
                    new LabelInfo("Flow span" ,"Flow span"), 
                    new LabelInfo("Span velocity" ,"Span velocity") ,  
                    new LabelInfo( "Span frequency","Span frequency")
                };
            }
        }

        Variable vortexFrequencySimulation;
        public Variable VortexFrequencySimulation
        {
            get
            {
                // A null result is not cached, so the lookup is retried on each read until the
                // variable exists.
                if (vortexFrequencySimulation == null)
                {
                    vortexFrequencySimulation = FindVariable(VortexFrequencySimulationLabelInfo);
                }
                return vortexFrequencySimulation;
            }
        }

        Variable sensorSerialNumber;
        public Variable SensorSerialNumber
        {
            get
            {
                if (sensorSerialNumber == null)
                {
                    sensorSerialNumber = FindVariable(SensorSerialNumberLabelInfo);
                }
                return sensorSerialNumber;
            }
        }

        List<Variable> checkFlowData;
        public List<Variable> CheckFlowData
        {
            get
            {
                // Filled once by FindVariables; if this runs before the variables are loaded, the
                // empty or partial list stays cached.
                if (checkFlowData == null)
                {
                    checkFlowData = new List<Variable>();
                    FindVariables(ChekcFlowDataGroup, ref checkFlowData);
                }
                return checkFlowData;
            }
        }

        ParameterInfo dyfKeyParamInfo;
        public ParameterInfo DYFKeyParamInfo
        {
            get
            {
                // This parameter is not in ParameterDefine, so Initialize does not load it as a
                // variable; it is built on first read and then reused.
                if (dyfKeyParamInfo == null)
                {
                    dyfKeyParamInfo = new ParameterInfo(-1, "DYF_KEY", "TB", "TEST_27", "", TValueType.VALTYPE_UINT16, 2, false, "", "",
                        ParameterAccessibility.READ | ParameterAccessibility.WRITE, TDisplayType.DISPLAYTYPE_VALUE);
                }
                return dyfKeyParamInfo;
            }
        }

        /// <summary>
        /// Labels of variables whose writes may fail; PossibleWriteFailedVariables resolves them by
        /// exact Name.
        /// </summary>
        List<string> possibleWriteFailedVariablesNames = new List<string>() 
        { 
            "Set vortex frequency"
        };
        List<Variable> possibleWriteFailedVariables;
        public List<Variable> PossibleWriteFailedVariables
        {
            get
            {
                // Returns null while Variables is null and builds the list on the first read after
                // that. Names with no matching variable are skipped, so the result can be shorter
                // than the name list.
                if (possibleWriteFailedVariables == null && Variables != null)
                {
                    possibleWriteFailedVariables = new List<Variable>();
                    Variable v;
                    foreach (string name in possibleWriteFailedVariablesNames)
                    {
                        v = Variables.Find(e => { return (e.Name != null && e.Name == name); });
                        if (v != null)
                        {
                            possibleWriteFailedVariables.Add(v);
                        }
                    }
                }
                return possibleWriteFailedVariables;
            }
        }
    }
}
