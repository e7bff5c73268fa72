/*
 * Pairs the standard concentration function with its parameter info builder, so the shared base
 * can forward each call and use the builder in Initialize.
 */
namespace Welbetor.IA.Rcct4.Dtm.Functions.Adaptor.FF
{
    using Welbetor.IA.Dtm.Rcct4.FF.ParameterInfoBuilder;
    using Welbetor.IA.Rcct4.Dtm.Function.Concentration;
    using Welbetor.IA.AdvFunc.FF.Interfaces;

    public class StandardDtmFunctionAdaptor : BaseDtmFunctionAdaptor
    {
        public StandardDtmFunctionAdaptor()
        {
            this.adaptedFunction = new StandardDtmFunction();
        }

        protected override IParameterInfoBuilder GetParameterInfoBuilder()
        {
            // A new builder is created on each Initialize call.
            return new StandardConcentrationFFParameterInfoBuilder(false);
        }
    }
}
