/*
 * Holds query text for excise registers: detail records of one register for an organization unit
 * and period, the highest entry number used on a register page in a period, and a register id/name
 * list.
 */
using System.Linq;



namespace TalraVia.Query.MM
{
    // Purpose              : To manage the transaction related logic of ExciseRegister. 

    public class ExciseRegisterQueryBuilder
    {

        public const string GET_EXCISEDETAIL_EXCISEREGISTER = @" select
                excisedetail 
                from 
                ExciseDetail excisedetail 
                where 1=1 " +
                  @" and excisedetail.ExciseRegister.Id=:exciseregisterid" +
                   @" and excisedetail.OU.Id=:ouid" +
                  @" and excisedetail.Period.Id=:periodid 
";


        /// <summary>
        /// MAX over no matching rows returns one row with a NULL EntryNo, not zero.
        /// </summary>
        public const string GETMAX_OF_ENTRYNUMBER = @"SELECT MAX(MMDETAIL.EXCISEREGISTERLASTNO) AS EntryNo FROM TMMDETAIL MMDETAIL,TMMHEAD MMHEAD 
            WHERE MMHEAD.DOCUMENTID=MMDETAIL.DOCUMENTID 
            and MMHEAD.PERIODID=:periodid
            AND MMDETAIL.EXCISEREGISTERPAGENO=:pageno
";


        /// <summary>
        /// The inner join leaves out registers without detail rows and repeats a register once per
        /// detail row.
        /// </summary>
        public const string GET_SELECT_LIST_EXCISEREGISTER = @"select
            exc.EXCISEREGISTERID as  Id,
            exc.EXCISEREGISTERNAME as  Name 
            from
            MEXCISEREGISTER exc,
            MEXCISEREGISTERDETAIL excdet
            where
            exc.EXCISEREGISTERID=excdet.EXCISEREGISTERID 
";


    }
}
