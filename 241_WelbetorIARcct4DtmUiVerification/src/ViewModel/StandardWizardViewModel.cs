/*
 * Gives a wizard page that hosts a nested wizard: the constructor passes its wizard and page id on
 * to ChildWizardViewModel, along with a new StandardWizard instance, so each page built gets its
 * own nested wizard.
 */
using System.Xml.Serialization;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Standard;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Util;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.View;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Model;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.View.Standard;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel
{
    public class StandardWizardViewModel : ChildWizardViewModel
    {
        public StandardWizardViewModel(Wizard wizard, int id) :
            base(wizard, id,new StandardWizard())
        {
        }
    }
}
