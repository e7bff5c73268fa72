using System;
using System.Collections.Generic;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.Functions;


namespace Welbetor.IA.Dtm.AdvanceFunction.Interface
{
	/// <summary>
	/// Common initialization functions
	/// </summary>
	public interface IAdvanceFunctionProvider
	{
        /// <summary>
        /// Function to initialize the DTM
        /// </summary>
        void Init();

		/// <summary>
		/// Resolves a function by its numeric id against the given adaptor.
		/// </summary>
		IYDtmFunction GetDtmFunction(IFunctionAdaptor functionComponent, int functionId);		

		/// <summary>
		/// The isOnline flag selects the function information reported for the current online or
		/// offline state.
		/// </summary>
		FunctionInfo GetDtmFunctionInfos(bool isOnline);

        /// <summary>
        /// Types this provider adds for serialization of its data contracts.
        /// </summary>
        IEnumerable<Type> KnownTypes
        {
            get;
        }
    }
}
