/*
 * Declares procedure lookup by name, with or without a library name, as Get calls, Try calls that
 * fill a ref, and name listings.
 */
using Intel.DAL.Common.IState;

namespace Intel.DAL.Services.Job
{
    public interface IProcedureLibraries
    {
        IProcedure GetProcedure(string name);
        bool TryGetProcedure(string name, ref IProcedure procedure);
        string[] GetProcedureNames();

        IProcedure GetProcedure(string name, string libraryName);
        bool TryGetProcedure(string name, string libraryName, ref IProcedure procedure);
        string[] GetProcedureNames(string libraryName);

        string[] GetLibraryNames();
    }
}
