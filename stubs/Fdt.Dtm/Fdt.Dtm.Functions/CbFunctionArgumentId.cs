// Stand-in for the FDT 2 Common Components names of the arguments a function returns in its FunctionResult (FunctionArgument.Name).
namespace Fdt.Dtm.Functions
{
    public static class CbFunctionArgumentId
    {
        /// <summary>The argument that carries the login data (the value the user entered or chose).</summary>
        public const string LoginData = "LoginData";
    }
}
