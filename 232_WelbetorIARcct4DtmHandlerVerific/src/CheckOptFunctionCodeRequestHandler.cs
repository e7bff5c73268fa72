namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    using Welbetor.IA.Rcct4.Dtm.Handler;

    /// <summary>
    /// Being is a class of check optional function code request handler
    /// </summary>
    public sealed class CheckOptFunctionCodeRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CheckOptFunctionCodeRequestHandler"/> class
        /// </summary>
        public CheckOptFunctionCodeRequestHandler()
        {
        }
    }
}
