/*
 * Names the LoginDTO.DatabaseType numbers; SQLDatabase is another name for MSSql, so both are 0.
 */
namespace Evrenia.FrameworkDAL.Constant
{
    /// <summary>LoginDTO.DatabaseType values.</summary>
    public static class DatabaseTypeConstant
    {
        public const int MSSql = 0;
        public const int Oracle = 1;
        public const int PostgreSQL = 2;
        public const int SQLDatabase = MSSql;
    }
}
