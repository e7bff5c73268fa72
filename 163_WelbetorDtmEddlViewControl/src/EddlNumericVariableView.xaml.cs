/*
 * Shows a numeric variable in a text box and relays edits to its view model, which is held as the
 * DataContext. Focusing the box runs pre-edit actions. Each text change validates the model's
 * DisplayValue, and when validation sets a status other than None, it hides the upload indicator
 * and runs post-edit actions. Dispose passes disposal on to the model.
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
	public partial class EddlNumericVariableView : UserControl, IDisposable
	{

		EddlNumericVariableView()
		{
			InitializeComponent();
		}
		
		public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame,Welbetor.Dds.Hart.IItemBaseInformation _item,Welbetor.Dds.Hart.QualifierType qual)
		{
			ContentControl view = new EddlNumericVariableView();
			
			EddlNumericVariableViewModel model = (EddlNumericVariableViewModel)EddlNumericVariableViewModel.CreateInstance(_item);
			// The qualifier is assigned before Create, so it is already set when the model is
			// built.
			model.Qual = qual;
			model.Create(ref mainFrame, ref view);
			
			view.DataContext = model;
			
			return view;
		}
		
		public void Dispose()
		{
			IDisposable valueToDispose = this.DataContext as System.IDisposable;
			if (valueToDispose != null) {
				valueToDispose.Dispose();
			}
		}

		
		private void ViewVariableValue_GotFocus(object sender, RoutedEventArgs e)
		{
			EddlNumericVariableViewModel model = this.DataContext as EddlNumericVariableViewModel;
			if (model == null)
				return;
				
			model.ExecutePreEditActions();
		}

		private void ViewVariableValue_TextChanged(object sender, TextChangedEventArgs e)
		{
			var tb = sender as System.Windows.Controls.TextBox;
			
			if (tb == null)
				return;

			
			EddlNumericVariableViewModel model = this.DataContext as EddlNumericVariableViewModel;
			
			// The value checked is the model's DisplayValue, not tb.Text, so validation sees
			// whatever the binding has written to the model by this point.
			model.CheckValidation(model.DisplayValue);
			
			if (model.InputDataStatus != inputDataStates.None)
			{
				model.RunningUpload = Visibility.Hidden;
			
				model.ExecutePostEditActions();
			}
		}
		
	}
}
