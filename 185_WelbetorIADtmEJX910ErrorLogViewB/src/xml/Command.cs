/*
 * Defines the XML model of the command list: each element under Commands becomes a Command
 * subclass chosen by element name, and each subclass turns itself into a read command plus parsers
 * for its parameters.
 */
using System.Collections.Generic;

using System.Xml.Serialization;
using Welbetor.IA.Dtm.AdvFunc.Comm;

using Welbetor.IA.Dtm.DPharpTI.Service.BL.HART;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Parameters;

namespace Welbetor.IA.Dtm.EJX910.ErrorLogView.BL.HART.xml
{
	[XmlRoot("CommandParameter")]
	public class CommandParameter
	{
		[XmlArray("Commands")]
		[XmlArrayItem("SymbolRead", typeof(SymbolRead))]
		[XmlArrayItem("Hart208Read", typeof(Hart208Read))]
		[XmlArrayItem("Hart220Read", typeof(Hart220Read))]
		[XmlArrayItem("Hart222Read", typeof(Hart222Read))]
		[XmlArrayItem("Hart229Read", typeof(Hart229Read))] 
		[XmlArrayItem("Hart238Read", typeof(Hart238Read))]
		[XmlArrayItem("JustRead", typeof(JustRead))]
		public List<Command> Commands
		{
			get;
			set;
		}
	}


	public abstract class Command
	{

		/// <summary>
		/// ServiceDtmFunction uses this as a dictionary key, so two commands with the same key make
		/// Dictionary.Add throw.
		/// </summary>
		[XmlAttribute("CommandKey")]
		public string CommandKey
		{
			get;
			set;
		}

		/// <summary>
		/// Handed to the constructor of each created command.
		/// </summary>
		[XmlAttribute("ExecuteCommand")]
		public string ExecuteCommand
		{
			get;
			set;
		}

		[XmlArray("Parameters")]
		[XmlArrayItem("SymbolReadParameter", typeof(SymbolReadParameter))]
		[XmlArrayItem("HartReadBytesParameter", typeof(HartReadBytesParameter))]
		[XmlArrayItem("HartStringReadParameter", typeof(HartStringReadParameter))]
		public List<ParameterInfomation> Parameters
		{
			get;
			set;
		}


		/// <summary>
		/// One parser per entry, in document order; a null Parameters list makes the loop throw.
		/// </summary>
		public List<ParameterParser> GetParameterParsers()
		{
			List<ParameterParser> parsers = new List<ParameterParser>();

			foreach (ParameterInfomation param in Parameters)
			{
				parsers.Add(param.CreateParser());
			}

			return parsers;
		}


		public abstract ReadCommand CreateCommand();




	}
}
