/*
 * Pairs the backup-parameters function with its matching parameter info builder, so the shared
 * base can forward calls to it and use the builder during Initialize.
 */
namespace Welbetor.IA.Rcct4.Dtm.Functions.Adaptor.FF
{
    using Welbetor.IA.Dtm.Rcct4.FF.ParameterInfoBuilder;
    using Welbetor.IA.Rcct4.Dtm.Function.BackUpParameters;
    using Welbetor.IA.AdvFunc.FF.Interfaces;

    public class BackupParametersDtmFunctionAdaptor : BaseDtmFunctionAdaptor
    {
        public BackupParametersDtmFunctionAdaptor()
        {
            // Must be set here, since every base member dereferences this field.
            this.adaptedFunction = new BackupParametersDtmFunctionFF();
        }

        protected override IParameterInfoBuilder GetParameterInfoBuilder()
        {
            return new BackupParameterFFParameterInfoBuilder(false);
        }
    }
}
