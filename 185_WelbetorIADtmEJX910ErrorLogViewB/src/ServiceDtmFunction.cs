using System.Collections.Generic;
using System.Xml.Serialization;

using Welbetor.IA.Dtm.AdvanceFunction;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Parameters;
using Welbetor.IA.Dtm.EJX910.ErrorLogView.BL.HART.Command;
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;
using Welbetor.IA.Dtm.DPharpTI.Service.BL.HART;

using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;

using Welbetor.IA.Dtm.EJX910.ErrorLogView.BL.HART.xml;
using System.IO;

namespace Welbetor.IA.Dtm.EJX910.ErrorLogView.BL.HART
{
	/// <summary>
	/// This class implement the service Dtm functions for various commands
	/// </summary>
	public class ServiceDtmFunction : ServiceDtmFunctionBase
	{
		/// <summary>
		/// Filled lazily by the CommandParameter property; it stays null until first read.
		/// </summary>
		private CommandParameter commandParameter = null;
		/// <summary>
		/// Loads the embedded xml.CommandParameter.xml resource from this assembly and deserializes
		/// it. Each call reads and parses the resource again, so callers go through the cached
		/// property.
		/// </summary>
		protected CommandParameter GetCommandParameter()
		{
			Stream stream =
				SerializeUtility.LoadAssemblyResource(
					typeof(ServiceDtmFunction),
					typeof(ServiceDtmFunction).Namespace,
					@"xml.CommandParameter.xml");
			return SerializeUtility.DeserializeXmlStream<CommandParameter>(stream);
		}
		/// <summary>
		/// Parses the embedded XML on first access and then returns the same instance.
		/// </summary>
		public CommandParameter CommandParameter
		{
			get
			{
				if (commandParameter == null)
				{
					commandParameter = GetCommandParameter();
				}
				return commandParameter;
			}
		}
		/// <summary>
		/// Returns the parameters of all commands which are read.
		/// </summary>
		/// <returns>The parameterrs.</returns>
		protected override List<HartDeviceParameter> GetParameters()
		{
			// One device parameter per parameter entry of every command, in XML order. A parameter
			// listed under two commands is added twice.
			List<HartDeviceParameter> parameters = new List<HartDeviceParameter>();

			foreach (xml.Command cmd in CommandParameter.Commands)
			{
				foreach (ParameterInfomation param in cmd.Parameters)
				{
					parameters.Add(param.CreateHartDeviceParameter());
				}
			}
			return parameters;
		}

		/// <summary>
		/// Returns the Read Command's dictionary.
		/// The key is the command key, value is the instance
		/// of the read command.
		/// </summary>
		/// <returns>The read commands.</returns>
		protected override Dictionary<string, ReadCommand> GetReadCommands()
		{
			// Dictionary.Add throws on a duplicate key, so every CommandKey in the XML must be
			// unique. A null key also throws.
			Dictionary<string, ReadCommand> cmds = new Dictionary<string, ReadCommand>();

			foreach (xml.Command cmd in CommandParameter.Commands)
			{
				// The concrete subclass picked by the XML element name decides which read command
				// type is built.
				cmds.Add(cmd.CommandKey, cmd.CreateCommand());
			}
			return cmds;
		}

		/// <summary>
		/// Returns the parameter parsers for each read command,
		/// keyed by the command key.
		/// </summary>
		/// <returns>The read command parameters.</returns>
		protected override Dictionary<string, List<ParameterParser>> GetReadCmdParameters()
		{
			// Keyed the same way as GetReadCommands, so each command's parsers line up with its
			// read command by CommandKey.
			Dictionary<string, List<ParameterParser>> paramterParserCollection = new Dictionary<string, List<ParameterParser>>();

			foreach (xml.Command cmd in CommandParameter.Commands)
			{
				paramterParserCollection.Add(cmd.CommandKey, cmd.GetParameterParsers());
			}
			return paramterParserCollection;
		}

		/// <summary>
		/// No write command parameters are used; returns null.
		/// </summary>
		/// <returns>The write command parameters.</returns>
		protected override Dictionary<string, string> GetWriteCmdParameters()
		{
			return null;
		}

		/// <summary>
		/// No write commands are used; returns null.
		/// </summary>
		/// <returns>The write commands.</returns>
		protected override Dictionary<string, WriteCommand> GetWriteCommands()
		{
			return null;
		}

		/// <summary>
		/// The HART service needs no conversion: the request is used as it comes.
		/// </summary>
		protected override Welbetor.IA.Dtm.Device.AdvFunc.Datatypes.AdvFuncDtmRequestMessage CheckDtmRequestMessage(Fdt.Dtm.DtmRequestMessage request)
		{
			return request as Welbetor.IA.Dtm.Device.AdvFunc.Datatypes.AdvFuncDtmRequestMessage;
		}
	}
}
