/*
 * Declares a partial class whose shown code holds only an empty parameterless constructor.
 */
namespace TalraVia.Query.MM
{
    public partial class StockLedgerQueryBuilder
    {
        public StockLedgerQueryBuilder()
        {
        }

    }
}
