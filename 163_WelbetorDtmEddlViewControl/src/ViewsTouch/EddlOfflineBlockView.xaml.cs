/*
 * Hosts the child views of an EDDL block in a list view for the touch-pad style, with a view model
 * that builds the control. CreateInstance wires up the view model, AddChildView appends children,
 * and UpdateData swaps their data contexts by item id.
 */
namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows.Controls;
    using Fdt.Dtm.Infrastructure;
    using Fdt.Dtm.Infrastructure.UserInterface;
    using Welbetor.Dds.Hart;
    using Welbetor.Dtm.EddlViewControl.ViewModelTouch;

    public partial class EddlOfflineBlockView : UserControl, IEddlViewBase
    {
        /// <summary>
        /// Mirrors the controls added to listview through AddChildView, in the same order.
        /// </summary>
        public List<ContentControl> chilidViewItems;

        public EddlOfflineBlockView()
        {
            InitializeComponent();
            chilidViewItems = new List<ContentControl>();
        }

        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item)
        {
            ContentControl result = new EddlOfflineBlockView();

            EddlOfflineBlockViewModel ebvm = (EddlOfflineBlockViewModel)EddlOfflineBlockViewModel.CreateInstance(_item);
            ebvm.CurrentEddlUIStyle = EddlUIStyle.TouchPadStyle;
            // Create takes result by ref, so DataContext is set on whatever control it leaves
            // there.
            ebvm.Create(ref mainFrame, ref result);
            result.DataContext = ebvm;

            return result;
        }

        public void AddChildView(ContentControl viewItem)
        {
            chilidViewItems.Add(viewItem);
            listview.Items.Add(viewItem);
        }

        public void UpdateData(List<IEddlBaseItem> viewModels)
        {
            foreach (ContentControl view in listview.Items)
            {
                // Both the new view models and each view's current DataContext must be
                // EddlVariableViewModelBase, or the casts throw. A view whose context has id 7
                // takes the first model whose BaseItem.id is 7, and it keeps its old context when
                // none matches.
                var targetViews = from one in viewModels
                                  where ((EddlVariableViewModelBase)one).BaseItem.id == ((EddlVariableViewModelBase)view.DataContext).BaseItem.id
                                  select one;
                foreach (IEddlBaseItem one in targetViews)
                {
                    view.DataContext = one;
                    break;
                }
            }
        }
    }
}
