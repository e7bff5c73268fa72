namespace Welbetor.Dds.Hart
{
	using System.Collections.Generic;
	using YDDSHLib;

	/// <summary>
	/// The calls into the yddsH DD service. Each call keeps the engine's result in ReturnCode (0 is
	/// success); items come back as the managed item classes built from the engine's flat records.
	/// </summary>
	public partial class HartManagedManager
	{
		private YddsH m_yddsh;
		private int m_language;

		/// <summary>
		/// Selects the in-process yddsH server. Set before Init.
		/// </summary>
		public bool UseNormalyddsHartInproc { get; set; }

		/// <summary>
		/// Language of the DD texts; handed to the engine by Init, or at once when it runs.
		/// </summary>
		public void SetLanguage(int language)
		{
			m_language = language;
			if (m_yddsh != null)
			{
				ReturnCode = (uint)m_yddsh.SetLanguage(language);
			}
		}

		/// <summary>
		/// Starts the engine on the DD library at ddPath.
		/// </summary>
		public void Init(string ddPath, HostThredingModel threadingModel)
		{
			m_yddsh = new YddsH();
			ReturnCode = (uint)m_yddsh.Init(ddPath, (uint)threadingModel);
			if (ReturnCode == 0)
			{
				ReturnCode = (uint)m_yddsh.SetLanguage(m_language);
			}
			bCreateCompleted = false;
		}

		public void CreateDevice(string devicePath)
		{
			DevicePath = devicePath;
			ReturnCode = (uint)Engine.CreateDevice(devicePath);
			bCreateCompleted = ReturnCode == 0;
		}

		public void DeleteDevice()
		{
			ReturnCode = (uint)Engine.DeleteDevice();
			bCreateCompleted = false;
		}

		public void Exit()
		{
			ReturnCode = (uint)Engine.Exit();
			m_yddsh = null;
		}

		/// <summary>
		/// The item of the id, built from its flat record; null when the DD has no such item. An
		/// item type with no class of its own comes back as Unknown.
		/// </summary>
		public unsafe void GetItemBaseInformation(uint id, out IItemBaseInformation item)
		{
			uint type;
			int flat;
			item = null;
			ReturnCode = (uint)Engine.GetItem(id, out type, out flat);
			if (ReturnCode != 0)
			{
				return;
			}
			switch ((ItemType)type)
			{
				case ItemType.VARIABLE:
					item = Variable.CreateVariable((__MIDL___MIDL_itf_yddsH_0001_0064_0013*)flat);
					break;
				case ItemType.COMMAND:
					item = Command.CreateCommand((__MIDL___MIDL_itf_yddsH_0001_0064_0060*)flat);
					break;
				case ItemType.MENU:
					item = Menu.CreateMenu((__MIDL___MIDL_itf_yddsH_0001_0064_0018*)flat);
					break;
				case ItemType.EDIT_DISP:
					item = EditDisplay.CreateEditDisplay((__MIDL___MIDL_itf_yddsH_0001_0064_0044*)flat);
					break;
				case ItemType.METHOD:
					item = Method.CreateMethod((__MIDL___MIDL_itf_yddsH_0001_0064_0046*)flat);
					break;
				case ItemType.REFRESH:
					item = Refresh.CreateRefresh((__MIDL___MIDL_itf_yddsH_0001_0066_0050*)flat);
					break;
				case ItemType.UNIT:
					item = Unit.CreateUnit((__MIDL___MIDL_itf_yddsH_0001_0064_0050*)flat);
					break;
				case ItemType.CHART:
					item = Chart.CreateChart((__MIDL___MIDL_itf_yddsH_0001_0066_0024*)flat);
					break;
				case ItemType.GRAPH:
					item = Graph.CreateGraph((__MIDL___MIDL_itf_yddsH_0001_0066_0025*)flat);
					break;
				case ItemType.AXIS:
					item = Axis.CreateAxis((__MIDL___MIDL_itf_yddsH_0001_0066_0043*)flat);
					break;
				case ItemType.WAVEFORM:
					item = Waveform.CreateWaveform((__MIDL___MIDL_itf_yddsH_0001_0066_0041*)flat);
					break;
				case ItemType.SOURCE:
					item = Source.CreateSource((__MIDL___MIDL_itf_yddsH_0001_0066_0036*)flat);
					break;
				case ItemType.GRID:
					item = GridData.CreateGridData((__MIDL___MIDL_itf_yddsH_0001_0066_0032*)flat);
					break;
				case ItemType.IMAGE:
					item = Image.CreateImage((__MIDL___MIDL_itf_yddsH_0001_0066_0021*)flat);
					break;
				default:
					item = Unknown.CreateUnknown();
					item.id = id;
					break;
			}
		}

		/// <summary>
		/// The item id of a symbol name; 0 when the DD has no such symbol.
		/// </summary>
		public void GetSymbolName2SymbolId(string symbolName, out uint symbolId)
		{
			ReturnCode = (uint)Engine.GetSymbolId(symbolName, out symbolId);
		}

		/// <summary>
		/// The ids of all commands of the DD.
		/// </summary>
		public void GetCommandList(out uint[] commandIdList)
		{
			ReturnCode = (uint)Engine.GetItemIdList((uint)ItemType.COMMAND, out commandIdList);
		}

		/// <summary>
		/// The ids of all unit relations of the DD.
		/// </summary>
		public void GetUnitRelationList(out uint[] unitIdList)
		{
			ReturnCode = (uint)Engine.GetItemIdList((uint)ItemType.UNIT, out unitIdList);
		}

		/// <summary>
		/// The commands that read or write a variable; commands stays null when it has none.
		/// </summary>
		public unsafe void GetCommandOfVariable(uint id, out ICommandOfVariable commandOfVariable)
		{
			int flat;
			ReturnCode = (uint)Engine.GetCommandOfVariable(id, out flat);
			commandOfVariable = CommandOfVariable.CreateCommandOfVariable((__MIDL___MIDL_itf_yddsH_0001_0064_0055*)flat);
		}

		/// <summary>
		/// The conditional list of one attribute of an item; empty when the attribute has none.
		/// </summary>
		public unsafe void GetExpression(uint id, uint attribute, out IConditional conditional)
		{
			int flat;
			ReturnCode = (uint)Engine.GetExpression(id, attribute, out flat);
			conditional = Conditional.CreateConditional((__MIDL___MIDL_itf_yddsH_0001_0064_0067*)flat);
		}

		/// <summary>
		/// Stores the value of a variable in the engine's cache of the device.
		/// </summary>
		public void SetDDSCacheData(string symbolName, byte[] data)
		{
			ReturnCode = (uint)Engine.SetCacheData(symbolName, data);
		}

		/// <summary>
		/// Engine started by Init; a call before Init runs on an engine with no DD, which refuses it.
		/// </summary>
		private YddsH Engine
		{
			get
			{
				return m_yddsh ?? (m_yddsh = new YddsH());
			}
		}
	}
}
