/*
 * Runs a paged open-order report against the order, delivery and invoice tables and returns the
 * rows as JSON. OrderPendingStatus reads filter values from the criteria sections and checks the
 * required ones. It then fixes three class ids from SubType and builds two SQL condition
 * fragments. These fragments and the ids are substituted into one SQL template, which runs through
 * a lazily loaded NHibernate data layer, and the session is committed on success or rolled back on
 * failure. CheckIdList guards every string id list before it is concatenated into a fragment.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.OrderPendingStatus;



namespace Evrenia.MMBLL.Register
{
    public partial class RegisterBLL : IRegisterBLL
    {
        /// <summary>
        /// Builds and runs the open-order report for one order class and returns the rows as a JSON
        /// string. SubType picks the class (0, 1 or 2). Type picks whether only pending lines (0)
        /// or all lines (1) are kept. FirstNumber and MaxResult page the rows.
        /// </summary>
        public string OrderPendingStatus(int Type, int SubType, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // This helper does three jobs in the method: epoch-to-date conversion, placeholder
            // substitution into the SQL text, and JSON serialization of the result list.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Declared outside the try block so that both the catch and the finally block can
            // reach it.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            // Every exception raised inside this block, including validation errors, passes
            // through the catch below and is rethrown.
            try
            {
                // An empty string means "not supplied" for each of these filters. Each filter
                // below adds its condition only when its value is non-empty.
                string FromDate = "";
                string ToDate = "";
                string OUId = "";
                string DocumentId = "";
                string ItemId = "";
                string PartyId = "";
                string AllocationId = "";
                string TransactionTypeId = "";
                // These three start at 0, but every accepted SubType replaces them below.
                int OrderClassId = 0;
                int DOClassId = 0;
                int InvoiceClassId = 0;
                // -1 means no stock-post filter. Any other value read from the criteria is added
                // as a condition.
                int StockPostType = -1;
                // From and to document ids form an optional range on the detail's document id,
                // separate from the DocumentId list filter.
                string FromDocId = "";
                string ToDocId = "";
                string AllocationNature = "";

                // Stays empty unless the criteria carry a combineindentid attribute. Only then is
                // the indent filter added.
                string CombineIndentId = "";


                // Only the criteria object is checked here. LoginDTO is used without a check
                // further down, so a null login fails when DatabaseType is first read.
                if (CriteriaDTO == null)
                {
                    // A missing criteria object is reported as not found, the same exception type
                    // used for missing dates and business unit.
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Field names are compared after ToLower, so the match ignores case. When a name
                // occurs more than once across sections, the last occurrence wins. A null
                // FieldName or a null list throws here.
                for (int j = 0; j < CriteriaDTO.SectionCriteriaList.Count; j++)
                {
                    // The ifs below are independent, not else-if chained. Each attribute is
                    // compared against all sixteen names, and because the names differ at most one
                    // matches. Attributes with any other name are ignored.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList.Count; i++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                        {
                            // The epoch value is turned into a dd/MMM/yyyy string. With no culture
                            // given, ToString uses the current culture's month abbreviation. The
                            // string is later placed in quotes in the date filter.
                            FromDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                        }
                        if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                        {
                            // Same conversion as the from date. A to date given alone still fails
                            // the both-ends check after the loop.
                            ToDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                        }
                        if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "ouid")
                        {
                            // Convert.ToString keeps the raw text, such as "3,4". The list is only
                            // validated later, when CheckIdList builds the filter fragment.
                            OUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "documentid")
                        {
                            DocumentId = Convert.ToString(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "fromdocumentid")
                        {
                            // Kept as text and later validated by CheckIdList like the other id
                            // lists, then placed inside parentheses in a >= comparison.
                            FromDocId = Convert.ToString(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "todocumentid")
                        {
                            ToDocId = Convert.ToString(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "itemid")
                        {
                            ItemId = Convert.ToString(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "partyid")
                        {
                            PartyId = Convert.ToString(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "allocationid")
                        {
                            // Filters on the MAllocation row joined to the order header, not on
                            // the per-line allocation rows.
                            AllocationId = Convert.ToString(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "allocationnature")
                        {
                            AllocationNature = Convert.ToString(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "orderclassid")
                        {
                            // Convert.ToInt32 throws on a non-numeric value. Even a valid value
                            // here is replaced by the SubType block before the query is built.
                            OrderClassId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "doclassid")
                        {
                            DOClassId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "invoiceclassid")
                        {
                            InvoiceClassId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                        }

                        if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "biztransactiontypeid")
                        {
                            // Matched against the criteria name biztransactiontypeid, but the
                            // variable and the fragment it feeds filter on the header's
                            // BizTransactionTypeId.
                            TransactionTypeId = Convert.ToString(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "stockposttype")
                        {
                            // Convert.ToInt32 throws on non-numeric input. A supplied value of -1
                            // cannot be told apart from "not supplied" and adds no filter.
                            StockPostType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "combineindentid")
                        {
                            // Kept as text. The list may contain -1 to include lines that have no
                            // combine indent.
                            CombineIndentId = Convert.ToString(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                        }
                    }
                }
                // Both period ends and the business unit are required. They are checked only after
                // every section has been read, so their order in the criteria does not matter.
                if (FromDate == "" || ToDate == "")
                {
                    // Both ends of the period share one message. Either end missing, or neither
                    // given, raises the same exception.
                    throw new NotFoundException(ExceptionMessages.UNIB0126);
                }
                if (OUId == "")
                {
                    // The business unit is the only id filter that is required. Every other id
                    // list is optional.
                    throw new NotFoundException(ExceptionMessages.UNIB0127);
                }
                // SubType always overrides any orderclassid, doclassid or invoiceclassid read from
                // the criteria above, so those criteria values never reach the query. Any SubType
                // other than 0, 1 or 2 throws before a session is opened.
                if (SubType == 0)
                {
                    // The three ids work as a chain: the order class selects the order lines, the
                    // DO class selects documents allocated against those lines, and the invoice
                    // class selects documents allocated against the DO lines.
                    OrderClassId = -1799999905;
                    DOClassId = -1799999902;
                    InvoiceClassId = -1799999904;
                }
                else if (SubType == 1)
                {
                    // Only the three ids change between subtypes. The template, the filters and
                    // the Type handling are the same for every SubType.
                    OrderClassId = -1499999975;
                    DOClassId = -1799999918;
                    InvoiceClassId = -1799999923;
                }
                else if (SubType == 2)
                {
                    // As with the other subtypes, all three ids are set together. A SubType that
                    // set only some of them would leave the others at the values read from the
                    // criteria.
                    OrderClassId = -1399999945;
                    DOClassId = -1399999944;
                    InvoiceClassId = -1399999943;
                }
                else
                {
                    // An unknown SubType raises NotFoundException, unlike an unknown Type, which
                    // raises MethodNotAllowedException further down.
                    throw new NotFoundException(ExceptionMessages.UNIB0128);
                }

                // The template nests an inner select aliased a, which holds one row per order line
                // per schedule row, inside outer left joins. Pre adds the preceding document
                // linked through two allocation rows. DO adds documents of the DO class allocated
                // against the order allocations. inv adds documents of the invoice class allocated
                // against the DO lines, matched on DCId and DCDetailid. Because these are left
                // joins, order lines with no delivery or invoice still appear, with null DO and
                // invoice columns.
                string query = "";

                // When Count is true the template stays empty, and the method returns the string
                // "0" without reading any rows.
                if (!Count)
                {
                    // The aliases are the names the rows are read into OrderPendingStatusDTO by,
                    // so they must stay in step with that type. Derived columns work as follows:
                    // Recd is ordered minus pending. DOPendingQuantity is abs(schedule) minus
                    // abs(DO), so 100 scheduled with 60 delivered gives 40. InvoicePendingQuantity
                    // is abs(DO) minus abs(invoiced good quantity), so 60 delivered with 50
                    // invoiced gives 10. PendingQuantity shows pending only where Roww is 1 and 0
                    // on the line's other schedule rows. The StockPostType column is the text form
                    // ('None', 'Input', 'Output', 'Waste').
                    query = @"select distinct
                 a.DocumentId                               as DocumentId,
                 a.documentnumber                           as DocumentNumber,
                 a.documentDate                             as DocumentDate ,
                  a.PARTYREFERENCENUMBER                    as PartyReferenceNumber, 
                  a.PartyReferenceDate                      as PartyReferenceDate,
                  Pre.DocumentNumber as  PreDocumentNumber,
                 Pre.DocumentDate as PreDocumentDate,
                 a.accountCode                              as PartyCode,
                 a.accountname                              as PartyName,
                 a.SLNO                                     as SlNo, 
                 a.itemcode                                 as ItemCode,
                 a.itemname                                 as ItemDescription,
                a.UomCode                                   as UOMCode,
                 a.Scheduledate                             as ScheduleDate,
                 a.Schedulequantity                         as ScheduleQuantity,
                recd,
                a.goodquantity                               as OrderQuantity,
                 isnull(case when roww=1 then pending else 0 end,0)     as PendingQuantity, 

                 a.RateFc                                     as FCRate,
                 a.FcRateper                                  as FCRatePer,
                 a.ITEMBASICVALUEFC                           as FCValue,
                 a.ITEMAMOUNTPLUSFC                           as FCPlus,
                 a.ITEMAMOUNTMINUSFC                          as FCMinus,
                 a.ITEMGROSSVALUEFC                           as FCGross ,
                 a.ITEMOTHERAMOUNTPLUSFC                      as FCOtherPlus,
                 a.ITEMOTHERAMOUNTMINUSFC                     as FCOtherMinus,
                 a.currencycode                               as Currency,
                 a.CURRENCYCONVERSION                         as CurrencyConversion,

                 a.Rate                                       as BaseRate,
                 a.baserateper                                as BaseRatePer,
                 a.ITEMBASICVALUE                             as BaseValue,
                 a.ITEMPLUS                                   as BasePlus,
                 a.ITEMMINUS                                  as BaseMinus,
                 a.ITEMGROSSVALUE                             as BaseGross ,
                 a.ITEMOTHERPLUS                              as BaseOtherPlus,
                 a.ITEMOTHERMINUS                             as BaseOtherMinus,

                 DO.DCDocumentNumber                         as DODocumentNumber,
                 DO.DCDate                                   as DODocumentDate,
                 do.PartyReferenceNumber                     as DOPartyReferenceNumber,
                 do.PartyReferenceDate                       as DOPartyReferenceDate,
                 abs (isnull(DO.QUANTITY,0))                            as DOQuantity,
                 abs(isnull(DO.QUANTITY * a.Rate,0))                     as DOValue,
                 abs (isnull(DO.QUANTITY * a.RateFc,0))                    as DOValueFC,
                 isnull((case when roww=1 then pending else 0 end)*1,0)  as PendingDOValue,
                 abs(a.Schedulequantity)  - abs (isnull(DO.QUANTITY,0))   as DOPendingQuantity, 

                 inv.SINVDocumentNumber                        as InvoiceNumber,
                 INV.SINVDate                                  as InvoiceDate,
                 inv.PartyReferenceNumber                      as InvoicePartyReferenceNumber,
                 inv.PartyReferenceDate                        as InvoicePartyReferenceDate,
                 abs(isnull(INV.GOODQUANTITY,0))                              as InvoiceQuantity,
                 abs(isnull(INV.TOTALNETVALUE,0))                            as InvoiceValue,
                 abs (isnull(DO.QUANTITY,0)) - abs(isnull(INV.GOODQUANTITY,0) ) as InvoicePendingQuantity,

                 abs(isnull(INV.DISCOUNTAMOUNT,0))                            as Discount ,
                 abs(isnull(INV.DUTYCALCULATEDON,0))                          AS Dutyable,
                 abs(isnull(INV.DUTYBEDINPUT,0))                              AS DutyInputPercent,

                 abs(isnull(INV.DUTYBEDAMOUNT+INV.DUTYSEDAMOUNT+inv.DUTYCESSAMOUNT+inv.DUTYSERTAXAMOUNT,0))      AS ExciseDuty,
                 abs(isnull(inv.DUTYAEDAMOUNT,0))                                                               AS AdditionalDuty,
                 abs(isnull(inv.TAXCALCULATEDON,0))                                                             as Taxable,
                 abs(isnull(inv.TAXSTINPUT,0))                                                                as TaxInputPercent,
                 abs(isnull(inv.TAXSTAMOUNT+inv.TAXSCAMOUNT+inv.TAXASCAMOUNT,0))                               AS Tax,
                 abs(isnull(inv.OTHERSAMOUNT,0) )                                                              as  Others,
 
                 a.TRANSACTIONTYPECODE                                     as  TransactionTypeCode ,
                 a.TRANSACTIONTYPENAME                                     as TransactionTypeName,
                 a.FormType                                                as FormType,
                 a.FormNumber                                              as FormNumber,
                 --''                                                      as Commodity,
                 -- ''                                                     as ChargeNature,
                 --0                                                       as InputValue,
                 --0                                                       as CalculatedValue,

                   a.PACKQUANTITY                                         as ItemPackQuantity,
                   a.ITEMGROSSWEIGHT                                       as ItemGrossWeight,
                    a.ItemNetWeight                                        as ItemNetWeight,
                   a.ItemTareWeight                                        as ItemTareWeight,
                    a.TOTALPACKS                                           as TotalPacks,
                    a.TOTALGROSSWEIGHT                                     as TotalGrossWeight,
                    a.TOTALNETWEIGHT                                       as TotalNetWeight,
                   a.TOTALTAREWEIGHT                                       as TotalTareWeight,
                   a.ITEMNETVALUE                                          as ItemDocumentValue,
                   a.ITEMCOSTVALUE                                         as ItemDocumentCostValue,
                   a.ITEMREALISATIONVALUE                                  as ItemDocumentRealisationValue,
                    a.ItemValueFC                                          as ItemValueFC,
                   a.DOCUMENTVALUE                                         as DocumentValue,
                   a.DOCUMENTCOSTVALUE                                     as DocumentCostValue,
                   a.DOCUMENTREALISATIONVALUE                              as DocumentRealisationValue ,
                   a.DOCUMENTVALUEFC                                       as DocumentValueFC ,
                    a.ModeOfDeliveryPort                                   as ModeOfDeliveryPort,
                    a.ModeOfDeliveryCountry                                as ModeOfDeliveryCountry,   
                    a. NOOfDaysPort                                        as NumberOfDaysPort,
                    a.NOOfDaysCountry                                      as NumberOfDaysCountry,
                    a.REQUIREDDELIVERYDATE                                 as RequiredDeliveryDate
                 
                   ,a.GRACEDAYS                                            as GraceDays
                   ,a.SHIPMENTTYPE                                         as ShipmentType
                   ,a.DOCUMENTNATURE                                       as DocumentNature
                   ,a.CONSTRUCTION                                         as Construction
                   ,ISNULL(a.TOTALENDS,0)                                  as TotalEnds

                 

                   ,a.StockPostType                                        as StockPostType,
                   a.skuid                                                 as SkuId,
                   a.skucode                                               as SkuCode,
                   a.skuname                                               as SkuName,
                   a.AllocationId                                          as AllocationId,                 
                   a.AllocationName                                        as AllocationName,
                   a.Description                                           as AllocationDescription,
                   inv.LotId                                               as LotId,
                   inv.LotNumber                                           as LotNumber,
                   a.INDENTNUMBER                                          as IndentNumber

                   --0 as Status
                 ,:reptype as  Type ,:repsubtype as SubType
 
        from
        (
        select
          indent.INDENTNUMBER,a.DOCUMENTId,d.DOCUMENTDETAILID, a.documentnumber,a.documentdate,a.PARTYREFERENCENUMBER,a.PartyReferenceDate,b.accountcode,b.accountname,a.TOTALNETVALUE,
           d.slno,e.itemcode,e.itemname,d.itemnetcost,d.GOODQUANTITY,a.referencenumber,a.referencedate,d.REQUIREDDELIVERYDATE,
          d.transactionactualquantity OrderQty,
           g.pendingquantity Pending ,
           d.transactionactualquantity- g.pendingquantity Recd,
          ROW_NUMBER() OVER(PARTITION BY d.Documentdetailid  order by d.documentid) AS Roww ,
          h.Scheduledate,h.Schedulequantity,
          (select sum(ch.Schedulequantity)  from tmmschedule ch
          where (ch.documentdetailid=h.documentdetailid and ch.slno<=h.slno))  as CUM_schedule,
          uom.UomCode,uom.UOMName,
          d.RATEFC,rateperuom.UOMCODE as FcRateper, d.ITEMBASICVALUEFC,d.ITEMAMOUNTPLUSFC,d.ITEMAMOUNTMINUSFC,d.ITEMGROSSVALUEFC ,d.ITEMOTHERAMOUNTPLUSFC,d.ITEMOTHERAMOUNTMINUSFC,
 
        cu.currencycode,a.CURRENCYCONVERSION,
         d.Rate,rateperuom.UOMCODE as baserateper, d.ITEMBASICVALUE,d.ITEMPLUS,d.ITEMMINUS,d.ITEMGROSSVALUE ,d.ITEMOTHERPLUS,d.ITEMOTHERMINUS,
          d.PACKQUANTITY,d.ITEMGROSSWEIGHT, d.ITEMNETWEIGHT as ItemNetWeight, d.ITEMTAREWEIGHT as ItemTareWeight,  
          a.TOTALPACKS,a.TOTALGROSSWEIGHT,a.TOTALNETWEIGHT,a.TOTALTAREWEIGHT,

          a.DOCUMENTVALUE,a.DOCUMENTCOSTVALUE,a.DOCUMENTREALISATIONVALUE,a.DOCUMENTVALUEFC ,
          d.ITEMNETVALUE,d.ITEMCOSTVALUE,d.ITEMREALISATIONVALUE,d.ITEMCOSTVALUEFC as ItemValueFC,
           ISNULL(Portdelivery.NOOFDAYS,0) as NOOfDaysPort,ISNULL(countrydelivery.NOOFDAYS,0) as NOOfDaysCountry,

            Case when  Portdelivery.MODEOFDELIVERY=0 then 'Air' else Case when  Portdelivery.MODEOFDELIVERY=1 then 'Sea' else Case when  Portdelivery.MODEOFDELIVERY=2 then 'Road' else  Case when  Portdelivery.MODEOFDELIVERY=3 then 'Train' else 'Person' end  end end end as ModeOfDeliveryPort,
            Case when  countrydelivery.MODEOFDELIVERY=0 then 'Air' else Case when  countrydelivery.MODEOFDELIVERY=1 then 'Sea' else Case when  countrydelivery.MODEOFDELIVERY=2 then 'Road' else  Case when  countrydelivery.MODEOFDELIVERY=3 then 'Train' else 'Person' end  end end end as ModeOfDeliveryCountry,
  
           transactiontype.TRANSACTIONTYPECODE,transactiontype.TRANSACTIONTYPENAME,
           case when  module.moduleid=-1899999994 then  a.FORMSRECEIVEDTYPE else  case when  module.moduleid=-1899999995 then a.FORMSISSUEDTYPE else 'NONE' end end as FormType,
           case when  module.moduleid=-1899999994 then  a.FORMSRECEIVEDNUMBER else  case when  module.moduleid=-1899999995 then a.FORMSISSUEDNUMBER else 'NONE' end end as FormNumber

       
       , d.GRACEDAYS,Case when a.SHIPMENTTYPE=0 then 'Domestic' else 'Export' end as SHIPMENTTYPE ,
        Case when a.DOCUMENTNATURE=0 then 'Bulk' else 'Sample' end as DOCUMENTNATURE ,fabric.CONSTRUCTION,fabric.TOTALENDS  
       

       ,Case when d.STOCKPOSTTYPE=0 then 'None' else case when d.STOCKPOSTTYPE=1  then 'Input'else   case when d.STOCKPOSTTYPE=2  then'Output' else 'Waste' end end end as StockPostType,
       sku.SKUID,sku.SKUCODE,sku.SKUNAME,
       allocation.AllocationId,allocation.AllocationName,allocation.DESCRIPTION 
from
        tmmhead a 
       left outer join  Mdelivery as Portdelivery 
       on (a.fromportid = Portdelivery.fromportid and  a.toportid = Portdelivery.toportid and a.modeofdelivery=Portdelivery.modeofdelivery and Portdelivery.Type=1 )
        left outer join  Mdelivery countrydelivery
        on (a.countryid = countrydelivery.fromcountryid and a.TOCOUNTRYID = countrydelivery.tocountryid and a.modeofdelivery=countrydelivery.modeofdelivery and countrydelivery.Type=0 ),

           maccount b, mbiztransactiontype c , tmmdetail d 
           left outer join VDUTYTAX  dutytax on(dutytax.DOCUMENTID= d.DOCUMENTID and dutytax.DOCUMENTDETAILID=d.DOCUMENTDETAILID)
        
            left outer join TINDENTDETAIL inddtl on(d.GENERATEDALLOCATIONID= inddtl.GENERATEALLOCATIONID and d.GENERATEDALLOCATIONID<>-1) 
 left outer join TINDENT indent on(inddtl.INDENTID= indent.INDENTID)
        left outer join  tmmschedule h on (h.documentdetailid = d.documentdetailid) 
       
         left outer join  MFABRIC fabric on (d.ItemId = fabric.fabricId) 
      
         left outer join  Msku sku on (  d.SKUID=sku.SKUID)
,mcurrency cu, mitem e, tallocation f left outer join tpendingallocation g on( g.allotedallocationid=f.allocationid),muom uom,muom rateperuom,
         mtransactiontype transactiontype,mbiztransactionclass bizclass,MMODULE module
,MAllocation allocation 
       where
         a.biztransactiontypeid= c.biztransactiontypeid and
         a.partyid=b.accountid  and
         c.biztransactionclassid =:orderclassid and    
         a.documentid=d.documentid and
          d.itemid=e.itemid and
         d.transactioncurrencyid=cu.currencyid and
          f.biztransactiontypeid=a.biztransactiontypeid and
         f.objectid=d.documentdetailid 
          and uom.UOMId=e.PURCHASEUOMID
         and rateperuom.UOMId=d.TRANSACTIONUOMID

        and a.TAXTRANSACTIONTYPEID=transactiontype.TRANSACTIONTYPEID
        and c.BIZTRANSACTIONCLASSID=bizclass.BIZTRANSACTIONCLASSID
        and bizclass.MODULEID=module.Moduleid
        and a.Allocationid=allocation.allocationId
       :replacefields

       )a
        left outer join (Select mmhead.DOCUMENTID as DocumentId,mmhead.DOCUMENTDATE as DocumentDate,mmhead.DOCUMENTNUMBER as DocumentNumber,allocation.ObjectId as DocumentDetailId,allocation1.ObjectHeaderId as  ObjectHeaderId,allocation1.ObjectId as ObjectId   
         from tmmhead mmhead,tAllocation allocation,tAllocation allocation1 
         where 1=1 and mmhead.BizTransactionTypeId =allocation.BizTransactionTypeId and  mmhead.DOCUMENTID =allocation.ObjectHeaderId and allocation.allocationId = allocation1.AllotedAllocationId and allocation1.ObjectHeaderTypeId = -1899997952 and allocation1.ObjectTypeId = -1899997854  
         and allocation1.ALLOCATIONTYPE = 1 and allocation.ALLOCATIONTYPE = 0 ) Pre ON (a.DOCUMENTID=Pre.ObjectHeaderId and a.DOCUMENTDETAILID=Pre.ObjectId) 
left outer join
(select z.ObjectHeaderid ,z.ObjectId,DO.ObjectHeaderid as DCId,DO.ObjectId as DCDetailid,
      DO.QUANTITY,l.DOCUMENTDATE as DCDate,l.DOCUMENTNUMBER as DCDocumentNumber,l.referencenumber as DCInvoiceNumber,l.referencedate as DCInvoiceDate,
      l.PartyReferenceNumber,l.PartyReferencedate
      --,dtl.ITEMNETVALUE
      from  tallocation z,TMMHead l,
      --TMMdetail dtl,
(select p.ObjectHeaderid,p.ObjectId,p.QUANTITY,p.ALLOTEDALLOCATIONID
      from tallocation p ,
      mbiztransactiontype  q ,
       mbiztransactionclass r
      where p.BIZTRANSACTIONTYPEID=q.BIZTRANSACTIONTYPEID
      and q.BIZTRANSACTIONCLASSID=r.BIZTRANSACTIONCLASSID
      and q.biztransactionclassid  in(:doclassid ))DO 

       where z.ALLOCATIONID=DO.ALLOTEDALLOCATIONID
       and z.BIZTRANSACTIONTYPEID in(select biztransactiontypeid  from mbiztransactiontype where biztransactionclassid=:orderclassid) --Sales Order
       and DO.ObjectHeaderid=l.DOCUMENTID
       --and l.DOCUMENTID=dtl.documentid
)DO
        on (a.DOCUMENTID=DO.ObjectHeaderid and a.DOCUMENTDETAILID=DO.ObjectId)
left outer join
(select z.ObjectHeaderid ,z.ObjectId,INV.ObjectHeaderid as SINVId,INV.ObjectId as SINVDetailid,
        INV.QUANTITY,l.DOCUMENTDATE as SINVDate,l.DOCUMENTNUMBER as SINVDocumentNumber,l.referencenumber as SINVInvoiceNumber,
        l.referencedate as SINVInvoiceDate,dtl.DOCUMENTDETAILID,dtl.Goodquantity,l.TOTALNETVALUE,l.PartyReferenceNumber,l.PartyReferencedate, 
       
        dutytax.DUTYBEDAMOUNT,dutytax.DUTYSEDAMOUNT,dutytax.DUTYCESSAMOUNT,dutytax.DUTYSERTAXAMOUNT, 
        dutytax.DUTYAEDAMOUNT, 
        dutytax.TAXSTAMOUNT,dutytax.TAXSCAMOUNT,dutytax.TAXASCAMOUNT, 
        dutytax.DUTYBEDINPUT, 
        dutytax.DUTYCALCULATEDON, 
        dutytax.TAXSTINPUT, 
        dutytax.TAXCALCULATEDON, 
        dutytax.OTHERSINPUT,dutytax.OTHERSAMOUNT,	 
        dutytax.DISCOUNTAMOUNT 
        ,lot.lotid,lot.LOTNUMBER
		from  tallocation z,TMMHead l,TMMDETAIL dtl  
        left outer join VDUTYTAX dutytax on(dutytax.DOCUMENTID= dtl.DOCUMENTID and dutytax.DOCUMENTDETAILID=dtl.DOCUMENTDETAILID)
            
        left outer join  TLOTDETAIL lotdetail on (lotdetail.OBJECTHEADERTYPEID=-1899997952 and dtl.DOCUMENTID=lotdetail.OBJECTHEADERID and lotdetail.OBJECTTYPEID=-1899997854 and  dtl.DOCUMENTDETAILID=lotdetail.OBJECTID) 
         left outer join TLOT lot on(lotdetail.lotid=lot.lotid)
       ,(select p.ObjectHeaderid,p.ObjectId,p.QUANTITY,p.ALLOTEDALLOCATIONID 
        from tallocation p , 
        mbiztransactiontype  q , 
         mbiztransactionclass r 
        where p.BIZTRANSACTIONTYPEID=q.BIZTRANSACTIONTYPEID 
        and q.BIZTRANSACTIONCLASSID=r.BIZTRANSACTIONCLASSID 
        and q.biztransactionclassid  in( :invoiceclassid))INV  

        where z.ALLOCATIONID=INV.ALLOTEDALLOCATIONID 
        and z.BIZTRANSACTIONTYPEID in(select biztransactiontypeid  from mbiztransactiontype where biztransactionclassid=:doclassid)
        and INV.ObjectHeaderid=l.DOCUMENTID 
         and INV.ObjectId=dtl.DOCUMENTDETAILID 
        and l.documentid=dtl.documentid 
        )inv 
       on (DO.DCId=inv.ObjectHeaderid and DO.DCDetailid=inv.ObjectId) 
        where 
        1=1 
         :mainreplace
       order by 
a.Description, a.accountname , a.documentnumber, a.documentdate,DO.DCDocumentNumber , DO.DCDate
";

                }



                // The replace ignores case and runs before the filter text is substituted, so
                // for DatabaseType 1 the combine-indent filter writes nvl itself.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // The \b anchors change only whole isnull tokens, so column names that merely
                    // contain those letters stay as they are. Because IgnoreCase is set, the
                    // uppercase ISNULL around TOTALENDS is converted as well.
                    query = Regex.Replace(query, @"\bisnull\b", "nvl", RegexOptions.IgnoreCase);
                }
                // Substituted into the outer where clause after the fixed 1=1, where it can test
                // the inner Roww and Pending columns. Left empty, the outer query keeps every
                // joined row.
                string mainreplace = "";
                // Substituted into the inner where clause, so these conditions restrict order
                // lines before the Pre, DO and invoice joins run.
                string replacefields = "";
                // Each fragment starts with "and" and ends with a newline. Fragments are appended
                // to the inner where clause after the fixed join conditions, so their order does
                // not change the result.
                if (FromDate != "")
                {
                    // The date text is quoted and compared with the header date as a string
                    // literal, so its dd/MMM/yyyy form is what the database must interpret.
                    replacefields = replacefields + " and a.DocumentDate>='" + FromDate + @"'
";
                }
                if (ToDate != "")
                {
                    // Starts with "and" directly. The newline that ends the previous fragment
                    // keeps the two conditions apart.
                    replacefields = replacefields + @"and a.DocumentDate<='" + ToDate + @"'
";
                }
                // OUId is required above, so this condition is always present.
                if (OUId != "")
                {
                    // For a criteria value of "3,4", this appends "and a.OUId In(3,4)" followed by
                    // a newline.
                    replacefields = replacefields + @"and a.OUId In(" + CheckIdList(OUId) + @")
";
                }
                if (DocumentId != "")
                {
                    // Restricts by the detail's document id. It can be combined with the from and
                    // to range, and then a line must satisfy every condition.
                    replacefields = replacefields + @"and d.DocumentId In(" + CheckIdList(DocumentId) + @")
";
                }
                // From and to document ids bound d.DocumentId from below and above. When both
                // are given, a line must fall within the range.
                if (FromDocId != "")
                {
                    // For a FromDocId of "-5", this appends "and d.DocumentId>=(-5)". The hyphen
                    // passes CheckIdList, so negative ids are accepted.
                    replacefields = replacefields + @"and d.DocumentId>=(" + CheckIdList(FromDocId) + @")
";
                }
                if (ToDocId != "")
                {
                    replacefields = replacefields + @"and d.DocumentId<=(" + CheckIdList(ToDocId) + @")
";
                }
                if (PartyId != "")
                {
                    // Filters on the joined account's id, which the fixed join ties to the
                    // header's PartyId.
                    replacefields = replacefields + @"and b.accountid In(" + CheckIdList(PartyId) + @")
";
                }
                if (ItemId != "")
                {
                    // Filters on the detail's item id, so a document with several items keeps only
                    // the matching lines.
                    replacefields = replacefields + @"and d.ItemId In(" + CheckIdList(ItemId) + @")
";
                }

                // The list passes through CheckIdList before concatenation, so a value with
                // letters or semicolons throws ArgumentException before any session exists.
                if (AllocationId != "")
                {
                    // The alias "allocation" is the MAllocation joined on the header's
                    // AllocationId, not the tallocation rows aliased f.
                    replacefields = replacefields + @"and allocation.AllocationId In(" + CheckIdList(AllocationId) + @")
";
                }

                // Tests f, the tallocation row joined to each detail line, so the nature is
                // checked per order line rather than per header.
                if (AllocationNature != "")
                {
                    // Allocation nature goes through the same id check, so only numeric lists are
                    // accepted.
                    replacefields = replacefields + @"and f.allocationnature In(" + CheckIdList(AllocationNature) + @")
";
                }
                
                if (TransactionTypeId != "")
                {
                    // Restricts the header's business transaction type. It works in addition to
                    // the class id condition, so a type outside the chosen order class yields no
                    // rows.
                    replacefields = replacefields + @"and a.BizTransactionTypeId In(" + CheckIdList(TransactionTypeId) + @")
";
                }
                // The value is an int, so it is placed directly without the id check.
                if (StockPostType != -1)
                {
                    // Tests the raw numeric column d.StockPostType. The text form of stock post
                    // type exists only in the select list. With a value of 2 this appends "and
                    // d.StockPostType In(2)".
                    replacefields = replacefields + @"and d.StockPostType In(" + StockPostType + @")
";
                }
                // This fragment is built after the isnull-to-nvl replace, so it picks the function
                // from DatabaseType. On Oracle, a list "5,-1" gives "and
                // nvl(indent.COMBINEINDENTID,-1) In (5,-1)".
                if (CombineIndentId != "")
                {
                    // Lines with no indent become -1, so including -1 in the list keeps lines that
                    // have no combine indent.
                    replacefields = replacefields + @"and " + (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE ? "nvl" : "ISNULL") + @"(indent.COMBINEINDENTID,-1) In (" + CheckIdList(CombineIndentId) + @")
";
                }
                // Type 1 adds no extra condition, so every line in the period is returned. Any
                // other value throws before the session is created, so the catch finds no session
                // to roll back.
                if (Type == 0)
                {
                    // Roww is 1 only on the first row of each order detail line. Pending is
                    // therefore tested once per line, and a line is dropped only when that first
                    // row shows nothing pending.
                    mainreplace = "and case when roww=1 then pending else 0 end <> 0  ";
                }
                else if (Type == 1)
                {

                }
                else
                {
                    // Type is checked only after every criteria value and filter fragment has been
                    // built, so a bad Type still fails on bad criteria first.
                    throw new MethodNotAllowedException(ExceptionMessages.UNIB0129);
                }

                // The session is created only after all validation, so errors thrown above leave
                // it null and skip the rollback.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Params and Values pair up by position. Both arrays must keep the same length and
                // order, or a placeholder gets the wrong value.
                string[] Params = { "orderclassid", "doclassid", "invoiceclassid", "replacefields", "mainreplace", "reptype", "repsubtype" };
                // Type and SubType fill the reptype and repsubtype placeholders, so each returned
                // row echoes the report's Type and SubType as columns.
                object[] Values = { OrderClassId, DOClassId, InvoiceClassId, replacefields, mainreplace, Type, SubType };
                // The filter text and mainreplace are spliced in here as plain text through the
                // same call as the numeric ids. Anything they contain becomes part of the SQL.
                query = CommonFunctionFrameDAL.ChangedByNamedParam(query, Params, Values);
                // Stays empty only until one of the two branches below assigns it. Both branches
                // run after the session exists.
                string Result = "";

                // Tested again because the Count path still opens a session and runs the
                // substitution on an empty template, but must not execute it.
                if (!Count)
                {
                    // Only the requested page is read, starting at FirstNumber, with at most
                    // MaxResult rows.
                    IList<OrderPendingStatusDTO> ot = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<OrderPendingStatusDTO>(query, LoginDTO, FirstNumber, MaxResult);
                    // The DTO list from the page is passed straight to the serializer, and its
                    // JSON text becomes the method's result.
                    Result = CommonFunctionFrameDAL.SerializeJosn(ot);
                }

                else
                {
                    // On the Count path the session is still created and committed, even though no
                    // query is executed.
                    Result = "0";
                }
                // Commit ends the session even though the query only reads data.
                GenericLazyLoadingFrameDAL.Commit();
                // Returned only after Commit succeeds. If Commit throws, control goes to the
                // catch, which rolls back and rethrows.
                return Result;
            }
            catch (Exception ex)
            {
                // The null check covers failures raised before line 516, when no session exists
                // yet.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    // If Rollback itself throws, that new exception leaves the method and the
                    // original one is lost.
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                // The caught exception is rethrown after the rollback, so callers still see the
                // original failure type.
                throw ex;
            }
            finally
            {
                // Clearing the references only drops them. It does not close anything the DAL
                // holds.
                CommonFunctionFrameDAL = null;
                // Runs on every exit path, including the rethrow, after Commit or Rollback has
                // already run.
                GenericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Accepts only digits, whitespace, commas and hyphens. "12, -5,7" passes, while "12;x"
        /// throws ArgumentException. A null or empty string passes unchanged.
        /// </summary>
        private static string CheckIdList(string Ids)
        {
            // The pattern is anchored at both ends and uses *, so "" and whitespace-only strings
            // pass. \s also admits tabs and newlines between ids, so "-5,\n4" passes.
            if (Ids != null && !Regex.IsMatch(Ids, @"^[\s\d,\-]*$"))
            {
                // This is not one of the framework's exception types. It reaches the outer catch
                // like any other failure and is rethrown unchanged, since no session exists yet.
                throw new ArgumentException("Invalid id list.");
            }
            // Returns the input string unchanged and unformatted, so spacing in the criteria value
            // appears as-is inside the generated In(...) list.
            return Ids;
        }
    }
}
