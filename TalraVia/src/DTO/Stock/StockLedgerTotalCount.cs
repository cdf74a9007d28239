/*
 * Carries one long record count, which reads 0 until a caller sets it.
 */
namespace TalraVia.DTO.Stock
{
    public class StockLedgerTotalCount
    {
        private long numberofrecords;

        public long NumberOfRecords
        {
            get { return numberofrecords; }
            set { numberofrecords = value; }
        }

    }
}
