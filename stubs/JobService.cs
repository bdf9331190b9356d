// Stands in for the DAL job engine, which implements the job service's interfaces and drives the
// target's devices through a probe. This one runs jobs in memory and runs nothing on hardware:
// each run writes the procedures it calls, with their bound values, into the receipt's data tree.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Intel.DAL.Common.DataTree;
using Intel.DAL.Common.IState;
using Intel.DAL.Common.Utils;
using Intel.DAL.Services.TargetTopology;

namespace Intel.DAL.Services.Job
{
    public class JobService : IJobService, IJobServicePriviledged, IJobSubmitter
    {
        private readonly List<ExecutionReceipt> _receipts = new List<ExecutionReceipt>();
        private readonly List<ExecutionReceipt> _waiting = new List<ExecutionReceipt>();
        private readonly Dictionary<Node, ProcedureLibraries> _libraries = new Dictionary<Node, ProcedureLibraries>();
        private bool _locked;

        public IJob CreateJob() { return CreateJob((string)null); }
        public IJob CreateJob(string jobName) { return CreateJob(jobName, CreateProcedure(jobName)); }
        public IJob CreateJob(IProcedure entryProcedure) { return CreateJob(null, entryProcedure); }
        public IJob CreateJob(string jobName, IProcedure entryProcedure) { return new Job(this, jobName, entryProcedure); }
        public IProcedure CreateProcedure() { return CreateProcedure(null, new IParameter[0]); }
        public IProcedure CreateProcedure(string procedureName) { return CreateProcedure(procedureName, new IParameter[0]); }
        public IProcedure CreateProcedure(params IParameter[] formalParameterList) { return CreateProcedure(null, formalParameterList); }
        public IProcedure CreateProcedure(string procedureName, params IParameter[] formalParameterList) { return new Procedure(procedureName, formalParameterList); }

        public IProcedure CompileProcedureDefinition(IStateNav procedureRoot)
        {
            List<IParameter> parameters = new List<IParameter>();
            foreach (IStateNav child in procedureRoot.Children.Where(c => c.Name == "Parameter"))
            {
                parameters.Add(new ParameterString(child.GetAttribute("Name"), child.GetAttribute("Default")));
            }

            IProcedure procedure = CreateProcedure(procedureRoot.GetAttribute("Name"), parameters.ToArray());
            foreach (IStateNav child in procedureRoot.Children.Where(c => c.Name == "Procedure"))
            {
                procedure.AddCall(CompileProcedureDefinition(child));
            }
            return procedure;
        }

        public IProcedure CompileProcedureDef(TreeNav procedureRoot) { return CompileProcedureDefinition(procedureRoot); }
        public IProcedure CompileProcedureDef(TreeNav procedureRoot, Node node) { return CompileProcedureDefinition(procedureRoot, node); }

        public IProcedure CompileProcedureDefinition(IStateNav procedureRoot, Node node)
        {
            IProcedure procedure = CompileProcedureDefinition(procedureRoot);
            GetLibraries(node).Register(procedure, procedureRoot.GetAttribute("Library"));
            return procedure;
        }

        public IProcedure GetGlobalProcedure(Node node, string name) { return GetLibraries(node).GetProcedure(name); }
        public bool TryGetGlobalProcedure(Node node, string name, ref IProcedure procedure) { return GetLibraries(node).TryGetProcedure(name, ref procedure); }
        public string[] GetGlobalProcedureNames(Node node) { return GetLibraries(node).GetProcedureNames(); }
        public IProcedure GetLibraryProcedure(Node node, string name, string libraryName) { return GetLibraries(node).GetProcedure(name, libraryName); }
        public bool TryGetLibraryProcedure(Node node, string name, string libraryName, ref IProcedure procedure) { return GetLibraries(node).TryGetProcedure(name, libraryName, ref procedure); }
        public string[] GetLibraryProcedureNames(Node node, string libraryName) { return GetLibraries(node).GetProcedureNames(libraryName); }

        private ProcedureLibraries GetLibraries(Node node)
        {
            ProcedureLibraries libraries;
            if (!_libraries.TryGetValue(node, out libraries))
            {
                libraries = new ProcedureLibraries();
                _libraries[node] = libraries;
            }
            return libraries;
        }

        public TBuilder GetBuilder<TBuilder>(IProcedure procedure) { return (TBuilder)GetBuilder(typeof(TBuilder), procedure); }

        public object GetBuilder(Type builderType, IProcedure procedure)
        {
            object builder = DispatchProxy.Create(builderType, typeof(ProcedureBuilder));
            ((ProcedureBuilder)builder).Procedure = procedure;
            return builder;
        }

        public IExecutionReceipt[] ExecutionReceipts
        {
            get { lock (_receipts) { return _receipts.ToArray(); } }
        }

        public uint GetRdpiServerHandleForSubmittedJob(ushort jobId) { return 0; }

        public IExecutionReceipt Submit(IJob job, List<Node> defaultDevices, ExecutionOptions options, object[] mainProcedureParameterValues)
        {
            ExecutionReceipt receipt;
            lock (_receipts)
            {
                receipt = new ExecutionReceipt((ushort)(_receipts.Count + 1), job, defaultDevices,
                    options != null ? options.Copy() : new ExecutionOptions(), mainProcedureParameterValues);
                _receipts.Add(receipt);
                if (_locked && !receipt.Options.PriorityExecute)
                {
                    _waiting.Add(receipt);
                    return receipt;
                }
            }
            receipt.Run();
            return receipt;
        }

        public void Lock()
        {
            lock (_receipts) { _locked = true; }
        }

        public void UnLock()
        {
            List<ExecutionReceipt> waiting;
            lock (_receipts)
            {
                _locked = false;
                waiting = new List<ExecutionReceipt>(_waiting);
                _waiting.Clear();
            }
            foreach (ExecutionReceipt receipt in waiting)
            {
                receipt.Run();
            }
        }

        public IExecutionReceipt PriorityExecute(IJob job, List<Node> defaultDevices, ExecutionOptions options, params object[] mainProcedureParameterValues)
        {
            ExecutionOptions priority = options != null ? options.Copy() : new ExecutionOptions();
            priority.PriorityExecute = true;
            return Submit(job, defaultDevices, priority, mainProcedureParameterValues);
        }
    }

    public class ProcedureLibraries : IProcedureLibraries
    {
        private readonly Dictionary<string, IProcedure> _global = new Dictionary<string, IProcedure>();
        private readonly Dictionary<string, Dictionary<string, IProcedure>> _libraries = new Dictionary<string, Dictionary<string, IProcedure>>();

        public void Register(IProcedure procedure, string libraryName)
        {
            if (libraryName != null && !_libraries.ContainsKey(libraryName))
            {
                _libraries[libraryName] = new Dictionary<string, IProcedure>();
            }
            Library(libraryName)[procedure.Name] = procedure;
        }

        private Dictionary<string, IProcedure> Library(string libraryName)
        {
            if (libraryName == null)
            {
                return _global;
            }
            Dictionary<string, IProcedure> library;
            return _libraries.TryGetValue(libraryName, out library) ? library : new Dictionary<string, IProcedure>();
        }

        public IProcedure GetProcedure(string name) { return GetProcedure(name, null); }
        public bool TryGetProcedure(string name, ref IProcedure procedure) { return TryGetProcedure(name, null, ref procedure); }
        public string[] GetProcedureNames() { return GetProcedureNames(null); }
        public IProcedure GetProcedure(string name, string libraryName) { return Library(libraryName)[name]; }
        public string[] GetProcedureNames(string libraryName) { return Library(libraryName).Keys.ToArray(); }
        public string[] GetLibraryNames() { return _libraries.Keys.ToArray(); }

        public bool TryGetProcedure(string name, string libraryName, ref IProcedure procedure)
        {
            IProcedure found;
            if (!Library(libraryName).TryGetValue(name, out found))
            {
                return false;
            }
            procedure = found;
            return true;
        }
    }

    public class ProcedureBuilder : DispatchProxy
    {
        internal IProcedure Procedure;

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            IParameter[] parameters = targetMethod.GetParameters().Select(p => (IParameter)new ParameterString(p.Name)).ToArray();
            Procedure.AddCall(new Procedure(targetMethod.Name, parameters), args);
            return null;
        }
    }

    public class Job : IJob
    {
        private readonly IJobSubmitter _submitter;

        public Job(IJobSubmitter submitter, string name, IProcedure main)
        {
            _submitter = submitter;
            Name = name;
            Main = main;
        }

        public string Name { get; set; }
        public IProcedure Main { get; set; }
        public string Tag { get; set; }

        public override string ToString() { return Name; }
        public IExecutionReceipt Execute(Node defaultDevice) { return Execute(new List<Node> { defaultDevice }, null, new object[0]); }
        public IExecutionReceipt Execute(Node defaultDevice, params object[] mainProcedureParameterValues) { return Execute(new List<Node> { defaultDevice }, null, mainProcedureParameterValues); }
        public IExecutionReceipt Execute(List<Node> defaultDevices) { return Execute(defaultDevices, null, new object[0]); }
        public IExecutionReceipt Execute(List<Node> defaultDevices, params object[] mainProcedureParameterValues) { return Execute(defaultDevices, null, mainProcedureParameterValues); }
        public IExecutionReceipt Execute(Node defaultDevice, ExecutionOptions options) { return Execute(new List<Node> { defaultDevice }, options, new object[0]); }
        public IExecutionReceipt Execute(Node defaultDevice, ExecutionOptions options, params object[] mainProcedureParameterValues) { return Execute(new List<Node> { defaultDevice }, options, mainProcedureParameterValues); }
        public IExecutionReceipt Execute(List<Node> defaultDevices, ExecutionOptions options) { return Execute(defaultDevices, options, new object[0]); }
        public IExecutionReceipt Execute(List<Node> defaultDevices, ExecutionOptions options, params object[] mainProcedureParameterValues) { return _submitter.Submit(this, defaultDevices, options, mainProcedureParameterValues); }
        public void Dispose() { }
    }

    public class Procedure : IProcedure
    {
        private readonly IParameter[] _parameters;
        private readonly List<KeyValuePair<IProcedure, object[]>> _calls = new List<KeyValuePair<IProcedure, object[]>>();

        public Procedure(string name, IParameter[] parameters)
        {
            Name = name;
            _parameters = parameters;
        }

        public string Name { get; set; }
        public IParameter[] Parameters { get { return _parameters; } }
        internal List<KeyValuePair<IProcedure, object[]>> Calls { get { return _calls; } }

        public IParameter GetParameter(string name) { return _parameters.FirstOrDefault(p => p.Name == name); }
        public bool ContainsParameter(string name) { return GetParameter(name) != null; }
        public void AddCall(IProcedure procedure) { AddCall(procedure, new object[0]); }
        public void AddCall(IProcedure procedure, params object[] parameterValues) { _calls.Add(new KeyValuePair<IProcedure, object[]>(procedure, parameterValues)); }
        public void Dispose() { }
    }

    public class ExecutionReceipt : IExecutionReceipt
    {
        private readonly object _sync = new object();
        private readonly ManualResetEventSlim _done = new ManualResetEventSlim();
        private readonly IJob _job;
        private readonly List<Node> _devices;
        private readonly object[] _values;
        private readonly ExecutionInfo _info = new ExecutionInfo();
        private readonly TreeNav _data = new TreeNav("Data");
        private readonly ushort _rdpiJobId;
        private EExecutionStatus _status = EExecutionStatus.Pending;
        private Exception _exception;

        public ExecutionReceipt(ushort rdpiJobId, IJob job, List<Node> devices, ExecutionOptions options, object[] values)
        {
            _rdpiJobId = rdpiJobId;
            _job = job;
            _devices = devices;
            Options = options;
            _values = values;
            _info.JobName = job.Name;
            _info.Tag = job.Tag;
            _info.PendingTickCount = Environment.TickCount;
        }

        internal ExecutionOptions Options { get; private set; }
        public EExecutionStatus Status { get { return _status; } }
        public Exception ExecutionException { get { return _exception; } }
        public ushort RdpiJobId { get { return _rdpiJobId; } }
        public ExecutionInfo ExecutionInfo { get { return _info; } }
        public IStateNav GetData() { return _data; }
        public TreeNav GetDataTree() { return _data; }
        public IDataStream GetDataStream(string name) { return null; }
        public IExecutionReceipt WaitCompletion() { _done.Wait(); return this; }
        public bool WaitCompletion(int millisecondsTimeout) { return _done.Wait(millisecondsTimeout); }
        public void CancelJob() { CancelJob(ECancelOption.Default); }
        public void CancelJobAsync() { CancelJob(ECancelOption.Default); }
        public void CancelJobAsync(ECancelOption option) { CancelJob(option); }
        public void Dispose() { }

        public void CancelJob(ECancelOption option)
        {
            lock (_sync)
            {
                if (_status == EExecutionStatus.Pending)
                {
                    _status = EExecutionStatus.Cancelled;
                    _done.Set();
                }
            }
        }

        internal void Run()
        {
            lock (_sync)
            {
                if (_status != EExecutionStatus.Pending)
                {
                    return;
                }
                _status = EExecutionStatus.InProgress;
            }
            _info.InProgressTickCount = Environment.TickCount;
            _info.PendingTime = _info.InProgressTickCount - _info.PendingTickCount;
            _info.ExecutionStartedTime = DateTime.Now;
            try
            {
                foreach (Node device in _devices)
                {
                    Run(_job.Main, _values, _data.AddChild(device.Name));
                }
                _status = EExecutionStatus.Completed;
            }
            catch (Exception e)
            {
                _exception = e;
                _status = EExecutionStatus.Error;
            }
            _info.InProgressTime = Environment.TickCount - _info.InProgressTickCount;
            _done.Set();
        }

        private void Run(IProcedure procedure, object[] values, TreeNav parent)
        {
            TreeNav node = parent.AddChild(procedure.Name);
            List<KeyValuePair<IProcedure, object[]>> calls = ((Procedure)procedure).Calls;
            _info.ProcedureCount++;
            if (Options.ExecuteImmediate && calls.Count == 0)
            {
                _info.ImmediateOperationCount++;
            }

            IParameter[] parameters = procedure.Parameters;
            for (int i = 0; i < parameters.Length; i++)
            {
                object value = i < values.Length && values[i] != null ? values[i] : parameters[i].DefaultValueExpressionString;
                if (value == null)
                {
                    throw new ArgumentException(string.Format("Parameter '{0}' of procedure '{1}' has no value", parameters[i].Name, procedure.Name), parameters[i].Name);
                }
                node.SetAttribute(parameters[i].Name, value);
            }

            foreach (KeyValuePair<IProcedure, object[]> call in calls)
            {
                Run(call.Key, call.Value, node);
            }
        }
    }
}
