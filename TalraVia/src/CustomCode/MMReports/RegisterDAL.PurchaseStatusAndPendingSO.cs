/*
 * Builds and runs two report queries as SQL Server text over document header and line tables, and
 * returns the rows as report DTOs. The pending report groups document lines per item and SKU. It
 * sums quantities by business transaction class and takes the pending figures from a position
 * view. The status report follows each document line through allocation rows to follow-on
 * documents, their vouchers and their bill allocations. Each report method reads option values
 * from the first criteria section, opens a DAL object, applies criteria twice (request, then
 * user), fills named values and runs the query paged or as a count. A successful call commits, and
 * a failure after the DAL object exists rolls back.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;

namespace TalraVia.CustomCode.MMReports
{
    public partial class RegisterDAL : IRegisterDAL
    {
        /// <summary>
        /// Returns one row per item and SKU for the requested page, or in count mode a one-element
        /// list that carries NumberOfRecords. The SQL is assembled in a fixed order: base select
        /// and WHERE, criteria, GROUP BY, optional HAVING, ORDER BY, then named-value substitution.
        /// That order matters because each step appends to the end of the text.
        /// </summary>
        public List<PendingPOBASEDSOREPORT> GETPendingPOSOBasedReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Iscount = false)
        {
            // _common supplies the epoch conversion, the criteria helper and the named-value
            // substitution used throughout the method.
            ICommonFunctionFrameDAL _common = new CommonFunctionFrameDAL();

            // Stays null until the criteria have been read, so a failure while parsing skips the
            // rollback in the catch block.
            IGenericLazyLoadingFrameDAL genObjDAL = null;
            string Sql = " ";
            try
            {

                string fromDate = "";
                string toDate = "";
                string havingCondition = "";

                // A null criteria object is rejected before the loop below dereferences it, and
                // before any DAL object exists.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }

                // Only the first section's attributes are scanned. Names are compared lower-cased,
                // so "PeriodFromDate" and "periodfromdate" both match. When a name appears more
                // than once, the last occurrence wins because each match overwrites the variable.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        // The field value is read as an epoch number and turned into a date by
                        // FromEpoch. It is then written as a two-digit day, an abbreviated month
                        // name and a four-digit year, with the month name taken from the current
                        // culture.
                        fromDate = _common.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");

                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        toDate = _common.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                  if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "havingcondition".ToLower())
                    {
                        // Kept as raw text. Only the exact strings "0", "1" and "2" change the
                        // query further down; any other value, including empty, adds no HAVING
                        // clause.
                        havingCondition = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }

                }


                // Created only after the criteria parsed without error, so from here on any
                // exception leads to Rollback in the catch block.
                genObjDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // ReceivedQuantity sums line quantities of three transaction classes, and
                // SOQuantity sums those of one other class. Each uses CASE, so a line of another
                // class adds 0. The pending-position view row joins to every line with the same
                // item, SKU and header OU, so its values repeat within a group. Using max keeps
                // one value per group instead of multiplying it by the line count. The text ends
                // with WHERE conditions, which the criteria step and the GROUP BY appended below
                // build on.
                Sql = @"select
            i.itemid as ItemId,
                i.itemcode as ItemCode,
                i.itemname as ItemName,
                s.skuid as SKUId,
                s.skucode as SKUCode,
                s.skuname as SKUName,
                sum(case when bt.biztransactionclassid in (-1499999974, -1799999918,-1799999912) then d.TRANSACTIONACTUALQUANTITY else 0 end) ReceivedQuantity,
                sum(case when bt.biztransactionclassid in (-1799999905) then d.TRANSACTIONACTUALQUANTITY else 0 end) SOQuantity,
                max(pp.DEMANDPENDING) DemandQuantity,
                max(pp.SUPPLYPENDING) SupplyQuantity,
                max(pp.NETSUPPLYDEMAND ) NetSupplyDemand
             from
                mitem i ,
                vsku s,
                mitemou o,
                tmmhead h
                left outer join TMMDETAIL d on (h.documentid = d.documentid)
                left outer join vPENDINGPOSITION pp on (d.itemid = pp.itemid and d.skuid = pp.skuid and pp.ouid=h.ouid),
                MBIZTRANSACTIONTYPE BT
             where
                i.itemid = o.itemid
                and i.itemid = s.itemid
                and i.itemid = d.itemid
                and s.skuid = d.skuid
                AND H.BIZTRANSACTIONTYPEID = BT.BIZTRANSACTIONTYPEID
                and h.OUID = o.ouid
            and h.STATUS in (0,1)
             and i.ISSALEABLEITEM = 0
                AND bt.BIZTRANSACTIONCLASSID in ( -1499999974, -1799999918,-1799999912,-1799999905)
";

                // Request criteria go first, then the logged-in user's own criteria. Each pass
                // returns the text unchanged when its criteria object is null, so a user without
                // criteria adds nothing. Both passes must run before GROUP BY is appended, while
                // the text still ends with WHERE conditions.
                Sql = ApplyPendingPobasedSOReport(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplyPendingPobasedSOReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);



                    // Every non-aggregated selected column, including the id columns, is listed
                    // here, as SQL Server requires for a grouped select.
                    Sql = Sql + @"group by i.itemcode,i.itemname,s.skucode,s.skuname,i.ITEMID ,s.SKUid
";
                    // Picks a filter on the grouped sums. "0" keeps groups where received exceeds
                    // SO quantity, "1" keeps those where it is lower, and "2" keeps those where
                    // anything was received. Example: received 10 and SO 4 is kept under "0" and
                    // "2" and dropped under "1". Received 0 and SO 0 is dropped under all three,
                    // and any equal pair is dropped by both "0" and "1".
                    if (havingCondition == "0")
                    Sql = Sql + "having sum(case when bt.biztransactionclassid in (-1499999974, -1799999918,-1799999912) then d.TRANSACTIONACTUALQUANTITY else 0 end)\r\n>   sum(case when bt.biztransactionclassid in (-1799999905) then d.TRANSACTIONACTUALQUANTITY else 0 end)\r\n";
                    else if (havingCondition == "1")
                    Sql = Sql + "having sum(case when bt.biztransactionclassid in (-1499999974, -1799999918,-1799999912) then d.TRANSACTIONACTUALQUANTITY else 0 end)\r\n<   sum(case when bt.biztransactionclassid in (-1799999905) then d.TRANSACTIONACTUALQUANTITY else 0 end)\r\n";

                    else if (havingCondition == "2")
                    Sql = Sql + "having sum(case when bt.biztransactionclassid in (-1499999974, -1799999918,-1799999912) then d.TRANSACTIONACTUALQUANTITY else 0 end)\r\n>   0\r\n";

                    else { }
                    // Appended last because ORDER BY has to follow GROUP BY and any HAVING clause.
                    Sql = Sql + "order by i.itemcode\r\n";
                // Names and values are paired by position, so both arrays must keep the same
                // order.
                string[] paramName = {"periodfromdate", "periodtodate", "havingcondition"};
                object[] paramValue = {fromDate, toDate,havingCondition};
                // Fills the three values into the SQL text by their names. It runs after all text
                // has been appended, so it sees the complete query, including anything the
                // criteria helpers added.
                Sql = _common.ChangedByNamedParam(Sql, paramName, paramValue);

                #region Invoke select statement for get the result in DTO form
                if (!Iscount)
                {
                    // FirstNumber and MaxResult are passed as the paging window. The commit that
                    // follows is the success counterpart of the rollback in the catch block.
                    List<PendingPOBASEDSOREPORT> pendingPOBASEDSOREPORT = genObjDAL.ExceuteSelectQuery<PendingPOBASEDSOREPORT>(Sql, LoginDTO, FirstNumber, MaxResult);
                    genObjDAL.Commit();
                    return pendingPOBASEDSOREPORT;
                }
                else
                {
                    List<PendingPOBASEDSOREPORT> reptList = new List<PendingPOBASEDSOREPORT>();
                    PendingPOBASEDSOREPORT rept = new PendingPOBASEDSOREPORT();
                    int count = 0;
                    rept.NumberOfRecords = count;
                    reptList.Add(rept);
                    genObjDAL.Commit();

                    return reptList;
                }


                #endregion
            }
            catch (Exception ex)
            {

                // Rolls back only when the DAL object was created. A null criteria object or an
                // unconvertible date value fails before that and is simply rethrown.
                if (genObjDAL != null) {  genObjDAL.Rollback(); }
                throw ex;
            }
            finally { _common = null; genObjDAL = null; }
        }

        /// <summary>
        /// Applies one criteria object to the pending report SQL and returns the new text, or the
        /// input unchanged when the object is null. Each row of the table pairs a criteria field
        /// name with the column expression it targets. These use the aliases of the pending query:
        /// o for mitemou, i for mitem, s for vsku. Renaming those aliases in the query requires
        /// updating this table too. OUId resolves to o.ouid, which the query's WHERE clause ties to
        /// the header OU.
        /// </summary>
        public string ApplyPendingPobasedSOReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _common = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] fieldName = new string[,]{
                        { "OUId","o.ouid" },
                        {"ItemCategoryId","i.CATEGORYID"},
                        { "ItemId","i.itemid"},
                        { "SKUId","s.SKUId" }
                    };

                    sql = _common.ApplyCriteria(sql, fieldName, CriteriaDTO, LoginDTO);
                }

                return sql;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                _common = null;
            }
        }

        /// <summary>
        /// Returns the rows for the requested page, or in count mode a one-element list whose
        /// NumberOfRecords comes from TotalCountSql. Detail and count modes build separate SQL
        /// texts with the same join chain, so a change to one chain usually has to be made in the
        /// other. Only the detail text receives ORDER BY.
        /// </summary>
        public List<PurchaseStatusReportDTO> GETPurchaseStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Iscount = false)
        {
            ICommonFunctionFrameDAL _common = new CommonFunctionFrameDAL();

            IGenericLazyLoadingFrameDAL genObjDAL = null;
            string Sql = " ";
            try
            {

                string fromDate = "";
                string toDate = "";
                // Defaults to "-1" when no OU criterion is given, because it is always substituted
                // into the pending-allocation function call.
                string ouId = "-1";

                // Rejected before any attribute is read and before the DAL object exists, so the
                // catch block attempts no rollback for it.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }

                // Same scan rules as the pending report: first section only, lower-cased names,
                // and the last duplicate wins.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        fromDate = _common.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");

                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        // toDate ends up as the first argument of the FNPENDINGallocation call in
                        // both SQL texts, through the ':periodtodate' placeholder.
                        toDate = _common.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }


                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid".ToLower())
                    {
                        // Single quotes are doubled because the value is placed inside the quoted
                        // ':ouid' argument of the function call. A value like A'B becomes A''B and
                        // stays a single string literal.
                        ouId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue).Replace("'", "''");
                    }


                }


                // Created only after parsing, so parse failures are rethrown without a rollback.
                genObjDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // With no to-date criterion, a far-future sentinel parsed from the literal is used
                // so the function call still gets a value. It is formatted year/month/day rather
                // than in the day/month-name/year form used for parsed dates.
                if (toDate == "")
                {

                    toDate = Convert.ToDateTime("9999-12-31").ToString("yyyy/MM/dd");
                }

                #region SQL
                // PendingQuantity is numbered within each document a, so only the first row of a
                // document, in line and grn order, carries the pending quantity and the rest show
                // 0. Example: a document with pending 5 spread over three rows yields 5, 0, 0,
                // which sums to 5. The MR, MIN and MINS column groups split grn values by grn's
                // transaction class, with '' or 0 where the class does not match.
                if (!Iscount)
                {

                    // Starting from header a and line t, each hop follows an allocation row of
                    // type 0 keyed by the source document's header, line and transaction type. ta
                    // leads to the grn lines loaded from it and ga to the ins lines. ia, or ga
                    // when no inspection of the required class matched, leads to the p lines.
                    // Vouchers posted from p, their lines on p's party account and their bill
                    // allocations come next. Paid sums the linked allocations through OUTER APPLY,
                    // while the tba join repeats the same condition to list each allocation with
                    // its voucher. Every left join here can multiply rows.
                    Sql = "select\r\n" +
                 "                  a.DOCUMENTID  DocumentId,\r\n" +
                  "                  a.DOCUMENTNUMBER as DocumentNumber, \r\n" +
                  "                   a.DOCUMENTDATE as DocumentDate  ,\r\n" +
                  "                  c.partyid as  PartyId, \r\n" +
                  "                  c.PARTYCODE as PartyCode ,  \r\n" +
                  "                  c.PARTYNAME as PartyName ,  \r\n" +
                  "                  b.PARTYBRANCHCODE as PartyBranchCode ,  \r\n" +
                  "                  b.PARTYBRANCHNAME as PartyBranchName ,\r\n" +
                  "                  t.SLNO as SlNo, \r\n" +
                  "                  i.itemcode as ItemCode, \r\n" +
                  "                  i.itemname as ItemName, \r\n" +
                  "                   s.skucode as SKUCode, \r\n" +
                  "                 s.skuname as SKUName, \r\n" +
                  "                  t.TRANSACTIONQUANTITY POQty,\r\n" +
                  "                  t.BILLVALUEDETAIL POItemValue,\r\n" +
                  "                  a.TOTALNETVALUE  POValue,\r\n" +

             "             case when row_number() over (partition  by  a.documentid  order by a.documentid,t.slno,grn.documentid) =1 then pendingallocationview.pendingquantity  else 0 end AS PendingQuantity,\r\n" +

                  "                  a.DESPATCHEDON PlannedDeliveryDate, \r\n" +
                  "                  a.DELIVERYTERMS as DeliveryTerms ,\r\n" +
                  "                  a.PAYMENTTERMSREMARKS as PaymentTermRemarks ,\r\n" +
                  "                  grn.DOCUMENTID  AS  GRNId ,\r\n" +
                  "                  GRN.documentDate as GRNDate ,\r\n" +
                  "                  grn.documentNumber GRNNumber ,\r\n" +
                  "                  grnd.TRANSACTIONQUANTITY  GRNQty, \r\n" +
                  "                  grnd.BILLVALUEDETAIL GRNItemValue,\r\n" +
                  "                  grn.BILLVALUE  GRNValue,\r\n" +
                 "                 grnd.Goodquantity as GRNGoodQty,\r\n" +
                 "                 grnd.RejectedQuantity as GRNRejectedQty,\r\n" +
                 "                 grnd.ReworkQuantity as GRNReworkQty,\r\n" +
                 " grnd.OtherQuantity as GRNOtherQty, \r\n\r\n" +
                "                grnbt.BIZTRANSACTIONCLASSID as GRNClassId,\r\n" +
                "                grnd.loadfromallocationid as LoadFromAllocationId,\r\n" +
                "                grnd.stockposttype as StockPostType,\r\n\r\n" +

                "                case when grnbt.BIZTRANSACTIONCLASSID in (-1399999875 ) then grn.documentNumber else '' end as MRNumber,\r\n" +
                "                case when grnbt.BIZTRANSACTIONCLASSID in (-1399999875 ) then grn.documentDate else '' end as MRDate,\r\n" +
                "                case when grnbt.BIZTRANSACTIONCLASSID in (-1399999875) then grnd.TRANSACTIONQUANTITY else 0 end as MRQty,\r\n" +
                "                case when grnbt.BIZTRANSACTIONCLASSID in (-1399999875) then grnd.BILLVALUEDETAIL else 0 end as MRItemValue,\r\n" +
                "                case when grnbt.BIZTRANSACTIONCLASSID in (-1399999875) then grn.BILLVALUE else 0 end as MRValue,\r\n\r\n" +

                "                case when grnbt.BIZTRANSACTIONCLASSID in (-1499999974,-1399999943 ) then grn.documentNumber else '' end as MINNumber,\r\n" +
                "                case when grnbt.BIZTRANSACTIONCLASSID in (-1499999974,-1399999943 ) then grn.documentDate else '' end as MINDate,\r\n" +
                "                case when grnbt.BIZTRANSACTIONCLASSID in (-1499999974,-1399999943) then grnd.TRANSACTIONQUANTITY else 0 end as MINQty,\r\n" +
                "                case when grnbt.BIZTRANSACTIONCLASSID in (-1499999974,-1399999943) then grnd.BILLVALUEDETAIL else 0 end as MINItemValue,\r\n" +
                "                case when grnbt.BIZTRANSACTIONCLASSID in (-1499999974,-1399999943) then grn.BILLVALUE else 0 end as MINValue,\r\n\r\n" +

                 "                case when grnbt.BIZTRANSACTIONCLASSID in (-1799999918 ,-1399999942 ) then grn.documentNumber else '' end as MINSNumber,\r\n" +
                  "                case when grnbt.BIZTRANSACTIONCLASSID in (-1799999918 ,-1399999942 ) then grn.documentDate else '' end as MINSDate,\r\n" +
                "                case when grnbt.BIZTRANSACTIONCLASSID in (-1799999918 ,-1399999942) then grnd.TRANSACTIONQUANTITY else 0 end as MINSQty,\r\n" +
                "                case when grnbt.BIZTRANSACTIONCLASSID in (-1799999918 ,-1399999942) then grnd.BILLVALUEDETAIL else 0 end as MINSItemValue,\r\n" +
                "                case when grnbt.BIZTRANSACTIONCLASSID in (-1799999918 ,-1399999942) then grn.BILLVALUE else 0 end as MINSValue,\r\n\r\n" +
             "\r\n" +
                  "                  ins.documentid  InspId, \r\n" +
                  "                  ins.documentdate  InsDate ,\r\n" +
                  "                  ins.DOCUMENTNUMBER InsNumber ,\r\n" +
                  "                  insd.TRANSACTIONQUANTITY InsQty ," +
                  "                  insd.Goodquantity as InspectionGoodQty,\r\n                  insd.RejectedQuantity as InspectionRejectedQty,\r\n                  insd.ReworkQuantity as InspectionReworkQty, \r\n\r\n" +
                  "                  insd.BILLVALUEDETAIL InsValue,\r\n" +
                  "                  P.documentid   PJVId,   \r\n" +
                  "                  p.documentdate    PJVDate ,\r\n" +
                  "                  P.DOCUMENTNUMBER   PJVNumber ,\r\n" +
                 "                  P.PARTYREFERENCENUMBER as PartyReferenceNumber  , \r\n" +
                 "                  P.PARTYREFERENCEDATE as PartyReferenceDate ,\r\n" +
                  "                  pd.TRANSACTIONQUANTITY   PJVQty ,\r\n" +
                  "                  pd.billvaluedetail PJVDetailValue," +
                  "                  p.BILLVALUE  PJVValue,\r\n" +
                  "                  v.voucherid as VoucherId,  \r\n" +
                  "                  v.VOUCHERNUMBER as VoucherNumber ,\r\n" +
             "                  v.voucherdate as VoucherDate,\r\n" +
                  "                  vd.VOUCHERAMOUNT as VoucherAmount , \r\n                 \r" +
                  "                  abs(vb.ALLOCATEDAMOUNT) AllocatedAmount , \r\n " +
                  "                  paid.Paidamt as PaidAmount,\r\n" +
                  "                  tba.ALLOCATEDAMOUNT as BillAllocatedAmount, \r\n" +
                  "                  atv.VOUCHERNUMBER as BillVoucherNumber,\r\n" +
                  "                  atv.VOUCHERDATE  as BillVoucherDate,\r\n" +
"tmms.SCHEDULEDATE as ScheduleDate,\r\n"+
"tmms.schedulequantity as ScheduleQuantity\r\n" +
                  "                from\r\n" +
                  "                tmmhead a\r\n" +
                   " left outer join tmmdetail t on (a.DOCUMENTID = t.DOCUMENTID)\r\n" +
"left outer join tmmschedule tmms on (tmms.documentdetailid = t.documentdetailid and tmms.DOCUMENTID=t.DOCUMENTID)"+
                  " left outer join tallocation ta on (ta.biztransactiontypeid = a.biztransactiontypeid\r\n" +
                  " and ta.objectheaderid  = a.documentid and ta.objectid = t.documentdetailid and ta.allocationtype = 0)\r\n" +
                     "  left outer join FNPENDINGallocation (':periodtodate',':ouid','-1','-1') pendingallocationview on (ta.allocationid=pendingallocationview.allotedallocationid)  " +


                  " left outer join tmmdetail Grnd on (grnd.loadfromallocationid = ta.allocationid)\r\n" +
                  " left outer join tmmhead   Grn  on (grnd.documentid   = grn.documentid)\r\n" +

                " left outer join MBIZTRANSACTIONTYPE  grnBT  on (grn.BIZTRANSACTIONTYPEID = grnbt.BIZTRANSACTIONTYPEID\r\n" +
               " ) \r\n" +

                  " left outer join tallocation ga on (ga.biztransactiontypeid = grn.biztransactiontypeid\r\n" +
                  " and ga.objectheaderid  = grn.documentid and ga.objectid = grnd.documentdetailid and ga.allocationtype = 0)\r\n" +

                   " left outer join tmmdetail insd on (insd.loadfromallocationid = ga.allocationid)\r\n" +
                  " left outer join tmmhead   ins  on (insd.documentid   = ins.documentid)\r\n" +
                  " left outer join MBIZTRANSACTIONTYPE  insBT  on (ins.BIZTRANSACTIONTYPEID = insbt.BIZTRANSACTIONTYPEID\r\n" +
                  " and insbt.BIZTRANSACTIONCLASSID = -1799999910) \r\n" + // insp
                  " left outer join tallocation ia on (ia.biztransactiontypeid = ins.biztransactiontypeid\r\n" +
                  " and ia.objectheaderid  = ins.documentid and ia.objectid = insd.documentdetailid and ia.allocationtype = 0)\r\n" +
 
                  " left outer join tmmdetail pd on (pd.loadfromallocationid = case when isnull(insbt.biztransactiontypeid,-1) <>-1\r\n" +
                                                              "     then ia.allocationid else ISNULL(ga.ALLOCATIONID,-1) end  and pd.loadfromallocationid <>-1)\r\n" +
                  " left outer join tmmhead   p  on (pd.documentid   = p.documentid)\r\n" +
                  " left outer join MBIZTRANSACTIONTYPE  PBT  on (P.BIZTRANSACTIONTYPEID = Pbt.BIZTRANSACTIONTYPEID\r\n" +
                  " and Pbt.BIZTRANSACTIONCLASSID = -1799999923) \r\n" + // PJV
                  " left outer join tvoucher v on (v.POSTEDFROMID = p.DOCUMENTID\r\n" +
                  " and v.POSTEDFROMBIZTRANSACTIONTYPEID = p.biztransactiontypeid)\r\n" +
                 "left outer join tvoucherdetail vd on (vd.VOUCHERID  = v.VOUCHERID\r\n" +
                  "  and vd.VOUCHERACCOUNTID              = P.Partyid  )\r\n" +
             
                "left outer join tbillallocation vb on (vd.VOUCHERDETAILID   = vb.VOUCHERDETAILID)\r\n" +
                "outer apply   (select sum(tba.allocatedamount) Paidamt from tbillallocation tba where\r\n" +
                "                    (\r\n" +
                  "  (tba.ALLOCATIONLINEID     = vb.BILLALLOCATIONLINEID  and tba.allocationtype in (2))\r\n" +
                "or (tba.billALLOCATIONLINEID = vb.BILLALLOCATIONLINEID  and tba.allocationtype not in (0))\r\n" +
                  " )\r\n" +
                ") Paid      \r" +

                "Left outer join  tbillallocation tba on (\r\n" +
                  "  (tba.ALLOCATIONLINEID     = vb.BILLALLOCATIONLINEID  and tba.allocationtype in (2))\r\n" +
                "or (tba.billALLOCATIONLINEID = vb.BILLALLOCATIONLINEID  and tba.allocationtype not in (0))\r\n" +
                  "   )\r\n" +
                "left outer join TVOUCHERDETAIL atvd on (tba.VOUCHERDETAILID = atvd.VOUCHERDETAILID )\r\n" +
                 " left outer join TVOUCHEr  atv on (atvd.VOUCHERID = atv.VOUCHERid)\r\n" +
                ",\r\n" +
                 " MPARTYBRANCH b,\r\n" +
                 " MPARTY c,\r\n" +
                 " MCURRENCY d,\r\n" +
                 " MBIZTRANSACTIONTYPE e,\r\n" +
                 " mitem i,\r\n" +
                 " msku s \r\n" +
                "where\r\n" +
                "a.PARTYBRANCHID = b.PARTYBRANCHID\r\n" +
                  "  and   b.PARTYID               = c.partyid\r\n" +
                  "  and   a.CURRENCYID            = d.CURRENCYID\r\n" +
                  "  and   a.BIZTRANSACTIONTYPEID  = e.BIZTRANSACTIONTYPEID\r\n\r\n" +

                  "  and   i.itemid = t.itemid\r\n " +
             "and t.skuid=s.skuid\r\n"+
                  "  and   a.status in (0,1)\r\n";
                }
                else
                {

                    // With no GROUP BY, the single count equals the number of joined rows rather
                    // than distinct documents. It runs over the same chain as the detail query,
                    // except that grnBT is limited to two classes in its join condition. The SQL
                    // line comment in that join ends at the CRLF after it, and removing that line
                    // break would comment out the rest of the query. In the pd join, isnull turns
                    // a missing inspection type into -1 so the CASE falls back to ga. A missing ga
                    // becomes -1, which the extra pd condition never matches.
                    Sql = "select\r\n" +
                 " count (a.documentid) as DocumentId\r\n" +
                  "               from\r\n" +
                  "                tmmhead a\r\n" +
                   " left outer join tmmdetail t on (a.DOCUMENTID = t.DOCUMENTID)\r\n" +
"left outer join tmmschedule tmms on (tmms.documentdetailid = t.documentdetailid and tmms.DOCUMENTID=t.DOCUMENTID)"+
                  " left outer join tallocation ta on (ta.biztransactiontypeid = a.biztransactiontypeid\r\n" +
                  " and ta.objectheaderid  = a.documentid and ta.objectid = t.documentdetailid and ta.allocationtype = 0)\r\n" +
                     "  left outer join FNPENDINGallocation (':periodtodate',':ouid','-1','-1') pendingallocationview on (ta.allocationid=pendingallocationview.allotedallocationid)  " +
                  " left outer join tmmdetail Grnd on (grnd.loadfromallocationid = ta.allocationid)\r\n" +
                  " left outer join tmmhead   Grn  on (grnd.documentid   = grn.documentid)\r\n" +
                 " left outer join MBIZTRANSACTIONTYPE  grnBT  on (grn.BIZTRANSACTIONTYPEID = grnbt.BIZTRANSACTIONTYPEID\r\n" +
                " and grnbt.BIZTRANSACTIONCLASSID  in (-1499999974,-1799999918)  ) -- min , mininsp \r\n" +
                  " left outer join tallocation ga on (ga.biztransactiontypeid = grn.biztransactiontypeid\r\n" +
                  " and ga.objectheaderid  = grn.documentid and ga.objectid = grnd.documentdetailid and ga.allocationtype = 0)\r\n" +

                   " left outer join tmmdetail insd on (insd.loadfromallocationid = ga.allocationid)\r\n" +
                  " left outer join tmmhead   ins  on (insd.documentid   = ins.documentid)\r\n" +
                  " left outer join MBIZTRANSACTIONTYPE  insBT  on (ins.BIZTRANSACTIONTYPEID = insbt.BIZTRANSACTIONTYPEID\r\n" +
                  " and insbt.BIZTRANSACTIONCLASSID = -1799999910) \r\n" + // insp
                  " left outer join tallocation ia on (ia.biztransactiontypeid = ins.biztransactiontypeid\r\n" +
                  " and ia.objectheaderid  = ins.documentid and ia.objectid = insd.documentdetailid and ia.allocationtype = 0)\r\n" +

                  " left outer join tmmdetail pd on (pd.loadfromallocationid = case when isnull(insbt.biztransactiontypeid,-1) <>-1\r\n" +
                                                              "     then ia.allocationid else ISNULL(ga.ALLOCATIONID,-1) end  and pd.loadfromallocationid <>-1)\r\n" +
                  " left outer join tmmhead   p  on (pd.documentid   = p.documentid)\r\n" +
                  " left outer join MBIZTRANSACTIONTYPE  PBT  on (P.BIZTRANSACTIONTYPEID = Pbt.BIZTRANSACTIONTYPEID\r\n" +
                  " and Pbt.BIZTRANSACTIONCLASSID = -1799999923) \r\n" + // PJV
                  " left outer join tvoucher v on (v.POSTEDFROMID = p.DOCUMENTID\r\n" +
                  " and v.POSTEDFROMBIZTRANSACTIONTYPEID = p.biztransactiontypeid)\r\n" +
                 "left outer join tvoucherdetail vd on (vd.VOUCHERID  = v.VOUCHERID\r\n" +
                  "  and vd.VOUCHERACCOUNTID              = P.Partyid  )\r\n" +
             
                "left outer join tbillallocation vb on (vd.VOUCHERDETAILID   = vb.VOUCHERDETAILID)\r\n" +
                "outer apply   (select sum(tba.allocatedamount) Paidamt from tbillallocation tba where\r\n" +
                "                    (\r\n" +
                  "  (tba.ALLOCATIONLINEID     = vb.BILLALLOCATIONLINEID  and tba.allocationtype in (2))\r\n" +
                "or (tba.billALLOCATIONLINEID = vb.BILLALLOCATIONLINEID  and tba.allocationtype not in (0))\r\n" +
                  " )\r\n" +
                ") Paid  \r" +
            
                "Left outer join  tbillallocation tba on (\r\n" +
                  "  (tba.ALLOCATIONLINEID     = vb.BILLALLOCATIONLINEID  and tba.allocationtype in (2))\r\n" +
                "or (tba.billALLOCATIONLINEID = vb.BILLALLOCATIONLINEID  and tba.allocationtype not in (0))\r\n" +
                  "   )\r\n" +

                "left outer join TVOUCHERDETAIL atvd on (tba.VOUCHERDETAILID = atvd.VOUCHERDETAILID )\r\n" +
                 " left outer join TVOUCHEr  atv on (atvd.VOUCHERID = atv.VOUCHERid)" +
                ",\r\n" +
                 " MPARTYBRANCH b,\r\n" +
                 " MPARTY c,\r\n" +
                 " MCURRENCY d,\r\n" +
                 " MBIZTRANSACTIONTYPE e,\r\n" +
                 " mitem i,\r\n" +
                 " msku s \r\n" +
                "where\r\n" +
                "a.PARTYBRANCHID = b.PARTYBRANCHID\r\n" +
                  "  and   b.PARTYID               = c.partyid\r\n" +
                  "  and   a.CURRENCYID            = d.CURRENCYID\r\n" +
                  "  and   a.BIZTRANSACTIONTYPEID  = e.BIZTRANSACTIONTYPEID\r\n" +
                  "  and   i.itemid = t.itemid\r\n" +
             "and t.skuid=s.skuid\r\n"+
                  "  and   a.status in (0,1) \r\n";
                }

                // Same two-pass criteria as the pending report: request first, then the user's
                // own, applied while the text still ends with WHERE conditions and before any
                // ORDER BY. Both modes are filtered alike.
                Sql = ApplyPurchaseStatusReport(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplyPurchaseStatusReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // ORDER BY is left off the count text, where ordering by columns outside the count
                // aggregate would not be valid SQL.
                if (!Iscount)
                {
                    Sql = Sql + "order by a.DOCUMENTDATE,a.DOCUMENTNUMBER ,t.slno, grn.DOCUMENTNUMBER , ins.DOCUMENTNUMBER\r\n";
                }
                // ouId and toDate fill the ':ouid' and ':periodtodate' placeholders in the
                // function call. The two arrays are paired by position.
                string[] paramName = {"periodfromdate", "periodtodate", "ouid"};
                object[] paramValue = {fromDate, toDate, ouId};
                Sql = _common.ChangedByNamedParam(Sql, paramName, paramValue);
#endregion
                #region Invoke select statement for get the result in DTO form
                if (!Iscount)
                {
                    // FirstNumber and MaxResult form the paging window. The commit is the success
                    // counterpart of the rollback below.
                    List<PurchaseStatusReportDTO> PurchaseStatusReport = genObjDAL.ExceuteSelectQuery<PurchaseStatusReportDTO>(Sql, LoginDTO, FirstNumber, MaxResult);
                    genObjDAL.Commit();
                    return PurchaseStatusReport;
                }
                else
                {
                    List<PurchaseStatusReportDTO> reptList = new List<PurchaseStatusReportDTO>();
                    PurchaseStatusReportDTO rept = new PurchaseStatusReportDTO();
                    // The finished count text goes to TotalCountSql. The result is wrapped in a
                    // single DTO so callers receive the same list type in both modes.
                    int count = genObjDAL.TotalCountSql(Sql + "", LoginDTO, true);
                    rept.NumberOfRecords = count;
                    reptList.Add(rept);
                    genObjDAL.Commit();

                    return reptList;
                }
                #endregion
            }
            catch (Exception ex)
            {

                // Rolls back only when the DAL object exists. Failures during criteria parsing are
                // rethrown without a rollback.
                if (genObjDAL != null) { genObjDAL.Rollback(); }
                throw ex;
            }
            finally { _common = null; genObjDAL = null; }
        }

        /// <summary>
        /// Same shape as the pending helper, but its columns come from the status query: a for the
        /// header, e for its transaction type, c for the party, t for the line and i for the item.
        /// PeriodFromDate and PeriodToDate both map to a.DOCUMENTDATE, so any period filter built
        /// from this table targets the header's document date. The separately parsed toDate and
        /// ouId values only feed the function call.
        /// </summary>
        public string ApplyPurchaseStatusReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _common = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] fieldName = new string[,]{
                        { "OUId","a.ouid" },
                        {"PeriodFromDate","a.DOCUMENTDATE"},
                        {"PeriodToDate","a.DOCUMENTDATE"},
                        {"DocumentId","a.documentid"},
       {"BIZTransactionTypeId","a.BIZTRANSACTIONTYPEID"},
       {"BIZTransactionClassId","e.BIZTransactionClassId"},
       {"BIZTransactionSubClassId","e.BIZTransactionSubClassId"},
       {"BIZTransactionId","e.BIZTransactionId"},
              {"StockPostType","t.stockposttype"},
       { "PartyId","c.partyid" },
       {"CreatedById","a.CREATEDBYID" },
       {"ItemId","i.itemid"}
                    };

                    sql =_common.ApplyCriteria(sql, fieldName, CriteriaDTO, LoginDTO);
                }

                return sql;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                _common = null;
            }
        }
    }
}
