/*
 * Holds, for each named block, the symbol IDs and mode values of its permitted and target
 * parameters, which BlockModeUtility reads and writes.
 */
namespace Welbetor.IA.Rcct4.Dtm.Handler
{
    public class BlockMode
    {
        public string BlockName { get; set; }
        public BlockModeParamter Target { get; set; }
        public BlockModeParamter Permitted { get; set; }
    }

    public class BlockModeParamter
    {
        public string SymbolId { get; set; }
        public int TargetMode { get; set; }
        public int CurrentMode { get; set; }
    }
}
