/*
 * Edits a bit-enumerated variable through two multi-select combo boxes of checkable entries.
 * ViewEnumValue holds the loaded value and ViewUserEnumValue holds the offline value, and both are
 * backed by one EddlOfflineBitEnumVariableViewModel kept as the DataContext. Each checkbox handler
 * rebuilds a value by OR-ing the checked entries, builds a comma-separated text and a tooltip with
 * one '+' line per entry, and then validates the result.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;

namespace Welbetor.Dtm.EddlViewControl
{
	public partial class EddlOfflineBitEnumVariableView : UserControl
	{

		public EddlOfflineBitEnumVariableView()
		{
			InitializeComponent();
		}
		
		public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame,Welbetor.Dds.Hart.IItemBaseInformation refItem, Welbetor.Dds.Hart.IItemBaseInformation editItem,Welbetor.Dds.Hart.QualifierType qual)
		{
			ContentControl view = new EddlOfflineBitEnumVariableView();
			
			EddlOfflineBitEnumVariableViewModel model = (EddlOfflineBitEnumVariableViewModel)EddlOfflineBitEnumVariableViewModel.CreateInstance(refItem,editItem);
			// The same qualifier is applied to both the loaded value and the offline value.
			model.Qual = qual;
			model.QualOffline = qual;
			model.Create(ref mainFrame, ref view);
			
			view.DataContext = model;

			
			return view;
		}

		private void OnCbObjectsSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
       	{
       		// Trick to get the dropdown to re-evaluate the text content of the drop down against the newly selected items.
			var cb = (System.Windows.Controls.ComboBox)(sender);
	       	cb.SelectedItem = null;
       	}
      
	       	
		private void OnCbObjectCheckBoxChecked(object sender, System.Windows.RoutedEventArgs e)
		{	
			EddlOfflineBitEnumVariableViewModel model = (EddlOfflineBitEnumVariableViewModel)(this.DataContext);
			// A read-only model ignores checkbox changes, so the shown text, tooltip and value
			// stay as they were.
			if (model.IsReadOnly)
				return;
				
			// The value is rebuilt from zero on every change, so unchecking an entry drops its
			// bits.
			model.DisplayValueEnum = 0;			
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.Text.StringBuilder toolTipBuilder = new System.Text.StringBuilder();
			// Values are OR-ed, so two checked items sharing a bit count it once. Example: 0x01 | 0x04
			// gives 0x05.
			foreach (EddlBitEnumVariableView.SelectableObject<ENUM_VALUE> column in ViewEnumValue.Items)
			{
				if (column.IsSelected == true)
				{
					sb.AppendFormat("{0}, ", column.ObjectData.desc);
					model.DisplayValueEnum |= column.ObjectData.value;
					toolTipBuilder.AppendFormat("+{0}\n", column.ObjectData.desc);
				}
			}
			// Trim first drops the trailing space, then TrimEnd removes the last comma. For
			// example, 'A, B, ' becomes 'A, B'. With nothing checked, the text is empty.
			model.DisplayValue = sb.ToString().Trim().TrimEnd(new char[] { ',' });
			// For example, checking A and B gives '+A' and '+B' on two lines, with no trailing
			// newline.
			model.DisplayValueToolTip = toolTipBuilder.ToString().Trim().TrimEnd(new char[]{'\n'});
			
			model.CheckValidation(model.DisplayValueEnum);
		}
		
		private void OnCbObjectCheckBoxChecked2(object sender, System.Windows.RoutedEventArgs e)
		{	
			EddlOfflineBitEnumVariableViewModel model = (EddlOfflineBitEnumVariableViewModel)(this.DataContext);
			if (model.IsReadOnly)
				return;
				
			// Same rebuild as the handler above, but reading ViewUserEnumValue and writing the
			// offline properties.
			model.DisplayValueEnumOffline = 0;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.Text.StringBuilder toolTipBuilder = new System.Text.StringBuilder();
			foreach (EddlBitEnumVariableView.SelectableObject<ENUM_VALUE> column in ViewUserEnumValue.Items)
			{
				if (column.IsSelected == true)
				{
					sb.AppendFormat("{0}, ", column.ObjectData.desc);
					model.DisplayValueEnumOffline |= column.ObjectData.value;
					toolTipBuilder.AppendFormat("+{0}\n", column.ObjectData.desc);
				}
			}
			model.DisplayValueOffline = sb.ToString().Trim().TrimEnd(new char[] { ',' });
			model.DisplayValueToolTipOffline = toolTipBuilder.ToString().Trim().TrimEnd(new char[]{'\n'});
			
			model.CheckValidation(model.DisplayValueEnumOffline);
			// Unlike the handler for the loaded value, this one ends by calling UploadDragonXData
			// once validation has run.
			model.UploadDragonXData();
		}
		
		#region event
		
		private void Copy_Click(object sender, RoutedEventArgs e)
		{
			EddlOfflineBitEnumVariableViewModel model = (EddlOfflineBitEnumVariableViewModel)(this.DataContext);
			// Copies the loaded values into the offline ones, then calls UploadDragonXData, as the
			// offline checkbox handler does.
			model.CopyLoadVariables2OfflineVariables();
			model.UploadDragonXData();
		}
		
		/// <summary>
		/// Recomputes the offline value exactly as OnCbObjectCheckBoxChecked2 does but never calls
		/// UploadDragonXData. A non-None status only hides the upload indicator.
		/// </summary>
		private void OnCbObjectsSelectionChanged2(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
       	{
       		EddlOfflineBitEnumVariableViewModel model = (EddlOfflineBitEnumVariableViewModel)(this.DataContext);
			if (model.IsReadOnly)
				return;
			
			model.DisplayValueEnumOffline = 0;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.Text.StringBuilder toolTipBuilder = new System.Text.StringBuilder();
			foreach (EddlBitEnumVariableView.SelectableObject<ENUM_VALUE> column in ViewUserEnumValue.Items)
			{
				if (column.IsSelected == true)
				{
					sb.AppendFormat("{0}, ", column.ObjectData.desc);
					model.DisplayValueEnumOffline |= column.ObjectData.value;
					toolTipBuilder.AppendFormat("+{0}\n", column.ObjectData.desc);
				}
			}
			model.DisplayValueOffline = sb.ToString().Trim().TrimEnd(new char[] { ',' });
			model.DisplayValueToolTipOffline = toolTipBuilder.ToString().Trim().TrimEnd(new char[]{'\n'});
			
			model.CheckValidation(model.DisplayValueEnumOffline);
			if (model.InputDataStatus != inputDataStates.None)
			{
				model.RunningUpload = Visibility.Hidden;
			}
       	}
		
		#endregion
	}
}
