namespace Welbetor.Dtm.QualeNor {
    
    
    /// <summary>
    /// Provides an abstraction layer about the communication of user data with transparent command access to the device.
    /// 
    /// デバイスへの透過的なコマンドアクセスを利用した、ユーザデータの通信に関する抽象的なレイヤーを提供する
    /// </summary>
    public interface ICommunication {
        
        /// <summary>
        /// Do Communication, Request for one kind of Command
        /// 
        /// 通信を実行⊢1種類のCommandに対する要求を現在の通信スレッドに依存せず実行する
        /// <param name="cmd">HART command number</param>
        /// <param name="Reqeust">Request byte</param>
        /// <param name="callbackAction">Receives the response bytes</param>
        /// <returns>0: OK, Others: NG</returns>
        /// </summary>
        int CommunicationDevice(short cmd, byte[] Reqeust, System.Action<byte[]> callbackAction);
        
        /// <summary>
        /// Communication is executed ⋒0: OK  Others: NG Request for multiple commands.
        /// 
        /// 通信を実行⊢ 複数のCommand を対する要求を実行する
        /// <param name="requests">Request byte arrays</param>
        /// <param name="response">Receives the responses keyed by request</param>
        /// <returns>0: OK, Others: NG</returns>
        /// </summary>
        int CommunicationDevice(System.Collections.Generic.HashSet<byte[]> requests, System.Action<System.Collections.Generic.Dictionary<byte[], byte[]>> response);
    }
}
