/*
 * Defines three compile-time string constants so that callers can share one spelling of each
 * literal.
 */
namespace Welbetor.IA.EJX910.Service.UI.Model
{
    public class Service1VariableNames
    {
        public const string ErrRecPoint = "ErrRec Point";
        public const string Runtime = "Runtime";
        public const string RuntimeAtErrorlatest = "Runtime@Error(latest)";
    }
}
