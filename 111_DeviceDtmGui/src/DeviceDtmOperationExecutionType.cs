namespace DeviceDtm
{
    using Fdt.Dtm.CommonComponent.Contract.DtmOperations;

    /// <summary>
    /// How the device DTM's user interface runs its operations, as the execution types of the
    /// common components' operation controller.
    /// </summary>
    public static class DeviceDtmOperationExecutionType
    {
        /// <summary>
        /// In the DTM's application domain, in the background, in parallel with the other
        /// operations of the group.
        /// </summary>
        public const DtmOperationExecutionType AppDomainBackground = DtmOperationExecutionType.AppDomain;

        /// <summary>
        /// On a background thread of its own.
        /// </summary>
        public const DtmOperationExecutionType DedicatedThread = DtmOperationExecutionType.BackgroundThread;
    }
}
