using System;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Variable Value Type Structure definition
    /// </summary>
    public class TYPE_SIZE
    {
        /// <summary>
        /// Data type
        /// </summary>
        public uint type { get; set; }

        /// <summary>
        /// Data size
        /// </summary>
        public uint size { get; set; }

    }
}
