/*
 * A WPF user control that binds itself to a CondensedStatusObserveViewModel: each Initialize
 * overload wraps a model in a new view model and sets it as DataContext. The constructor sets no
 * DataContext, so bindings stay unresolved until one overload is called.
 */
using System.Windows.Controls;
using System;

using CondensedStatus.BL;
using CondensedStatus.Infrastructure;

namespace CondensedStatus.UI
{
    public partial class CondensedStatusObserveView : UserControl,IDisposable
    {
        public CondensedStatusObserveView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates its own model, so the view holds state that no other caller shares.
        /// </summary>
        public void Initialize()
        {
            CondensedStatusModel model = new CondensedStatusModel();
            CondensedStatusObserveViewModel vp = new CondensedStatusObserveViewModel(model);
            this.DataContext = vp;
        }

        /// <summary>
        /// Wraps a caller-supplied model, letting several views observe the same model instance.
        /// </summary>
        public void Initialize(CondensedStatusModel model)
        {
            CondensedStatusObserveViewModel vp = new CondensedStatusObserveViewModel(model);
            this.DataContext = vp;
            System.Threading.Tasks.Task.Factory.StartNew(() => { });

        }
        public void Dispose()
        {
        }
    }
}
