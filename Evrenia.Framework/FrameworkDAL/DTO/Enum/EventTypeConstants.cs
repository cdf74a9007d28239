namespace Evrenia.FrameworkDAL.DTO.Enum
{
    /// <summary>The kind of an event that is logged or mailed.</summary>
    public enum EventType
    {
        Information = 0,
        Warning = 1,
        Error = 2,
        IMPORT = 3
    }

    /// <summary>The module an event belongs to.</summary>
    public class EventTypeConstants
    {
        public enum EventTypeConstant
        {
            MMHead = 1
        }
    }

    /// <summary>The lock (MLOCK.LOCKID) whose validations a bulk import checks.</summary>
    public class LockConstant
    {
        public enum LockConstants
        {
            BULKPRODUCTIONIMPORTLOCKVALIDATION = 1,
            BULKPRICELISTOUGROUPIMPORTLOCKVALIDATION = 2,
            BULKPRICELISTIMPORTLOCKVALIDATION = 3
        }
    }

    /// <summary>LoginDTO.DatabaseType values.</summary>
    public class DatabaseTypeEnum
    {
        public const int MSSql = 0;
        public const int Oracle = 1;
        public const int PostgreSQL = 2;

        public enum DatabaseTypes
        {
            MSSql = 0,
            Oracle = 1,
            PostgreSQL = 2,
            SQLDatabase = MSSql, MSSQL = MSSql, ORACLE = Oracle, POSTGRES = PostgreSQL,
            /// <summary>Named by callers; no LoginDTO carries it (chosen value).</summary>
            MYSQL = 3
        }
    }
}
