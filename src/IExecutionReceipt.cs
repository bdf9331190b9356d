/*
 * Declares the job status values, the two cancel options, and the receipt a caller holds after a
 * job is started. The receipt is used to wait on the job, cancel it, and read its status,
 * exception, Rdpi job id, result data and ExecutionInfo.
 */
using System;
using Intel.DAL.Common.IState;
using Intel.DAL.Common.Utils;
using Intel.DAL.Common.DataTree;

namespace Intel.DAL.Services.Job
{
    public enum EExecutionStatus
    {
        Pending,
        InProgress,
        Completed,
        Error,
        Cancelled
    } ;

    public interface IExecutionReceipt : IDisposable
    {
        EExecutionStatus Status { get; }
        Exception ExecutionException { get; }
        ushort RdpiJobId { get; }

        /// <summary>
        /// Because this overload returns a receipt, a wait can chain straight into a data call, as
        /// in WaitCompletion().GetData().
        /// </summary>
        IExecutionReceipt WaitCompletion();
        bool WaitCompletion(int millisecondsTimeout);
        IStateNav GetData();
        TreeNav GetDataTree();
        IDataStream GetDataStream(string name);
        void CancelJob();
        void CancelJob(ECancelOption option);
        void CancelJobAsync();
        void CancelJobAsync(ECancelOption option);
        ExecutionInfo ExecutionInfo { get; }
    }

    public enum ECancelOption
    {
        Default,
        AtNextSafeCancelSection
    } ;
}
