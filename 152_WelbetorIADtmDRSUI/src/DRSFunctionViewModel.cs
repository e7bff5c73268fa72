namespace Welbetor.IA.Dtm.DRS.UI
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Input;
    using WPF.MVVM.Componets;
    using WPF.MVVM.Componets.Commands;
    using Welbetor.IA.AdvanceFunction.UI;
    using Welbetor.IA.AdvanceFunction.UI.DataTypes;
    using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;

    /// <summary>
    /// behavior model
    /// </summary>
    public class ActionModel
    {
        /// <summary>
        /// Gets or sets a value indicating whether is enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is enabled; otherwise, <c>false</c>.</value>
        public bool IsEnabled
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public int ID
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>The label.</value>
        public string Label
        {
            get; set;
        }  

        /// <summary>
        /// Gets or sets the command.
        /// </summary>
        /// <value>The command.</value>
        public ICommand Command
        {
            get; set;
        }
    }

    /// <summary>
    /// view model
    /// </summary>
    public class DRSFunctionViewModel : ObservableObject
    {
        /// <summary>
        /// standardactions
        /// </summary>
        private ObservableCollection<ActionModel> standardActions;

        /// <summary>
        /// custom actions
        /// </summary>
        private ObservableCollection<ActionModel> customActions;

        /// <summary>
        /// user controlagent
        /// </summary>
        private IUserControlAgent userControlAgent;

        /// <summary>
        /// View 
        /// </summary>
        private System.Windows.Controls.UserControl view;      
       
        /// <summary>
        /// standard actions
        /// </summary>
        public ObservableCollection<ActionModel> StandardActions
        {
            set
            {
                this.standardActions = value;
            }

            get
            {
                if (this.standardActions == null)
                {
                    // Built once and cached until a function change clears the cache; the command
                    // looks up the provider at call time.
                    var actions = this.userControlAgent.GetFunctionProvider().StandardActions.Select(s =>
                        {
                            return new ActionModel()
                            {
                                ID = (int)s.ActionId,
                                IsEnabled = s.Enabled,
                                Label = s.Descriptor,
                                Command = new RelayCommand((c) =>
                                {
                                    this.userControlAgent.GetFunctionProvider().InvokeStandardAction(s.ActionId);
                                })
                            };
                        });

                    // The query is materialized here so each binding does not call the provider
                    // again.
                    this.standardActions = new ObservableCollection<ActionModel>(actions);
                }

                return this.standardActions;
            }
        }

        /// <summary>
        /// custom actions
        /// </summary>
        public ObservableCollection<ActionModel> CustomActions
        {
            set
            {
                this.customActions = value;
            }

            get
            {
                if (this.customActions == null)
                {
                    var customActions = this.userControlAgent.GetFunctionProvider().CustomActions.Select(s =>
                    {
                        return new ActionModel()
                        {
                            ID = s.ID,
                            Label = s.Label,
                            IsEnabled = s.Enabled,
                            Command = new RelayCommand((c) =>
                            {
                                this.userControlAgent.GetFunctionProvider().InvokeCustomAction(s.ID);
                            })
                        };
                    });

                    // Custom actions follow the same lazy caching as the standard ones.
                    this.customActions = new ObservableCollection<ActionModel>(customActions);
                }

                return this.customActions;
            }
        }
       
        /// <summary>
        /// View.....
        /// </summary>
        public System.Windows.Controls.UserControl View 
        {
            get
            {
                if (this.view == null)
                {
                    // The control comes from the agent, which calls back into the UI function to
                    // create the view.
                    this.view = this.userControlAgent.CreateControl() as System.Windows.Controls.UserControl;

                    // Listen function provider event to update actions
                    IFunctionProvider functionProvider = this.userControlAgent.GetFunctionProvider();
                    // Subscribed only on first access to View, so the cached actions refresh only
                    // after View has been read; the handler is never removed.
                    functionProvider.OnFunctionChanged += (s, e) =>
                    {
                        // clear cache
                        this.standardActions = null;
                        this.customActions = null;

                        // Notify to update ui
                        this.RaisePropertyChanged("StandardActions");
                        // Raising both names makes the bindings read the getters again, which
                        // rebuild the lists from the provider.
                        this.RaisePropertyChanged("CustomActions");
                    };
                }

                return this.view;
            }

            set
            {
                this.view = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DRSFunctionViewModel" /> class.
        /// </summary>
        /// <param name="userControlAgent">The user control agent.</param>
        public DRSFunctionViewModel(IUserControlAgent userControlAgent)
        {
            this.userControlAgent = userControlAgent;
        }
    }
}
