namespace Welbetor.Dtm.QualeNor {
    
    
    /// <summary>
    /// Data interface of parameter communication base
    /// 
    /// Parameter通信の基本データインタフェース
    /// </summary>
    public interface ICommunicationData {
        
        /// <summary>
        /// Get &amp; set symbol name
        /// 
        /// シンボル名の取得・設定
        /// </summary>
        string SymName { get; set; }
        
        /// <summary>
        /// Get &amp; set command number
        /// 
        /// コマンド番号の取得・設定
        /// </summary>
        short Cmd { get; set; }
        
        /// <summary>
        /// Get &amp; set start bit
        /// 
        /// 開始ビットの取得・設定
        /// </summary>
        uint StartBit { get; set; }
        
        /// <summary>
        /// Get &amp; set size
        /// 
        /// サイズの取得・設定
        /// </summary>
        uint Size { get; set; }
        
        /// <summary>
        /// Get &amp; set write data
        /// 
        /// 書込みするデータの取得・設定
        /// </summary>
        byte[] Data { get; set; }
    }
}
