/*
 * Plain public fields with no logic; strings start null and ids at 0.
 */
namespace TalraVia.Criteria
{
    public class ItemGroupStockCriteria
    {
        public int ItemGroupId;
        public string ItemGroupCode;
        public string ItemGroupName;
        public int ItemParentGroupId;
    }
}
