namespace Evrenia.CostingDAL.DTO.Costing
{
    /// <summary>
    /// A costing (TCOSTING) as far as a chain of costings is followed back: the costing it was made from.
    /// </summary>
    public class CostingDTO
    {
        int costingid;
        public int CostingId
        {
            get { return costingid; }
            set { costingid = value; }
        }

        int previouscostingid;
        public int PreviousCostingId
        {
            get { return previouscostingid; }
            set { previouscostingid = value; }
        }
    }
}
