/*
 * Provides instance-level data access for the FF function adaptor: reads and writes go to the
 * wrapped InstanceDataAccess through the shared base class, and both response conversion hooks
 * return their input unchanged.
 */
namespace Welbetor.IA.Rcct4.Dtm.Functions.Adaptor.FF
{
    using System.Collections.Generic;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.AdvFunc.FF;
    using Welbetor.IA.AdvFunc.FF.Interfaces;

    public class FFInstanceDataAccess : FFDeviceDataAccessBase, IInstanceDataAccess
    {
        /// <summary>
        /// The base constructor only stores the wrapped object, so this constructor initializes it
        /// with the same builder and adaptor the caller passed.
        /// </summary>
        public FFInstanceDataAccess(InstanceDataAccess adaptedDataAccess, IParameterInfoBuilder paramInfoBuilder, IAdvanceFunctionAdaptor adaptor) : 
            base(adaptedDataAccess, paramInfoBuilder, adaptor)
        {
            (this.AdaptedDataAccess as InstanceDataAccess).Initialize(paramInfoBuilder, adaptor);
        }

        protected override IEnumerable<TransactionResponseInfo> ConvertFFToHartReadResponses(IEnumerable<TransactionResponseInfo> result)
        {
            return result;
        }

        protected override IEnumerable<TransactionResponseInfo> ConvertFromFFToHartWriteResponses(IEnumerable<TransactionResponseInfo> result)
        {
            return result;
        }
    }
}
