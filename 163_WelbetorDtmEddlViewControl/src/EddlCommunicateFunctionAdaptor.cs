/*
 * Holds one process-wide instance that owns a single command queue manager and four function
 * executors built on it. Assigning the communication interface passes it on to each executor. The
 * executors are created in the private constructor, so they exist before the Communication setter
 * uses them. StartExcuter and StopExecutor switch the queue and the action executor on and off
 * together.
 */
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.Infrastructure.DataTypes;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// A EDDL Communicate Functions 單例類別實作，負責處理實際的EDDL 的通訊函式
    /// </summary>
    public class EddlCommunicateFunctionAdaptor
    {

        private static EddlCommunicateFunctionAdaptor instance;

        public static EddlCommunicateFunctionAdaptor Instance
        {
            get { return instance; }
        }

        private IWpfEddlCommunicateFunction communication;

        /// <summary>
        /// Runs once before the type is first used, so Instance is never null afterwards.
        /// </summary>
        static EddlCommunicateFunctionAdaptor()
        {
            instance = new EddlCommunicateFunctionAdaptor();
        }

        private EddlCommunicateFunctionAdaptor()
        {
            CreateComponent();
        }

        ~EddlCommunicateFunctionAdaptor()
        {
        }

        /// <summary>
        /// 取得或設定通訊介面，並指派給各個通訊函式執行器
        /// </summary>
        public IWpfEddlCommunicateFunction Communication
        {
            get { return communication; }
            set
            {
                // Assigning the same interface again does nothing, so executors are updated only
                // on a real change, including a change to null.
                if (value != communication)
                {
                    communication = value;
                    this.ExecuteMethodFunc.Communication = value;
                    this.ReadItemInfoFunc.Communication = value;
                    this.ReadItemValueFunc.Communication = value;
                    refreshUnitRelationFunc.Communication = value;
                }
            }
        }

        private void CreateComponent()
        {
            CreateFunctionExecutor();
        }

        private ReadItemValueExecutor readItemValueFunc;
        private ExecuteActionExecutor executeMethodFunc;
        private ReadItemInformationExecutor readItemInfoFunc;

        private void CreateFunctionExecutor()
        {
            // All four executors share this manager, so their commands go through one queue and
            // run one at a time.
            this.functionManager = new CommunicationFunctionManager();
            readItemValueFunc = new ReadItemValueExecutor(this.functionManager);
            executeMethodFunc = new ExecuteActionExecutor(this.functionManager);
            readItemInfoFunc = new ReadItemInformationExecutor(functionManager);
            refreshUnitRelationFunc = new RefreshUnitRelationExecutor(this.functionManager);

        }

        public ReadItemValueExecutor ReadItemValueFunc
        {
            get { return readItemValueFunc; }
        }

        public ExecuteActionExecutor ExecuteMethodFunc
        {
            get { return executeMethodFunc; }
        }

        public ReadItemInformationExecutor ReadItemInfoFunc
        {
            get { return readItemInfoFunc; }
        }
        private CommunicationFunctionManager functionManager;
        private RefreshUnitRelationExecutor refreshUnitRelationFunc;

        public RefreshUnitRelationExecutor RefreshUnitRelationFunc
        {
            get { return refreshUnitRelationFunc; }
        }
        public virtual void StartExcuter()
        {
            executeMethodFunc.Start();
            functionManager.Start();
        }

        /// <summary>
        /// The manager is stopped first, which clears its queue and cancels the running task before
        /// the action executor is stopped.
        /// </summary>
        public virtual void StopExecutor()
        {
            functionManager.Stop();
            executeMethodFunc.Stop();
        }
    }
}
