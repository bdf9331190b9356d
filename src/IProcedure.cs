/*
 * Declares a parameter description (name, type and default expression text) and the procedure
 * interface. A procedure lists its parameters and can have calls to other procedures added, with
 * or without argument values.
 */
using System;
using Intel.DAL.Common.DataTree;
using Intel.DAL.Common.IState;
using Intel.DAL.Services.TargetTopology;

namespace Intel.DAL.Services.Job
{
    public interface IParameter 
    {
        string Name { get; }
        Type Type { get; }
        string DefaultValueExpressionString { get; }
    }

    public interface IProcedure : System.IDisposable
    {
        string Name { get; set; }
        IParameter[] Parameters { get; }

        IParameter GetParameter(string name);
        bool ContainsParameter(string name);
        void AddCall(IProcedure procedure);
        void AddCall(IProcedure procedure, params object[] parameterValues);
    }
}
