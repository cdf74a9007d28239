namespace Evrenia.FrameworkDAL.DTO.BIZTransactionClass
{
    /// <summary>
    /// The business transaction class of a row (MBIZTRANSACTIONCLASS.BIZTRANSACTIONCLASSID).
    /// </summary>
    public class BIZTransactionClassDTO
    {
        public int BIZTransactionClassId { get; set; }
    }
}
