namespace Welbetor.IA.Dtm.DPharpTI.Service.KnownTypesProvider
{
    using System;
    using System.Collections.Generic;
    ///<summary>
    ///This class called as respective selection message class is created.
    ///</summary>
    public class KnownTypesProvider :Welbetor.IA.Dtm.AdvanceFunction.Interface.IKnownTypesProvider
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public KnownTypesProvider()
        {
        }
        /// <summary>
        /// This is an Interface method that adds all the known types.
        /// </summary>
        /// <returns>list of know types.</returns>
        #region IKnownTypesProvider Members

        public IEnumerable<Type> GetKnownTypes()
        {
            // A new list is built on every call, so callers can modify the result without
            // affecting later calls. Each request type sits next to its response type; a message
            // type left out of this list cannot be serialized when passed between components, so
            // add both halves of any new exchange here.
            return new List<Type>
                       {typeof (Welbetor.IA.Dtm.AdvanceFunction.DataTypes.AdvancedFunctionDtmRequestMessage),
                        typeof (Welbetor.IA.Dtm.AdvanceFunction.DataTypes.AdvancedFunctionDtmResponseMessage),
                        typeof (Welbetor.IA.Dtm.Device.AdvFunc.Datatypes.AdvFuncDtmRequestMessage),
                        typeof (Welbetor.IA.Dtm.Device.AdvFunc.Datatypes.AdvFuncDtmResponseMessage),
                        typeof (Welbetor.IA.Dtm.DPharpTI.Service.Datatypes.ServiceDtmRequestMessage),
                        typeof (Welbetor.IA.Dtm.DPharpTI.Service.Datatypes.ServiceDtmResponseMessage)
                       };
        }

        #endregion
    }
}
