namespace Welbetor.IA.Dtm.FlowNavigator.Fcw.FF
{
    using System;
    using System.Windows;
    using Welbetor.IA.Fcw.Common.Utility;
    using Welbetor.IA.Fcw.Interfaces;

    /// <summary>
    /// FCW UI functions
    /// </summary>
    public class FcwUiFunction : IFcwUiFunction
    {
        /// <summary>
        /// The advance function adaptor
        /// </summary>
        private Welbetor.IA.FlowNavigator.FF.Interfaces.IAdvanceFunctionAdaptor advanceFunctionAdaptor;

        /// <summary>
        /// Initializes a new instance of the <see cref="FcwUiFunction" /> class.
        /// </summary>
        /// <param name="adaptor">The advance function adaptor.</param>
        /// <exception cref="System.ArgumentNullException">Excpetion if advance function adaptor is null.</exception>
        public FcwUiFunction(Welbetor.IA.FlowNavigator.FF.Interfaces.IAdvanceFunctionAdaptor adaptor)
        {
            if (adaptor == null)
            {
                throw new ArgumentNullException("adaptor");
            }

            this.advanceFunctionAdaptor = adaptor;
            // Registers the shared resolver so that assemblies the wizard loads later can be
            // located.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(AssemblyUtil.OnAssemblyResolve);
        }

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="button">The button.</param>
        /// <param name="image">The image.</param>
        /// <param name="defaultResult">The default result.</param>
        /// <returns>Message box result</returns>
        public MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult = MessageBoxResult.OK)
        {
            // Shows a plain system message box with the given text, caption, buttons and icon.
            return MessageBox.Show(message, caption, button, image);
        }

        /// <summary>
        /// Shows the frame message box.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="button">The button.</param>
        /// <param name="image">The image.</param>
        /// <param name="defaultResult">The default result.</param>
        /// <returns>Message box result</returns>
        public MessageBoxResult ShowFrameMessageBox(string message, string caption, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult = MessageBoxResult.OK)
        {
            return MessageBox.Show(message, caption, button, image);
        }

        /// <summary>
        /// Event to sent to close view
        /// </summary>
        public void SendCloseRequest()
        {
            // Closing is best effort. Any exception from the adaptor's Close is discarded, so the
            // apply-and-close command still completes after Apply has run.
            try
            {
                this.advanceFunctionAdaptor.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
