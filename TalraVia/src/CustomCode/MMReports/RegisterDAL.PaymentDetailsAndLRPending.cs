/*
 * Builds and runs two SQL reports over the TMMHEAD document table for the register data layer: a
 * register with optional payment-instrument rows plus grand totals, and a list of dispatched
 * documents that still have no LR number. Each public report method assembles raw SQL text, passes
 * it through a filter helper twice (once with the request's criteria, once with the user's
 * criteria from LoginDTO), and fills named markers with ChangedByNamedParam. It then runs the
 * query through an NHibernate-backed DAL. Each method has a count mode that returns a single DTO
 * whose NumberOfRecords holds the row count instead of the rows. The filter helpers map criteria
 * names to the column aliases of their own query, so each query's aliases and its helper's map
 * must change together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;


namespace TalraVia.CustomCode.MMReports
{
    public partial class RegisterDAL : IRegisterDAL
    {
        /// <summary>
        /// Returns register rows, optionally widened with one row per payment instrument when Type
        /// is 1, each carrying grand totals over every matched document; with Count true it returns
        /// one DTO holding only the record count. FirstNumber and MaxResult page the detail rows
        /// only. LoginDTO must not be null, because its UserCriteriaDTO is read unconditionally.
        /// </summary>
        public List<RegisterWithPaymentDetailsDTO> GetRegisterDetailsAndPayment(int Type ,int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL genericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL commonFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string strSQL = "";
                string strSQLSum = "";
                string strSQLReport = "";
                string strSQLReport2 = "";
                string strStatus = "";
                if (CriteriaDTO != null)
                {
                    // Scans only the first section's attributes, so a non-null CriteriaDTO must
                    // have at least one section, and every attribute needs a non-null FieldName.
                    // Names are compared case-insensitively. The payment fragments actually used
                    // later are set by the Type branches below.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "paymentreplace".ToLower())
                        {
                            strSQLReport2 = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "paymentfields".ToLower())
                        {
                            strSQLReport = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }

                        // The raw status text is kept here and reduced to a list of plain numbers
                        // before it goes into the SQL.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "status".ToLower())
                        {
                            strStatus = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }

                    }
                }
                // An empty or wholly unparsable status becomes "", which selects the default
                // status filter further down.
                strStatus = CleanStatusList(strStatus);
                // Type 1 adds the instrument columns and turns the numeric instrument type into a
                // label, for example 3 gives 'EFT'; any code outside 0 to 6 gives an empty name.
                // These columns go into the detail query at the :paymentfields marker.
                if (Type == 1)
                {
                    strSQLReport = @",payment.InstrumentType as InstrumentType,case when payment.INSTRUMENTTYPE =0 then 'Cash' when payment.INSTRUMENTTYPE =1 then 'Cheque' when payment.INSTRUMENTTYPE =2 then 'DD' when payment.INSTRUMENTTYPE =3 then 'EFT' when payment.INSTRUMENTTYPE =4 then 'GV' when payment.INSTRUMENTTYPE =5 then 'CC' when payment.INSTRUMENTTYPE =6 then 'DC' else '' end as InstrumentTypeName, payment.InstrumentName as InstrumentName,payment.InstrumentAmount as InstrumentAmount
";
                }
                else
                {
                    // Any Type other than 1 leaves the marker blank, so the detail query returns
                    // only document-level columns.
                    strSQLReport = @"
";
                }
                // The LEFT OUTER JOIN gives one row per instrument on the document's voucher. A
                // document paid with three instruments appears three times, and a document with
                // none appears once with null instrument columns. The join is attached straight
                // after TMMHEAD a, before the comma-joined master tables.
                if (Type == 1)
                {
                    strSQLReport2 = @"       LEFT OUTER JOIN (select 
       a.voucherid as VoucherId,b.voucherdetailid as VoucherDetailId,
       d.INSTRUMENTNAME        AS InstrumentName,
       d.instrumenttype as InstrumentType,c.instrumentAmount as InstrumentAmount
       from TVOUCHER a,TVOUCHERDETAIL b,TINSTRUMENT c,MINSTRUMENT d
       where 1=1
       and a.VOUCHERID =b.VOUCHERID 
       and b.VOUCHERDETAILID =c.VOUCHERDETAILID 
       and c.INSTRUMENTID =d.INSTRUMENTID )payment on (payment.VoucherId=a.voucherid)
";
                }
                else
                {
                    strSQLReport2 = @"
";
                }

                // Detail mode builds both a row query and a totals query. Count mode builds only a
                // bare count over the same master-table joins.
                if (!Count)
                {
                    // The comma-separated tables together with the WHERE equalities act as inner
                    // joins. A document whose party, branch, incharge, payment term, store, from
                    // or to store, department, duty or tax type, currency, vehicle or route has no
                    // matching master row is left out. The CASE blocks turn status, mode of
                    // payment and shipment type codes into labels, with '' for unknown codes.
                    strSQL = @"select 
                   A.DOCUMENTID               AS DocumentId,
                   a.DOCUMENTNUMBER           AS DocumentNumber,
                   a.DOCUMENTDATE             AS DocumentDate,
                   a.REFERENCENUMBER          AS ReferenceNumber,
                   a.REFERENCEDATE            AS ReferenceDate,
                   a.PARTYREFERENCENUMBER     AS PartyReferenceNumber,
                   a.PARTYREFERENCEDATE       AS PartyReferenceDate,
                   a.DUTYPAIDBILLNUMBER       AS DutyPaidBillNumber,
                   a.DUTYPAIDBILLDATE         AS DutyPaidBillDate,
                   a.TOTALQUANTITY            AS TotalQuantity,
                   a.TOTALGROSSWEIGHT         AS TotalGrossWeight,
                   a.TOTALITEMAMOUNTPLUS      AS ItemAmountPlus,
                   a.TOTAIITEMAMOUNTPLUSFC    AS ItemAmountPlusFC,
                   a.TOTALITEMAMOUNTMINUS     AS ItemAmountMinus,
                   a.TOTALITEMAMOUNTMINUSfc   AS ItemAmountMinusFc,
                   a.TOTALOTHERAMOUNTMINUS    AS OtherAmountMinus,
                   a.TOTALOTHERAMOUNTMINUSFC  AS OtherAmountMinusFc,
                   a.TOTALOTHERAMOUNTPLUS     AS OtherAmountPlus,
                   a.TOTALOTHERAMOUNTPLUSFC   AS OtherAmountPlusFc,
                   a.TOTALNETVALUE            AS TotalNetValue,
                   a.TOTALNETVALUEFC          AS TotalNetValueFc,
                   a.TOTALITEMBASICVALUE      AS TotalItemBasicValue,
                   a.TOTALITEMBASICVALUEFC    AS TotalItemBasicValueFc,
                   a.BILLVALUE                AS BillValue,
                   a.DOCUMENTVALUE            AS DocumentValue,
                   a.PARTYID                  AS PartyId,
                   b.partycode                AS PartyCode,
                   b.PartyName                AS PartyName,
                   a.PARTYBRANCHID            AS PartyBranchId,
                   c.PARTYBRANCHCODE          AS PartyBranchCode,
                   c.PARTYBRANCHNAME          AS PartyBranchName,
                   a.SPECIALINSTRUCTION       AS SpecialInstruction,
                   a.REMARKS                  AS Remarks,
                   p.PAYMENTTERMCode          AS PaymentTermCode,
                   p.PAYMENTTERMNAME          AS PaymentTermName,
                   p.remarks       as PaymentTermRemarks,
                   a.INCHARGEID               AS InchargeId,
                   e.EMPLOYEECODE             AS InchargeCode,
                   e.EMPLOYEENAME             AS InchargeName,
                   a.STOREID                  AS StoreId,
                   s.STORECODE                AS StoreCode,
                   s.STORENAME                AS StoreName,
                   a.fromSTOREID              AS FromStoreId,
                   fs.STORECODE               AS FromStoreCode,
                   fs.STORENAME               AS FromStoreName,
                   a.TOSTOREID                AS ToStoreId,
                   ts.STORECODE               AS ToStoreCode,
                   ts.STORENAME               AS ToStoreName,
                   a.BizTransactionTypeId     as BIZTransactionTypeId,
                   biz.BIZTRANSACTIONTYPECODE AS BIZtransactionTypeCode,
                   biz.BIZTRANSACTIONTYPENAME AS BIZtransactionTypeName,
                   dept.DEPARTMENTCODE        AS DepartmentCode,
                   dept.DEPARTMENTNAME        AS DepartmentName,
                   a.DELIVERYINSTRUCTIONS     AS DeliveryInstructions,
                   a.DELIVERYTERMS            AS DeliveryTerms,
                   a.STATUS                   AS Status,
                   CASE
                     WHEN a.STATUS = 0 THEN 'Pending'
                     WHEN a.STATUS = 1 THEN 'Active'
                     WHEN a.STATUS = 2 THEN 'Deleted'
                     WHEN a.STATUS = 3 THEN 'Amended'
                     WHEN a.STATUS = 4 THEN 'InActive'
                     WHEN a.STATUS = 5 THEN 'Archived'
                     ELSE ''
                   END                        AS StatusName,
                   CASE
                     WHEN a.modeofpayment = 0 THEN 'Cash'
                     WHEN a.modeofpayment = 1 THEN 'Credit'
                     WHEN a.modeofpayment = 2 THEN 'Counter'
                     WHEN a.modeofpayment = 3 THEN 'LC'
                     WHEN a.modeofpayment = 4 THEN 'BOE'
                     WHEN a.modeofpayment = 5 THEN 'EFT'
                     ELSE ''
                   END                        AS ModeofPayment,
                   duty.TRANSACTIONTYPECODE   AS DutyTransactionTypeCode,
                   duty.TRANSACTIONTYPENAME   AS DutyTransactionTypeName,
                   tax.TRANSACTIONTYPECODE    AS TaxTransactionTypeCode,
                   tax.TRANSACTIONTYPENAME    AS TaxTransactionTypeName,
                   v.VEHICLENUMBER            AS VehicleNumber,
                   v.VEHICLEID                AS VehicleId,
                   a.ROUTEID                  AS RouteId,
                   r.ROUTECODE                AS RouteCode,
                   r.ROUTENAME                AS RouteName,
                   a.currencyid                  AS CurrencyId,
                   cr.currencycode                AS CurrencyCode,
                   cr.currencyname                AS CurrencyName,
                   cr.currencysymbol         as CurrencySymbol,
                   CASE
                     WHEN a.SHIPMENTTYPE = 0 THEN 'Domestic'
                     WHEN a.SHIPMENTTYPE = 1 THEN 'Import'
                     WHEN a.SHIPMENTTYPE = 2 THEN 'Export'
                     ELSE ''
                   END                        AS ShipmentType
           :paymentfields
            from   TMMHEAD a
            :paymentreplace
                   ,MPARTY b,
                   MPARTYBRANCH c,
                   MBIZTRANSACTIONTYPE biz,
                   MEMPLOYEE e,
                   MPAYMENTTERM p,
                   MSTORE s,
                   MSTORE fs,
                   MSTORE ts,
                   MDEPARTMENT dept,
                   MTRANSACTIONTYPE duty,
                   MTRANSACTIONTYPE tax,
                   MVEHICLE v,
                   MROUTE r,
                   mcurrency cr
            
            where  1 = 1
                   AND a.PARTYID = b.PARTYID
                   AND a.partybranchid = c.partybranchid
                   AND a.INCHARGEID = e.EMPLOYEEID
                   AND a.PAYMENTTERMSID = p.PAYMENTTERMID
                   AND a.BIZTRANSACTIONTYPEID = biz.BIZTRANSACTIONTYPEID
                   AND a.STOREID = s.STOREID
                   AND fs.STOREID = a.FROMSTOREID
                   AND a.TOSTOREID = ts.STOREID
                   AND a.DEPARTMENTID = dept.DEPARTMENTID
                   AND a.DUTYTRANSACTIONTYPEID = duty.TRANSACTIONTYPEID
                   AND a.TAXTRANSACTIONTYPEID = tax.TRANSACTIONTYPEID
                   and a.currencyid=cr.currencyid 
                   AND a.VEHICLEID = v.VEHICLEID
                   AND a.ROUTEID = r.ROUTEID 
";
                    // Uses the same tables and joins as the detail query but has no :paymentfields
                    // marker. Its :paymentreplace marker is later filled with a newline, so
                    // instrument rows never multiply the sums.
                    strSQLSum = @"select 
                   sum( a.TOTALQUANTITY )           AS FinalTotalQuantity,
                   sum(a.TOTALGROSSWEIGHT)         AS FinalTotalGrossWeight,
                   sum(a.TOTALITEMAMOUNTPLUS )     AS FinalItemAmountPlus,
                   sum(a.TOTAIITEMAMOUNTPLUSFC)    AS FinalItemAmountPlusFC,
                   sum(a.TOTALITEMAMOUNTMINUS )    AS FinalItemAmountMinus,
                  sum( a.TOTALITEMAMOUNTMINUSfc )  AS FinalItemAmountMinusFc,
                   sum(a.TOTALOTHERAMOUNTMINUS )   AS FinalOtherAmountMinus,
                   sum(a.TOTALOTHERAMOUNTMINUSFC)  AS FinalOtherAmountMinusFc,
                   sum(a.TOTALOTHERAMOUNTPLUS)     AS FinalOtherAmountPlus,
                   sum(a.TOTALOTHERAMOUNTPLUSFC)   AS FinalOtherAmountPlusFc,
                   sum(a.TOTALNETVALUE)            AS FinalTotalNetValue,
                   sum(a.TOTALNETVALUEFC)          AS FinalTotalNetValueFc,
                  sum( a.TOTALITEMBASICVALUE )     AS FinalTotalItemBasicValue,
                   sum(a.TOTALITEMBASICVALUEFC)    AS FinalTotalItemBasicValueFc,
                  sum( a.BILLVALUE )               AS FinalBillValue,
                 sum( a.DOCUMENTVALUE )           AS FinalDocumentValue
             from   TMMHEAD a
             :paymentreplace
                   ,MPARTY b,
                   MPARTYBRANCH c,
                   MBIZTRANSACTIONTYPE biz,
                   MEMPLOYEE e,
                   MPAYMENTTERM p,
                   MSTORE s,
                   MSTORE fs,
                   MSTORE ts,
                   MDEPARTMENT dept,
                   MTRANSACTIONTYPE duty,
                   MTRANSACTIONTYPE tax,
                   MVEHICLE v,
                   MROUTE r,
                   mcurrency cr

            where  1 = 1
                   AND a.PARTYID = b.PARTYID
                   AND a.partybranchid = c.partybranchid
                   AND a.INCHARGEID = e.EMPLOYEEID
                   AND a.PAYMENTTERMSID = p.PAYMENTTERMID
                   AND a.BIZTRANSACTIONTYPEID = biz.BIZTRANSACTIONTYPEID
                   AND a.STOREID = s.STOREID
                   AND fs.STOREID = a.FROMSTOREID
                   AND a.TOSTOREID = ts.STOREID
                   AND a.DEPARTMENTID = dept.DEPARTMENTID
                   AND a.DUTYTRANSACTIONTYPEID = duty.TRANSACTIONTYPEID
                   AND a.TAXTRANSACTIONTYPEID = tax.TRANSACTIONTYPEID
                   and a.currencyid=cr.currencyid
                   AND a.VEHICLEID = v.VEHICLEID
                   AND a.ROUTEID = r.ROUTEID
";
                }
                else
                {
                    // The count query has no payment markers, so it counts matched TMMHEAD
                    // documents over the master joins only.
                    strSQL = @"select 
              count(a.documentid) as DocumentId

                from   TMMHEAD a
                   ,MPARTY b,
                   MPARTYBRANCH c,
                   MBIZTRANSACTIONTYPE biz,
                   MEMPLOYEE e,
                   MPAYMENTTERM p,
                   MSTORE s,
                   MSTORE fs,
                   MSTORE ts,
                   MDEPARTMENT dept,
                   MTRANSACTIONTYPE duty,
                   MTRANSACTIONTYPE tax,
                   MVEHICLE v,
                   MROUTE r,
                   mcurrency cr

            where  1 = 1
                   AND a.PARTYID = b.PARTYID
                   AND a.partybranchid = c.partybranchid
                   AND a.INCHARGEID = e.EMPLOYEEID
                   AND a.PAYMENTTERMSID = p.PAYMENTTERMID
                   AND a.BIZTRANSACTIONTYPEID = biz.BIZTRANSACTIONTYPEID
                   AND a.STOREID = s.STOREID
                   AND fs.STOREID = a.FROMSTOREID
                   AND a.TOSTOREID = ts.STOREID
                   AND a.DEPARTMENTID = dept.DEPARTMENTID
                   AND a.DUTYTRANSACTIONTYPEID = duty.TRANSACTIONTYPEID
                   AND a.TAXTRANSACTIONTYPEID = tax.TRANSACTIONTYPEID
                   and a.currencyid=cr.currencyid
                   AND a.VEHICLEID = v.VEHICLEID
                   AND a.ROUTEID = r.ROUTEID 
";
                }
                // With no usable status, only statuses 0 and 1 (Pending and Active in the CASE
                // above) are included. For example, an input of "x" is cleaned to "" and lands
                // here.
                if (strStatus == "")
                {
                    strSQL = strSQL + "and a.status IN (0,1)" + "\n";
                    strSQLSum = strSQLSum + "and a.status IN (0,1)" + "\n";
                }
                else
                {
                    // The cleaned list contains only digits, minus signs and commas, such as
                    // "0,1,2".
                    strSQL = strSQL + "and a.status IN(" + strStatus + ")";
                    strSQLSum = strSQLSum + "and a.status IN(" + strStatus + ")";
                }
                // Applies the request's filters first and then the user's own criteria to the same
                // text. A null criteria object leaves the SQL unchanged, so a user with no
                // UserCriteriaDTO adds no filter.
                strSQL = ApplyRegisterPaymentDetail(strSQL, CriteriaDTO, LoginDTO);
                strSQL = ApplyRegisterPaymentDetail(strSQL, LoginDTO.UserCriteriaDTO, LoginDTO);

                strSQLSum = ApplyRegisterPaymentDetail(strSQLSum, CriteriaDTO, LoginDTO);
                strSQLSum = ApplyRegisterPaymentDetail(strSQLSum, LoginDTO.UserCriteriaDTO, LoginDTO);

                // ORDER BY is appended only after every filter has been applied, because the
                // helper's conditions must come before it. The count query gets no ordering.
                if (!Count)
                {
                    strSQL = strSQL + " ORDER BY " + "\n";
                    strSQL = strSQL + " a.DocumentDate,a.DocumentNumber" + "\n";

                }
                // Pairs each marker name with its fragment by position, so both arrays must stay
                // in the same order.
                string[] strFind = new string[] { "paymentfields", "paymentreplace", "status" };
                object[] strReplace = new object[] { strSQLReport, strSQLReport2, strStatus };
                strSQL = commonFrameDAL.ChangedByNamedParam(strSQL, strFind, strReplace);
                // The totals query gets a newline in place of the payment join, so its sums stay
                // one value per document.
                strSQLSum = commonFrameDAL.ChangedByNamedParam(strSQLSum, strFind, new object[] { strSQLReport, "\n", strStatus });
                if (!Count)
                {
                    // Only the detail query is paged with the caller's window.
                    List<RegisterWithPaymentDetailsDTO> lstRegWithPaymentDetailDTO = genericNhibernateFrameDAL.ExceuteSelectQuery<RegisterWithPaymentDetailsDTO>(strSQL, LoginDTO, FirstNumber, MaxResult, null);
                    // Passing -1 for both paging values runs the totals over every matched
                    // document rather than the current page.
                    List<RegisterWithPaymentDetailsDTO> lstRegWithPaymentDetailDTOSum = genericNhibernateFrameDAL.ExceuteSelectQuery<RegisterWithPaymentDetailsDTO>(strSQLSum, LoginDTO, -1, -1, null);
                    // Copies the single totals row onto every detail row, so each page shows grand
                    // totals for the whole result. If the totals query returns no row, the Final
                    // fields keep their default values.
                    for (int i0 = 0; i0 < lstRegWithPaymentDetailDTO.Count; i0++)
                    {
                        if (lstRegWithPaymentDetailDTOSum.Count > 0)
                        {
                            lstRegWithPaymentDetailDTO[i0].FinalTotalQuantity = lstRegWithPaymentDetailDTOSum[0].FinalTotalQuantity;
                            lstRegWithPaymentDetailDTO[i0].FinalTotalGrossWeight = lstRegWithPaymentDetailDTOSum[0].FinalTotalGrossWeight;
                            lstRegWithPaymentDetailDTO[i0].FinalItemAmountPlus = lstRegWithPaymentDetailDTOSum[0].FinalItemAmountPlus;
                            lstRegWithPaymentDetailDTO[i0].FinalItemAmountPlusFC = lstRegWithPaymentDetailDTOSum[0].FinalItemAmountPlusFC;
                            lstRegWithPaymentDetailDTO[i0].FinalItemAmountMinus = lstRegWithPaymentDetailDTOSum[0].FinalItemAmountMinus;
                            lstRegWithPaymentDetailDTO[i0].FinalItemAmountMinusFc = lstRegWithPaymentDetailDTOSum[0].FinalItemAmountMinusFc;
                            lstRegWithPaymentDetailDTO[i0].FinalOtherAmountMinus = lstRegWithPaymentDetailDTOSum[0].FinalOtherAmountMinus;
                            lstRegWithPaymentDetailDTO[i0].FinalOtherAmountMinusFc = lstRegWithPaymentDetailDTOSum[0].FinalOtherAmountMinusFc;
                            lstRegWithPaymentDetailDTO[i0].FinalOtherAmountPlus = lstRegWithPaymentDetailDTOSum[0].FinalOtherAmountPlus;
                            lstRegWithPaymentDetailDTO[i0].FinalOtherAmountPlusFc = lstRegWithPaymentDetailDTOSum[0].FinalOtherAmountPlusFc;
                            lstRegWithPaymentDetailDTO[i0].FinalTotalNetValue = lstRegWithPaymentDetailDTOSum[0].FinalTotalNetValue;
                            lstRegWithPaymentDetailDTO[i0].FinalTotalNetValueFc = lstRegWithPaymentDetailDTOSum[0].FinalTotalNetValueFc;
                            lstRegWithPaymentDetailDTO[i0].FinalTotalItemBasicValue = lstRegWithPaymentDetailDTOSum[0].FinalTotalItemBasicValue;
                            lstRegWithPaymentDetailDTO[i0].FinalTotalItemBasicValueFc = lstRegWithPaymentDetailDTOSum[0].FinalTotalItemBasicValueFc;
                            lstRegWithPaymentDetailDTO[i0].FinalBillValue = lstRegWithPaymentDetailDTOSum[0].FinalBillValue;
                            lstRegWithPaymentDetailDTO[i0].FinalDocumentValue = lstRegWithPaymentDetailDTOSum[0].FinalDocumentValue;
                        }
                    }
                    return lstRegWithPaymentDetailDTO;
                }
                else
                {
                    // Count mode returns a one-element list. Its only DTO carries NumberOfRecords
                    // and nothing else.
                    List<RegisterWithPaymentDetailsDTO> lstRegWithPaymentDetailDTO = new List<RegisterWithPaymentDetailsDTO>();
                    RegisterWithPaymentDetailsDTO registerDTO = new RegisterWithPaymentDetailsDTO();
                    int Count1 = genericNhibernateFrameDAL.TotalCountSql(strSQL, LoginDTO, true);
                    registerDTO.NumberOfRecords = Count1;
                    lstRegWithPaymentDetailDTO.Add(registerDTO);
                    return lstRegWithPaymentDetailDTO;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                genericNhibernateFrameDAL = null;
                commonFunctionFrameDAL = null;
                commonFrameDAL = null;
            }
        }

        /// <summary>
        /// Splits on commas, trims spaces and then single quotes, and keeps only parts that parse
        /// as a long. For example, "'0', 1, x,2" becomes "0,1,2". The result is rebuilt from parsed
        /// numbers, so only numeric text reaches the IN clause.
        /// </summary>
        private string CleanStatusList(string status)
        {
            List<string> values = new List<string>();
            if (string.IsNullOrEmpty(status))
            {
                return "";
            }
            foreach (string part in status.Split(','))
            {
                long value;
                if (long.TryParse(part.Trim().Trim('\''), out value))
                {
                    values.Add(value.ToString());
                }
            }
            return string.Join(",", values);
        }

        /// <summary>
        /// Adds the register's filters to sql through ApplyCriteria using the alias map below. It
        /// returns sql unchanged when CriteriaDTO is null, which lets callers pass
        /// LoginDTO.UserCriteriaDTO without checking it first.
        /// </summary>
        public string ApplyRegisterPaymentDetail(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    String[,] CustomCriteriaArray = {
   {"OUId","a.ouid"},
   {"PeriodFromDate","a.documentdate"},
   {"PeriodToDate","a.documentdate"},
   {"BIZTransactionTypeId","a.biztransactiontypeid"},
   {"BIZTransactionClassId","biz.BIZTransactionClassId"},
   {"BIZTransactionSubClassId","biz.BIZTransactionSubClassId"},
   {"BIZTransactionId","biz.BIZTransactionId"},
   {"DutyTransactionTypeId","a.DutyTransactionTypeId"},
   {"TaxTransactionTypeId","a.TaxTransactionTypeId"},
   {"FromDocumentId","a.documentid"},
   {"ToDocumentId","a.documentid"},
   {"PartyId","a.partyid"},
   {"PartyBranchId","a.partybranchid"},
   {"InchargeId","a.InchargeId"},
   {"StoreId","a.storeid"},
   {"FromStoreId","a.FromStoreId"},
   {"ToStoreId","a.ToStoreId"},
   {"ModeofPayment","a.modeofpayment"},
                                               };
                    sql = commonFunctionFrameDAL.ApplyCriteria(sql, CustomCriteriaArray, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Lists documents in the chosen business-transaction classes whose LR number is empty, or
        /// their count when Iscount is true. It runs through a lazy-loading DAL that is committed
        /// on success and rolled back on failure.
        /// </summary>
        public List<LRPendingDTO> GetLRPending(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Iscount = false)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL lazyLoadingFrameDAL = null;
            try
            {
                string query = " ";
                // This class id is used when the criteria contain no biztransactionclassid entry.
                string classID = "-1799999904";
                if (CriteriaDTO != null)
                {
                    for (int i0 = 0; i0 < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i0++)
                    {

                        // The match is against the lowercase literal after lowercasing FieldName,
                        // so it is case-insensitive. When several entries match, the last one
                        // wins, and its value becomes the text placed inside IN (...).
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i0].FieldName.ToLower() == "biztransactionclassid")
                        {
                            DateTime lastLoginTime = commonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i0].FieldValue));
                            classID = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i0].FieldValue);

                        }
                    }
                }
              
                // Created only after the criteria loop, so an exception thrown in that loop
                // happens before any session exists.
                lazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,true,false) ;
                List<LRPendingDTO> lrPendingList = new List<LRPendingDTO>();
                
               
                // Inner joins through comma-separated tables require a ship-to address with a
                // city, a transporter party, a vehicle, a driver and an insurance record.
                // MODEOFDELIVERY must be between 0 and 4. The LEN test keeps only empty-string LR
                // numbers; a NULL LR number fails it, since LEN of NULL is NULL.
                query = @"select 
                a.Documentnumber as DocumentNumber,
                a.documentdate as DocumentDate,
                a.totalnetvalue as TotalNetValue,
                b.partycode as PartyCode,
                b.partyname as PartyName,
                d.Addressline1 as AddressLine1,
                d.addressline2 as AddressLine2,
                d.addressline3 as AddressLine3,
                d.addressline4 as AddressLine4,
                d.zipcode as ZIPCode,
                e.cityname as CityName,
                f.partycode as TransporterCode,
                f.partyname as TransporterName,
                g.vehiclenumber as VehicleNumber,
                h.drivername as DriverName,
                a.lrnumber as LRNumber,
                a.lrdate as LRDate,
                i.policynumber as PolicyNumber
              from 
                tmmhead a,
                mparty b,
                Mbiztransactiontype c,
                maddress d,
                mcity e,
                mparty f,
                mvehicle g,
                mdriver h,
                minsurance i
              where 
                a.partyid=b.partyid 
                and a.biztransactiontypeid=c.biztransactiontypeid 
                and c.biztransactionclassid in (:biztransactionclassid)
                and a.shiptoaddressid=d.addressid
                and d.cityid=e.cityid
                and a.MODEOFDELIVERY in (0,1,2,3,4)
                and a.transporterid = f.partyid
                and a.vehicleid = g.vehicleid
                and a.driverid = h.driverid
                and a.insuranceid=i.insuranceid 
                and  len(a.lrnumber) =0  
";
                // Request filters and then the user's filters are applied while the
                // :biztransactionclassid marker is still in the text. The class id is substituted
                // afterwards.
                query = ApplyGetLRPending(query, CriteriaDTO, LoginDTO);
                query = ApplyGetLRPending(query, LoginDTO.UserCriteriaDTO, LoginDTO);
                string[] strFindClass1 = new string[] { "biztransactionclassid"};
                object[] strReplaceClass1 = new object[] { classID };
                // Puts classID inside the IN list, so a comma-separated value selects several
                // classes.
                query = commonFunctionFrameDAL.ChangedByNamedParam(query, strFindClass1, strReplaceClass1);
               
                // The same query text serves both modes. Count mode returns one DTO with
                // NumberOfRecords set.
                if ((!Iscount))
                {
                    lrPendingList = lazyLoadingFrameDAL.ExceuteSelectQuery<LRPendingDTO>(query, LoginDTO, FirstNumber, MaxResult, null);
                }
                else
                {
                    LRPendingDTO lrpendingDTO = new LRPendingDTO();
                    int Count = lazyLoadingFrameDAL.TotalCountSql(query, LoginDTO, true);
                    lrpendingDTO.NumberOfRecords = Count;
                    lrPendingList.Add(lrpendingDTO);
                }
                // Commit runs only after the query succeeded, on both the row path and the count
                // path.
                lazyLoadingFrameDAL.Commit();
                return lrPendingList;
            }
            catch (Exception ex)
            {
                // The null check covers failures that happen before the lazy-loading DAL is
                // created, where there is no session to roll back.
                if (lazyLoadingFrameDAL != null)
                {
                    lazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                commonFunctionFrameDAL = null;
                lazyLoadingFrameDAL = null;
            }


        }

        
        /// <summary>
        /// Adds the LR-pending filters through ApplyCriteria and returns sql unchanged for a null
        /// CriteriaDTO. Business-transaction class is not in this map; GetLRPending handles it
        /// through its own marker.
        /// </summary>
        public string ApplyGetLRPending(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // In the LR query, alias c is the business-transaction type table, so
                    // BIZTransactionId maps to c here rather than to biz as in the register map.
                    String[,] CustomCriteriaArray = {
   {"OUId","a.ouid"},
   {"PeriodFromDate","a.documentdate"},
   {"PeriodToDate","a.documentdate"},
   {"PartyId","a.PartyId"},
   {"BIZTransactionTypeId","a.BIZTransactionTypeId"},
   {"BIZTransactionId","c.BIZTransactionId"},
                                               };
                    sql = commonFunctionFrameDAL.ApplyCriteria(sql, CustomCriteriaArray, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionFrameDAL = null;
            }


        }
    }
}
