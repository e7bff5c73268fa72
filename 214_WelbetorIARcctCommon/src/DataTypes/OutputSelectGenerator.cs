using System.Collections.Generic;
namespace Welbetor.IA.Rcct.Common.DataTypes
{
    /// <summary>
    /// Providing the dynamic generation function for list of OutputType
    /// </summary>
    public class OutputSelectGenerator
    {
        private List<OutputType> output1Types = new List<OutputType>();
        private List<OutputType> output2Types = new List<OutputType>();

        /// <summary>
        /// Invoke super class Method to generate output type pool
        /// </summary>
        public OutputSelectGenerator()
        {
            // Order matters: the output 2 list copies the output 1 list, so output 1 must be built
            // first.
            GenerateAnalogOutput1SelectTypeList();
            GenerateAnalogOutput2SelectTypeList();
        }

        /// <summary>
        /// predefine Output Select list for output1, the predefine
        /// value was defined with the interface specification
        /// </summary>
        private void GenerateAnalogOutput1SelectTypeList()
        {
            // Of the 15 entries, 7 are Normal, 1 is Liquid, 6 are Concentration and 1 is Batch.
            OutputType massflow = new OutputType { Name = "Mass Flow", SelectType = OutputSelectTypes.Normal, AnalogOutputSelectType = AnalogOutputSelectTypes.MassFlow };
            OutputType density = new OutputType { Name = "Density", SelectType = OutputSelectTypes.Normal, AnalogOutputSelectType = AnalogOutputSelectTypes.Density };
            OutputType temperature = new OutputType { Name = "Temperature", SelectType = OutputSelectTypes.Normal, AnalogOutputSelectType = AnalogOutputSelectTypes.Temperature };
            OutputType pressure = new OutputType { Name = "Pressure", SelectType = OutputSelectTypes.Normal, AnalogOutputSelectType = AnalogOutputSelectTypes.Pressure };
            OutputType volumnFlow = new OutputType { Name = "Volume Flow", SelectType = OutputSelectTypes.Normal, AnalogOutputSelectType = AnalogOutputSelectTypes.VolumeFlow };
            OutputType referenceDensity = new OutputType { Name = "Reference Density", SelectType = OutputSelectTypes.Normal, AnalogOutputSelectType = AnalogOutputSelectTypes.ReferenceDensity };
            OutputType relativeDensity = new OutputType { Name = "Relative Density", SelectType = OutputSelectTypes.Liquid, AnalogOutputSelectType = AnalogOutputSelectTypes.RelativeDensity };
            OutputType correctedVolFlow = new OutputType { Name = "Corrected Volume Flow", SelectType = OutputSelectTypes.Normal, AnalogOutputSelectType = AnalogOutputSelectTypes.CorrectedVolumeFlow };
            OutputType concentration = new OutputType { Name = "Concentration", SelectType = OutputSelectTypes.Concentration, AnalogOutputSelectType = AnalogOutputSelectTypes.Concentration };
            OutputType netMassFlow1 = new OutputType { Name = "Net Mass Flow 1", SelectType = OutputSelectTypes.Concentration, AnalogOutputSelectType = AnalogOutputSelectTypes.NetMassFlow1 };
            OutputType netMassFlow2 = new OutputType { Name = "Net Mass Flow 2", SelectType = OutputSelectTypes.Concentration, AnalogOutputSelectType = AnalogOutputSelectTypes.NetMassFlow2 };
            OutputType netVolFlow1 = new OutputType { Name = "Net Volume Flow 1", SelectType = OutputSelectTypes.Concentration, AnalogOutputSelectType = AnalogOutputSelectTypes.NetVolumeFlow1 };
            OutputType netVolFlow2 = new OutputType { Name = "Net Volume Flow 2", SelectType = OutputSelectTypes.Concentration, AnalogOutputSelectType = AnalogOutputSelectTypes.NetVolumeFlow2 };
            OutputType netCorrectedVolFlow = new OutputType { Name = "Net Corrected Volume Flow", SelectType = OutputSelectTypes.Concentration, AnalogOutputSelectType = AnalogOutputSelectTypes.NetCorrectedVolumeFlow };

            OutputType batch = new OutputType { Name = "Batch", SelectType = OutputSelectTypes.Batch, AnalogOutputSelectType = AnalogOutputSelectTypes.Batch };

            output1Types = new List<OutputType> { massflow,density,temperature,pressure,
                volumnFlow, referenceDensity,relativeDensity,
                correctedVolFlow , concentration ,netMassFlow1, netMassFlow2,netVolFlow1,
                netVolFlow2,netCorrectedVolFlow,batch
            };
        }

        /// <summary>
        /// predefine Output Select list for output 2, the predefine
        /// value was defined with the interface specification
        /// </summary>
        private void GenerateAnalogOutput2SelectTypeList()
        {
            // None is Normal, so it is offered for output 2 under every sensor type.
            OutputType none = new OutputType { Name = "None", SelectType = OutputSelectTypes.Normal, AnalogOutputSelectType = AnalogOutputSelectTypes.None };
            output2Types.Add(none);
            // Copies references, so both lists share the same OutputType objects.
            output2Types.AddRange(output1Types);
        }

        /// <summary>
        /// Currently, only generate the Analog output1 types, digital output, pulse output type list.
        /// 
        /// this Select process is under specification document item 22
        /// </summary>
        /// <param name="types">current sensor types</param>
        /// <returns>A list object contains output1 select types</returns>
        public List<OutputType> GenerateAnalogOutput1Types(List<OutputSelectTypes> types)
        {
            List<OutputType> outputTypeList = new List<OutputType>();
            List<OutputType> result = new List<OutputType>();

            // Each non-Default type appends its own full match, so Normal entries repeat once per
            // type. {Liquid, Concentration} gives 8 + 13 = 21 entries. An empty list, or only
            // Default, gives an empty result.
            foreach (OutputSelectTypes outputType in types)
            {
                if (outputType == OutputSelectTypes.Default)
                {
                    continue;
                }

                // fetch the list of output1 types that are applicable to current outputType
                outputTypeList = output1Types.FindAll(a => (a.SelectType == OutputSelectTypes.Normal) || (a.SelectType == outputType));

                result.AddRange(outputTypeList);
            }

            return result;
        }

        /// <summary>
        /// Currently, only generate the Analog output2 types, digital output, pulse output type list.
        /// 
        /// this Select process is under specification document item 22
        /// </summary>
        /// <param name="types">current sensor types</param>
        /// <returns>A list object contains output2 select types</returns>
        public List<OutputType> GenerateAnalogOutput2Types(List<OutputSelectTypes> types)
        {
            List<OutputType> outputTypeList = new List<OutputType>();
            List<OutputType> result = new List<OutputType>();

            // Same rule as output 1, with None among the Normal entries. {Liquid} gives 8 Normal +
            // Relative Density = 9.
            foreach (OutputSelectTypes outputType in types)
            {
                if (outputType == OutputSelectTypes.Default)
                {
                    continue;
                }

                // fetch the list of output2 types that are applicable to current outputType
                outputTypeList = output2Types.FindAll(a => (a.SelectType == OutputSelectTypes.Normal) || (a.SelectType == outputType));

                result.AddRange(outputTypeList);
            }

            return result;
        }
    }
}
