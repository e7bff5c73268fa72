/*
 * Base for a chain of request handlers. Each subclass turns an RcctBaseRequestMessage into a
 * response, and it can reach the next handler stored through SetSuccessor.
 */
namespace Welbetor.IA.Rcct.Common.DataTypes
{
    using BaseMessage;

    public abstract class RequestHandler
    {
        private RequestHandler successor;

        protected RequestHandler Successor
        {
            get { return this.successor; }
            private set { this.successor = value; }
        }

        public abstract RcctBaseResponseMessage ProcessDtmMessage(RcctBaseRequestMessage requestMessage);

        public void SetSuccessor(RequestHandler requestHandler)
        {
            this.Successor = requestHandler;
        }
    }
}
