/*
 * Builds a fixed catalog of advanced functions when constructed, each entry pairing a display name
 * and numeric id with two factory delegates, one for a UI adaptor and one for a business-logic
 * adaptor. Callers read the catalog through FunctionItems and invoke the delegates when they need
 * an adaptor.
 */
namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF
{
    using System.Collections.Generic;
    using Welbetor.IA.Rcct4.Dtm.Ui.Adaptor.FF;
    using Welbetor.IA.Rcct4.Dtm.Functions.Adaptor.FF;

    /// <summary>
    /// Holds no state besides the catalog list, which is filled once in the constructor.
    /// </summary>
    public class FunctionManager
    {
        /// <summary>
        /// Returns the same list instance rather than a copy, so any item a caller adds or removes
        /// changes the manager's catalog.
        /// </summary>
        public List<AdvFuncItem> FunctionItems { get { return functionItems; } }

        /// <summary>
        /// The function items
        /// </summary>
        private List<AdvFuncItem> functionItems = new List<AdvFuncItem>();

        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionManager" /> class.
        /// </summary>
        public FunctionManager()
        {
            // Entries are appended in this order, so list indexes follow it. The lambdas run only
            // when invoked, creating a new adaptor on each call rather than at construction.
            this.functionItems.Add(new AdvFuncItem
            {
                Name = "Standard Concentration",
                FunctionId = 0x1B58,
                CreateUIFunction = () => new StandardConcentrationUiFunctionAdaptor(),
                CreateBLFunction = () => new StandardDtmFunctionAdaptor()
            });

            this.functionItems.Add(new AdvFuncItem
            {
                Name = "Advanced Concentration",
                FunctionId = 0x1B59,
                CreateUIFunction = () => new AdvancedConcentrationUiFunctionAdaptor(),
                CreateBLFunction = () => new AdvancedDtmFunctionAdaptor()
            });

            this.functionItems.Add(new AdvFuncItem
            {
                Name = "Verification Tool",
                FunctionId = 0x1B5F,
                CreateUIFunction = () => new VerificationUiFunctionAdaptor(),
                CreateBLFunction = () => new VerificationDtmFunctionAdaptor()
            });
            this.functionItems.Add(new AdvFuncItem
            {
                Name = "Backup Parameters",
                FunctionId = 0x1B60,
                CreateUIFunction = () => new BackUpParametersUIFunctionAdaptor(),
                CreateBLFunction = () => new BackupParametersDtmFunctionAdaptor()
            });

            this.functionItems.Add(new AdvFuncItem
            {
                Name = "Download User Parameters",
                FunctionId = 0x1B61,
                CreateUIFunction = () => new DownloadUserParametersUIFunctionAdaptor(),
                CreateBLFunction = () => new DownloadUserParametersDtmFunctionAdaptor()
            });

            // After this final add the catalog holds six items.
            this.functionItems.Add(new AdvFuncItem
            {
                Name = "Download Sensor Parameters",
                FunctionId = 0x1B62,
                CreateUIFunction = () => new DownloadSensorParametersUIFunctionAdaptor(),
                CreateBLFunction = () => new DownloadSensorParametersDtmFunctionAdaptor()
            });
        }
    }
}
