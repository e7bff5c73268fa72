/*
 * Bundles a function id, an IYDtmFunction and the IFunctionAdaptor it is initialized with. Init
 * hands the adaptor to the function's Initialize, skipping that step when no function was given,
 * and returns true either way. CloseFunction also returns true.
 */
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using System.Xml.Serialization;
using Welbetor.IA.Dtm.AdvFunc.Function.Adaptor.Properties;

namespace Welbetor.IA.Dtm.AdvFunc.Function.Adaptor
{
    public class AdvFuncContainerService
    {
        public IYDtmFunction DtmFunction { get; private set; }
        /// <summary>
        /// Init reads this when it runs, so an adaptor set after Init does not reach the function.
        /// </summary>
        public IFunctionAdaptor FunctionAdaptor { get; set; }
        public int FunctionId { get; set; }
        public AdvFuncContainerService(int functionId, IYDtmFunction iyDtmFunction, IFunctionAdaptor functionAdaptor)
        {
            FunctionId = functionId;
            DtmFunction = iyDtmFunction;
            FunctionAdaptor = functionAdaptor;
        }
        public bool Init()
        {
            InitDtmFunction();
            return true;
        }
        private void InitDtmFunction()
        {
            if (DtmFunction != null)
            {
                DtmFunction.Initialize(FunctionAdaptor);
            }
        }

        public bool CloseFunction()
        {
            return true;
        }

    }

}
