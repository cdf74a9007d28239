/*
 * Builds a report of document detail lines, each with its schedules and pending allocation
 * quantities, plus the type 1 allocation documents linked to each line and the documents linked
 * onward from those. The results come back as OrderPendingStatusDTO rows. GetStatusRegisterReport
 * first reads named filter values from the criteria sections and checks the required ones. It then
 * picks one of two SQL templates based on the lot flag. Filters become SQL text, with
 * ToStatusRegisterIdList reducing each comma-separated id list to parsed integers, and
 * ChangedByNamedParam fills in the template. The query runs through a lazy-loading data-access
 * object that is committed on success and rolled back on any exception.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.OrderPendingStatus;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using System.Windows.Forms;
using System.Runtime.InteropServices;
namespace TalraVia.CustomCode.MMReports
{
    public partial class RegisterDAL : IRegisterDAL
    {
        /// <summary>
        /// Returns one page of report rows; FirstNumber and MaxResult go straight to the query
        /// executor. The Type argument is overwritten by the pendingstatus criterion before it is
        /// read, so the caller's value never reaches the query. SubType is only echoed back in each
        /// row's SubType column. Count selects a separate return path that does not execute the
        /// query.
        /// </summary>
        public List<OrderPendingStatusDTO> GetStatusRegisterReport(int Type, int SubType, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            // Created outside the try, so it exists on every path. It converts the two date
            // criteria and fills the named placeholders of the final query.
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            // Declared before the try and left null until its constructor succeeds, so the catch
            // block can tell whether there is a session to roll back.
            IGenericLazyLoadingFrameDAL LazyLoadingDAL = null;
            try
            {
                // Each text filter starts as an empty string, meaning the criterion was absent. No
                // SQL condition is emitted for it. The checks below compare against "" rather than
                // null, so these initial values must stay empty strings.
                String PeriodFromDate = "";
                String PeriodToDate = "";
                String OUId = "";
                String DocumentId = "";
                String FromDocumentId = "";
                String ToDocumentId = "";
                String ItemId = "";
                String PartyId = "";
                String AllocationId = "";
                String AllocationNature = "";
                Int32 OrderClassId = 0;
                Int32 DOClassId = 0;
                Int32 InvoiceClassId = 0;
                String BizTransactionTypeId = "";
                String BizTransactionclassid = "";
                String BizTransactionsubclassid = "";
                // -1 means no stock post type filter. Any other integer, including 0, adds a
                // condition on the detail line.
                Int32 StockPostType = -1;
                // Defaults to 1, which later becomes Type and selects the branch that adds no
                // pending-quantity filter. A request without a pendingstatus criterion therefore
                // lists all rows.
                Int32 PendingStatus = 1;
                String Status = "";
                // 0 keeps the first, wider template with duty, tax, delivery-day and lot columns.
                // Any other value selects the second template.
                Int32 LotRequired = 0;

                // Opened with the caller's login before the criteria are checked. A
                // missing-criteria error raised below therefore still passes through the rollback
                // in the catch block.
                LazyLoadingDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // A null criteria object is rejected up front; the nested loops below would
                // otherwise fail when reading SectionCriteriaList.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Scans every attribute of every section and keeps values by field name alone, so
                // a criterion may sit in any section. Names are lowered before comparison, which
                // makes the match case-insensitive. When a name appears more than once, the last
                // occurrence wins because each match overwrites the variable. Unrecognised names
                // are ignored, and a null FieldName would throw on ToLower.
                for (int Section = 0; Section < CriteriaDTO.SectionCriteriaList.Count; Section++)
                {
                    for (int Attribute = 0; Attribute < CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList.Count; Attribute++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldName.ToLower() == "periodfromdate")
                        {
                            // The raw value is converted to Int64 and passed to FromEpoch, and the
                            // result is formatted with the custom pattern yyyy/MM/dd, which drops
                            // the time of day. In .NET the slash in a custom date pattern stands
                            // for the current culture's date separator. The literal later compared
                            // in SQL therefore follows the thread culture.
                            PeriodFromDate = CommonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldValue)).ToString("yyyy/MM/dd");
                        }
                        if (CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldName.ToLower() == "periodtodate")
                        {
                            // Converted the same way as the from date, so the upper bound is also
                            // a bare date with no time part.
                            PeriodToDate = CommonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldValue)).ToString("yyyy/MM/dd");
                        }
                        if (CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldName.ToLower() == "ouid")
                        {
                            // Kept as text because it may hold several comma-separated ids;
                            // ToStatusRegisterIdList parses them later into the IN list on a.OUId.
                            OUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldName.ToLower() == "documentid")
                        {
                            // Compared with IN against d.DocumentId, so a comma-separated list
                            // selects several documents at once.
                            DocumentId = Convert.ToString(CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldName.ToLower() == "fromdocumentid")
                        {
                            FromDocumentId = Convert.ToString(CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldName.ToLower() == "todocumentid")
                        {
                            ToDocumentId = Convert.ToString(CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldName.ToLower() == "itemid")
                        {
                            // Matched against d.ItemId, the item on the detail line, so one
                            // document can contribute only some of its lines.
                            ItemId = Convert.ToString(CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldName.ToLower() == "partyid")
                        {
                            PartyId = Convert.ToString(CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldName.ToLower() == "allocationid")
                        {
                            // Filters the allocation master row joined to the head through
                            // a.Allocationid.
                            AllocationId = Convert.ToString(CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldName.ToLower() == "allocationnature")
                        {
                            AllocationNature = Convert.ToString(CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldValue);

                        }
                        if (CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldName.ToLower() == "orderclassid")
                        {
                            // The three class ids are converted to Int32 and later passed as the
                            // named values orderclassid, doclassid and invoiceclassid. A
                            // non-numeric value throws FormatException here, inside the try, so
                            // the session is rolled back.
                            OrderClassId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldName.ToLower() == "doclassid")
                        {
                            DOClassId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldName.ToLower() == "invoiceclassid")
                        {
                            InvoiceClassId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldValue);
                        }
                        // The business transaction filters are stored as text. The type id filters
                        // the head's BizTransactionTypeId. The class and subclass ids filter the
                        // joined mbiztransactiontype row c.
                        if (CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldName.ToLower() == "biztransactiontypeid")
                        {
                            BizTransactionTypeId = Convert.ToString(CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldName.ToLower() == "biztransactionclassid")
                        {
                            BizTransactionclassid = Convert.ToString(CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldName.ToLower() == "biztransactionsubclassid")
                        {
                            BizTransactionsubclassid = Convert.ToString(CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldName.ToLower() == "stockposttype")
                        {
                            // Replaces the -1 default. This value is written into the SQL as a
                            // single integer without going through the id-list parser, so it
                            // cannot carry a list.
                            StockPostType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldName.ToLower() == "pendingstatus")
                        {
                            // Becomes Type after the loop: 0 keeps rows with a non-zero pending
                            // quantity, 1 adds no filter, and 2 keeps rows whose reported pending
                            // quantity is zero. Any other value ends in MethodNotAllowedException.
                            PendingStatus = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldValue);
                        }
                        // "Status".ToLower() yields "status", so this matches like the other
                        // lowercase names. The value later filters a.Status through the id-list
                        // parser.
                        if (CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldName.ToLower() == "Status".ToLower())
                        {
                            Status = Convert.ToString(CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldValue);

                        }
                        if (CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldName.ToLower() == "lotrequired")
                        {
                            // Only whether this is 0 matters for choosing the template; the parsed
                            // value is also passed on as the named value lotrequired.
                            LotRequired = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[Section].AttributesCriteriaList[Attribute].FieldValue);

                        }



                    }
                }
                // From here on Type reflects the criteria, not the argument. It picks the outer
                // filter and is echoed in each row's Type column through :reptype.
                Type = PendingStatus;
                // Both ends of the period are required. If either is missing, NotFoundException is
                // raised before any SQL is built.
                if (PeriodFromDate == "" || PeriodToDate == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNIB0126);
                }
                // The OUId criterion is mandatory as well, so every report is restricted by
                // a.OUId.
                if (OUId == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNIB0127);
                }
                // Both templates share one shape. Derived table a joins head, detail, item, SKU,
                // currency, units, allocation master, schedule lines and pending allocations, with
                // :replacefields closing its WHERE clause. Derived table DO adds type 1
                // allocations whose ObjectHeaderid and ObjectId point at each detail line. Derived
                // table inv adds type 1 allocations pointing at each DO line through DCId and
                // DCDetailid. The outer WHERE starts with 1=1 so that :mainreplace can begin with
                // "and".
                String Query = "";
                // With LotRequired 0, the template joins delivery-day rows by port (Type=1) and by
                // country (Type=0). It maps delivery mode codes 0 to 3 to Air, Sea, Road and
                // Train, with any other code shown as Person. It also pulls duty, tax, discount
                // and lot columns into inv and orders by party name before allocation description.
                // The other template leaves these out, omits id columns such as DCId and
                // InvoiceId, and orders by allocation description first.
                if (LotRequired == 0)
                    Query = @"select distinct
                 a.DocumentId                               as DocumentId,
                 a.documentnumber                           as DocumentNumber,
                 a.documentDate                             as DocumentDate ,
                  a.PARTYREFERENCENUMBER                    as PartyReferenceNumber, 
                  a.PartyReferenceDate                      as PartyReferenceDate,
                a.PartyId as  PartyId,
                 a.accountCode                              as PartyCode,
                 a.accountname                              as PartyName,
                 a.SLNO                                     as SlNo, 
                 a.ItemId as ItemId, 
                 a.itemcode                                 as ItemCode,
                 a.itemname                                 as ItemDescription,
                a.UomCode                                   as UOMCode,
                 a.Scheduledate                             as ScheduleDate,
                 a.Schedulequantity                         as ScheduleQuantity,
                
                a.goodquantity                               as OrderQuantity,
                 isnull(case when row=1 then pending else 0 end,0)     as PendingQuantity, 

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
                 DO.DCId as DCId,  
                 DO.DCDocumentNumber                         as DODocumentNumber,
                 DO.DCDate                                   as DODocumentDate,
                 do.PartyReferenceNumber                     as DOPartyReferenceNumber,
                 do.PartyReferenceDate                       as DOPartyReferenceDate,
                 abs (isnull(DO.QUANTITY,0))                            as DOQuantity,
                 abs(isnull(DO.QUANTITY * a.Rate,0))                     as DOValue,
                 abs (isnull(DO.QUANTITY * a.RateFc,0))                    as DOValueFC,
                 isnull((case when row=1 then pending else 0 end)*1,0)  as PendingDOValue,
                 abs(a.Schedulequantity)  - abs (isnull(DO.QUANTITY,0))   as DOPendingQuantity, 
                 INV.SINVId as  InvoiceId , 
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
                 

                   ,a.StockPostType                                        as StockPostType,
                   a.skuid                                                 as SkuId,
                   a.skucode                                               as SkuCode,
                   a.skuname                                               as SkuName,
                   a.AllocationId                                          as AllocationId,
                   a.AllocationName                                        as AllocationName,
                   a.Description                                           as AllocationDescription,
                   inv.LotId                                               as LotId,
                   inv.LotNumber                                           as LotNumber
                   

                   
                 ,:reptype as  Type ,:repsubtype as SubType
                 from
                (
                select
                   a.DOCUMENTId,d.DOCUMENTDETAILID, a.documentnumber,a.documentdate,a.PARTYREFERENCENUMBER,a.PartyReferenceDate,b.accountcode,b.accountname,a.TOTALNETVALUE,
                   d.slno,e.itemcode,e.itemname,d.itemnetcost,d.GOODQUANTITY,a.referencenumber,a.referencedate,d.REQUIREDDELIVERYDATE,a.partyid as PartyId,d.ItemId as ItemId,
                  d.transactionactualquantity OrderQty,
                   g.pendingquantity Pending ,
                   d.transactionactualquantity- g.pendingquantity Recd,
                  ROW_NUMBER() OVER(PARTITION BY d.Documentdetailid  order by d.documentid) AS Row ,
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
                
                  d.GRACEDAYS,Case when a.SHIPMENTTYPE=0 then 'Domestic' else 'Export' end as SHIPMENTTYPE ,
                Case when a.DOCUMENTNATURE=0 then 'Bulk' else 'Sample' end as DOCUMENTNATURE 
                
                ,Case when d.STOCKPOSTTYPE=0 then 'None' else case when d.STOCKPOSTTYPE=1  then 'Input'else   case when d.STOCKPOSTTYPE=2  then'Output' else 'Waste' end end end as StockPostType,
                sku.SKUID,sku.SKUCODE,sku.SKUNAME,
                allocation.AllocationId,allocation.AllocationName,allocation.DESCRIPTION 
                from
                 tmmhead a 
                left outer join  Mdelivery as Portdelivery 
                on (a.fromportid = Portdelivery.fromportid and  a.toportid = Portdelivery.toportid and a.modeofdelivery=Portdelivery.modeofdelivery and Portdelivery.Type=1 )
                 left outer join  Mdelivery countrydelivery
                 on (a.countryid = countrydelivery.fromcountryid and a.TOCOUNTRYID = countrydelivery.tocountryid and a.modeofdelivery=countrydelivery.modeofdelivery and countrydelivery.Type=0 ),
                    maccount b, mbiztransactiontype c , tmmdetail d left outer join VDUTYTAX  dutytax on(dutytax.DOCUMENTID= d.DOCUMENTID and dutytax.DOCUMENTDETAILID=d.DOCUMENTDETAILID)
                 left outer join  tmmschedule h on (h.documentdetailid = d.documentdetailid and d.documentid=h.documentid) 
                left outer join TPENDINGALLOCATION  g on( g.OBJECTID =d.documentdetailid and g.OBJECTHEADERID =d.DOCUMENTID and d.ITEMID =g.ITEMID and d.SKUID =g.SKUID and g.ALLOCATIONNATURE =1)
              
                  ,mcurrency cu, mitem e,Msku sku,muom uom,muom rateperuom
               
                 ,MAllocation allocation 
                where
                  a.biztransactiontypeid= c.biztransactiontypeid and
                  a.partyid=b.accountid  and
              
                  a.documentid=d.documentid and
                   d.itemid=e.itemid and
                  d.transactioncurrencyid=cu.currencyid 
               
                   and uom.UOMId=e.PURCHASEUOMID
                  and rateperuom.UOMId=d.TRANSACTIONUOMID
                
                 and a.Allocationid=allocation.allocationId
                 and d.SKUID=sku.SKUID
                :replacefields
                )a

                left outer join
                (select z.ObjectHeaderid ,z.ObjectId,DO.ObjectHeaderid as DCId,DO.ObjectId as DCDetailid,
                DO.QUANTITY,l.DOCUMENTDATE as DCDate,l.DOCUMENTNUMBER as DCDocumentNumber,l.referencenumber as DCInvoiceNumber,l.referencedate as DCInvoiceDate,
                l.PartyReferenceNumber,l.PartyReferencedate
                --,dtl.ITEMNETVALUE
                from  tallocation z,TMMHead l,
                --TMMdetail dtl,
                (select
                      p.ObjectHeaderid,p.ObjectId,p.QUANTITY,p.ALLOTEDALLOCATIONID
                from 
                     tallocation p 
                where 
                   p.allocationtype in (1)
                )DO 
                where 
                    z.ALLOCATIONID=DO.ALLOTEDALLOCATIONID
                and DO.ObjectHeaderid=l.DOCUMENTID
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
                ,(select 
                   p.ObjectHeaderid,p.ObjectId,p.QUANTITY,p.ALLOTEDALLOCATIONID 
                from tallocation p 
                where p.allocationtype in(1) 
                )INV    
                where z.ALLOCATIONID=INV.ALLOTEDALLOCATIONID 
                and INV.ObjectHeaderid=l.DOCUMENTID 
                 and INV.ObjectId=dtl.DOCUMENTDETAILID 
                and l.documentid=dtl.documentid 
                )inv 
                on (DO.DCId=inv.ObjectHeaderid and DO.DCDetailid=inv.ObjectId) 
                where 
                1=1 
         :mainreplace
        order by 
               
        a.accountname ,  a.Description, a.documentnumber, a.documentdate,DO.DCDocumentNumber , DO.DCDate
";
                else
                    Query = @"select distinct
                    a.DocumentId                               as DocumentId,
                    a.documentnumber                           as DocumentNumber,
                    a.documentDate                             as DocumentDate ,
                     a.PARTYREFERENCENUMBER                    as PartyReferenceNumber, 
                     a.PartyReferenceDate                      as PartyReferenceDate,
                    a.accountCode                              as PartyCode,
                    a.accountname                              as PartyName,
                    a.SLNO                                     as SlNo, 
                    a.itemcode                                 as ItemCode,
                    a.itemname                                 as ItemDescription,
                   a.UomCode                                   as UOMCode,
                    a.Scheduledate                             as ScheduleDate,
                    a.Schedulequantity                         as ScheduleQuantity,
                   
                   a.goodquantity                               as OrderQuantity,
                    isnull(case when row=1 then pending else 0 end,0)     as PendingQuantity, 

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
                    isnull((case when row=1 then pending else 0 end)*1,0)  as PendingDOValue,
                    abs(a.Schedulequantity)  - abs (isnull(DO.QUANTITY,0))   as DOPendingQuantity, 

                    inv.SINVDocumentNumber                        as InvoiceNumber,
                    INV.SINVDate                                  as InvoiceDate,
                    inv.PartyReferenceNumber                      as InvoicePartyReferenceNumber,
                    inv.PartyReferenceDate                        as InvoicePartyReferenceDate,
                    abs(isnull(INV.GOODQUANTITY,0))                              as InvoiceQuantity,
                    abs(isnull(INV.TOTALNETVALUE,0))                            as InvoiceValue,
                    abs (isnull(DO.QUANTITY,0)) - abs(isnull(INV.GOODQUANTITY,0) ) as InvoicePendingQuantity,

                 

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
                   
                       a.REQUIREDDELIVERYDATE                                 as RequiredDeliveryDate
                
                      ,a.GRACEDAYS                                            as GraceDays
                      ,a.SHIPMENTTYPE                                         as ShipmentType
                      ,a.DOCUMENTNATURE                                       as DocumentNature
                    

                      ,a.StockPostType                                        as StockPostType,
                      a.skuid                                                 as SkuId,
                      a.skucode                                               as SkuCode,
                      a.skuname                                               as SkuName,
                      a.AllocationId                                          as AllocationId,
                      a.AllocationName                                        as AllocationName,
                      a.Description                                           as AllocationDescription
                      

                      --0 as Status
                    ,:reptype as  Type ,:repsubtype as SubType
                    from
                   (
                   select
                      a.DOCUMENTId,d.DOCUMENTDETAILID, a.documentnumber,a.documentdate,a.PARTYREFERENCENUMBER,a.PartyReferenceDate,b.accountcode,b.accountname,a.TOTALNETVALUE,
                      d.slno,e.itemcode,e.itemname,d.itemnetcost,d.GOODQUANTITY,a.referencenumber,a.referencedate,d.REQUIREDDELIVERYDATE,
                     d.transactionactualquantity OrderQty,
                      g.pendingquantity Pending ,
                      d.transactionactualquantity- g.pendingquantity Recd,
                     ROW_NUMBER() OVER(PARTITION BY d.Documentdetailid  order by d.documentid) AS Row ,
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
                  
                     d.GRACEDAYS,Case when a.SHIPMENTTYPE=0 then 'Domestic' else 'Export' end as SHIPMENTTYPE ,
                   Case when a.DOCUMENTNATURE=0 then 'Bulk' else 'Sample' end as DOCUMENTNATURE 
                   
                   ,Case when d.STOCKPOSTTYPE=0 then 'None' else case when d.STOCKPOSTTYPE=1  then 'Input'else   case when d.STOCKPOSTTYPE=2  then'Output' else 'Waste' end end end as StockPostType,
                   sku.SKUID,sku.SKUCODE,sku.SKUNAME,
                   allocation.AllocationId,allocation.AllocationName,allocation.DESCRIPTION 
                   from
                    tmmhead a, 
                   
                       maccount b, mbiztransactiontype c , tmmdetail d 
                   
                    left outer join  tmmschedule h on (h.documentdetailid = d.documentdetailid and d.documentid=h.documentid) 
                   left outer join TPENDINGALLOCATION  g on( g.OBJECTID =d.documentdetailid and g.OBJECTHEADERID =d.DOCUMENTID and d.ITEMID =g.ITEMID and d.SKUID =g.SKUID and g.ALLOCATIONNATURE =1)
                   
                     ,mcurrency cu, mitem e,Msku sku , 
                   
                   muom uom,muom rateperuom
                  
                    ,MAllocation allocation 
                   where
                     a.biztransactiontypeid= c.biztransactiontypeid and
                     a.partyid=b.accountid  and
               
                     a.documentid=d.documentid and
                      d.itemid=e.itemid and
                   sku.skuid=d.skuid 
                    and d.transactioncurrencyid=cu.currencyid 
                   
                      and uom.UOMId=e.PURCHASEUOMID
                     and rateperuom.UOMId=d.TRANSACTIONUOMID
                 
                    and a.Allocationid=allocation.allocationId
                   :replacefields
                   )a

                   left outer join
                   (select z.ObjectHeaderid ,z.ObjectId,DO.ObjectHeaderid as DCId,DO.ObjectId as DCDetailid,
                   DO.QUANTITY,l.DOCUMENTDATE as DCDate,l.DOCUMENTNUMBER as DCDocumentNumber,l.referencenumber as DCInvoiceNumber,l.referencedate as DCInvoiceDate,
                   l.PartyReferenceNumber,l.PartyReferencedate
                   
                   from  tallocation z,TMMHead l,
                   
                   (select
                         p.ObjectHeaderid,p.ObjectId,p.QUANTITY,p.ALLOTEDALLOCATIONID
                   from 
                        tallocation p 
                   where 
                      p.allocationtype in (1)
                   )DO 
                   where 
                       z.ALLOCATIONID=DO.ALLOTEDALLOCATIONID
                   and DO.ObjectHeaderid=l.DOCUMENTID
                   )DO
                   on (a.DOCUMENTID=DO.ObjectHeaderid and a.DOCUMENTDETAILID=DO.ObjectId)
                   left outer join
                   (select z.ObjectHeaderid ,z.ObjectId,INV.ObjectHeaderid as SINVId,INV.ObjectId as SINVDetailid,
                   INV.QUANTITY,l.DOCUMENTDATE as SINVDate,l.DOCUMENTNUMBER as SINVDocumentNumber,l.referencenumber as SINVInvoiceNumber,
                   l.referencedate as SINVInvoiceDate,dtl.DOCUMENTDETAILID,dtl.Goodquantity,l.TOTALNETVALUE,l.PartyReferenceNumber,l.PartyReferencedate 
                   
                   from  tallocation z,TMMHead l,TMMDETAIL dtl  
                  
                   ,(select 
                      p.ObjectHeaderid,p.ObjectId,p.QUANTITY,p.ALLOTEDALLOCATIONID 
                   from tallocation p 
                   where p.allocationtype in(1) 
                   )INV    
                   where z.ALLOCATIONID=INV.ALLOTEDALLOCATIONID 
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

                // Collects conditions for the :replacefields slot inside derived table a, where
                // aliases a, b, c, d and allocation are in scope. Each piece starts with "and" and
                // ends with CRLF, so the pieces chain after the last fixed join condition. For
                // dates F and T and OUId "3, 5" the text becomes " and a.DocumentDate>='F'\r\nand
                // a.DocumentDate<='T'\r\nand a.OUId In(3,5)\r\n".
                String ReplaceFields = "";
                // Holds the single condition placed in the outer WHERE through :mainreplace. Left
                // empty, it adds no pending-quantity filter.
                String Replace = "";
                // The checks above guarantee that both dates and OUId are set, so the first three
                // conditions are always emitted.
                if (PeriodFromDate != "")
                {
                    ReplaceFields = ReplaceFields + " and a.DocumentDate>='" + PeriodFromDate + "'\r\n";
                }
                if (PeriodToDate != "")
                {
                    ReplaceFields = ReplaceFields + "and a.DocumentDate<='" + PeriodToDate + "'\r\n";
                }
                if (OUId != "")
                {
                    // Ids pass through ToStatusRegisterIdList, so only parsed integers reach the
                    // IN list. A malformed entry throws before the query runs and leads to the
                    // rollback.
                    ReplaceFields = ReplaceFields + "and a.OUId In(" + ToStatusRegisterIdList(OUId) + ")\r\n";
                }
                if (DocumentId != "")
                {
                    ReplaceFields = ReplaceFields + "and d.DocumentId In(" + ToStatusRegisterIdList(DocumentId) + ")\r\n";
                }
                if (FromDocumentId != "")
                {
                    ReplaceFields = ReplaceFields + "and d.DocumentId>=(" + ToStatusRegisterIdList(FromDocumentId) + ")\r\n";
                }
                if (ToDocumentId != "")
                {
                    ReplaceFields = ReplaceFields + "and d.DocumentId<=(" + ToStatusRegisterIdList(ToDocumentId) + ")\r\n";
                }
                if (PartyId != "")
                {
                    // Filters b.accountid, the account joined to the head through a.partyid.
                    ReplaceFields = ReplaceFields + "and b.accountid In(" + ToStatusRegisterIdList(PartyId) + ")\r\n";
                }
                if (ItemId != "")
                {
                    ReplaceFields = ReplaceFields + "and d.ItemId In(" + ToStatusRegisterIdList(ItemId) + ")\r\n";
                }
                if (AllocationId != "")
                {
                    ReplaceFields = ReplaceFields + "and allocation.AllocationId In(" + ToStatusRegisterIdList(AllocationId) + ")\r\n";
                }
                if (BizTransactionTypeId != "")
                {
                    ReplaceFields = ReplaceFields + "and a.BizTransactionTypeId In(" + ToStatusRegisterIdList(BizTransactionTypeId) + ")\r\n";
                }
                if (BizTransactionclassid != "")
                {
                    ReplaceFields = ReplaceFields + "and  c.BizTransactionClassId In(" + ToStatusRegisterIdList(BizTransactionclassid) + ")\r\n";
                }
                if (BizTransactionsubclassid != "")
                {
                    ReplaceFields = ReplaceFields + "and  c.BizTransactionSubClassId In(" + ToStatusRegisterIdList(BizTransactionsubclassid) + ")\r\n";
                }
                if (Status != "")
                {
                    // a.Status is the head table's column inside derived table a, not any column
                    // of the outer result.
                    ReplaceFields = ReplaceFields + "and  a.Status In(" + ToStatusRegisterIdList(Status) + ")\r\n";
                }

                if (StockPostType != -1)
                {
                    // Tested against d's stored numeric column inside the inner query, before the
                    // CASE there turns it into the labels None, Input, Output or Waste.
                    ReplaceFields = ReplaceFields + "and d.StockPostType In(" + StockPostType + ")\r\n";
                }
                // Row is ROW_NUMBER per document detail id, and the schedule join can repeat a
                // detail line once per schedule entry. Only Row 1 reports the pending quantity;
                // later rows report 0. Example: a line with pending 40 and three schedules yields
                // 40, 0, 0. Type 0 keeps only non-zero values, so the second and third rows drop
                // out. Lines with no pending allocation also drop out, because a null fails the <>
                // test.
                if (Type == 0)
                {
                    Replace = "and case when row=1 then pending else 0 end <> 0  ";
                }
                else if (Type == 1)
                {
                }
                else if (Type == 2)
                {
                    // Type 2 turns null into 0 before comparing. It keeps lines whose pending
                    // quantity is zero, lines without a pending allocation row, and every repeated
                    // schedule row after the first.
                    Replace = "and isnull(case when row=1 then pending else 0 end,0) = 0";
                }
                else
                {
                    // Any other pendingstatus value, for example 3, stops here before the query
                    // text is filled.
                    throw new MethodNotAllowedException(ExceptionMessages.UNIB0129);
                }
                // Names and values pair by position, so both arrays must keep the same order and
                // length. reptype receives the overridden Type and lotrequired the parsed lot
                // flag.
                String[] fieldNames = { "orderclassid", "doclassid", "invoiceclassid", "replacefields", "mainreplace", "reptype", "repsubtype", "lotrequired" };

                Object[] values = { OrderClassId, DOClassId, InvoiceClassId, ReplaceFields, Replace, Type, SubType, LotRequired };


                // Fills the template from the name/value pairs. ReplaceFields and Replace carry
                // SQL condition text, while the remaining values are plain integers.
                Query = CommonFunctionDAL.ChangedByNamedParam(Query, fieldNames, values);
                List<OrderPendingStatusDTO> lstresult;
                if (!Count)
                {
                    // Each returned DTO carries derived quantities. DOPendingQuantity is
                    // |ScheduleQuantity| minus |DO quantity|: schedule 100 with 60 on the linked
                    // DO row gives 40. InvoicePendingQuantity is |DO quantity| minus |invoice good
                    // quantity|: 60 minus 45 gives 15. A missing linked row counts as 0 through
                    // isnull.
                    lstresult = LazyLoadingDAL.ExceuteSelectQuery<OrderPendingStatusDTO>(Query, LoginDTO, FirstNumber, MaxResult);
                    // The session is committed before the list is returned. An exception in the
                    // execute call skips this commit and reaches the rollback below.
                    LazyLoadingDAL.Commit();
                    return lstresult;
                }
                List<OrderPendingStatusDTO> list = new List<OrderPendingStatusDTO>();
                OrderPendingStatusDTO OrderPendingStatusDTO = new OrderPendingStatusDTO();
                Int64 Count1 = 0;
                OrderPendingStatusDTO.NumberOfRecords = Count1;
                list.Add(OrderPendingStatusDTO);
                LazyLoadingDAL.Commit();
                return list;


            }
            catch (Exception exception)
            {
                // Null only when the constructor at the top of the try failed, in which case there
                // is no session to roll back.
                if (LazyLoadingDAL != null)
                {
                    LazyLoadingDAL.Rollback();
                }
                // The same exception object is thrown again after the rollback, so callers see its
                // original type, such as the NotFoundException raised by the checks above.
                throw exception;
            }
            finally
            {
                // Runs on every path after the result or exception is settled, and only drops the
                // local references.
                CommonFunctionDAL = null;
                LazyLoadingDAL = null;
            }
        }

        /// <summary>
        /// Normalises a comma-separated id string for an IN list by parsing each entry as a 64-bit
        /// integer and printing it back in invariant form. Example: " 12, 7 ,030" becomes
        /// "12,7,30". Any entry that is not an integer, including the empty entry produced by "5,",
        /// throws FormatException. A number outside Int64 throws OverflowException. Duplicates are
        /// kept.
        /// </summary>
        private static String ToStatusRegisterIdList(String Value)
        {
            List<String> Ids = new List<String>();
            // Splits on commas only; Trim then removes the spaces around each entry before
            // parsing. A null Value would throw here, but every caller passes a non-empty string.
            foreach (String Part in Value.Split(','))
            {
                // InvariantCulture fixes both parsing and printing, so the output has plain digits
                // regardless of the thread culture. A leading sign is accepted: "-4" stays "-4"
                // and "+4" becomes "4".
                Ids.Add(Convert.ToInt64(Part.Trim(), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            }
            // Joined with a bare comma and no brackets; each caller wraps the result in its own
            // parentheses.
            return String.Join(",", Ids);
        }
    }
}
