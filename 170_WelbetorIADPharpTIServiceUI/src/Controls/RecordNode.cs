/*
 * Holds one record's data object together with three node controls and a connecting line, and does
 * no work itself.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace Welbetor.IA.DPharpTI.Service.UI.Controls
{
	public class RecordNode
	{
		public object Data
		{
			get;
			set;
		}

		public RecordNodeCtrl RecordIndex
		{
			get;
			set;
		}

		public RecordNodeCtrl RecordInfo
		{
			get;
			set;
		}

		public RecordNodeCtrl IntervalTime
		{
			get;
			set;
		}

		public Line ConnectLine
		{
			get;
			set;
		}
	}
}
