// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationExecutionType: how a started DtmOperation is scheduled against the other operations of its execution group.
namespace Fdt.Dtm.CommonComponent.Contract.DtmOperations
{
    public enum DtmOperationExecutionType
    {
        /// <summary>Runs in parallel with the other operations of the group.</summary>
        Asynchronous,
        /// <summary>Runs on the starting thread before Start returns.</summary>
        Synchronous,
        /// <summary>Runs after the operations of the group started before it.</summary>
        Serial,
        /// <summary>The body runs asynchronously and is not serialized with the group.</summary>
        AsyncBody,
        /// <summary>Runs alone: waits for the group's running operations, and the group waits for it.</summary>
        ExclusiveLocal,
        /// <summary>As ExclusiveLocal, reporting progress.</summary>
        ExclusiveLocalWithProgress,
        /// <summary>Runs after the operations of the group started before it, as Serial.</summary>
        Linear,
        /// <summary>Runs after the operations of the group started before it, reporting progress.</summary>
        ProgressSequential,
        /// <summary>Runs on its own, neither waiting for the group nor waited for by it.</summary>
        Detached,
        /// <summary>Runs in parallel on a thread of the managed thread pool.</summary>
        ManagedThread,
        /// <summary>Runs in the background in parallel with the other operations of the group, as Asynchronous.</summary>
        Background,
        /// <summary>Runs on a background thread in parallel with the other operations of the group, as Asynchronous.</summary>
        BackgroundThread,
        /// <summary>Runs in the DTM's application domain in parallel with the other operations of the group, as Asynchronous.</summary>
        AppDomain,
        /// <summary>Runs for the user interface, in parallel with the other operations of the group, as Asynchronous.</summary>
        UI,
        /// <summary>Runs at once in parallel with the other operations of the group, as Asynchronous.</summary>
        Immediate,
        /// <summary>Runs alone within its group: a second start with the same group name waits until the first has run.</summary>
        RunOncePerContextAndName,
        /// <summary>Runs on the starting thread before Start returns, as Synchronous.</summary>
        NonThreaded,
        /// <summary>Runs in parallel on a thread pool thread, as Asynchronous.</summary>
        SimulateThreadPoolOperation,
        /// <summary>Runs at once in parallel with the other operations of the group, whose state it does not keep, as Asynchronous.</summary>
        Volatile
    }
}
