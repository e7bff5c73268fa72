/*
 * Supplies the base service with its parameter list and its read-command and parser tables. All of
 * them are derived from a CommandParameter XML document embedded as an assembly resource. The
 * document is deserialized on first access of CommandParameter and cached, and each Get method
 * walks its Commands list. Read commands and their parser lists share the same CommandKey, so each
 * key must be unique in the document. No write commands are offered: both write tables are null.
 */
using System.Collections.Generic;

using Welbetor.IA.Dtm.DPharpTI.Service.BL.HART;
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.EJX.Service.BL.HART.xml;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;

namespace Welbetor.IA.Dtm.EJX.Service.BL.HART
{
    public class ServiceDtmFunction : ServiceDtmFunctionBase
    {
        /// <summary>
        /// Cache for the deserialized document; it stays null until CommandParameter is first read.
        /// </summary>
        Welbetor.IA.Dtm.EJX.Service.BL.HART.xml.CommandParameter commandParameter;

        protected Welbetor.IA.Dtm.EJX.Service.BL.HART.xml.CommandParameter GetCommandParameter()
        {
            // The resource name is the class's namespace followed by "xml.CommandParameter.xml",
            // so the XML must be embedded under that folder.
            var strem = SerializeUtility.LoadAssemblyResource(typeof(ServiceDtmFunction),
               typeof(ServiceDtmFunction).Namespace, @"xml.CommandParameter.xml");

            return SerializeUtility.DeserializeXmlStream<Welbetor.IA.Dtm.EJX.Service.BL.HART.xml.CommandParameter>(strem);
        }

        public Welbetor.IA.Dtm.EJX.Service.BL.HART.xml.CommandParameter CommandParameter
        {
            get
            {
                // Loaded on first read and reused afterwards. If the load throws, the field stays
                // null, so the next read tries again.
                if (commandParameter == null)
                {
                    commandParameter = GetCommandParameter();
                }
                return commandParameter;
            }
        }

        protected override List<HartDeviceParameter> GetParameters()
        {
            List<HartDeviceParameter> result = new List<HartDeviceParameter>();
            // Parameters of every command are flattened into one list, in document order.
            foreach (var command in CommandParameter.Commands)
            {
                foreach (var parameter in command.Parameters)
                {
                    result.Add(parameter.CreateHartDeviceParameter());
                }
            }

            return result;
        }

        protected override Dictionary<string, ReadCommand> GetReadCommands()
        {
            Dictionary<string, ReadCommand> result = new Dictionary<string, ReadCommand>();
            foreach (var command in CommandParameter.Commands)
            {
                
                // Dictionary.Add throws on a duplicate or null CommandKey, so one bad entry stops
                // the whole table from being built.
                result.Add(command.CommandKey, command.CreateCommand());
            }
            return result;
        }

        protected override Dictionary<string, List<ParameterParser>> GetReadCmdParameters()
        {
            Dictionary<string, List<ParameterParser>> result = new Dictionary<string, List<ParameterParser>>();
            foreach (var command in CommandParameter.Commands)
            {
                // Each parser list is keyed like its command in GetReadCommands, so both tables
                // line up by CommandKey.
                result.Add(command.CommandKey, command.GetParameterParsers());
            }
            return result;
        }

        protected override Dictionary<string, string> GetWriteCmdParameters()
        {
            return null;
        }

        protected override Dictionary<string, WriteCommand> GetWriteCommands()
        {
            return null;
        }

        /// <summary>
        /// The HART service needs no conversion: the request is used as it comes.
        /// </summary>
        protected override Welbetor.IA.Dtm.Device.AdvFunc.Datatypes.AdvFuncDtmRequestMessage CheckDtmRequestMessage(Fdt.Dtm.DtmRequestMessage request)
        {
            // A request of any other type comes back as null instead of raising an exception.
            return request as Welbetor.IA.Dtm.Device.AdvFunc.Datatypes.AdvFuncDtmRequestMessage;
        }
    }
}
