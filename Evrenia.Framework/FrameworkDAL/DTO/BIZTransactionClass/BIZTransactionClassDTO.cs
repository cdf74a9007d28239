namespace Evrenia.FrameworkDAL.DTO.BIZTransactionClass
{
    /// <summary>
    /// Settings of a business transaction class (MBIZTRANSACTIONCLASS) as list rows carry them.
    /// </summary>
    public class BIZTransactionClassDTO
    {
        public int BIZTransactionClassId { get; set; }
        /// <summary>MBIZTRANSACTIONCLASS.STOCKVALUEAFFECTING: 1 where the class changes the stock value.</summary>
        public byte BIZTransactionClassStockValueAffecting { get; set; }
    }
}
