/*
 * Builds SQL for two reports over TMMHEAD documents and runs it through the generic NHibernate
 * DAL. The first is a document-level charges register: one row per nonzero charge, with the
 * header's master data repeated on each row. The second is a margin summary grouped on three
 * levels chosen by Type. Each Get method builds a base query, then its paired Apply method adds
 * filters twice: first from the request criteria, then from the login's UserCriteriaDTO, using a
 * field-to-column map. Named placeholders are then substituted through ChangedByNamedParam and the
 * query is executed. The Apply helpers return the SQL untouched when given null criteria.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using TalraVia.CustomCode.MMReports;

namespace TalraVia.CustomCode.MMReports 
{
    public partial class RegisterDAL : IRegisterDAL
    {
        #region DocumentLevelChargesRegisterReport
        /// <summary>
        /// Reads the period, OU and BIZ transaction type values from the criteria and builds the
        /// register query. It applies request and user criteria, fixes Oracle date placeholders,
        /// appends the ordering, substitutes the named values, and runs the query with FirstNumber
        /// and MaxResult passed straight through. The result is one DTO per charge row.
        /// </summary>
        public List<DocumentLevelChargesReportDTO> GetDocumentLevelChargesRegisterReport(
            int FirstNumber,
            int MaxResult,
             CriteriaDTO CriteriaDTO,
             LoginDTO LoginDTO)
        {

            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                string sql = " ";
                string PeriodFromValue = "";
                string PeriodToValue = "";
                string PeriodFromSql = "";
                // Criterion values kept as strings. An empty BIZType after the scan means no
                // biztransactiontypeid criterion was supplied.
                string OUType = "";
                string BIZType = "";


                #region Criteria
                if (CriteriaDTO != null)
                {
                    // Every attribute of every section is scanned and field names are compared
                    // lower-cased, so matching ignores case. If a field appears more than once,
                    // the last occurrence wins because each match overwrites the variable.
                    for (int cr = 0; cr < CriteriaDTO.SectionCriteriaList.Count; cr++)
                    {
                        for (int c = 0; c < CriteriaDTO.SectionCriteriaList[cr].AttributesCriteriaList.Count; c++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[cr].AttributesCriteriaList[c].FieldName.ToLower() == "periodfromdate")
                            {
                                // FieldValue is treated as an epoch number: it is converted to
                                // Int64 and turned into a DateTime. A value that is not numeric
                                // makes Convert.ToInt64 throw, and that exception reaches the
                                // catch below.
                                DateTime periodFromDateTime = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[cr].AttributesCriteriaList[c].FieldValue));
                                // Zero-padded year/month/day text, used as the substitution value
                                // for :periodfromdate when the database is not Oracle.
                                PeriodFromValue = periodFromDateTime.ToString("yyyy/MM/dd");
                                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                                {
                                    PeriodFromSql = "TO_DATE('" + periodFromDateTime.ToString("dd-MM-yyyy") + "', 'dd/MM/yyyy HH24:MI:SS')";
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[cr].AttributesCriteriaList[c].FieldName.ToLower() == "periodtodate")
                            {
                                DateTime periodToDateTime = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[cr].AttributesCriteriaList[c].FieldValue));
                                PeriodToValue = periodToDateTime.ToString("yyyy/MM/dd");
                                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                                {
                                    PeriodToValue = "TO_DATE('" + periodToDateTime.ToString("dd-MM-yyyy") + "', 'dd/MM/yyyy HH24:MI:SS')";
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[cr].AttributesCriteriaList[c].FieldName.ToLower() == "ouid")
                            {
                                // Convert.ToString of a null object yields an empty string, so a
                                // null FieldValue leaves the value empty rather than throwing.
                                OUType = Convert.ToString(CriteriaDTO.SectionCriteriaList[cr].AttributesCriteriaList[c].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[cr].AttributesCriteriaList[c].FieldName.ToLower() == "biztransactiontypeid")
                            {
                                BIZType = Convert.ToString(CriteriaDTO.SectionCriteriaList[cr].AttributesCriteriaList[c].FieldValue);
                            }
                        }
                    }
                }
                // The BIZ transaction type is mandatory. This also throws when CriteriaDTO is
                // null, because then nothing was read.
                if (BIZType == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0208);
                }
                // The header is left-joined to VDocumentWISECHARGES, so each document gives one
                // row per charge, with all header, party, store and currency columns repeated. The
                // other masters are inner-joined through the WHERE clause. Only Status 0 or 1 and
                // nonzero CalculatedValue rows are kept. BasicAfterDisc is basic value minus item
                // minus-amount, e.g. 1000 - 50 = 950. The text ends inside the WHERE clause so the
                // criteria added next extend it before ORDER BY is appended.
                sql = @"Select 
                 mmhead.DocumentId as DocumentId,
                 mmhead.DocumentDate as DocumentDate,
                 mmhead.DocumentNumber as DocumentNumber,
                 mmhead.ReferenceDate as ReferenceDate,
                 mmhead.ReferenceNumber as ReferenceNumber,
                 mmhead.DutyPaidBillNumber as DutyPaidBillNumber,
                 mmhead.DutyPaidBillDate as DutyPaidBillDate,
                 mmhead.PartyId as PartyId,
                 account.AccountCode as AccountCode,
                 account.AccountName as AccountName,
                 address.EXCISECODENUMBER as ExciseCodeNumber,
                 address.VATTINNUMBER AS VATTinNumber,
                 address.VATCSTNUMBER AS CSTNumber,
                 address.EXCISEREGISTERNUMBER AS ExciseRegNumber,
                 mmhead.PartyBranchId as PartyBranchId,
                 partybranch.PartyBranchCode as PartyBranchCode,
                 partybranch.PartyBranchName as PartyBranchName,
                 mmhead.StoreId as StoreId,
                 store.StoreCode as StoreCode,
                 store.StoreName as StoreName,
                 mmhead.FromStoreId as FromStoreId,
                 fromstore.StoreCode as FromStoreCode,
                 fromstore.StoreName as FromStoreName,
                 mmhead.ToStoreId as ToStoreId,
                 tostore.StoreCode as ToStoreCode,
                 tostore.StoreName as ToStoreName,
                 mmhead.AllocationId as AllocationId,
                 allocation.AllocationName as AllocationName,
                 allocation.Description as Description,
                 mmhead.TotalQuantity as TotalQuantity,
                 mmhead.TotalPacks as TotalPacks,
                 mmhead.TotalItemBasicValue as TotalItemBasicValue,
                 mmhead.TotalItemAmountPlus as TotalItemAmountPlus,
                 mmhead.TotalItemAmountMinus as TotalItemAmountMinus,
                 mmhead.TotalOtherAmountPlus as TotalOtherAmountPlus,
                 mmhead.TotalOtherAmountMinus as TotalOtherAmountMinus,
                 mmhead.TotalNetValue as TotalNetValue,
                 mmhead.RoundOff as RoundOff,
                 mmhead.DocumentValue as DocumentValue,
                 mmhead.CurrencyId as CurrencyId,
                 currency.CurrencyCode as CurrencyCode,
                 currency.CurrencyName as CurrencyName,
                 mmhead.CurrencyConversion as CurrencyConversion,
                 mmhead.TotalItemBasicValueFC as TotalItemBasicValueFC,
                 mmhead.TotaiItemAmountPlusFC as TotalItemAmountPlusFC,
                 mmhead.TotalItemAmountMinusFC as TotalItemAmountMinusFC,
                 mmhead.TotalOtherAmountPlusFC as TotalOtherAmountPlusFC,
                 mmhead.TotalOtherAmountMinusFC as TotalOtherAmountMinusFC,
                 mmhead.TotalNetValueFC as TotalNetValueFC,
                 mmhead.RoundOffFC as RoundOffFC,
                 mmhead.DOCUMENTVALUEFC as DocumentValueFC,
                 mmhead.TOTALGROSSWEIGHT as TotalGrossWeight,
                 mmhead.TOTALTAREWEIGHT as TotalTareWeight,
                 mmhead.TOTALNETWEIGHT AS TotalNetWeight,
                 mmhead.NOOFORIGINALCOPY As NoOfOriginalCopy,
                 mmhead.NOOFCOPYTAKEN as NoOfCopyTaken,
                 mmhead.TAXTRANSACTIONTYPEID as TaxTransactionTypeId,
                 taxtransactiontype.TransactionTypeCode as TaxTransactionTypeCode,
                 taxtransactiontype.TransactionTypeName as TaxTransactionTypeName,
                 mmhead.DUTYTRANSACTIONTYPEID as DutyTransactionTypeId,
                 dutytransactiontype.TransactionTypeCode as DutyTransactionTypeCode,
                 dutytransactiontype.TransactionTypeName as DutyTransactionTypeName,
                 mmhead.LRDate as LRDate,
                 mmhead.LRNumber as LRNumber,
                 mmhead.InchargeId as InchargeId,
                 emp.EMPLOYEECODE as InchargeCode,
                 emp.EMPLOYEENAME as InchargeName,
                 mmhead.DOCUMENTREALISATIONVALUE as DocumentRealisationValue , 
                
                 mmhead.TOTALITEMGROSSVALUE as  TotalItemGrossValue,
                 
                 mmhead.TOTALITEMGROSSVALUEFC   as TotalItemGrossValueFC,
                 mmhead.DOCUMENTCOSTVALUE as DocumentCostValue ,
                 mmhead.DOCUMENTREALISATIONVALUEFC as DocumentRealisationValueFC,
                
                 mmhead.BIZTransactionTypeId as BIZTransactionTypeId,
                 biztransactiontype.BIZTransactionTypeCode as BIZTransactionTypeCode,
                 biztransactiontype.BIZTransactionClassId as BIZTransactionClassId,
                 biztransactionclass.BIZTransactionClassCode as BIZTransactionClassCode,
                 mmhead.PaymentTermsId as PaymentTermsId,
                 mmhead.Remarks as HeadRemarks,
                 vcharges.chargeelementcode,
                 vcharges.chargeelementname,
                 vcharges.InputType as InputType,
                 vcharges.CalculatedValue as CalculatedValue,
                 vcharges.AmountPlus as AmountPlus,
                 vcharges.AmountMinus as AmountMinus
                 ,vcharges.InputValue as InputValue
                 ,vcharges.ChargeSlNo as ChargeSlNo, 
                 mmhead.TotalItemBasicValue - mmhead.TotalItemAmountMinus as BasicAfterDisc




              from 
              TMMHEAD mmhead
                   LEFT OUTER JOIN VDocumentWISECHARGES vcharges on (vcharges.DocumentId = mmhead.DOCUMENTID),
                   MACCOUNT account,MPARTYBRANCH partybranch,MADDRESS address,
                   MSTORE store,MSTORE fromstore,MSTORE tostore,
                   MALLOCATION allocation,MCURRENCY currency,MEMPLOYEE emp,
                   MTRANSACTIONTYPE taxtransactiontype,MTRANSACTIONTYPE dutytransactiontype,
                   MBIZTRANSACTIONTYPE biztransactiontype,MBIZTRANSACTIONCLASS biztransactionclass
              where 1=1
              and mmhead.PartyId = account.AccountId
              and mmhead.PartyBranchId = partybranch.PartyBranchId 
              and account.DEFAULTADDRESSID =address.addressid
              and mmhead.StoreId = store.StoreId 
              and mmhead.FromStoreId = fromstore.StoreId 
              and mmhead.ToStoreId = tostore.StoreId 
              and mmhead.AllocationId = allocation.AllocationId 
              and mmhead.CurrencyId = currency.CurrencyId 
              and mmhead.InchargeId = emp.EMPLOYEEID 
              and mmhead.TAXTRANSACTIONTYPEID = taxtransactiontype.TRANSACTIONTYPEID 
              and mmhead.DUTYTRANSACTIONTYPEID = dutytransactiontype.TRANSACTIONTYPEID 
              and mmhead.BIZTRANSACTIONTYPEID = biztransactiontype.BIZTRANSACTIONTYPEID 
              and biztransactiontype.BIZTransactionClassId = biztransactionclass.BIZTransactionClassId 
               and vcharges.CalculatedValue<>0  
              and mmhead.Status In (0,1)
";
                // Request criteria are applied first and the login's user-level criteria second.
                // Both go through the same column map, so each can only narrow the same query
                // further.
                sql = ApplyDocumentLevelChargesRegisterReport(sql, CriteriaDTO, LoginDTO);
                sql = ApplyDocumentLevelChargesRegisterReport(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // If the criteria step left the date placeholders inside quotes, these
                // replacements remove the quotes. The TO_DATE(...) text substituted later then
                // lands in the SQL as an expression instead of a quoted literal.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    sql = sql.Replace("':periodfromdate'", ":periodfromdate");
                    sql = sql.Replace("':periodtodate'", ":periodtodate");
                }
                // Sorting by date, then document id, then ChargeSlNo keeps each document's charges
                // together and in their serial order.
                sql += @"order by 
";
                sql += @"mmhead.DocumentDate,mmhead.DocumentId,vcharges.ChargeSlNo  
";
                #endregion
                // Names and values are paired by position, so the two arrays must stay in the same
                // order. On Oracle the first value is the TO_DATE expression; elsewhere it is the
                // formatted date text.
                string[] colName = new string[] { "periodfromdate", "periodtodate", "ouid" };
                object[] value = new object[] { LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE ? PeriodFromSql : PeriodFromValue, PeriodToValue, OUType };
                sql = CommonFunctionFrameDAL.ChangedByNamedParam(sql, colName, value);


                return GenericFrameDAL.ExceuteSelectQuery<DocumentLevelChargesReportDTO>(sql, LoginDTO, FirstNumber, MaxResult, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericFrameDAL = null;
                CommonFunctionFrameDAL = null;

            }
        }
        /// <summary>
        /// Adds the register's filters to sql. Each criteria field name is mapped to a column
        /// qualified with an alias from the register query. Null criteria return sql unchanged,
        /// which lets the caller pass the possibly null UserCriteriaDTO directly.
        /// </summary>
        public string ApplyDocumentLevelChargesRegisterReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Left column is the criteria field name, right column is the SQL column it
                    // filters. Every alias used here must exist in the register's FROM list. The
                    // From/To pairs for period and document share one column each, so both bounds
                    // of a range act on DocumentDate or DocumentId.
                    string[,] MultipleKeys = { 
                        { "BizTransactionId", "biztransactiontype.BIZTransactionId" },
                        { "BIZTransactionTypeId", "mmhead.BIZTransactionTypeId" },
                        { "BIZTransactionClassId", "biztransactiontype.BIZTransactionClassId" },
                        { "BIZTransactionSubClassId", "biztransactiontype.BIZTransactionSubClassId" },
                        { "OUId", "mmhead.OUId" },
                        { "PartyId", "mmhead.PartyId" },                       
                        { "PartyBranchId", "mmhead.PartyBranchId" },                       
                        { "PeriodId", "mmhead.PeriodId" },
                        { "PeriodFromDate", "mmhead.DocumentDate" },
                        { "PeriodToDate", "mmhead.DocumentDate" },
                        { "StoreId", "mmhead.StoreId" },
                        { "FromStoreId", "mmhead.FromStoreId" },
                        { "ToStoreId", "mmhead.ToStoreId" },
                        { "AllocationId", "mmhead.AllocationId" },                        
                        { "InchargeId", "mmhead.InchargeId" },                        
                        { "TaxTransactionTypeId", "mmhead.TaxTransactiontypeid" },
                        { "DutyTransactionTypeId", "mmhead.DUTYTRANSACTIONTYPEID" },                       
                        { "TransporterId", "mmhead.TransporterId" },                       
                        { "FromDocumentId", "mmhead.DocumentId" },
                        { "ToDocumentId", "mmhead.DocumentId" }                       
                     };
                    sql = CommonFunctionFrameDAL.ApplyCriteria(sql, MultipleKeys, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        #endregion

        #region MarginSummaryLevel3
        /// <summary>
        /// Builds a grouped margin query whose three levels depend on Type, applies request and
        /// user criteria, and then either returns the page of rows or, when Count is true, returns
        /// a single DTO carrying only the total row count. Only Type values 0 to 3 fill the level
        /// columns and the GROUP BY and ORDER BY lists.
        /// </summary>
        public List<MarginSummaryLevel3DTO> GetMarginSummaryLevel3(int Type, int FirstNumber,
            int MaxResult,
             CriteriaDTO CriteriaDTO,
             LoginDTO LoginDTO,bool Count=false)
        {
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                string sql = " ";
                string level1 = "";
                string level2 = "";
                string level3 = "";
                // Type 0 groups by OU, then BIZ transaction type, then item category. Type 1 is
                // the same with account as the third level. Type 2 groups by item category, then
                // store, then item. Type 3 uses category and store only.
                if (Type == 0)
                {
                    level1 = "mmhead.OUID as Id1,ou.ORGANIZATIONUNITCODE as Code1,ou.ORGANIZATIONUNITNAME as Name1\r\n";
                    level2 = "biztype.BIZTRANSACTIONTYPEID as Id2,biztype.BIZTRANSACTIONTYPECODE as Code2,biztype.BIZTRANSACTIONTYPENAME as Name2\r\n";
                    level3 = "category.ITEMCATEGORYID as Id3,category.ITEMCATEGORYCODE as Code3,category.ITEMCATEGORYNAME as Name3\r\n";
                }
                if (Type == 1)
                {
                    level1 = "mmhead.OUID as Id1,ou.ORGANIZATIONUNITCODE as Code1,ou.ORGANIZATIONUNITNAME as Name1\r\n";
                    level2 = "biztype.BIZTRANSACTIONTYPEID as Id2,biztype.BIZTRANSACTIONTYPECODE as Code2,biztype.BIZTRANSACTIONTYPENAME as Name2\r\n";
                    level3 = "account.ACCOUNTID as Id3,account.ACCOUNTCODE as Code3,account.ACCOUNTNAME as Name3\r\n";
                }
                if (Type == 2)
                {
                    level1 = "category.ITEMCATEGORYID as Id1,category.ITEMCATEGORYCODE as Code1,category.ITEMCATEGORYNAME as Name1\r\n";
                    level2 = "mmhead.storeid as Id2,store.storecode as Code2,store.storename as Name2\r\n";
                    level3 = "detail .ITEMID as Id3,item.itemcode as Code3,item.itemname as Name3\r\n";
                }
                if (Type == 3)
                {
                    level1 = "category.ITEMCATEGORYID as Id1,category.ITEMCATEGORYCODE as Code1,category.ITEMCATEGORYNAME as Name1\r\n";
                    level2 = "mmhead.storeid as Id2,store.storecode as Code2,store.storename as Name2\r\n";
                    // Type 3 has no third level, but it still outputs Id3, Code3 and Name3 as
                    // constants so the result maps onto the same DTO shape. Constants need no
                    // GROUP BY entry.
                    level3 = "-1 as Id3,'' as Code3,'' as Name3\r\n";
                }
                // The :level placeholders are replaced with the column lists above, which already
                // contain their own aliases. Margin is realisation minus posted cost times good
                // quantity. Quantity skips rows of one specific BIZ transaction class. Worked
                // example: realisation 120 and cost 10*10 = 100 give Margin 20, MarginPercentCost
                // 20.00, CostPercent 83.33, MarginPercent 16.67 and MarginPercentRealisation
                // 16.67. MarginPercentCost falls back to 100 when the largest posted cost is zero.
                // The nullif ratios come out null when their divisor sums to zero.
                sql = @"Select
                    :level1, 
                    :level2, 
                    :level3, 
                    :type as Type, 
                    sum(case when biztype.BIZTRANSACTIONCLASSID=-1799999909 then 0 else detail .GOODQUANTITY end) as Quantity,
                    sum(detail.ITEMNETVALUE) as Value,
                    sum(detail.ITEMPOSTEDCOST*detail.GOODQUANTITY) as Cost,
                    sum(detail.ITEMREALISATIONVALUE) as Realisation,
                    sum(detail.ITEMREALISATIONVALUE-(detail.ITEMPOSTEDCOST*detail.GOODQUANTITY)) as Margin, 
                    case when max(detail.ITEMPOSTEDCOST)<>0
                    then round(sum(detail.ITEMREALISATIONVALUE-(detail.ITEMPOSTEDCOST*detail.GOODQUANTITY))/ 
                    sum(detail.ITEMPOSTEDCOST*detail.GOODQUANTITY)*100, 2) else 100 end as MarginPercentCost, 
                    round(sum(detail.ITEMREALISATIONVALUE-(detail.ITEMPOSTEDCOST*detail.GOODQUANTITY))/ 
                    nullif(sum(detail.ITEMNETVALUE),0)*100, 2) as MarginPercentSale, 
                    round( sum(detail.ITEMPOSTEDCOST*detail.GOODQUANTITY)/nullif(sum(detail.ITEMREALISATIONVALUE),0)*100,2) CostPercent, 
                    100-round( sum(detail.ITEMPOSTEDCOST*detail.GOODQUANTITY)/nullif(sum(detail.ITEMREALISATIONVALUE),0)*100,2) MarginPercent, 
                    round(sum(detail.ITEMREALISATIONVALUE-(detail.ITEMPOSTEDCOST*detail.GOODQUANTITY))/
                    nullif(sum(detail.ITEMREALISATIONVALUE),0)*100, 2) as MarginPercentRealisation
                from
                    TMMHEAD mmhead, 
                    TMMDETAIL detail,
                    MORGANIZATIONUNIT ou, 
                    MITEM item,
                    MACCOUNT account, 
                    MITEMCATEGORY category,
                    mstore store,
                    MBIZTRANSACTIONTYPE biztype,
                    MBIZTRANSACTIONCLASS class
                where 1=1 
                    and mmhead .OUID =ou.OUID
                    and mmhead .storeid =store.storeid
                    and mmhead.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID
                    and biztype .BIZTRANSACTIONCLASSID=class .BIZTRANSACTIONCLASSID
                    and mmhead.DOCUMENTID=detail .DOCUMENTID
                    and detail .ITEMID=item .ITEMID
                    and detail.ACCOUNTID =account.ACCOUNTID
                    and item .CATEGORYID=category .ITEMCATEGORYID 
";
                // Filters are added in the same order as the register: request criteria, then the
                // login's user criteria, each through the margin column map.
                sql = ApplyMarginSummaryLevel(sql, CriteriaDTO, LoginDTO);
                sql = ApplyMarginSummaryLevel(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // The grouping columns must match the columns chosen for level1 to level3 for the
                // same Type. Changing a level string without changing its GROUP BY entry here will
                // make the aggregate query invalid.
                sql += @"GROUP BY 
";
                if (Type == 0)
                {
                    sql += @"mmhead.OUID,ou.ORGANIZATIONUNITCODE,ou.ORGANIZATIONUNITNAME,
";
                    sql += @"biztype.BIZTRANSACTIONTYPEID,biztype.BIZTRANSACTIONTYPECODE,biztype.BIZTRANSACTIONTYPENAME,
";
                    sql += @"category.ITEMCATEGORYID,category.ITEMCATEGORYCODE,category.ITEMCATEGORYNAME
";
                }
                if (Type == 1)
                {
                    sql += @"mmhead.OUID,ou.ORGANIZATIONUNITCODE,ou.ORGANIZATIONUNITNAME,
";
                    sql += @"biztype.BIZTRANSACTIONTYPEID,biztype.BIZTRANSACTIONTYPECODE,biztype.BIZTRANSACTIONTYPENAME,
";
                    sql += @"account.ACCOUNTID,account.ACCOUNTCODE,account.ACCOUNTNAME
";
                }
                if (Type == 2)
                {
                    sql += @"category.ITEMCATEGORYID,category.ITEMCATEGORYCODE,category.ITEMCATEGORYNAME,
";
                    sql += @"mmhead.storeid,store.storecode,store.storename,
";
                    sql += @"detail .ITEMID,item.itemcode,item.itemname
";
                }
                if (Type == 3)
                {
                    sql += @"category.ITEMCATEGORYID,category.ITEMCATEGORYCODE,category.ITEMCATEGORYNAME,
";
                    sql += @"mmhead.storeid,store.storecode,store.storename
";
                }
                // Rows are sorted by the codes of each grouping level in level order, so
                // sub-totals appear nested under their parents.
                sql += @" ORDER BY 
";
                if (Type == 0)
                {
                    sql += @" ou.ORGANIZATIONUNITCODE,biztype.BIZTRANSACTIONTYPECODE,category.ITEMCATEGORYCODE 
";
                }
                if (Type == 1)
                {
                    sql += @" ou.ORGANIZATIONUNITCODE,biztype.BIZTRANSACTIONTYPECODE,account.ACCOUNTCODE 
";
                }
                if (Type == 2)
                {
                    sql += @" category.ITEMCATEGORYCODE,store.storecode,item.itemcode 
";
                }
                if (Type == 3)
                {
                    sql += @" category.ITEMCATEGORYCODE,store.storecode 
";
                }

                // The level strings are substituted as SQL column text, and Type is output as the
                // constant Type column. Names and values are matched by position.
                string[] columns = new string[] { "level1", "level2", "level3", "type" };
                object[] value = new object[] { level1, level2, level3, Type };
                sql = CommonFunctionFrameDAL.ChangedByNamedParam(sql, columns, value);


                List<MarginSummaryLevel3DTO> MarginSummaryLevel3DTOList;
                // With Count false, the query runs paged by FirstNumber and MaxResult. With Count
                // true, those two values are ignored: the total comes from TotalCountSql over the
                // same SQL and is wrapped in a single DTO's NumberOfRecords.
                if (!Count )
                {
                  MarginSummaryLevel3DTOList = GenericFrameDAL.ExceuteSelectQuery<MarginSummaryLevel3DTO>(sql, LoginDTO, FirstNumber, MaxResult, null);
                    return MarginSummaryLevel3DTOList;
                }
                List<MarginSummaryLevel3DTO> ObjList = new List<MarginSummaryLevel3DTO>();
                MarginSummaryLevel3DTO  NewDTO = new MarginSummaryLevel3DTO();
                int Number = GenericFrameDAL.TotalCountSql(sql, LoginDTO, false);
                NewDTO .NumberOfRecords = Number;
                ObjList.Add(NewDTO);
                return ObjList;
              
               
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericFrameDAL = null;
                CommonFunctionFrameDAL = null;

            }
        }
        /// <summary>
        /// Adds the margin query's filters. The map uses that query's aliases (item, category, ou,
        /// biztype, detail, class, mmhead), not the register's. Null criteria return sql unchanged.
        /// </summary>
        public string ApplyMarginSummaryLevel(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Both period bounds map to mmhead.DocumentDate, and AccountId filters the
                    // detail line's account rather than a header party.
                    string[,] MultipleKeys = { 
                        { "ItemId", "item.itemid" },
                        { "ItemCategoryId", "category.itemcategoryid" },
                        { "OUId", "ou.ouid" },
                        { "BIZTransactionTypeId", "biztype.BIZTransactionTypeId" },
                        { "BIZTransactionSubClassId", "biztype.BIZTransactionSubClassId" },                       
                        { "BIZTransactionId", "biztype.BIZTransactionId" },                       
                        { "AccountId", "detail.AccountId" },                       
                        { "BIZTransactionClassId", "class.BIZTransactionClassId" },                       
                        { "PeriodFromDate", "mmhead.DocumentDate" },                                              
                        { "PeriodToDate", "mmhead.DocumentDate" }                                              
                     };
                    sql = CommonFunctionFrameDAL.ApplyCriteria(sql, MultipleKeys, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        #endregion
    }

}
