/*
 * Builds and runs two native SQL reports for the duty-tax area. The first compares system stock
 * per item and store with the as-such quantity still open on inward document lines. The second is
 * an RG23D listing of excise register document lines. Each Get method assembles a SQL string and
 * narrows it with criteria, then either returns rows or, when Count is true, returns one DTO whose
 * NumberOfRecords holds a count. The stock comparison reads its filters from the first criteria
 * section and splices them in through named placeholders. The RG23D report passes its SQL through
 * ApplyRG23DReport twice before appending its ORDER BY.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.CustomCode.DutyTax;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.DutyTariff;
using Evrenia.FrameworkDAL.DTO.Event;

namespace TalraVia.CustomCode.DutyTax
{
    public partial class DutyTaxDAL : IDutyTaxDAL
    {
        /// <summary>
        /// Returns stock-versus-as-such rows for the user's working OU, paged through FirstNumber
        /// and MaxResult. With Count true it returns a one-element list carrying only
        /// NumberOfRecords. A null CriteriaDTO leaves every filter at its default, so all item and
        /// store pairs of the OU are considered. LoginDTO is read in both branches and must not be
        /// null.
        /// </summary>
        public List<AsSuchStockTotalComparisonDTO> GetAsSuchStockTotalComparison(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Both helpers are locals created for this call and released in finally, so nothing
            // from them carries over between calls.
            IGenericFrameDAL genericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL commonFn = new CommonFunctionFrameDAL();
            try
            {
                string sql = "";
                // -1 means the filter was not supplied, and only values other than -1 become SQL
                // conditions below. Every value goes through Convert.ToInt32, so a FieldValue that
                // is not a whole number makes the method throw.
                int intCategoryId = -1, intItemId = -1, intOUId = -1, intStoreId = -1;
                // Defaults to 2, which falls into the final else below and adds no as-such
                // condition. Leaving out assuchcomparison therefore lists every pair.
                int intAsSuchComparison = 2;
                string strComparison;
                if (CriteriaDTO != null)
                {
                    // Only the first section's attributes are read, so a non-null CriteriaDTO must
                    // have at least one section. Names are matched case-insensitively by lowering
                    // both sides. If a field name appears twice, the later value overwrites the
                    // earlier one.
                    for (int intIndex = 0; intIndex < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; intIndex++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[intIndex].FieldName.ToLower() == "ouid".ToLower())
                        {
                            intOUId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[intIndex].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[intIndex].FieldName.ToLower() == "storeid".ToLower())
                        {
                            intStoreId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[intIndex].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[intIndex].FieldName.ToLower() == "categoryid".ToLower())
                        {
                            intCategoryId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[intIndex].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[intIndex].FieldName.ToLower() == "itemid".ToLower())
                        {
                            intItemId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[intIndex].FieldValue);
                        }      
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[intIndex].FieldName.ToLower() == "assuchcomparison".ToLower())
                        {
                            intAsSuchComparison = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[intIndex].FieldValue);
                        }                        
                    }
                }

                strComparison="";

                // 0 keeps pairs whose as-such quantity is exactly zero, and 1 keeps pairs with
                // some quantity left. Because ASSUCH is left-joined, a pair with no open inward
                // line has a NULL Assuchqty. Such a pair is dropped by both the 0 and the 1
                // filter, since NULL is neither equal to 0 nor greater than it.
                if(intAsSuchComparison ==0)
                {
                    strComparison =" and ASSUCH.Assuchqty=0";
                }
                else if(intAsSuchComparison ==1)
                {
                  strComparison =" and ASSUCH.Assuchqty>0";
                }
                else
                {
                    strComparison="";
                }

                // Both branches build identical filter fragments from the same parsed values. A
                // filter added to one branch has to be added to the other, or the count will not
                // match the rows.
                if (Count == false)
                {
                    // STOCK sums tstockposition quantity per item and store within the OU. ASSUCH
                    // first makes one row per inward detail line with BalanceQuantity above zero.
                    // MAX yields the line's own quantity even though the self-join repeats it once
                    // per allotted row. SoldQuantity totals the absolute quantities of rows
                    // allotted to that line, excluding rows allotted to themselves, and isnull
                    // gives 0 when nothing is allotted. Example: a line of 100 with allotments of
                    // -30 and -20 gives inward 100, sold 50 and Assuchqty 50.
                    sql = @"Select 
                   STOCK.*,ASSUCH.Assuchqty as AsSuchQty
             FROM 
                   (
                   select
                       item.itemid as ItemId ,store.storeid as StoreId,
                       itemcategory.itemcategoryname as ItemCategoryName,
                       item.itemcode as ItemCode,item.itemname as ItemName,
                       uom.uomid as UOMId,uom.uomcode as UOMCode,
                       store.storecode as StoreCode,store.storename as StoreName,
                       sum(stockposition.quantity) SystemStock 

                   from
                       mitem item,
                       tstockposition stockposition, 
                       mstore store , 
                       mitemcategory itemcategory, 
                       muom uom 
                    Where 
                       item.itemid=stockposition.itemid 
                       and stockposition.storeid=store.storeid 
                       and item.categoryid= itemcategory.itemcategoryid 
                       and item.stockuomid=uom.uomid 
                       and stockposition.OUId IN(:ouid) 
                        :subqueryreplace

                       group by 
                       item.itemid,item.itemcode,store.storeid,item.itemname,store.storecode ,store.storename,uom.uomid,uom.uomcode,itemcategory.itemcategoryname ) STOCK 
                        left outer join 
                       ( 
                       select 
                           itemid,storeid,
                           sum(Quantity) inwardqty, 
                           sum(Soldquantity) soldqty,
                           sum(Quantity)-sum(soldquantity) Assuchqty 
                           from 
                           (
                           Select 
                              thead.DocumentId as DocumentId,
                              thead.storeid as storeid ,
                              tdetail.SlNo as SlNo,
                              tdetail.ItemId as ItemId,
                              MAX(tdetail.TransactionActualQuantity)  Quantity,
                              sum(abs(isnull(detail.TransactionActualQuantity,0))) as SoldQuantity 
                           from 
                              TMMHEAD thead, 
                              TMMDETAIL tdetail 
                              left outer join 
                              TMMDETAIL detail on (detail.AllotedDocumentDetailId = tdetail.DocumentDetailId and detail.DOCUMENTDETAILID <>detail.AllotedDocumentDetailId)
                           where 
                              thead.DocumentId = tdetail.DocumentId 
                              and thead.OUId IN(:ouid)
                              and tdetail.BalanceQuantity>0
                              group by 
                              thead.DocumentId ,tdetail.SlNo,tdetail.ItemId,thead.storeid 

                              ) item
                              group by itemid,storeid ) ASSUCH 
                              ON (STOCK.itemid=ASSUCH.itemid and STOCK.storeid=ASSUCH.storeid) 
                              where 1=1
                               :comparison
";                                                      

                    // Each fragment starts with "and" and ends in a line break because it is
                    // dropped in at :subqueryreplace, right after the OU condition inside STOCK's
                    // WHERE. The values are already parsed integers, so only numeric text reaches
                    // the SQL. Example: category 5 gives "and itemcategory.itemcategoryId in (5)".
                    string strQuery = "";
                    if (intCategoryId != -1)
                    {
                        strQuery = strQuery + "and itemcategory.itemcategoryId in (" + intCategoryId.ToString() + ")\r\n";
                    }

                    if (intItemId != -1)
                    {
                        strQuery = strQuery + "and item.itemid in (" + intItemId.ToString() + ")\r\n";
                    }

                    if (intStoreId != -1)
                    {
                        strQuery = strQuery + "and store.storeid in (" + intStoreId.ToString() + ")\r\n";
                    }
                    // Names pair with values by position. ouid takes LoginDTO.WorkOUId,
                    // subqueryreplace takes the optional filter text, and comparison takes the
                    // as-such condition. The as-such condition lands after the outer "where 1=1",
                    // which is why it too begins with "and".
                    string[] strheading ={"ouid", "subqueryreplace", "comparison"};
                    object[] objvalue = { LoginDTO.WorkOUId ,strQuery,strComparison};
                    // The placeholders appear in the SQL with a leading colon. :ouid occurs twice,
                    // once in STOCK and once in ASSUCH, so both subqueries are limited to the same
                    // OU.
                    sql = commonFn.ChangedByNamedParam(sql, strheading, objvalue);
                    // Paging is handed to the generic DAL together with the finished SQL. Unlike
                    // the RG23D report, this method passes the caller's FirstNumber and MaxResult
                    // through.
                    return genericFrameDAL.ExceuteSelectQuery<AsSuchStockTotalComparisonDTO>(sql, LoginDTO, FirstNumber, MaxResult, null);
                }
                else
                {
                    // The count form wraps an item and store grouping plus the same as-such join
                    // in count(*). It counts over the OU, optional filters and comparison
                    // condition built above, one per grouped item and store pair.
                    sql = @"Select 
              count(*)
         FROM 
               (
       select
           item.itemid as ItemId ,store.storeid as StoreId,
           itemcategory.itemcategoryname as ItemCategoryName,
           item.itemcode as ItemCode,item.itemname as ItemName,
           store.storecode as StoreCode,sum(stockposition.quantity) SystemStock 

       from
           mitem item,
           tstockposition stockposition, 
           mstore store , 
           mitemcategory itemcategory 
        Where 
           item.itemid=stockposition.itemid 
           and stockposition.storeid=store.storeid 
           and item.categoryid= itemcategory.itemcategoryid 
           and stockposition.OUId IN(:ouid) 
           :subqueryreplace
           group by 
           item.itemid,item.itemcode,store.storeid,item.itemname,store.storecode ,itemcategory.itemcategoryname ) STOCK 
            left outer join 
           ( 
           select 
               itemid,storeid,
               sum(Quantity) inwardqty, 
               sum(Soldquantity) soldqty,
               sum(Quantity)-sum(soldquantity) Assuchqty 
               from 
               (
               Select 
                  thead.DocumentId as DocumentId,
                  thead.storeid as storeid ,
                  tdetail.SlNo as SlNo,
                  tdetail.ItemId as ItemId,
                  MAX(tdetail.TransactionActualQuantity)  Quantity,
                   sum(abs(isnull(detail.TransactionActualQuantity,0))) as SoldQuantity 
               from 
                  TMMHEAD thead, 
                  TMMDETAIL tdetail 
                  left outer join 
                  TMMDETAIL detail on (detail.AllotedDocumentDetailId = tdetail.DocumentDetailId and detail.DOCUMENTDETAILID <>detail.AllotedDocumentDetailId)
               where 
                  thead.DocumentId = tdetail.DocumentId 
                  and thead.OUId IN(:ouid)
                  and tdetail.BalanceQuantity>0
                  group by 
                  thead.DocumentId ,tdetail.SlNo,tdetail.ItemId,thead.storeid 
                  ) item
                  group by itemid,storeid ) ASSUCH 
                  ON (STOCK.itemid=ASSUCH.itemid and STOCK.storeid=ASSUCH.storeid)
                  where 1=1
                   :comparison
";
                    // In this branch category, item and store come from the criteria and are added
                    // only when supplied. The OU is the user's working OU, as in the row query.
                    string strQuery = "";
                    if (intCategoryId != -1)
                    {
                        strQuery = strQuery + "and itemcategory.itemcategoryId in (" + intCategoryId.ToString() + ")\r\n";
                    }

                    if (intItemId != -1)
                    {
                        strQuery = strQuery + "and item.itemid in (" + intItemId.ToString() + ")\r\n";
                    }

                    if (intStoreId != -1)
                    {
                        strQuery = strQuery + "and store.storeid in (" + intStoreId.ToString() + ")\r\n";
                    }
                    // Same substitution as in the row branch, with the same three names in the
                    // same order.
                    string[] strheading = { "ouid", "subqueryreplace", "comparison" };
                    object[] objvalue = { LoginDTO.WorkOUId, strQuery, strComparison };
                    sql = commonFn.ChangedByNamedParam(sql, strheading, objvalue);


                    // Count mode returns a list holding one otherwise empty DTO, so callers read
                    // the total from NumberOfRecords of the first element.
                    var lstCount = new List<AsSuchStockTotalComparisonDTO>();
                    var objCustomDTO = new AsSuchStockTotalComparisonDTO();


                    // The third argument is true here, whereas GetRG23DReport passes false for its
                    // count.
                    int intCount = genericFrameDAL.TotalCountSql(sql, LoginDTO, true);

                    objCustomDTO.NumberOfRecords = intCount;
                    lstCount.Add(objCustomDTO);

                    return lstCount;
                }


            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                genericFrameDAL = null;
                commonFn = null;
            }

        }
        /// <summary>
        /// Turns the criteria into SQL conditions through ApplyCriteria. When CriteriaDTO is null,
        /// the SQL is returned unchanged.
        /// </summary>
        public string ApplyAsSuchStockTotalComparison(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFn = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {

                    // Each pair maps a criteria field name to a column. The column prefixes item,
                    // store and itemcategory are the aliases in the stock comparison's STOCK
                    // subquery, so they must still exist in any SQL passed here.
                    string[,] strCriteriaArrayPassingValue = new string[,]{

                {"ItemId", "item.itemid"},                              
                {"StoreId", "store.storeid"},
                {"CategoryId", "itemcategory.itemcategoryid"},
               
                };
                    // The amended SQL returned by ApplyCriteria replaces the input, and LoginDTO
                    // is handed on with the criteria.
                    Sql = commonFn.ApplyCriteria(Sql, strCriteriaArrayPassingValue, CriteriaDTO, LoginDTO);

                }
                return Sql;

            }
            catch (Exception e)
            {
                throw e;

            }
            finally
            {
                commonFn = null;
            }

        }

        /// <summary>
        /// Follows the same pattern for the RG23D SQL, mapping criteria fields to columns under the
        /// tmmhead and tmmdetail aliases. A null CriteriaDTO returns the SQL as given, so
        /// GetRG23DReport can call it even when the user has no UserCriteriaDTO.
        /// </summary>
        public string ApplyRG23DReport(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFn = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {

                    // Two criteria fields may share one column. Both period fields point at
                    // tmmhead.DocumentDate, and both document-id fields point at
                    // tmmhead.DocumentId.
                    string[,] strCriteriaArrayPassingValue = new string[,]{

                {"PeriodFromDate", "tmmhead.DocumentDate"},                  
                {"PeriodToDate", "tmmhead.DocumentDate"},  
                {"FromDocumentId", "tmmhead.DocumentId"},  
                {"ToDocumentId", "tmmhead.DocumentId"}, 
                {"BIZTransactionTypeId", "tmmhead.BIZTRANSACTIONTYPEID"},  
                {"ItemId", "tmmdetail.ItemId"}, 
                {"ExciseRegisterId", "tmmdetail.exciseregisterid"}, 
                {"OUId", "tmmhead.OUId"}, 
               
                };


                    // Conditions go onto the end of the SQL received, so the caller must not have
                    // added ORDER BY yet.
                    Hql = commonFn.ApplyCriteria(Hql, strCriteriaArrayPassingValue, CriteriaDTO, LoginDTO);

                }
                return Hql;

            }
            catch (Exception e)
            {
                throw e;

            }
            finally
            {
                commonFn = null;
            }

        }

        /// <summary>
        /// Lists one row per document detail line with a non-zero ExciseRegisterPageNo, in register
        /// order. FirstNumber and MaxResult are accepted but not used; rows are fetched with -1 for
        /// both. LoginDTO must not be null because its UserCriteriaDTO is read below.
        /// </summary>
        public List<RG23DReportDTO> GetRG23DReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericFrameDAL genericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                string sql = " ";
                // The transaction class's stockposttype decides which side of a row is filled. 0
                // fills the inward document, supplier, manufacturer and duty-paid columns with
                // Ttype In, and 1 fills the Sold and Issue columns with Ttype Out. The other side
                // gets -1, '', 0 or '01-jan-1899'. Any other value, including no class found,
                // gives Ttype '***' with both sides at those defaults. Item, tariff and the duty
                // breakdown from Vdutytax are filled on every row.
                sql = @"Select 
        case class.stockposttype when 0 then 'In' When 1 then 'Out' else '***' end Ttype,
        case when class.stockposttype in   (0) then  tmmhead.DocumentId else -1 end as DocumentId,
        case when class.stockposttype in   (0) then  tmmhead.DocumentNumber else '' end as DocumentNumber,
        case when class.stockposttype in   (0) then  tmmhead.documentdate else '01-jan-1899' end as DocumentDate,
        case when class.stockposttype in   (0) then  tmmhead.ReferenceNumber else '' end         as ReferenceNumber,
        case when class.stockposttype in   (0) then  tmmhead.ReferenceDate     else '01-jan-1899' end    as ReferenceDate, 

        case when class.stockposttype in   (0) then  tmmhead.PartyId else -1 end as SupplierId, 
        case when class.stockposttype in   (0) then  maccount.AccountCode else '' end as SupplierCode,
        case when class.stockposttype in   (0) then  maccount.AccountName else '' end  as SupplierName, 
        case when class.stockposttype in   (0) then  (abs(tmmdetail.TransactionActualQuantity)) else 0 end as SupplierQuantity, 

        case when class.stockposttype in   (0) then address.ADDRESSLINE1 else '' end as SupplierAddress1,
        case when class.stockposttype in   (0) then address.ADDRESSLINE2 else '' end as SupplierAddress2,
        case when class.stockposttype in   (0) then address.ADDRESSLINE3 else '' end as SupplierAddress3,
        case when class.stockposttype in   (0) then address.ADDRESSLINE4 else '' end as SupplierAddress4,
        case when class.stockposttype in   (0) then address.ADDRESSLINE5 else '' end as SupplierAddress5,
        case when class.stockposttype in   (0) then address.EXCISECODENUMBER else '' end as SupplierExciseCodeNumber, 
        case when class.stockposttype in   (0) then address.EXCISEDIVISION else '' end SupplierExciseDivision, 
        case when class.stockposttype in   (0) then address.EXCISENOTIFICATION else '' end as SupplierExciseNotification, 
        case when class.stockposttype in   (0) then address.EXCISERANGE else '' end as SupplierExciseRange,
        case when class.stockposttype in   (0) then address.EXCISEREGISTERNUMBER else '' end  as SupplierExciseRegisterNumber,

        case when class.stockposttype in   (0) then tmmhead.DutyPaidPartyBranchId else -1 end  as DutyPaidPartyBranchId,
        case when class.stockposttype in   (0) then DutyPartyBranch.PartyBranchCode      else '' end as DutyPartyBranchCode,
        case when class.stockposttype in   (0) then DutyPartyBranch.PartyBranchName     else '' end as DutyPartyBranchName,
        case when class.stockposttype in   (0) then tmmhead.DutyPaidBillNumber else '' end as DutyPaidBillNumber,
        case when class.stockposttype in   (0) then tmmhead.DutyPaidBillDate else     '01-jan-1899' end    as DutyPaidBillDate, 
        case when class.stockposttype in   (0) then dutyaddress.ADDRESSLINE1 else '' end as ManufAddress1,
        case when class.stockposttype in   (0) then dutyaddress.ADDRESSLINE2 else '' end as ManufAddress2,
        case when class.stockposttype in   (0) then dutyaddress.ADDRESSLINE3 else '' end as ManufAddress3,
        case when class.stockposttype in   (0) then dutyaddress.ADDRESSLINE4 else '' end as ManufAddress4,
        case when class.stockposttype in   (0) then dutyaddress.ADDRESSLINE5 else '' end as ManufAddress5,
        case when class.stockposttype in   (0) then dutyaddress.EXCISECODENUMBER else '' end as ManufExciseCodeNumber,
        case when class.stockposttype in   (0) then dutyaddress.EXCISEDIVISION else '' end as ManufExciseDivision,
        case when class.stockposttype in   (0) then dutyaddress.EXCISENOTIFICATION else '' end as ManufExciseNotification,
        case when class.stockposttype in   (0) then dutyaddress.EXCISERANGE else '' end as ManufExciseRange,
        case when class.stockposttype in   (0) then dutyaddress.EXCISEREGISTERNUMBER else '' end as ManufExciseRegisterNumber,

        tmmdetail.SlNo            as SlNo,
        tmmdetail.ItemId             as ItemId,
        mitem.ItemCode             as ItemCode,
        mitem.ItemName             as ItemName,
        tmmdetail.ExciseRegisterPageNo     as ExciseRegisterPageNo,
        tmmdetail.EXCISEREGISTERLASTNO     as ExciseRegisterLastNo,
        mitem.DutyTariffId             as DutyTariffId,
        mdutytariff.DutyTariffCode         as DutyTariffCode,
        tmmdetail.TransactionActualQuantity   as  Quantity,
        tmmdetail.DutyAmount                  as DetailDutyAmount,

        vduty.dutybedinput            as DutyPercentage, 
        vduty.dutybedamount              as DutyAmount, 
        vduty.dutyaedinput            as AddlDutyPercentage,
        vduty.dutyaedamount              as AddlDutyAmount,
        vduty.dutysertaxinput            as ServiceTaxPercentage,
        vduty.dutysertaxamount        as ServiceTaxAmount,
        vduty.dutyCessinput            as CESSPercentage,
        vduty.dutycessamount            as CESSAmount,
        vduty.dutyHEDinput            as HECESSPercentage,
        vduty.dutyHEDamount            as HECESSDutyAmount,

        case when class.stockposttype in   (1) then tmmhead.DocumentId else -1 end as SoldDocumentId,
        case when class.stockposttype in   (1) then tmmhead.DocumentNumber else '' end as SoldDocumentNumber,
        case when class.stockposttype in   (1) then tmmhead.documentdate else '01-jan-1899' end as SoldDocumentDate,
        case when class.stockposttype in   (1) then tmmhead.PartyId else -1 end as SoldPartyId,
        case when class.stockposttype in   (1) then maccount.AccountCode else '' end as SoldAccountCode,
        case when class.stockposttype in   (1) then maccount.AccountName else '' end  as SoldAccountName,
        case when class.stockposttype in   (1) then(abs(tmmdetail.TransactionActualQuantity)) else 0 end as SoldQuantity, 
        case when class.stockposttype in   (1) then address.ADDRESSLINE1 else '' end as IssueAddress1,
        case when class.stockposttype in   (1) then address.ADDRESSLINE2 else '' end as IssueAddress2,
        case when class.stockposttype in   (1) then address.ADDRESSLINE3 else '' end as IssueAddress3,
        case when class.stockposttype in   (1) then address.ADDRESSLINE4 else '' end as IssueAddress4,
        case when class.stockposttype in   (1) then address.ADDRESSLINE5 else '' end as IssueAddress5,
        case when class.stockposttype in   (1) then address.EXCISECODENUMBER else '' end as IssueExciseCodeNumber,
        case when class.stockposttype in   (1) then address.EXCISEDIVISION else '' end IssueExciseDivision,
        case when class.stockposttype in   (1) then address.EXCISENOTIFICATION else '' end as IssueExciseNotification,
        case when class.stockposttype in   (1) then address.EXCISERANGE else '' end as IssueExciseRange,
        case when class.stockposttype in   (1) then address.EXCISEREGISTERNUMBER else '' end  as IssueExciseRegisterNumber

        from
                TMMHEAD tmmhead
                left outer join MBIZTRANSACTIONTYPE mbiztransactiontype on (tmmhead.BizTransactionTypeId = mbiztransactiontype.BizTransactionTypeId)
                left outer join MBIZTRANSACTIONclass class on(mbiztransactiontype.BizTransactionclassid=class.BizTransactionclassid)
                left outer join maccount on(tmmhead.PartyId = maccount.AccountId)
                left outer join MADDRESS address on(address.OBJECTID= maccount.ACCOUNTID and address.OBJECTTYPEID= -1899999858)
                left outer join TMMDETAIL tmmdetail on(tmmhead.DocumentId = tmmdetail.DocumentId)
                left outer join MITEM mitem on(tmmdetail.ItemId = mitem.ITemId)
                left outer join MDUTYTARIFF mdutytariff on(mitem.DutyTariffId = mdutytariff.DutyTariffId)
                left outer join Vdutytax vduty on(vduty.DocumentdetailId = tmmdetail.DocumentDetailId)
                left outer join MPARTYBRANCH DutyPartyBranch on(tmmhead.DutyPaidPartyBranchId= DutyPartyBranch.PartyBranchId)
                left outer join MADDRESS dutyaddress on(dutyaddress.OBJECTID= DutyPartyBranch.PARTYBRANCHID and dutyaddress.OBJECTTYPEID= -1899999839)

        where 1=1
        and tmmdetail.ExciseRegisterPageNo<> 0 
";


                // Request criteria go in first, on top of the fixed "where 1=1 and ..." clause, so
                // each appended condition extends an existing WHERE. tmmdetail is left-joined, but
                // the ExciseRegisterPageNo test still drops heads with no detail lines, because
                // NULL <> 0 is not true.
                sql = ApplyRG23DReport(sql, CriteriaDTO, LoginDTO);
                // The user's own criteria are applied next with the same column map. A row must
                // satisfy both the request criteria and the user criteria.
                sql = ApplyRG23DReport(sql, LoginDTO.UserCriteriaDTO, LoginDTO);


                // ORDER BY has to come after both criteria passes, since conditions appended after
                // it would not form valid SQL. Rows follow the register: page number, then last
                // number within the page, then date, document and line number to break ties.
                sql += " order by \r\n";
                sql += "tmmdetail.ExciseRegisterPageNo ,   tmmdetail.EXCISEREGISTERLASTNO ,   tmmhead.DocumentDate,tmmhead.DocumentId,tmmdetail.SlNo \r\n";


                if (Count == false)
                {
                    // -1 is passed for both paging arguments instead of FirstNumber and MaxResult.
                    return genericFrameDAL.ExceuteSelectQuery<RG23DReportDTO>(sql, LoginDTO, -1, -1, null);
                }
                else
                {
                    // Uses the same one-element convention as the stock comparison count.
                    List<RG23DReportDTO> lstCount = new List<RG23DReportDTO>();
                    RG23DReportDTO objCustomDTO = new RG23DReportDTO();

                    // The count is taken over the full SQL, with both criteria passes and the
                    // ORDER BY already included.
                    int intCount = genericFrameDAL.TotalCountSql(sql, LoginDTO, false);

                    objCustomDTO.NumberOfRecords = intCount;
                    lstCount.Add(objCustomDTO);

                    return lstCount;
                }

            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                genericFrameDAL = null;
            }
        }


    }
}
