namespace Welbetor.Dtm.QualeNor {
    
    
    /// <summary>
    /// Provides an abstraction layer for the view of Dtm
    /// 
    /// Dtmの表示に対する抽象的なレイヤを提供する
    /// </summary>
    public interface IQualeNorView {
        
        /// <summary>
        /// Return view model object
        /// 
        /// viewModelオブジェクトを返す
        /// </summary>
        IQualeNorViewModelBase ViewModel { get; }
    }
}
