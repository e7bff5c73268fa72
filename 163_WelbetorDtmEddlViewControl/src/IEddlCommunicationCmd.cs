namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// The interface IEddlCommunicationCmd
    /// </summary>
    public interface IEddlCommunicationCmd
    {
        /// <summary>
        /// This method will do somethings
        /// Inner role is to manipulated on MainFrame
        /// </summary>
        /// <returns></returns>
        bool Execute();

        /// <summary>
        /// to feedback receive signals
        /// </summary>
        bool IsCommplelted { get; }

        /// <summary>
        /// This method while in execution. 
        /// Before receive signals and manipulate the control on MainFrame
        /// </summary>
        void OnPreExecute();

        /// <summary>
        /// This method is call after receive signals and manipulate the control on MainFrame
        /// </summary>
        void OnFinish();
        /// <summary>
        /// このコマンドを実行しているかを判定する
        /// </summary>
        /// <param name="cmd">一致判定コマンド</param>
        /// <returns>現在のコマンドを実行している場合はtrue、実行していないときはfalse</returns>
        bool IsSameCmd(IEddlCommunicationCmd cmd);
        /// <summary>
        /// Gets a value indicating whether the command is blocking.
        /// </summary>
        bool IsBlockingCmd { get; }
    }
}
