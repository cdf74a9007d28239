/*
 * Holds the query text that finds the highest final reading recorded for one machine.
 */
namespace TalraVia.Query.MM
{
    public class WeavingProductionQueryBuilder
    {
        /// <summary>
        /// MAX returns null, not 0, when the machine has no detail rows.
        /// </summary>
        public const string GET_READING_FROM_WEAVINGPRODUCTION = "Select \r\n             MAX(weavingproductiondetail.FinalReading) as FinalReading \r\n       from \r\n       WeavingProductionDetail weavingproductiondetail \r\n       where \r\n          weavingproductiondetail.Machine.Id=:machineid\r\n";
    }
}
