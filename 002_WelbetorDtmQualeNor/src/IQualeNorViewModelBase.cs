namespace Welbetor.Dtm.QualeNor {
    using System.Collections.Generic;
    
    
    /// <summary>
    /// Provides an abstraction layer for the view model of Dtm
    /// 
    /// Dtmのビューモデルに対する抽象的なレイヤを提供する
    /// </summary>
    public interface IQualeNorViewModelBase {
        
        /// <summary>
        /// 変数データ
        /// Get &amp; Set
        /// <returns>Dictionary&lt;string, EddlVariableViewModelBase&gt;</returns>
        /// </summary>
        Dictionary<string, EddlVariableViewModelBase> VariableData {
            // Keys are strings. The setter means implementers must allow the whole dictionary to
            // be replaced.
            get;
            set;
        }
    }
}
