/*
 * Builds a material-movement header and its detail lines from either an indent or a job card,
 * chosen by the entity code, and returns the result as a JSON string of the header DTO. For an
 * indent, the header copies the indent's fields and pending allocations are fetched once. Each
 * indent detail then yields nesting-plan lines, a line for the detail itself, or material lines,
 * and most of these are tied to a matching allocation. A second pass recomputes the quantities
 * from work-in-progress and pending-allocation queries, and then drops material lines whose
 * quantity ended at zero. For a job card, lines come from its details and from its materials
 * matched to pending allocations, and the card's processes hang on the first line. Both paths
 * share one data-access object: the header is converted to a DTO, given tolerance and cost data,
 * serialized and committed, and any failure rolls back and rethrows.
 */
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.CustomCode.Allocation;
using TalraVia.DTO.Allocation;


using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using System.Data.Sql;
using System.Linq;
using System.Data.SqlClient;
using System.Collections;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;
using Evrenia.AccountsDAL.Poco;
using Evrenia.PayrollDAL.Poco;
using Evrenia.LogisticsDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Address;
using Evrenia.FrameworkDAL.Poco.Country;
using Evrenia.FrameworkDAL.Poco.Port;
using Evrenia.FrameworkDAL.Poco.User;
using Evrenia.FrameworkDAL.Poco.Parameter;
using Evrenia.FrameworkDAL.Poco.UOM;
using TalraVia.Poco;
using TalraVia.CustomCode.Item;
using TalraVia.CustomCode.PaymentTerm;
using Evrenia.AccountsDAL.CustomCode.Voucher;

using TalraVia.CustomCode.Stock;

using TalraVia.CustomCode.Indent;






using TalraVia.CustomCode.MMHead;
using TalraVia.CustomCode.Lot;

using TalraVia.DTO.Indent;
using Evrenia.FrameworkDAL.Poco.Event;





using TalraVia.DTO.Production;

using TalraVia.DTO.Stock;

namespace Evrenia.MMBLL.Allocation
{
    using Indent = TalraVia.Poco.Indent;
    using Item = TalraVia.Poco.Item;
    using JobCard = TalraVia.Poco.JobCard;
    using Lot = TalraVia.Poco.Lot;
    using MMHead = TalraVia.Poco.MMHead;
    using Pack = TalraVia.Poco.Pack;
    using PaymentTerm = TalraVia.Poco.PaymentTerm;
    using ProductCost = TalraVia.Poco.ProductCost;
    using SKU = TalraVia.Poco.SKU;
    using Store = TalraVia.Poco.Store;
    using TransactionType = TalraVia.Poco.TransactionType;
    public partial class AllocationBLL : IAllocationBLL
    {
        /// <summary>
        /// Id is the indent or job card key, and EntityCode picks which one ("indent" or "jobcard",
        /// in any case). StoreId is used only to filter the stock-position lookups. An itemid of 0
        /// keeps every indent detail, and any other value keeps only the details for that item.
        /// Passing false for ISValidationCheck suppresses only the "Previous Process not completed"
        /// exception. The "no pending quantity" exception in the non-PP branch is raised either
        /// way.
        /// </summary>
        public string MMHeadObjectConversion(int Id, string EntityCode, int StoreId, LoginDTO LoginDTO, int itemid = 0,bool ISValidationCheck=true)
        {
            // Local helper used twice: once to convert the finished header entity into its DTO,
            // and once to serialize that DTO to the returned JSON.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Left null until inside the try block, so the catch block can tell whether there is
            // anything to roll back.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            // Supplies the pending-allocation lists: GetPendingNew for the indent path and
            // GetPending for the job card path.
            IAllocationDAL AllocationDAL = new AllocationDAL();

            int indentNature = 1;
            string CommandText = "";

            IList<ProductionPreviousProcessDTO> ProduictionPreviousProcessDTOArray = new List<ProductionPreviousProcessDTO>();

            // These start at -1 and "" and are filled only by the indent path. After conversion
            // they are stamped on every DTO line as the previous document id and number.
            int indentIdFromAllocation = -1;
            string indentNumberFromAllocation = "";

            try
            {
                // All entity loads, raw queries, the final Commit and the Rollback in the catch
                // block go through this single object, so every read in the method shares one unit
                // of work.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false);

                TalraVia.DTO.MMHead.MMHeadDTO TheMMHeadDTO = new TalraVia.DTO.MMHead.MMHeadDTO();
                MMHead TheMMHead = new MMHead();


                // The entity code is lower-cased before the comparison, so "Indent", "INDENT" and
                // "indent" all take this branch.
                if (EntityCode.ToLower() == "indent")
                {
                    // Marks the indent 'NP' when it is its own combined indent and 'PP' otherwise.
                    // OUTER APPLY looks, within the same combined indent, for the routing step
                    // numbered one less than this one, and takes the lowest indent id if there are
                    // several. When no earlier step exists, every previous-step column falls back
                    // to -1.
                    CommandText = @"SELECT CASE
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
                    // The indent id is an int, so the text put in place of the ":indentid" marker
                    // is only digits and an optional minus sign.
                    CommandText = CommandText.Replace(":indentid", Id.ToString());
                    ProduictionPreviousProcessDTOArray = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<ProductionPreviousProcessDTO>(CommandText, LoginDTO);


                    // The indent entity and its detail collection are the source for the header
                    // fields, the detail lines and the allocation criteria that follow.
                    Indent Indent = GenericLazyLoadingFrameDAL.Get<Indent>(Id, LoginDTO);
                    indentNature = Indent.Nature;
                    // Kept so that every DTO line can be stamped with this indent's id and number
                    // after conversion.
                    indentIdFromAllocation = Id;
                    indentNumberFromAllocation = Indent.IndentNumber;

                    // The detail filter replaces the indent's detail list with only those details
                    // whose item id equals itemid. For example, details for items 5, 7 and 5 with
                    // itemid 5 leave two details. A value with no match leaves the list empty.
                    if (itemid != 0)
                    {
                        if (Indent.IndentDetailArray.Count != 0)
                        {
                            IList<IndentDetail> TheIndentDetailArray = new List<IndentDetail>();
                            for (int i = 0; i < Indent.IndentDetailArray.Count; i++)
                            {
                                if (Indent.IndentDetailArray[i].Item.Id == itemid)
                                {
                                    TheIndentDetailArray.Add(Indent.IndentDetailArray[i]);
                                }

                            }
                            Indent.IndentDetailArray = TheIndentDetailArray;
                        }

                    }
                    // An indent that cannot be loaded ends the call with a not-found error.
                    if (Indent == null)
                    {
                        throw new NotFoundException(ExceptionMessages.UNIB0065);
                    }

                    // This value is compared with each indent material's TypeOfData to decide
                    // which materials become lines. Dyeing indents and the one other listed class
                    // id use 2, and every other class uses 0.
                    int Process = 2;

                    if (Indent.BizTransactionType.BIZTransactionTypeClassId == BizTransactionClassConstant.DyeingIndent || Indent.BizTransactionType.BIZTransactionTypeClassId == -1499999993)
                    {
                        Process = 2;
                    }
                    else
                    {
                        Process = 0;
                    }
                    TheMMHead.Id = Indent.Id;
                    TheMMHead.Date = Indent.IndentDate;
                    TheMMHead.Number = Indent.IndentNumber;
                    // A null indent reference is replaced by an empty string. The short-number
                    // branch below copies it into PartyReferenceNumber.
                    if (Indent.ReferenceNumber == null)
                    {
                        Indent.ReferenceNumber = "";
                    }
                    // Reference fields keep only the last 20 characters of a long combined-indent
                    // number. A 25-character number keeps characters 5 to 24 in both fields. A
                    // shorter number is copied whole into ReferenceNumber, and the party reference
                    // then takes the indent's own reference number.
                    if (Indent.CombineIndent.IndentNumber.Length > 20)
                    {
                        TheMMHead.ReferenceNumber = Indent.CombineIndent.IndentNumber.Substring(Indent.CombineIndent.IndentNumber.Length - 20);
                        TheMMHead.PartyReferenceNumber = Indent.CombineIndent.IndentNumber.Substring(Indent.CombineIndent.IndentNumber.Length - 20);
                    }
                    else
                    {
                        TheMMHead.ReferenceNumber = Indent.CombineIndent.IndentNumber;
                        TheMMHead.PartyReferenceNumber = Indent.ReferenceNumber;

                    }
                    TheMMHead.ReferenceDate = Indent.ReferenceDate;
                    TheMMHead.BizTransactionType = Indent.BizTransactionType;
                    TheMMHead.OU = Indent.OU;
                    // Only the period id is carried over, not the period entity.
                    TheMMHead.PeriodId = Indent.Period.Id;
                    TheMMHead.PartyBranch = Indent.PartyBranch;
                    // The party is loaded by the id of the party behind the indent's party branch.
                    // The same party is then reused as agent and sub-ledger link.
                    TheMMHead.Party = GenericLazyLoadingFrameDAL.Get<Party>(TheMMHead.PartyBranch.PartyBranchParty.Id, LoginDTO);
                    // References that an indent does not supply are loaded as the -1 record. This
                    // code uses -1 wherever a reference has no real value.
                    TheMMHead.PartyContact = GenericLazyLoadingFrameDAL.Get<Contact>(-1, LoginDTO);
                    TheMMHead.PartyReferenceDate = Indent.ReferenceDate;
                    TheMMHead.PartyAgent = TheMMHead.Party;
                    TheMMHead.SubLedgerLink = TheMMHead.Party;
                    TheMMHead.BillToAddress = GenericLazyLoadingFrameDAL.Get<Address>(-1, LoginDTO);
                    TheMMHead.ShipToAddress = TheMMHead.BillToAddress;
                    TheMMHead.Store = GenericLazyLoadingFrameDAL.Get<Store>(-1, LoginDTO);
                    TheMMHead.FromStore = TheMMHead.Store;
                    TheMMHead.ToStore = TheMMHead.Store;
                    TheMMHead.Department = GenericLazyLoadingFrameDAL.Get<Department>(-1, LoginDTO);
                    // The header allocation is first loaded from the first indent detail's
                    // allocation id. It is later replaced by a fresh object carrying only that
                    // detail's id and name.
                    TheMMHead.Allocation = GenericLazyLoadingFrameDAL.Get<MAllocation>(Indent.IndentDetailArray[0].Allocation.Id, LoginDTO);
                    // Header currency is the currency of the party behind the indent's party
                    // branch, and the exchange query below uses the same id.
                    TheMMHead.Currency = GenericLazyLoadingFrameDAL.Get<Currency>(Indent.PartyBranch.PartyBranchParty.Currency.Id, LoginDTO);

                    // Reads conversion rates from the OU's base currency to the party currency,
                    // newest exchange date first. Only the first row is used, so the latest rate
                    // wins.
                    string queryString = @"select  ConversionRate as ConversionRate
                 from Exchange exchange 
                 where  exchange.BaseCurrency.Id=(select Currency.Id as CurrencyId from OrganizationUnit org where org.Id=:ouid)
                 and exchange.Currency.Id=:currencyid 
                 order by exchange.ExchangeDate desc
";
                    // The OU comes from the login's working OU, not from the indent's own OU.
                    queryString = queryString.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                    queryString = queryString.Replace(":currencyid", Indent.PartyBranch.PartyBranchParty.Currency.Id.ToString());
                    IList<Exchange> Exchange_list = new List<Exchange>();
                    Exchange_list = GenericLazyLoadingFrameDAL.GetDistinctFieldsFromEachTableQuery<Exchange>(queryString, 1, LoginDTO);
                    // When no exchange row exists, the header conversion falls back to 1. The
                    // detail lines fall back to 0 in the same case.
                    if ((Exchange_list.Count) > 0)
                        TheMMHead.CurrencyConversion = Exchange_list[0].ConversionRate;
                    else
                        TheMMHead.CurrencyConversion = 1;

                    TheMMHead.PaymentTerm = GenericLazyLoadingFrameDAL.Get<PaymentTerm>(-1, LoginDTO);
                    TheMMHead.PaymentTermsRemarks = Indent.Remarks;
                    TheMMHead.Remarks = Indent.Remarks;
                    TheMMHead.Incharge = GenericLazyLoadingFrameDAL.Get<Employee>(-1, LoginDTO);
                    TheMMHead.SpecialInstruction = Indent.ChangeRemarks;
                    TheMMHead.TaxTransactionType = GenericLazyLoadingFrameDAL.Get<TransactionType>(-1, LoginDTO);
                    TheMMHead.DutyTransactionType = GenericLazyLoadingFrameDAL.Get<TransactionType>(-1, LoginDTO);
                    TheMMHead.Transporter = GenericLazyLoadingFrameDAL.Get<Party>(-1, LoginDTO);
                    TheMMHead.Vehicle = GenericLazyLoadingFrameDAL.Get<Vehicle>(-1, LoginDTO);
                    TheMMHead.Driver = GenericLazyLoadingFrameDAL.Get<Driver>(-1, LoginDTO);
                    // Transport and document fields have no source on an indent. They are filled
                    // with empty strings, "NONE", -1 or the current time.
                    TheMMHead.LRNumber = "";
                    TheMMHead.LRDate = DateTime.Now;
                    TheMMHead.DutyPaidBillDate = DateTime.Now;
                    TheMMHead.DutyPaidBillNumber = "NONE";
                    TheMMHead.TripId = -1;
                    TheMMHead.CounterSessionId = -1;
                    TheMMHead.DeliveryTerms = "";
                    TheMMHead.DeliveryInstructions = "";
                    TheMMHead.Country = GenericLazyLoadingFrameDAL.Get<Country>(-1, LoginDTO);
                    TheMMHead.FromPort = GenericLazyLoadingFrameDAL.Get<Port>(-1, LoginDTO);
                    TheMMHead.ToPort = TheMMHead.FromPort;
                    TheMMHead.Merchandiser = GenericLazyLoadingFrameDAL.Get<User>(-1, LoginDTO);
                    TheMMHead.ParameterSet = GenericLazyLoadingFrameDAL.Get<ParameterSet>(-1, LoginDTO);
                    TheMMHead.Season = "";
                    TheMMHead.DocumentChargesId = -1;
                    TheMMHead.Voucher = GenericLazyLoadingFrameDAL.Get<Voucher>(-1, LoginDTO);
                    TheMMHead.FormsReceivedDate = DateTime.Now;
                    TheMMHead.FormsIssuedDate = DateTime.Now;
                    TheMMHead.DespatchedOn = DateTime.Now;
                    // The header status mirrors the indent's status.
                    TheMMHead.Status = Indent.Status;


                    // Two fresh allocation objects replace the loaded one. The loop below fills
                    // their id and name from the first detail only and then breaks, so later
                    // details never change them.
                    TheMMHead.Allocation = new MAllocation();
                    TheMMHead.GenerateAllocation = new MAllocation();

                    for(int i=0;i<Indent.IndentDetailArray.Count; i++)
                    {
                        TheMMHead.Allocation.Id = Indent.IndentDetailArray[i].Allocation.Id;
                        TheMMHead.Allocation.Name= Indent.IndentDetailArray[i].Allocation.Name;
                        TheMMHead.GenerateAllocation.Id = Indent.IndentDetailArray[i].GenerateAllocation.Id;
                        TheMMHead.GenerateAllocation.Name= Indent.IndentDetailArray[i].GenerateAllocation.Name;
                        break;
                    }


                    // The serial number shared by every line of this indent. It starts at 1 and
                    // advances in the order lines are built, across nesting, detail, lot and
                    // material lines.
                    MMDetail TheMMDetail = new MMDetail();
                    List<MMDetail> TheMMDetailArray = new List<MMDetail>();
                    Int16 sl = 1;
                    // Sum of the planned quantities of the details that are kept, stored as the
                    // header total.
                    double totalquantity = 0.0;

                    // The allocation filter is built only when the indent has details. It AND-s
                    // four equalities: the indent's business class, the indent object type, a
                    // nature equal to the transaction type's selection type, and this indent's id.
                    CriteriaDTO Criteria = new CriteriaDTO();
                    List<AllocationNewDTO> TheAllocationNewDTOArray = new List<AllocationNewDTO>();
                    if (Indent.IndentDetailArray.Count != 0)
                    {
                        List<AttributesCriteriaDTO> AttributesCriteriaDTOArray1 = new List<AttributesCriteriaDTO>();
                        List<SectionCriteriaDTO> SectionCriteriaDTOArray1 = new List<SectionCriteriaDTO>();

                        AttributesCriteriaDTO AttributesCriteriaDTOObj1 = new AttributesCriteriaDTO();
                        SectionCriteriaDTO SectionCriteriaDTOObj1 = new SectionCriteriaDTO();

                        AttributesCriteriaDTOObj1 = new AttributesCriteriaDTO();
                        AttributesCriteriaDTOObj1.FieldName = "BizTransactionClassId";
                        AttributesCriteriaDTOObj1.OperationType = CriteriaDTO.OperationType.EqualTo;
                        AttributesCriteriaDTOObj1.FieldValue = Indent.BizTransactionType.BIZTransactionTypeClassId;
                        AttributesCriteriaDTOObj1.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                        AttributesCriteriaDTOArray1.Add(AttributesCriteriaDTOObj1);

                        AttributesCriteriaDTOObj1 = new AttributesCriteriaDTO();
                        AttributesCriteriaDTOObj1.FieldName = "ObjectHeaderTypeId";
                        AttributesCriteriaDTOObj1.OperationType = CriteriaDTO.OperationType.EqualTo;
                        AttributesCriteriaDTOObj1.FieldValue = EntityConstant.ObjectIndent;
                        AttributesCriteriaDTOObj1.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                        AttributesCriteriaDTOArray1.Add(AttributesCriteriaDTOObj1);

                        AttributesCriteriaDTOObj1 = new AttributesCriteriaDTO();
                        AttributesCriteriaDTOObj1.FieldName = "Nature";
                        AttributesCriteriaDTOObj1.OperationType = CriteriaDTO.OperationType.EqualTo;
                        AttributesCriteriaDTOObj1.FieldValue = Indent.BizTransactionType.SelectionType;
                        AttributesCriteriaDTOObj1.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                        AttributesCriteriaDTOArray1.Add(AttributesCriteriaDTOObj1);

                        AttributesCriteriaDTOObj1 = new AttributesCriteriaDTO();
                        AttributesCriteriaDTOObj1.FieldName = "ObjectHeaderId";
                        AttributesCriteriaDTOObj1.OperationType = CriteriaDTO.OperationType.EqualTo;
                        AttributesCriteriaDTOObj1.FieldValue = Indent.Id;
                        AttributesCriteriaDTOObj1.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                        AttributesCriteriaDTOArray1.Add(AttributesCriteriaDTOObj1);

                        SectionCriteriaDTOObj1 = new SectionCriteriaDTO();
                        SectionCriteriaDTOObj1.AttributesCriteriaList = AttributesCriteriaDTOArray1;
                        SectionCriteriaDTOObj1.OperationType = CriteriaDTO.SectionOperationType.AND;
                        SectionCriteriaDTOArray1.Add(SectionCriteriaDTOObj1);

                        Criteria.SectionCriteriaList = SectionCriteriaDTOArray1;
                        // The pending allocations found here are matched by AllocationObjectId to
                        // indent detail ids in the non-nesting path and to indent material ids in
                        // the material path. They are fetched once and reused for every detail.
                        TheAllocationNewDTOArray = AllocationDAL.GetPendingNew(Criteria, LoginDTO);
                    }

                    // With no details the header lot is the -1 record. Otherwise the loop below
                    // sets it from each detail's beam lot, so the last detail's lot remains.
                    if (Indent.IndentDetailArray.Count == 0)
                    {
                        TheMMHead.Lot = GenericLazyLoadingFrameDAL.Get<Lot>(-1, LoginDTO);
                    }

                    // Each detail goes through three stages in order: nesting-plan lines, or a
                    // detail line when the plan gives no rows, then the previous-process query,
                    // then material lines.
                    for (int i = 0; i < Indent.IndentDetailArray.Count; i++)
                    {
                        TheMMHead.Lot = Indent.IndentDetailArray[i].BeamLot;

                        // This query expands the indent through its nesting plan, so each plan
                        // item becomes a line. Its quantity is the plan quantity times the
                        // detail's planned quantity: 2 per unit × 50 planned gives 100. Details
                        // with NESTINGPLANID −1 are excluded. The query is limited to the current
                        // detail, so each pass of the outer loop reads only its own plan rows.
                        CommandText = @"SELECT d.ITEMID as  ItemId,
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

                        // Both markers are replaced with literal ids. Each pass therefore queries
                        // only the current detail's nesting plan.
                        CommandText = CommandText.Replace(":indentid", Id.ToString());
                        CommandText = CommandText.Replace(":indentdetailid", Indent.IndentDetailArray[i].Id.ToString());

                        IList<IndentDetailDTO> TheIndentDetailDTOArray = new List<IndentDetailDTO>();

                        TheIndentDetailDTOArray = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<IndentDetailDTO>(CommandText, LoginDTO);

                        // Nesting lines are built only when the plan returned rows and at least
                        // one pending allocation exists. With no allocations, a detail with a plan
                        // yields no nesting line, and the detail-line path is skipped as well
                        // because the plan returned rows.
                        if (TheIndentDetailDTOArray.Count > 0 && TheAllocationNewDTOArray.Count > 0)
                        {
                            for (int j = 0; j < TheIndentDetailDTOArray.Count; j++)
                            {
                                // Negating the grouped test gives the rule for building a line. A
                                // line is built when the detail has no materials, or the class is
                                // dyeing or one of the three listed ids, or the class equals the
                                // final listed id. The same test guards the detail-line path
                                // below.
                                if (!((Indent.IndentDetailArray[i].IndentMaterialArray.Count != 0) &&
                                            (Indent.BizTransactionType.BIZTransactionTypeClassId !=
                                            BizTransactionClassConstant.DyeingIndent) &&
                                            (Indent.BizTransactionType.BIZTransactionTypeClassId !=
                                            -1399999916) &&
                                            (Indent.BizTransactionType.BIZTransactionTypeClassId !=
                                            -1399999908) &&
                                            (Indent.BizTransactionType.BIZTransactionTypeClassId !=
                                            -1499999993)) || Indent.BizTransactionType.BIZTransactionTypeClassId == -1499999984)
                                {
                                    // A new line is created for each nesting row, so lines never
                                    // share state. The variable is reused only as a handle to the
                                    // newest line.
                                    TheMMDetail = new MMDetail();
                                    TheMMDetail.IndentId = Indent.Id;
                                    TheMMDetail.IndentDetailId = Indent.IndentDetailArray[i].Id;
                                    TheMMDetail.CombineIndentId = Indent.CombineIndent.Id;
                                    TheMMDetail.WorkCenterId= Indent.WorkCenter.Id;
                                    
                                    // Nesting lines carry id -1 and the TempIsNesting flag. After
                                    // conversion, that flag sets the DTO line's DocumentId to -1.
                                    TheMMDetail.Id = -1;
                                    TheMMDetail.Document = TheMMHead;
                                    TheMMDetail.TempIsNesting = true;
                                    // Takes the running serial, which is advanced right after the
                                    // line is added.
                                    TheMMDetail.SlNo = sl;

                                    TheMMDetail.Item = new Item();
                                    // The item is loaded in full because the later passes read its
                                    // stock unit's NoOfDecimals for rounding.
                                    TheMMDetail.Item = GenericLazyLoadingFrameDAL.Get<Item>(TheIndentDetailDTOArray[j].ItemId, LoginDTO);


                                    // The SKU is built from the query's id and name rather than
                                    // loaded, so it carries only those two values.
                                    TheMMDetail.SKU = new SKU();
                                    TheMMDetail.SKU.Id = TheIndentDetailDTOArray[j].SKUId;
                                    TheMMDetail.SKU.Name = TheIndentDetailDTOArray[j].SKUName;

                                    TheMMDetail.ProductDescription = TheIndentDetailDTOArray[j].ItemName;
                                    // All quantity fields start from the nesting quantity, which
                                    // is the plan quantity times the detail's planned quantity.
                                    // The recompute pass may later overwrite them.
                                    TheMMDetail.TransactionActualQuantity = Convert.ToDouble(TheIndentDetailDTOArray[j].IndentDetailNestingQunatity);
                                    TheMMDetail.TransactionQuantity = Convert.ToDouble(TheIndentDetailDTOArray[j].IndentDetailNestingQunatity);
                                    TheMMDetail.TransactionUOM = new UOM();
                                    TheMMDetail.TransactionUOM.Id = TheIndentDetailDTOArray[j].ItemStockUOMId;
                                    TheMMDetail.TransactionUOM.Code = TheIndentDetailDTOArray[j].ItemStockUOMCode;
                                    TheMMDetail.TransactionUOM.Name = TheIndentDetailDTOArray[j].ItemStockUOMName;

                                    TheMMDetail.ItemExcessType = 0;
                                    TheMMDetail.ItemExcessPercentage = 0;
                                    TheMMDetail.Allocation = Indent.IndentDetailArray[i].Allocation;
                                    TheMMDetail.GeneratedAllocation = Indent.IndentDetailArray[i].GenerateAllocation;
                                    TheMMDetail.QuantityConversionType = 0;
                                    TheMMDetail.QuantityConversion = 0.00;
                                    TheMMDetail.ActualQuantity = Convert.ToDouble(TheIndentDetailDTOArray[j].IndentDetailNestingQunatity);
                                    // Type 2 marks lines that the recompute pass treats as the
                                    // produced item, kept regardless of quantity. Material and lot
                                    // lines use type 1.
                                    TheMMDetail.StockPostType = 2;


                                    // The stock position is scoped to this store, the indent's OU,
                                    // the item and SKU, and this indent as the object header. An
                                    // allotted allocation of -1 means no particular allocation.
                                    StockPositionDTO stockPositionDTO = new StockPositionDTO();
                                    stockPositionDTO.ItemId = TheIndentDetailDTOArray[j].ItemId;
                                    stockPositionDTO.StoreId = StoreId;
                                    stockPositionDTO.OUId = Indent.OU.Id;
                                    stockPositionDTO.SKUId = TheIndentDetailDTOArray[j].SKUId;
                                    stockPositionDTO.OBjectHeaderTypeId = (int)ObjectEntityEnum.ObjectType.Indent;
                                    stockPositionDTO.OBjectHeaderId = Indent.Id;
                                    stockPositionDTO.AllotedAllocationId = -1;

                                    IStockPositionDAL iStockPositionDAL = new StockPositionDAL();
                                    List<StockPositionDTO> theStockPositionDTOArray = new List<StockPositionDTO>();

                                    theStockPositionDTOArray = iStockPositionDAL.GetStockPosition(stockPositionDTO, LoginDTO);

                                    // Only the first stock-position row is read. With none, the
                                    // stock fields keep their defaults until the refresh pass
                                    // tries again.
                                    if (theStockPositionDTOArray.Count != 0)
                                    {
                                        TheMMDetail.ItemPostedQuantity = theStockPositionDTOArray[0].StockPositionQuantity;
                                        TheMMDetail.StockPositionTotalQuantity = theStockPositionDTOArray[0].StockPositionTotalQuantity;
                                        TheMMDetail.StockPositionReservedQuantity = theStockPositionDTOArray[0].StockPositionReservedQuantity;
                                        TheMMDetail.StockPositionReservedFor = theStockPositionDTOArray[0].StockPositionReservedFor;
                                        TheMMDetail.StockPositionReservedOthers = theStockPositionDTOArray[0].StockPositionReservedOthers;
                                        TheMMDetail.StockPositionOpenQuantity = theStockPositionDTOArray[0].StockPositionOpenQuantity;
                                        TheMMDetail.StockPositionAvailableQuantity = theStockPositionDTOArray[0].StockPositionAvailableQuantity;
                                    }



                                    TheMMDetail.PackQuantity = 0;
                                    TheMMDetail.Pack = GenericLazyLoadingFrameDAL.Get<Pack>(-1, LoginDTO);
                                    // Nesting lines price at a rate of 1. Only ItemBasicCost
                                    // carries the detail's rate.
                                    TheMMDetail.TransactionRate = 1;
                                    TheMMDetail.TransactionRateUOM = TheMMDetail.TransactionUOM;
                                    TheMMDetail.RateConversionType = 0;
                                    TheMMDetail.RateConversion = 0;
                                    TheMMDetail.RateFC = 1;
                                    TheMMDetail.TransactionCurrency = GenericLazyLoadingFrameDAL.Get<Currency>(Indent.PartyBranch.PartyBranchParty.Currency.Id, LoginDTO);
                                    // The same latest-rate query as for the header is run again
                                    // for each line. A missing rate here gives 0 rather than 1.
                                    queryString = @"select  ConversionRate as ConversionRate
                 from Exchange exchange 
                 where  exchange.BaseCurrency.Id=(select Currency.Id as CurrencyId from OrganizationUnit org where org.Id=:ouid)
                 and exchange.Currency.Id=:currencyid 
                 order by exchange.ExchangeDate desc
";
                                    queryString = queryString.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                                    queryString = queryString.Replace(":currencyid", Indent.PartyBranch.PartyBranchParty.Currency.Id.ToString());
                                    Exchange_list = new List<Exchange>();
                                    Exchange_list = GenericLazyLoadingFrameDAL.GetDistinctFieldsFromEachTableQuery<Exchange>(queryString, 1, LoginDTO);
                                    if ((Exchange_list.Count) > 0)
                                        TheMMDetail.TransactionCurrencyConversion = Exchange_list[0].ConversionRate;
                                    else
                                        TheMMDetail.TransactionCurrencyConversion = 0;

                                    TheMMDetail.Rate = 1;
                                    TheMMDetail.DiscountPercentage = 0;
                                    TheMMDetail.DiscountAmount = 0;
                                    TheMMDetail.ItemBasicCost = Indent.IndentDetailArray[i].Rate;
                                    TheMMDetail.Remarks = Indent.IndentDetailArray[i].Remarks;
                                    TheMMDetail.Account = GenericLazyLoadingFrameDAL.Get<Account>(-1, LoginDTO);
                                    // When the detail has materials, the kit is the ProcessForItem
                                    // of its first material.
                                    if (Indent.IndentDetailArray[i].IndentMaterialArray.Count > 0)
                                    {
                                        TheMMDetail.KitId = Indent.IndentDetailArray[i].IndentMaterialArray[0].ProcessForItem.Id;
                                    }
                                    // Nesting, detail and lot lines share this loading-slip
                                    // constant. Material lines use a different one.
                                    TheMMDetail.LoadingSlipId = -1899997529;
                                    // Lead time is added as minutes. A first delivery at 09:00
                                    // with lead time 90 gives a required date of 10:30 on the same
                                    // day.
                                    TheMMDetail.RequiredDeliveryDate = Indent.ExpectedFirstDeliveryDate.AddMinutes(TheIndentDetailDTOArray[j].IndentDetailItemLeadTime);
                                    TheMMDetail.PlanDeliveryDate = Indent.ExpectedCompletionDate;
                                    TheMMDetail.RoutingId = Indent.IndentDetailArray[i].Routing.Id;
                                    TheMMDetail.DetailChargesId = -1;
                                    // The transaction and good quantities are set again from the
                                    // nesting quantity, matching the values set above.
                                    TheMMDetail.TransactionActualQuantity = Convert.ToDouble(TheIndentDetailDTOArray[j].IndentDetailNestingQunatity);
                                    TheMMDetail.GoodQuantity = Convert.ToDouble(TheIndentDetailDTOArray[j].IndentDetailNestingQunatity);

                                    // A single process entry is attached only when the indent has
                                    // a process other than -1. It carries the detail's rate, mode
                                    // 1, type flag 2 and a "NONE" process type with id -1.
                                    if (Indent.Process.Id != -1)
                                    {
                                        List<MMDetailProcess> theMMDetailProcessArray = new List<MMDetailProcess>();

                                        MMDetailProcess theMMDetailProcess = new MMDetailProcess();

                                        theMMDetailProcess.Process = Indent.Process;
                                        theMMDetailProcess.Rate = Indent.IndentDetailArray[i].Rate;
                                        theMMDetailProcess.ProcessMode = 1;
                                        theMMDetailProcess.IsProcessType = 2;

                                        theMMDetailProcess.ProcessType = new ProcessType();

                                        theMMDetailProcess.ProcessType.Id = -1;
                                        theMMDetailProcess.ProcessType.Code = "NONE";
                                        theMMDetailProcess.ProcessType.Name = "NONE";

                                        theMMDetailProcessArray.Add(theMMDetailProcess);

                                        TheMMDetail.MMDetailProcessArray = theMMDetailProcessArray;

                                    }

                                    // The line is added and the serial advanced, so any lot line
                                    // for the same detail takes the next number.
                                    TheMMDetailArray.Add(TheMMDetail);
                                    sl++;

                                    // For this one class, a detail with a beam lot also gives a
                                    // lot line right after its main line. The lot line uses the
                                    // lot's item and SKU, and its quantity is the detail's planned
                                    // quantity.
                                    if (Indent.BizTransactionType.BIZTransactionTypeClassId == -1499999984)
                                    {
                                        if (Indent.IndentDetailArray[i].BeamLot.Id != -1)
                                        {
                                            // The lot is loaded so that its item, SKU, item name
                                            // and stock unit can fill the line.
                                            Lot TheLot = GenericLazyLoadingFrameDAL.Get<Lot>(Indent.IndentDetailArray[i].BeamLot.Id, LoginDTO);

                                            MMDetail TheMMDetail2 = new MMDetail();
                                            // Lot lines use id 0. The type-1 recompute query would
                                            // therefore look for indent material 0.
                                            TheMMDetail2.Id = 0;
                                            TheMMDetail2.Document = TheMMHead;
                                            TheMMDetail2.SlNo = sl;
                                            TheMMDetail2.Item = TheLot.Item;
                                            TheMMDetail2.SKU = TheLot.SKU;
                                            TheMMDetail2.ProductDescription = TheLot.Item.Name;
                                            TheMMDetail2.TransactionActualQuantity = Indent.IndentDetailArray[i].PlannedQuantity;
                                            TheMMDetail2.TransactionUOM = TheLot.Item.StockUOM;
                                            TheMMDetail2.ItemExcessType = 0;
                                            TheMMDetail2.ItemExcessPercentage = 0;
                                            TheMMDetail2.QuantityConversionType = 0;
                                            TheMMDetail2.QuantityConversion = 0;
                                            TheMMDetail2.ActualQuantity = Indent.IndentDetailArray[i].PlannedQuantity;
                                            TheMMDetail2.StockPostType = 1;


                                            // The lot item's stock lookup uses SKU -1 and sets no
                                            // object-header filter, unlike the indent-scoped
                                            // lookups.
                                            StockPositionDTO stockPositionDTO2 = new StockPositionDTO();
                                            stockPositionDTO2.ItemId = TheLot.Item.Id;
                                            stockPositionDTO2.StoreId = StoreId;
                                            stockPositionDTO2.OUId = Indent.OU.Id;
                                            stockPositionDTO2.SKUId = -1;

                                            IStockPositionDAL iStockPositionDAL2 = new StockPositionDAL();
                                            List<StockPositionDTO> theStockPositionDTOArray2 = new List<StockPositionDTO>();

                                            theStockPositionDTOArray2 = iStockPositionDAL2.GetStockPosition(stockPositionDTO2, LoginDTO);

                                            if (theStockPositionDTOArray2.Count != 0)
                                            {
                                                TheMMDetail2.ItemPostedQuantity = theStockPositionDTOArray2[0].StockPositionQuantity;
                                            }
                                            TheMMDetail2.PackQuantity = 0;
                                            TheMMDetail2.Pack = GenericLazyLoadingFrameDAL.Get<Pack>(-1, LoginDTO);
                                            TheMMDetail2.TransactionRate = Indent.IndentDetailArray[i].Rate;
                                            // The rate unit is taken from the main line just
                                            // added, not from the lot item's stock unit.
                                            TheMMDetail2.TransactionRateUOM = TheMMDetail.TransactionUOM;
                                            TheMMDetail2.RateConversionType = 0;
                                            TheMMDetail2.RateConversion = 0;
                                            TheMMDetail2.RateFC = Indent.IndentDetailArray[i].Rate;
                                            // Lot lines get the -1 currency with a conversion of
                                            // 0, so no exchange query runs for them.
                                            TheMMDetail2.TransactionCurrency = GenericLazyLoadingFrameDAL.Get<Currency>(-1, LoginDTO);
                                            TheMMDetail2.TransactionCurrencyConversion = 0;
                                            TheMMDetail2.Rate = Indent.IndentDetailArray[i].Rate;
                                            TheMMDetail2.DiscountPercentage = 0;
                                            TheMMDetail2.DiscountAmount = 0;
                                            TheMMDetail2.ItemBasicCost = Indent.IndentDetailArray[i].Rate;
                                            TheMMDetail2.Remarks = Indent.IndentDetailArray[i].Remarks;
                                            TheMMDetail2.Account = GenericLazyLoadingFrameDAL.Get<Account>(-1, LoginDTO);
                                            if (Indent.IndentDetailArray[i].IndentMaterialArray.Count > 0)
                                            {
                                                TheMMDetail2.KitId = Indent.IndentDetailArray[i].IndentMaterialArray[0].ProcessForItem.Id;
                                            }

                                            TheMMDetail2.LoadingSlipId = -1899997529;
                                            // No lead time is added here. The lot line is due on
                                            // the indent's first delivery date.
                                            TheMMDetail2.RequiredDeliveryDate = Indent.ExpectedFirstDeliveryDate;
                                            TheMMDetail2.PlanDeliveryDate = Indent.ExpectedCompletionDate;
                                            TheMMDetail2.RoutingId = Indent.IndentDetailArray[i].Routing.Id;
                                            TheMMDetail2.DetailChargesId = -1;
                                            TheMMDetail2.TransactionActualQuantity = Convert.ToDouble(Indent.IndentDetailArray[i].PlannedQuantity);
                                            TheMMDetail2.GoodQuantity = Convert.ToDouble(Indent.IndentDetailArray[i].PlannedQuantity);

                                            TheMMDetailArray.Add(TheMMDetail2);
                                            sl++;

                                        }
                                    }


                                }
                            }


                        }

                        // When the detail has no nesting rows, the detail itself becomes the line.
                        // It passes the same inclusion test as the nesting lines.
                        if (TheIndentDetailDTOArray.Count == 0)
                        {
                            if (!((Indent.IndentDetailArray[i].IndentMaterialArray.Count != 0) &&
                                            (Indent.BizTransactionType.BIZTransactionTypeClassId !=
                                            BizTransactionClassConstant.DyeingIndent) &&
                                            (Indent.BizTransactionType.BIZTransactionTypeClassId !=
                                            -1399999916) &&
                                            (Indent.BizTransactionType.BIZTransactionTypeClassId !=
                                            -1399999908) &&
                                            (Indent.BizTransactionType.BIZTransactionTypeClassId !=
                                            -1499999993)) || Indent.BizTransactionType.BIZTransactionTypeClassId == -1499999984)
                            {
                                TheMMDetail = new MMDetail();
                                TheMMDetail.IndentId = Indent.Id;
                                TheMMDetail.IndentDetailId = Indent.IndentDetailArray[i].Id;
                                TheMMDetail.CombineIndentId = Indent.CombineIndent.Id;
                                TheMMDetail.WorkCenterId= Indent.WorkCenter.Id;
                                
                                // The line id is the indent detail id, so the detail and the line
                                // can be matched later.
                                TheMMDetail.Id = Indent.IndentDetailArray[i].Id;
                                TheMMDetail.Document = TheMMHead;
                                TheMMDetail.SlNo = sl;
                                // Item, SKU and stock unit come straight from the indent detail
                                // entity rather than from a query.
                                TheMMDetail.Item = Indent.IndentDetailArray[i].Item;
                                TheMMDetail.SKU = Indent.IndentDetailArray[i].SKU;
                                TheMMDetail.ProductDescription = Indent.IndentDetailArray[i].Item.Name;
                                // The quantities start at the detail's planned quantity. The
                                // allocation loop below replaces the transaction and good
                                // quantities with the matched allocation's quantity.
                                TheMMDetail.TransactionActualQuantity = Indent.IndentDetailArray[i].PlannedQuantity;
                                TheMMDetail.TransactionQuantity = Indent.IndentDetailArray[i].PlannedQuantity;
                                TheMMDetail.TransactionUOM = Indent.IndentDetailArray[i].Item.StockUOM;
                                TheMMDetail.ItemExcessType = 0;
                                TheMMDetail.ItemExcessPercentage = 0;
                                TheMMDetail.Allocation = Indent.IndentDetailArray[i].Allocation;
                                TheMMDetail.GeneratedAllocation = Indent.IndentDetailArray[i].GenerateAllocation;
                                TheMMDetail.QuantityConversionType = 0;
                                TheMMDetail.QuantityConversion = 0;
                                TheMMDetail.ActualQuantity = Indent.IndentDetailArray[i].PlannedQuantity;
                                TheMMDetail.StockPostType = 2;


                                StockPositionDTO stockPositionDTO = new StockPositionDTO();
                                stockPositionDTO.ItemId = Indent.IndentDetailArray[i].Item.Id;
                                stockPositionDTO.StoreId = StoreId;
                                stockPositionDTO.OUId = Indent.OU.Id;
                                stockPositionDTO.SKUId = Indent.IndentDetailArray[i].SKU.Id;
                                stockPositionDTO.OBjectHeaderTypeId = (int)ObjectEntityEnum.ObjectType.Indent;
                                stockPositionDTO.OBjectHeaderId = Indent.Id;
                                stockPositionDTO.AllotedAllocationId = -1;

                                IStockPositionDAL iStockPositionDAL = new StockPositionDAL();
                                List<StockPositionDTO> theStockPositionDTOArray = new List<StockPositionDTO>();

                                theStockPositionDTOArray = iStockPositionDAL.GetStockPosition(stockPositionDTO, LoginDTO);

                                if (theStockPositionDTOArray.Count != 0)
                                {
                                    TheMMDetail.ItemPostedQuantity = theStockPositionDTOArray[0].StockPositionQuantity;
                                    TheMMDetail.StockPositionTotalQuantity = theStockPositionDTOArray[0].StockPositionTotalQuantity;
                                    TheMMDetail.StockPositionReservedQuantity = theStockPositionDTOArray[0].StockPositionReservedQuantity;
                                    TheMMDetail.StockPositionReservedFor = theStockPositionDTOArray[0].StockPositionReservedFor;
                                    TheMMDetail.StockPositionReservedOthers = theStockPositionDTOArray[0].StockPositionReservedOthers;
                                    TheMMDetail.StockPositionOpenQuantity = theStockPositionDTOArray[0].StockPositionOpenQuantity;
                                    TheMMDetail.StockPositionAvailableQuantity = theStockPositionDTOArray[0].StockPositionAvailableQuantity;
                                }



                                TheMMDetail.PackQuantity = 0;
                                TheMMDetail.Pack = GenericLazyLoadingFrameDAL.Get<Pack>(-1, LoginDTO);
                                // Unlike nesting lines, detail lines are priced at the detail's
                                // own rate in every rate field.
                                TheMMDetail.TransactionRate = Indent.IndentDetailArray[i].Rate;
                                TheMMDetail.TransactionRateUOM = TheMMDetail.TransactionUOM;
                                TheMMDetail.RateConversionType = 0;
                                TheMMDetail.RateConversion = 0;
                                TheMMDetail.RateFC = Indent.IndentDetailArray[i].Rate;
                                TheMMDetail.TransactionCurrency = GenericLazyLoadingFrameDAL.Get<Currency>(Indent.PartyBranch.PartyBranchParty.Currency.Id, LoginDTO);
                                queryString = @"select  ConversionRate as ConversionRate
                 from Exchange exchange 
                 where  exchange.BaseCurrency.Id=(select Currency.Id as CurrencyId from OrganizationUnit org where org.Id=:ouid)
                 and exchange.Currency.Id=:currencyid 
                 order by exchange.ExchangeDate desc
";
                                queryString = queryString.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                                queryString = queryString.Replace(":currencyid", Indent.PartyBranch.PartyBranchParty.Currency.Id.ToString());
                                Exchange_list = new List<Exchange>();
                                Exchange_list = GenericLazyLoadingFrameDAL.GetDistinctFieldsFromEachTableQuery<Exchange>(queryString, 1, LoginDTO);
                                if ((Exchange_list.Count) > 0)
                                    TheMMDetail.TransactionCurrencyConversion = Exchange_list[0].ConversionRate;
                                else
                                    TheMMDetail.TransactionCurrencyConversion = 0;
                                TheMMDetail.Rate = Indent.IndentDetailArray[i].Rate;
                                TheMMDetail.DiscountPercentage = 0;
                                TheMMDetail.DiscountAmount = 0;
                                TheMMDetail.ItemBasicCost = Indent.IndentDetailArray[i].Rate;
                                TheMMDetail.Remarks = Indent.IndentDetailArray[i].Remarks;
                                TheMMDetail.Account = GenericLazyLoadingFrameDAL.Get<Account>(-1, LoginDTO);
                                if (Indent.IndentDetailArray[i].IndentMaterialArray.Count > 0)
                                {
                                    TheMMDetail.KitId = Indent.IndentDetailArray[i].IndentMaterialArray[0].ProcessForItem.Id;
                                }
                                TheMMDetail.LoadingSlipId = -1899997529;
                                // Lead time is in minutes here as well, taken from the detail's
                                // item. For example, 1440 minutes adds one day.
                                TheMMDetail.RequiredDeliveryDate = Indent.ExpectedFirstDeliveryDate.AddMinutes(Indent.IndentDetailArray[i].Item.LeadTime);
                                TheMMDetail.PlanDeliveryDate = Indent.ExpectedCompletionDate;
                                TheMMDetail.RoutingId = Indent.IndentDetailArray[i].Routing.Id;
                                TheMMDetail.DetailChargesId = -1;
                                // The line is added only when some pending allocation points at
                                // this detail. A detail with no matching allocation yields no
                                // detail line, but the serial still advances after the loop.
                                for (int ai = 0; ai < TheAllocationNewDTOArray.Count; ai++)
                                {
                                    if (Indent.IndentDetailArray[i].Id == TheAllocationNewDTOArray[ai].AllocationObjectId)
                                    {
                                        // The allocation id is stored on the line. The recompute
                                        // pass uses it as the allotted allocation in its
                                        // pending-allocation queries.
                                        TheMMDetail.TempAllocationId = TheAllocationNewDTOArray[ai].AllocationId;
                                        // The matched allocation's quantity replaces the planned
                                        // quantity. For example, planned 100 with an allocation of
                                        // 60 gives 60.
                                        TheMMDetail.TransactionActualQuantity = Convert.ToDouble(TheAllocationNewDTOArray[ai].AllocationQuantity);
                                        TheMMDetail.GoodQuantity = Convert.ToDouble(TheAllocationNewDTOArray[ai].AllocationQuantity);



                                        if (Indent.Process.Id != -1)
                                        {
                                            List<MMDetailProcess> theMMDetailProcessArray = new List<MMDetailProcess>();

                                            MMDetailProcess theMMDetailProcess = new MMDetailProcess();

                                            theMMDetailProcess.Process = Indent.Process;
                                            theMMDetailProcess.Rate = Indent.IndentDetailArray[i].Rate;
                                            theMMDetailProcess.ProcessMode = 1;
                                            theMMDetailProcess.IsProcessType = 2;

                                            theMMDetailProcess.ProcessType = new ProcessType();

                                            theMMDetailProcess.ProcessType.Id = -1;
                                            theMMDetailProcess.ProcessType.Code = "NONE";
                                            theMMDetailProcess.ProcessType.Name = "NONE";

                                            theMMDetailProcessArray.Add(theMMDetailProcess);

                                            TheMMDetail.MMDetailProcessArray = theMMDetailProcessArray;

                                        }

                                        TheMMDetailArray.Add(TheMMDetail);
                                    }

                                }

                                // The serial advances once per detail, whether or not a line was
                                // added.
                                sl++;

                                // The same lot line as in the nesting path is added here, after
                                // the detail line, for a detail with a beam lot in this class.
                                if (Indent.BizTransactionType.BIZTransactionTypeClassId == -1499999984)
                                {
                                    if (Indent.IndentDetailArray[i].BeamLot.Id != -1)
                                    {
                                        Lot TheLot = GenericLazyLoadingFrameDAL.Get<Lot>(Indent.IndentDetailArray[i].BeamLot.Id, LoginDTO);

                                        MMDetail TheMMDetail2 = new MMDetail();
                                        TheMMDetail2.Id = 0;
                                        TheMMDetail2.Document = TheMMHead;
                                        TheMMDetail2.SlNo = sl;
                                        TheMMDetail2.Item = TheLot.Item;
                                        TheMMDetail2.SKU = TheLot.SKU;
                                        TheMMDetail2.ProductDescription = TheLot.Item.Name;
                                        TheMMDetail2.TransactionActualQuantity = Indent.IndentDetailArray[i].PlannedQuantity;
                                        TheMMDetail2.TransactionUOM = TheLot.Item.StockUOM;
                                        TheMMDetail2.ItemExcessType = 0;
                                        TheMMDetail2.ItemExcessPercentage = 0;
                                        TheMMDetail2.QuantityConversionType = 0;
                                        TheMMDetail2.QuantityConversion = 0;
                                        TheMMDetail2.ActualQuantity = Indent.IndentDetailArray[i].PlannedQuantity;
                                        TheMMDetail2.StockPostType = 1;


                                        StockPositionDTO stockPositionDTO2 = new StockPositionDTO();
                                        stockPositionDTO2.ItemId = TheLot.Item.Id;
                                        stockPositionDTO2.StoreId = StoreId;
                                        stockPositionDTO2.OUId = Indent.OU.Id;
                                        stockPositionDTO2.SKUId = -1;

                                        IStockPositionDAL iStockPositionDAL2 = new StockPositionDAL();
                                        List<StockPositionDTO> theStockPositionDTOArray2 = new List<StockPositionDTO>();

                                        theStockPositionDTOArray2 = iStockPositionDAL2.GetStockPosition(stockPositionDTO2, LoginDTO);

                                        if (theStockPositionDTOArray2.Count != 0)
                                        {
                                            TheMMDetail2.ItemPostedQuantity = theStockPositionDTOArray2[0].StockPositionQuantity;
                                        }
                                        TheMMDetail2.PackQuantity = 0;
                                        TheMMDetail2.Pack = GenericLazyLoadingFrameDAL.Get<Pack>(-1, LoginDTO);
                                        TheMMDetail2.TransactionRate = Indent.IndentDetailArray[i].Rate;
                                        // The rate unit comes from the detail line built just
                                        // before. That line is built even when no allocation
                                        // matched it.
                                        TheMMDetail2.TransactionRateUOM = TheMMDetail.TransactionUOM;
                                        TheMMDetail2.RateConversionType = 0;
                                        TheMMDetail2.RateConversion = 0;
                                        TheMMDetail2.RateFC = Indent.IndentDetailArray[i].Rate;
                                        TheMMDetail2.TransactionCurrency = GenericLazyLoadingFrameDAL.Get<Currency>(-1, LoginDTO);
                                        TheMMDetail2.TransactionCurrencyConversion = 0;
                                        TheMMDetail2.Rate = Indent.IndentDetailArray[i].Rate;
                                        TheMMDetail2.DiscountPercentage = 0;
                                        TheMMDetail2.DiscountAmount = 0;
                                        TheMMDetail2.ItemBasicCost = Indent.IndentDetailArray[i].Rate;
                                        TheMMDetail2.Remarks = Indent.IndentDetailArray[i].Remarks;
                                        TheMMDetail2.Account = GenericLazyLoadingFrameDAL.Get<Account>(-1, LoginDTO);
                                        if (Indent.IndentDetailArray[i].IndentMaterialArray.Count > 0)
                                        {
                                            TheMMDetail2.KitId = Indent.IndentDetailArray[i].IndentMaterialArray[0].ProcessForItem.Id;
                                        }
                                        TheMMDetail2.LoadingSlipId = -1899997529;
                                        TheMMDetail2.RequiredDeliveryDate = Indent.ExpectedFirstDeliveryDate;
                                        TheMMDetail2.PlanDeliveryDate = Indent.ExpectedCompletionDate;
                                        TheMMDetail2.RoutingId = Indent.IndentDetailArray[i].Routing.Id;
                                        TheMMDetail2.DetailChargesId = -1;
                                        TheMMDetail2.TransactionActualQuantity = Convert.ToDouble(Indent.IndentDetailArray[i].PlannedQuantity);
                                        TheMMDetail2.GoodQuantity = Convert.ToDouble(Indent.IndentDetailArray[i].PlannedQuantity);

                                        TheMMDetailArray.Add(TheMMDetail2);
                                        sl++;

                                    }
                                }

                            }
                        }

                        // Lists the item and SKU of every detail of the previous indent. Rows come
                        // back only when this indent's transaction type has PREVIOUSPROCESS 0 and
                        // the work-in-progress row is marked 'PP'. Material lines whose item and
                        // SKU appear in this list are left out.
                        CommandText = @"SELECT previnddtl.ITEMID as ItemId,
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

                        // The query depends only on the OU and the indent id, so every pass of the
                        // detail loop gets the same rows.
                        CommandText = CommandText.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                        CommandText = CommandText.Replace(":indentid", Id.ToString());

                        List<IndentMaterialDTO> TheIndentMaterialDTOArray = new List<IndentMaterialDTO>();
                        TheIndentMaterialDTOArray = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<IndentMaterialDTO>(CommandText, LoginDTO);





                        // A material line is built for each pair of pending allocation and detail
                        // material where the allocation points at the material. The material's
                        // TypeOfData must equal the Process value chosen from the indent's class.
                        for (int j = 0; j < TheAllocationNewDTOArray.Count; j++)
                        {
                            for (int k = 0; k < Indent.IndentDetailArray[i].IndentMaterialArray.Count; k++)
                            {
                                if (TheAllocationNewDTOArray[j].AllocationObjectId == Indent.IndentDetailArray[i].IndentMaterialArray[k].Id)
                                {

                                    if (Indent.IndentDetailArray[i].IndentMaterialArray[k].TypeOfData == Process)
                                    {

                                        // The stock position is fetched before the line exists,
                                        // using the material's item and SKU, and is copied onto
                                        // the line further down.
                                        StockPositionDTO stockPositionDTO = new StockPositionDTO();
                                        stockPositionDTO.ItemId = Indent.IndentDetailArray[i].IndentMaterialArray[k].Item.Id;
                                        stockPositionDTO.StoreId = StoreId;
                                        stockPositionDTO.OUId = Indent.OU.Id;
                                        stockPositionDTO.SKUId = Indent.IndentDetailArray[i].IndentMaterialArray[k].SKU.Id;
                                        stockPositionDTO.OBjectHeaderTypeId = (int)ObjectEntityEnum.ObjectType.Indent;
                                        stockPositionDTO.OBjectHeaderId = Indent.Id;
                                        stockPositionDTO.AllotedAllocationId = -1;

                                        IStockPositionDAL iStockPositionDAL = new StockPositionDAL();
                                        List<StockPositionDTO> theStockPositionDTOArray = new List<StockPositionDTO>();

                                        theStockPositionDTOArray = iStockPositionDAL.GetStockPosition(stockPositionDTO, LoginDTO);


                                        TheMMDetail = new MMDetail();
                                        TheMMDetail.IndentId = Indent.Id;
                                        TheMMDetail.IndentDetailId = Indent.IndentDetailArray[i].Id;
                                        TheMMDetail.CombineIndentId = Indent.CombineIndent.Id;
                                        TheMMDetail.WorkCenterId= Indent.WorkCenter.Id;
                                        
                                        // The line id is the indent material id. The type-1
                                        // recompute query uses this id to find the material's
                                        // final quantity.
                                        TheMMDetail.Id = Indent.IndentDetailArray[i].IndentMaterialArray[k].Id;
                                        TheMMDetail.Document = TheMMHead;
                                        TheMMDetail.SlNo = sl;
                                        // The material's item is loaded in full. Its DTO form
                                        // gives the posted cost, and its stock unit gives the
                                        // rounding decimals later.
                                        TheMMDetail.Item = GenericLazyLoadingFrameDAL.Get<Item>(Indent.IndentDetailArray[i].IndentMaterialArray[k].Item.Id, LoginDTO);
                                        
                                        //mr item posting cost
                                        TalraVia.DTO.Item.ItemDTO itemDTO = CommonFunctionFrameDAL.GenericConversionPocoToDTo<TalraVia.DTO.Item.ItemDTO>(TheMMDetail.Item);
                                        // The posted cost starts as the item's purchase cost. For
                                        // type-1 lines it is replaced by the product cost after
                                        // conversion whenever a cost record exists.
                                        TheMMDetail.ItemPostedCost = itemDTO.ItemPurchaseCostNLC;
                                        
                                        TheMMDetail.SKU = Indent.IndentDetailArray[i].IndentMaterialArray[k].SKU;
                                        TheMMDetail.ProductDescription = TheMMDetail.Item.Name;
                                        // Every quantity field starts from the matched
                                        // allocation's quantity.
                                        TheMMDetail.TransactionQuantity = Convert.ToDouble(TheAllocationNewDTOArray[j].AllocationQuantity);
                                        TheMMDetail.TransactionUOM = Indent.IndentDetailArray[i].IndentMaterialArray[k].UOM;
                                        TheMMDetail.ItemExcessType = 0;
                                        TheMMDetail.ItemExcessPercentage = 0;
                                        TheMMDetail.TransactionActualQuantity = Convert.ToDouble(TheAllocationNewDTOArray[j].AllocationQuantity);
                                        // The kit is this material's ProcessForItem, not the
                                        // detail's first material as on the detail lines.
                                        TheMMDetail.KitId = Indent.IndentDetailArray[i].IndentMaterialArray[k].ProcessForItem.Id;
                                        TheMMDetail.GoodQuantity = Convert.ToDouble(TheAllocationNewDTOArray[j].AllocationQuantity);
                                        TheMMDetail.QuantityConversionType = 0;
                                        TheMMDetail.QuantityConversion = 0;
                                        TheMMDetail.ActualQuantity = Convert.ToDouble(TheAllocationNewDTOArray[j].AllocationQuantity);
                                        TheMMDetail.Allocation = Indent.IndentDetailArray[i].Allocation;
                                        TheMMDetail.GeneratedAllocation = Indent.IndentDetailArray[i].GenerateAllocation;

                                        // On dyeing indents the good and actual quantities take
                                        // the material's waste percentage instead of the
                                        // allocation quantity. The transaction quantities keep the
                                        // allocation quantity.
                                        if (Indent.BizTransactionType.BIZTransactionTypeClassId == BizTransactionClassConstant.DyeingIndent)
                                        {
                                            TheMMDetail.GoodQuantity = Indent.IndentDetailArray[i].IndentMaterialArray[k].WastePercentage;
                                            TheMMDetail.ActualQuantity = Indent.IndentDetailArray[i].IndentMaterialArray[k].WastePercentage;
                                        }


                                        TheMMDetail.StockPostType = 1;
                                        if (theStockPositionDTOArray.Count != 0)
                                        {
                                            TheMMDetail.ItemPostedQuantity = theStockPositionDTOArray[0].StockPositionQuantity;
                                            TheMMDetail.StockPositionTotalQuantity = theStockPositionDTOArray[0].StockPositionTotalQuantity;
                                            TheMMDetail.StockPositionReservedQuantity = theStockPositionDTOArray[0].StockPositionReservedQuantity;
                                            TheMMDetail.StockPositionReservedFor = theStockPositionDTOArray[0].StockPositionReservedFor;
                                            TheMMDetail.StockPositionReservedOthers = theStockPositionDTOArray[0].StockPositionReservedOthers;
                                            TheMMDetail.StockPositionOpenQuantity = theStockPositionDTOArray[0].StockPositionOpenQuantity;
                                            TheMMDetail.StockPositionAvailableQuantity = theStockPositionDTOArray[0].StockPositionAvailableQuantity;
                                        }

                                        // MaterialRequiredPer becomes the pack quantity. The
                                        // recompute pass multiplies issue quantities by it, so 80
                                        // units needing 0.25 each become 20.
                                        TheMMDetail.PackQuantity = Indent.IndentDetailArray[i].IndentMaterialArray[k].MaterialRequiredPer;
                                        // The material's required quantity is kept on the line as
                                        // a temporary value.
                                        TheMMDetail.TempMaterialQty = Indent.IndentDetailArray[i].IndentMaterialArray[k].RequiredQuantity;
                                        TheMMDetail.Pack = GenericLazyLoadingFrameDAL.Get<Pack>(-1, LoginDTO);
                                        TheMMDetail.TransactionRate = Indent.IndentDetailArray[i].Rate;
                                        // Material lines use the -1 unit for rates, unlike the
                                        // other lines, which reuse their transaction unit.
                                        TheMMDetail.TransactionRateUOM = GenericLazyLoadingFrameDAL.Get<UOM>(-1, LoginDTO);
                                        TheMMDetail.RateConversionType = 0;
                                        TheMMDetail.RateConversion = 0;
                                        TheMMDetail.RateFC = Indent.IndentDetailArray[i].Rate;
                                        TheMMDetail.TransactionCurrency = GenericLazyLoadingFrameDAL.Get<Currency>(Indent.PartyBranch.PartyBranchParty.Currency.Id, LoginDTO);
                                        queryString = @"select  ConversionRate as ConversionRate
                 from Exchange exchange 
                 where  exchange.BaseCurrency.Id=(select Currency.Id as CurrencyId from OrganizationUnit org where org.Id=:ouid)
                 and exchange.Currency.Id=:currencyid 
                 order by exchange.ExchangeDate desc
";
                                        queryString = queryString.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                                        queryString = queryString.Replace(":currencyid", Indent.PartyBranch.PartyBranchParty.Currency.Id.ToString());
                                        Exchange_list = new List<Exchange>();
                                        Exchange_list = GenericLazyLoadingFrameDAL.GetDistinctFieldsFromEachTableQuery<Exchange>(queryString, 1, LoginDTO);
                                        if ((Exchange_list.Count) > 0)
                                            TheMMDetail.TransactionCurrencyConversion = Exchange_list[0].ConversionRate;
                                        else
                                            TheMMDetail.TransactionCurrencyConversion = 0;
                                        TheMMDetail.Rate = Indent.IndentDetailArray[i].Rate;
                                        TheMMDetail.DiscountPercentage = 0;
                                        TheMMDetail.DiscountAmount = 0;
                                        TheMMDetail.ItemBasicCost = Indent.IndentDetailArray[i].Rate;
                                        TheMMDetail.Remarks = Indent.IndentDetailArray[i].Remarks;
                                        TheMMDetail.Account = GenericLazyLoadingFrameDAL.Get<Account>(-1, LoginDTO);
                                        // Material lines carry their own loading-slip constant,
                                        // distinct from the one on nesting, detail and lot lines.
                                        TheMMDetail.LoadingSlipId = -1899997494;
                                        TheMMDetail.RequiredDeliveryDate = Indent.ExpectedFirstDeliveryDate;
                                        TheMMDetail.PlanDeliveryDate = Indent.ExpectedCompletionDate;
                                        TheMMDetail.RoutingId = Indent.IndentDetailArray[i].Routing.Id;
                                        TheMMDetail.DetailChargesId = -1;
                                        // These two temporary ids are plugged into the second-pass
                                        // query as the allotted allocation and the indent
                                        // material.
                                        TheMMDetail.TempAllocationId = TheAllocationNewDTOArray[j].AllocationId;
                                        TheMMDetail.TempIndentMaterialId = Indent.IndentDetailArray[i].IndentMaterialArray[k].Id;
                                        // The allocation list is scanned again here, and the line
                                        // is added only for the allocation it was built from, so
                                        // each allocation on a material gives one line.
                                        for (int ai = 0; ai < TheAllocationNewDTOArray.Count; ai++)
                                        {
                                            if (Indent.IndentDetailArray[i].IndentMaterialArray[k].Id == TheAllocationNewDTOArray[ai].AllocationObjectId && ai == j)
                                            {
                                                // The single process entry is built the same way as
                                                // on the other lines, and only when the indent's
                                                // process is not -1.
                                                if (Indent.Process.Id != -1)
                                                {
                                                    List<MMDetailProcess> theMMDetailProcessArray = new List<MMDetailProcess>();

                                                    MMDetailProcess theMMDetailProcess = new MMDetailProcess();

                                                    theMMDetailProcess.Process = Indent.Process;
                                                    theMMDetailProcess.Rate = Indent.IndentDetailArray[i].Rate;
                                                    theMMDetailProcess.ProcessMode = 1;
                                                    theMMDetailProcess.IsProcessType = 2;

                                                    theMMDetailProcess.ProcessType = new ProcessType();

                                                    theMMDetailProcess.ProcessType.Id = -1;
                                                    theMMDetailProcess.ProcessType.Code = "NONE";
                                                    theMMDetailProcess.ProcessType.Name = "NONE";

                                                    theMMDetailProcessArray.Add(theMMDetailProcess);

                                                    TheMMDetail.MMDetailProcessArray = theMMDetailProcessArray;

                                                }


                                                // With no previous-indent rows every material line
                                                // is kept. Otherwise the line is kept only when its
                                                // item and SKU are absent from that list.
                                                if (TheIndentMaterialDTOArray.Count == 0)
                                                {
                                                    TheMMDetailArray.Add(TheMMDetail);
                                                }
                                                else
                                                {
                                                    // The key is the item id text followed by the SKU id
                                                    // text. Item 12 with SKU 3 gives "123".
                                                    List<IndentMaterialDTO> MatList = TheIndentMaterialDTOArray.FindAll(DTO => (DTO.ItemId.ToString() + DTO.SKUId.ToString() == TheMMDetail.Item.Id.ToString() + TheMMDetail.SKU.Id.ToString()));
                                                    if (MatList.Count == 0)
                                                    {
                                                        TheMMDetailArray.Add(TheMMDetail);
                                                    }
                                                }

                                            }
                                        }
                                        // The serial advances for every matching pair, even when
                                        // the line was left out.
                                        sl++;

                                    }
                                }
                            }
                        }


                        // The total adds the planned quantity of every kept detail, whether or not
                        // it produced lines. Details planned at 40 and 60 give 100.
                        totalquantity = totalquantity + Indent.IndentDetailArray[i].PlannedQuantity;

                    }

                    TheMMHead.TotalQuantity = totalquantity;

                    // Replaced at the end of the branch by the filtered line list.
                    TheMMHead.MMDetailArray = new List<MMDetail>();

                    IList<ProductionPreviousProcessDTO> ProduictionPreviousProcessDTOArray1 = new List<ProductionPreviousProcessDTO>();

                    // Reads the work-in-progress row of this indent. The previous produced
                    // quantity is the smaller of planned minus produced and available-to-work:
                    // planned 100, produced 30 and available 50 give 50, while produced 80 gives
                    // 20. The current produced quantity sums received, rejected, rework and
                    // produced, each counted as 0 when null.
                    CommandText = @"select 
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

                    // Again the OU is the login's working OU, and the indent id is written into
                    // the text as digits.
                    CommandText = CommandText.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                        CommandText = CommandText.Replace(":indentid", Id.ToString()??"");
                        ProduictionPreviousProcessDTOArray1 = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<ProductionPreviousProcessDTO>(CommandText, LoginDTO);

                        // Sums transaction quantities from MM documents whose allocation is this
                        // indent's generated allocation, with matching item and SKU, for the
                        // login's OU. Rows of the two classes named inside the CASE count as
                        // positive and other classes as negative. The SUM has no GROUP BY and is
                        // wrapped in ISNULL, so the query always returns one row, with 0 when
                        // nothing matches.
                        CommandText = @"select 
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
  and e.ouid=:ouid ";
                        CommandText = CommandText.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                        CommandText = CommandText.Replace(":indentid", Id.ToString() ?? "");
                        // Turns the reference-number join into an SQL comment, so the issued sum
                        // is no longer limited to documents whose reference number equals the
                        // indent number.
                        CommandText = CommandText.Replace("and a.INDENTNUMBER=e.REFERENCENUMBER", "--and a.INDENTNUMBER=e.REFERENCENUMBER");
                        // Widens the class filter to three ids. The added id is the second one
                        // that the CASE counts as positive.
                        CommandText = CommandText.Replace("-1799999917,-1799999916", "-1799999917,-1799999916,-1399999945");


                        IList<ProductionPreviousProcessDTO> ProduictionPreviousProcessDTOArray2 = new List<ProductionPreviousProcessDTO>();
                    ProduictionPreviousProcessDTOArray2 = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<ProductionPreviousProcessDTO>(CommandText, LoginDTO);

                    // For a 'PP' indent, the current produced quantity on the first row is
                    // overwritten with the previous produced quantity.
                    if (ProduictionPreviousProcessDTOArray1.Count > 0)
                    {
                        if (ProduictionPreviousProcessDTOArray1[0].Process == "PP")
                        {
                            ProduictionPreviousProcessDTOArray1[0].CurrentProducedQuantity = ProduictionPreviousProcessDTOArray1[0].PreviousProducedQuantity;
                        }
                    }

                    // Records the last fallback quantity taken from the previous stage. A non-zero
                    // value switches on the second pass over the material lines below.
                    double PreviousProducedQuantity_for_child_material = 0;
                    // Recompute pass: each line's stock is refreshed, its balance is fixed, and
                    // its quantities are rebuilt from the previous stage or from the issued
                    // totals.
                    for (int i = 0; i < TheMMDetailArray.Count; i++)
                    {
                        StockPositionDTO stockPositionDTO = new StockPositionDTO();
                        stockPositionDTO.ItemId = TheMMDetailArray[i].Item.Id;
                        stockPositionDTO.StoreId = StoreId;
                        // This lookup uses the login's working OU, whereas the lookups made while
                        // building the lines used the indent's OU.
                        stockPositionDTO.OUId = LoginDTO.WorkOUId;
                        stockPositionDTO.SKUId = TheMMDetailArray[i].SKU.Id;
                        stockPositionDTO.OBjectHeaderTypeId = (int)ObjectEntityEnum.ObjectType.Indent;
                        stockPositionDTO.OBjectHeaderId = Indent.Id;
                        stockPositionDTO.AllotedAllocationId = -1;

                        IStockPositionDAL iStockPositionDAL = new StockPositionDAL();
                        List<StockPositionDTO> theStockPositionDTOArray = new List<StockPositionDTO>();

                        theStockPositionDTOArray = iStockPositionDAL.GetStockPosition(stockPositionDTO, LoginDTO);
                        if (theStockPositionDTOArray.Count != 0)
                        {
                            TheMMDetailArray[i].ItemPostedQuantity = theStockPositionDTOArray[0].StockPositionQuantity;
                            TheMMDetailArray[i].StockPositionTotalQuantity = theStockPositionDTOArray[0].StockPositionTotalQuantity;
                            TheMMDetailArray[i].StockPositionReservedQuantity = theStockPositionDTOArray[0].StockPositionReservedQuantity;
                            TheMMDetailArray[i].StockPositionReservedFor = theStockPositionDTOArray[0].StockPositionReservedFor;
                            TheMMDetailArray[i].StockPositionReservedOthers = theStockPositionDTOArray[0].StockPositionReservedOthers;
                            TheMMDetailArray[i].StockPositionOpenQuantity = theStockPositionDTOArray[0].StockPositionOpenQuantity;
                            TheMMDetailArray[i].StockPositionAvailableQuantity = theStockPositionDTOArray[0].StockPositionAvailableQuantity;
                        }
                        // The balance is taken before any recompute, so it keeps the quantity the
                        // line was built with.
                        TheMMDetailArray[i].BalanceQuantity = TheMMDetailArray[i].TransactionActualQuantity;

                        if (ProduictionPreviousProcessDTOArray1.Count > 0)
                        {
                            if (ProduictionPreviousProcessDTOArray1[0].Process == "PP")
                            {

                                // A produced line on a 'PP' indent whose previous stage produced
                                // something takes its quantity from the pending allocation
                                // recorded on the line.
                                if (ProduictionPreviousProcessDTOArray1[0].PreviousProducedQuantity != 0 &&  TheMMDetailArray[i].StockPostType == 2) 
                                {
                                    // Sets the maximum issue to available-to-work and the
                                    // already-issued amount to PENDINGQUANTITY minus itself, which
                                    // is always 0. The line quantity is therefore AVAILABLETOWORK,
                                    // and only the first returned row is used.
                                    CommandText = @"SELECT a.QUANTITY as TotalQuantity,
                    a.PENDINGQUANTITY as PendingQuantity,
            -- (b.PRODUCED + b.AVAILABLETOWORK +b.MMSENT )   TotalAvailabletoWork,
                   -- (b.PRODUCED + b.AVAILABLETOWORK )   TotalAvailabletoWork,
                   (  b.AVAILABLETOWORK )   TotalAvailabletoWork,
  -- PRODUCED SHOULD NOT BE CONSIDERED DONE BY ALEX ON 13 APR 2024 
		            -- MMSENT SHOULD NOT BE CONSIDERED DONE BY ALEX ON 03 AUG 2023 


                    -- (b.PRODUCED + b.AVAILABLETOWORK+b.MMSENT+isnull(rej.REJECTEDQUANTITY,0) ) *1  MaxIssueForCurrentStage,
		            --Changed by Alex on 11th Oct 2021 for Avoiding To load negligable difference in BRAVEREN
                  --  (b.PRODUCED + b.AVAILABLETOWORK+isnull(0,0) ) *1  MaxIssueForCurrentStage,
                    (0+ b.AVAILABLETOWORK+isnull(0,0) ) *1  MaxIssueForCurrentStage,  -- MMSENT SHOULD NOT BE CONSIDERED DONE BY ALEX ON 03 AUG 2023 
		            --Changed by Alex on  25 July 2023 Since Rej Qty should not be Used



                    (a.PENDINGQUANTITY - a.PENDINGQUANTITY )                         AS AlreadyIssueForCurrentStage
		            --Changed by Alex on  26 July 2023 Since AlreadyIssueForCurrentStage should be 0 Issue based on AVAILABLETOWORK
            FROM TPENDINGALLOCATION a,
            TPOSTEDINDENTDETAIL b
            outer apply(Select sum(rejqty.REJECTEDQUANTITY) as REJECTEDQUANTITY from TPOSTEDINDENTDETAIL rejqty where rejqty.COMBINEINDENTID= b.COMBINEINDENTID and rejqty.ROUTINGDETAILSLNO<b.ROUTINGDETAILSLNO)rej

            WHERE  a.ALLOTEDALLOCATIONID = :allotedallocationid
            AND b.INDENTID = :indentid
";

                                    // TempAllocationId is set only on detail and material lines.
                                    // Other lines go in with whatever value the property holds by
                                    // default.
                                    CommandText = CommandText.Replace(":allotedallocationid", TheMMDetailArray[i].TempAllocationId.ToString());
                                    CommandText = CommandText.Replace(":indentid", Id.ToString());

                                    IList<IndnetAllocationPendingDTO> theIndnetAllocationPendingDTOArray = new List<IndnetAllocationPendingDTO>();


                                    theIndnetAllocationPendingDTOArray = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<IndnetAllocationPendingDTO>(CommandText, LoginDTO);

                                    if (theIndnetAllocationPendingDTOArray.Count > 0)
                                    {
                                        // The stock unit's NoOfDecimals sets the rounding.
                                        // Math.Round accepts only 0 to 15 digits and rounds
                                        // midpoints to even, so 0.125 at 2 decimals gives 0.12.
                                        var defaultNoOfDecimals = Convert.ToInt32(TheMMDetailArray[i].Item.StockUOM.NoOfDecimals);
                                        TheMMDetailArray[i].TransactionActualQuantity = Math.Round(Convert.ToDouble(theIndnetAllocationPendingDTOArray[0].MaxIssueForCurrentStage - theIndnetAllocationPendingDTOArray[0].AlreadyIssueForCurrentStage), defaultNoOfDecimals);
                                        TheMMDetailArray[i].TransactionQuantity = TheMMDetailArray[i].TransactionActualQuantity;
                                        TheMMDetailArray[i].GoodQuantity = TheMMDetailArray[i].TransactionActualQuantity;
                                        TheMMDetailArray[i].ActualQuantity = TheMMDetailArray[i].TransactionActualQuantity;

                                    }
                                    else
                                    {
                                        // With no pending-allocation row, the line takes the
                                        // previous stage's produced quantity. That value is also
                                        // remembered for the child-material pass.
                                        TheMMDetailArray[i].TransactionActualQuantity = Convert.ToDouble(ProduictionPreviousProcessDTOArray1[0].PreviousProducedQuantity);

                                        PreviousProducedQuantity_for_child_material = TheMMDetailArray[i].TransactionActualQuantity;

                                        TheMMDetailArray[i].TransactionQuantity = Convert.ToDouble(ProduictionPreviousProcessDTOArray1[0].PreviousProducedQuantity);
                                        TheMMDetailArray[i].GoodQuantity = Convert.ToDouble(ProduictionPreviousProcessDTOArray1[0].PreviousProducedQuantity);
                                        TheMMDetailArray[i].ActualQuantity = Convert.ToDouble(ProduictionPreviousProcessDTOArray1[0].PreviousProducedQuantity);

                                    }
                                }
                                else if (ProduictionPreviousProcessDTOArray1[0].PreviousProducedQuantity != 0 && TheMMDetailArray[i].StockPostType == 1)
                                {
                                    CommandText = @"SELECT a.QUANTITY as TotalQuantity,
                   a.PENDINGQUANTITY as PendingQuantity,
                  -- ( b.PRODUCED + b.AVAILABLETOWORK +b.MMSENT )   TotalAvailabletoWork,
                 ( b.AVAILABLETOWORK  )   TotalAvailabletoWork, 

                  --( b.PRODUCED + b.AVAILABLETOWORK+b.MMSENT+isnull(rej.REJECTEDQUANTITY,0) ) *(mat.FINALQUANTITY/DTL.PLANNEDQUANTITY)  MaxIssueForCurrentStage,//Changed by Alex on 11th Oct 2021 for Avoiding To load negligable difference in BRAVEREN
                  (b.AVAILABLETOWORK+isnull(0,0) ) *(mat.FINALQUANTITY/DTL.PLANNEDQUANTITY)  MaxIssueForCurrentStage,
                  -- a.PENDINGQUANTITY as  MaxIssueForCurrentStage,
	              --Changed by Alex on  25 July 2023 Since Rej Qty should not be Used



                   ( a.PENDINGQUANTITY - a.PENDINGQUANTITY )                         AS AlreadyIssueForCurrentStage
	               --Changed by Alex on  26 July 2023 Since AlreadyIssueForCurrentStage should be 0 Issue based on AVAILABLETOWORK 
            FROM   TPENDINGALLOCATION a,
            TPOSTEDINDENTDETAIL b
            outer apply(Select sum(rejqty.REJECTEDQUANTITY) as REJECTEDQUANTITY  from TPOSTEDINDENTDETAIL rejqty where rejqty.COMBINEINDENTID=b.COMBINEINDENTID and rejqty.ROUTINGDETAILSLNO<b.ROUTINGDETAILSLNO)rej,TINDENTMATERIAL MAT,TINDENTDETAIL DTL

            WHERE  a.ALLOTEDALLOCATIONID = :allotedallocationid AND B.INDENTDETAILID=MAT.INDENTDETAILID AND  B.INDENTDETAILID=DTL.INDENTDETAILID AND MAT.INDENTMATERIALID=:indentmaterialid
            AND b.INDENTID = :indentid
";

                                    CommandText = CommandText.Replace(":allotedallocationid", TheMMDetailArray[i].TempAllocationId.ToString());
                                    // The line id is used as the indent material id. For material
                                    // lines this is the material id, and for lot lines it is 0.
                                    CommandText = CommandText.Replace(":indentmaterialid", TheMMDetailArray[i].Id.ToString());
                                    CommandText = CommandText.Replace(":indentid", Id.ToString());

                                    IList<IndnetAllocationPendingDTO> theIndnetAllocationPendingDTOArray = new List<IndnetAllocationPendingDTO>();


                                    theIndnetAllocationPendingDTOArray = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<IndnetAllocationPendingDTO>(CommandText, LoginDTO);

                                    if (theIndnetAllocationPendingDTOArray.Count > 0)
                                    {
                                        var defaultNoOfDecimals = Convert.ToInt32(TheMMDetailArray[i].Item.StockUOM.NoOfDecimals);
                                        TheMMDetailArray[i].TransactionActualQuantity = Math.Round(Convert.ToDouble(theIndnetAllocationPendingDTOArray[0].MaxIssueForCurrentStage - theIndnetAllocationPendingDTOArray[0].AlreadyIssueForCurrentStage), defaultNoOfDecimals);
                                        TheMMDetailArray[i].TransactionQuantity = TheMMDetailArray[i].TransactionActualQuantity;
                                        TheMMDetailArray[i].GoodQuantity = TheMMDetailArray[i].TransactionActualQuantity;
                                        TheMMDetailArray[i].ActualQuantity = TheMMDetailArray[i].TransactionActualQuantity;
                                    }
                                    else
                                    {
                                        // With no row, the material line also falls back to the
                                        // previous produced quantity and updates the remembered
                                        // child quantity.
                                        TheMMDetailArray[i].TransactionActualQuantity = Convert.ToDouble(ProduictionPreviousProcessDTOArray1[0].PreviousProducedQuantity);
                                        PreviousProducedQuantity_for_child_material = TheMMDetailArray[i].TransactionActualQuantity;
                                        TheMMDetailArray[i].TransactionQuantity = Convert.ToDouble(ProduictionPreviousProcessDTOArray1[0].PreviousProducedQuantity);
                                        TheMMDetailArray[i].GoodQuantity = Convert.ToDouble(ProduictionPreviousProcessDTOArray1[0].PreviousProducedQuantity);
                                        TheMMDetailArray[i].ActualQuantity = Convert.ToDouble(ProduictionPreviousProcessDTOArray1[0].PreviousProducedQuantity);
                                    }
                                }
                                else if (ProduictionPreviousProcessDTOArray1[0].PreviousProducedQuantity == 0)
                                {
                                    if(ISValidationCheck)
                                    {
                                        throw new MethodNotAllowedException("Previous Process not completed");
                                    }
                                     
                                }

                                // After the stage quantity is set, issue-type lines with a pack
                                // quantity are multiplied by it and rounded. For example, 20 × 2.5
                                // gives 50.
                                if (TheMMDetailArray[i].PackQuantity != 0)
                                {
                                    var defaultNoOfDecimals = Convert.ToInt32(TheMMDetailArray[i].Item.StockUOM.NoOfDecimals);

                                    if (TheMMDetailArray[i].StockPostType == (byte)StockPostEnum.StockPostingType.ISSUE)
                                    {
                                        TheMMDetailArray[i].TransactionActualQuantity = Math.Round(TheMMDetailArray[i].TransactionActualQuantity * TheMMDetailArray[i].PackQuantity, defaultNoOfDecimals);
                                        TheMMDetailArray[i].TransactionQuantity = Math.Round(TheMMDetailArray[i].TransactionQuantity * TheMMDetailArray[i].PackQuantity, defaultNoOfDecimals);
                                        TheMMDetailArray[i].GoodQuantity = Math.Round(TheMMDetailArray[i].GoodQuantity * TheMMDetailArray[i].PackQuantity, defaultNoOfDecimals);
                                        TheMMDetailArray[i].ActualQuantity = Math.Round(TheMMDetailArray[i].ActualQuantity * TheMMDetailArray[i].PackQuantity, defaultNoOfDecimals);
                                    }



                                }

                            }
                            else {
                                // Without a previous stage, a produced line becomes its good
                                // quantity plus the current produced quantity minus what was
                                // already issued. Good 100, produced 20 and issued 30 give 90.
                                if (TheMMDetailArray[i].StockPostType == 2)
                                {
                                    TheMMDetailArray[i].TransactionActualQuantity = TheMMDetailArray[i].GoodQuantity + Convert.ToDouble(ProduictionPreviousProcessDTOArray1[0].CurrentProducedQuantity)- Convert.ToDouble(ProduictionPreviousProcessDTOArray2[0].CurrentIssuedQuantity);
                                    // A result of zero or less throws, whatever ISValidationCheck
                                    // is set to.
                                    if(TheMMDetailArray[i].TransactionActualQuantity<=0)
                                    {
                                        throw new MethodNotAllowedException("There is no pending quantity found for issue....");
                                    }
                                    TheMMDetailArray[i].TransactionQuantity = TheMMDetailArray[i].GoodQuantity + Convert.ToDouble(ProduictionPreviousProcessDTOArray1[0].CurrentProducedQuantity) - Convert.ToDouble(ProduictionPreviousProcessDTOArray2[0].CurrentIssuedQuantity);
                                    // GoodQuantity is overwritten here, and the actual quantity
                                    // then takes that same new value.
                                    TheMMDetailArray[i].GoodQuantity = TheMMDetailArray[i].GoodQuantity + Convert.ToDouble(ProduictionPreviousProcessDTOArray1[0].CurrentProducedQuantity) - Convert.ToDouble(ProduictionPreviousProcessDTOArray2[0].CurrentIssuedQuantity);
                                    TheMMDetailArray[i].ActualQuantity = TheMMDetailArray[i].GoodQuantity;
                                    // Here a produced line with a pack quantity is multiplied too,
                                    // without the issue-type check applied in the 'PP' branch.
                                    if (TheMMDetailArray[i].PackQuantity != 0)
                                    {
                                        var defaultNoOfDecimals = Convert.ToInt32(TheMMDetailArray[i].Item.StockUOM.NoOfDecimals);

                                        TheMMDetailArray[i].TransactionActualQuantity = Math.Round(TheMMDetailArray[i].TransactionActualQuantity * TheMMDetailArray[i].PackQuantity, defaultNoOfDecimals);
                                        TheMMDetailArray[i].TransactionQuantity = Math.Round(TheMMDetailArray[i].TransactionQuantity * TheMMDetailArray[i].PackQuantity, defaultNoOfDecimals);
                                        TheMMDetailArray[i].GoodQuantity = Math.Round(TheMMDetailArray[i].GoodQuantity * TheMMDetailArray[i].PackQuantity, defaultNoOfDecimals);
                                        TheMMDetailArray[i].ActualQuantity = Math.Round(TheMMDetailArray[i].ActualQuantity * TheMMDetailArray[i].PackQuantity, defaultNoOfDecimals);
                                         
                                    }

                                }
                            }
                        }


                    }

                    // Second pass: it runs only when some line fell back to the previous stage's
                    // quantity. It recomputes every type-1 line with a pack quantity, overwriting
                    // what the first pass gave them.
                    if (ProduictionPreviousProcessDTOArray1.Count > 0 && PreviousProducedQuantity_for_child_material != 0)
                    {
                        if (ProduictionPreviousProcessDTOArray1[0].Process == "PP")
                        {
                            for (int i = 0; i < TheMMDetailArray.Count; i++)
                            {
                                if (TheMMDetailArray[i].StockPostType == 1 && TheMMDetailArray[i].PackQuantity != 0)
                                {
                                    // The maximum issue is produced plus available plus sent plus
                                    // rejections from earlier routing steps, scaled by required
                                    // over planned. For example, 40 × 300 / 100 = 120. The amount
                                    // already issued is QUANTITY minus PENDINGQUANTITY, for
                                    // example 150 − 110 = 40, which leaves 80 to issue.
                                    CommandText = @"SELECT a.QUANTITY as TotalQuantity,
                       a.PENDINGQUANTITY as PendingQuantity,
                       ( b.PRODUCED + b.AVAILABLETOWORK +b.MMSENT )   TotalAvailabletoWork,
                       c.MATERIALREQUIREDPER as MaterialRequiredPer,
                      -- ( b.PRODUCED + b.AVAILABLETOWORK+b.MMSENT+isnull(rej.REJECTEDQUANTITY,0) ) * c.MATERIALREQUIREDPER MaxIssueForCurrentStage,
                       ( b.PRODUCED + b.AVAILABLETOWORK+b.MMSENT+isnull(rej.REJECTEDQUANTITY,0) ) *  (c.REQUIREDQUANTITY/b.PLANNED)  MaxIssueForCurrentStage,--Changed by Alex on 11th Oct 2021 for Avoiding To load negligable difference in BRAVEREN
       

                               ( a.QUANTITY - a.PENDINGQUANTITY )                         AS AlreadyIssueForCurrentStage              
                        FROM   TPENDINGALLOCATION a,
                               TPOSTEDINDENTDETAIL b
                               outer apply(Select sum(rejqty.REJECTEDQUANTITY) as REJECTEDQUANTITY  from TPOSTEDINDENTDETAIL rejqty where rejqty.COMBINEINDENTID=b.COMBINEINDENTID and rejqty.ROUTINGDETAILSLNO<b.ROUTINGDETAILSLNO)rej,
                              TINDENTMATERIAL c
                        WHERE  a.ALLOTEDALLOCATIONID = :allotedallocationid
                               AND b.INDENTID = :indentid
                               AND c.INDENTMATERIALID = :indentmaterialid ";
                                    CommandText = CommandText.Replace(":allotedallocationid", TheMMDetailArray[i].TempAllocationId.ToString());
                                    CommandText = CommandText.Replace(":indentid", Id.ToString());
                                    // The temporary material id is used here, not the line id that
                                    // the first pass used.
                                    CommandText = CommandText.Replace(":indentmaterialid", TheMMDetailArray[i].TempIndentMaterialId.ToString());

                                    IList<IndnetAllocationPendingDTO> theIndnetAllocationPendingDTOArray = new List<IndnetAllocationPendingDTO>();

                                    theIndnetAllocationPendingDTOArray = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<IndnetAllocationPendingDTO>(CommandText, LoginDTO);

                                    if (theIndnetAllocationPendingDTOArray.Count > 0)
                                    {
                                        var defaultNoOfDecimals = Convert.ToInt32(TheMMDetailArray[i].Item.StockUOM.NoOfDecimals);
                                        TheMMDetailArray[i].TransactionActualQuantity = Math.Round(Convert.ToDouble(theIndnetAllocationPendingDTOArray[0].MaxIssueForCurrentStage - theIndnetAllocationPendingDTOArray[0].AlreadyIssueForCurrentStage), defaultNoOfDecimals);
                                        TheMMDetailArray[i].TransactionQuantity = TheMMDetailArray[i].TransactionActualQuantity;
                                        TheMMDetailArray[i].GoodQuantity = TheMMDetailArray[i].TransactionActualQuantity;
                                        TheMMDetailArray[i].ActualQuantity = TheMMDetailArray[i].TransactionActualQuantity;
                                    }
                                    else
                                    {
                                        var defaultNoOfDecimals = Convert.ToInt32(TheMMDetailArray[i].Item.StockUOM.NoOfDecimals);

                                        // With no row, the remembered quantity is multiplied by
                                        // the pack quantity: 50 × 0.25 gives 12.5.
                                        TheMMDetailArray[i].TransactionActualQuantity = Math.Round(PreviousProducedQuantity_for_child_material * TheMMDetailArray[i].PackQuantity, defaultNoOfDecimals);
                                        TheMMDetailArray[i].TransactionQuantity = TheMMDetailArray[i].TransactionActualQuantity;
                                        TheMMDetailArray[i].GoodQuantity = TheMMDetailArray[i].TransactionActualQuantity;
                                        TheMMDetailArray[i].ActualQuantity = TheMMDetailArray[i].TransactionActualQuantity;
                                    }
                                }
                            }
                        }
                    }
                    // Produced lines (type 2) are always kept. Material and lot lines (type 1) are
                    // kept only when their transaction quantity is not zero, and any line of
                    // another type is dropped.
                    TheMMDetailArray = TheMMDetailArray.FindAll(dtl =>(dtl.StockPostType==2|| (dtl.StockPostType == 1 && dtl.TransactionActualQuantity != 0)));

                    TheMMHead.MMDetailArray = TheMMDetailArray;

                }
                else if (EntityCode.ToLower() == "jobcard")
                {
                    // Job card path: the card is loaded by the same id, and its details, materials
                    // and processes drive the lines.
                    JobCard TheJobCard = GenericLazyLoadingFrameDAL.Get<JobCard>(Id, LoginDTO);

                    // A card that cannot be loaded raises a not-found error with its own message
                    // code.
                    if (TheJobCard == null)
                    {
                        throw new NotFoundException(ExceptionMessages.UNIB0066);
                    }


                    TheMMHead.Id = TheJobCard.Id;
                    TheMMHead.Date = TheJobCard.JobCardDate;
                    TheMMHead.Number = TheJobCard.JobCardNumber;
                    TheMMHead.ReferenceNumber = TheJobCard.ReferenceNumber;
                    TheMMHead.ReferenceDate = TheJobCard.ReferenceDate;
                    TheMMHead.BizTransactionType = TheJobCard.BizTransactionType;
                    TheMMHead.OU = TheJobCard.OU;
                    // Job cards carry no period, so the period id is -1. Party, branch and contact
                    // are all the -1 records.
                    TheMMHead.PeriodId = -1;
                    TheMMHead.Party = GenericLazyLoadingFrameDAL.Get<Party>(-1, LoginDTO);
                    TheMMHead.PartyBranch = GenericLazyLoadingFrameDAL.Get<PartyBranch>(-1, LoginDTO);
                    TheMMHead.PartyContact = GenericLazyLoadingFrameDAL.Get<Contact>(-1, LoginDTO);
                    TheMMHead.PartyReferenceNumber = TheJobCard.ReferenceNumber;
                    TheMMHead.PartyReferenceDate = TheJobCard.ReferenceDate;
                    TheMMHead.PartyAgent = TheMMHead.Party;
                    TheMMHead.SubLedgerLink = TheMMHead.Party;
                    TheMMHead.BillToAddress = GenericLazyLoadingFrameDAL.Get<Address>(-1, LoginDTO);
                    TheMMHead.ShipToAddress = TheMMHead.BillToAddress;
                    // Stores come from the card: the card's store serves as both store and
                    // from-store, and its to-store as the to-store.
                    TheMMHead.Store = TheJobCard.Store;
                    TheMMHead.FromStore = TheMMHead.Store;
                    TheMMHead.ToStore = TheJobCard.ToStore;
                    TheMMHead.Department = GenericLazyLoadingFrameDAL.Get<Department>(-1, LoginDTO);
                    TheMMHead.Allocation = GenericLazyLoadingFrameDAL.Get<MAllocation>(-1, LoginDTO);
                    TheMMHead.Currency = GenericLazyLoadingFrameDAL.Get<Currency>(-1, LoginDTO);
                    TheMMHead.PaymentTerm = GenericLazyLoadingFrameDAL.Get<PaymentTerm>(-1, LoginDTO);
                    TheMMHead.PaymentTermsRemarks = TheJobCard.Remarks;
                    TheMMHead.Remarks = TheJobCard.Remarks;
                    TheMMHead.Incharge = GenericLazyLoadingFrameDAL.Get<Employee>(-1, LoginDTO);
                    TheMMHead.SpecialInstruction = TheJobCard.Remarks;
                    TheMMHead.TaxTransactionType = GenericLazyLoadingFrameDAL.Get<TransactionType>(-1, LoginDTO);
                    TheMMHead.DutyTransactionType = GenericLazyLoadingFrameDAL.Get<TransactionType>(-1, LoginDTO);
                    TheMMHead.Transporter = GenericLazyLoadingFrameDAL.Get<Party>(-1, LoginDTO);
                    TheMMHead.Vehicle = GenericLazyLoadingFrameDAL.Get<Vehicle>(-1, LoginDTO);
                    TheMMHead.Driver = GenericLazyLoadingFrameDAL.Get<Driver>(-1, LoginDTO);
                    TheMMHead.LRNumber = "";
                    TheMMHead.LRDate = DateTime.Now;
                    TheMMHead.TripId = -1;
                    TheMMHead.CounterSessionId = -1;
                    TheMMHead.DeliveryTerms = "";
                    TheMMHead.DeliveryInstructions = "";
                    TheMMHead.Country = GenericLazyLoadingFrameDAL.Get<Country>(-1, LoginDTO);
                    TheMMHead.FromPort = GenericLazyLoadingFrameDAL.Get<Port>(-1, LoginDTO);
                    TheMMHead.ToPort = TheMMHead.FromPort;
                    TheMMHead.Merchandiser = GenericLazyLoadingFrameDAL.Get<User>(-1, LoginDTO);
                    TheMMHead.ParameterSet = GenericLazyLoadingFrameDAL.Get<ParameterSet>(-1, LoginDTO);
                    TheMMHead.Season = "";
                    TheMMHead.DocumentChargesId = -1;
                    TheMMHead.Voucher = GenericLazyLoadingFrameDAL.Get<Voucher>(-1, LoginDTO);


                    // Builds one process entry per card process, numbered from 1. The entries are
                    // later attached to the first line only.
                    MMDetailProcess theMMDetailProcess = new MMDetailProcess();

                    List<MMDetailProcess> theMMDetailProcessArray = new List<MMDetailProcess>();

                    for (int i = 0; i < TheJobCard.JobCardProcessArray.Count; i++)
                    {
                        theMMDetailProcess = new MMDetailProcess();

                        theMMDetailProcess.Id = TheJobCard.JobCardProcessArray[i].Id;
                        theMMDetailProcess.SlNo = Convert.ToInt16(i + 1);

                        theMMDetailProcess.Process = TheJobCard.JobCardProcessArray[i].Process;

                        theMMDetailProcess.ProcessType = TheJobCard.JobCardProcessArray[i].ProcessType;

                        // The entry's type flag is the card process type plus one, so type 0
                        // becomes 1 and type 1 becomes 2.
                        theMMDetailProcess.IsProcessType = Convert.ToByte(TheJobCard.JobCardProcessArray[i].Type + 1);

                        theMMDetailProcessArray.Add(theMMDetailProcess);

                    }

                    // The filter fixes nature 0 and pins the class, the transaction type, the job
                    // card header type and the card id on both the object and the allotted side of
                    // the allocation.
                    CriteriaDTO Criteria = new CriteriaDTO();
                    List<AllocationDTO> TheAllocationArray = new List<AllocationDTO>();
                    List<AttributesCriteriaDTO> AttributesCriteriaDTOArray1 = new List<AttributesCriteriaDTO>();
                    List<SectionCriteriaDTO> SectionCriteriaDTOArray1 = new List<SectionCriteriaDTO>();

                    AttributesCriteriaDTO AttributesCriteriaDTOObj1 = new AttributesCriteriaDTO();
                    SectionCriteriaDTO SectionCriteriaDTOObj1 = new SectionCriteriaDTO();

                    AttributesCriteriaDTOObj1 = new AttributesCriteriaDTO();
                    AttributesCriteriaDTOObj1.FieldName = "Nature";
                    AttributesCriteriaDTOObj1.OperationType = CriteriaDTO.OperationType.EqualTo;
                    AttributesCriteriaDTOObj1.FieldValue = 0;
                    AttributesCriteriaDTOObj1.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    AttributesCriteriaDTOArray1.Add(AttributesCriteriaDTOObj1);

                    AttributesCriteriaDTOObj1 = new AttributesCriteriaDTO();
                    AttributesCriteriaDTOObj1.FieldName = "BizTransactionClassId";
                    AttributesCriteriaDTOObj1.OperationType = CriteriaDTO.OperationType.EqualTo;
                    AttributesCriteriaDTOObj1.FieldValue = TheJobCard.BizTransactionType.BIZTransactionTypeClassId;
                    AttributesCriteriaDTOObj1.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    AttributesCriteriaDTOArray1.Add(AttributesCriteriaDTOObj1);


                    AttributesCriteriaDTOObj1 = new AttributesCriteriaDTO();
                    AttributesCriteriaDTOObj1.FieldName = "AllotedBizTransactionClassId";
                    AttributesCriteriaDTOObj1.OperationType = CriteriaDTO.OperationType.EqualTo;
                    AttributesCriteriaDTOObj1.FieldValue = TheJobCard.BizTransactionType.BIZTransactionTypeClassId;
                    AttributesCriteriaDTOObj1.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    AttributesCriteriaDTOArray1.Add(AttributesCriteriaDTOObj1);

                    AttributesCriteriaDTOObj1 = new AttributesCriteriaDTO();
                    AttributesCriteriaDTOObj1.FieldName = "BizTransactionTypeId";
                    AttributesCriteriaDTOObj1.OperationType = CriteriaDTO.OperationType.EqualTo;
                    AttributesCriteriaDTOObj1.FieldValue = TheJobCard.BizTransactionType.Id;
                    AttributesCriteriaDTOObj1.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    AttributesCriteriaDTOArray1.Add(AttributesCriteriaDTOObj1);

                    AttributesCriteriaDTOObj1 = new AttributesCriteriaDTO();
                    AttributesCriteriaDTOObj1.FieldName = "AllotedBizTransactionTypeId";
                    AttributesCriteriaDTOObj1.OperationType = CriteriaDTO.OperationType.EqualTo;
                    AttributesCriteriaDTOObj1.FieldValue = TheJobCard.BizTransactionType.Id;
                    AttributesCriteriaDTOObj1.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    AttributesCriteriaDTOArray1.Add(AttributesCriteriaDTOObj1);

                    AttributesCriteriaDTOObj1 = new AttributesCriteriaDTO();
                    AttributesCriteriaDTOObj1.FieldName = "ObjectHeaderTypeId";
                    AttributesCriteriaDTOObj1.OperationType = CriteriaDTO.OperationType.EqualTo;
                    AttributesCriteriaDTOObj1.FieldValue = EntityConstant.ObjectJobCard;
                    AttributesCriteriaDTOObj1.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    AttributesCriteriaDTOArray1.Add(AttributesCriteriaDTOObj1);

                    AttributesCriteriaDTOObj1 = new AttributesCriteriaDTO();
                    AttributesCriteriaDTOObj1.FieldName = "AllotedHeaderTypeId";
                    AttributesCriteriaDTOObj1.OperationType = CriteriaDTO.OperationType.EqualTo;
                    AttributesCriteriaDTOObj1.FieldValue = EntityConstant.ObjectJobCard;
                    AttributesCriteriaDTOObj1.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    AttributesCriteriaDTOArray1.Add(AttributesCriteriaDTOObj1);


                    AttributesCriteriaDTOObj1 = new AttributesCriteriaDTO();
                    AttributesCriteriaDTOObj1.FieldName = "ObjectHeaderId";
                    AttributesCriteriaDTOObj1.OperationType = CriteriaDTO.OperationType.EqualTo;
                    AttributesCriteriaDTOObj1.FieldValue = TheJobCard.Id;
                    AttributesCriteriaDTOObj1.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    AttributesCriteriaDTOArray1.Add(AttributesCriteriaDTOObj1);


                    AttributesCriteriaDTOObj1 = new AttributesCriteriaDTO();
                    AttributesCriteriaDTOObj1.FieldName = "AllotedHeaderId";
                    AttributesCriteriaDTOObj1.OperationType = CriteriaDTO.OperationType.EqualTo;
                    AttributesCriteriaDTOObj1.FieldValue = TheJobCard.Id;
                    AttributesCriteriaDTOObj1.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    AttributesCriteriaDTOArray1.Add(AttributesCriteriaDTOObj1);

                    // Lot-creation cards match allocations made on job card details. All other
                    // cards match allocations made on job card materials.
                    if (TheJobCard.BizTransactionType.BIZTransactionTypeClassId == BizTransactionClassConstant.LotCreation)
                    {
                        AttributesCriteriaDTOObj1 = new AttributesCriteriaDTO();
                        AttributesCriteriaDTOObj1.FieldName = "ObjectTypeId";
                        AttributesCriteriaDTOObj1.OperationType = CriteriaDTO.OperationType.EqualTo;
                        AttributesCriteriaDTOObj1.FieldValue = EntityConstant.ObjectJobCardDetail;
                        AttributesCriteriaDTOObj1.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                        AttributesCriteriaDTOArray1.Add(AttributesCriteriaDTOObj1);


                        AttributesCriteriaDTOObj1 = new AttributesCriteriaDTO();
                        AttributesCriteriaDTOObj1.FieldName = "AllotedObjectTypeId";
                        AttributesCriteriaDTOObj1.OperationType = CriteriaDTO.OperationType.EqualTo;
                        AttributesCriteriaDTOObj1.FieldValue = EntityConstant.ObjectJobCardDetail;
                        AttributesCriteriaDTOObj1.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                        AttributesCriteriaDTOArray1.Add(AttributesCriteriaDTOObj1);
                    }
                    else
                    {
                        AttributesCriteriaDTOObj1 = new AttributesCriteriaDTO();
                        AttributesCriteriaDTOObj1.FieldName = "ObjectTypeId";
                        AttributesCriteriaDTOObj1.OperationType = CriteriaDTO.OperationType.EqualTo;
                        AttributesCriteriaDTOObj1.FieldValue = EntityConstant.ObjectJobCardMaterial;
                        AttributesCriteriaDTOObj1.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                        AttributesCriteriaDTOArray1.Add(AttributesCriteriaDTOObj1);


                        AttributesCriteriaDTOObj1 = new AttributesCriteriaDTO();
                        AttributesCriteriaDTOObj1.FieldName = "AllotedObjectTypeId";
                        AttributesCriteriaDTOObj1.OperationType = CriteriaDTO.OperationType.EqualTo;
                        AttributesCriteriaDTOObj1.FieldValue = EntityConstant.ObjectJobCardMaterial;
                        AttributesCriteriaDTOObj1.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                        AttributesCriteriaDTOArray1.Add(AttributesCriteriaDTOObj1);

                    }

                    SectionCriteriaDTOObj1 = new SectionCriteriaDTO();
                    SectionCriteriaDTOObj1.AttributesCriteriaList = AttributesCriteriaDTOArray1;
                    SectionCriteriaDTOObj1.OperationType = CriteriaDTO.SectionOperationType.AND;
                    SectionCriteriaDTOArray1.Add(SectionCriteriaDTOObj1);

                    Criteria.SectionCriteriaList = SectionCriteriaDTOArray1;
                    // Matched below by AllocationObjectId against job card material ids.
                    TheAllocationArray = AllocationDAL.GetPending(Criteria, LoginDTO);





                    MMDetail TheMMDetail = new MMDetail();
                    List<MMDetail> TheMMDetailArray = new List<MMDetail>();
                    Int16 sl = 1;
                    double totalquantity = 0.0;
                    // The totals add up every detail's quantity, packs and weight, whether or not
                    // a line was built for it.
                    double totalpacks = 0.0;
                    double totalweight = 0.0;

                    // With no details the header lot is the -1 record. A detail without materials
                    // also sets it to -1.
                    if (TheJobCard.JobCardDetailArray.Count == 0)
                    {
                        TheMMHead.Lot = GenericLazyLoadingFrameDAL.Get<Lot>(-1, LoginDTO);
                    }

                    for (int i = 0; i < TheJobCard.JobCardDetailArray.Count; i++)
                    {
                        // A detail without materials becomes one line carrying its own quantity,
                        // unit, packs and weight. No allocation match is needed.
                        if (TheJobCard.JobCardDetailArray[i].JobCardMaterialArray.Count == 0)
                        {
                            TheMMHead.Lot = GenericLazyLoadingFrameDAL.Get<Lot>(-1, LoginDTO);

                            TheMMDetail = new MMDetail();
                            // The line id is the job card detail id.
                            TheMMDetail.Id = TheJobCard.JobCardDetailArray[i].Id;
                            TheMMDetail.Document = TheMMHead;
                            TheMMDetail.SlNo = sl;
                            TheMMDetail.Item = TheJobCard.JobCardDetailArray[i].Item;
                            TheMMDetail.SKU = TheJobCard.JobCardDetailArray[i].SKU;
                            TheMMDetail.ProductDescription = "";
                            TheMMDetail.TransactionQuantity = TheJobCard.JobCardDetailArray[i].TotalQuantity;
                            TheMMDetail.TransactionUOM = TheJobCard.JobCardDetailArray[i].UOM;
                            TheMMDetail.ItemExcessType = 0;
                            TheMMDetail.ItemExcessPercentage = 0;
                            TheMMDetail.TransactionActualQuantity = TheJobCard.JobCardDetailArray[i].TotalQuantity;
                            TheMMDetail.QuantityConversionType = 0;
                            TheMMDetail.QuantityConversion = 0;
                            TheMMDetail.ActualQuantity = TheJobCard.JobCardDetailArray[i].TotalQuantity;
                            // Job card lines use stock post type 0, and they are never recomputed
                            // or filtered by type.
                            TheMMDetail.StockPostType = 0;
                            TheMMDetail.ItemPostedQuantity = TheJobCard.JobCardDetailArray[i].TotalQuantity;
                            // The detail's pack count is kept as the pack quantity. In this branch
                            // nothing multiplies quantities by it.
                            TheMMDetail.PackQuantity = TheJobCard.JobCardDetailArray[i].PackQuantity;
                            TheMMDetail.Pack = GenericLazyLoadingFrameDAL.Get<Pack>(-1, LoginDTO);
                            TheMMDetail.TransactionRate = 0;
                            TheMMDetail.TransactionRateUOM = TheMMDetail.TransactionUOM;
                            TheMMDetail.RateConversionType = 0;
                            TheMMDetail.RateConversion = 0;
                            TheMMDetail.RateFC = 0;
                            TheMMDetail.TransactionCurrency = GenericLazyLoadingFrameDAL.Get<Currency>(-1, LoginDTO);
                            TheMMDetail.TransactionCurrencyConversion = 0;
                            TheMMDetail.Rate = 0;
                            TheMMDetail.DiscountPercentage = 0;
                            TheMMDetail.DiscountAmount = 0;
                            TheMMDetail.ItemBasicCost = 0;
                            TheMMDetail.Remarks = "";
                            TheMMDetail.Account = GenericLazyLoadingFrameDAL.Get<Account>(-1, LoginDTO);
                            TheMMDetail.KitId = -1;
                            TheMMDetail.LoadingSlipId = -1;
                            TheMMDetail.RequiredDeliveryDate = DateTime.Now;
                            TheMMDetail.PlanDeliveryDate = DateTime.Now;
                            TheMMDetail.RoutingId = -1;
                            TheMMDetail.DetailChargesId = -1;
                            // The detail's total weight is the line's gross weight. The same total
                            // feeds the header's gross and net weights.
                            TheMMDetail.ItemGrossWeight = TheJobCard.JobCardDetailArray[i].TotalWeight;
                            // load process in jobcard creation
                            if (sl == 1)
                            {
                                // Only the line numbered 1 gets the process list. Each process
                                // entry is pointed back to that line before the list is attached.
                                for (int j = 0; j < theMMDetailProcessArray.Count; j++)
                                {
                                    theMMDetailProcessArray[j].DocumentDetail = TheMMDetail;
                                }
                                TheMMDetail.MMDetailProcessArray = theMMDetailProcessArray;
                            }

                            TheMMDetailArray.Add(TheMMDetail);
                            sl++;

                        }
                        else
                        {
                            // A detail with materials gives one line for each material and pending
                            // allocation that point at each other. Materials with no matching
                            // allocation give no line.
                            for (int k = 0; k < TheJobCard.JobCardDetailArray[i].JobCardMaterialArray.Count; k++)
                            {

                                for (int m = 0; m < TheAllocationArray.Count; m++)
                                {
                                    if (TheJobCard.JobCardDetailArray[i].JobCardMaterialArray[k].Id == TheAllocationArray[m].AllocationObjectId)
                                    {
                                        TheMMDetail = new MMDetail();
                                        // The line id is the material id, while the item, SKU and
                                        // unit still come from the parent detail.
                                        TheMMDetail.Id = TheJobCard.JobCardDetailArray[i].JobCardMaterialArray[k].Id;
                                        TheMMDetail.Document = TheMMHead;
                                        TheMMDetail.SlNo = sl;
                                        TheMMDetail.Item = TheJobCard.JobCardDetailArray[i].Item;
                                        TheMMDetail.SKU = TheJobCard.JobCardDetailArray[i].SKU;
                                        TheMMDetail.ProductDescription = "";
                                        TheMMDetail.TransactionQuantity = TheJobCard.JobCardDetailArray[i].TotalQuantity;
                                        TheMMDetail.TransactionUOM = TheJobCard.JobCardDetailArray[i].UOM;
                                        TheMMDetail.ItemExcessType = 0;
                                        TheMMDetail.ItemExcessPercentage = 0;
                                        // The transaction quantity is the allocation quantity. The
                                        // actual and posted quantities use the material's own
                                        // quantity, so they can differ.
                                        TheMMDetail.TransactionActualQuantity = TheAllocationArray[m].AllocationQuantity;
                                        TheMMDetail.QuantityConversionType = 0;
                                        TheMMDetail.QuantityConversion = 0;
                                        TheMMDetail.ActualQuantity = TheJobCard.JobCardDetailArray[i].JobCardMaterialArray[k].Quantity;
                                        TheMMDetail.StockPostType = 0;
                                        TheMMDetail.ItemPostedQuantity = TheJobCard.JobCardDetailArray[i].JobCardMaterialArray[k].Quantity;
                                        TheMMDetail.PackQuantity = 0;
                                        TheMMDetail.Pack = GenericLazyLoadingFrameDAL.Get<Pack>(-1, LoginDTO);
                                        TheMMDetail.TransactionRate = 0;
                                        TheMMDetail.TransactionRateUOM = GenericLazyLoadingFrameDAL.Get<UOM>(-1, LoginDTO);
                                        TheMMDetail.RateConversionType = 0;
                                        TheMMDetail.RateConversion = 0;
                                        TheMMDetail.RateFC = 0;
                                        TheMMDetail.TransactionCurrency = GenericLazyLoadingFrameDAL.Get<Currency>(-1, LoginDTO);
                                        TheMMDetail.TransactionCurrencyConversion = 0;
                                        TheMMDetail.Rate = 0;
                                        TheMMDetail.DiscountPercentage = 0;
                                        TheMMDetail.DiscountAmount = 0;
                                        TheMMDetail.ItemBasicCost = 0;
                                        TheMMDetail.Remarks = "";
                                        TheMMDetail.Account = GenericLazyLoadingFrameDAL.Get<Account>(-1, LoginDTO);
                                        TheMMDetail.KitId = -1;
                                        TheMMDetail.LoadingSlipId = -1;
                                        TheMMDetail.RequiredDeliveryDate = DateTime.Now;
                                        TheMMDetail.PlanDeliveryDate = DateTime.Now;
                                        TheMMDetail.RoutingId = -1;
                                        TheMMDetail.DetailChargesId = -1;
                                        TheMMDetail.ItemGrossWeight = TheJobCard.JobCardDetailArray[i].TotalWeight;
                                        // The material's weight goes to OtherQuantity, while the
                                        // gross weight is the whole detail's weight.
                                        TheMMDetail.OtherQuantity = TheJobCard.JobCardDetailArray[i].JobCardMaterialArray[k].Weight;
                                        // load process in jobcard creation
                                        if (sl == 1)
                                        {
                                            // The serial advances only when a line is added here.
                                            // If the first detail's materials match nothing, the
                                            // first line built later still gets the processes.
                                            for (int j = 0; j < theMMDetailProcessArray.Count; j++)
                                            {
                                                theMMDetailProcessArray[j].DocumentDetail = TheMMDetail;
                                            }
                                            TheMMDetail.MMDetailProcessArray = theMMDetailProcessArray;
                                        }

                                        TheMMDetailArray.Add(TheMMDetail);
                                        sl++;
                                    }
                                }

                            }
                        }



                        totalquantity = totalquantity + TheJobCard.JobCardDetailArray[i].TotalQuantity;
                        totalpacks = totalpacks + TheJobCard.JobCardDetailArray[i].PackQuantity;
                        totalweight = totalweight + TheJobCard.JobCardDetailArray[i].TotalWeight;
                    }

                    TheMMHead.TotalQuantity = totalquantity;
                    TheMMHead.TotalPacks = totalpacks;
                    TheMMHead.TotalGrossWeight = totalweight;
                    // Net weight is set to the same total as gross weight.
                    TheMMHead.TotalNetWeight = totalweight;


                    TheMMHead.MMDetailArray = new List<MMDetail>();
                    TheMMHead.MMDetailArray = TheMMDetailArray;

                }
                else
                {
                    // Any entity code other than indent or job card raises not-found.
                    throw new NotFoundException(ExceptionMessages.UNIB0067);
                }


                // The header and its lines are converted to the DTO. The later loops index the DTO
                // lines by the same positions as the entity lines.
                TheMMHeadDTO = CommonFunctionFrameDAL.GenericConversionPocoToDTo<TalraVia.DTO.MMHead.MMHeadDTO>(TheMMHead);



                // Every line of an indent-based document points back to the source indent's id and
                // number.
                if (EntityCode.ToLower() == "indent")
                {
                    for (int i = 0; i < TheMMHeadDTO.MMDetailArray.Count; i++)
                    {
                        TheMMHeadDTO.MMDetailArray[i].PreviousDocumentId = indentIdFromAllocation;
                        TheMMHeadDTO.MMDetailArray[i].PreviousDocumentNumber = indentNumberFromAllocation;
                    }
                }

                // Nesting lines get DocumentId -1 on the DTO. This relies on conversion keeping
                // the order of the entity lines.
                for (int i = 0; i < TheMMHead.MMDetailArray.Count; i++)
                {
                    if (TheMMHead.MMDetailArray[i].TempIsNesting)
                    {
                        TheMMHeadDTO.MMDetailArray[i].DocumentId = -1;
                    }

                }


                

                IItemDAL ItemDAL_ = new ItemDAL();
                
                #region Item Tollerance
                for (int i = 0; i < TheMMHeadDTO.MMDetailArray.Count; i++)
                {
                    // For each line, the item's BOM tolerance is read from the item table with the
                    // item id appended as text and is cast to double precision.
                    var ItemBOMTollerance = "select CAST(bomtollerancevalue AS DOUBLE PRECISION) as ItemBOMTolleranceValue from mitem where itemid=" + TheMMHeadDTO.MMDetailArray[i].ItemId.ToString();
                    var ItemTollerance = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<TalraVia.DTO.Item.ItemDTO>(ItemBOMTollerance, LoginDTO);
                    // When the item row is found, the tolerance is applied as a percentage.
                    // Otherwise the DTO keeps its converted values.
                    if (ItemTollerance.Count != 0)
                    {
                        TheMMHeadDTO.MMDetailArray[i].ItemTolleranceValue = ItemTollerance[0].ItemBOMTolleranceValue;
                        TheMMHeadDTO.MMDetailArray[i].ItemTolleranceType = (byte)ToleranceTypeEnum.PERCENTAGE;
                    }


                    
                    // Type-1 lines take the first product-cost record's total cost as posted cost,
                    // rate, foreign rate and transaction rate. This replaces the purchase cost set
                    // while building material lines.
                    if (TheMMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1)
                    {
                        IList<ProductCost> obProductCost = ItemDAL_.GetProductCost(TheMMHeadDTO.MMDetailArray[i].ItemId, TheMMHeadDTO.MMDetailArray[i].SKUId, LoginDTO);
                        if(obProductCost.Count !=0)
                        {
                            TheMMHeadDTO.MMDetailArray[i].MMDetailItemPostedCost = obProductCost[0].TotalCost;

                            TheMMHeadDTO.MMDetailArray[i].MMDetailRate = obProductCost[0].TotalCost;
                            TheMMHeadDTO.MMDetailArray[i].MMDetailRateFC = obProductCost[0].TotalCost;
                            TheMMHeadDTO.MMDetailArray[i].MMDetailTransactionRate = obProductCost[0].TotalCost;
                        }
                        
                    }

                    // Every line is marked with the login's working OU as its inter-OU id.
                    TheMMHeadDTO.MMDetailArray[i].InterOUId = LoginDTO.WorkOUId;

                }
                #endregion

                #region MaxTransactionQty for Form Calculation
                //MaxTransactionQty for Form Calculation
                for (int i = 0; i < TheMMHeadDTO.MMDetailArray.Count; i++)
                {
                    // The largest quantity a form may enter is capped at the final transaction
                    // quantity computed above.
                    TheMMHeadDTO.MMDetailArray[i].MMDetailMaxPossibleTransactionQuantity = TheMMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                }
                #endregion

                // Serialization happens before the commit, so a serialization error still goes to
                // the rollback.
                string JsonString = CommonFunctionFrameDAL.SerializeJosn(TheMMHeadDTO);
                // The session is committed only after every load and query has succeeded and the
                // JSON is ready.
                GenericLazyLoadingFrameDAL.Commit();
                return JsonString;
            }
            catch (Exception exception)
            {
                // The data-access object exists only if its construction inside the try succeeded.
                // Otherwise there is nothing to roll back.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw exception;
            }
            finally
            {
                // Clears the local references whether the call returned or threw.
                CommonFunctionFrameDAL = null;
                AllocationDAL = null;
                GenericLazyLoadingFrameDAL = null;
                CommandText = "";
                ProduictionPreviousProcessDTOArray = null;
            }
        }
    }
}
