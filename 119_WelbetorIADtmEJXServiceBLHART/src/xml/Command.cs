/*
 * Abstract base for one entry in the Commands list. XML attributes give its key and the symbol to
 * execute, and the Parameters element holds items of three recognized element types. Each subclass
 * turns the entry into a ReadCommand, and GetParameterParsers turns each parameter into its
 * parser, in document order.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.DPharpTI.Service.BL.HART;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Parameters;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Commands;

namespace Welbetor.IA.Dtm.EJX.Service.BL.HART.xml
{
    public abstract class Command
    {
        [XmlAttribute("CommandKey")]
        public string CommandKey { get; set; }

        /// <summary>
        /// Passed by every subclass as the symbol id of the command it creates.
        /// </summary>
        [XmlAttribute("ExecuteCommand")]
        public string ExecuteCommand { get; set; }

        [XmlArray("Parameters")]
        [XmlArrayItem("HartStringReadParameter", typeof(HartStringReadParameter))]
        [XmlArrayItem("HartReadBytesParameter", typeof(HartReadBytesParameter))]
        [XmlArrayItem("SymbolReadParameter", typeof(SymbolReadParameter))]
        public List<ParameterInfomation> Parameters { get; set; }

        public abstract ReadCommand CreateCommand();

        public List<ParameterParser> GetParameterParsers()
        {
            var result = new List<ParameterParser>();
            foreach (var parameter in Parameters)
            {
                result.Add(parameter.CreateParser());
            }
            return result;
        }
    }
}
