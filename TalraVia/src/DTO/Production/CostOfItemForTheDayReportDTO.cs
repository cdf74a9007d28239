/*
 * Carries one row of a cost-of-item-for-the-day report with two sides. The header side holds a
 * document id, number and date, the item, a reference number, actual and transaction quantities,
 * two unit codes, a total issue value, a total material cost and a production quantity. The issue
 * side holds an issue document id and number, an issue serial number, the issued item, and an
 * issue quantity, cost and value. Each side also has its own category code and name. Every
 * property reads or writes its own private field with no checks or calculations.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Production
{
    /// <summary>
    /// As a class, rows are shared by reference, so a property set through one reference is seen by
    /// every holder of that row. It derives from ReportPaginationDTO, so each row also carries that
    /// base type's members.
    /// </summary>
    public class CostOfItemForTheDayReportDTO : ReportPaginationDTO
    {
        private int slno;
        private int documentid;
        private string documentnumber;
        /// <summary>
        /// DateTime is a value type, so an unset DocumentDate reads as DateTime.MinValue, never
        /// null.
        /// </summary>
        private System.DateTime documentdate;
        private string itemcode;
        private string itemname;
        private string referencenumber;
        private decimal actualquantity;
        private decimal transactionquantity;
        private string uomcode;
        private string headeruomcode;
        private decimal totalissuevalue;
        private decimal totalmaterialcost;
        private int issueslno;
        private int isuuedocumentid;
        private string issuedocumentnumber;
        private string issueitemcode;
        private string issueitemname;
        private decimal issuequantity;
        /// <summary>
        /// IssueValue is stored, not derived. With IssueQuantity 4 and IssueCost 2.5, IssueValue
        /// still reads 0 until it is assigned. TotalIssueValue is likewise independent of the issue
        /// fields.
        /// </summary>
        private decimal issuecost;
        private decimal issuevalue;
        private decimal productionqty;
        private string itemcategorycode;
        private string itemcategoryname;
        private string issuecategorycode;
        private string issuecategoryname;
        public int DocumentId { get => documentid; set => documentid = value; }
        public string DocumentNumber { get => documentnumber; set => documentnumber = value; }
        public System.DateTime DocumentDate { get => documentdate; set => documentdate = value; }
        public int SlNo { get => slno; set => slno = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public string ReferenceNumber { get => referencenumber; set => referencenumber = value; }
        public decimal ActualQuantity { get => actualquantity; set => actualquantity = value; }
        public string UomCode { get => uomcode; set => uomcode = value; }
        public string HeaderUomCode { get => headeruomcode; set => headeruomcode = value; }
        public decimal TransactionQuantity { get => transactionquantity; set => transactionquantity = value; }
        public decimal TotalIssueValue { get => totalissuevalue; set => totalissuevalue = value; }
        public decimal TotalMaterialCost { get => totalmaterialcost; set => totalmaterialcost = value; }
        public int IsuueDocumentid { get => isuuedocumentid; set => isuuedocumentid = value; }
        public string IssueDocumentNumber { get => issuedocumentnumber; set => issuedocumentnumber = value; }
        public int IssueSlNo { get => issueslno; set => issueslno = value; }
        public string IssueItemCode { get => issueitemcode; set => issueitemcode = value; }
        public string IssueItemName { get => issueitemname; set => issueitemname = value; }
        public decimal IssueQuantity { get => issuequantity; set => issuequantity = value; }
        public decimal IssueCost { get => issuecost; set => issuecost = value; }
        public decimal IssueValue { get => issuevalue; set => issuevalue = value; }
        public decimal ProductionQty { get => productionqty; set => productionqty = value; }
        public string ItemCategoryCode { get => itemcategorycode; set => itemcategorycode = value; }
        public string ItemCategoryName { get => itemcategoryname; set => itemcategoryname = value; }
        public string IssueCategoryCode { get => issuecategorycode; set => issuecategorycode = value; }
        public string IssueCategoryName { get => issuecategoryname; set => issuecategoryname = value; }
    }
}
