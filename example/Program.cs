/*
 * Builds a Main procedure that calls ReadRegister twice, plus one call recorded through a builder
 * interface, runs it as a job on two devices and prints the status, timing info and result tree.
 * It then compiles a tree-shaped procedure definition into one device's library and shows how a
 * locked service holds, cancels and prioritises submissions. It ends with a run that fails because
 * a parameter has no value.
 */
using System;
using System.Collections.Generic;
using Intel.DAL.Common.DataTree;
using Intel.DAL.Common.IState;
using Intel.DAL.Services.TargetTopology;

namespace Intel.DAL.Services.Job.Example
{
    /// <summary>
    /// Only its signatures matter: the builder proxy records each call as a call to a procedure
    /// named after the method, with the method's parameter names as parameters.
    /// </summary>
    public interface IRegisterBuilder
    {
        void Reset(string domain);
    }

    public static class Program
    {
        private static readonly string[] AttributeNames = { "register", "width", "domain" };

        public static void Main()
        {
            JobService service = new JobService();
            List<Node> devices = new List<Node> { new Node("CPU0"), new Node("CPU1") };

            // The width parameter defaults to "32", so the first call below, which binds only the
            // register, gets width 32; the second call binds 64.
            IProcedure read = service.CreateProcedure("ReadRegister", Parameter.String("register"), new ParameterString("width", "32"));
            IProcedure main = service.CreateProcedure("Main");
            main.AddCall(read, "EAX");
            main.AddCall(read, "CR0", "64");
            service.GetBuilder<IRegisterBuilder>(main).Reset("core");

            IJob job = service.CreateJob("ReadRegisters", main);
            job.Tag = "boot";
            ExecutionOptions options = new ExecutionOptions();
            options.ExecuteImmediate = true;
            options.SetAdvancedOption("VerifyReads", true);
            IExecutionReceipt receipt = job.Execute(devices, options.Copy());
            // WaitCompletion blocks until the run has finished, so the status printed is final.
            Console.WriteLine("Status: {0}", receipt.WaitCompletion().Status);
            Console.WriteLine(receipt.ExecutionInfo);
            Print(receipt.GetData(), "");

            TreeNav definition = new TreeNav("Procedure").SetAttribute("Name", "Halt");
            definition.AddChild("Parameter").SetAttribute("Name", "mode").SetAttribute("Default", "soft");
            // Registers the compiled Halt procedure for CPU0 only; with no Library attribute it
            // goes into that device's global set, so the next line lists Halt.
            service.CompileProcedureDef(definition, devices[0]);
            Console.WriteLine("Global procedures on {0}: {1}", devices[0].Name, string.Join(", ", service.GetGlobalProcedureNames(devices[0])));

            service.Lock();
            // While locked, plain Execute calls are queued as Pending; cancelling the second one
            // marks it Cancelled, and PriorityExecute runs at once.
            IExecutionReceipt waiting = job.Execute(devices);
            IExecutionReceipt cancelled = job.Execute(devices);
            cancelled.CancelJob();
            IExecutionReceipt priority = service.PriorityExecute(job, devices, null);
            Console.WriteLine("Locked: {0}, {1}, {2}", waiting.Status, cancelled.Status, priority.Status);
            // UnLock runs the queued receipts, but the cancelled one stays Cancelled because a run
            // skips any receipt that is no longer Pending.
            service.UnLock();
            Console.WriteLine("Unlocked: {0}, {1}", waiting.Status, cancelled.Status);

            // The register parameter has neither a bound value nor a default here, so the run ends
            // with status Error and keeps the exception.
            IExecutionReceipt failed = service.CreateJob("ReadNothing", read).Execute(devices[0]);
            Console.WriteLine("Status: {0}: {1}", failed.Status, failed.ExecutionException.Message);
        }

        /// <summary>
        /// Prints one line per node, adds only those of the three listed attributes that the node
        /// has, and indents each level two more spaces.
        /// </summary>
        private static void Print(IStateNav node, string indent)
        {
            string line = indent + node.Name;
            foreach (string name in AttributeNames)
            {
                if (node.GetAttribute(name) != null)
                {
                    line += string.Format(" {0}={1}", name, node.GetAttribute(name));
                }
            }
            Console.WriteLine(line);
            foreach (IStateNav child in node.Children)
            {
                Print(child, indent + "  ");
            }
        }
    }
}
