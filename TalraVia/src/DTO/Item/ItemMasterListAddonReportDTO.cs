/*
 * Defines two flat record types. The first carries one item's master data: category, sub-category,
 * group, price category, material account, unit code, duty tariff and duty table codes and names,
 * and a case count, together with a single code/value pair held as text. The second carries only a
 * code/value pair, with the value held as a double. Neither type refers to the other or checks its
 * contents.
 */
namespace TalraVia.DTO.Item
{
    public class ItemMasterListAddonReportDTO
    {
        private int itemid;
        private string itemcode;
        private string itemname;
        private string itemcategorycode;
        private string itemcategoryname;
        private string itemsubcategorycode;
        private string itemsubcategoryname;
        private string itemgroupcode;
        private string itemgroupname;
        private string pricecategorycode;
        private string pricecategoryname;
        private string materialaccountcode;
        private string materialaccountname;
        private string uomcode;
        private string dutytariffcode;
        private string dutytariffname;
        private string dutytablecode;
        private string dutytablename;
        /// <summary>
        /// CaseCount is decimal, so a fractional count such as 12.5 is held exactly.
        /// </summary>
        private decimal casecount;
        /// <summary>
        /// Each object holds one FieldCode/FieldValue pair, so several add-on fields for the same
        /// item need several objects that repeat the item columns.
        /// </summary>
        private string fieldcode;
        private string fieldvalue;

        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public string ItemCategoryCode { get => itemcategorycode; set => itemcategorycode = value; }
        public string ItemCategoryName { get => itemcategoryname; set => itemcategoryname = value; }
        public string ItemSubCategoryCode { get => itemsubcategorycode; set => itemsubcategorycode = value; }
        public string ItemSubCategoryName { get => itemsubcategoryname; set => itemsubcategoryname = value; }
        public string ItemGroupCode { get => itemgroupcode; set => itemgroupcode = value; }
        public string ItemGroupName { get => itemgroupname; set => itemgroupname = value; }
        public string PriceCategoryCode { get => pricecategorycode; set => pricecategorycode = value; }
        public string PriceCategoryName { get => pricecategoryname; set => pricecategoryname = value; }
        public string MaterialAccountCode { get => materialaccountcode; set => materialaccountcode = value; }
        public string MaterialAccountName { get => materialaccountname; set => materialaccountname = value; }
        public string UomCode { get => uomcode; set => uomcode = value; }
        public string DutyTariffCode { get => dutytariffcode; set => dutytariffcode = value; }
        public string DutyTariffName { get => dutytariffname; set => dutytariffname = value; }
        public string DutyTableCode { get => dutytablecode; set => dutytablecode = value; }
        public string DutyTableName { get => dutytablename; set => dutytablename = value; }
        public decimal CaseCount { get => casecount; set => casecount = value; }
        public string FieldCode { get => fieldcode; set => fieldcode = value; }
        public string FieldValue { get => fieldvalue; set => fieldvalue = value; }
    }

    /// <summary>
    /// Has the same pair shape as above, but FieldValue is a double. Text values cannot be stored
    /// in it, and an unassigned value reads 0.
    /// </summary>
    public class ItemMasterListDetailAddonReportDTO
    {
        private string fieldcode;
        private double fieldvalue;

        public string FieldCode { get => fieldcode; set => fieldcode = value; }
        public double FieldValue { get => fieldvalue; set => fieldvalue = value; }
    }
}
