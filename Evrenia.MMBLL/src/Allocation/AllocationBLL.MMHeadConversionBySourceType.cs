/*
 * Builds a material-movement document, an MMHead with its MMDetail lines, from either an indent or
 * a job card, and returns it as JSON. For an indent it copies the header and looks up pending
 * allocations. It then makes output lines from nesting-plan items or from indent details, and
 * input lines from indent materials. Next it recomputes line quantities from the work-in-progress
 * figures of the previous routing step, from pending-allocation queries and from per-unit material
 * factors, and filters the lines. For a job card it copies the header, builds process rows and
 * makes one line per detail without materials, or one per material with a matching pending
 * allocation. Both paths share one lazy-loading session, which is committed after the result is
 * serialized and rolled back on any exception.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.Serialization.Json;
using LumenWorks.Framework.IO.Csv;
using Omu.ValueInjecter;
using System.Collections;
using Newtonsoft.Json;
using Evrenia.GenericBusinessLayer;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkBLL;
using Evrenia.AccountsDAL;
using Evrenia.AccountsBLL;
using Evrenia.AdminDAL;
using Evrenia.AdminBLL;
using TalraVia.Poco;
using TalraVia;
using TalraVia.DTO.Production;
using TalraVia.DTO.Item;
using TalraVia.DTO.Indent;
using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.DevadminDAL.Poco;
using Evrenia.FMDAL.Poco;
using Evrenia.AccountsDAL.Poco;
using Evrenia.MaintenanceDAL.Poco;
using TalraVia.CustomCode.Allocation;
using TalraVia.CustomCode.Stock;
using TalraVia.CustomCode.BarCode;
using TalraVia.CustomCode.Item;
using TalraVia.DTO.Allocation;

namespace Evrenia.MMBLL.Allocation
{
    using MMHead = TalraVia.Poco.MMHead;
    using ProductCost = TalraVia.Poco.ProductCost;
    using SKU = TalraVia.Poco.SKU;
    public partial class AllocationBLL : IAllocationBLL
    {
        /// <summary>
        /// Id is the indent or job card id, chosen by EntityCode, which is compared in lower case
        /// against "indent" and "jobcard". StoreId is used in every stock-position lookup. An
        /// itemid of 0 or -1 keeps all indent details, and any other value keeps only the details
        /// for that item. ISValidationCheck enables the previous-process check that runs when the
        /// previous step has produced nothing. SourceBiztransactionTypeId supplies
        /// TransferStockPostType and keys the checking-setting lookup. Any other EntityCode raises
        /// a not-found exception.
        /// </summary>
        public string MMHeadObjectConversionWithSourceBizType(int SourceBiztransactionTypeId, int Id, string EntityCode, int StoreId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, int itemid = 0, bool ISValidationCheck = true)
        {
            // Service is used twice: to turn POCOs into DTOs, both for item cost and for the whole
            // head, and to serialize the final DTO into the returned JSON string.
            ICommonFunctionFrameDAL Service = new CommonFunctionFrameDAL();
            // Declared as null outside the try so that the catch block can test whether the
            // session was ever created before it calls Rollback on it.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL lazyDAL = null;
            IAllocationDAL _iAllocationDAL = new AllocationDAL();
            int Nature = 1;
            string Qry = "";
            // The first row of this list decides the final item/SKU filter. "NP" keeps every line.
            // "PP" drops the lines that match the previous step's item and SKU when
            // TransferStockPostType is 0.
            IList<ProductionPreviousProcessDTO> PreviousOutputItemSkuDTOs = new List<ProductionPreviousProcessDTO>();
            // For an indent, both values are set to the loaded indent's own id and number, and at
            // the end they are stamped on every DTO line. For a job card they keep -1 and an empty
            // string, and they are never written to the lines.
            int PreviousIndentId = -1;
            string PreviousDocumentNumber = "";

            try
            {
                // Every Get and every query below runs on this single session. It is committed
                // only after the DTO has been serialized, so a failure at any step, including
                // serialization, ends in Rollback in the catch block.
                lazyDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                TalraVia.DTO.MMHead.MMHeadDTO MMHeadDTO = new TalraVia.DTO.MMHead.MMHeadDTO();
                MMHead MMHead = new MMHead();

                Evrenia.AdminDAL.Poco.BIZTransactionType SourceBIZTransactionType = lazyDAL.Get<Evrenia.AdminDAL.Poco.BIZTransactionType>(SourceBiztransactionTypeId, LoginDTO);
                // Read once at the start. It matters only at the end of the indent path: when the
                // previous step is "PP" and this value is 0, lines whose item and SKU equal the
                // previous step's output are removed.
                byte TransferStockPostType = SourceBIZTransactionType.TransferStockPostType;


                // The comparison ignores case, so "Indent" or "INDENT" also take this path. A null
                // EntityCode throws here, and the catch block then rolls back and rethrows.
                if (EntityCode.ToLower() == "indent")
                {
                    // For each posted detail row of this indent, Process is "NP" when the indent
                    // is its own combine indent and "PP" otherwise. The OUTER APPLY picks the row
                    // in the same combine group whose routing serial is one lower, taking the
                    // lowest indent id first. When there is no such row, the ISNULL defaults make
                    // every previous id -1.
                    Qry = @"SELECT CASE
                WHEN a.INDENTID = a.COMBINEINDENTID THEN 'NP'
                ELSE 'PP'
            END              AS Process,
            ISNULL(b.INDENTID,-1)       AS PreviousIndentId,
            ISNULL(b.ITEMID,-1)         AS PreviousItemId,
            ISNULL(b.SKUID ,-1)         AS PreviousSKUId,
            ISNULL(b.IndentDetailId,-1) As PreviousIndentDetailId 
            FROM   TPOSTEDINDENTDETAIL a
                    OUTER apply(SELECT TOP (1) *
                        FROM   TPOSTEDINDENTDETAIL b
                        WHERE  a.COMBINEINDENTID = b.COMBINEINDENTID
                                AND a.ROUTINGDETAILSLNO - 1 = b.ROUTINGDETAILSLNO
                        ORDER  BY b.INDENTID ASC) b
            WHERE  a.INDENTID=:indentid 
";
                    // The id goes into the text by string replacement. Because Id is an int, only
                    // digits and a possible minus sign can be inserted.
                    Qry = Qry.Replace(":indentid", Id.ToString());
                    PreviousOutputItemSkuDTOs = lazyDAL.ExceuteSelectQuery<ProductionPreviousProcessDTO>(Qry, LoginDTO);
                    TalraVia.Poco.Indent Indent = lazyDAL.Get<TalraVia.Poco.Indent>(Id, LoginDTO);
                    Nature = Indent.Nature;
                    PreviousIndentId = Id;
                    PreviousDocumentNumber = Indent.IndentNumber;

                    #region itemid
                    // With a real item id, the detail collection is replaced by only the matching
                    // details, so every later loop and the allocation lookup see just that item.
                    // If no detail matches, the collection becomes empty, and the header
                    // allocation lookup below, which reads the first detail, throws and the call
                    // ends in the catch.
                    if (itemid != 0 && itemid != -1)
                    {
                        if (Indent.IndentDetailArray.Count != 0)
                        {
                            List<IndentDetail> IndentDetailList = new List<IndentDetail>();
                            for (int i = 0; i < Indent.IndentDetailArray.Count; i++)
                            {
                                if (Indent.IndentDetailArray[i].Item.Id == itemid)
                                {
                                    IndentDetailList.Add(Indent.IndentDetailArray[i]);
                                }
                            }
                            Indent.IndentDetailArray = IndentDetailList;
                        }
                    }

                    #endregion itemid

                    if (Indent == null)
                    {
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNIB0065);
                    }               

                    // Material rows become input lines only when their TypeOfData equals this
                    // value. It is 2 for the dyeing-indent class and for the one other class
                    // listed here, and 0 for every other class.
                    int indentbiztransactionclassconstant = 2;
                    if (Indent.BizTransactionType.BIZTransactionTypeClassId == FrameworkDAL.Constant.BizTransactionClassConstant.DyeingIndent || Indent.BizTransactionType.BIZTransactionTypeClassId == -1499999993)
                    {
                        indentbiztransactionclassconstant = 2;
                    }
                    else
                    {
                        indentbiztransactionclassconstant = 0;
                    }                   

                    MMHead.Id = Indent.Id;
                    MMHead.Date = Indent.IndentDate;
                    MMHead.Number = Indent.IndentNumber;
                    // Blanking a null reference number keeps PartyReferenceNumber from being null
                    // in the short-number branch below.
                    if (Indent.ReferenceNumber == null)
                    {
                        Indent.ReferenceNumber = "";
                    }
                    // Only the last 20 characters of a long combine indent number are kept, in
                    // both reference fields. For example, a 25-character number gives
                    // Substring(5), which is characters 6 to 25. Shorter numbers are used whole,
                    // and the party reference then takes the indent's own reference number
                    // instead.
                    if (Indent.CombineIndent.IndentNumber.Length > 20)
                    {
                        MMHead.ReferenceNumber = Indent.CombineIndent.IndentNumber.Substring(Indent.CombineIndent.IndentNumber.Length - 20);
                        MMHead.PartyReferenceNumber = Indent.CombineIndent.IndentNumber.Substring(Indent.CombineIndent.IndentNumber.Length - 20);
                    }
                    else
                    {
                        MMHead.ReferenceNumber = Indent.CombineIndent.IndentNumber;
                        MMHead.PartyReferenceNumber = Indent.ReferenceNumber;
                    }
                    MMHead.ReferenceDate = Indent.ReferenceDate;
                    MMHead.BizTransactionType = Indent.BizTransactionType;
                    MMHead.OU = Indent.OU;
                    MMHead.PeriodId = Indent.Period.Id;
                    MMHead.PartyBranch = Indent.PartyBranch;
                    // The party is loaded by the branch's party id, and the same instance is then
                    // shared as agent and as sub-ledger link.
                    MMHead.Party = lazyDAL.Get<Evrenia.AccountsDAL.Poco.Party>(MMHead.PartyBranch.PartyBranchParty.Id, LoginDTO);
                    // Fields that the indent does not supply are filled by loading the row whose
                    // id is -1. The same pattern is used for most lookups below.
                    MMHead.PartyContact = lazyDAL.Get<Evrenia.AccountsDAL.Poco.Contact>(-1, LoginDTO);
                    MMHead.PartyReferenceDate = Indent.ReferenceDate;
                    MMHead.PartyAgent = MMHead.Party;
                    MMHead.SubLedgerLink = MMHead.Party;
                    MMHead.BillToAddress = lazyDAL.Get<Evrenia.FrameworkDAL.Poco.Address.Address>(-1, LoginDTO);
                    MMHead.ShipToAddress = MMHead.BillToAddress;
                    MMHead.Store = lazyDAL.Get<TalraVia.Poco.Store>(-1, LoginDTO);
                    MMHead.FromStore = MMHead.Store;
                    MMHead.ToStore = MMHead.Store;
                    MMHead.Department = lazyDAL.Get<Evrenia.AdminDAL.Poco.Department>(-1, LoginDTO);
                    // This loaded allocation is replaced further down by a new MAllocation object
                    // that copies the id and name of the first detail's allocation.
                    MMHead.Allocation = lazyDAL.Get<Evrenia.AdminDAL.Poco.MAllocation>(Indent.IndentDetailArray[0].Allocation.Id, LoginDTO);
                    MMHead.Currency = lazyDAL.Get<Evrenia.AdminDAL.Poco.Currency>(Indent.PartyBranch.PartyBranchParty.Currency.Id, LoginDTO);
                    // Finds the rate from the OU's base currency to the party's currency, ordered
                    // newest ExchangeDate first. Only the first returned row is read, so the most
                    // recent rate wins.
                    string CurrencyQry = @"select  ConversionRate as ConversionRate
                 from Exchange exchange 
                 where  exchange.BaseCurrency.Id=(select Currency.Id as CurrencyId from OrganizationUnit org where org.Id=:ouid)
                 and exchange.Currency.Id=:currencyid 
                 order by exchange.ExchangeDate desc
";
                    CurrencyQry = CurrencyQry.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                    CurrencyQry = CurrencyQry.Replace(":currencyid", Indent.PartyBranch.PartyBranchParty.Currency.Id.ToString());
                    IList<Evrenia.AdminDAL.Poco.Exchange> CurrencyConversion = new List<Evrenia.AdminDAL.Poco.Exchange>();
                    CurrencyConversion = lazyDAL.GetDistinctFieldsFromEachTableQuery<Evrenia.AdminDAL.Poco.Exchange>(CurrencyQry, 1, LoginDTO);
                    // When no exchange row exists, the header rate is 1. The detail-level lookups
                    // below fall back to 0 instead.
                    if (CurrencyConversion.Count > 0)
                    {
                        MMHead.CurrencyConversion = CurrencyConversion[0].ConversionRate;
                    }
                    else
                    {
                        MMHead.CurrencyConversion = 1;
                    }
                    MMHead.PaymentTerm = lazyDAL.Get<TalraVia.Poco.PaymentTerm>(-1, LoginDTO);
                    MMHead.PaymentTermsRemarks = Indent.Remarks;
                    MMHead.Remarks = Indent.Remarks;
                    MMHead.Incharge = lazyDAL.Get<PayrollDAL.Poco.Employee>(-1, LoginDTO);
                    MMHead.SpecialInstruction = Indent.ChangeRemarks;
                    MMHead.TaxTransactionType = lazyDAL.Get<TalraVia.Poco.TransactionType>(-1, LoginDTO);
                    MMHead.DutyTransactionType = lazyDAL.Get<TalraVia.Poco.TransactionType>(-1, LoginDTO);
                    MMHead.Transporter = lazyDAL.Get<Evrenia.AccountsDAL.Poco.Party>(-1, LoginDTO);
                    MMHead.Vehicle = lazyDAL.Get<Evrenia.LogisticsDAL.Poco.Vehicle>(-1, LoginDTO);
                    MMHead.Driver = lazyDAL.Get<Evrenia.LogisticsDAL.Poco.Driver>(-1, LoginDTO);
                    MMHead.LRNumber = "";
                    // The LR, duty-paid, forms and despatch dates all take the current time,
                    // because the indent has no such values.
                    MMHead.LRDate = System.DateTime.Now;
                    MMHead.DutyPaidBillDate = System.DateTime.Now;
                    MMHead.DutyPaidBillNumber = "NONE";
                    MMHead.TripId = -1;
                    MMHead.CounterSessionId = -1;
                    MMHead.DeliveryTerms = "";
                    MMHead.DeliveryInstructions = "";
                    MMHead.Country = lazyDAL.Get<Evrenia.FrameworkDAL.Poco.Country.Country>(-1, LoginDTO);
                    MMHead.FromPort = lazyDAL.Get<Evrenia.FrameworkDAL.Poco.Port.Port>(-1, LoginDTO);
                    MMHead.ToPort = MMHead.FromPort;
                    MMHead.Merchandiser = lazyDAL.Get<Evrenia.FrameworkDAL.Poco.User.User>(-1, LoginDTO);
                    MMHead.ParameterSet = lazyDAL.Get<Evrenia.FrameworkDAL.Poco.Parameter.ParameterSet>(-1, LoginDTO);
                    MMHead.Season = "";
                    MMHead.DocumentChargesId = -1;
                    MMHead.Voucher = lazyDAL.Get<Evrenia.AccountsDAL.Poco.Voucher>(-1, LoginDTO);
                    MMHead.FormsReceivedDate = System.DateTime.Now;
                    MMHead.FormsIssuedDate = System.DateTime.Now;
                    MMHead.DespatchedOn = System.DateTime.Now;
                    MMHead.Status = Indent.Status;                    
                    MMHead.Allocation = new Evrenia.AdminDAL.Poco.MAllocation();
                    MMHead.GenerateAllocation = new Evrenia.AdminDAL.Poco.MAllocation();
                    // The break ends the loop after the first detail, so the header allocation and
                    // the generated allocation copy only the first detail's values. With no
                    // details, both keep the defaults of their new objects.
                    for (int i = 0; i < Indent.IndentDetailArray.Count; i++)
                    {
                        MMHead.Allocation.Id = Indent.IndentDetailArray[i].Allocation.Id;
                        MMHead.Allocation.Name = Indent.IndentDetailArray[i].Allocation.Name;
                        MMHead.GenerateAllocation.Id = Indent.IndentDetailArray[i].GenerateAllocation.Id;
                        MMHead.GenerateAllocation.Name = Indent.IndentDetailArray[i].GenerateAllocation.Name;
                        break;
                    }
                    // ----------- Getting MMDetail ---------//
                    MMDetail MMDetail = new MMDetail();
                    List<MMDetail> MMDetails = new List<MMDetail>();
                    // Line serial number. It starts at 1 and is increased once per detail in the
                    // normal path and once per matching material, even when a line built there is
                    // later left out of the list. Serial numbers can therefore have gaps.
                    short slno = 1;
                    // Sums the planned quantity of every detail, whether or not that detail
                    // produced any line. The sum becomes the head's TotalQuantity.
                    double TotalQuantity = 0;
                    CriteriaDTO CriteriaDTO = new CriteriaDTO();
                    List<AllocationNewDTO> AllocationList = new List<AllocationNewDTO>();

                    // The pending-allocation search uses four equal-to conditions joined by AND:
                    // the indent's class id, the indent object type, Nature equal to the type's
                    // SelectionType, and the indent id. They sit in one section closed with End.
                    // With no details, AllocationList stays empty, and then no nesting line can be
                    // built.
                    if (Indent.IndentDetailArray.Count != 0)
                    {
                        List<AttributesCriteriaDTO> AttributeslistPO = new List<AttributesCriteriaDTO>();
                        List<SectionCriteriaDTO> SectionList = new List<SectionCriteriaDTO>();
                        AttributesCriteriaDTO Attributesdto1 = new AttributesCriteriaDTO();                        
                        SectionCriteriaDTO Sectiondto = new SectionCriteriaDTO();
                        Attributesdto1 = new AttributesCriteriaDTO();
                        Attributesdto1.FieldName = "BizTransactionClassId";
                        Attributesdto1.OperationType = CriteriaDTO.OperationType.Equalto;
                        Attributesdto1.FieldValue = Indent.BizTransactionType.BIZTransactionTypeClassId;
                        Attributesdto1.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                        AttributeslistPO.Add(Attributesdto1);

                        Attributesdto1 = new AttributesCriteriaDTO();
                        Attributesdto1.FieldName = "ObjectHeaderTypeId";
                        Attributesdto1.OperationType = CriteriaDTO.OperationType.Equalto;
                        Attributesdto1.FieldValue = FrameworkDAL.Constant.EntityConstant.ObjectIndent;
                        Attributesdto1.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                        AttributeslistPO.Add(Attributesdto1);
                        
                        Attributesdto1 = new AttributesCriteriaDTO();
                        Attributesdto1.FieldName = "Nature";
                        Attributesdto1.OperationType = CriteriaDTO.OperationType.Equalto;
                        Attributesdto1.FieldValue = Indent.BizTransactionType.SelectionType;
                        Attributesdto1.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                        AttributeslistPO.Add(Attributesdto1);

                        Attributesdto1 = new AttributesCriteriaDTO();
                        Attributesdto1.FieldName = "ObjectHeaderId";
                        Attributesdto1.OperationType = CriteriaDTO.OperationType.Equalto;
                        Attributesdto1.FieldValue = Indent.Id;
                        Attributesdto1.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                        AttributeslistPO.Add(Attributesdto1);

                        Sectiondto = new SectionCriteriaDTO();
                        Sectiondto.AttributesCriteriaList = AttributeslistPO;
                        Sectiondto.OperationType = CriteriaDTO.SectionOperationType.End;
                        SectionList.Add(Sectiondto);
                        CriteriaDTO.SectionCriteriaList = SectionList;
                        // The AllocationObjectId of each returned allocation is matched against
                        // detail ids in the normal path and against material ids in the material
                        // path.
                        AllocationList = _iAllocationDAL.GetPendingNew(CriteriaDTO, LoginDTO);
                    }
                    // With no details, the head gets the lot with id -1. Otherwise the loop below
                    // overwrites Lot with each detail's BeamLot, so the last detail's lot is the
                    // one kept.
                    if (Indent.IndentDetailArray.Count == 0)
                    {
                        MMHead.Lot = lazyDAL.Get<TalraVia.Poco.Lot>(-1, LoginDTO);
                    }
                    for (int i = 0; i < Indent.IndentDetailArray.Count; i++)
                    {
                        MMHead.Lot = Indent.IndentDetailArray[i].BeamLot;

                        #region NP PP

                        // Lists the nesting-plan items for one indent detail. Each quantity is the
                        // plan line quantity times the detail's planned quantity, for example 2.5
                        // × 40 = 100. A detail whose nesting plan id is -1 returns no rows and
                        // goes to the normal path.
                        string Nestingqry = @"SELECT d.ITEMID as  ItemId,
                e.ItemCode as ItemCode,
                e.ItemName as ItemName,

                e.STOCKUOMID as ItemStockUOMId,
                g.UOMCODE as ItemStockUOMCode,
                g.UOMName as ItemStockUOMName,

                e.LeadTime as IndentDetailItemLeadTime,        
                d.SKUID   as SKUId, 
                f.SKUName as SKUName,
                d.QUANTITY* b.PLANNEDQUANTITY as IndentDetailNestingQunatity
                FROM   TINDENT a,
                TINDENTDETAIL b,
                TNESTINGPLAN C,
                TNESTINGPLANDETAIL d,
                MITEM e,
                MSKU f,
                MUOM g
                WHERE  a.INDENTID = b.INDENTID
                AND b.NESTINGPLANID = c.NESTINGPLANID
                AND c.NESTINGPLANID = d.NESTINGPLANID
                AND b.NESTINGPLANID<> -1
                AND d.ITEMID= e.ITEMID
                AND d.skuid= f.skuid
                AND e.STOCKUOMID= g.UOMID
                AND a.INDENTID =:indentid 
                AND b.INDENTDETAILID =:indentdetailid 
";
                        Nestingqry = Nestingqry.Replace(":indentid", Id.ToString());
                        Nestingqry = Nestingqry.Replace(":indentdetailid", Indent.IndentDetailArray[i].Id.ToString());

                        IList<IndentDetailDTO> NestingItems = lazyDAL.ExceuteSelectQuery<IndentDetailDTO>(Nestingqry, LoginDTO);
                        // Nesting lines need both nesting items and at least one pending
                        // allocation. A detail that has nesting items but no allocations gets
                        // neither nesting lines nor a normal line, because the normal path runs
                        // only when there are no nesting items.
                        if (NestingItems.Count > 0 && AllocationList.Count > 0)
                        {
                            for (int j = 0; j < NestingItems.Count; j++)
                            {
                                // The empty branch means that no output line is built when the
                                // detail has materials and the class is not dyeing or one of the
                                // four listed ids. Such a detail contributes only its material
                                // lines.
                                if (Indent.IndentDetailArray[i].IndentMaterialArray.Count != 0
                                && Indent.BizTransactionType.BIZTransactionTypeClassId != FrameworkDAL.Constant.BizTransactionClassConstant.DyeingIndent
                                && Indent.BizTransactionType.BIZTransactionTypeClassId != -1399999916 && Indent.BizTransactionType.BIZTransactionTypeClassId != -1399999908
                                && Indent.BizTransactionType.BIZTransactionTypeClassId != -1499999993 && Indent.BizTransactionType.BIZTransactionTypeClassId != -1499999984
                               )
                                {

                                }
                                else
                                {
                                    // ------ MMDetail -------- //  
                                    MMDetail = new MMDetail();
                                    MMDetail.IndentId = Indent.Id;
                                    MMDetail.IndentDetailId = Indent.IndentDetailArray[i].Id;
                                    MMDetail.CombineIndentId = Indent.CombineIndent.Id;
                                    MMDetail.WorkCenterId = Indent.WorkCenter.Id;
                                    // Nesting lines get Id -1 and TempIsNesting true. After the
                                    // DTO conversion, this flag is used to set DocumentId to -1 on
                                    // the matching DTO lines.
                                    MMDetail.Id = -1;
                                    MMDetail.Document = MMHead;
                                    MMDetail.TempIsNesting = true;
                                    MMDetail.SlNo = slno;
                                    MMDetail.Item = new TalraVia.Poco.Item();
                                    MMDetail.Item = lazyDAL.Get<TalraVia.Poco.Item>(NestingItems[j].ItemId, LoginDTO);
                                    MMDetail.SKU = new SKU();
                                    MMDetail.SKU.Id = NestingItems[j].SKUId;
                                    MMDetail.SKU.Name = NestingItems[j].SKUName;
                                    MMDetail.ProductDescription = NestingItems[j].ItemName;
                                    MMDetail.TransactionActualQuantity = Convert.ToDouble(NestingItems[j].IndentDetailNestingQunatity);
                                    MMDetail.TransactionQuantity = Convert.ToDouble(NestingItems[j].IndentDetailNestingQunatity);
                                    MMDetail.TransactionUOM = new FrameworkDAL.Poco.UOM.UOM();
                                    MMDetail.TransactionUOM.Id = NestingItems[j].ItemStockUOMId;
                                    MMDetail.TransactionUOM.Code = NestingItems[j].ItemStockUOMCode;
                                    MMDetail.TransactionUOM.Name = NestingItems[j].ItemStockUOMName;
                                    MMDetail.ItemExcessType = 0;
                                    MMDetail.ItemExcessPercentage = 0;
                                    MMDetail.Allocation = Indent.IndentDetailArray[i].Allocation;
                                    MMDetail.GeneratedAllocation = Indent.IndentDetailArray[i].GenerateAllocation;
                                    MMDetail.QuantityConversionType = 0;
                                    MMDetail.QuantityConversion = 0;
                                    MMDetail.ActualQuantity = Convert.ToDouble(NestingItems[j].IndentDetailNestingQunatity);

                                    // StockPostType 2 marks output lines. Material lines and
                                    // beam-lot lines use 1. The final filter keeps type 2 lines
                                    // always, but keeps type 1 lines only when their quantity is
                                    // not zero.
                                    MMDetail.StockPostType = 2;
                                    StockPositionDTO StockPositionDTO = new StockPositionDTO();
                                    StockPositionDTO.ItemId = NestingItems[j].ItemId;
                                    StockPositionDTO.StoreId = StoreId;
                                    StockPositionDTO.OUId = Indent.OU.Id;
                                    StockPositionDTO.SKUId = NestingItems[j].SKUId;
                                    StockPositionDTO.OBjectHeaderTypeId = -1899997569;
                                    StockPositionDTO.OBjectHeaderId = Indent.Id;
                                    StockPositionDTO.AllotedAllocationId = -1;                                   
                                    IStockPositionDAL _iStockPositionDAL = new StockPositionDAL();
                                    List<StockPositionDTO> StockPositionDTOs = new List<StockPositionDTO>();
                                    // Only the first stock-position row is used. When no row comes
                                    // back, the stock fields keep their defaults.
                                    StockPositionDTOs = _iStockPositionDAL.GetStockPosition(StockPositionDTO, LoginDTO);
                                    if (StockPositionDTOs.Count != 0)
                                    {
                                        MMDetail.StockPositionTotalQuantity = StockPositionDTOs[0].StockPositionQuantity;
                                        MMDetail.StockPositionTotalQuantity = StockPositionDTOs[0].StockPositionTotalQuantity;
                                        MMDetail.StockPositionReservedQuantity = StockPositionDTOs[0].StockPositionReservedQuantity;
                                        MMDetail.StockPositionReservedFor = StockPositionDTOs[0].StockPositionReservedFor;
                                        MMDetail.StockPositionReservedOthers = StockPositionDTOs[0].StockPositionReservedOthers;
                                        MMDetail.StockPositionOpenQuantity = StockPositionDTOs[0].StockPositionOpenQuantity;
                                        MMDetail.StockPositionAvailableQuantity = StockPositionDTOs[0].StockPositionAvailableQuantity;
                                    }

                                    MMDetail.PackQuantity = 0;
                                    MMDetail.Pack = lazyDAL.Get<TalraVia.Poco.Pack>(-1, LoginDTO);
                                    // Nesting lines are priced at 1 for the transaction rate, the
                                    // foreign-currency rate and the rate. The detail's rate is
                                    // kept only as ItemBasicCost.
                                    MMDetail.TransactionRate = 1;
                                    MMDetail.TransactionRateUOM = MMDetail.TransactionUOM;
                                    MMDetail.RateConversionType = 0;
                                    MMDetail.RateConversion = 0;
                                    MMDetail.RateFC = 1;
                                    MMDetail.TransactionCurrency = lazyDAL.Get<Evrenia.AdminDAL.Poco.Currency>(Indent.PartyBranch.PartyBranchParty.Currency.Id, LoginDTO);
                                    string currencyqry = @"select  ConversionRate as ConversionRate
                 from Exchange exchange 
                 where  exchange.BaseCurrency.Id=(select Currency.Id as CurrencyId from OrganizationUnit org where org.Id=:ouid)
                 and exchange.Currency.Id=:currencyid 
                 order by exchange.ExchangeDate desc
";
                                    currencyqry = currencyqry.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                                    currencyqry = currencyqry.Replace(":currencyid", Indent.PartyBranch.PartyBranchParty.Currency.Id.ToString());
                                    IList<Evrenia.AdminDAL.Poco.Exchange> currencyconversion = new List<Evrenia.AdminDAL.Poco.Exchange>();
                                    currencyconversion = lazyDAL.GetDistinctFieldsFromEachTableQuery<Evrenia.AdminDAL.Poco.Exchange>(currencyqry, 1, LoginDTO);
                                    if (currencyconversion.Count > 0)
                                    {
                                        MMDetail.TransactionCurrencyConversion = currencyconversion[0].ConversionRate;
                                    }
                                    else
                                    {
                                        // Without an exchange row, a detail line gets a conversion
                                        // of 0, not the header's fallback of 1.
                                        MMDetail.TransactionCurrencyConversion = 0;
                                    }
                                    MMDetail.Rate = 1;
                                    MMDetail.DiscountPercentage = 0;
                                    MMDetail.DiscountAmount = 0;
                                    MMDetail.ItemBasicCost = Indent.IndentDetailArray[i].Rate;
                                    MMDetail.Remarks = Indent.IndentDetailArray[i].Remarks;
                                    MMDetail.Account = lazyDAL.Get<Evrenia.AccountsDAL.Poco.Account>(-1, LoginDTO);
                                    if (Indent.IndentDetailArray[i].IndentMaterialArray.Count > 0)
                                    {
                                        MMDetail.KitId = Indent.IndentDetailArray[i].IndentMaterialArray[0].ProcessForItem.Id;
                                    }
                                    MMDetail.LoadingSlipId = -1899997529;
                                    // The item lead time is added as minutes to the first expected
                                    // delivery date. For example, a lead time of 90 gives a date
                                    // 1.5 hours later.
                                    MMDetail.RequiredDeliveryDate = Indent.ExpectedFirstDeliveryDate.AddMinutes(NestingItems[j].IndentDetailItemLeadTime);
                                    MMDetail.PlanDeliveryDate = Indent.ExpectedCompletionDate;
                                    MMDetail.RoutingId = Indent.IndentDetailArray[i].Routing.Id;
                                    MMDetail.DetailChargesId = -1;

                                    // These quantities start as the nesting quantity. The later
                                    // pass over all lines may recompute them from work-in-progress
                                    // and pending-allocation figures.
                                    MMDetail.TransactionActualQuantity = Convert.ToDouble(NestingItems[j].IndentDetailNestingQunatity);
                                    MMDetail.GoodQuantity = Convert.ToDouble(NestingItems[j].IndentDetailNestingQunatity);

                                    // A process row is attached only when the indent has a
                                    // process, meaning its Id is not -1. It is a single row with
                                    // mode 1, IsProcessType 2, and a process type of -1 coded
                                    // "NONE".
                                    if (Indent.Process.Id != -1)
                                    {
                                        IList<MMDetailProcess> MMDetailProcessArray = new List<MMDetailProcess>();
                                        MMDetailProcess MMDetailProcess = new MMDetailProcess();
                                        MMDetailProcess.Process = Indent.Process;
                                        MMDetailProcess.Rate = Indent.IndentDetailArray[i].Rate;
                                        MMDetailProcess.ProcessMode = 1;
                                        MMDetailProcess.IsProcessType = System.Convert.ToByte(2);
                                        MMDetailProcess.ProcessType = new ProcessType();
                                        MMDetailProcess.ProcessType.Id = -1;
                                        MMDetailProcess.ProcessType.Code = "NONE";
                                        MMDetailProcess.ProcessType.Name = "NONE";
                                        MMDetailProcessArray.Add(MMDetailProcess);
                                        MMDetail.MMDetailProcessArray = MMDetailProcessArray;
                                    }
                                    MMDetails.Add(MMDetail);
                                    slno++;

                                    #region Beam Lot
                                    // For the listed class, a detail that has a beam lot also gets
                                    // an output line for the lot's item. In the nesting path this
                                    // sits inside the nesting-item loop, so three nesting items
                                    // give three such lines.
                                    if (Indent.BizTransactionType.BIZTransactionTypeClassId == -1499999984)
                                    {
                                        if (Indent.IndentDetailArray[i].BeamLot.Id != -1)
                                        {
                                            TalraVia.Poco.Lot Lot = lazyDAL.Get<TalraVia.Poco.Lot>(Indent.IndentDetailArray[i].BeamLot.Id, LoginDTO);

                                            // Beam-lot lines use Id 0 and are not flagged as
                                            // nesting. They take their item, SKU and stock UOM
                                            // from the lot, and their quantity from the detail's
                                            // planned quantity.
                                            MMDetail MMDetailOutput = new MMDetail();
                                            MMDetailOutput.Id = 0;
                                            MMDetailOutput.Document = MMHead;
                                            MMDetailOutput.SlNo = slno;
                                            MMDetailOutput.Item = Lot.Item;
                                            MMDetailOutput.SKU = Lot.SKU;
                                            MMDetailOutput.ProductDescription = Lot.Item.Name;
                                            MMDetailOutput.TransactionActualQuantity = Indent.IndentDetailArray[i].PlannedQuantity;
                                            MMDetailOutput.TransactionUOM = Lot.Item.StockUOM;
                                            MMDetailOutput.ItemExcessType = 0;
                                            MMDetailOutput.ItemExcessPercentage = 0;
                                            MMDetailOutput.QuantityConversionType = 0;
                                            MMDetailOutput.QuantityConversion = 0;
                                            MMDetailOutput.ActualQuantity = Indent.IndentDetailArray[i].PlannedQuantity;

                                            MMDetailOutput.StockPostType = 1;
                                            StockPositionDTO StockPositionDTOOutput = new StockPositionDTO();
                                            StockPositionDTOOutput.ItemId = Lot.Item.Id;
                                            StockPositionDTOOutput.StoreId = StoreId;
                                            StockPositionDTOOutput.OUId = Indent.OU.Id;
                                            // This stock lookup uses SKU -1 and sets no header
                                            // filter, and it copies only the posted quantity onto
                                            // the line.
                                            StockPositionDTOOutput.SKUId = -1;
                                            IStockPositionDAL IStockPositionDAL = new StockPositionDAL();
                                            List<StockPositionDTO> StockPositionDTOOutputs = new List<StockPositionDTO>();
                                            StockPositionDTOOutputs = IStockPositionDAL.GetStockPosition(StockPositionDTOOutput, LoginDTO);
                                            if (StockPositionDTOOutputs.Count != 0)
                                            {
                                                MMDetailOutput.ItemPostedQuantity = StockPositionDTOOutputs[0].StockPositionQuantity;
                                            }
                                            MMDetailOutput.PackQuantity = 0;
                                            MMDetailOutput.Pack = lazyDAL.Get<TalraVia.Poco.Pack>(-1, LoginDTO);
                                            MMDetailOutput.TransactionRate = Indent.IndentDetailArray[i].Rate;
                                            // The rate UOM is the UOM of the line built just
                                            // before this one, not the stock UOM of the lot item.
                                            MMDetailOutput.TransactionRateUOM = MMDetail.TransactionUOM;
                                            MMDetailOutput.RateConversionType = 0;
                                            MMDetailOutput.RateConversion = 0;
                                            MMDetailOutput.RateFC = Indent.IndentDetailArray[i].Rate;
                                            MMDetailOutput.TransactionCurrency = lazyDAL.Get<Evrenia.AdminDAL.Poco.Currency>(-1, LoginDTO);
                                            MMDetailOutput.TransactionCurrencyConversion = 0;
                                            MMDetailOutput.Rate = Indent.IndentDetailArray[i].Rate;
                                            MMDetailOutput.DiscountPercentage = 0;
                                            MMDetailOutput.DiscountAmount = 0;
                                            MMDetailOutput.ItemBasicCost = Indent.IndentDetailArray[i].Rate;
                                            MMDetailOutput.Remarks = Indent.IndentDetailArray[i].Remarks;
                                            MMDetailOutput.Account = lazyDAL.Get<Evrenia.AccountsDAL.Poco.Account>(-1, LoginDTO);
                                            if (Indent.IndentDetailArray[i].IndentMaterialArray.Count > 0)
                                            {
                                                MMDetailOutput.KitId = Indent.IndentDetailArray[i].IndentMaterialArray[0].ProcessForItem.Id;
                                            }
                                            MMDetailOutput.LoadingSlipId = -1899997529;
                                            // Unlike the main lines, beam-lot lines take the first
                                            // expected delivery date with no lead time added.
                                            MMDetailOutput.RequiredDeliveryDate = Indent.ExpectedFirstDeliveryDate;
                                            MMDetailOutput.PlanDeliveryDate = Indent.ExpectedCompletionDate;
                                            MMDetailOutput.RoutingId = Indent.IndentDetailArray[i].Routing.Id;
                                            MMDetailOutput.DetailChargesId = -1;
                                            MMDetailOutput.TransactionActualQuantity = Convert.ToDouble(Indent.IndentDetailArray[i].PlannedQuantity);
                                            MMDetailOutput.GoodQuantity = Convert.ToDouble(Indent.IndentDetailArray[i].PlannedQuantity);

                                            MMDetails.Add(MMDetailOutput);
                                            slno++;
                                        }
                                    }
                                    #endregion Beam Lot
                                }
                            }
                        }
                        #endregion NP PP

                        #region Normal
                        // The normal path runs when the detail has no nesting items. The same
                        // class and material condition decides whether an output line is built.
                        if (NestingItems.Count == 0)
                        {
                            if (Indent.IndentDetailArray[i].IndentMaterialArray.Count != 0
                            && Indent.BizTransactionType.BIZTransactionTypeClassId != FrameworkDAL.Constant.BizTransactionClassConstant.DyeingIndent
                            && Indent.BizTransactionType.BIZTransactionTypeClassId != -1399999916 && Indent.BizTransactionType.BIZTransactionTypeClassId != -1399999908
                            && Indent.BizTransactionType.BIZTransactionTypeClassId != -1499999993 && Indent.BizTransactionType.BIZTransactionTypeClassId != -1499999984
                           )
                            {

                            }
                            else
                            {
                                // ------ MMDetail -------- //  
                                MMDetail = new MMDetail();
                                MMDetail.IndentId = Indent.Id;
                                MMDetail.IndentDetailId = Indent.IndentDetailArray[i].Id;
                                MMDetail.CombineIndentId = Indent.CombineIndent.Id;
                                MMDetail.WorkCenterId = Indent.WorkCenter.Id;
                                // Normal lines carry the indent detail id as their Id, while
                                // nesting lines use -1.
                                MMDetail.Id = Indent.IndentDetailArray[i].Id;
                                MMDetail.Document = MMHead;
                                MMDetail.SlNo = slno;
                                MMDetail.Item = Indent.IndentDetailArray[i].Item;
                                MMDetail.SKU = Indent.IndentDetailArray[i].SKU;
                                MMDetail.ProductDescription = Indent.IndentDetailArray[i].Item.Name;
                                MMDetail.TransactionActualQuantity = Indent.IndentDetailArray[i].PlannedQuantity;
                                MMDetail.TransactionQuantity = Indent.IndentDetailArray[i].PlannedQuantity;
                                MMDetail.TransactionUOM = Indent.IndentDetailArray[i].Item.StockUOM;
                                MMDetail.ItemExcessType = 0;
                                MMDetail.ItemExcessPercentage = 0;
                                MMDetail.Allocation = Indent.IndentDetailArray[i].Allocation;
                                MMDetail.GeneratedAllocation = Indent.IndentDetailArray[i].GenerateAllocation;
                                MMDetail.QuantityConversionType = 0;
                                MMDetail.QuantityConversion = 0;
                                MMDetail.ActualQuantity = Indent.IndentDetailArray[i].PlannedQuantity;                               
                                MMDetail.StockPostType = 2;
                                StockPositionDTO StockPositionDTO = new StockPositionDTO();
                                StockPositionDTO.ItemId = Indent.IndentDetailArray[i].Item.Id;
                                StockPositionDTO.StoreId = StoreId;
                                StockPositionDTO.OUId = Indent.OU.Id;
                                StockPositionDTO.SKUId = Indent.IndentDetailArray[i].SKU.Id;
                                StockPositionDTO.OBjectHeaderTypeId = -1899997569;
                                StockPositionDTO.OBjectHeaderId = Indent.Id;
                                StockPositionDTO.AllotedAllocationId = -1;
                                IStockPositionDAL _iStockPositionDAL = new StockPositionDAL();
                                List<StockPositionDTO> StockPositionDTOs = new List<StockPositionDTO>();
                                StockPositionDTOs = _iStockPositionDAL.GetStockPosition(StockPositionDTO, LoginDTO);
                                if (StockPositionDTOs.Count != 0)
                                {
                                    MMDetail.ItemPostedQuantity = StockPositionDTOs[0].StockPositionQuantity;
                                    MMDetail.StockPositionTotalQuantity = StockPositionDTOs[0].StockPositionTotalQuantity;
                                    MMDetail.StockPositionReservedQuantity = StockPositionDTOs[0].StockPositionReservedQuantity;
                                    MMDetail.StockPositionReservedFor = StockPositionDTOs[0].StockPositionReservedFor;
                                    MMDetail.StockPositionReservedOthers = StockPositionDTOs[0].StockPositionReservedOthers;
                                    MMDetail.StockPositionOpenQuantity = StockPositionDTOs[0].StockPositionOpenQuantity;
                                    MMDetail.StockPositionAvailableQuantity = StockPositionDTOs[0].StockPositionAvailableQuantity;
                                }
                                MMDetail.PackQuantity = 0;
                                MMDetail.Pack = lazyDAL.Get<TalraVia.Poco.Pack>(-1, LoginDTO);
                                MMDetail.TransactionRate = Indent.IndentDetailArray[i].Rate;
                                MMDetail.TransactionRateUOM = MMDetail.TransactionUOM;
                                MMDetail.RateConversionType = 0;
                                MMDetail.RateConversion = 0;
                                MMDetail.RateFC = Indent.IndentDetailArray[i].Rate;
                                MMDetail.TransactionCurrency = lazyDAL.Get<Evrenia.AdminDAL.Poco.Currency>(Indent.PartyBranch.PartyBranchParty.Currency.Id, LoginDTO);
                                string currencyqry2 = @"select  ConversionRate as ConversionRate
                 from Exchange exchange 
                 where  exchange.BaseCurrency.Id=(select Currency.Id as CurrencyId from OrganizationUnit org where org.Id=:ouid)
                 and exchange.Currency.Id=:currencyid 
                 order by exchange.ExchangeDate desc
";
                                currencyqry2 = currencyqry2.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                                currencyqry2 = currencyqry2.Replace(":currencyid", Indent.PartyBranch.PartyBranchParty.Currency.Id.ToString());
                                IList<Evrenia.AdminDAL.Poco.Exchange> currencyconversion2 = new List<Evrenia.AdminDAL.Poco.Exchange>();
                                currencyconversion2 = lazyDAL.GetDistinctFieldsFromEachTableQuery<Evrenia.AdminDAL.Poco.Exchange>(currencyqry2, 1, LoginDTO);
                                if (currencyconversion2.Count > 0)
                                {
                                    MMDetail.TransactionCurrencyConversion = currencyconversion2[0].ConversionRate;
                                }
                                else
                                {
                                    MMDetail.TransactionCurrencyConversion = 0;
                                }

                                MMDetail.Rate = Indent.IndentDetailArray[i].Rate;
                                MMDetail.DiscountPercentage = 0;
                                MMDetail.DiscountAmount = 0;
                                MMDetail.ItemBasicCost = Indent.IndentDetailArray[i].Rate;
                                MMDetail.Remarks = Indent.IndentDetailArray[i].Remarks;
                                MMDetail.Account = lazyDAL.Get<Evrenia.AccountsDAL.Poco.Account>(-1, LoginDTO);
                                if (Indent.IndentDetailArray[i].IndentMaterialArray.Count > 0)
                                {
                                    MMDetail.KitId = Indent.IndentDetailArray[i].IndentMaterialArray[0].ProcessForItem.Id;
                                }
                                MMDetail.LoadingSlipId = -1899997529;
                                MMDetail.RequiredDeliveryDate = Indent.ExpectedFirstDeliveryDate.AddMinutes(Indent.IndentDetailArray[i].Item.LeadTime);
                                MMDetail.PlanDeliveryDate = Indent.ExpectedCompletionDate;
                                MMDetail.RoutingId = Indent.IndentDetailArray[i].Routing.Id;
                                MMDetail.DetailChargesId = -1;

                                // MultipleAllocationDetails 
                                for (int j = 0; j < AllocationList.Count; j++)
                                {
                                    if (Indent.IndentDetailArray[i].Id == AllocationList[j].AllocationObjectId)
                                    {
                                        MMDetail.TempAllocationId = AllocationList[j].AllocationId;

                                        MMDetail.TransactionActualQuantity = Convert.ToDouble(AllocationList[j].AllocationQuantity);
                                        MMDetail.GoodQuantity = Convert.ToDouble(AllocationList[j].AllocationQuantity);
                                        if (Indent.Process.Id != -1)
                                        {
                                            IList<MMDetailProcess> MMDetailProcessArray = new List<MMDetailProcess>();
                                            MMDetailProcess MMDetailProcess = new MMDetailProcess();
                                            MMDetailProcess.Process = Indent.Process;
                                            MMDetailProcess.Rate = Indent.IndentDetailArray[i].Rate;
                                            MMDetailProcess.ProcessMode = 1;
                                            MMDetailProcess.IsProcessType = System.Convert.ToByte(2);
                                            MMDetailProcess.ProcessType = new ProcessType();
                                            MMDetailProcess.ProcessType.Id = -1;
                                            MMDetailProcess.ProcessType.Code = "NONE";
                                            MMDetailProcess.ProcessType.Name = "NONE";
                                            MMDetailProcessArray.Add(MMDetailProcess);
                                            MMDetail.MMDetailProcessArray = MMDetailProcessArray;
                                        }
                                        MMDetails.Add(MMDetail);

                                    }
                                }
                                // The serial number is increased once per detail, after the
                                // allocation loop, however many allocations matched.
                                slno++;

                                #region Beam Lot
                                if (Indent.BizTransactionType.BIZTransactionTypeClassId == -1499999984)
                                {
                                    if (Indent.IndentDetailArray[i].BeamLot.Id != -1)
                                    {
                                        TalraVia.Poco.Lot Lot = lazyDAL.Get<TalraVia.Poco.Lot>(Indent.IndentDetailArray[i].BeamLot.Id, LoginDTO);

                                        MMDetail MMDetailOutput = new MMDetail();
                                        MMDetailOutput.Id = 0;
                                        MMDetailOutput.Document = MMHead;
                                        MMDetailOutput.SlNo = slno;
                                        MMDetailOutput.Item = Lot.Item;
                                        MMDetailOutput.SKU = Lot.SKU;
                                        MMDetailOutput.ProductDescription = Lot.Item.Name;
                                        MMDetailOutput.TransactionActualQuantity = Indent.IndentDetailArray[i].PlannedQuantity;
                                        MMDetailOutput.TransactionUOM = Lot.Item.StockUOM;
                                        MMDetailOutput.ItemExcessType = 0;
                                        MMDetailOutput.ItemExcessPercentage = 0;
                                        MMDetailOutput.QuantityConversionType = 0;
                                        MMDetailOutput.QuantityConversion = 0;
                                        MMDetailOutput.ActualQuantity = Indent.IndentDetailArray[i].PlannedQuantity;

                                        MMDetailOutput.StockPostType = 1;
                                        StockPositionDTO StockPositionDTOOutput = new StockPositionDTO();
                                        StockPositionDTOOutput.ItemId = Lot.Item.Id;
                                        StockPositionDTOOutput.StoreId = StoreId;
                                        StockPositionDTOOutput.OUId = Indent.OU.Id;
                                        StockPositionDTOOutput.SKUId = -1;
                                        IStockPositionDAL IStockPositionDAL = new StockPositionDAL();
                                        List<StockPositionDTO> StockPositionDTOOutputs = new List<StockPositionDTO>();
                                        StockPositionDTOOutputs = IStockPositionDAL.GetStockPosition(StockPositionDTOOutput, LoginDTO);
                                        if (StockPositionDTOOutputs.Count != 0)
                                        {
                                            MMDetailOutput.ItemPostedQuantity = StockPositionDTOOutputs[0].StockPositionQuantity;
                                        }
                                        MMDetailOutput.PackQuantity = 0;
                                        MMDetailOutput.Pack = lazyDAL.Get<TalraVia.Poco.Pack>(-1, LoginDTO);
                                        MMDetailOutput.TransactionRate = Indent.IndentDetailArray[i].Rate;
                                        MMDetailOutput.TransactionRateUOM = MMDetail.TransactionUOM;
                                        MMDetailOutput.RateConversionType = 0;
                                        MMDetailOutput.RateConversion = 0;
                                        MMDetailOutput.RateFC = Indent.IndentDetailArray[i].Rate;
                                        MMDetailOutput.TransactionCurrency = lazyDAL.Get<Evrenia.AdminDAL.Poco.Currency>(-1, LoginDTO);
                                        MMDetailOutput.TransactionCurrencyConversion = 0;
                                        MMDetailOutput.Rate = Indent.IndentDetailArray[i].Rate;
                                        MMDetailOutput.DiscountPercentage = 0;
                                        MMDetailOutput.DiscountAmount = 0;
                                        MMDetailOutput.ItemBasicCost = Indent.IndentDetailArray[i].Rate;
                                        MMDetailOutput.Remarks = Indent.IndentDetailArray[i].Remarks;
                                        MMDetailOutput.Account = lazyDAL.Get<Evrenia.AccountsDAL.Poco.Account>(-1, LoginDTO);
                                        if (Indent.IndentDetailArray[i].IndentMaterialArray.Count > 0)
                                        {
                                            MMDetailOutput.KitId = Indent.IndentDetailArray[i].IndentMaterialArray[0].ProcessForItem.Id;
                                        }
                                        MMDetailOutput.LoadingSlipId = -1899997529;
                                        MMDetailOutput.RequiredDeliveryDate = Indent.ExpectedFirstDeliveryDate;
                                        MMDetailOutput.PlanDeliveryDate = Indent.ExpectedCompletionDate;
                                        MMDetailOutput.RoutingId = Indent.IndentDetailArray[i].Routing.Id;
                                        MMDetailOutput.DetailChargesId = -1;
                                        MMDetailOutput.TransactionActualQuantity = Convert.ToDouble(Indent.IndentDetailArray[i].PlannedQuantity);
                                        MMDetailOutput.GoodQuantity = Convert.ToDouble(Indent.IndentDetailArray[i].PlannedQuantity);

                                        MMDetails.Add(MMDetailOutput);
                                        slno++;
                                    }
                                }
                                #endregion Beam Lot
                            }
                        }
                        #endregion Normal

                        #region Indent Material
                        // Lists the item and SKU of every detail of the previous indent. Rows come
                        // back only when this indent's type has its previous-process flag at 0 and
                        // the WIP function reports "PP" for this indent. Material lines whose item
                        // and SKU appear here are not added.
                        string IndentRawmaterialQry = @"SELECT previnddtl.ITEMID as ItemId,
                previnddtl.SKUID as SKUId

                FROM   Fnindentwip(:ouid, '9999-12-31') a,
                TINDENT b,
                MBIZTRANSACTIONTYPE c,
                TINDENT prev,
                TINDENTDETAIL previnddtl
                WHERE  a.INDENTID =:indentid ---Loaded Indent Id
                AND a.INDENTID = b.INDENTID
                AND b.BIZTRANSACTIONTYPEID = c.BIZTRANSACTIONTYPEID
                AND c.PREVIOUSPROCESS = 0--only yes
                AND a.PREVIOUSINDENTID = prev.INDENTID
                AND prev.INDENTID = previnddtl.INDENTID
                AND a.PROCESS = 'PP' 
";
                        IndentRawmaterialQry = IndentRawmaterialQry.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                        IndentRawmaterialQry = IndentRawmaterialQry.Replace(":indentid", Id.ToString());
                        List<IndentMaterialDTO> PreviousIndentRaw = lazyDAL.ExceuteSelectQuery<IndentMaterialDTO>(IndentRawmaterialQry, LoginDTO);
                        #region AllocationQuantity
                        // A material becomes an input line for each pending allocation whose
                        // object id is the material id, and only when the material's TypeOfData
                        // equals the class-based constant worked out earlier.
                        for (int j = 0; j < AllocationList.Count; j++)
                        {
                            for (int k = 0; k < Indent.IndentDetailArray[i].IndentMaterialArray.Count; k++)
                            {
                                if (AllocationList[j].AllocationObjectId == Indent.IndentDetailArray[i].IndentMaterialArray[k].Id)
                                {
                                    if (Indent.IndentDetailArray[i].IndentMaterialArray[k].TypeOfData == indentbiztransactionclassconstant)
                                    {
                                        StockPositionDTO StockPositionDTO = new StockPositionDTO();
                                        StockPositionDTO.ItemId = Indent.IndentDetailArray[i].IndentMaterialArray[k].Item.Id;
                                        StockPositionDTO.StoreId = StoreId;
                                        StockPositionDTO.OUId = Indent.OU.Id;
                                        StockPositionDTO.SKUId = Indent.IndentDetailArray[i].IndentMaterialArray[k].SKU.Id;
                                        StockPositionDTO.OBjectHeaderTypeId = -1899997569;
                                        StockPositionDTO.OBjectHeaderId = Indent.Id;
                                        StockPositionDTO.AllotedAllocationId = -1;
                                        IStockPositionDAL _iStockPositionDAL = new StockPositionDAL();
                                        List<StockPositionDTO> StockPositionDTOs = new List<StockPositionDTO>();
                                        StockPositionDTOs = _iStockPositionDAL.GetStockPosition(StockPositionDTO, LoginDTO);
                                        MMDetail = new MMDetail();
                                        MMDetail.Id = Indent.IndentDetailArray[i].IndentMaterialArray[k].Id;
                                        MMDetail.IndentId = Indent.Id;
                                        MMDetail.IndentDetailId = Indent.IndentDetailArray[i].Id;
                                        MMDetail.CombineIndentId = Indent.CombineIndent.Id;
                                        MMDetail.WorkCenterId = Indent.WorkCenter.Id;
                                        MMDetail.Document = MMHead;
                                        MMDetail.SlNo = slno;
                                        // The item is loaded again and converted to an ItemDTO so
                                        // that its purchase cost can be copied into
                                        // ItemPostedCost.
                                        MMDetail.Item = lazyDAL.Get<TalraVia.Poco.Item>(Indent.IndentDetailArray[i].IndentMaterialArray[k].Item.Id, LoginDTO);
                                        ItemDTO ItemDTO = Service.GenericConversionPocoToDTo<ItemDTO>(MMDetail.Item);
                                        MMDetail.ItemPostedCost = ItemDTO.ItemPurchaseCostNLC;
                                        MMDetail.SKU = Indent.IndentDetailArray[i].IndentMaterialArray[k].SKU;
                                        MMDetail.ProductDescription = MMDetail.Item.Name;
                                        MMDetail.TransactionQuantity = Convert.ToDouble(AllocationList[j].AllocationQuantity);
                                        MMDetail.TransactionUOM = Indent.IndentDetailArray[i].IndentMaterialArray[k].UOM;
                                        MMDetail.ItemExcessType = 0;
                                        MMDetail.ItemExcessPercentage = 0;
                                        MMDetail.TransactionActualQuantity = Convert.ToDouble(AllocationList[j].AllocationQuantity);
                                        MMDetail.KitId = Indent.IndentDetailArray[i].IndentMaterialArray[k].ProcessForItem.Id;
                                        MMDetail.GoodQuantity = Convert.ToDouble(AllocationList[j].AllocationQuantity);

                                        MMDetail.QuantityConversionType = 0;
                                        MMDetail.QuantityConversion = 0;
                                        MMDetail.ActualQuantity = Convert.ToDouble(AllocationList[j].AllocationQuantity);
                                        MMDetail.Allocation = Indent.IndentDetailArray[i].Allocation;
                                        MMDetail.GeneratedAllocation = Indent.IndentDetailArray[i].GenerateAllocation;
                                        // For dyeing indents, GoodQuantity and ActualQuantity take
                                        // the material's WastePercentage value, while
                                        // TransactionActualQuantity keeps the allocation quantity.
                                        if (Indent.BizTransactionType.BIZTransactionTypeClassId == FrameworkDAL.Constant.BizTransactionClassConstant.DyeingIndent)
                                        {
                                            MMDetail.GoodQuantity = Indent.IndentDetailArray[i].IndentMaterialArray[k].WastePercentage;
                                            MMDetail.ActualQuantity = Indent.IndentDetailArray[i].IndentMaterialArray[k].WastePercentage;
                                        }


                                        MMDetail.StockPostType = 1;

                                        if (StockPositionDTOs.Count != 0)
                                        {
                                            MMDetail.ItemPostedQuantity = StockPositionDTOs[0].StockPositionQuantity;
                                            MMDetail.StockPositionTotalQuantity = StockPositionDTOs[0].StockPositionTotalQuantity;
                                            MMDetail.StockPositionReservedQuantity = StockPositionDTOs[0].StockPositionReservedQuantity;
                                            MMDetail.StockPositionReservedFor = StockPositionDTOs[0].StockPositionReservedFor;
                                            MMDetail.StockPositionReservedOthers = StockPositionDTOs[0].StockPositionReservedOthers;
                                            MMDetail.StockPositionOpenQuantity = StockPositionDTOs[0].StockPositionOpenQuantity;
                                            MMDetail.StockPositionAvailableQuantity = StockPositionDTOs[0].StockPositionAvailableQuantity;
                                        }
                                        // PackQuantity holds the material's required quantity per
                                        // unit. A non-zero value later acts as a multiplier, for
                                        // example 50 × 0.4 = 20 in the non-nesting pending pass.
                                        MMDetail.PackQuantity = Indent.IndentDetailArray[i].IndentMaterialArray[k].MaterialRequiredPer;
                                        MMDetail.TempMaterialQty = Indent.IndentDetailArray[i].IndentMaterialArray[k].RequiredQuantity;

                                        MMDetail.Pack = lazyDAL.Get<TalraVia.Poco.Pack>(-1, LoginDTO);
                                        MMDetail.TransactionRate = Indent.IndentDetailArray[i].Rate;
                                        // Material lines load the rate UOM with id -1 instead of
                                        // taking the transaction UOM, as output lines do.
                                        MMDetail.TransactionRateUOM = lazyDAL.Get<Evrenia.FrameworkDAL.Poco.UOM.UOM>(-1, LoginDTO);
                                        MMDetail.RateConversionType = 0;
                                        MMDetail.RateConversion = 0;
                                        MMDetail.RateFC = Indent.IndentDetailArray[i].Rate;
                                        MMDetail.TransactionCurrency = lazyDAL.Get<Evrenia.AdminDAL.Poco.Currency>(Indent.PartyBranch.PartyBranchParty.Currency.Id, LoginDTO);
                                        string currencyqry1 = @"select  ConversionRate as ConversionRate
                 from Exchange exchange 
                 where  exchange.BaseCurrency.Id=(select Currency.Id as CurrencyId from OrganizationUnit org where org.Id=:ouid)
                 and exchange.Currency.Id=:currencyid 
                 order by exchange.ExchangeDate desc
";
                                        currencyqry1 = currencyqry1.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                                        currencyqry1 = currencyqry1.Replace(":currencyid", Indent.PartyBranch.PartyBranchParty.Currency.Id.ToString());
                                        IList<Evrenia.AdminDAL.Poco.Exchange> currencyconversion1 = new List<Evrenia.AdminDAL.Poco.Exchange>();
                                        currencyconversion1 = lazyDAL.GetDistinctFieldsFromEachTableQuery<Evrenia.AdminDAL.Poco.Exchange>(currencyqry1, 1, LoginDTO);
                                        if (currencyconversion1.Count > 0)
                                        {
                                            MMDetail.TransactionCurrencyConversion = currencyconversion1[0].ConversionRate;
                                        }
                                        else
                                        {
                                            MMDetail.TransactionCurrencyConversion = 0;
                                        }

                                        MMDetail.Rate = Indent.IndentDetailArray[i].Rate;
                                        MMDetail.DiscountPercentage = 0;
                                        MMDetail.DiscountAmount = 0;
                                        MMDetail.ItemBasicCost = Indent.IndentDetailArray[i].Rate;
                                        MMDetail.Remarks = Indent.IndentDetailArray[i].Remarks;
                                        MMDetail.Account = lazyDAL.Get<Evrenia.AccountsDAL.Poco.Account>(-1, LoginDTO);
                                        MMDetail.LoadingSlipId = -1899997494;
                                        MMDetail.RequiredDeliveryDate = Indent.ExpectedFirstDeliveryDate;
                                        MMDetail.PlanDeliveryDate = Indent.ExpectedCompletionDate;
                                        MMDetail.RoutingId = Indent.IndentDetailArray[i].Routing.Id;
                                        MMDetail.DetailChargesId = -1;
                                        // These two temporary ids supply the allocation id and the
                                        // material id to the pending-allocation queries that later
                                        // recompute the quantity of material lines.
                                        MMDetail.TempAllocationId = AllocationList[j].AllocationId;
                                        MMDetail.TempIndentMaterialId = Indent.IndentDetailArray[i].IndentMaterialArray[k].Id;
                                        // The line is added only for the allocation it was built
                                        // from, so each allocation on a material gives one line.
                                        for (int m = 0; m < AllocationList.Count; m++)
                                        {
                                            if (Indent.IndentDetailArray[i].IndentMaterialArray[k].Id == AllocationList[m].AllocationObjectId && m == j)
                                            {
                                                if (Indent.Process.Id != -1)
                                                {
                                                    IList<MMDetailProcess> MMDetailProcessArray = new List<MMDetailProcess>();
                                                    MMDetailProcess MMDetailProcess = new MMDetailProcess();
                                                    MMDetailProcess.Process = Indent.Process;
                                                    MMDetailProcess.Rate = Indent.IndentDetailArray[i].Rate;
                                                    MMDetailProcess.ProcessMode = 1;
                                                    MMDetailProcess.IsProcessType = System.Convert.ToByte(2);
                                                    MMDetailProcess.ProcessType = new ProcessType();
                                                    MMDetailProcess.ProcessType.Id = -1;
                                                    MMDetailProcess.ProcessType.Code = "NONE";
                                                    MMDetailProcess.ProcessType.Name = "NONE";
                                                    MMDetailProcessArray.Add(MMDetailProcess);
                                                    MMDetail.MMDetailProcessArray = MMDetailProcessArray;
                                                }
                                                // With no previous-indent rows, every matched
                                                // material line is added. Otherwise a line is added
                                                // only when its item and SKU, joined as text, are
                                                // not found among them. For example, item 12 with
                                                // SKU 345 is compared as "12345".
                                                if (PreviousIndentRaw.Count == 0)
                                                {
                                                    MMDetails.Add(MMDetail);
                                                }
                                                else
                                                {
                                                    List<IndentMaterialDTO> checkingarr = PreviousIndentRaw.FindAll(DTO => DTO.ItemId.ToString() + DTO.SKUId.ToString()
                                                        == MMDetail.Item.Id.ToString() + MMDetail.SKU.Id.ToString());
                                                    if (checkingarr.Count == 0)
                                                        MMDetails.Add(MMDetail);
                                                }

                                            }
                                        }
                                        // The serial number advances for every matching material,
                                        // even when the previous-indent check kept the line out of
                                        // the list.
                                        slno++;
                                    }
                                }
                            }
                        }
                        TotalQuantity += Indent.IndentDetailArray[i].PlannedQuantity;
                        #endregion AllocationQuantity

                    }
                    MMHead.TotalQuantity = TotalQuantity;

                    MMHead.MMDetailArray = new List<MMDetail>();
                    IList<ProductionPreviousProcessDTO> ProductionPreviousProcessDTOs = new List<ProductionPreviousProcessDTO>();
                    // Reads work in progress for this indent. PreviousProducedQuantity is the
                    // smaller of planned minus produced and AvailableToWork: with planned 100,
                    // produced 30 and available 50, 70 ≥ 50 gives 50. CurrentProducedQuantity adds
                    // received, rejected, rework and produced, counting nulls as 0.
                    string qry = @"select 
                 a.PROCESS as Process, 
                 case when  CC.planned -CC.PRODUCED>= CC.AvailableToWork  then CC.AvailableToWork else CC.planned -CC.PRODUCED end as PreviousProducedQuantity,
		         a.PREVITEMID as PreviousItemId,
		         a.PREVSKUID as PreviousSKUId ,
                 isnull(a.RECEIVED,0)+isnull(a.REJECTED,0)+isnull(a.REWORK ,0)+ISNULL( a.PRODUCED,0) as CurrentProducedQuantity  
                 from  
                 FNINDENTWIP(:ouid,'9999-12-31') a,
		         TINDENT Prev,
		         TINDENT Curr,
		         TPOSTEDINDENTDETAIL cc 
                 where 1=1
                 --and a.INDENTID=:indentid and isnull(a.PREVIOUSINDENTID,-1)=prev.INDENTID and a.INDENTID=Curr.INDENTID 
                   and a.INDENTID=:indentid 
		           and isnull(a.PREVIOUSINDENTID,-2100000000)=prev.INDENTID and a.INDENTID=Curr.INDENTID and a.INDENTID=cc.INDENTID 
";
                    qry = qry.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                    qry = qry.Replace(":indentid", Id.ToString() ?? "");
                    ProductionPreviousProcessDTOs = lazyDAL.ExceuteSelectQuery<ProductionPreviousProcessDTO>(qry, LoginDTO);
                    // Sums the quantities of movement lines for this indent's generated
                    // allocations, with matching item and SKU, in this OU. Lines of the first two
                    // listed classes count positive and all others negative. Because it is an
                    // aggregate without GROUP BY, it returns one row, which is 0 when nothing
                    // matches.
                    qry = @"select 
isnull(sum(case when  f.biztransactionclassid in (-1799999917,-1399999945) then  d.TRANSACTIONQUANTITY else -1*d.TRANSACTIONQUANTITY end),0) as CurrentIssuedQuantity  
from
TINDENT a,TINDENTDETAIL b,TMMDETAIL d,TMMHEAD e ,MBIZTRANSACTIONTYPE f 
where  1=1
and a.indentid=b.indentid
and  a.INDENTID=:indentid
 and d.DOCUMENTID=e.DOCUMENTID
 and b.GENERATEALLOCATIONID=d.ALLOCATIONID
 and a.INDENTNUMBER=e.REFERENCENUMBER
  and b.ITEMID=d.ITEMID
  and b.SKUID=d.SKUID
  and e.biztransactiontypeid=f.biztransactiontypeid
   and f.biztransactionclassid in(-1799999917,-1799999916)--1799999917 issue -1799999916--Issue Return
  and e.ouid=:ouid 
";
                    qry = qry.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                    qry = qry.Replace(":indentid", Id.ToString() ?? "");
                    // These text replacements turn the reference-number join into a SQL comment
                    // and add a third class to the IN list. The issued total is therefore matched
                    // by allocation, item and SKU only.
                    qry = qry.Replace("and a.INDENTNUMBER=e.REFERENCENUMBER", "--and a.INDENTNUMBER=e.REFERENCENUMBER");
                    qry = qry.Replace("-1799999917,-1799999916", "-1799999917,-1799999916,-1399999945");
                    IList<ProductionPreviousProcessDTO> PreviousIssue = lazyDAL.ExceuteSelectQuery<ProductionPreviousProcessDTO>(qry, LoginDTO);
                    if (ProductionPreviousProcessDTOs.Count > 0)
                    {
                        if (ProductionPreviousProcessDTOs[0].Process == "PP")
                        {
                            ProductionPreviousProcessDTOs[0].CurrentProducedQuantity = ProductionPreviousProcessDTOs[0].PreviousProducedQuantity;
                        }
                    }

                    // Set only when a pending-allocation query returns no row and the previous
                    // produced quantity is used instead. When several lines fall back, the last
                    // one's quantity remains. A non-zero value enables the non-nesting pass
                    // further down.
                    double ListQuantity = 0;

                    // Every built line gets its stock position refreshed, using the login's work
                    // OU rather than the indent's OU. BalanceQuantity is captured before any
                    // quantity is recomputed.
                    for (int i = 0; i < MMDetails.Count; i++)
                    {
                        StockPositionDTO StockPositionDTO = new StockPositionDTO();
                        StockPositionDTO.ItemId = MMDetails[i].Item.Id;
                        StockPositionDTO.StoreId = StoreId;
                        StockPositionDTO.OUId = LoginDTO.WorkOUId;
                        StockPositionDTO.SKUId = MMDetails[i].SKU.Id;
                        StockPositionDTO.OBjectHeaderTypeId = -1899997569;
                        StockPositionDTO.OBjectHeaderId = Indent.Id;
                        StockPositionDTO.AllotedAllocationId = -1;
                        IStockPositionDAL _iStockPositionDAL = new StockPositionDAL();
                        List<StockPositionDTO> StockPositionDTOs = new List<StockPositionDTO>();
                        StockPositionDTOs = _iStockPositionDAL.GetStockPosition(StockPositionDTO, LoginDTO);
                        if (StockPositionDTOs.Count != 0)
                        {
                            MMDetails[i].ItemPostedQuantity = StockPositionDTOs[0].StockPositionQuantity;
                            MMDetails[i].StockPositionTotalQuantity = StockPositionDTOs[0].StockPositionTotalQuantity;
                            MMDetails[i].StockPositionReservedQuantity = StockPositionDTOs[0].StockPositionReservedQuantity;
                            MMDetails[i].StockPositionReservedFor = StockPositionDTOs[0].StockPositionReservedFor;
                            MMDetails[i].StockPositionReservedOthers = StockPositionDTOs[0].StockPositionReservedOthers;
                            MMDetails[i].StockPositionOpenQuantity = StockPositionDTOs[0].StockPositionOpenQuantity;
                            MMDetails[i].StockPositionAvailableQuantity = StockPositionDTOs[0].StockPositionAvailableQuantity;
                        }

                        MMDetails[i].BalanceQuantity = MMDetails[i].TransactionActualQuantity;

                        // With no WIP row, quantities stay as they were built. Only the first WIP
                        // row is read.
                        if (ProductionPreviousProcessDTOs.Count > 0)
                        {
                            if (ProductionPreviousProcessDTOs[0].Process == "PP")
                            {

                                // This branch applies to a "PP" step with a non-zero previous
                                // produced quantity and an output line. It asks the pending
                                // allocation recorded on the line for the quantity that can be
                                // issued.
                                if (ProductionPreviousProcessDTOs[0].PreviousProducedQuantity != 0 && MMDetails[i].StockPostType == 2)
                                {
                                    // MaxIssueForCurrentStage is AVAILABLETOWORK times 1, and
                                    // AlreadyIssueForCurrentStage is PENDINGQUANTITY minus itself,
                                    // which is 0. The issued quantity is therefore the posted
                                    // detail's AVAILABLETOWORK. Only the first row is used.
                                    string allotedallocationqry = @"SELECT a.QUANTITY as TotalQuantity,
                    a.PENDINGQUANTITY as PendingQuantity,
            -- (b.PRODUCED + b.AVAILABLETOWORK +b.MMSENT )   TotalAvailabletoWork,
                   -- (b.PRODUCED + b.AVAILABLETOWORK )   TotalAvailabletoWork,
                   (  b.AVAILABLETOWORK )   TotalAvailabletoWork,
  -- PRODUCED SHOULD NOT BE CONSIDERED DONE BY ARUN ON 13 APR 2024 
		            -- MMSENT SHOULD NOT BE CONSIDERED DONE BY ARUN ON 03 AUG 2023 


                    -- (b.PRODUCED + b.AVAILABLETOWORK+b.MMSENT+isnull(rej.REJECTEDQUANTITY,0) ) *1  MaxIssueForCurrentStage,
		            --Changed by Arun on 11th Oct 2021 for Avoiding To load negligable difference in BRAVEREN
                  --  (b.PRODUCED + b.AVAILABLETOWORK+isnull(0,0) ) *1  MaxIssueForCurrentStage,
                    (0+ b.AVAILABLETOWORK+isnull(0,0) ) *1  MaxIssueForCurrentStage,  -- MMSENT SHOULD NOT BE CONSIDERED DONE BY ARUN ON 03 AUG 2023 
		            --Changed by Arun on  25 July 2023 Since Rej Qty should not be Used



                    (a.PENDINGQUANTITY - a.PENDINGQUANTITY )                         AS AlreadyIssueForCurrentStage
		            --Changed by Arun on  26 July 2023 Since AlreadyIssueForCurrentStage should be 0 Issue based on AVAILABLETOWORK
            FROM TPENDINGALLOCATION a,
            TPOSTEDINDENTDETAIL b
            outer apply(Select sum(rejqty.REJECTEDQUANTITY) as REJECTEDQUANTITY from TPOSTEDINDENTDETAIL rejqty where rejqty.COMBINEINDENTID= b.COMBINEINDENTID and rejqty.ROUTINGDETAILSLNO<b.ROUTINGDETAILSLNO)rej

            WHERE  a.ALLOTEDALLOCATIONID = :allotedallocationid
            AND b.INDENTID = :indentid
";
                                    allotedallocationqry = allotedallocationqry.Replace(":allotedallocationid", MMDetails[i].TempAllocationId.ToString());
                                    allotedallocationqry = allotedallocationqry.Replace(":indentid", Id.ToString());

                                    IList<IndnetAllocationPendingDTO> IndnetAllocationPendingDTOs = lazyDAL.ExceuteSelectQuery<IndnetAllocationPendingDTO>(allotedallocationqry, LoginDTO);

                                    if (IndnetAllocationPendingDTOs.Count > 0)
                                    {
                                        // The stock UOM's decimal count sets the rounding, for
                                        // example 12.3456 with 2 decimals gives 12.35. Math.Round
                                        // accepts only 0 to 15 digits and throws for any other
                                        // count.
                                        int itemuomno = Convert.ToInt32(MMDetails[i].Item.StockUOM.NoOfDecimals);

                                        MMDetails[i].TransactionActualQuantity = Math.Round(Convert.ToDouble(IndnetAllocationPendingDTOs[0].MaxIssueForCurrentStage - IndnetAllocationPendingDTOs[0].AlreadyIssueForCurrentStage), itemuomno);
                                        MMDetails[i].TransactionQuantity = MMDetails[i].TransactionActualQuantity;
                                        MMDetails[i].GoodQuantity = MMDetails[i].TransactionActualQuantity;
                                        MMDetails[i].ActualQuantity = MMDetails[i].TransactionActualQuantity;
                                    }
                                    else
                                    {
                                        // Without a pending-allocation row, the line takes the
                                        // previous step's produced quantity, and that quantity is
                                        // remembered for the non-nesting pass.
                                        MMDetails[i].TransactionActualQuantity = Convert.ToDouble(ProductionPreviousProcessDTOs[0].PreviousProducedQuantity);
                                        ListQuantity = MMDetails[i].TransactionActualQuantity;
                                        MMDetails[i].TransactionQuantity = Convert.ToDouble(ProductionPreviousProcessDTOs[0].PreviousProducedQuantity);
                                        MMDetails[i].GoodQuantity = Convert.ToDouble(ProductionPreviousProcessDTOs[0].PreviousProducedQuantity);
                                        MMDetails[i].ActualQuantity = Convert.ToDouble(ProductionPreviousProcessDTOs[0].PreviousProducedQuantity);
                                    }
                                }
                                else if (ProductionPreviousProcessDTOs[0].PreviousProducedQuantity != 0 && MMDetails[i].StockPostType == 1)
                                {

                                    // For input lines, the issuable quantity is AVAILABLETOWORK
                                    // scaled by the material's final quantity per planned unit.
                                    // For example, available 40, final 200 and planned 100 give
                                    // 80. The line's Id is the indent material id here, because
                                    // material lines were built with it.
                                    string allotedallocationqry = @"SELECT a.QUANTITY as TotalQuantity,
                   a.PENDINGQUANTITY as PendingQuantity,
                  -- ( b.PRODUCED + b.AVAILABLETOWORK +b.MMSENT )   TotalAvailabletoWork,
                 ( b.AVAILABLETOWORK  )   TotalAvailabletoWork, 

                  --( b.PRODUCED + b.AVAILABLETOWORK+b.MMSENT+isnull(rej.REJECTEDQUANTITY,0) ) *(mat.FINALQUANTITY/DTL.PLANNEDQUANTITY)  MaxIssueForCurrentStage,//Changed by Arun on 11th Oct 2021 for Avoiding To load negligable difference in BRAVEREN
                  (b.AVAILABLETOWORK+isnull(0,0) ) *(mat.FINALQUANTITY/DTL.PLANNEDQUANTITY)  MaxIssueForCurrentStage,
                  -- a.PENDINGQUANTITY as  MaxIssueForCurrentStage,
	              --Changed by Arun on  25 July 2023 Since Rej Qty should not be Used



                   ( a.PENDINGQUANTITY - a.PENDINGQUANTITY )                         AS AlreadyIssueForCurrentStage
	               --Changed by Arun on  26 July 2023 Since AlreadyIssueForCurrentStage should be 0 Issue based on AVAILABLETOWORK 
            FROM   TPENDINGALLOCATION a,
            TPOSTEDINDENTDETAIL b
            outer apply(Select sum(rejqty.REJECTEDQUANTITY) as REJECTEDQUANTITY  from TPOSTEDINDENTDETAIL rejqty where rejqty.COMBINEINDENTID=b.COMBINEINDENTID and rejqty.ROUTINGDETAILSLNO<b.ROUTINGDETAILSLNO)rej,TINDENTMATERIAL MAT,TINDENTDETAIL DTL

            WHERE  a.ALLOTEDALLOCATIONID = :allotedallocationid AND B.INDENTDETAILID=MAT.INDENTDETAILID AND  B.INDENTDETAILID=DTL.INDENTDETAILID AND MAT.INDENTMATERIALID=:indentmaterialid
            AND b.INDENTID = :indentid
";
                                    allotedallocationqry = allotedallocationqry.Replace(":allotedallocationid", MMDetails[i].TempAllocationId.ToString());
                                    allotedallocationqry = allotedallocationqry.Replace(":indentmaterialid", MMDetails[i].Id.ToString());
                                    allotedallocationqry = allotedallocationqry.Replace(":indentid", Id.ToString());
                                    IList<IndnetAllocationPendingDTO> IndnetAllocationPendingDTOs = lazyDAL.ExceuteSelectQuery<IndnetAllocationPendingDTO>(allotedallocationqry, LoginDTO);

                                    if (IndnetAllocationPendingDTOs.Count > 0)
                                    {
                                        int itemuomno = Convert.ToInt32(MMDetails[i].Item.StockUOM.NoOfDecimals);

                                        MMDetails[i].TransactionActualQuantity = Math.Round(Convert.ToDouble(IndnetAllocationPendingDTOs[0].MaxIssueForCurrentStage - IndnetAllocationPendingDTOs[0].AlreadyIssueForCurrentStage), itemuomno);
                                        MMDetails[i].TransactionQuantity = MMDetails[i].TransactionActualQuantity;
                                        MMDetails[i].GoodQuantity = MMDetails[i].TransactionActualQuantity;
                                        MMDetails[i].ActualQuantity = MMDetails[i].TransactionActualQuantity;
                                    }
                                    else
                                    {
                                        MMDetails[i].TransactionActualQuantity = Convert.ToDouble(ProductionPreviousProcessDTOs[0].PreviousProducedQuantity);
                                        ListQuantity = MMDetails[i].TransactionActualQuantity;
                                        MMDetails[i].TransactionQuantity = Convert.ToDouble(ProductionPreviousProcessDTOs[0].PreviousProducedQuantity);
                                        MMDetails[i].GoodQuantity = Convert.ToDouble(ProductionPreviousProcessDTOs[0].PreviousProducedQuantity);
                                        MMDetails[i].ActualQuantity = Convert.ToDouble(ProductionPreviousProcessDTOs[0].PreviousProducedQuantity);
                                    }
                                }
                                else if (ProductionPreviousProcessDTOs[0].PreviousProducedQuantity == 0)
                                {
                                    if (ISValidationCheck == true)
                                    {

                                        string CheckingQry = @"
           select b.CheckingType
          from Tcheckingsetting a,
               Tcheckingsettingdetail b,
               Mchecking c 
         where BiztransactionTypeid=:biztransactiontypeid
            and a.Checkingsettingid=b.Checkingsettingid
            and b.CHECKINGID=c.CHECKINGID
            and c.Checkingid=-1499999955";

                                        CheckingQry = CheckingQry.Replace(":biztransactiontypeid", SourceBiztransactionTypeId.ToString());
                                        // The untyped query returns a plain IList, and its first
                                        // element is converted to an int for the check.
                                        IList BIZActivity = lazyDAL.ExceuteSelectQuery(CheckingQry, LoginDTO);
                                        if (BIZActivity.Count == 0)
                                        {
                                            throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("Previous Process not completed");
                                        }
                                        else if (Convert.ToInt32(BIZActivity[0]) == 0)
                                        {
                                        }
                                        else
                                        {
                                            throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("Previous Process not completed");

                                        }
                                    }

                                }
                                if (MMDetails[i].PackQuantity != 0)
                                {

                                    int itemuomno = Convert.ToInt32(MMDetails[i].Item.StockUOM.NoOfDecimals);
                                    if (MMDetails[i].StockPostType == 2)
                                    {
                                        MMDetails[i].TransactionActualQuantity = Math.Round(MMDetails[i].TransactionActualQuantity * MMDetails[i].PackQuantity, itemuomno);
                                        MMDetails[i].TransactionQuantity = Math.Round(MMDetails[i].TransactionQuantity * MMDetails[i].PackQuantity, itemuomno);
                                        MMDetails[i].GoodQuantity = Math.Round(MMDetails[i].GoodQuantity * MMDetails[i].PackQuantity, itemuomno);
                                        MMDetails[i].ActualQuantity = Math.Round(MMDetails[i].ActualQuantity * MMDetails[i].PackQuantity, itemuomno);
                                    }
                                    else if (MMDetails[i].StockPostType == 1)
                                    {

                                    }

                                }
                            }
                            else
                            {
                                if (MMDetails[i].StockPostType == 2)
                                {

                                    // This assignment uses the GoodQuantity from before the
                                    // update. A result of zero or less stops the whole conversion
                                    // with the exception below.
                                    MMDetails[i].TransactionActualQuantity = MMDetails[i].GoodQuantity + Convert.ToDouble(ProductionPreviousProcessDTOs[0].CurrentProducedQuantity) - Convert.ToDouble(PreviousIssue[0].CurrentIssuedQuantity);

                                    if (MMDetails[i].TransactionActualQuantity <= 0)
                                    {
                                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("There is no pending quantity found for issue....");

                                    }
                                    // GoodQuantity is reassigned on the next line and
                                    // ActualQuantity then takes that same new value.
                                    MMDetails[i].TransactionQuantity = MMDetails[i].GoodQuantity + Convert.ToDouble(ProductionPreviousProcessDTOs[0].CurrentProducedQuantity) - Convert.ToDouble(PreviousIssue[0].CurrentIssuedQuantity);
                                    // After this line GoodQuantity already includes the produced
                                    // and issued adjustment, and ActualQuantity below is that value.
                                    MMDetails[i].GoodQuantity = MMDetails[i].GoodQuantity + Convert.ToDouble(ProductionPreviousProcessDTOs[0].CurrentProducedQuantity) - Convert.ToDouble(PreviousIssue[0].CurrentIssuedQuantity);
                                    MMDetails[i].ActualQuantity = MMDetails[i].GoodQuantity;

                                    if (MMDetails[i].PackQuantity != 0)
                                    {
                                        int itemuomno = Convert.ToInt32(MMDetails[i].Item.StockUOM.NoOfDecimals);

                                        MMDetails[i].TransactionActualQuantity = Math.Round(MMDetails[i].TransactionActualQuantity * MMDetails[i].PackQuantity, itemuomno);
                                        MMDetails[i].TransactionQuantity = Math.Round(MMDetails[i].TransactionQuantity * MMDetails[i].PackQuantity, itemuomno);
                                        MMDetails[i].GoodQuantity = Math.Round(MMDetails[i].GoodQuantity * MMDetails[i].PackQuantity, itemuomno);
                                        MMDetails[i].ActualQuantity = Math.Round(MMDetails[i].ActualQuantity * MMDetails[i].PackQuantity, itemuomno);
                                    }
                                }
                            }
                        }
                    }


                    #region NonNestingPEndingEnit
                    // A second pass runs only for a "PP" step where some line fell back to the
                    // previous produced quantity. It recomputes input lines that have a per-unit
                    // material factor.
                    if (ProductionPreviousProcessDTOs.Count > 0 && ListQuantity != 0)
                    {
                        if (ProductionPreviousProcessDTOs[0].Process == "PP")
                        {
                            for (int i = 0; i < MMDetails.Count; i++)
                            {
                                if (MMDetails[i].StockPostType == 1 && MMDetails[i].PackQuantity != 0)
                                {
                                    // Max is the sum of produced, available, sent and the rejected
                                    // quantity of earlier routing steps, times required over
                                    // planned. With 10 + 30 + 5 + 5 = 50 and 200/100, Max is 100.
                                    // Already is quantity minus pending, for example 120 − 90 =
                                    // 30, so the line gets 70.
                                    string allotedallocationqry = @"SELECT a.QUANTITY as TotalQuantity,
                       a.PENDINGQUANTITY as PendingQuantity,
                       ( b.PRODUCED + b.AVAILABLETOWORK +b.MMSENT )   TotalAvailabletoWork,
                       c.MATERIALREQUIREDPER as MaterialRequiredPer,
                      -- ( b.PRODUCED + b.AVAILABLETOWORK+b.MMSENT+isnull(rej.REJECTEDQUANTITY,0) ) * c.MATERIALREQUIREDPER MaxIssueForCurrentStage,
                       ( b.PRODUCED + b.AVAILABLETOWORK+b.MMSENT+isnull(rej.REJECTEDQUANTITY,0) ) *  (c.REQUIREDQUANTITY/b.PLANNED)  MaxIssueForCurrentStage,--Changed by Arun on 11th Oct 2021 for Avoiding To load negligable difference in BRAVEREN
       

                               ( a.QUANTITY - a.PENDINGQUANTITY )                         AS AlreadyIssueForCurrentStage              
                        FROM   TPENDINGALLOCATION a,
                               TPOSTEDINDENTDETAIL b
                               outer apply(Select sum(rejqty.REJECTEDQUANTITY) as REJECTEDQUANTITY  from TPOSTEDINDENTDETAIL rejqty where rejqty.COMBINEINDENTID=b.COMBINEINDENTID and rejqty.ROUTINGDETAILSLNO<b.ROUTINGDETAILSLNO)rej,
                              TINDENTMATERIAL c
                        WHERE  a.ALLOTEDALLOCATIONID = :allotedallocationid
                               AND b.INDENTID = :indentid
                               AND c.INDENTMATERIALID = :indentmaterialid 
";
                                    allotedallocationqry = allotedallocationqry.Replace(":allotedallocationid", MMDetails[i].TempAllocationId.ToString());
                                    allotedallocationqry = allotedallocationqry.Replace(":indentid", Id.ToString());
                                    allotedallocationqry = allotedallocationqry.Replace(":indentmaterialid", MMDetails[i].TempIndentMaterialId.ToString());


                                    IList<IndnetAllocationPendingDTO> IndnetAllocationPendingDTOs = lazyDAL.ExceuteSelectQuery<IndnetAllocationPendingDTO>(allotedallocationqry, LoginDTO);

                                    if (IndnetAllocationPendingDTOs.Count > 0)
                                    {
                                        int itemuomno = Convert.ToInt32(MMDetails[i].Item.StockUOM.NoOfDecimals);
                                        MMDetails[i].TransactionActualQuantity = Math.Round(Convert.ToDouble(IndnetAllocationPendingDTOs[0].MaxIssueForCurrentStage - IndnetAllocationPendingDTOs[0].AlreadyIssueForCurrentStage), itemuomno);
                                        MMDetails[i].TransactionQuantity = MMDetails[i].TransactionActualQuantity;
                                        MMDetails[i].GoodQuantity = MMDetails[i].TransactionActualQuantity;
                                        MMDetails[i].ActualQuantity = MMDetails[i].TransactionActualQuantity;
                                    }
                                    else
                                    {
                                        // Without a row, the input quantity is the remembered
                                        // output quantity times the per-unit factor, rounded to
                                        // the UOM's decimals. For example, 50 × 0.4 gives 20.
                                        int itemuomno = Convert.ToInt32(MMDetails[i].Item.StockUOM.NoOfDecimals);

                                        MMDetails[i].TransactionActualQuantity = Math.Round(ListQuantity * MMDetails[i].PackQuantity, itemuomno);
                                        MMDetails[i].TransactionQuantity = MMDetails[i].TransactionActualQuantity;
                                        MMDetails[i].GoodQuantity = MMDetails[i].TransactionActualQuantity;
                                        MMDetails[i].ActualQuantity = MMDetails[i].TransactionActualQuantity;
                                    }
                                }
                            }
                        }
                    }
                    #endregion NonNesting Enit
                    // Output lines are always kept. Input and beam-lot lines are kept only when
                    // their recomputed quantity is not zero.
                    MMDetails = MMDetails.FindAll(dtl => (dtl.StockPostType == 2 || (dtl.StockPostType == 1 && dtl.TransactionActualQuantity != 0)));
                    if (PreviousOutputItemSkuDTOs.Count == 0)
                    {

                    }
                    else
                    {
                        if (PreviousOutputItemSkuDTOs[0].Process == "NP")
                        {

                        }
                        else
                        {
                            // The item and SKU are compared as joined text against the first
                            // previous-step row. For example, previous item 7 with SKU 19 removes
                            // every line whose text is "719".
                            if (TransferStockPostType == 0)
                            {
                                MMDetails = MMDetails.FindAll(dtl => (dtl.Item.Id.ToString() + dtl.SKU.Id.ToString() != PreviousOutputItemSkuDTOs[0].PreviousItemId.ToString() + PreviousOutputItemSkuDTOs[0].PreviousSKUId.ToString()));
                            }
                        }
                    }

                    MMHead.MMDetailArray = MMDetails;


                    #endregion Indent Material
                }
                else if (EntityCode.ToLower() == "jobcard")
                {
                    // The job card path copies the header from the job card, with stores from the
                    // card, and loads id -1 for the party, address, currency and other lookups. It
                    // builds lines from job card details and materials, without the WIP
                    // recalculation used for indents.
                    TalraVia.Poco.JobCard JobCard = lazyDAL.Get<TalraVia.Poco.JobCard>(Id, LoginDTO);

                    if (JobCard == null)
                    {
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNIB0066);
                    }

                    MMHead.Id = JobCard.Id;
                    MMHead.Date = JobCard.JobCardDate;
                    MMHead.Number = JobCard.JobCardNumber;
                    MMHead.ReferenceNumber = JobCard.ReferenceNumber;
                    MMHead.ReferenceDate = JobCard.ReferenceDate;
                    MMHead.BizTransactionType = JobCard.BizTransactionType;
                    MMHead.OU = JobCard.OU;
                    // The period id is -1 here, while the indent path copies the indent's period.
                    MMHead.PeriodId = -1;
                    MMHead.Party = lazyDAL.Get<Evrenia.AccountsDAL.Poco.Party>(-1, LoginDTO);
                    MMHead.PartyBranch = lazyDAL.Get<Evrenia.AccountsDAL.Poco.PartyBranch>(-1, LoginDTO);
                    MMHead.PartyContact = lazyDAL.Get<Evrenia.AccountsDAL.Poco.Contact>(-1, LoginDTO);
                    MMHead.PartyReferenceNumber = JobCard.ReferenceNumber;
                    MMHead.PartyReferenceDate = JobCard.ReferenceDate;
                    MMHead.PartyAgent = MMHead.Party;
                    MMHead.SubLedgerLink = MMHead.Party;
                    MMHead.BillToAddress = lazyDAL.Get<Evrenia.FrameworkDAL.Poco.Address.Address>(-1, LoginDTO);
                    MMHead.ShipToAddress = MMHead.BillToAddress;
                    MMHead.Store = JobCard.Store;
                    MMHead.FromStore = MMHead.Store;
                    MMHead.ToStore = JobCard.ToStore;
                    MMHead.Department = lazyDAL.Get<Evrenia.AdminDAL.Poco.Department>(-1, LoginDTO);
                    MMHead.Allocation = lazyDAL.Get<Evrenia.AdminDAL.Poco.MAllocation>(-1, LoginDTO);
                    MMHead.Currency = lazyDAL.Get<Evrenia.AdminDAL.Poco.Currency>(-1, LoginDTO);
                    MMHead.PaymentTerm = lazyDAL.Get<TalraVia.Poco.PaymentTerm>(-1, LoginDTO);
                    MMHead.PaymentTermsRemarks = JobCard.Remarks;
                    MMHead.Remarks = JobCard.Remarks;
                    MMHead.Incharge = lazyDAL.Get<PayrollDAL.Poco.Employee>(-1, LoginDTO);
                    MMHead.SpecialInstruction = JobCard.Remarks;
                    MMHead.TaxTransactionType = lazyDAL.Get<TalraVia.Poco.TransactionType>(-1, LoginDTO);
                    MMHead.DutyTransactionType = lazyDAL.Get<TalraVia.Poco.TransactionType>(-1, LoginDTO);
                    MMHead.Transporter = lazyDAL.Get<Evrenia.AccountsDAL.Poco.Party>(-1, LoginDTO);
                    MMHead.Vehicle = lazyDAL.Get<Evrenia.LogisticsDAL.Poco.Vehicle>(-1, LoginDTO);
                    MMHead.Driver = lazyDAL.Get<Evrenia.LogisticsDAL.Poco.Driver>(-1, LoginDTO);
                    MMHead.LRNumber = "";
                    MMHead.LRDate = System.DateTime.Now;
                    MMHead.TripId = -1;
                    MMHead.CounterSessionId = -1;
                    MMHead.DeliveryTerms = "";
                    MMHead.DeliveryInstructions = "";
                    MMHead.Country = lazyDAL.Get<Evrenia.FrameworkDAL.Poco.Country.Country>(-1, LoginDTO);
                    MMHead.FromPort = lazyDAL.Get<Evrenia.FrameworkDAL.Poco.Port.Port>(-1, LoginDTO);
                    MMHead.ToPort = MMHead.FromPort;
                    MMHead.Merchandiser = lazyDAL.Get<Evrenia.FrameworkDAL.Poco.User.User>(-1, LoginDTO);
                    MMHead.ParameterSet = lazyDAL.Get<Evrenia.FrameworkDAL.Poco.Parameter.ParameterSet>(-1, LoginDTO);
                    MMHead.Season = "";
                    MMHead.DocumentChargesId = -1;
                    MMHead.Voucher = lazyDAL.Get<Evrenia.AccountsDAL.Poco.Voucher>(-1, LoginDTO);
                    MMDetailProcess MMDetailProcess = new MMDetailProcess();
                    IList<MMDetailProcess> MMDetailProcessArray = new List<MMDetailProcess>();
                    // Builds one process row per job card process, with a serial number starting
                    // at 1. IsProcessType is Type + 1, so Type 0 gives 1. Convert.ToByte throws
                    // when Type + 1 is outside 0 to 255.
                    for (int i = 0; i < JobCard.JobCardProcessArray.Count; i++)
                    {
                        MMDetailProcess = new MMDetailProcess();
                        MMDetailProcess.Id = JobCard.JobCardProcessArray[i].Id;
                        MMDetailProcess.SlNo = System.Convert.ToInt16(i + 1);
                        MMDetailProcess.Process = JobCard.JobCardProcessArray[i].Process;
                        MMDetailProcess.ProcessType = JobCard.JobCardProcessArray[i].ProcessType;
                        MMDetailProcess.IsProcessType = System.Convert.ToByte(JobCard.JobCardProcessArray[i].Type + 1);
                        MMDetailProcessArray.Add(MMDetailProcess);
                    }
                    // ----------- Getting MMDetail ---------//
                    CriteriaDTO AllocationCriteriaDTO = new CriteriaDTO();
                    List<AllocationDTO> AllocationList = new List<AllocationDTO>();
                    List<AttributesCriteriaDTO> AttributeslistPO = new List<AttributesCriteriaDTO>();
                    List<SectionCriteriaDTO> SectionList = new List<SectionCriteriaDTO>();
                    AttributesCriteriaDTO Attributesdto = new AttributesCriteriaDTO();                    
                    SectionCriteriaDTO Sectiondto = new SectionCriteriaDTO();
                    Attributesdto = new AttributesCriteriaDTO();
                    Attributesdto.FieldName = "Nature";
                    Attributesdto.OperationType = CriteriaDTO.OperationType.Equalto;
                    Attributesdto.FieldValue = 0;
                    Attributesdto.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                    AttributeslistPO.Add(Attributesdto);
                    Attributesdto = new AttributesCriteriaDTO();
                    Attributesdto.FieldName = "BizTransactionClassId";
                    Attributesdto.OperationType = CriteriaDTO.OperationType.Equalto;
                    Attributesdto.FieldValue = JobCard.BizTransactionType.BIZTransactionTypeClassId;
                    Attributesdto.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                    AttributeslistPO.Add(Attributesdto);
                    Attributesdto = new AttributesCriteriaDTO();
                    Attributesdto.FieldName = "AllotedBizTransactionClassId";
                    Attributesdto.OperationType = CriteriaDTO.OperationType.Equalto;
                    Attributesdto.FieldValue = JobCard.BizTransactionType.BIZTransactionTypeClassId;
                    Attributesdto.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                    AttributeslistPO.Add(Attributesdto);
                    Attributesdto = new AttributesCriteriaDTO();
                    Attributesdto.FieldName = "BizTransactionTypeId";
                    Attributesdto.OperationType = CriteriaDTO.OperationType.Equalto;
                    Attributesdto.FieldValue = JobCard.BizTransactionType.Id;
                    Attributesdto.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                    AttributeslistPO.Add(Attributesdto);
                    Attributesdto = new AttributesCriteriaDTO();
                    Attributesdto.FieldName = "AllotedBizTransactionTypeId";
                    Attributesdto.OperationType = CriteriaDTO.OperationType.Equalto;
                    Attributesdto.FieldValue = JobCard.BizTransactionType.Id;
                    Attributesdto.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                    AttributeslistPO.Add(Attributesdto);


                    Attributesdto = new AttributesCriteriaDTO();
                    Attributesdto.FieldName = "ObjectHeaderTypeId";
                    Attributesdto.OperationType = CriteriaDTO.OperationType.Equalto;
                    Attributesdto.FieldValue = FrameworkDAL.Constant.EntityConstant.ObjectJobCard;
                    Attributesdto.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                    AttributeslistPO.Add(Attributesdto);
                    Attributesdto = new AttributesCriteriaDTO();
                    Attributesdto.FieldName = "AllotedHeaderTypeId";
                    Attributesdto.OperationType = CriteriaDTO.OperationType.Equalto;
                    Attributesdto.FieldValue = FrameworkDAL.Constant.EntityConstant.ObjectJobCard;
                    Attributesdto.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                    AttributeslistPO.Add(Attributesdto);
                    Attributesdto = new AttributesCriteriaDTO();
                    Attributesdto.FieldName = "ObjectHeaderId";
                    Attributesdto.OperationType = CriteriaDTO.OperationType.Equalto;
                    Attributesdto.FieldValue = JobCard.Id;
                    Attributesdto.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                    AttributeslistPO.Add(Attributesdto);
                    Attributesdto = new AttributesCriteriaDTO();
                    Attributesdto.FieldName = "AllotedHeaderId";
                    Attributesdto.OperationType = CriteriaDTO.OperationType.Equalto;
                    Attributesdto.FieldValue = JobCard.Id;
                    Attributesdto.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                    AttributeslistPO.Add(Attributesdto);
                    if (JobCard.BizTransactionType.BIZTransactionTypeClassId == FrameworkDAL.Constant.BizTransactionClassConstant.LotCreation)
                    {
                        Attributesdto = new AttributesCriteriaDTO();
                        Attributesdto.FieldName = "ObjectTypeId";
                        Attributesdto.OperationType = CriteriaDTO.OperationType.Equalto;
                        Attributesdto.FieldValue = FrameworkDAL.Constant.EntityConstant.ObjectJobCardDetail;
                        Attributesdto.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                        AttributeslistPO.Add(Attributesdto);
                        Attributesdto = new AttributesCriteriaDTO();
                        Attributesdto.FieldName = "AllotedObjectTypeId";
                        Attributesdto.OperationType = CriteriaDTO.OperationType.Equalto;
                        Attributesdto.FieldValue = FrameworkDAL.Constant.EntityConstant.ObjectJobCardDetail;
                        Attributesdto.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                        AttributeslistPO.Add(Attributesdto);
                    }
                    else
                    {
                        Attributesdto = new AttributesCriteriaDTO();
                        Attributesdto.FieldName = "ObjectTypeId";
                        Attributesdto.OperationType = CriteriaDTO.OperationType.Equalto;
                        Attributesdto.FieldValue = FrameworkDAL.Constant.EntityConstant.ObjectJobCardMaterial;
                        Attributesdto.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                        AttributeslistPO.Add(Attributesdto);
                        Attributesdto = new AttributesCriteriaDTO();
                        Attributesdto.FieldName = "AllotedObjectTypeId";
                        Attributesdto.OperationType = CriteriaDTO.OperationType.Equalto;
                        Attributesdto.FieldValue = FrameworkDAL.Constant.EntityConstant.ObjectJobCardMaterial;
                        Attributesdto.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                        AttributeslistPO.Add(Attributesdto);
                    }                                      
                    Sectiondto = new SectionCriteriaDTO();
                    Sectiondto.AttributesCriteriaList = AttributeslistPO;
                    Sectiondto.OperationType = CriteriaDTO.SectionOperationType.End;
                    SectionList.Add(Sectiondto);
                    AllocationCriteriaDTO.SectionCriteriaList = SectionList;
                    // Uses GetPending with AllocationDTO results, unlike the indent path, which
                    // calls GetPendingNew.
                    AllocationList = _iAllocationDAL.GetPending(AllocationCriteriaDTO, LoginDTO);
                    MMDetail MMDetail = new MMDetail();
                    IList<MMDetail> MMDetails = new List<MMDetail>();
                    short slno = 1;
                    double Qty = 0;
                    double Grw = 0;
                    double Packs = 0;


                    // With no details, the head gets the lot with id -1. A detail without
                    // materials sets the same lot again, while details with materials leave Lot as
                    // it is.
                    if (JobCard.JobCardDetailArray.Count == 0)
                    {
                        MMHead.Lot = lazyDAL.Get<TalraVia.Poco.Lot>(-1, LoginDTO);
                    }
                    for (int i = 0; i < JobCard.JobCardDetailArray.Count; i++)
                    {
                        // A detail without materials becomes one line built from its totals, with
                        // StockPostType 0, rate 0, and the current time for both delivery dates.
                        if (JobCard.JobCardDetailArray[i].JobCardMaterialArray.Count == 0)
                        {
                            MMHead.Lot = lazyDAL.Get<TalraVia.Poco.Lot>(-1, LoginDTO);
                            MMDetail = new MMDetail();
                            MMDetail.Id = JobCard.JobCardDetailArray[i].Id;
                            MMDetail.Document = MMHead;
                            MMDetail.SlNo = slno;
                            MMDetail.Item = JobCard.JobCardDetailArray[i].Item;
                            MMDetail.SKU = JobCard.JobCardDetailArray[i].SKU;
                            MMDetail.ProductDescription = "";
                            MMDetail.TransactionQuantity = JobCard.JobCardDetailArray[i].TotalQuantity;
                            MMDetail.TransactionUOM = JobCard.JobCardDetailArray[i].UOM;
                            MMDetail.ItemExcessType = 0;
                            MMDetail.ItemExcessPercentage = 0;
                            MMDetail.TransactionActualQuantity = JobCard.JobCardDetailArray[i].TotalQuantity;
                            MMDetail.QuantityConversionType = 0;
                            MMDetail.QuantityConversion = 0;
                            MMDetail.ActualQuantity = JobCard.JobCardDetailArray[i].TotalQuantity;
                            MMDetail.StockPostType = 0;
                            MMDetail.ItemPostedQuantity = JobCard.JobCardDetailArray[i].TotalQuantity;
                            MMDetail.PackQuantity = JobCard.JobCardDetailArray[i].PackQuantity;
                            MMDetail.Pack = lazyDAL.Get<TalraVia.Poco.Pack>(-1, LoginDTO);
                            MMDetail.TransactionRate = 0;
                            MMDetail.TransactionRateUOM = MMDetail.TransactionUOM;
                            MMDetail.RateConversionType = 0;
                            MMDetail.RateConversion = 0;
                            MMDetail.RateFC = 0;
                            MMDetail.TransactionCurrency = lazyDAL.Get<Evrenia.AdminDAL.Poco.Currency>(-1, LoginDTO);
                            MMDetail.TransactionCurrencyConversion = 0;
                            MMDetail.Rate = 0;
                            MMDetail.DiscountPercentage = 0;
                            MMDetail.DiscountAmount = 0;
                            MMDetail.ItemBasicCost = 0;
                            MMDetail.Remarks = "";
                            MMDetail.Account = lazyDAL.Get<Evrenia.AccountsDAL.Poco.Account>(-1, LoginDTO);
                            MMDetail.KitId = -1;
                            MMDetail.LoadingSlipId = -1;
                            MMDetail.RequiredDeliveryDate = System.DateTime.Now;
                            MMDetail.PlanDeliveryDate = System.DateTime.Now;
                            MMDetail.RoutingId = -1;
                            MMDetail.DetailChargesId = -1;
                            MMDetail.ItemGrossWeight = JobCard.JobCardDetailArray[i].TotalWeight;
                            // The process rows are attached only to the first line created,
                            // whichever branch creates it, and each row's DocumentDetail points
                            // back to that line.
                            if (slno == 1)
                            {
                                for (int j = 0; j < MMDetailProcessArray.Count; j++)
                                {
                                    MMDetailProcessArray[j].DocumentDetail = MMDetail;
                                }
                                MMDetail.MMDetailProcessArray = MMDetailProcessArray;
                            }
                            MMDetails.Add(MMDetail);
                            slno++;
                        }
                        else
                        {

                            // Each pair of material and pending allocation whose ids match gives
                            // one line. Item, SKU and UOM come from the parent detail. The
                            // transaction quantity comes from the allocation, and the actual and
                            // posted quantities come from the material. A material with no match
                            // gives no line.
                            for (int j = 0; j < JobCard.JobCardDetailArray[i].JobCardMaterialArray.Count; j++)
                            {
                                for (int k = 0; k < AllocationList.Count; k++)
                                {
                                    if (JobCard.JobCardDetailArray[i].JobCardMaterialArray[j].Id == AllocationList[k].AllocationObjectId)
                                    {
                                        MMDetail = new MMDetail();
                                        MMDetail.Id = JobCard.JobCardDetailArray[i].JobCardMaterialArray[j].Id;
                                        MMDetail.Document = MMHead;
                                        MMDetail.SlNo = slno;
                                        MMDetail.Item = JobCard.JobCardDetailArray[i].Item;
                                        MMDetail.SKU = JobCard.JobCardDetailArray[i].SKU;
                                        MMDetail.ProductDescription = "";
                                        MMDetail.TransactionQuantity = JobCard.JobCardDetailArray[i].TotalQuantity;
                                        MMDetail.TransactionUOM = JobCard.JobCardDetailArray[i].UOM;
                                        MMDetail.ItemExcessType = 0;
                                        MMDetail.ItemExcessPercentage = 0;
                                        MMDetail.TransactionActualQuantity = AllocationList[k].AllocationQuantity;
                                        MMDetail.QuantityConversionType = 0;
                                        MMDetail.QuantityConversion = 0;
                                        MMDetail.ActualQuantity = JobCard.JobCardDetailArray[i].JobCardMaterialArray[j].Quantity;
                                        MMDetail.StockPostType = 0;
                                        MMDetail.ItemPostedQuantity = JobCard.JobCardDetailArray[i].JobCardMaterialArray[j].Quantity;
                                        MMDetail.PackQuantity = 0;                                        
                                        MMDetail.Pack = lazyDAL.Get<TalraVia.Poco.Pack>(-1, LoginDTO);
                                        MMDetail.TransactionRate = 0;
                                        MMDetail.TransactionRateUOM = lazyDAL.Get<FrameworkDAL.Poco.UOM.UOM>(-1, LoginDTO);
                                        MMDetail.RateConversionType = 0;
                                        MMDetail.RateConversion = 0;
                                        MMDetail.RateFC = 0;
                                        MMDetail.TransactionCurrency = lazyDAL.Get<Evrenia.AdminDAL.Poco.Currency>(-1, LoginDTO);
                                        MMDetail.TransactionCurrencyConversion = 0;
                                        MMDetail.Rate = 0;
                                        MMDetail.DiscountPercentage = 0;
                                        MMDetail.DiscountAmount = 0;
                                        MMDetail.ItemBasicCost = 0;
                                        MMDetail.Remarks = "";
                                        MMDetail.Account = lazyDAL.Get<Evrenia.AccountsDAL.Poco.Account>(-1, LoginDTO);
                                        MMDetail.KitId = -1;
                                        MMDetail.LoadingSlipId = -1;
                                        MMDetail.RequiredDeliveryDate = System.DateTime.Now;
                                        MMDetail.PlanDeliveryDate = System.DateTime.Now;
                                        MMDetail.RoutingId = -1;
                                        MMDetail.DetailChargesId = -1;
                                        MMDetail.ItemGrossWeight = JobCard.JobCardDetailArray[i].TotalWeight;
                                        MMDetail.OtherQuantity = JobCard.JobCardDetailArray[i].JobCardMaterialArray[j].Weight;
                                        if (slno == 1)
                                        {
                                            for (int l = 0; l < MMDetailProcessArray.Count; l++)
                                            {
                                                MMDetailProcessArray[l].DocumentDetail = MMDetail;
                                            }
                                            MMDetail.MMDetailProcessArray = MMDetailProcessArray;
                                        }
                                        MMDetails.Add(MMDetail);
                                        slno++;
                                    }
                                }

                            }
                        }
                        // Totals are added from every detail, even ones that produced no line. Net
                        // weight is set equal to gross weight.
                        Qty = Qty + JobCard.JobCardDetailArray[i].TotalQuantity;
                        Packs = Packs + JobCard.JobCardDetailArray[i].PackQuantity;
                        Grw = Grw + JobCard.JobCardDetailArray[i].TotalWeight;
                    }                    
                    MMHead.TotalQuantity = Qty;
                    MMHead.TotalPacks = Packs;
                    MMHead.TotalGrossWeight = Grw;
                    MMHead.TotalNetWeight = Grw;
                    MMHead.MMDetailArray = new List<MMDetail>();
                    MMHead.MMDetailArray = MMDetails;
                }
                else
                {
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNIB0067);
                }
                // The conversion keeps line order, and the loops below rely on it, because they
                // pair head lines and DTO lines by the same index.
                MMHeadDTO = Service.GenericConversionPocoToDTo<TalraVia.DTO.MMHead.MMHeadDTO>(MMHead);
                if (EntityCode.ToLower() == "indent")
                {
                    for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                    {
                        MMHeadDTO.MMDetailArray[i].PreviousDocumentId = PreviousIndentId;
                        MMHeadDTO.MMDetailArray[i].PreviousDocumentNumber = PreviousDocumentNumber;
                    }
                }

                // Head line flags are matched to DTO lines by index, so nesting lines end with
                // DocumentId -1 in the returned JSON.
                for (int i = 0; i < MMHead.MMDetailArray.Count; i++)
                {
                    if (MMHead.MMDetailArray[i].TempIsNesting == true)
                    {
                        MMHeadDTO.MMDetailArray[i].DocumentId = -1;
                    }
                }

                IItemDAL iItemDAL = new ItemDAL();
                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {

                    // The item id is an int added into the query text. When a tolerance row
                    // exists, the line gets its value and tolerance type 1.
                    string ItemTolerance = @"select CAST(bomtollerancevalue AS DOUBLE PRECISION) as ItemBOMTolleranceValue from mitem where itemid=" + MMHeadDTO.MMDetailArray[i].ItemId + "";
                    List<ItemDTO> ItemToleranceDTO = lazyDAL.ExceuteSelectQuery<ItemDTO>(ItemTolerance, LoginDTO);
                    if (ItemToleranceDTO.Count != 0)
                    {
                        MMHeadDTO.MMDetailArray[i].ItemTolleranceValue = ItemToleranceDTO[0].ItemBOMTolleranceValue;
                        MMHeadDTO.MMDetailArray[i].ItemTolleranceType = 1;
                    }

                    // Input lines, which include beam-lot lines, have their posted cost and all
                    // three rates replaced by the first product-cost row's TotalCost for the item
                    // and SKU. With no cost row, they keep the built rates.
                    if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1)
                    {

                        IList<ProductCost> productcost = iItemDAL.GetProductCost(MMHeadDTO.MMDetailArray[i].ItemId, MMHeadDTO.MMDetailArray[i].SKUId, LoginDTO);
                        if (productcost.Count != 0)
                        {
                            MMHeadDTO.MMDetailArray[i].MMDetailItemPostedCost = productcost[0].TotalCost;
                            MMHeadDTO.MMDetailArray[i].MMDetailRate = productcost[0].TotalCost;
                            MMHeadDTO.MMDetailArray[i].MMDetailRateFC = productcost[0].TotalCost;
                            MMHeadDTO.MMDetailArray[i].MMDetailTransactionRate = productcost[0].TotalCost;
                        }
                    }
                    MMHeadDTO.MMDetailArray[i].InterOUId = LoginDTO.WorkOUId;
                }
                // The largest quantity allowed on each line is set to its final computed
                // transaction quantity.
                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {
                    MMHeadDTO.MMDetailArray[i].MMDetailMaxPossibleTransactionQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                }
                // Serialization runs before Commit, so a failure here also leads to Rollback and
                // no commit.
                string json = Service.SerializeJosn(MMHeadDTO);
                lazyDAL.Commit();
                return json;
            }
            catch (Exception ex)
            {
                // The catch rolls back only if the session was created, then rethrows to the
                // caller.
                if (lazyDAL != null)
                {
                    lazyDAL.Rollback();
                }

                throw ex;
            }
            finally
            {
                // Runs after both the return and the rethrow, and only clears the local
                // references.
                Service = null;
                _iAllocationDAL = null;
                lazyDAL = null;
              
                Qry = "";
                PreviousOutputItemSkuDTOs = null;
            }
        }

    }
}
