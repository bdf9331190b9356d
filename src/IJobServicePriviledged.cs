/*
 * Declares Lock and UnLock plus PriorityExecute, which takes the full set of Execute inputs.
 */
using System.Collections.Generic;
using Intel.DAL.Services.TargetTopology;

namespace Intel.DAL.Services.Job
{
    public interface IJobServicePriviledged
    {
        void Lock();
        void UnLock();
        IExecutionReceipt PriorityExecute(IJob job, List<Node> defaultDevices, ExecutionOptions options, params object[] mainProcedureParameterValues);
    }
}
