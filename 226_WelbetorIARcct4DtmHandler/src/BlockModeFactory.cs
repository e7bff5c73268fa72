/*
 * Builds one BlockMode per given name, deriving both symbol IDs by appending fixed suffixes to the
 * name and setting 0x80 as the mode each will be written with.
 */
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Rcct4.Dtm.Handler
{
    public static class BlockModeFactory
    {
        public static List<BlockMode> CreateBlockMode(List<string> blockNames)
        {
            List<BlockMode> blocks = new List<BlockMode>();

            // All only visits each name here: the lambda always returns true, so every name gets a
            // block in input order, e.g. "AI1" gets "AI1.MODE_BLK.PERMITTED", and an empty list
            // yields an empty result.
            _ = blockNames.All(t =>
            {
                blocks.Add(new BlockMode()
                {
                    BlockName = t,
                    Permitted = new BlockModeParamter()
                    {
                        SymbolId = t + ".MODE_BLK.PERMITTED", TargetMode = 0x80
                    },
                    Target = new BlockModeParamter()
                    {
                        SymbolId = t + ".MODE_BLK.TARGET", TargetMode = 0x80
                    }
                });
                return true;
            });

            return blocks;
        }
    }
}
