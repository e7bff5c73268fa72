/*
 * Shows an enumerated variable as a combo box and relays user actions to its view model.
 * CreateInstance sets the qualifier on the model before Create, then makes the model the
 * DataContext, which both handlers cast back. Opening the drop-down runs pre-edit actions, and
 * choosing an entry validates its numeric value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;

namespace Welbetor.Dtm.EddlViewControl
{
	public partial class EddlEnumVariableView : UserControl
	{

		EddlEnumVariableView()
		{
			InitializeComponent();
		}
		
		public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame,Welbetor.Dds.Hart.IItemBaseInformation _item,Welbetor.Dds.Hart.QualifierType qual)
		{
			ContentControl view = new EddlEnumVariableView();
			
			EddlEnumVariableViewModel model = (EddlEnumVariableViewModel)EddlEnumVariableViewModel.CreateInstance(_item);
			model.Qual = qual;
			model.Create(ref mainFrame, ref view);
			view.DataContext = model;
			
			return view;
		}
		
		private void ViewEnumValue_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var com = sender as System.Windows.Controls.ComboBox;
			
			// A cleared selection raises this event with no item, so there is nothing to validate.
			if (com == null || com.SelectedItem == null)
				return;

			uint val = ((ENUM_VALUE)com.SelectedItem).value;
			
			EddlEnumVariableViewModel model = (EddlEnumVariableViewModel)this.DataContext;
			
			model.CheckValidation(val);
			
			// Post-edit actions run only when validation leaves a status other than None, and the
			// upload indicator is hidden before they run.
			if (model.InputDataStatus != inputDataStates.None)
			{
				model.RunningUpload = Visibility.Hidden;
			
				model.ExecutePostEditActions();
			}
		}

		private void ViewEnumValue_DropDownOpened(object sender, EventArgs e)
		{
			EddlEnumVariableViewModel model = this.DataContext as EddlEnumVariableViewModel;
			if (model == null)
				return;
				
			model.ExecutePreEditActions();
		}
		
	}
}
