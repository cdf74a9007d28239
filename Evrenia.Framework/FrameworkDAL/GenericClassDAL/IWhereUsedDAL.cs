using System;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.FrameworkDAL.GenericClassDAL
{
    /// <summary>
    /// Checks, before a master row is deleted, that no other table still refers to it.
    /// </summary>
    public interface IWhereUsedDAL
    {
        /// <summary>
        /// Throws MethodNotAllowedException when a table other than the Poco's own (and other
        /// than ExcludedTables, a list of quoted table names: "'a','b'") has a row whose column
        /// of the Poco's key name holds Id.
        /// </summary>
        void WhereUsed(int Id, Type PocoType, LoginDTO LoginDTO, string ExcludedTables = "");
    }
}
