/*
 * Declares one Submit call taking a job, devices, options and Main arguments, returning a receipt.
 */
using System.Collections.Generic;
using Intel.DAL.Services.TargetTopology;

namespace Intel.DAL.Services.Job
{
    public interface IJobSubmitter
    {
        IExecutionReceipt Submit(IJob job, List<Node> defaultDevices, ExecutionOptions options, object[] mainProcedureParameterValues);
    }
}
