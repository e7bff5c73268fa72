using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using System;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;

namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF
{
    /// <summary>
    /// Catalog entry tying a function id to the factories that build its UI part and its business
    /// part.
    /// </summary>
    public class AdvFuncItem
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the function identifier.
        /// </summary>
        /// <value>
        /// The function identifier.
        /// </value>
        public int FunctionId { get; set; }

        /// <summary>
        /// Gets or sets the create UI function.
        /// </summary>
        /// <value>
        /// The create UI function.
        /// </value>
        public Func<IUserInterfaceFunction> CreateUIFunction { get; set; }

        /// <summary>
        /// Gets or sets the create BL function.
        /// </summary>
        /// <value>
        /// The create BL function.
        /// </value>
        public Func<IYDtmFunction> CreateBLFunction { get; set; }
    }
}
