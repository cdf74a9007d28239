/*
 * Returns the highest process code among the most recently created processes, skipping id -1.
 */
namespace TalraVia.Query.MM
{
    public class ProcessQueryBuilder
    {
        #region GetMaxProcessCode
        public const string GET_LAST_PROCESS_CODE
         = @"SELECT Max(processcode)
            FROM mprocess a,
                   (SELECT Max(createdon) CREATEDON
                    FROM mprocess
                    WHERE processid<>- 1) sub
            WHERE  1 = 1
                   AND a.createdon = sub.createdon
                   AND a.processid<>- 1  ";
        #endregion
    }
}
