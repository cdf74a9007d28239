/*
 * Holds one row of a duty tariff report that pairs a sales document line with a second document
 * line. Each line carries its own quantity, assessable value and duty, additional duty, service
 * tax, CESS and HECESS figures. The class extends ReportPaginationDTO, so a row also carries
 * whatever paging state that base type defines. Every property reads or writes a private field
 * directly, with no checks and no derived values, so the code that fills the object decides all
 * its contents and consistency.
 */
using System;
using System.ComponentModel.DataAnnotations;

using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.DutyTariff
{
    public class AsSuchAvailedDocumentDTO : ReportPaginationDTO
    {
        /// <summary>
        /// The constructor sets nothing, so every field keeps its language default: ints and
        /// decimals are 0, strings are null, and DateTime fields are DateTime.MinValue. An unset
        /// date therefore cannot be told apart from a real one unless readers test for MinValue.
        /// </summary>
        public AsSuchAvailedDocumentDTO()
        { }

        #region variables
        /// <summary>
        /// Fields prefixed with sales describe the sales document line, while the unprefixed block
        /// starting at documentid describes the second document line of the pair.
        /// </summary>
        private int salesdocumentid;
        private DateTime salesdocumentdate;
        private string salesdocumentnumber;

        private int salesaccountid;
        private string salesaccountcode;
        private string salesaccountname;

        private int salesslno;
        private int salesitemid;
        private string salesitemcode;
        private string salesitemname;
        private int salesdutytariffid;
        private string salesdutytariffcode;
        private decimal salesquantity;
        /// <summary>
        /// Percentage and amount are stored separately, and nothing here derives one from the
        /// other. For example, an assessable value of 1000 at a duty percentage of 10 gives an
        /// amount of 100 only if the filling code writes 100 itself, so a caller that changes one
        /// value must update the other.
        /// </summary>
        private decimal salesassesablevalue;
        private decimal salesdutypercentage;
        private decimal salesdutyamount;
        private decimal salesaddldutypercentage;
        private decimal salesaddldutyamount;
        private decimal salesservicetaxpercentage;
        private decimal salesservicetaxamount;

        /// <summary>
        /// The CESS and HECESS pairs follow the same rule, with no computed link between each
        /// percentage and its amount.
        /// </summary>
        private decimal salesCESSpercentage;
        private decimal salesCESSamount;
        private decimal salesHECESSpercentage;
        private decimal salesHECESSdutyamount;

        /// <summary>
        /// Unlike the sales block, this block has no item or duty tariff fields. Instead it adds
        /// reference, party branch and duty-paid bill details.
        /// </summary>
        private int documentid;
        private DateTime documentdate;
        private string documentnumber;
        private int accountid;
        private string accountcode;
        private string accountname;
        private int slno;
        /// <summary>
        /// The reference number and date exist only on this side of the pair, with no sales
        /// counterpart.
        /// </summary>
        private string referencenumber;
        private DateTime referencedate;
        private int partybranchId;
        private string partybranchcode;
        private string partybranchname;
        /// <summary>
        /// The duty-paid bill number and date likewise exist only for the second document line.
        /// </summary>
        private string dutypaidbillnumber;
        private DateTime dutypaidbilldate;
        private decimal quantity;
        private decimal assesablevalue;
        private decimal dutypercentage;
        private decimal dutyamount;
        private decimal addldutypercentage;
        private decimal addldutyamount;
        private decimal servicetaxpercentage;
        private decimal servicetaxamount;
        /// <summary>
        /// These field names differ from the CESSPercentage and CESSAmount properties only in
        /// letter case, which C# treats as distinct names. Renaming either one carelessly can leave
        /// a property returning itself instead of its field.
        /// </summary>
        private decimal CESSpercentage;
        private decimal CESSamount;
        private decimal HECESSpercentage;
        private decimal HECESSdutyamount;
        #endregion
        #region Properties
        /// <summary>
        /// Each property passes values straight through to its field. Negative quantities, null
        /// strings and mismatched totals are stored exactly as given.
        /// </summary>
        public int SalesDocumentId { get { return salesdocumentid; } set { salesdocumentid = value; } }
        public DateTime SalesDocumentDate { get { return salesdocumentdate; } set { salesdocumentdate = value; } }
        public string SalesDocumentNumber { get { return salesdocumentnumber; } set { salesdocumentnumber = value; } }
        public int SalesAccountId { get { return salesaccountid; } set { salesaccountid = value; } }
        public string SalesAccountCode { get { return salesaccountcode; } set { salesaccountcode = value; } }
        public string SalesAccountName { get { return salesaccountname; } set { salesaccountname = value; } }
        public int SalesSlNo { get { return salesslno; } set { salesslno = value; } }
        public int SalesItemId { get { return salesitemid; } set { salesitemid = value; } }
        public string SalesItemCode { get { return salesitemcode; } set { salesitemcode = value; } }
        public string SalesItemName { get { return salesitemname; } set { salesitemname = value; } }
        public int SalesDutyTariffId { get { return salesdutytariffid; } set { salesdutytariffid = value; } }
        public string SalesDutyTariffCode { get { return salesdutytariffcode; } set { salesdutytariffcode = value; } }
        public decimal SalesQuantity { get { return salesquantity; } set { salesquantity = value; } }
        public decimal SalesAssesableValue { get { return salesassesablevalue; } set { salesassesablevalue = value; } }
        public decimal SalesDutyPercentage { get { return salesdutypercentage; } set { salesdutypercentage = value; } }
        public decimal SalesDutyAmount { get { return salesdutyamount; } set { salesdutyamount = value; } }
        public decimal SalesAddlDutyPercentage { get { return salesaddldutypercentage; } set { salesaddldutypercentage = value; } }
        public decimal SalesAddlDutyAmount { get { return salesaddldutyamount; } set { salesaddldutyamount = value; } }
        public decimal SalesServiceTaxPercentage { get { return salesservicetaxpercentage; } set { salesservicetaxpercentage = value; } }
        public decimal SalesServiceTaxAmount { get { return salesservicetaxamount; } set { salesservicetaxamount = value; } }
        public decimal SalesCESSPercentage { get { return salesCESSpercentage; } set { salesCESSpercentage = value; } }
        public decimal SalesCESSAmount { get { return salesCESSamount; } set { salesCESSamount = value; } }
        public decimal SalesHECESSPercentage { get { return salesHECESSpercentage; } set { salesHECESSpercentage = value; } }
        public decimal SalesHECESSDutyAmount { get { return salesHECESSdutyamount; } set { salesHECESSdutyamount = value; } }
        public int DocumentId { get { return documentid; } set { documentid = value; } }
        public DateTime DocumentDate { get { return documentdate; } set { documentdate = value; } }
        public string DocumentNumber { get { return documentnumber; } set { documentnumber = value; } }
        public int AccountId { get { return accountid; } set { accountid = value; } }
        public string AccountCode { get { return accountcode; } set { accountcode = value; } }
        public string AccountName { get { return accountname; } set { accountname = value; } }
        public int SlNo { get { return slno; } set { slno = value; } }
        public string ReferenceNumber { get { return referencenumber; } set { referencenumber = value; } }
        public DateTime ReferenceDate { get { return referencedate; } set { referencedate = value; } }
        /// <summary>
        /// The backing field is spelled partybranchId, with a capital I, unlike the other
        /// all-lowercase fields.
        /// </summary>
        public int PartyBranchId { get { return partybranchId; } set { partybranchId = value; } }
        public string PartyBranchCode { get { return partybranchcode; } set { partybranchcode = value; } }
        public string PartyBranchName { get { return partybranchname; } set { partybranchname = value; } }
        public string DutyPaidBillNumber { get { return dutypaidbillnumber; } set { dutypaidbillnumber = value; } }
        public DateTime DutyPaidBillDate { get { return dutypaidbilldate; } set { dutypaidbilldate = value; } }
        public decimal Quantity { get { return quantity; } set { quantity = value; } }
        public decimal AssesableValue { get { return assesablevalue; } set { assesablevalue = value; } }
        public decimal DutyPercentage { get { return dutypercentage; } set { dutypercentage = value; } }
        public decimal DutyAmount { get { return dutyamount; } set { dutyamount = value; } }
        public decimal AddlDutyPercentage { get { return addldutypercentage; } set { addldutypercentage = value; } }
        public decimal AddlDutyAmount { get { return addldutyamount; } set { addldutyamount = value; } }
        public decimal ServiceTaxPercentage { get { return servicetaxpercentage; } set { servicetaxpercentage = value; } }
        public decimal ServiceTaxAmount { get { return servicetaxamount; } set { servicetaxamount = value; } }
        /// <summary>
        /// This getter and setter use the field CESSpercentage, not the property itself, because
        /// the lowercase p makes it a different name.
        /// </summary>
        public decimal CESSPercentage { get { return CESSpercentage; } set { CESSpercentage = value; } }
        public decimal CESSAmount { get { return CESSamount; } set { CESSamount = value; } }
        public decimal HECESSPercentage { get { return HECESSpercentage; } set { HECESSpercentage = value; } }
        /// <summary>
        /// The property name ends in a lowercase amount, unlike SalesHECESSDutyAmount. Any code
        /// that binds to it by name must use this exact spelling.
        /// </summary>
        public decimal HECESSDutyamount { get { return HECESSdutyamount; } set { HECESSdutyamount = value; } }
        #endregion
    }
}
