/*
 * Builds the raw SQL for a material tracking report and for a listing of MM documents with their
 * voucher bill allocations, runs it through the NHibernate-based generic DAL, and returns the rows
 * as MaterialTrackingReportDTO items. GetMaterialTrackingReport picks one of two query templates
 * by Type and reads the allocation-type and mismatch options from the first criteria section. It
 * then appends filters from the request criteria and from the login's user criteria, using helper
 * methods that map report field names to table aliases. The markers :allocationtype and
 * :misrepfilter stay in the text and are filled in only at the end, after the ORDER BY is
 * appended, so the names in the template and in the substitution arrays must agree. The helpers
 * share no state, and each creates its own CommonFunctionFrameDAL.
 */
using System;
using System.Text.RegularExpressions;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.CustomCode.MMReports;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.OrderPendingStatus;


namespace TalraVia.CustomCode.MMReports
{
	public partial class RegisterDAL : IRegisterDAL
	{
		#region ApplyProcessingSettlement
		/// <summary>
		/// Maps settlement-related criteria field names onto columns qualified by the SecondadjBT
		/// and vpallocdetail aliases and hands them to ApplyCriteria. Any SQL passed in must define
		/// those aliases for the appended conditions to resolve. With a null CriteriaDTO the input
		/// SQL comes back unchanged.
		/// </summary>
		public String ApplyProcessingSettlement(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
		{
			ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
			try
			{
				if (CriteriaDTO != null)
				{
					// Each row pairs a criteria field name (left) with the SQL column it filters
					// (right). ApplyCriteria receives the whole table, so making another field
					// filterable means adding one row here.
					string[,] strFieldDBFieldArray ={
						{"BIZTransactionClassId","SecondadjBT.BIZTransactionClassId"},
						{"BIZTransactionSubClassId","SecondadjBT.BIZTransactionSubClassId"},
						{"BIZTransactionId","SecondadjBT.BIZTransactionId"},
						{"BIZTransactionTypeId","SecondadjBT.biztransactiontypeid"},
						{"AllocationNature","vpallocdetail.allocationnature"},
						{"ItemId","vpallocdetail.ItemId"},
						{"SKUId","vpallocdetail.SKUId"},
						{"OUId","vpallocdetail.OUId"},
						{"PartyBranchId","vpallocdetail.partybranchid"}};
					sql = objCommonFunctionFrameDAL.ApplyCriteria(sql, strFieldDBFieldArray, CriteriaDTO, LoginDTO);
				}
				return sql;
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				objCommonFunctionFrameDAL = null;
			}
		}
		#endregion

		/// <summary>
		/// Builds and runs one of two reports. Type 0 gives MM document line tracking: schedule,
		/// delivery, invoice and bill allocation for each line. Any other Type gives MM documents
		/// with their voucher bill allocations. FirstNumber and MaxResult go straight to the query
		/// executor. CriteriaDTO must be non-null with at least one section, because its first
		/// section is read without a check.
		/// </summary>
		public List<MaterialTrackingReportDTO> GetMaterialTrackingReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
		{
			// Runs the finished query; the common-function helper below performs the named-value
			// substitution.
			IGenericFrameDAL objGenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
			ICommonFunctionFrameDAL objCommonFunctionDAL = new CommonFunctionFrameDAL();
			string _sql = string.Empty;
			// Defaults to "2", so when no allocationtype criterion is supplied, the allocation
			// join keeps only rows whose allocationtype is 2.
			string _allocationtype = "2";
			string replacefilter = "";
			// Holds the raw mismatchedvalue criterion; only the exact text "0" turns on the
			// mismatch filter for Type 0.
			string mismatched = "";
			// Collects extra WHERE text that takes the place of the :misrepfilter marker at the
			// end of the Type 0 query; it stays empty unless the mismatch filter is on.
			string misrepfilter = "";
			try
			{
				// Only the first section's attributes are scanned, and field names compare
				// case-insensitively because both sides are lowered. If a field appears more than
				// once, the last allocationtype value wins for _allocationtype, while
				// replacefilter keeps one clause for each occurrence.
				for (int J = 0; J < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; J++)
				{
					if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[J].FieldName.ToLower() == 
						"allocationtype".ToLower())
					{
						_allocationtype = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[J].FieldValue);
						// Strips everything except digits, commas and minus signs, so a value like
						// "1, 2;x" becomes "1,2" and can sit inside an IN list. A null value
						// becomes empty text before the replace.
						_allocationtype = Regex.Replace(_allocationtype ?? "", @"[^0-9,\-]", "");
						// Appends one "and e.allocationtype in(...)" clause for each
						// allocationtype entry, built from the cleaned list.
						replacefilter = replacefilter + " and  e.allocationtype in(" + _allocationtype + ")";
					}
					if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[J].FieldName.ToLower() ==
						"mismatchedvalue".ToLower())
					{
						// The mismatch flag is kept as text without cleaning; it is compared
						// against "0" below and also passed with the other named values.
						mismatched = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[J].FieldValue);
					}
				}
				#region Type 0
				// The Type 0 SQL is built in two pieces. The inner subquery 'a' is left open at
				// its WHERE clause so that criteria can be appended before it is closed.
				if (Type == 0)
				{

					// The outer select runs over the per-line subquery 'a', joined to delivery
					// (DO), invoice (inv) and bill allocation (pjv) rows. PendingQuantity and
					// PendingDOValue show the pending amount only where row = 1, so a line that
					// fans out to several schedule or delivery rows reports it once. For example,
					// three rows with pending 10 give 10, 0, 0. DOPendingQuantity is Abs(schedule)
					// minus Abs(DO quantity), so 100 and -40 give 60. Age1 counts days from
					// delivery to invoice, or to today when no invoice exists.
					_sql = @"select 
                    distinct a.DocumentId                                                     AS DocumentId,
                    a.documentnumber                                                 AS DocumentNumber,
                    a.documentDate                                                   AS DocumentDate,
                    a.PARTYREFERENCENUMBER                                           AS PartyReferenceNumber,
                    a.PartyReferenceDate                                             AS PartyReferenceDate,
                    a.accountCode                                                    AS PartyCode,
                    a.accountname                                                    AS PartyName,
                    a.SLNO                                                           AS SlNo,
                    a.itemcode                                                       AS ItemCode,
                    a.itemname                                                       AS ItemDescription,
                    a.UomCode                                                        AS UOMCode,
                    a.Scheduledate                                                   AS ScheduleDate,
                    a.Schedulequantity                                               AS ScheduleQuantity,
                    a.goodquantity                                                   AS OrderQuantity,
                    Isnull(CASE
                             WHEN row = 1 THEN pending
                             ELSE 0
                           END, 0)                                                   AS PendingQuantity,
                    a.RateFc                                                         AS FCRate,
                    a.Rate                                                      AS Rate,
                    a.ITEMBASICVALUEFC                                               AS FCValue,
                    a.ITEMGROSSVALUEFC                                               AS FCGross,
                    a.currencycode                                                   AS Currency,
                    a.CURRENCYCONVERSION                                             AS CurrencyConversion,
                
                    DO.DCDocumentNumber                                              AS DODocumentNumber,
                    DO.DCDate                                                        AS DODocumentDate,
                    do.PartyReferenceNumber                                          AS DOPartyReferenceNumber,
                    do.PartyReferenceDate                                            AS DOPartyReferenceDate,
                    Abs (Isnull(DO.QUANTITY, 0))                                     AS DOQuantity,
                    Abs(Isnull(DO.QUANTITY * a.Rate, 0))                             AS DOValue,
                    Abs (Isnull(DO.QUANTITY * a.RateFc, 0))                          AS DOValueFC,
                    Isnull(( CASE
                               WHEN row = 1 THEN pending
                               ELSE 0
                             END ) * 1, 0)                                           AS PendingDOValue,
                    Abs(a.Schedulequantity) - Abs (Isnull(DO.QUANTITY, 0))           AS DOPendingQuantity,
                
                    inv.SINVDocumentNumber                                           AS InvoiceNumber,
                    INV.SINVDate                                                     AS InvoiceDate,
                    inv.PartyReferenceNumber                                         AS InvoicePartyReferenceNumber,
                    inv.PartyReferenceDate                                           AS InvoicePartyReferenceDate,
                    Abs(Isnull(INV.QUANTITY, 0))                                AS InvoiceQuantity,
                
                Abs(Isnull(INV.QUANTITY * a.Rate, 0))                                    AS InvoiceValue,
                    Abs (Isnull(DO.QUANTITY, 0)) - Abs(Isnull(INV.QUANTITY, 0)) AS InvoicePendingQuantity,
                    a.StockPostType                                                  AS StockPostType,
                    a.skuid                                                          AS SkuId,
                    a.skucode                                                        AS SkuCode,
                    a.skuname                                                        AS SkuName,
                
                   datediff(d,a.documentDate ,DO.DCDate) as Age,
                   case when INV.SINVDocumentNumber is null then datediff(d,DO.DCDate,getdate())
                   else datediff(d,DO.DCDate,INV.SINVDate) end as Age1,

                   case when a.SKUID =-1 then a.itemcode else a.skucode end as Code,
                   case when a.SKUID =-1 then a.ITEMNAME  else a.skuname end as Name,
                    a.AllocationId                                                   AS AllocationId,
                    a.AllocationName                                                 AS AllocationName,
                    a.Description                                                    AS AllocationDescription,
                    pjv.DOCUMENTNUMBER as ThirdDNNumber,
                    pjv.DOCUMENTDate as ThirdDNDate,
                    pjv.VOUCHERREFERENCEDATE as VoucherReferenceDate,
                    pjv.VOUCHERREFERENCENUMBER as VoucherReferenceNumber,
                 case when pjv.allocationtype =2 then pjv.allocationreferencenumber else '' end  as AllocationReferenceNumber,
                 case when pjv.allocationtype =2 then pjv.allocationreferencedate  else '' end as AllocationReferenceDate,
                 case when pjv.allocationtype =2 then pjv.allocationvouchernumber  else '' end as AllocationVoucherNumber,
                 case when pjv.allocationtype =2 then pjv.allocationvoucherdate  else '' end as AllocationVoucherDate,
                     pjv.InstrumentNumber as InstrumentNumber,
                     pjv.instrumentdate as InstrumentDate,
                     pjv.instrumentamount as InstrumentAmount,
                       pjv.InstrumentVoucherNumber as InstrumentVoucherNumber,
                       pjv.InstrumentVoucherDate as InstrumentVoucherDate,
                       pjv.InstrumentVoucherNarration as InstrumentVoucherNarration,
                       isnull(pjv.InterVoucherInstrumentNumber,'')  as InterVoucherInstrumentNumber, 
                       pjv.InterVoucherInstrumentDate as InterVoucherInstrumentDate,
                       pjv.InterVoucherInstrumentAmount as InterVoucherInstrumentAmount, 
                    case when pjv.allocationtype =2 then pjv.TOTALNETVALUE  else 0 end   as TotalAmount,
                    pjv.type as InvoiceType,
                     pjv.allocationtype as AllocationType,
                    pjv.allocationcredit as AllocationCredit,
                    pjv.allocationdebit as AllocationDebit
                   , a.TOTALNETVALUE as TotalNetValue,  
                   do.TOTALNETVALUE as DOTotalNetValue  
                 from
                (
                select a.DOCUMENTId,
                       d.DOCUMENTDETAILID,
                       a.documentnumber,
                       a.documentdate,
                       a.PARTYREFERENCENUMBER,
                       a.PartyReferenceDate,
                       b.accountcode,
                       b.accountname,
                       a.TOTALNETVALUE,
                       d.slno,
                       e.itemcode,
                       e.itemname,
                       d.itemnetcost,
                       d.GOODQUANTITY,
                       a.referencenumber,
                       a.referencedate,
                       d.REQUIREDDELIVERYDATE,
                       d.transactionactualquantity                                              OrderQty,
                       g.pendingquantity                                                        Pending,
                       d.transactionactualquantity - g.pendingquantity                          Recd,
                       Row_number() OVER(PARTITION BY d.Documentdetailid ORDER BY d.documentid) AS Row,
                       h.Scheduledate,
                       h.Schedulequantity,
                       (SELECT Sum(ch.Schedulequantity)
                        FROM   tmmschedule ch
                        WHERE  ( ch.documentdetailid = h.documentdetailid
                                 AND ch.slno <= h.slno ))                                       AS CUM_schedule,
                       uom.UomCode,
                       uom.UOMName,
                       d.RATEFC,
                
                       d.ITEMBASICVALUEFC,
                       d.ITEMGROSSVALUEFC,
                       cu.currencycode,
                       a.CURRENCYCONVERSION,
                       d.Rate  ,
                
                       d.ITEMBASICVALUE,
                       d.ITEMGROSSVALUE,
                       a.DOCUMENTVALUE,
                       a.DOCUMENTCOSTVALUE,
                       a.DOCUMENTREALISATIONVALUE,
                       a.DOCUMENTVALUEFC,
                       d.ITEMNETVALUE,
                       d.ITEMCOSTVALUE,
                       d.ITEMREALISATIONVALUE,
                       d.ITEMCOSTVALUEFC                                                        AS ItemValueFC,
                       transactiontype.TRANSACTIONTYPECODE,
                       transactiontype.TRANSACTIONTYPENAME,
                       d.GRACEDAYS, 
                       CASE
                         WHEN d.STOCKPOSTTYPE = 0 THEN 'None'
                         ELSE
                           CASE
                             WHEN d.STOCKPOSTTYPE = 1 THEN 'Input'
                             ELSE
                               CASE
                                 WHEN d.STOCKPOSTTYPE = 2 THEN'Output'
                                 ELSE 'Waste'
                               END
                           END
                       END                                                                      AS StockPostType,
                       sku.SKUID,
                       sku.SKUCODE,
                       sku.SKUNAME,
                       allocation.AllocationId,
                       allocation.AllocationName,
                       allocation.DESCRIPTION
                from   tmmhead a,
                       maccount b,
                       mbiztransactiontype c,
                       tmmdetail d
                       LEFT OUTER JOIN tmmschedule h
                         ON ( h.documentdetailid = d.documentdetailid )
                       LEFT OUTER JOIN Msku sku
                         ON ( d.SKUID = sku.SKUID ),
                       mcurrency cu,
                       mitem e,
                       tallocation f
                       LEFT OUTER JOIN tpendingallocation g
                         ON( g.allotedallocationid = f.allocationid ),
                       muom uom,
                       muom rateperuom,
                       mtransactiontype transactiontype,
                       MAllocation allocation
                where  a.biztransactiontypeid = c.biztransactiontypeid
                       AND a.partyid = b.accountid
                       AND a.documentid = d.documentid
                       AND d.itemid = e.itemid
                       AND d.transactioncurrencyid = cu.currencyid
                       AND f.biztransactiontypeid = a.biztransactiontypeid
                       AND f.objectid = d.documentdetailid
                       AND uom.UOMId = e.PURCHASEUOMID
                       AND rateperuom.UOMId = d.TRANSACTIONUOMID
                       AND a.TAXTRANSACTIONTYPEID = transactiontype.TRANSACTIONTYPEID
                       AND a.Allocationid = allocation.allocationId 
";
					// The request criteria, then the login's user criteria, are appended while the
					// inner WHERE is still open. Both calls must come before the closing ")a"
					// below, otherwise the conditions would land outside subquery 'a', where
					// aliases c, d and f are not defined.
					_sql = ApplyMaterialTrackingReport(_sql, CriteriaDTO, LoginDTO);
					_sql = ApplyMaterialTrackingReport(_sql, LoginDTO.UserCriteriaDTO, LoginDTO);

					// Closes subquery 'a' and joins the rest. DO links each line to the
					// allocations of type 1 that point at it, and inv follows those delivery rows
					// one step further in the same way. pjv brings bill allocation and instrument
					// details for the invoice document, limited to the :allocationtype list. The
					// trailing 1=1 lets the :misrepfilter text begin with "and" whether or not it
					// is empty.
					_sql = _sql + @")a
            
            left outer join
            (select z.ObjectHeaderid,
                   z.ObjectId,
                   DO.ObjectHeaderid AS DCId,
                   DO.ObjectId       AS DCDetailid,
                   DO.QUANTITY,
                   l.DOCUMENTDATE    AS DCDate,
                   l.DOCUMENTNUMBER  AS DCDocumentNumber,
                   l.referencenumber AS DCInvoiceNumber,
                   l.referencedate   AS DCInvoiceDate,
                   l.PartyReferenceNumber,
                   l.PartyReferencedate
                   ,l.totalnetvalue 
            
            from   tallocation z,
                   TMMHead l,
                   
                   (SElECT p.ObjectHeaderid,
                           p.ObjectId,
                           p.QUANTITY,
                           p.ALLOTEDALLOCATIONID
                    from   tallocation p
                    where  p.allocationtype IN ( 1 ))DO
            where  z.ALLOCATIONID = DO.ALLOTEDALLOCATIONID
                   AND DO.ObjectHeaderid = l.DOCUMENTID
            )DO
            on (a.DOCUMENTID=DO.ObjectHeaderid and a.DOCUMENTDETAILID=DO.ObjectId)
            
            left outer join
            (select z.ObjectHeaderid,
                   z.ObjectId,
                   INV.ObjectHeaderid AS SINVId,
                   INV.ObjectId       AS SINVDetailid,
                   INV.QUANTITY,
                   l.DOCUMENTDATE     AS SINVDate,
                   l.DOCUMENTNUMBER   AS SINVDocumentNumber,
                   l.referencenumber  AS SINVInvoiceNumber,
                   l.referencedate    AS SINVInvoiceDate,
                   l.TOTALQUANTITY,
                   l.TOTALNETVALUE,
                   l.PartyReferenceNumber,
                   l.PartyReferencedate
            from   tallocation z,
                   TMMHead l,
                   (SELECT p.ObjectHeaderid,
                           p.ObjectId,
                           p.QUANTITY,
                           p.ALLOTEDALLOCATIONID
                    FROM   tallocation p
                    WHERE  p.allocationtype IN( 1 ))INV
            where  z.ALLOCATIONID = INV.ALLOTEDALLOCATIONID
                   AND INV.ObjectHeaderid = l.DOCUMENTID
            )inv
            on (DO.DCId=inv.ObjectHeaderid and DO.DCDetailid=inv.ObjectId)
            
            left outer join (SELECT a.documentid,
                   a.documentdate,
                   a.documentnumber,
                   a.totalnetvalue,
                   v.voucherreferencenumber,
                   v.voucherreferencedate,
                   avi.INSTRUMENTNUMBER as InstrumentNumber,
                  avi.instrumentdate as InstrumentDate,
                  avi.instrumentamount as InstrumentAmount,
                   intav.vouchernumber as InstrumentVoucherNumber,
                   intav.voucherdate as InstrumentVoucherDate,
                   intav.vouchernarration as InstrumentVoucherNarration,
                   intavi.INSTRUMENTNUMBER as InterVoucherInstrumentNumber, 
                   intavi.INSTRUMENTdate as InterVoucherInstrumentDate,
                   intavi.INSTRUMENTamount as InterVoucherInstrumentAmount, 
                   e.allocationtype AS allocationtype,
                   CASE e.allocationtype
                     WHEN 0 THEN 'n'
                     WHEN 1 THEN 'a'
                     WHEN 2 THEN 't'
                     WHEN 3 THEN 'u'
                     WHEN 4 THEN 'b'
                   END              type,
                   CASE
                     WHEN e.allocationtype IN ( 0, 1, 3 ) THEN e.detailnumber
                     ELSE av.vouchernumber
                   END              allocationvouchernumber,
                   CASE
                     WHEN e.allocationtype IN ( 0, 1, 3 ) THEN e.detaildate
                     ELSE av.voucherdate
                   END              allocationvoucherdate,
                   CASE
                     WHEN e.allocationtype IN ( 0, 1, 3 ) THEN e.referencenumber
                     ELSE av.voucherreferencenumber
                   END              allocationreferencenumber,
                   CASE
                     WHEN e.allocationtype IN ( 0, 1, 3 ) THEN e.referencedate
                     ELSE av.voucherreferencedate
                   END              allocationreferencedate,
                   CASE
                     WHEN e.allocatedamount > 0 THEN e.allocatedamount
                     ELSE 0
                   END              allocationdebit,
                   CASE
                     WHEN e.allocatedamount < 0 THEN Abs(e.allocatedamount)
                     ELSE 0
                   END              allocationcredit
            from   tmmhead a
                   
                   LEFT OUTER JOIN tvoucher v
                     ON ( a.voucherid = v.voucherid )
                   LEFT OUTER JOIN tvoucherdetail vd
                     ON ( v.voucherid = vd.voucherid
                          AND a.partyid = vd.voucheraccountid )
                   LEFT OUTER JOIN tbillallocation vb
                     ON( vd.voucherdetailid = vb.voucherdetailid
                         AND vb.billallocationlineid = vb.allocationlineid )
                   LEFT OUTER JOIN tbillallocation e
                     ON ( vb.allocationlineid = e.allocationlineid )
                   LEFT OUTER JOIN tvoucherdetail avd
                     ON ( e.voucherdetailid = avd.voucherdetailid )
                    left outer join TINSTRUMENT avi on(avi.VOUCHERDETAILID =avd.VOUCHERDETAILID )
                   LEFT OUTER JOIN tvoucher av
                     ON ( avd.voucherid = av.voucherid )
                   LEFT OUTER JOIN tvoucherdetail intavd on  (intavd.intervoucherid = av.voucherid)
                      LEFT OUTER JOIN tvoucher       intav  on (intav.voucherid = intavd.voucherid)
                      LEFT OUTER JOIN tvoucherdetail intavdb  on (intav.voucherid = intavdb.voucherid and intavdb.detailtype<>avd.detailtype)
                      LEFT OUTER JOIN tinstrument    intavi   on (intavdb.voucherdetailid=intavi.voucherdetailid and intavi.accountid=avd.voucheraccountid)
                   ,mbiztransactiontype t
            where  a.biztransactiontypeid = t.biztransactiontypeid 
             and e.allocationtype in(:allocationtype)
                
                   )  pjv on (pjv.DOCUMENTID =inv.SINVId)  
            where
            1=1
             :misrepfilter
";
					// With mismatchedvalue "0", only lines whose document net value differs from
					// the delivery document's net value are kept, and a missing delivery counts as
					// 0. For example, 500 against no delivery passes, but 500 against 500 does
					// not.
					if (mismatched == "0")
					{
						misrepfilter += "and a.TOTALNETVALUE <> ISNULL(do.totalnetvalue,0) \r\n";
					}
				}
				#endregion

				#region if else
				else
				{
					// A non-zero Type lists MM documents with their voucher's bill allocations.
					// The joins run from the document's voucher to its bill allocation lines, then
					// to the allocating voucher and its instrument, and then to an inter-voucher
					// and its instrument. For allocation types 0, 1 and 3, the voucher id, number,
					// date and references come from the document's voucher and the allocation row;
					// other types take them from the allocating voucher av. Positive allocated
					// amounts show as debit, and negative ones as credit in absolute value.
					_sql = @"select 
                 a.documentid as DocumentId,
                   a.documentdate as DocumentDate, 
                   a.documentnumber as DocumentNumber ,
                   a.totalnetvalue as TotalAmount,
                   v.voucherreferencenumber as VoucherReferenceNumber,
                   v.voucherreferencedate as VoucherReferenceDate,
                  avi.INSTRUMENTNUMBER as InstrumentNumber,
                  avi.instrumentdate as InstrumentDate,
                  avi.instrumentamount as InstrumentAmount,
                   intav.vouchernumber as InstrumentVoucherNumber,
                   intav.voucherdate as InstrumentVoucherDate,
                   intav.vouchernarration as InstrumentVoucherNarration,
                   intavi.INSTRUMENTNUMBER as InterVoucherInstrumentNumber,    
                   intavi.INSTRUMENTdate as InterVoucherInstrumentDate,
                   intavi.INSTRUMENTamount as InterVoucherInstrumentAmount, 
                   e.allocationtype AS AllocationType,
                   CASE e.allocationtype
                     WHEN 0 THEN 'n'
                     WHEN 1 THEN 'a'
                     WHEN 2 THEN 't'
                     WHEN 3 THEN 'u'
                     WHEN 4 THEN 'b'
                    else ''

                   END    as          InvoiceType,
            
                     CASE
                     WHEN e.allocationtype IN ( 0, 1, 3 ) THEN v.voucherid
                     ELSE av.voucherid
                   END       as       VoucherId,
                   CASE
                     WHEN e.allocationtype IN ( 0, 1, 3 ) THEN e.detailnumber
                     ELSE av.vouchernumber
                   END       as       AllocationVoucherNumber,
                   CASE
                     WHEN e.allocationtype IN ( 0, 1, 3 ) THEN e.detaildate
                     ELSE av.voucherdate
                   END        as      AllocationVoucherDate,
                   CASE
                     WHEN e.allocationtype IN ( 0, 1, 3 ) THEN e.referencenumber
                     ELSE av.voucherreferencenumber
                   END              AllocationReferenceNumber,
                   CASE
                     WHEN e.allocationtype IN ( 0, 1, 3 ) THEN e.referencedate
                     ELSE av.voucherreferencedate
                   END      as        AllocationReferenceDate,
                   CASE
                     WHEN e.allocatedamount > 0 THEN e.allocatedamount
                     ELSE 0
                   END     as         AllocationDebit,
                   CASE
                     WHEN e.allocatedamount < 0 THEN Abs(e.allocatedamount)
                     ELSE 0
                   END      as        AllocationCredit
            from   tmmhead a
                   --------- these are the link tables for linking to voucher from mm and corresponding Bill allocation details
                   LEFT OUTER JOIN tvoucher v
                     ON ( a.voucherid = v.voucherid )
                   LEFT OUTER JOIN tvoucherdetail vd
                     ON ( v.voucherid = vd.voucherid
                          AND a.partyid = vd.voucheraccountid )
                   LEFT OUTER JOIN tbillallocation vb
                     ON( vd.voucherdetailid = vb.voucherdetailid
                         AND vb.billallocationlineid = vb.allocationlineid )
                   LEFT OUTER JOIN tbillallocation e
                     ON ( vb.allocationlineid = e.allocationlineid )
                   LEFT OUTER JOIN tvoucherdetail avd
                     ON ( e.voucherdetailid = avd.voucherdetailid )
                   left outer join TINSTRUMENT avi on(avi.VOUCHERDETAILID =avd.VOUCHERDETAILID )
                   LEFT OUTER JOIN tvoucher av
                     ON ( avd.voucherid = av.voucherid )
                   LEFT OUTER JOIN tvoucherdetail intavd on  (intavd.intervoucherid = av.voucherid)
                      LEFT OUTER JOIN tvoucher       intav  on (intav.voucherid = intavd.voucherid)
                      LEFT OUTER JOIN tvoucherdetail intavdb  on (intav.voucherid = intavdb.voucherid and intavdb.detailtype<>avd.detailtype)
                      LEFT OUTER JOIN tinstrument    intavi   on (intavdb.voucherdetailid=intavi.voucherdetailid and intavi.accountid=avd.voucheraccountid)
                   ,mbiztransactiontype t
            where  a.biztransactiontypeid = t.biztransactiontypeid 
          and e.allocationtype in(:allocationtype)
";
					// This query uses alias t for the business transaction type table, so it needs
					// ApplyMMTOVoucherReport's mapping rather than the Type 0 mapping. The request
					// criteria are applied before the user's.
					_sql = ApplyMMTOVoucherReport(_sql, CriteriaDTO, LoginDTO);
					_sql = ApplyMMTOVoucherReport(_sql, LoginDTO.UserCriteriaDTO, LoginDTO);
				}
				#endregion

				#region order by
				// The ORDER BY is appended only after all criteria, because the criteria text
				// extends the WHERE clause and must come before it.
				if (Type == 0)
				{
					// Orders by document date, document number and item code, then by delivery
					// date and delivery number, so the deliveries for a line appear in date order.
					_sql = _sql + " order by \r\n";
					_sql = _sql + " a.documentdate,a.documentnumber,a.itemcode ,DO.DCDate,DO.DCDocumentNumber \r\n";
				}
				else
				{
					_sql = _sql + " order by \r\n";
					// Sorts by document date, then by the same allocation date the select shows as
					// AllocationVoucherDate. That date is the detail date or the allocating
					// voucher's date, chosen by allocation type.
					_sql = _sql + " a.documentdate,CASE  WHEN e.allocationtype IN ( 0, 1, 3 ) THEN e.detaildate     ELSE av.voucherdate    eND \r\n";
				}
				// Names and values pair up by position, so the two arrays must stay in the same
				// order. The substitution runs on the finished text, ORDER BY included.
				string[] paramname = { "replacefilter", "allocationtype", "mismatchedvalue", "misrepfilter"  };
				object[] paramvalue = { replacefilter, _allocationtype, mismatched,misrepfilter};
				_sql = objCommonFunctionDAL.ChangedByNamedParam(_sql, paramname, paramvalue);

				#endregion

				#region Execute Select Query
				if (Count == false)
				{
					// Rows are fetched with FirstNumber and MaxResult passed as the paging
					// arguments, and are returned as MaterialTrackingReportDTO items.
					return objGenericNhibernateFrameDAL.ExceuteSelectQuery<MaterialTrackingReportDTO>
						(_sql, LoginDTO, FirstNumber, MaxResult);
				}
				else
				{
					List<MaterialTrackingReportDTO> lstMaterialTrackingReportDTO = new List<MaterialTrackingReportDTO>();
					MaterialTrackingReportDTO objMaterialTrackingReportDTO = new MaterialTrackingReportDTO();
					objMaterialTrackingReportDTO.NumberOfRecords = 0;
					lstMaterialTrackingReportDTO.Add(objMaterialTrackingReportDTO);
					return lstMaterialTrackingReportDTO;

				}
				#endregion Execute Select Query

			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				objGenericNhibernateFrameDAL = null;
				objCommonFunctionDAL = null;
			}
		}


		public string ApplyMaterialTrackingReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
		{
			ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
			try
			{
				if (CriteriaDTO != null)
				{
					string[,] strFieldDBFieldArray ={
						{"BizTransactionId","c.BIZTransactionId"},
						{"BIZTransactionTypeId","c.BIZTransactionTypeId"},
						{"BIZTransactionClassId","c.BIZTransactionClassId"},
						{"BIZTransactionSubClassId","c.BIZTransactionSubClassId"},
						{"OUId","a.OUId"},
						{"PartyId","a.PartyId"},
						{"PartyBranchId","a.PartyBranchId"},
						{"PeriodFromDate","a.DocumentDate"},
						{"PeriodToDate","a.DocumentDate"},
						{"StoreId","a.StoreId"},
						{"ItemId","d.ItemId"},
						{"SKUId","d.SKUId"},
						{"AllocationId","a.AllocationId"},
						{"InchargeId","a.InchargeId"},
						{"TaxTransactionTypeId","a.TaxTransactiontypeid"},
						{"DutyTransactionTypeId","a.DUTYTRANSACTIONTYPEID"},
						{"FromDocumentId","a.DocumentId"},
						{"ToDocumentId","a.DocumentId"},
						{"AllocationNature","f.AllocationNature"}
					};
					sql = objCommonFunctionFrameDAL.ApplyCriteria(sql, strFieldDBFieldArray, CriteriaDTO, LoginDTO);
				}
				return sql;
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				objCommonFunctionFrameDAL = null;
			}
		}

		/// <summary>
		/// Follows the same pattern as ApplyMaterialTrackingReport, but with a smaller field set
		/// and the t alias, to match the voucher listing query. Item, SKU, store, incharge and
		/// allocation fields are not mapped here. A null CriteriaDTO returns the SQL unchanged.
		/// </summary>
		public string ApplyMMTOVoucherReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
		{
			ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
			try
			{
				if (CriteriaDTO != null)
				{
					string[,] strFieldDBFieldArray ={
						{"BizTransactionId","t.BIZTransactionId"},
						{"BIZTransactionTypeId","t.BIZTransactionTypeId"},
						{"BIZTransactionClassId","t.BIZTransactionClassId"},
						{"BIZTransactionSubClassId","t.BIZTransactionSubClassId"},
						{"OUId","a.OUId"},
						{"PartyId","a.PartyId"},
						{"PartyBranchId","a.PartyBranchId"},
						{"PeriodFromDate","a.DocumentDate"},
						{"PeriodToDate","a.DocumentDate"},
						{"FromDocumentId","a.DocumentId"},
						{"ToDocumentId","a.DocumentId"}
					};
					sql = objCommonFunctionFrameDAL.ApplyCriteria(sql, strFieldDBFieldArray, CriteriaDTO, LoginDTO);
				}
				return sql;
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				objCommonFunctionFrameDAL = null;
			}
		}
	}
}
