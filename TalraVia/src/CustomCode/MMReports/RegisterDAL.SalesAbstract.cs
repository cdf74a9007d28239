/*
 * Builds a sales abstract report and returns it as one JSON string. The public entry method reads
 * a period and an organisation-unit list from the first criteria section and opens one data
 * session. It then runs nine read queries in turn: credit and cash document lists, an item
 * summary, payment-mode totals, voucher account totals, charge totals, per-account values, stock
 * movement and per-type document number ranges. All but the stock query pass through a criteria
 * method, first with the request criteria and then with the login's user criteria, before
 * placeholder substitution and execution. The result lists are stored on one head object,
 * serialized, and the session committed.
 */
using TalraVia.DTO.Margin;
using System;
using System.Text;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Event;
using NHibernate;
using NHibernate.Transform;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using TalraVia.CustomCode.MMReports;
using Evrenia.FrameworkDAL.DTO.Criteria;
using   Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.CustomCode.MMReports
{
    public partial class RegisterDAL : IRegisterDAL
    {


        /// <summary>
        /// Reads the period and unit filters once, then reuses them as placeholder values for every
        /// query, so each query gets the same three substitution values. Any exception raised after
        /// the data session is opened rolls the session back before it is rethrown.
        /// </summary>
        public string GetSalesAbstractDetail(Int32 FirstNumber, Int32 MaxResult, CriteriaDTO CriteriaDTO, 
            LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            // Declared outside the try and left null until the criteria have been read, so the
            // catch block can tell whether there is a session to roll back.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
           
            try
            {
                String Sql = " ";
                // Each filter stays an empty string when its criterion is absent, and that empty
                // string is still passed as a placeholder value below.
                String periodfromdate = "";
                String periodtodate = "";
                String ouid = "";

                // A missing criteria object is rejected before any session exists, so the catch
                // block has nothing to roll back in that case.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Only the first criteria section is scanned, so it must exist. Field names are
                // matched case-insensitively by lower-casing them, and if a field appears twice
                // the later value overwrites the earlier one.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        // The field value is read as an epoch number, turned into a date by
                        // FromEpoch and formatted as year/month/day text, which is the form later
                        // substituted into the query text.
                        periodfromdate = (CommonFunctionFrameDAL.FromEpoch(
                            System.Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue))).ToString("yyyy/MM/dd");

                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        periodtodate = (CommonFunctionFrameDAL.FromEpoch(
                            System.Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue))).ToString("yyyy/MM/dd");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid")
                    {
                        // The unit list is filtered character by character before it is used in
                        // query text; for example '12, 15;x' keeps only '12, 15'.
                        ouid = SanitizeOuIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                    }
                }
                // The session is created only after the criteria loop succeeds. The same session
                // runs every query below and is committed once at the end.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                //Start-Tmmhead-Credit-Li1st
                string FinalSql = "";
                // Collects the nine result lists; it is serialized only after every query has run.
                SalesAbstractHeadDTO SalesAbstractHeadDTO = new SalesAbstractHeadDTO();








                List<SalesAbstractCreditDTO> SalesAbstractCreditDTOList = new List<SalesAbstractCreditDTO>();

                // Credit documents are those with MODEOFPAYMENT 1. Joining the detail table would
                // repeat a document once per line, so only the detail row with slno 1 is joined to
                // supply the account name; each document then appears once, provided it has a
                // single slno 1 row. BasicAfterDisc subtracts the minus amount from the basic
                // value, e.g. basic 1000 with minus 50 gives 950.
                Sql = @"select 
                a.DOCUMENTNUMBER as DocumentNumber,
                a.DOCUMENTDATE as DocumentDate,
                c.PARTYCODE as PartyCode,
                c.PARTYNAME as PartyName,
                 ac.ACCOUNTNAME as AccountName,
           
                a.TOTALITEMBASICVALUE as TotalItemBasicValue,
                a.TOTALITEMBASICVALUEFC as TotalItemBasicValueFc,
                a.TOTALNETVALUE as TotalNetValue,
                a.TOTALNETVALUEFC as TotalNetValueFc,
                a.TOTALITEMAMOUNTMINUS as  TotalItemAmountMinus,
                (a.TOTALITEMBASICVALUE- a.TOTALITEMAMOUNTMINUS) as BasicAfterDisc
                from TMMHEAD a,MBIZTRANSACTIONTYPE b,MPARTY c,TMMDETAIL d,MACCOUNT ac
                where 1=1
                and a.status in (0,1)
                and a.BIZTRANSACTIONTYPEID =b.BIZTRANSACTIONTYPEID  
                and a.DOCUMENTID =d.DOCUMENTID
                and d.ACCOUNTID =ac.ACCOUNTID
                and d.slno=1
                and a.PARTYID =c.PARTYID
                and a.MODEOFPAYMENT =1
";
                // The request criteria are applied first and the logged-in user's criteria second.
                // Each call returns the SQL unchanged when its criteria object is null.
                Sql = ApplySalesAbstractCredit(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplySalesAbstractCredit(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                String[] NameArray = new String[] { "periodfromdate", "periodtodate",
                    "ouid" };
                Object[] ValueArray = new Object[] { periodfromdate, periodtodate,
                    ouid};

                // Replaces the named placeholders with the period and unit strings read above. The
                // same three names and values are rebuilt before each later query.
                Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, NameArray, ValueArray);

                SalesAbstractCreditDTOList =GenericLazyLoadingFrameDAL.ExceuteSelectQuery<SalesAbstractCreditDTO>(Sql,LoginDTO);

                //end-Tmmhead-Credit-list

                List<SalesAbstractCreditDTO> SalesAbstractCashDTOList = new List<SalesAbstractCreditDTO>();

                // Same columns as the credit query without the minus and after-discount columns,
                // restricted to MODEOFPAYMENT 0. The rows reuse the credit DTO type.
                Sql = @"select 
                a.DOCUMENTNUMBER as DocumentNumber,
                a.DOCUMENTDATE as DocumentDate,
                c.PARTYCODE as PartyCode,
                c.PARTYNAME as PartyName,
                 ac.ACCOUNTNAME as AccountName,
           
                a.TOTALITEMBASICVALUE as TotalItemBasicValue,
                a.TOTALITEMBASICVALUEFC as TotalItemBasicValueFc,
                a.TOTALNETVALUE as TotalNetValue,
                a.TOTALNETVALUEFC as TotalNetValueFc
                from TMMHEAD a,MBIZTRANSACTIONTYPE b,MPARTY c,TMMDETAIL d,MACCOUNT ac
                where 1=1
                and a.status in (0,1)
                and a.BIZTRANSACTIONTYPEID =b.BIZTRANSACTIONTYPEID  
                and a.DOCUMENTID =d.DOCUMENTID
                and d.ACCOUNTID =ac.ACCOUNTID
                and d.slno=1
                and a.PARTYID =c.PARTYID
                and a.MODEOFPAYMENT =0
";
                Sql = ApplySalesAbstractCredit(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplySalesAbstractCredit(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                NameArray = new String[] { "periodfromdate", "periodtodate",
                    "ouid" };
                ValueArray = new Object[] { periodfromdate, periodtodate,
                    ouid};

                Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, NameArray, ValueArray);

                SalesAbstractCashDTOList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<SalesAbstractCreditDTO>(Sql, LoginDTO);

                //end-Tmmhead-Cash-list







                //start-direct-sales-details summary

                List<SalesAbstractDetailSummaryDTO> SalesAbstractDetailSummaryDTOList = new List<SalesAbstractDetailSummaryDTO>();

                // Groups detail lines by category, item, SKU, rate and account. Because d.RATE is
                // in the grouping, max(d.RATE) simply returns that rate, and an item sold at two
                // rates yields two rows. Discount sums DISCAMTAMOUNT from VDUTYTAX, joined on both
                // document id and detail id.
                Sql = @"select
                d.ITEMID as ItemId,
                i.ITEMCODE as ItemCode,
                i.ITEMNAME as ItemName,
                d.SkuId as SkuId,
                sku.SkuCode as SkuCode,
                sku.SkuName as SkuName,
                c.ACCOUNTCODE as AccountCode,
                c.ACCOUNTNAME as AccountName,
                max(d.RATE) as Rate,
                SUM(d.TRANSACTIONACTUALQUANTITY) as Qty,
                SUM(d.ITEMBASICVALUE ) as ItemBasicValue,
              
                sum(d.ITEMGROSSVALUE) as ItemGrossValue,
                SUM(d.ITEMNetVALUE ) as ItemNetValue,
                sum(v.DISCAMTAMOUNT) as Discount,
                i.CATEGORYID as CategoryId,
                ic.ITEMCATEGORYNAME as CategoryName
            from tmmhead a,TMMDETAIL d,MACCOUNT c,VDUTYTAX v,MITEM i,MBIZTRANSACTIONTYPE b,Msku sku,MITEMCATEGORY ic
            where 1=1
                and a.status in (0,1)
                and a.DOCUMENTID =d.DOCUMENTID 
                and d.DOCUMENTDETAILID =v.DOCUMENTDETAILID 
                and a.DOCUMENTID =v.DOCUMENTID 
                and d.ACCOUNTID =c.ACCOUNTID
                and d.ITEMID =i.ITEMID 
                and d.skuid =sku.skuid 
                and a.BIZTRANSACTIONTYPEID =b.BIZTRANSACTIONTYPEID
                and i.CATEGORYID = ic.ITEMCATEGORYID 
";
                // Uses the detail-summary column map, which also allows filtering by item and
                // account through the d alias.
                Sql = ApplySalesAbstractDetailSummary(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplySalesAbstractDetailSummary(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The grouping is appended only after both criteria calls, so any conditions they
                // add come before it in the statement text.
                Sql += " group by \r\n";
                Sql += " i.CATEGORYID,ic.ITEMCATEGORYNAME,d.ITEMID,i.ITEMCODE,i.ITEMNAME, d.SkuId,sku.SkuCode,sku.SkuName,d.RATE, \r\n";
                Sql += " c.ACCOUNTCODE,c.ACCOUNTNAME\r\n";

                NameArray = new String[] { "periodfromdate", "periodtodate",
                    "ouid" };
                ValueArray = new Object[] { periodfromdate, periodtodate,
                    ouid};

                Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, NameArray, ValueArray);

                SalesAbstractDetailSummaryDTOList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<SalesAbstractDetailSummaryDTO>(Sql,LoginDTO);


                //end-direct-sales-details summary


                //start-direct-sales-mod

                List<SalesAbtractMODDTO> SalesAbstractMODDTOList = new List<SalesAbtractMODDTO>();

                // Returns payment-mode totals built from CASE sums. For example, a cash document
                // of net 100 and a credit document of net 250 give CashNetValue 100,
                // CreditNetValue 250 and TotalNetValue 350. No GROUP BY is added, so all matching
                // documents collapse into one row.
                Sql = @"select
                SUM(case when a.modeofpayment=0 then a.totalnetvalue else 0 end) as CashNetValue,
                SUM(case when a.modeofpayment=1 then a.totalnetvalue else 0 end) as CreditNetValue,
                SUM(case when a.modeofpayment=0 then a.TOTALITEMBASICVALUE  else 0 end) as CashBasicValue,
                SUM(case when a.modeofpayment=1 then a.TOTALITEMBASICVALUE else 0 end) as CreditBasicValue,
                sum(a.TOTALITEMBASICVALUE) as TotalBasicValue,
            
                sum(a.TOTALITEMGROSSVALUE) as TotalGrossValue,
                sum(a.TOTALNETVALUE) as TotalNetValue
            from TMMHEAD a,MBIZTRANSACTIONTYPE b
            where 1=1
                and a.status in (0,1)
                and a.BIZTRANSACTIONTYPEID =b.BIZTRANSACTIONTYPEID  
";
                Sql = ApplySalesAbstractMOD(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplySalesAbstractMOD(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                NameArray = new String[] { "periodfromdate", "periodtodate",
                    "ouid" };
                ValueArray = new Object[] { periodfromdate, periodtodate,
                    ouid};

                Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, NameArray, ValueArray);

                SalesAbstractMODDTOList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<SalesAbtractMODDTO>(Sql,LoginDTO);

                //end-direct-sales-mod




                //start-journal-account

                List<SalesAbstractAccountDTO> SalesAbstractAccountDTOList = new List<SalesAbstractAccountDTO>();

                // Totals voucher amounts per voucher account for the documents' vouchers, counting
                // only detail lines with detailtype 1; other lines add zero. Accounts of type 3
                // and documents whose VOUCHERID is -1 are excluded by the join conditions.
                Sql = @"select
                vd.voucheraccountid as AccountId,
                ac.ACCOUNTCODE as AccountCode,
                ac.ACCOUNTNAME as AccountName,
                sum(case when vd.detailtype=1 then vd.VOUCHERAMOUNT else 0 end ) as Amount
            from TMMHEAD a,MBIZTRANSACTIONTYPE b,TVOUCHER v,MACCOUNT ac,tvoucherdetail vd
            where 1=1
                and a.status in (0,1)
           
                and a.BIZTRANSACTIONTYPEID =b.BIZTRANSACTIONTYPEID 
                and a.VOUCHERID =v.VOUCHERID
                and v.voucherid=vd.voucherid
                and vd.voucheraccountid =ac.ACCOUNTID 
               and ac.accounttype<>3
                and a.VOUCHERID <>-1  
";
                Sql = ApplySalesAbstractAccount(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplySalesAbstractAccount(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Grouping by account id, code and name gives one row per voucher account, placed
                // after the criteria calls like the other groupings.
                Sql += " group by \r\n";
                Sql += " vd.voucheraccountid,ac.ACCOUNTCODE,ac.ACCOUNTNAME \r\n";

                NameArray = new String[] { "periodfromdate", "periodtodate",
                    "ouid" };
                ValueArray = new Object[] { periodfromdate, periodtodate,
                    ouid};

                Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, NameArray, ValueArray);

                SalesAbstractAccountDTOList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<SalesAbstractAccountDTO>(Sql,LoginDTO);


                //end-journal-account
              

                //start-direct-sales-charges

                List<SalesAbstractChargeDTO> SalesAbstractChargeDTOList = new List<SalesAbstractChargeDTO>();

                // Sums the net charge per charge nature as amountplus minus amountminus; e.g. a
                // charge row with plus 30 and minus 5 adds 25. Charge rows whose calculatedvalue
                // is 0 are left out.
                Sql = @"select
                c.chargenature as ChargeNature,
                SUM(c.amountplus-amountminus ) as Amount
                from TMMHEAD a,MBIZTRANSACTIONTYPE b,VDOCUMENTWISECHARGES c
          
                where 1=1
                and a.status in (0,1)
                and a.BIZTRANSACTIONTYPEID =b.BIZTRANSACTIONTYPEID
                and a.DOCUMENTID =c.DocumentId
               and c.calculatedvalue<>0
";
                Sql = ApplySalesAbstractCharge(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplySalesAbstractCharge(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                Sql += " group by \r\n";
                Sql += "c.chargenature\r\n";

                NameArray = new String[] { "periodfromdate", "periodtodate",
                    "ouid" };
                ValueArray = new Object[] { periodfromdate, periodtodate,
                    ouid};

                Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, NameArray, ValueArray);

                SalesAbstractChargeDTOList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<SalesAbstractChargeDTO>(Sql, LoginDTO);

                //end-direct-sales-charges


                //start-direct-sales-TaxType

                List<SalesAbstractTaxTypeDTO> SalesAbstractTaxTypeDTOList = new List<SalesAbstractTaxTypeDTO>();

                // Sums detail-line net and basic values per detail account, giving one row per
                // account across all filtered documents.
                Sql = @"select
                SUM( d.ITEMNETVALUE) as NetValue,
                SUM( d.ITEMBASICVALUE ) as BasicValue,
                d.ACCOUNTID as AccountId,
                ac.ACCOUNTCODE as AccountCode,
                ac.ACCOUNTNAME as AccountName
            from TMMHEAD a,MBIZTRANSACTIONTYPE b,tmmdetail d,maccount ac
            where 1=1
               and a.status in (0,1)
                and a.BIZTRANSACTIONTYPEID =b.BIZTRANSACTIONTYPEID 
                and a.documentid =d.documentid 
                and d.accountid=ac.accountid
";
                Sql = ApplySalesAbstractTaxType(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplySalesAbstractTaxType(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                Sql += " group by \r\n";
                Sql += " d.ACCOUNTID,ac.ACCOUNTCODE,ac.ACCOUNTNAME \r\n";

                NameArray = new String[] { "periodfromdate", "periodtodate",
                    "ouid" };
                ValueArray = new Object[] { periodfromdate, periodtodate,
                    ouid};

                Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, NameArray, ValueArray);

                SalesAbstractTaxTypeDTOList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<SalesAbstractTaxTypeDTO>(Sql,LoginDTO);
                //end-direct-sales-TaxType




                //start-direct-Sale-Stock


                List<SalesAbstractStockDTO> SalesAbstractStockDTOList = new List<SalesAbstractStockDTO>();

                // Unlike the other queries, this one goes through no criteria method: its period
                // and unit filters come only from the placeholders in its own text. The inner
                // trans set limits the result to item/SKU pairs with at least one ledger entry in
                // the period. Posting type 0 counts as inward and 1 as outward. Opening sums
                // entries before the period start, inward and outward sum entries within the
                // period, and closing is opening plus inward minus outward from the period start,
                // with the outer condition capping entries at the period end.
                Sql = @"Select
                 stkledger.itemid as ItemId ,
                 case when stkledger.skuid<>-1 then sku.skucode else item.itemcode end as Code,
                 case when stkledger.skuid<>-1 then sku.skuname else item.itemname end as Name,
                 stkledger.skuid as SKUId ,
                 uom.uomcode as UOM ,
                 OpeningStock,
                 stkledger.OpeningValue      OpeningValue,
                 InwardQuantity,
                 stkledger.InwardPostedValue InwardPostedValue,
                 OutwardQuantity,
                 stkledger.OutwardPostedValue OutwardPostedValue,
                 ClosingStock,
                 stkledger.ClosingValue ClosingValue
            from
                     (select
                      stkledger.itemid,stkledger.skuid,
                     isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN
                     CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.stockposttype=1
                     then stkledger.goodquantity *-1 else 0 end END END ),0) as OpeningStock,
                     isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN
                     CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.stockposttype=1
                     then stkledger.postedvalue *-1 else 0 end END END),0) as OpeningValue,
                     isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                     CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as InwardQuantity,
                     isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                     CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as InwardPostedValue,
                     isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN
                     CASE WHEN stkledger.stockposttype=1 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as OutwardQuantity,
                     isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN
                     CASE WHEN stkledger.stockposttype=1 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as OutwardPostedValue, 
                     isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN
                     CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE
                     CASE WHEN stkledger.stockposttype=1 then stkledger.goodquantity *-1 else 0 end END END ),0) +
                     isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate' THEN
                     CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END) ,0) -
                     isnull (sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate' THEN
                     CASE WHEN stkledger.stockposttype=1 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as ClosingStock,
                     isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN
                     CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.stockposttype=1
                     then stkledger.postedvalue *-1 else 0 end END END),0)  +
                     isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate' THEN
                     CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) -
                     isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate' THEN
                     CASE WHEN stkledger.stockposttype=1 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as ClosingValue
                    from
                     TSTOCKLEDGER stkledger,
                     (select distinct itemid,skuid from tstockledger where ouid in(:ouid) and stockledgerdate>=':periodfromdate' and stockledgerdate<=':periodtodate' ) trans ---added   date= filter
                     where 1=1
                     and stkledger.sTOCKPOSTTYPE IN(0,1) 
                     and stkledger.StockLedgerDate <=':periodtodate'
                     and stkledger.itemid=trans.itemid         
                     and stkledger.skuid=trans.skuid        
                     and  stkledger.ouid in(:ouid)
                     group by stkledger.itemid,stkledger.skuid  )
                     stkledger
                     ,MITEM item, MSKU sku,MUOM uom
              where
                  stkledger.itemid=item.itemid
                  and stkledger.skuid=sku.skuid
                  and item.stockuomid=uom.uomid  
";
                // For example, 15 in and 5 out before the period give opening 10, and 8 in and 3
                // out during it give closing 10 + 8 - 3 = 15. Code and Name come from the SKU when
                // skuid is not -1 and from the item otherwise. Rows are ordered by item code.
                Sql += " order by item.itemcode \r\n";
                NameArray = new String[] { "periodfromdate", "periodtodate",
                    "ouid" };
                // With no ouid given, the column is compared with itself so that every unit is included.
                ValueArray = new Object[] { periodfromdate, periodtodate,
                    (ouid.Trim().Length == 0 ? "ouid" : ouid)};

                Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, NameArray, ValueArray);

                SalesAbstractStockDTOList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<SalesAbstractStockDTO>(Sql,LoginDTO);
                //end-direct-Sale-Stock

                //start-direct-Sale-Cancelled

                List<SalesFromToCancelledBillDetailsDTO> SalesFromToCancelledBillDetailsDTOList = new List<SalesFromToCancelledBillDetailsDTO>();

                // Produces one row per transaction type: the lowest and highest document number,
                // counts of documents under the aliases Pending (status 0), Active (1) and
                // Cancelled (2), and the total. The correlated subquery joins that type's status-2
                // document numbers with a leading comma through FOR XML PATH. Substring from
                // position 2 drops that first comma, so ',A1,A3' becomes 'A1,A3', keeping at most
                // 2000 characters.
                Sql = @"SELECT      
           a.biztransactiontypecode as BiztransactionTypeCode,
           a.biztransactiontypename as BiztransactionTypeName,
           min(b.documentnumber) as FromNumber,
           max(b.documentnumber) as ToNumber,
           Sum(Case b.status when  0 then 1 else 0 end ) as Pending,
           Sum(Case b.status when  1  then 1 else 0 end ) as Active,
           Sum(Case b.status when  2 then 1 else 0 end ) as Cancelled,
           count(b.documentid) as Total ,
           substring (
             (
              select
                 ','+ib.documentnumber as [text()]
               from
                 tmmhead ib
               WHERE
                 a.biztransactiontypeid =  ib.biztransactiontypeid
                 and ib.status in(2) 
                 AND ib.Documentdate >=':periodfromdate' and ib.Documentdate <=':periodtodate' 
                 AND ib.ouid in(:ouid) 
               order by 
                 ib.documentnumber 
               for XML Path ('')  
               ) ,2,2000) [CancelledNumbers] 
           FROM  
           mbiztransactiontype a, 
           tmmhead b 
           WHERE 
           a.biztransactiontypeid = b.biztransactiontypeid   
";
                // The cancelled-number subquery carries its own period and unit placeholders,
                // which are filled in by the substitution below along with any placeholders the
                // criteria calls leave in the text.
                Sql = ApplySalesBillDetails(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplySalesBillDetails(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The grouping includes the type id as well as its code and name, so two types
                // sharing a code and name still produce separate rows.
                Sql += " group by \r\n";
                Sql += " a.biztransactiontypeid,a.biztransactiontypecode,a.biztransactiontypename \r\n";

                NameArray = new String[] { "periodfromdate", "periodtodate",
                    "ouid" };
                // With no ouid given, the column is compared with itself so that every unit is included.
                ValueArray = new Object[] { periodfromdate, periodtodate,
                    (ouid.Trim().Length == 0 ? "ouid" : ouid)};

                Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, NameArray, ValueArray);

                SalesFromToCancelledBillDetailsDTOList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<SalesFromToCancelledBillDetailsDTO>(Sql,LoginDTO);
                //end-direct-Sale-Cancelled


                SalesAbstractHeadDTO.AbstractCreditDTO = SalesAbstractCreditDTOList;
                // Cash rows go into AbstractCashDTO even though they share the credit DTO type;
                // the property each list is assigned to decides its section in the output.
                SalesAbstractHeadDTO.AbstractCashDTO = SalesAbstractCashDTOList;
                SalesAbstractHeadDTO.DetailSummary = SalesAbstractDetailSummaryDTOList;
               
                SalesAbstractHeadDTO.SalesCharges = SalesAbstractChargeDTOList;
                SalesAbstractHeadDTO.SalesAccount = SalesAbstractAccountDTOList;
                SalesAbstractHeadDTO.SalesMOD = SalesAbstractMODDTOList;
                SalesAbstractHeadDTO.SalesTaxType = SalesAbstractTaxTypeDTOList;
                SalesAbstractHeadDTO.SaleStock = SalesAbstractStockDTOList;
                SalesAbstractHeadDTO.SaleBillDetail = SalesFromToCancelledBillDetailsDTOList;
                // Serialization happens before the commit, so a serialization failure also reaches
                // the catch block and rolls the session back.
                FinalSql = CommonFunctionFrameDAL.SerializeJosn(SalesAbstractHeadDTO);

                GenericLazyLoadingFrameDAL.Commit();
                return FinalSql;
            }
            catch (Exception exception)
            {
                // The session is null when the failure came from the criteria checks, which run
                // before the session is created.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }

                // Rethrown after the rollback so the caller still sees the failure.
                throw exception;
            }
            finally
            {
              
                CommonFunctionFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;
            }

        }

        /// <summary>
        /// Reduces the unit list to digits, commas, hyphens and spaces. Every other character is
        /// dropped rather than rejected, so 'a1,2b' becomes '1,2'.
        /// </summary>
        private static string SanitizeOuIdList(string value)
        {
            // Null input gives an empty list, which the stock and bill-detail queries then replace
            // with the column name itself.
            if (value == null)
            {
                return "";
            }
            StringBuilder builder = new StringBuilder();
            foreach (char character in value)
            {
                if (char.IsDigit(character) || character == ',' || character == '-' || character == ' ')
                {
                    builder.Append(character);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Maps criteria names to the columns of the credit and cash queries, where a is TMMHEAD
        /// and b is MBIZTRANSACTIONTYPE; both period bounds map to a.documentdate. A null criteria
        /// object leaves the SQL unchanged, which lets the caller pass the user criteria without
        /// testing it first.
        /// </summary>
        public string ApplySalesAbstractCredit(string sql, CriteriaDTO CriteriaDTO,
            LoginDTO LoginDTO)

        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {

                    // Each row pairs a criteria name with the aliased column it filters, so those
                    // aliases must exist in every query passed to this method.
                    String[,] criteria = {{"BIZTransactionClassId","b.BIZTransactionClassId"}
               ,{"PeriodFromDate","a.documentdate"},
        {"OUId","a.ouid"},  {"PeriodToDate","a.documentdate"},  {"PartyId","a.PartyId"},  {"BIZTransactionTypeId","a.BIZTransactionTypeId"},  {"BIZTransactionSubClassId","b.BIZTransactionSubClassId"},  {"BIZTransactionId","b.BIZTransactionId"}};

                    sql = CommonFunctionFrameDAL.ApplyCriteria(sql, criteria, CriteriaDTO, LoginDTO);
                }
                return sql;

            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {

                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Same map as the credit one plus ItemId and AccountId on the detail alias d, so it suits
        /// only queries that join TMMDETAIL as d, such as the item summary.
        /// </summary>
        public string ApplySalesAbstractDetailSummary(string sql, CriteriaDTO CriteriaDTO,
           LoginDTO LoginDTO)

        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {

                    String[,] criteria = {{"BIZTransactionClassId","b.BIZTransactionClassId"}
               ,{"PeriodFromDate","a.documentdate"},
        {"OUId","a.ouid"},  {"PeriodToDate","a.documentdate"},  {"PartyId","a.PartyId"},  {"ItemId","d.ItemId"},  {"AccountId","d.ACCOUNTID"},  {"BIZTransactionTypeId","a.BIZTransactionTypeId"},  {"BIZTransactionSubClassId","b.BIZTransactionSubClassId"},  {"BIZTransactionId","b.BIZTransactionId"}};

                    sql = CommonFunctionFrameDAL.ApplyCriteria(sql, criteria, CriteriaDTO, LoginDTO);
                }
                return sql;

            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {

                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Carries the same column map as ApplySalesAbstractCredit and is applied to the charge
        /// query, which also names TMMHEAD as a and MBIZTRANSACTIONTYPE as b.
        /// </summary>
        public string ApplySalesAbstractCharge(string sql, CriteriaDTO CriteriaDTO,
           LoginDTO LoginDTO)

        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {

                    String[,] criteria = { { "BIZTransactionClassId", "b.BIZTransactionClassId" }
               ,{"PeriodFromDate","a.documentdate"},
        {"OUId","a.ouid"},  {"PeriodToDate","a.documentdate"},  {"PartyId","a.PartyId"},  {"BIZTransactionTypeId","a.BIZTransactionTypeId"},  {"BIZTransactionSubClassId","b.BIZTransactionSubClassId"},  {"BIZTransactionId","b.BIZTransactionId"}};

                    sql = CommonFunctionFrameDAL.ApplyCriteria(sql, criteria, CriteriaDTO, LoginDTO);
                }
                return sql;

            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {

                CommonFunctionFrameDAL = null;
            }
        }


    }
}
