namespace Welbetor.Dtm.QualeNor.LoopTestGeneric {
    using System;
    
    
    /// <summary>
    /// Data interface of Communication of LoopTest
    /// 
    /// LoopTestの通信のデータインタフェース
    /// </summary>
    public interface ILoopTestCommunicationData : Welbetor.Dtm.QualeNor.ICommunicationData {
        
        /// <summary>
        /// Get Creation Method of Request Data
        /// 
        /// リクエストデータの作成メソッドの取得
        /// </summary>
        Action<byte[]> CreateRequestData { get; }
        
        /// <summary>
        /// Get Check Method of Response Data
        /// 
        /// レスポンスデータのチェックメソッドの取得
        /// </summary>
        Func<byte[], bool> CheckResponseData { get; }
    }
}
