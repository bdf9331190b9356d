using Intel.DAL.Common.DataTree;
using Intel.DAL.Common.IState;
using Intel.DAL.Services.TargetTopology;

namespace Intel.DAL.Services.Job
{
    /// <summary>
    /// Groups job and procedure creation, procedure compilation, global and library procedure
    /// lookup, builder generation and receipt access.
    /// </summary>
    public interface IJobService
    {
        /// <summary>
        /// IJob exposes Name and Main as settable properties, so a job made with fewer arguments
        /// can be completed later.
        /// </summary>
        IJob CreateJob();
        IJob CreateJob(string jobName);
        IJob CreateJob(IProcedure entryProcedure);
        IJob CreateJob( string jobName, IProcedure entryProcedure );
        /// <summary>
        /// IProcedure.Name is settable, so an unnamed procedure can be named after creation.
        /// </summary>
        IProcedure CreateProcedure();
        IProcedure CreateProcedure(string procedureName);
        /// <summary>
        /// A bare null argument matches both this overload and CreateProcedure(string), so the call
        /// is ambiguous. Cast it to pick one.
        /// </summary>
        IProcedure CreateProcedure(params IParameter[] formalParameterList);
        IProcedure CreateProcedure(string procedureName, params IParameter[] formalParameterList);
       
        /// <summary>
        /// Create a Procedure from a Procedure Definition. The root node should be a node named 'Procedure' and
		/// an attribute named 'Name'.
        /// </summary>
        IProcedure CompileProcedureDefinition(IStateNav procedureRoot);

        /// <summary>
		/// Same as CompileProcedureDefinition but using a TreeNav rather than a StateNav.
		/// </summary>
		IProcedure CompileProcedureDef(TreeNav procedureRoot);

        /// <summary>
        /// Take a root node which contains user defined pme operations and compile
        /// the characteristics of the input node into a set of embeded operations and a procedure that uses these embeded operations.
        /// </summary>
        IProcedure CompileProcedureDefinition(IStateNav procedureRoot, Node node);

        /// <summary>
        /// Same as CompileDefinition but accepting a TreeNav instead of a StateNav
        /// </summary>
        IProcedure CompileProcedureDef(TreeNav procedureRoot, Node node);

		/// <summary>
        /// Get a procedure pme operation of type Global with given Name
        /// </summary>
        IProcedure GetGlobalProcedure(Node node, string name);

        /// <summary>
        /// Because procedure is ref, the caller must assign it before the call. The bool reports
        /// whether a procedure was found.
        /// </summary>
        bool TryGetGlobalProcedure(Node node, string name, ref IProcedure procedure);

        /// <summary>
        /// Return the names of all procedure operations of type Global.
        /// </summary>
        string[] GetGlobalProcedureNames(Node node);

        /// <summary>
        /// Get a procedure operation from a library registered on the service
        /// </summary>
        /// <param name="name">The name of the procedure</param>
        IProcedure GetLibraryProcedure(Node node, string name, string libraryName);

        /// <summary>
        /// Same ref rule as TryGetGlobalProcedure, and the lookup is also narrowed by libraryName.
        /// </summary>
        bool TryGetLibraryProcedure(Node node, string name, string libraryName, ref IProcedure procedure);

        string[] GetLibraryProcedureNames(Node node, string libraryName);

        /// <summary>
        /// Outputs the generated builder for a procedure at runtime
        /// </summary>
        TBuilder GetBuilder<TBuilder>(IProcedure procedure);

        /// <summary>
        /// Outputs the generated builder for a procedure at runtime
        /// </summary>
        object GetBuilder(System.Type builderType, IProcedure procedure);

        /// <summary>
        /// Returns all execution receipts (in execution, error and completed) pertaining to this service
        /// </summary>
        IExecutionReceipt[] ExecutionReceipts { get; }

        /// <summary>
        /// Gets the rdpi server handle, only if the job is written back
        /// </summary>
        /// <returns>> 0 on success</returns>
        uint GetRdpiServerHandleForSubmittedJob(ushort jobId);

    }
}
