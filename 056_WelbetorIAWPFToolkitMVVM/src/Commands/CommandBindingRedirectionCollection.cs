/*
 * Plain list type holding the redirection entries for the Redirections property.
 */
using System.Collections.Generic;

namespace Welbetor.IA.WPF.Toolkit.MVVM.Commands
{
    public class CommandBindingRedirectionCollection : List<CommandBindingRedirection>
    {
    }
}
