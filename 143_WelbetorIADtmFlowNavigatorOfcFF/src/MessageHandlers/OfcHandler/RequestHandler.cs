namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.OfcHandler
{
    using System;
    using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers;
    using DataType = Welbetor.IA.Ofc.Datatypes;
    using OfcMessages = Welbetor.IA.Ofc.Datatypes.Messages;
    
    /// <summary>
    /// A request handler abstract class to process OFC Message
    /// </summary>
    public abstract class RequestHandler : IDisposable
    {
        #region Private Variables
        /// <summary>
        /// variable for holding IRequestHandler Object
        /// </summary>
        private RequestHandler successor;

        /// <summary>
        /// instance of OFC FunctionAdaptor class
        /// </summary>
        private IOfcFunctionAdaptor ofcFunctionAdaptor;

        /// <summary>
        /// isSuccessorDisposed is true if the IRequestHandler object resource had been released before 
        /// </summary>
        private bool isDisposed;
        #endregion

        #region Protected Property
        /// <summary>
        /// Gets OfcFunctionAdaptor (IOfcFunctionAdaptor)
        /// </summary>
        protected IOfcFunctionAdaptor OfcFunctionAdaptor
        {
            get
            {
                return this.ofcFunctionAdaptor;
            }

            private set
            {
                this.ofcFunctionAdaptor = value;
            }
        }

        /// <summary>
        /// Gets Successor (IRequestHandler)
        /// </summary>
        protected RequestHandler Successor
        {
            get
            {
                return this.successor;
            }

            private set
            {
                this.successor = value;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="RequestHandler" /> class.
        /// </summary>
        /// <param name="ofcFunctionAdaptor">instance of OFC FunctionAdaptor class</param> 
        public RequestHandler(IOfcFunctionAdaptor ofcFunctionAdaptor)
        {
            // The adaptor is not checked for null here. A handler built with null fails only when
            // its request type arrives and it touches the adaptor.
            this.OfcFunctionAdaptor = ofcFunctionAdaptor;
        }
        #endregion

        #region Public Method
        /// <summary>
        /// A method that uses to set successor
        /// </summary>
        /// <param name="requestHandler">RequestHandler object</param>     
        public void SetSuccessor(RequestHandler requestHandler)
        {
            // Overwrites any earlier successor, which drops the rest of the old chain from this
            // link. Passing null makes this handler the end of the chain.
            this.Successor = requestHandler;
        }

        /// <summary>
        /// A method that uses release all the unmanaged resources
        /// </summary>
        public void Dispose()
        {
            // Disposing one handler walks the whole chain after it, so dispose only the head, and
            // only once for the whole chain.
            this.Dispose(this.isDisposed);
        }
        #endregion

        #region Public Abstract Method
        /// <summary>
        /// A method that uses to process OFC Message and return the response OFC message
        /// </summary>
        /// <param name="requestMessage">Request Message</param>
        /// <returns>Returns OFC Response message</returns>
        public abstract DataType.Messages.OfcResponseMessage ProcessDtmMessage(DataType.Messages.OfcRequestMessage requestMessage);

        #endregion

        #region Protected Method

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="isSuccessorDisposed">true if the derived object resource had been released before</param>
        protected virtual void Dispose(bool isSuccessorDisposed)
        {
            // Recursion follows the successor links, so a chain that loops back on itself never
            // ends and overflows the stack.
            if (this.Successor != null)
            {
                this.Successor.Dispose();
            }

            // Assigning to the parameter changes only the local copy. The isDisposed field stays
            // false, so repeated calls dispose the successors again.
            isSuccessorDisposed = true;
        }
        #endregion
    }
}
