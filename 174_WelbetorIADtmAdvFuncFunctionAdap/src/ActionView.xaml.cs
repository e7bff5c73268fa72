/*
 * Code-behind for a WPF user control; its constructor only loads the XAML-defined layout through
 * InitializeComponent, and it holds no state or logic of its own.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Fdt.Dtm.Functions;
using Fdt.Dtm;
using Fdt;

namespace Welbetor.IA.Dtm.AdvFunc.Function.Adaptor
{
    /// <summary>
    /// ActionView.xaml に対する相互作用ロジック
    /// </summary>
    public partial class ActionView : UserControl
    {
        public ActionView()
        {
            InitializeComponent();
        }
    }
}
