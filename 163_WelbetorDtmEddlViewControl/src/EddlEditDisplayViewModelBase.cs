namespace Welbetor.Dtm.EddlViewControl
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Controls;
	using Welbetor.Dds.Hart;
	using Fdt.Dtm.Infrastructure;
	using Fdt.Dtm.Infrastructure.UserInterface;

	/// <summary>
	/// EDIT_DISPLAY view model base.
	/// </summary>
	public class EddlEditDisplayViewModelBase : EddlMenuTreeNodeViewModelBase
	{
		/// <summary>
		/// DISPLAY / EDIT_DISPLAY child item.
		/// </summary>
		protected List<IEddlBaseItem> childItems;

		/// <summary>
		/// DISPLAY / EDIT_DISPLAY child item.
		/// </summary>
		protected List<ContentControl> childViewItems;

		/// <summary>
		/// EDIT_DISPLAY.
		/// </summary>
		protected IEditDisplay editDisplayItem;

		/// <summary>
		/// Eddl interface.
		/// </summary>
		protected IWpfEddlCommunicateFunction mainFrame;

		/// <summary>
		/// Create.
		/// </summary>
		/// <param name="_item">Base item.</param>
		/// <returns>EddlMenuViewModelBase.</returns>
		public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
		{
			// The instance is an EddlMenuViewModelBase, not this type; derived classes hide this
			// method with their own factory.
			EddlMenuViewModelBase instance = new EddlMenuViewModelBase();
			instance.BaseItem = _item;
			return instance;
		}

		/// <summary>
		/// Gets or sets masks.
		/// </summary>
		protected MASKS Masks { get; set; }

		/// <summary>
		/// Get item base information.
		/// </summary>
		/// <param name="itemIds">Get item IDs.</param>
		/// <param name="callbackAction">Callback method.</param>
		protected void GetItemBaseInformation(uint[] itemIds, Action<IItemBaseInformation[]> callbackAction = null)
		{
			// Throws before any request is sent, so the callback never runs when no main frame is
			// set.
			if (this.MainFrame == null)
			{
				throw new ArgumentNullException("mainFrame");
			}

			this.MainFrame.ReadEddlItemInformation(itemIds, (items) =>
			{
				// callbackAction defaults to null and is invoked without a check, so callers must
				// always pass one.
				callbackAction(items);
			});
		}

		/// <summary>
		/// Get dataset value.
		/// </summary>
		/// <param name="symNames">Symbol Names.</param>
		/// <param name="callbackAction">Callback method.</param>
		protected void GetDatasetValue(List<string> symNames, Action<Dictionary<string, byte[]>, Dictionary<string, byte[]>> callbackAction = null)
		{
			if (this.MainFrame == null)
			{
				throw new ArgumentNullException("mainFrame");
			}

			this.MainFrame.GetDatasetValue(symNames, (valueList, editValueList) =>
			{
				// Same as above: a null callbackAction throws when the values arrive.
				callbackAction(valueList, editValueList);
			});
		}

		/// <summary>
		/// For EDIT_DISPLAY show function.
		/// </summary>
		/// <param name="_mainFrame">MainFrame interface.</param>
		/// <param name="_view">Virtual view class.</param>
		public override void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view)
		{
			base.Create(ref _mainFrame, ref _view);
			// The base item must be an EDIT_DISPLAY; any other item type stops creation here.
			this.editDisplayItem = this.BaseItem as IEditDisplay;
			if (this.editDisplayItem == null)
			{
				throw new ArgumentNullException("IEditDisplay");
			}

			// Only attr_avail is copied from the item's masks; other mask fields keep their
			// defaults.
			this.Masks = new MASKS();
			this.Masks.attr_avail = this.editDisplayItem.masks.attr_avail;

			// Set after base.Create, so GetItemBaseInformation and GetDatasetValue throw if called
			// before Create.
			this.MainFrame = _mainFrame;
		}

		/// <summary>
		/// This method is called after view show.
		/// </summary>
		/// <returns>bool.</returns>
		public override bool Load()
		{
			// Display items come first, then edit items, and duplicates are kept, so the request
			// follows that order.
			List<uint> getItems = new List<uint>();

			foreach (uint disp_item in this.editDisplayItem.disp_items)
			{
				getItems.Add(disp_item);
			}

			foreach (uint edit_item in this.editDisplayItem.edit_items)
			{
				getItems.Add(edit_item);
			}

			this.GetItemBaseInformation(getItems.ToArray(), (baseItems) =>
			{
				IWpfEddlCommunicateFunction mainFrame = this.MainFrame;
				ClassFactoryEddlView classFactoryEddlView = ClassFactoryEddlView.CreateClassFactoryEddlView();

				IWpfEddlCommunicateFunction mainWindow = this.MainFrame;
				// The child lists are rebuilt on every load, so a reload drops earlier children.
				this.childViewItems = new List<ContentControl>();
				this.childItems = new List<IEddlBaseItem>();
				this.childViewItems.Clear();
				this.Upload();
				// IsLoaded turns true only inside the callback, after the item information has
				// arrived, not when Load returns.
				this.IsLoaded = true;
			});

			return true;
		}
		
		/// <summary>
		/// This method is called in all_parameter reading.
		/// </summary>
		/// <param name="all_parameter">All parameter is chcked.</param>
		/// <returns>bool.</returns>
		public override bool Upload(bool all_parameter = true)
		{
			return true;
		}

		/// <summary>
		/// This method is write to device.
		/// </summary>
		/// <returns>bool.</returns>
		public override bool Download()
		{
			return base.Download();
		}

		/// <summary>
		/// Gets downlad parameter value.
		/// </summary>
		public override Dictionary<string, byte[]> DownloadItem
		{
			get
			{
				// A new empty dictionary on every get, so this screen contributes no values to a
				// download.
				Dictionary<string, byte[]> items = new Dictionary<string, byte[]>();
				return items;
			}
		}

		/// <summary>
		/// This method is called in after download.
		/// </summary>
		/// <returns>bool.</returns>
		public override bool Refresh()
		{
			return base.Refresh();
		}

		public override void Dispose()
		{
			base.Dispose();
		}

	#region IMenuTreeNode

	/// <summary>
	/// The loaded child items that are menu tree nodes; null before Load.
	/// </summary>
	public override IList<IMenuTreeNode> GetChildrenNode()
	{
	    if (childItems == null)
	    {
		return null;
	    }
	    return childItems.OfType<IMenuTreeNode>().ToList();
	}

	#endregion

		#region [internal method]

		/// <summary>
		/// For WRITE_AS_ONE_INFO.
		/// </summary>
		internal void ExecutePreWriteAction()
		{
		}

		/// <summary>
		/// For WRITE_AS_ONE_INFO.
		/// </summary>
		internal void ExecutePostWriteAction()
		{
		}
		#endregion
	}
}
