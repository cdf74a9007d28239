using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.FrameworkBLL.TableLock
{
    /// <summary>
    /// Locks on tables that a long job works on, one TTABLELOCK row a lock.
    /// </summary>
    public interface ITableLockFrameBLL
    {
        /// <summary>The locks standing on the table, as a JSON list of TableLockDTO.</summary>
        string GetListOfLockedTable(LoginDTO LoginDTO, string TableName);
        /// <summary>Takes a lock on the table for the login's user and unit.</summary>
        void LockTable(LoginDTO LoginDTO, string TableName);
        /// <summary>Releases the locks on the table.</summary>
        void ReleaseTable(LoginDTO LoginDTO, string TableName);
    }
}
