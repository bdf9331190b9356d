/*
 * Declares a named, tagged job built around a Main procedure, with eight Execute overloads. The
 * overloads differ by one device or a device list, optional ExecutionOptions, and optional values
 * for Main's parameters. Each overload returns an IExecutionReceipt.
 */
using System.Collections.Generic;
using Intel.DAL.Services.TargetTopology;

namespace Intel.DAL.Services.Job
{
    public interface IJob : System.IDisposable
    {
        string Name { get; set; }
        IProcedure Main { get; set; }
        string Tag { get; set; }

        string ToString();
        IExecutionReceipt Execute(Node defaultDevice);
        /// <summary>
        /// Because of params, Main's argument values can be written inline after the device.
        /// </summary>
        IExecutionReceipt Execute(Node defaultDevice, params object[] mainProcedureParameterValues);
        IExecutionReceipt Execute(List<Node> defaultDevices);
        IExecutionReceipt Execute(List<Node> defaultDevices, params object[] mainProcedureParameterValues);
        IExecutionReceipt Execute(Node defaultDevice, ExecutionOptions options);
        IExecutionReceipt Execute(Node defaultDevice, ExecutionOptions options, params object[] mainProcedureParameterValues);
        IExecutionReceipt Execute(List<Node> defaultDevices, ExecutionOptions options);
        IExecutionReceipt Execute(List<Node> defaultDevices, ExecutionOptions options, params object[] mainProcedureParameterValues);
    }
}
