namespace Evrenia.FrameworkDAL
{
    /// <summary>
    /// The database a login works against, as LoginDTO.DatabaseType holds it.
    /// </summary>
    public enum DataBaseType
    {
        MSSQL = 0,
        ORACLE = 1,
        PostgreSQL = 2,
        MySql = 3
    }
}
