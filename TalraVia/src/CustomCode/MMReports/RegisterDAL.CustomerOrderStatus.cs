/*
 * Builds a customer order status report as one serialized string for the parties named in the
 * criteria. It reads party ids and a date period from the first criteria section, runs a party
 * query, then fetches sale orders, pending order lines and pending quotation lines for all those
 * parties in bulk and hands them out to each party by PartyId. For each order it runs further
 * per-document queries for line detail, invoice rows and allocation follow-ups, and nests the
 * results on the order and line DTOs. Every query runs through one
 * GenericNhibernateLazyLoadingFrameDAL built from the login, which is committed after
 * serialization and rolled back if any step throws. Ids and placeholders are put into the SQL text
 * by string replacement before ChangedByNamedParam is applied.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO;
using TalraVia.DTO.MMReports;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.DTO.MMReports;



using Evrenia.FrameworkDAL;





namespace TalraVia.CustomCode.MMReports
{
    public partial class RegisterDAL : IRegisterDAL
    {

        /// <summary>
        /// Returns the serialized list of party DTOs. Each party carries its sale orders (with
        /// per-line detail and invoice lists), its pending order lines and its pending quotation
        /// lines. LoginDTO is handed to the NHibernate helper and to every query call, and its
        /// WorkOUId is used in the text replacements. Exceptions from any step reach the caller
        /// after a rollback.
        /// </summary>
        public string GetCustomerOrderStatus(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Stays null until the helper is created after criteria parsing. The catch block uses
            // this to tell whether there is anything to roll back, so a failure during criteria
            // parsing skips the rollback.
            IGenericLazyLoadingFrameDAL myFrameworkHelper = null;
            ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            string strQueryString = " ";
            string strPartyId = "";
            // Defaults to "0" when no "type" criterion is present.
            string strType = "0";
            string strResult = "";
            // The period bounds stay empty strings when their criteria are absent, and are
            // substituted as they are.
            string fromdate = "";
            string todate = "";
            try
            {
                #region "Get Criteria"
                // A null criteria object fails at once with NotFoundException, before any database
                // work. The loop below also needs SectionCriteriaList to hold at least one
                // section, since only index 0 is read.
                if (CriteriaDTO == null)
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                // Only attributes of the first section are scanned. Field names are compared in
                // lower case, so "PARTYID" and "PartyId" both match. If a name repeats, the later
                // attribute overwrites the earlier value.
                for (int ctCrit = 0; ctCrit < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; ctCrit++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[ctCrit].FieldName.ToLower() == "PartyId".ToLower())
                        strPartyId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[ctCrit].FieldValue);
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[ctCrit].FieldName.ToLower() == "type".ToLower())
                        strType = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[ctCrit].FieldValue);
                    // Period dates arrive as epoch numbers and become text through FromEpoch and
                    // the "dd-MMM-yyyy" pattern. No culture is passed, so the month abbreviation
                    // comes from the current thread culture. Convert.ToInt64 throws on non-numeric
                    // text, and that exception goes to the catch block.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[ctCrit].FieldName.ToLower() == "periodtodate")
                        todate = objCommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[ctCrit].FieldValue)).ToString("dd-MMM-yyyy");
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[ctCrit].FieldName.ToLower() == "periodfromdate")
                        fromdate = objCommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[ctCrit].FieldValue)).ToString("dd-MMM-yyyy");
                }

                // Only needed as the out target for TryParse; the parsed number itself is
                // discarded.
                long parsedPartyId;
                // Keeps only the comma-separated pieces that parse as a long, trims them and joins
                // them again with commas. Example: " 12, abc,7 " splits into " 12", " abc" and
                // "7"; "abc" fails TryParse, so the result is "12,7". A null or empty input gives
                // an empty string. This filtered text is what every later query pastes into its IN
                // list.
                strPartyId = string.Join(",", (strPartyId ?? "").Split(',').Where(partyIdText => long.TryParse(partyIdText.Trim(), out parsedPartyId)).Select(partyIdText => partyIdText.Trim()));

                #endregion

                // One helper serves the whole report: every query below runs through it, and it is
                // committed or rolled back once at the end.
                myFrameworkHelper = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // Party header query. The period placeholders sit inside quotes, so after
                // substitution they become string columns that echo the requested range on each
                // party row.
                strQueryString = @"select p.partycode as PartyCode,
            p.partyid as PartyId,
            p.partyname as PartyName,
            ':periodfromdate' as PeriodFromDate,
            ':periodtodate' as PeriodToDate
           from mparty p
           where   p.partyid in (:partyid) 
";

                // The id list is pasted into the SQL text rather than bound. It holds only the
                // numeric pieces kept by the earlier filter.
                strQueryString = strQueryString.Replace(":partyid", strPartyId);
                strQueryString = strQueryString.Replace(":ouid", LoginDTO.WorkOUId.ToString()); ;
                string[] ParameterNameArray = { "partyid", "periodfromdate", "periodtodate" };
                object[] ParameterValueArray = { strPartyId, fromdate, todate };
                // No Replace call above handles the period placeholders. They are left for
                // ChangedByNamedParam, which receives the names and values in matching positions.
                strQueryString = objCommonFunctionFrameDAL.ChangedByNamedParam(strQueryString, ParameterNameArray, ParameterValueArray);

                // The party rows drive both loops below. The two -1 arguments and null are passed
                // the same way to every query in this method.
                IList<CustomerOrderStatusPartyDTO> CustomerOrderStatusPartyDTOs = myFrameworkHelper.ExceuteSelectQuery<CustomerOrderStatusPartyDTO>(strQueryString, LoginDTO, -1, -1, null);

                // One outer pass per party. Each pass reruns the bulk queries for all requested
                // parties, because strPartyId holds every id. The inner loop then reassigns every
                // party's lists, so the lists left on the DTOs at the end come from the last pass.
                for (int i = 0; i < CustomerOrderStatusPartyDTOs.Count; i++)
                {

                    List<CustomerOrderStatusOrderDetailDTO> CustomerOrderStatusOrderDetailArray = new List<CustomerOrderStatusOrderDetailDTO>();

                    // Sale order headers for all requested parties within the period, limited to
                    // the transaction class the SQL labels Sale Order. One left join picks
                    // documents whose PRIMARYDOCUMENTID points at the order (invoice side); the
                    // other picks the document the order's own PRIMARYDOCUMENTID points at
                    // (quotation side). An order with several follow-up documents gives one row
                    // per document. Missing matches fall back to -1 or ''. Style 106 dates have
                    // their spaces replaced by dashes.
                    strQueryString = @"select b.BIZTRANSACTIONTYPENAME AS OrderType,
            b.biztransactiontypeid as TypeId,
            a.partyid as PartyId,
      a.DocumentId AS OrderId,
       a.DOCUMENTNUMBER AS OrderNumber,
       a.DOCUMENTDATE AS OrderDate,
       a.PartyReferenceNumber AS CustomerOrderNumber,
       a.PartyReferenceDate AS CustomerOrderDate,
       Isnull(salesinvoice.DocumentId, -1)                                     AS GateId,
       Isnull(salesinvoice.DOCUMENTNUMBER, '')                                 AS GateInvoiceNumber,
       Replace(CONVERT(VARCHAR(20), salesinvoice.documentDate, 106), ' ', '-') AS GateInvoiceDate,
       Isnull(salesinvoice.DocumentId, -1)                                     AS SalesInvoiceId,
       Isnull(qtnumber.DOCUMENTID, '')                                         AS QuotationId,
       Isnull(qtnumber.DOCUMENTNUMBER, '')                                     AS QuotationNumber,
       Replace(CONVERT(VARCHAR(20), qtnumber.documentDate, 106), ' ', '-')     QuotationDate
FROM   TMMHead a
       LEFT OUTER JOIN TMMHEAD salesinvoice
         ON(salesinvoice.PRIMARYDOCUMENTID = a.DOCUMENTID)
       LEFT OUTER JOIN TMMHEAD qtnumber
         ON(a.PRIMARYDOCUMENTID = qtnumber.DOCUMENTID),
       MbiztransactionType b
WHERE a.biztransactionTypeid = b.BiztransactionTypeId

       AND b.BiztransactionClassid = -1799999905--Sale Order
             and a.partyid in (:partyid)
             and a.documentdate >= ':periodfromdate'
             and a.documentdate <= ':periodtodate' 
";
                    strQueryString = strQueryString.Replace(":partyid", strPartyId);
                    strQueryString = strQueryString.Replace(":ouid", LoginDTO.WorkOUId.ToString()); ;
                    string[] ParameterNameArrayOne = { "partyid", "periodfromdate", "periodtodate" };
                    object[] ParameterValueArrayOne = { strPartyId, fromdate, todate };
                    strQueryString = objCommonFunctionFrameDAL.ChangedByNamedParam(strQueryString, ParameterNameArrayOne, ParameterValueArrayOne);

                    // The result replaces the empty list created above. Its OrderId values key the
                    // per-order queries in the inner loop.
                    CustomerOrderStatusOrderDetailArray = myFrameworkHelper.ExceuteSelectQuery<CustomerOrderStatusOrderDetailDTO>(strQueryString, LoginDTO, -1, -1, null);


                    List<CustomerOrderStatusPendingOrderDTO> CustomerOrderStatusPendingOrderArray = new List<CustomerOrderStatusPendingOrderDTO>();

                    // Pending sale order lines: each line needs a TPENDINGALLOCATION row with
                    // PENDINGQUANTITY above zero. InvoiceQuantity sums the lines of documents that
                    // point at this order for the same item. ReturnQuantity sums a different
                    // transaction class for the same item and OUID, with no link to this order.
                    // BalanceQuantity subtracts only invoices: ordered 10, invoiced 4 and returned
                    // 1 gives 6. Slno numbers rows across the whole result, not per party.
                    strQueryString = @"SELECT Row_number() OVER (ORDER BY b.DOCUMENTDETAILID) AS Slno,
            a.partyid as PartyId,
       a.DocumentNumber                                as SaleOrderNumber,
       a.DocumentDate                                  as OrderDate,
       Isnull(quo.Documentid, -1)                      AS QuotationId,
       Isnull(quo.DOCUMENTNUMBER, '')                  AS QuotationNumber,
       c.ItemCode                                      AS PartNo,
       c.ItemName                                      AS PartName,
       d.ItemGroupName                                 AS ItemGroup,
       e.GCMName                                       AS Department,
       b.Rate                                          AS Rate,
       b.TransactionQuantity                           AS DocumentQuantity,
       Isnull(salinv.TransactionQuantity, 0)           AS InvoiceQuantity,
       Isnull(salret.TransactionQuantity, 0)           AS ReturnQuantity,
        b.TransactionQuantity- Isnull(salinv.TransactionQuantity, 0)   as BalanceQuantity


FROM   TMMHead a
       LEFT OUTER JOIN TMMHead Quo
         ON ( a.PRIMARYDOCUMENTID = quo.documentid )
       cross apply (select b.*from   Tmmdetail b  where b.DOCUMENTID=a.DOCUMENTID) b
       OUTER apply(SELECT Sum(saldtl .TransactionQuantity) TransactionQuantity
                   FROM   TMMHead sal,
                          Tmmdetail saldtl
                   WHERE  sal.DOCUMENTID = saldtl.documentid
                          AND sal.PRIMARYDOCUMENTID = a.documentid
                          AND saldtl.ItemId = b.Itemid)salinv
       OUTER apply(SELECT Sum(salretdlt.TransactionQuantity) TransactionQuantity
                   FROM   TMMHead salret,
                          Tmmdetail salretdlt,
                          MbiztransactionType Biztype
                   WHERE  salret.DOCUMENTID = salretdlt.documentid
                          AND salret.BiztransactionTypeid = Biztype. BiztransactionTypeid
                          AND Biztype.BiztransactionClassId = -1799999903
                          AND salret.OUID = a.OUID
                          AND salretdlt.Itemid = b.itemid) salret,
       Mitem C,
       Mitemgroup d,
       MGCM e,
       TPENDINGALLOCATION f,
       MbiztransactionType biztype
WHERE  1 = 1
       AND a.documentid = b.documentid
       AND b.Itemid = c.itemid
       AND c.Itemgroupid = d.itemgroupId
       AND c.ItemTypeId = e.GCMID
       and a.BiztransactionTypeId=biztype.BiztransactionTypeId
       and  biztype.BiztransactionClassId=-1799999905
       and f.OBJECTHEADERTYPEID=-1899997952
       and f.OBJECTHEADERID=a.documentid
       and f.OBJECTTYPEID=-1899997854
       and f.Objectid=b.documentdetailid 
       AND a.partyid in( :partyid )
       and a.documentdate >= ':periodfromdate'
       and a.documentdate <= ':periodtodate'
       and f.PENDINGQUANTITY>0 
";
                    strQueryString = strQueryString.Replace(":partyid", strPartyId);
                    strQueryString = strQueryString.Replace(":ouid", LoginDTO.WorkOUId.ToString()); ;
                    // Reuses the parameter arrays built for the order query, since the
                    // placeholders are the same three.
                    strQueryString = objCommonFunctionFrameDAL.ChangedByNamedParam(strQueryString, ParameterNameArrayOne, ParameterValueArrayOne);

                    CustomerOrderStatusPendingOrderArray = myFrameworkHelper.ExceuteSelectQuery<CustomerOrderStatusPendingOrderDTO>(strQueryString, LoginDTO, -1, -1, null);



                    List<CustomerPendingQuotationDTO> CustomerPendingQuotationArray = new List<CustomerPendingQuotationDTO>();

                    // Pending quotation lines. The pending-allocation filter matches the pending
                    // order query, but the transaction class differs and there are no invoice or
                    // return figures.
                    strQueryString = @"SELECT Row_number() OVER (ORDER BY b.DOCUMENTDETAILID) AS Slno,
             a.partyid as PartyId,
       a.DocumentNumber                                as SaleOrderNumber,
       a.DocumentDate                                  as OrderDate,  
       c.ItemCode                                      AS PartNo,
       c.ItemName                                      AS PartName,
       c.DRAWINGNUMBER                                 as CatelogNumber,
       d.ItemGroupName                                 AS ItemGroup,
       e.GCMName                                       AS Department,
       b.Rate                                          AS Rate,
       b.TransactionQuantity                           AS DocumentQuantity

FROM   TMMHead a
       cross apply (select b.*from   Tmmdetail b  where b.DOCUMENTID=a.DOCUMENTID) b,
       MbiztransactionType Biztype,    
       Mitem C,
       Mitemgroup d,
       MGCM e,
       TPENDINGALLOCATION f
WHERE  1 = 1
       AND a.documentid = b.documentid
       AND b.Itemid = c.itemid
       AND c.Itemgroupid = d.itemgroupId
       AND c.ItemTypeId = e.GCMID
       and a.BiztransactionTypeId=Biztype.BiztransactionTypeId
       and Biztype.BiztransactionClassId=-1799999906
       and f.OBJECTHEADERTYPEID=-1899997952
       and f.OBJECTHEADERID=a.documentid
       and f.OBJECTTYPEID=-1899997854
       and f.Objectid=b.documentdetailid
       AND a.partyid in(:partyid) 
       and a.documentdate >= ':periodfromdate'
       and a.documentdate <= ':periodtodate'
       and f.PENDINGQUANTITY>0 
";
                    strQueryString = strQueryString.Replace(":partyid", strPartyId);
                    strQueryString = strQueryString.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                    strQueryString = objCommonFunctionFrameDAL.ChangedByNamedParam(strQueryString, ParameterNameArrayOne, ParameterValueArrayOne);
                    CustomerPendingQuotationArray = myFrameworkHelper.ExceuteSelectQuery<CustomerPendingQuotationDTO>(strQueryString, LoginDTO, -1, -1, null);



                    // Fills every party, not only party i, from the lists fetched in this pass.
                    for (int j = 0; j < CustomerOrderStatusPartyDTOs.Count; j++)
                    {
                        // FindAll runs at once, so the lambda sees the current j. The new list
                        // holds the same order objects, so nested data set on them below can be
                        // reached through the party.
                        CustomerOrderStatusPartyDTOs[j].CustomerOrderStatusOrderDetailArray = CustomerOrderStatusOrderDetailArray.FindAll(
                                                                            DTO => DTO.PartyId == CustomerOrderStatusPartyDTOs[j].PartyId);

                        // Parties without orders skip the per-order queries but still receive
                        // their pending lists further down.
                        if (CustomerOrderStatusPartyDTOs[j].CustomerOrderStatusOrderDetailArray.Count > 0)
                        {
                            // First pass over the orders: line detail for each order, then invoice
                            // rows for each line.
                            for (int DtlRecordCt = 0; DtlRecordCt < CustomerOrderStatusPartyDTOs[j].CustomerOrderStatusOrderDetailArray.Count; DtlRecordCt++)
                            {
                                List<CustomerOrderStatusQuotationDetailsDTO> CustomerOrderStatusQuotationDetailArray = new List<CustomerOrderStatusQuotationDetailsDTO>();
                                // Lines of a single order document. The invoice and return sums
                                // and the balance rule match the pending order query, but there is
                                // no pending-allocation filter, so fully invoiced lines appear
                                // too. DocumentDetailId from here keys the invoice query.
                                strQueryString = @"SELECT Row_number() OVER (ORDER BY b.DOCUMENTDETAILID) AS Slno,
            a.documentid as DocumentId,
       b.DOCUMENTDETAILID                              as DocumentDetailId,
       Isnull(quo.Documentid, -1)                      AS QuotationId,
       Isnull(quo.DOCUMENTNUMBER, '')                  AS QuotationNumber,
       c.ItemCode                                      AS PartNo,
       c.ItemName                                      AS PartName,
       d.ItemGroupName                                 AS ItemGroup,
       e.GCMName                                       AS Department,
       b.Rate                                          AS Rate,
       b.TransactionQuantity                           AS DocumentQuantity,
       Isnull(salinv.TransactionQuantity, 0)           AS InvoiceQuantity,
       Isnull(salret.TransactionQuantity, 0)           AS ReturnQuantity,
        b.TransactionQuantity- Isnull(salinv.TransactionQuantity, 0)   as BalanceQuantity

FROM   TMMHead a
       LEFT OUTER JOIN TMMHead Quo
         ON ( a.PRIMARYDOCUMENTID = quo.documentid )
       cross apply (select b.*from   Tmmdetail b  where b.DOCUMENTID=a.DOCUMENTID) b
       OUTER apply(SELECT Sum(saldtl .TransactionQuantity) TransactionQuantity
                   FROM   TMMHead sal,
                          Tmmdetail saldtl
                   WHERE  sal.DOCUMENTID = saldtl.documentid
                          AND sal.PRIMARYDOCUMENTID = a.documentid
                          AND saldtl.ItemId = b.Itemid)salinv
       OUTER apply(SELECT Sum(salretdlt.TransactionQuantity) TransactionQuantity
                   FROM   TMMHead salret,
                          Tmmdetail salretdlt,
                          MbiztransactionType Biztype
                   WHERE  salret.DOCUMENTID = salretdlt.documentid
                          AND salret.BiztransactionTypeid = Biztype. BiztransactionTypeid
                          AND Biztype.BiztransactionClassId = -1799999903
                          AND salret.OUID = a.OUID
                          AND salretdlt.Itemid = b.itemid) salret,
       Mitem C,
       Mitemgroup d,
       MGCM e
WHERE  1 = 1
       AND a.documentid = b.documentid
       AND b.Itemid = c.itemid
       AND c.Itemgroupid = d.itemgroupId
       AND c.ItemTypeId = e.GCMID
       AND a.documentid = :documentid  
";
                                // OrderId is turned into text by concatenation and pasted into the
                                // SQL.
                                strQueryString = strQueryString.Replace(":documentid", CustomerOrderStatusPartyDTOs[j].CustomerOrderStatusOrderDetailArray[DtlRecordCt].OrderId + "");
                                strQueryString = strQueryString.Replace(":partyid", strPartyId);
                                strQueryString = strQueryString.Replace(":ouid", LoginDTO.WorkOUId.ToString()); ;

                                strQueryString = objCommonFunctionFrameDAL.ChangedByNamedParam(strQueryString, ParameterNameArrayOne, ParameterValueArrayOne);


                                CustomerOrderStatusQuotationDetailArray = myFrameworkHelper.ExceuteSelectQuery<CustomerOrderStatusQuotationDetailsDTO>(strQueryString, LoginDTO, -1, -1, null);

                                CustomerOrderStatusPartyDTOs[j].CustomerOrderStatusOrderDetailArray[DtlRecordCt].CustomerOrderStatusQuotationDetailArray = CustomerOrderStatusQuotationDetailArray;
                                // Orders whose detail query returned no lines skip the invoice
                                // queries.
                                if (CustomerOrderStatusPartyDTOs[j].CustomerOrderStatusOrderDetailArray[DtlRecordCt].CustomerOrderStatusQuotationDetailArray.Count > 0)
                                {
                                    for (int QtsDtlRecordCt = 0; QtsDtlRecordCt < CustomerOrderStatusPartyDTOs[j].CustomerOrderStatusOrderDetailArray[DtlRecordCt].CustomerOrderStatusQuotationDetailArray.Count; QtsDtlRecordCt++)
                                    {

                                        List<CustomerOrderStatusItemInvoiceDTO> CustomerOrderStatusItemInvoiceDTOs = new List<CustomerOrderStatusItemInvoiceDTO>();

                                        // Invoice rows for one order line: each line of a document
                                        // that points at the order with the same item. CROSS APPLY
                                        // drops order lines that have no invoices. The join to
                                        // MParty on transporterid drops invoices whose transporter
                                        // has no party row. The discount figures sum the invoice
                                        // line's charges whose nature is 'DISCOUNT'.
                                        // ReceivedAmount is a constant 0.0.
                                        strQueryString = @"SELECT Row_number() OVER (ORDER BY b.DOCUMENTDETAILID) AS Slno,
       salinv.DocumentNumber                           AS InvoiceNumber,
       salinv.DOCUMENTDATE                             AS InvoiceDate,
       salinv.TransactionQuantity                      AS TransactionQuantity,
       salinv.Rate                                     AS Rate,
       Isnull(charg.DiscountPercent, 0)                AS DiscountPercent,
       Isnull(charg.Discount, 0)                       AS Discount,
       salinv.ITEMNETVALUE                             AS ItemNetValue,
       c.PartyName                                     AS Transporter,
       salinv.LRNUMBER                                 AS LRDetails,
       salinv.DOCUMENTVALUE                            AS InvoiceValue,
       0.0                                               AS ReceivedAmount
FROM   TMMHead a
       CROSS apply (SELECT b.*
                    FROM   Tmmdetail b
                    WHERE  b.DOCUMENTID = a.DOCUMENTID) b
       CROSS apply(SELECT sal.DOCUMENTNUMBER,
                          sal.DOCUMENTDATE,
                          saldtl .TransactionQuantity,
                          saldtl.Rate,
                          sal.TRANSPORTERID,
                          sal.LRNUMBER,
                          sal.DOCUMENTVALUE,
                          saldtl.DOCUMENTDETAILID,
                          saldtl.ITEMNETVALUE
                   FROM   TMMHead sal,
                          Tmmdetail saldtl
                   WHERE  sal.DOCUMENTID = saldtl.documentid
                          AND sal.PRIMARYDOCUMENTID = a.documentid
                          AND saldtl.ItemId = b.Itemid)salinv
       OUTER apply (SELECT Sum(charg.INPUTVALUE)     DiscountPercent,
                           Sum(charg.CALCULATEDVALUE)Discount
                    FROM   Tmmcharges charg,
                           MchargeDetail chargdtl
                    WHERE  charg.CHARGEDETAILID = chargdtl.CHARGEDETAILID
                           AND charg.DOCUMENTDETAILID = salinv.DOCUMENTDETAILID
                           AND chargdtl.CHARGENATURE = 'DISCOUNT')charg,
       MParty c
WHERE  1 = 1
       AND a.documentid = b.documentid
      AND salinv.transporterid = c.partyid
       AND b.DocumentdetailId = :documentdetailid
";
                                        strQueryString = strQueryString.Replace(":documentdetailid", CustomerOrderStatusPartyDTOs[j].CustomerOrderStatusOrderDetailArray[DtlRecordCt].CustomerOrderStatusQuotationDetailArray[QtsDtlRecordCt].DocumentDetailId + "");
                                        strQueryString = strQueryString.Replace(":partyid", strPartyId);
                                        strQueryString = strQueryString.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                                        strQueryString = objCommonFunctionFrameDAL.ChangedByNamedParam(strQueryString, ParameterNameArrayOne, ParameterValueArrayOne);

                                        CustomerOrderStatusItemInvoiceDTOs = myFrameworkHelper.ExceuteSelectQuery<CustomerOrderStatusItemInvoiceDTO>(strQueryString, LoginDTO, -1, -1, null);

                                        // Set here, but the second pass below assigns this
                                        // property again for the same lines.
                                        CustomerOrderStatusPartyDTOs[j].CustomerOrderStatusOrderDetailArray[DtlRecordCt].CustomerOrderStatusQuotationDetailArray[QtsDtlRecordCt].CustomerOrderStatusItemInvoiceArray = CustomerOrderStatusItemInvoiceDTOs;

                                    }
                                }



                            }

                            // Second pass over the same orders. It follows each line's allocation
                            // chain and stores the rows apart from the first pass's line detail.
                            for (int DtlRecordCt = 0; DtlRecordCt < CustomerOrderStatusPartyDTOs[j].CustomerOrderStatusOrderDetailArray.Count; DtlRecordCt++)
                            {
                                List<CustomerOrderStatusQuotationDetailsDTO> CustomerOrderStatusOrderNumberDetailArray = new List<CustomerOrderStatusQuotationDetailsDTO>();

                                // For each line of the order, pendingalloc is its allocation row.
                                // pendingallocnxt is any allocation whose PREALLOTEDALLOCATIONID
                                // equals that row's ALLOTEDALLOCATIONID. InvoiceQuantity is the
                                // follow-up's Quantity, and BalanceQuantity subtracts it with
                                // ISNULL to 0. Ordered 10 with a follow-up of 4 gives 6; with no
                                // follow-up it stays 10. A line with several follow-ups gives one
                                // row for each.
                                strQueryString = @"SELECT Row_number() OVER (ORDER BY b.DOCUMENTDETAILID) AS Slno,
a.documentid as DocumentId,
       b.DOCUMENTDETAILID                              as DocumentDetailId,
       Isnull(A.Documentid, -1)                      AS QuotationId,
       Isnull(A.DOCUMENTNUMBER, '')                  AS QuotationNumber,
       c.ItemCode                                      AS PartNo,
       c.ItemName                                      AS PartName,
       d.ItemGroupName                                 AS ItemGroup,
       e.GCMName                                       AS Department,
       b.Rate                                          AS Rate,
       b.TransactionQuantity                           AS DocumentQuantity,
       pendingallocnxt.Quantity                        AS InvoiceQuantity,
       cast(0 as numeric(18,4)   )                     AS ReturnQuantity,
        b.TransactionQuantity-isnull( pendingallocnxt.Quantity  ,0)   as BalanceQuantity,
            Isnull(pendingallocnxt.OBJECTHEADERID, -1)                      AS InvoiceId,
Isnull(pendingallocnxt.DOCUMENTNUMBER, -1)                      AS InvoiceNumber
FROM   TMMHead a
      
       cross apply (select b.*from   Tmmdetail b  where b.DOCUMENTID=a.DOCUMENTID) b
       outer apply (select  pendingalloc.* from  tpendingallocation pendingalloc where pendingalloc.OBJECTTYPEID=-1899997854 and pendingalloc.OBJECTID=b.documentdetailid) pendingalloc
       outer apply (select  pendingallocnxt.* from  tpendingallocation pendingallocnxt where pendingallocnxt.PREALLOTEDALLOCATIONID=pendingalloc.ALLOTEDALLOCATIONID) pendingallocnxt,
       
       Mitem C,
       Mitemgroup d,
       MGCM e
WHERE  1 = 1
       AND a.documentid = b.documentid
       AND b.Itemid = c.itemid
       AND c.Itemgroupid = d.itemgroupId
       AND c.ItemTypeId = e.GCMID
       AND a.documentid IN (:documentid) 
";
                                strQueryString = strQueryString.Replace(":documentid", CustomerOrderStatusPartyDTOs[j].CustomerOrderStatusOrderDetailArray[DtlRecordCt].OrderId + "");
                                strQueryString = strQueryString.Replace(":partyid", strPartyId);
                                strQueryString = strQueryString.Replace(":ouid", LoginDTO.WorkOUId.ToString()); ;

                                strQueryString = objCommonFunctionFrameDAL.ChangedByNamedParam(strQueryString, ParameterNameArrayOne, ParameterValueArrayOne);
                                CustomerOrderStatusOrderNumberDetailArray = myFrameworkHelper.ExceuteSelectQuery<CustomerOrderStatusQuotationDetailsDTO>(strQueryString, LoginDTO, -1, -1, null);

                                // Kept in CustomerOrderStatusOrderNumberDetailArray, so the first
                                // pass's CustomerOrderStatusQuotationDetailArray is left as it
                                // was.
                                CustomerOrderStatusPartyDTOs[j].CustomerOrderStatusOrderDetailArray[DtlRecordCt].CustomerOrderStatusOrderNumberDetailArray = CustomerOrderStatusOrderNumberDetailArray;


                                // Loops over the first pass's line list, not over the rows just
                                // fetched.
                                if (CustomerOrderStatusPartyDTOs[j].CustomerOrderStatusOrderDetailArray[DtlRecordCt].CustomerOrderStatusQuotationDetailArray.Count > 0)
                                {
                                    for (int QtsDtlRecordCt = 0; QtsDtlRecordCt < CustomerOrderStatusPartyDTOs[j].CustomerOrderStatusOrderDetailArray[DtlRecordCt].CustomerOrderStatusQuotationDetailArray.Count; QtsDtlRecordCt++)
                                    {
                                        List<CustomerOrderStatusItemInvoiceDTO> CustomerOrderStatusItemInvoiceDTOs = new List<CustomerOrderStatusItemInvoiceDTO>();

                                        // Allocation follow-up rows whose next-allocation header
                                        // matches the line's ObjectHeaderId. The WHERE condition
                                        // on pendingallocnxt drops lines that have no follow-up.
                                        strQueryString = @"SELECT Row_number() OVER (ORDER BY b.DOCUMENTDETAILID) AS Slno,
       Isnull(pendingallocnxt.ObjectHeaderId, -1)                                as ObjectHeaderId,

       pendingallocnxt.ObjectHeaderid                  AS QuotationId,
       Isnull(pendingallocnxt.DOCUMENTNUMBER, -1)                  AS QuotationNumber,
       c.ItemCode                                      AS PartNo,
       c.ItemName                                      AS PartName,
       d.ItemGroupName                                 AS ItemGroup,
       e.GCMName                                       AS Department,
       b.Rate                                          AS Rate,
       b.TransactionQuantity                           AS DocumentQuantity,
       pendingallocnxt.Quantity                        AS InvoiceQuantity,
       cast(0 as numeric(18,4)   )                                            AS ReturnQuantity,
        b.TransactionQuantity-isnull( pendingallocnxt.Quantity  ,0)   as BalanceQuantity,
Isnull(pendingallocnxt.OBJECTHEADERID, -1)                      AS InvoiceId,
Isnull(pendingallocnxt.DOCUMENTNUMBER, -1)                      AS InvoiceNumber
        
FROM   TMMHead a
       cross apply (select b.*from   Tmmdetail b  where b.DOCUMENTID=a.DOCUMENTID) b
       outer apply (select  pendingalloc.* from  tpendingallocation pendingalloc where pendingalloc.OBJECTTYPEID=-1899997854 and pendingalloc.OBJECTID=b.documentdetailid) pendingalloc
       outer apply (select  pendingallocnxt.* from  tpendingallocation pendingallocnxt where pendingallocnxt.PREALLOTEDALLOCATIONID=pendingalloc.ALLOTEDALLOCATIONID) pendingallocnxt,
       
       Mitem C,
       Mitemgroup d,
       MGCM e
WHERE  1 = 1
       AND a.documentid = b.documentid
       AND b.Itemid = c.itemid
       AND c.Itemgroupid = d.itemgroupId
       AND c.ItemTypeId = e.GCMID
       AND pendingallocnxt.ObjectHeaderId in (:objectheaderid) 
";


                                        // ObjectHeaderId comes from the first-pass line DTO and is
                                        // pasted in as text.
                                        strQueryString = strQueryString.Replace(":objectheaderid", CustomerOrderStatusPartyDTOs[j].CustomerOrderStatusOrderDetailArray[DtlRecordCt].CustomerOrderStatusQuotationDetailArray[QtsDtlRecordCt].ObjectHeaderId + "");

                                        strQueryString = strQueryString.Replace(":partyid", strPartyId);
                                        strQueryString = strQueryString.Replace(":ouid", LoginDTO.WorkOUId.ToString()); ;

                                        strQueryString = objCommonFunctionFrameDAL.ChangedByNamedParam(strQueryString, ParameterNameArrayOne, ParameterValueArrayOne);

                                        CustomerOrderStatusItemInvoiceDTOs = myFrameworkHelper.ExceuteSelectQuery<CustomerOrderStatusItemInvoiceDTO>(strQueryString, LoginDTO, -1, -1, null);

                                        // Replaces the invoice list the first pass stored for this
                                        // line, so this query's rows are what the serialized
                                        // result carries.
                                        CustomerOrderStatusPartyDTOs[j].CustomerOrderStatusOrderDetailArray[DtlRecordCt].CustomerOrderStatusQuotationDetailArray[QtsDtlRecordCt].CustomerOrderStatusItemInvoiceArray = CustomerOrderStatusItemInvoiceDTOs;





                                    }
                                }
                            }

                        }

                        // Pending lists are filtered by PartyId for every party, including those
                        // with no orders.
                        CustomerOrderStatusPartyDTOs[j].CustomerOrderStatusPendingOrderArray = CustomerOrderStatusPendingOrderArray.FindAll(
                                                                                DTO => DTO.PartyId == CustomerOrderStatusPartyDTOs[j].PartyId);

                        CustomerOrderStatusPartyDTOs[j].CustomerPendingQuotationArray = CustomerPendingQuotationArray.FindAll(
                                                                                    DTO => DTO.PartyId == CustomerOrderStatusPartyDTOs[j].PartyId);



                    }


                    // Repeats the filtering for party i from the same lists the inner loop used.
                    // The result holds the same objects already assigned to party i.
                    CustomerOrderStatusPartyDTOs[i].CustomerOrderStatusOrderDetailArray = CustomerOrderStatusOrderDetailArray.FindAll(
                                                                            DTO => DTO.PartyId == CustomerOrderStatusPartyDTOs[i].PartyId);

                    CustomerOrderStatusPartyDTOs[i].CustomerOrderStatusPendingOrderArray = CustomerOrderStatusPendingOrderArray.FindAll(
                                                                                DTO => DTO.PartyId == CustomerOrderStatusPartyDTOs[i].PartyId);

                    CustomerOrderStatusPartyDTOs[i].CustomerPendingQuotationArray = CustomerPendingQuotationArray.FindAll(
                                                                                    DTO => DTO.PartyId == CustomerOrderStatusPartyDTOs[i].PartyId);

                }

                // Serialization happens before Commit, so a failure while serializing also leads
                // to the rollback.
                strResult = objCommonFunctionFrameDAL.SerializeJosn(CustomerOrderStatusPartyDTOs);
                // A single commit closes the helper's work after all queries have run.
                myFrameworkHelper.Commit();
                return strResult;
            }
            catch (Exception exp)
            {
                // Only runs when the helper exists; a failure during criteria parsing has nothing
                // to roll back.
                if (myFrameworkHelper != null)
                    myFrameworkHelper.Rollback();
                // Hands the caught exception on to the caller after the rollback.
                throw exp;
            }
            finally
            {

                // Runs after both a return and a throw, and only clears the local references.
                objCommonFunctionFrameDAL = null;
                myFrameworkHelper = null;
            }

        }

    }
}
