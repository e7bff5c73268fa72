namespace Welbetor.Dtm.QualeNor {
    using Welbetor.Dds.Hart;
    
    
    /// <summary>
    /// Provides an abstraction layer for the view model of Eddl
    /// 
    /// Eddlのビューモデルに対する抽象的なレイヤを提供する
    /// </summary>
    public interface IEddlViewModelBase {
        
        /// <summary>
        /// Label
        /// </summary>
        string Label { get; set; }
        
        /// <summary>
        /// Help
        /// </summary>
        string Help { get; set; }
        
        /// <summary>
        /// Id
        /// </summary>
        uint Id { get; set; }
        
        /// <summary>
        /// Symbolic name
        /// </summary>
        string SymName { get; set; }
        
        /// <summary>
        /// Type of Element in EDD (Only attribute for getting)
        /// </summary>
        ItemType Type { get; set; }
        
        /// <summary>
        /// Valid or Invalid
        /// </summary>
        Validations Validity { get; set; }
    }
}
