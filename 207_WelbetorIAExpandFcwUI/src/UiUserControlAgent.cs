/*
 * Builds the wizard view for the frame. The constructor rejects null agents and creates one view
 * model. CreateControl loads the wizard control from a library in the common files folder by
 * reflection and binds it to that view model, which also carries the function provider and the
 * current actions.
 */
using System;
using System.Windows.Controls;

using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.ExpandFcw.UI.Wizard;

using System.IO;
using System.Reflection;
using Welbetor.IA.Fcw.Common.Utility;

namespace Welbetor.IA.ExpandFcw.UI
{
	public class UiUserControlAgent : IUiUserControlAgent
	{

		UserControl wizard;
		/// <summary>
		/// Created once in the constructor and set as the DataContext of every control that
		/// CreateControl returns.
		/// </summary>
		readonly FcwWizardViewModel wizardVM;

		public UiUserControlAgent(IUiDataAccessProxyAgent uiDataAccessProxyAgent, IFcwUiFunction fcwUiFunction)
		{
            if (uiDataAccessProxyAgent == null)
            {
                throw new ArgumentNullException("uiDataAccessProxyAgent");
            }

            if (fcwUiFunction == null)
            {
                throw new ArgumentNullException("fcwUiFunction");
            }

            wizardVM = new FcwWizardViewModel(uiDataAccessProxyAgent, fcwUiFunction);
		}

		public IFunctionProvider GetFunctionProvider()
		{
			return wizardVM?.FunctionProvider;
		}

		public object CreateControl()
		{
			// Each call loads a fresh instance and replaces the field; it is null when the library
			// is absent or fails to load.
			wizard = GetWizard();
			if (wizard != null)
			{
				wizard.DataContext = wizardVM;
			}
			return wizard;
		}

		/// <summary>
		/// Passes the actions offered to the frame on to the wizard, where the wizard control can
		/// bind to them.
		/// </summary>
		public void SetCurrentActions(System.Collections.Generic.IEnumerable<Fdt.Dtm.Functions.StandardActionItem> standardActions, System.Collections.Generic.IEnumerable<Welbetor.IA.Fcw.Datatypes.Actions.FcwApplicationSpecificActionItem> customActions)
		{
			this.wizardVM.SetCurrentActions(standardActions, customActions);
		}

		private static UserControl GetWizard()
		{
			string filePath = Path.Combine(PathUtil.GetCommonFilesPath(), "Welbetor.IA.Fcw.UI.ViewClassic.dll");

			// 引数や戻り値が変更されたときのエラーを避けるためILファイルのリフレクションでpublic関数を使用する.
			if (File.Exists(filePath))
			{
				try
				{
					Assembly asm = Assembly.LoadFrom(filePath);
					// A missing type gives null here, so CreateInstance throws
					// ArgumentNullException, which is caught below and yields null; a type that is
					// not a UserControl also yields null through the as cast.
					Type wizardType = asm.GetType("Welbetor.IA.Fcw.UI.ViewClassic.Wizard.FcwWizard");
					return Activator.CreateInstance(wizardType) as UserControl;
				}
				catch (ArgumentNullException) { }
				catch (FileNotFoundException) { }
				catch (FileLoadException) { }
				catch (ArgumentException) { }
				catch (PathTooLongException) { }
				catch (BadImageFormatException) { }
			}
			return null;
		}
	}
}
