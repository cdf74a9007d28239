/*
 * Saves a production entry against one or more work orders (indents). It creates the entry when
 * ProductionId is 0 and rewrites it otherwise, using hand-built SQL statements run in one session
 * instead of entity saves. SaveProductionFineTuned only forwards to SaveProductionOperation. That
 * method takes a mutex, validates the input and derives times, duration and two posting codes. It
 * then writes the header and, for each work-order id, the detail, item, process, operation,
 * resource and stoppage rows. Their ids are offsets from a block reserved with GetNumber, and
 * detailBlockStarts carries each block start forward so the stock-ledger inserts can point at the
 * same detail and item ids. Lots, allocations, indent statuses, NCRs and pack numbers follow in
 * the same session, which is committed only when the method opened it, before event triggers run
 * on a fresh session.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.Poco;
using Evrenia.FrameworkDAL.Criteria;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using Evrenia.MMBLL.Stock;
using TalraVia.Poco;
using TalraVia.DTO.Production;
using TalraVia.CustomCode.Production;
using Evrenia.MMBLL.Allocation;
using TalraVia.CustomCode.PackDetail;
using Evrenia.MMBLL.Lot;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.MMBLL.NCR;
using TalraVia.DTO.NCR;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.Constant;
namespace Evrenia.MMBLL.Production
{
    /// <summary>
    /// BLL class for Production
    /// </summary>
    public partial class ProductionBLL
    {
        /// <summary>
        /// The tuned production save behind SaveProduction and the import: the SQL-block save of
        /// SaveProductionOperation, in the caller's session when SameTransaction is given.
        /// </summary>
        private string SaveProductionFineTuned(ProductionDTO ProductionDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null)
        {
            // Passes all three arguments through unchanged, so both entry points share the mutex,
            // the session rules, the validation and the returned production number of
            // SaveProductionOperation.
            return SaveProductionOperation(ProductionDTO, LoginDTO, SameTransaction);
        }

        /// <summary>
        /// Returns the production number, which is the generated one when the transaction type
        /// numbers automatically, and rethrows any failure after a rollback. When SameTransaction
        /// is given, every write joins that session and committing it is left to the caller;
        /// otherwise the method opens and commits its own session. The DTO doubles as working
        /// storage: WorkOrderId, AllocationId, times, dates, Duration, quantities, ProductionId,
        /// TempIndentNumber and each operation's ProductionOperationId are overwritten along the
        /// way, so the caller sees the derived values afterwards.
        /// </summary>
        public string SaveProductionOperation(ProductionDTO ProductionDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null)
        {
            // Declared before the try block so the catch block can roll back whichever session was
            // in use when the failure happened, including a caller-supplied one.
            IGenericLazyLoadingFrameDAL ISession = null;
            // CommonFunction supplies named-parameter substitution, conversion of time strings to
            // integers, DTO-to-entity conversion, JSON serialization and the event triggers used
            // throughout. The other helpers serve voucher numbering, the edit-path delete
            // statement, indent status updates, allocation saving and NCR saving.
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillEventLogDTO = new FillFrameDLLEventLogDTO();
            IVnoGenerationDLL VnoGeneration = new VnoGenerationDLL();
            ProductionDAL ProductionDLL = new ProductionDAL();
            IAllocationLib AllocationLib = new AllocationLib();
            INCRBLL NCRLIB = new NCRBLL();
            try
            {
                // Taken inside the try block, so the finally block always releases it. Every save
                // through this method therefore runs alone among threads sharing this mutex, and
                // the number reservations and multi-statement inserts of two saves do not
                // interleave within that scope.
                _sessionMutexForProductionOperation.WaitOne();
                // With a caller-supplied session, the whole save joins the caller's transaction
                // and is neither committed here nor separated from the caller's earlier work.
                if (SameTransaction != null)
                {
                    ISession = SameTransaction;
                }
                else
                {
                    // Without a caller session, a new NHibernate-backed session is opened for this
                    // login and owned by this method until it is committed or rolled back.
                    ISession = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                }

                // Enduro and allowMultipleMachine are never reassigned in this method, so the
                // process and operation blocks they guard always run. Resource decides whether
                // resource and stoppage rows are written for each operation.
                bool Resource = true;
                bool Enduro = true;
                bool allowMultipleMachine = true;
                // An empty detail list stops the save before the session is used for anything.
                // From here on, reads of element [0] of ProductionDetailArray cannot fail on an
                // empty list.
                if (ProductionDTO.ProductionDetailArray.Count == 0)
                {
                    throw new NotFoundException("Production Detail(s) are not found..");
                }
                // The first detail's indent detail decides the header's work order. WorkOrderId is
                // always replaced by that indent's id, whatever value the caller sent.
                TalraVia.Poco.IndentDetail indentdetail = ISession.Get<TalraVia.Poco.IndentDetail>(ProductionDTO.ProductionDetailArray[0].IndentDetailId);
                ProductionDTO.WorkOrderId = indentdetail.Indent.Id;

                // AllocationId is also taken from the first detail only. It is later bound into
                // the detail and stock-ledger statements and passed to the allocation save inside
                // the DTO.
                ProductionDTO.AllocationId = ProductionDTO.ProductionDetailArray[0].AllocationId;
                /*for other next process WorkOrderid is string*/
                string WorkOrderIds = "";
                // Only the empty string selects the single work order found above. Any other
                // value, including a comma-separated list, is used as given and drives one insert
                // pass per id.
                if (ProductionDTO.WorkOrderIds == "")
                {
                    WorkOrderIds = ProductionDTO.WorkOrderId.ToString();
                }
                else
                {
                    WorkOrderIds = ProductionDTO.WorkOrderIds;
                }
                string WorkOrders = WorkOrderIds;
                // Splitting on commas gives one entry per work order. The insert loops read
                // ProductionDetailArray at the same index, so a list longer than the detail array
                // throws ArgumentOutOfRangeException partway through the writes, and the catch
                // block then rolls the session back.
                string[] individualWorkOrderIds = WorkOrders.Split(',');
                for (int w = 0; w < individualWorkOrderIds.Length; w++)
                {
                    // Each token is parsed as an invariant-culture integer and written back, so
                    // surrounding spaces and leading zeros disappear before the id is pasted into
                    // SQL text. For example, "12, 007" yields "12" and "7". A non-numeric token,
                    // or an empty one left by a trailing comma, throws FormatException before
                    // anything is written.
                    individualWorkOrderIds[w] = int.Parse(individualWorkOrderIds[w], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                }
                // Walks every resource of every operation of every process of every detail. Each
                // visit overwrites the header's start and end time, start and end date, resource
                // type, machine and employee, so the last resource in that order leaves its
                // operation's times and its own ids on ProductionDTO. Duration, the first process
                // row of a new save and the resource-type lookup all read these values.
                for (int i = 0; i < ProductionDTO.ProductionDetailArray.Count; i++)
                {
                    for (int j = 0; j < ProductionDTO.ProductionDetailArray[i].ProductionProcessArray.Count; j++)
                    {
                        for (int k = 0; k < ProductionDTO.ProductionDetailArray[i].ProductionProcessArray[j].ProductionOperationArray.Count; k++)
                        {
                            for (int m = 0; m < ProductionDTO.ProductionDetailArray[i].ProductionProcessArray[j].ProductionOperationArray[k].ProductionResourceArray.Count; m++)
                            {
                                if (ProductionDTO.ProductionDetailArray[i].ProductionProcessArray[j].ProductionOperationArray[k].ProductionResourceArray.Count > 0)
                                {
                                    // The times and dates come from the operation that owns the
                                    // resource, so an operation with several resources writes the
                                    // same times once per resource.
                                    ProductionDTO.StartTime = ProductionDTO.ProductionDetailArray[i].ProductionProcessArray[j].ProductionOperationArray[k].ProductionOperationCalStartTime;
                                    ProductionDTO.EndTime = ProductionDTO.ProductionDetailArray[i].ProductionProcessArray[j].ProductionOperationArray[k].ProductionOperationCalEndTime;
                                    ProductionDTO.StartDate = ProductionDTO.ProductionDetailArray[i].ProductionProcessArray[j].ProductionOperationArray[k].ProductionOperationStartDate;
                                    ProductionDTO.EndDate = ProductionDTO.ProductionDetailArray[i].ProductionProcessArray[j].ProductionOperationArray[k].ProductionOperationEndDate;
                                    // ResourceTypeId, MachineId and EmployeeId on the header end
                                    // up with the last visited resource's values; only
                                    // ResourceTypeId is read again, to load the resource type
                                    // whose capacity UOM goes into every resource row.
                                    ProductionDTO.ResourceTypeId = ProductionDTO.ProductionDetailArray[i].ProductionProcessArray[j].ProductionOperationArray[k].ProductionResourceArray[m].ResourceTypeId;
                                    ProductionDTO.MachineId = ProductionDTO.ProductionDetailArray[i].ProductionProcessArray[j].ProductionOperationArray[k].ProductionResourceArray[m].MachineId;
                                    ProductionDTO.EmployeeId = ProductionDTO.ProductionDetailArray[i].ProductionProcessArray[j].ProductionOperationArray[k].ProductionResourceArray[m].EmployeeId;
                                }
                                else
                                {
                                    Resource = false;
                                }
                            }
                        }
                    }
                }

                // Formatting the first process's start date as yyyy-MM-dd and parsing it back
                // drops any time of day, leaving midnight. The scanned start time, converted by
                // StringTimeToInetger, is then added as minutes.
                DateTime Start = Convert.ToDateTime(ProductionDTO.ProductionDetailArray[0].ProductionProcessArray[0].ProductionProcessStartDate.ToString("yyyy-MM-dd"));
                // For example, if StringTimeToInetger returns 510 for the start time, Start
                // becomes 08:30 on the first process's start date.
                TimeSpan t = new TimeSpan(0, CommonFunction.StringTimeToInetger(ProductionDTO.StartTime), 0);
                Start = Start.Add(t);

                // End is built the same way, from the first process's end date and the end time
                // left by the scan.
                DateTime End = Convert.ToDateTime(ProductionDTO.ProductionDetailArray[0].ProductionProcessArray[0].ProductionProcessEndDate.ToString("yyyy-MM-dd"));
                t = new TimeSpan(0, CommonFunction.StringTimeToInetger(ProductionDTO.EndTime), 0);
                End = End.Add(t);

                // Duration is the absolute gap in whole minutes, so an end before the start still
                // gives a positive value. A start of 08:30 and an end of 10:00 on the same day
                // give 90. The value is written unchanged into every resource row.
                ProductionDTO.Duration = Math.Abs(Convert.ToInt32((Start - End).TotalMinutes));

                // The transaction type decides numbering, the two stock posting codes, which
                // ledger inserts run, and the lot, pack and NCR handling further down.
                BIZTransactionType biztransaction = ISession.Get<BIZTransactionType>(ProductionDTO.BIZTransactionTypeId);
                // The period is looked up by the DTO's PeriodId. The inserts, however, bind
                // LoginDTO.WorkPeriodId wherever a period parameter is supplied.
                IList<Period> period = ISession.GetCondition<Period>("Id", ProductionDTO.PeriodId, 0, LoginDTO);
                // Both defaults are read from the clock separately. When no period row exists, the
                // range spans only the instant between the two reads, so practically any
                // ProductionDate fails the check below.
                DateTime FromDate = DateTime.Now; DateTime ToDate = DateTime.Now;
                if (period.Count > 0)
                {
                    // The period row's own bounds replace the defaults. Convert.ToDateTime keeps
                    // whatever time of day they carry.
                    FromDate = Convert.ToDateTime(period[0].FromDate); ToDate = Convert.ToDateTime(period[0].ToDate);
                }
                // Both bounds are inclusive. A ProductionDate equal to the period's FromDate or
                // ToDate passes.
                if (ProductionDTO.ProductionDate >= FromDate && ProductionDTO.ProductionDate <= ToDate)
                {
                    //do nothing
                }
                else
                {
                    // A date outside the period throws ValidationFaliedException with UNIB0083
                    // before any row is written, so there is nothing yet to roll back apart from
                    // the session.
                    throw new ValidationFaliedException(ExceptionMessages.UNIB0083);
                }
                // Kept as a plain int so that, after the commit, a fresh session can read the same
                // indent detail again for the SKU check and the indent number.
                int IndentDetailIdForRow = ProductionDTO.ProductionDetailArray[0].IndentDetailId;
                IList<ProductionPreviousProcessDTO> ProductionPreviousProcessDTO = new List<ProductionPreviousProcessDTO>();
                // Returns, for the first detail's indent detail, its indent, item and whether the
                // indent is its own combine indent ('NP') or part of one ('PP'), with summed
                // planned, produced and packed quantities (-1 when nothing exists yet). It also
                // finds the highest earlier indent in the same combine group and OU:
                // previousindent counts only status-1 indents and brings that indent's details and
                // first production detail, while currentpreviousindent counts any status.
                // PreviousProducedQuantity sums good quantity when the current detail's nesting
                // plan is -1, and pack quantity otherwise.
                string Sqlquery1 = @"SELECT a.INDENTID as IndentId,
             a.IndentNumber as IndentNumber,
             b.itemid    as ItemId,
             CASE
                WHEN a.INDENTID = a.COMBINEINDENTID THEN 'NP'
                ELSE 'PP'
             END                      as          Process,
             a.COMBINEINDENTID as CombineIndentId,
             sum(b.PLANNEDQUANTITY) as CurrentPlannedQuantity,
             cast( isnull(max(curr.GOODQUANTITY),-1.0000)  as Numeric(18,4))as CurrentProducedQuantity,
             cast( isnull(max(curritems.PackQuantity),-1.0000) as Numeric(18,4)) as CurrentPackedQuantity,
             Sum(PPindentdetail.PLANNEDQUANTITY) AS PlannedQuantity,
             isnull(previousindent.PrevIndentId,-1) as PreviousIndentId,
             PPindent.IndentNumber as  PreviousIndentNumber,
             a.Status as CurrentStatus,
             a.Nature as CurrentNature,
             PPindent.Status as  PreviousStatus,
             PPindent.Nature as  PreviousNature,
             PPindentdetail.ItemId as PreviousItemId,
             PPindentdetail.INDENTDETAILID as PreviousIndentDetailId,
             PPindentdetail.SkuId as  PreviousSKUId,
             ppproductiondtl.GOODQUANTITY as PreviousGoodQuantity,
             ppproductiondtl.EXCESSSHORTAGEQUANTITY as PreviousExcessShortageQuantity,
             b.nestingPlanId as CurrentNestingPlanId,
             cast(case when b.nestingPlanId=-1 then isnull(max(prevprd.GOODQUANTITY),-1.0000) else isnull(max(previtems.PackQuantity),-1.0000)end  as Numeric(18,4))  as PreviousProducedQuantity,
             CuPPindentdetail.IndentId as CurrentPreviousIndentId,
             CuPPindentdetail.ItemId as CurrentPreviousItemId ,
             CuPPindentdetail.skuid as CurrentPreviousSKUId 
            FROM   TINDENT a,
                   TINDENTDETAIL b
					left outer join (select max( c.indentid) as PrevIndentId,a.indentid 
					from Tindent a,
					Tindentdetail b ,
					Tindent c
					where a.indentid=b.indentid 
					and a.ouid=c.ouid             
					and a.indentId>c.indentid  and c.status=1 and a.ouid=:ouid and c.COMBINEINDENTID=(select COMBINEINDENTID from TINDENT a,TINDENTDETAIL b where a.INDENTID=b.INDENTID and b.INDENTDETAILID=:indentdetailid) group by a.indentid   ) previousindent on(previousindent.indentid=b.indentid )
					left outer join  (select sum(GOODQUANTITY) GOODQUANTITY ,INDENTDETAILID  from Tproductiondetail  group by INDENTDETAILID) curr on(curr.INDENTDETAILID=b.INDENTDETAILID)
					left outer join  (select sum(b.PackQuantity) PackQuantity,a.INDENTDETAILID  from Tproductiondetail a ,TproductionItems b where a.PRODUCTIONDETAILID=b.PRODUCTIONDETAILID  group by a.INDENTDETAILID) curritems on(curritems.INDENTDETAILID=b.INDENTDETAILID)
					left outer join (select max( c.indentid) as PrevIndentId,a.indentid  
					from Tindent a, 
					Tindentdetail b , 
					Tindent c 
					where a.indentid=b.indentid  
					and a.ouid=c.ouid
					and a.indentId>c.indentid and a.ouid=:ouid   and c.COMBINEINDENTID=(select COMBINEINDENTID from TINDENT a,TINDENTDETAIL b where a.INDENTID=b.INDENTID and b.INDENTDETAILID=:indentdetailid) group by a.indentid   ) currentpreviousindent on(currentpreviousindent.indentid=b.indentid ) 
					left outer join  TIndentDetail CuPPindentdetail on (currentpreviousindent.PrevIndentId=CuPPindentdetail.indentid ) 
				    left outer join   TIndent PPindent on( previousindent.PrevIndentId  = PPindent.indentid)
				    left outer join   TIndentDetail PPindentdetail on(PPindent.INDENTID = PPindentdetail.INDENTID)
					outer apply(select top(1) * from   TPRODUCTIONDETAIL  where INDENTDETAILID=PPindentdetail.INDENTDETAILID)ppproductiondtl
					left outer join  (select sum(GOODQUANTITY) GOODQUANTITY ,INDENTDETAILID  from Tproductiondetail  group by INDENTDETAILID) prevprd on(prevprd.INDENTDETAILID=PPindentdetail.INDENTDETAILID)
					left outer join  (select sum(b.PackQuantity) PackQuantity,a.INDENTDETAILID  from Tproductiondetail a ,TproductionItems b where a.PRODUCTIONDETAILID=b.PRODUCTIONDETAILID  group by a.INDENTDETAILID) previtems on(previtems.INDENTDETAILID=PPindentdetail.INDENTDETAILID)
					WHERE  a.INDENTID = b.INDENTID					
					AND b.indentdetailid = :indentdetailid
					GROUP  BY a.INDENTID,a.IndentNumber,b.itemid,
						CASE
						WHEN a.INDENTID = a.COMBINEINDENTID THEN 'NP'
						ELSE 'PP'
						END,
						a.COMBINEINDENTID,
						previousindent.PrevIndentId, 
						PPindent.IndentNumber,a.Status,  
						a.Nature, 
						PPindent.Status,   
						PPindent.Nature,
						PPindentdetail.ItemId,						
						PPindentdetail.INDENTDETAILID,
						PPindentdetail.SkuId,
						ppproductiondtl.GOODQUANTITY,
						ppproductiondtl.EXCESSSHORTAGEQUANTITY,
						b.nestingPlanId,
						CuPPindentdetail.IndentId,
						CuPPindentdetail.ItemId,
						CuPPindentdetail.skuid
";
                // The placeholders are replaced as plain text. Both values are integers, so only
                // digits and a sign enter the statement.
                Sqlquery1 = Sqlquery1.Replace(":indentdetailid", ProductionDTO.ProductionDetailArray[0].IndentDetailId.ToString());
                Sqlquery1 = Sqlquery1.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                // The rows are mapped onto ProductionPreviousProcessDTO by the column aliases in
                // the SELECT. Renaming an alias breaks the mapping of that property.
                ProductionPreviousProcessDTO = ISession.ExceuteSelectQuery<ProductionPreviousProcessDTO>(Sqlquery1, LoginDTO, -1, -1);

                // The grouping keeps each detail of either earlier indent on its own row, so an
                // earlier indent with several details throws here, and so does a missing row.
                // Later code relies on this: the previous-item ledger loops run exactly once, and
                // element [0] is read without a check.
                if (ProductionPreviousProcessDTO.Count == 0 || ProductionPreviousProcessDTO.Count > 1)
                {
                    throw new MethodNotAllowedException("Either no or more than one entries found for indentid..Please check.");
                }

                // Zero selects the insert path. Any other value is taken as the id of an existing
                // production to rewrite, and it stays that production's header id.
                int ProductionId = ProductionDTO.ProductionId;
                // Holds the header id. It is used as OBJECTID in the new-save ledger rows and is
                // copied back into production.Id and ProductionDTO.ProductionId at the end: the
                // freshly reserved id for a new save, and ProductionId for an edit.
                int oldArrivalId = 0;
                // Serialized after the derivations above, so the event log text records
                // WorkOrderId, AllocationId, the scanned times and Duration as computed here
                // rather than as sent.
                string UserInput = CommonFunction.SerializeJson(ProductionDTO);

                // The transaction type's TransferStockPostType produces two codes.
                // CommitPhysicallyAsType goes to the header's ISSTOCKPOST and Transfewrtock to
                // each detail's STOCKPOSTTYPE. Any value other than the four handled below leaves
                // both at -1.
                int CommitPhysicallyAsType = -1;
                int Transfewrtock = -1;
                // None gives 0 for both codes.
                if (biztransaction.TransferStockPostType == (int)TransferStockPostType.None)//0
                {
                    CommitPhysicallyAsType = 0;
                    Transfewrtock = 0;
                }
                // Input gives 1 for both codes.
                if (biztransaction.TransferStockPostType == (int)TransferStockPostType.Input)//1
                {
                    CommitPhysicallyAsType = 1;
                    Transfewrtock = 1;
                }
                // Output marks the header with 2 but writes 0 on the details.
                if (biztransaction.TransferStockPostType == (int)TransferStockPostType.Output)//2
                {
                    CommitPhysicallyAsType = 2;
                    Transfewrtock = 0;
                }
                // Previous marks the header with 3 and writes 1 on the details. It is also the one
                // type for which the ledger steps below post and delete nothing.
                if (biztransaction.TransferStockPostType == (int)TransferStockPostType.Previous)//3
                {
                    CommitPhysicallyAsType = 3;
                    Transfewrtock = 1;
                }
                // Passed to the lot, allocation and pack-number saves. It ends as 0 after a new
                // save and as 1 after an edit, whatever the item loop assigned in between.
                int transfercount = 0;
                // Receives one entry per work-order pass, recorded before the pass advances
                // AutoNumberDTO.StartNumber. The stock-ledger phase reads it back by the same
                // index, so the ledger detail references match the inserted detail ids.
                List<int> detailBlockStarts = new List<int>();
                // This entity is never saved through NHibernate here. It carries the number, the
                // header id and the child ids to the lot, allocation, NCR and pack saves, and its
                // Number is the return value.
                TalraVia.Poco.Production production = CommonFunction.GenericConversionDToToPoco<TalraVia.Poco.Production>(ProductionDTO);

                // Called before any insert or update of this save, with the converted entity and
                // its type.
                ISession.CheckIdempotent(production, typeof(TalraVia.Poco.Production), LoginDTO);
                // The two branches below write the same child structure. The new-save branch
                // inserts a header with a reserved id; the edit branch deletes through
                // ProductionDLL and updates the header in place.
                if (ProductionId == 0)
                {
                    // The log entry carries the serialized input and the machine IP, and is
                    // attached only to the header insert below.
                    EventLogDTO eventlog = FillEventLogDTO.FillEventLog("Save Production With Number:" + production.Number, "", -1, LoginDTO.UserId, "", "", UserInput, LoginDTO.MachineIP, -1399999811, -1, -1, production.Id, -1, LoginDTO.WorkOUId, LoginDTO);
                    if (biztransaction.NOGenerationType == (int)NOGenerationType.Auto)
                    {
                        // With automatic numbering, the generated number replaces the one sent and
                        // is copied onto the entity, which is what the method returns. Otherwise
                        // the DTO's number is used unchanged.
                        ProductionDTO.ProductionNumber = VnoGeneration.GetNextVno(ProductionDTO.BIZTransactionTypeId, ProductionDTO.ProductionDate, LoginDTO, ISession);
                        production.Number = ProductionDTO.ProductionNumber;
                        if (ProductionDTO.ProductionNumber == "" || ProductionDTO.ProductionNumber == null)
                        {
                        }
                    }
                    // Counts item lines across all details. The count is used only to size the id
                    // reservation.
                    int itemcount = 0;
                    for (int i = 0; i < ProductionDTO.ProductionDetailArray.Count; i++)
                    {
                        for (int j = 0; j < ProductionDTO.ProductionDetailArray[i].ProductionItemsArray.Count; j++)
                        {
                            itemcount += 1;
                        }
                    }

                    // For example, two details with three items in total give (1 + 2 + 3 + 120) ×
                    // 20 = 2520 numbers. The header, details, items, processes and operations of
                    // every work-order pass take their ids from this one block; resources and
                    // stoppages reserve their own blocks.
                    int AutoNoCount = 1 + ProductionDTO.ProductionDetailArray.Count + itemcount + 120;
                    AutoNoCount = AutoNoCount * 20;

                    // StartNumber is the first reserved number. It becomes the header id and the
                    // base from which each pass computes its child ids.
                    AutoNumberDTO AutoNumberDTO = ISession.GetNumber(AutoNoCount, "PRODUCTION", LoginDTO);
                    int Autoid = AutoNumberDTO.StartNumber;
                    // Saved separately because AutoNumberDTO.StartNumber is advanced after each
                    // pass, while the header id must stay fixed for the ledger and the final
                    // copy-back.
                    oldArrivalId = Autoid;
                    // Copies the header from the indent joined to its work center, taking the
                    // indent number as the reference number and the work center's department and
                    // id. If the indent or its work center is missing, the SELECT returns no row
                    // and no header is written, with no error from this statement. Status and
                    // version start at 1, and both created and modified are stamped with the
                    // database time.
                    string SQLQuery = @"insert into TPRODUCTION 
               (PRODUCTIONID,BIZTRANSACTIONTYPEID,OUID,PERIODID,PRODUCTIONDATE,PRODUCTIONNUMBER,REFERENCEDATE,REFERENCENUMBER,SELECTTYPE,INCHARGEID,SHIFTID,DEPARTMENTID,REMARKS,WORKCENTERID,FROMSTOREID,TOSTOREID,TYPE,STATUS,VERSION,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON,ISSTOCKPOST,PATTERNID)
               SELECT :autoid       AS PRODUCTIONID,
               :biztransactiontypeid AS BIZTRANSACTIONTYPEID,
               :ouid                AS OUID,
               :periodid            AS PERIODID,
               ':date'              as PRODUCTIONDATE,
               ':number'              AS PRODUCTIONNUMBER,
               ':date'              REFERENCEDATE,
               a.IndentNumber       REFERENCENUMBER,
               0              AS SELECTTYPE,
               case when :inchargeid in(0,-1) then a.RECEIVEDBYID else :inchargeid end   AS INCHARGEID,
               :shiftid       AS SHIFTID,
               b.departmentid AS DEPARTMENTID,
               ':remarks'             AS REMARKS,
               b.WORKCENTERID AS WORKCENTERID,
               :fromstoreid             AS FROMSTOREID,
               :tostoreid               AS TOSTOREID,
               :productiontype              AS TYPE,
               1              AS STATUS,
               1              VERSION,
               :userid             AS CREATEDBYID,
               Getdate()      AS CREATEDON,
               :userid             AS MODIFIEDBYID,
               Getdate()      AS MODIFIEDON,
               :stockpost              AS ISSTOCKPOST,
               :patternid            AS PATTERNID 
               FROM   Tindent a,
               Mworkcenter b
               WHERE  a.indentid = :indentid
               AND a.workcenterid = b.workcenterid
";

                    // fromid and toid are parallel: each name is bound to the value at the same
                    // index, so changing one array needs the matching change in the other. Here
                    // the header id is the reserved start, the OU and period come from the login,
                    // the pattern is always -1, and ISSTOCKPOST gets CommitPhysicallyAsType.
                    string[] fromid = new string[] { "autoid", "biztransactiontypeid", "ouid", "periodid", "date", "number", "shiftid", "fromstoreid", "tostoreid", "userid", "stockpost", "indentid", "patternid", "productiontype" };
                    // The number is escaped because it sits between quotes in the statement. The
                    // date goes in as a yyyy-MM-dd string, and the indent is the WorkOrderId taken
                    // from the first detail.
                    object[] toid = new object[] { Autoid, biztransaction.Id, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, ProductionDTO.ProductionDate.ToString("yyyy-MM-dd"), EscapeSqlLiteral(ProductionDTO.ProductionNumber), ProductionDTO.ShiftId, ProductionDTO.FromStoreId, ProductionDTO.ToStoreId, LoginDTO.UserId, CommitPhysicallyAsType, ProductionDTO.WorkOrderId, -1, ProductionDTO.ProductionType };
                    SQLQuery = CommonFunction.ChangedByNamedParam(SQLQuery, fromid, toid);
                    // Only this header insert carries the event log entry; the child inserts below
                    // are run without one.
                    ISession.ExceuteQuery(SQLQuery, LoginDTO, eventlog);

                    // One pass per work-order id. The pass index also selects
                    // ProductionDetailArray[index], so pass n reads the quantities, operations and
                    // resources of the nth detail.
                    for (int individualWorkOrderIndex = 0; individualWorkOrderIndex < individualWorkOrderIds.Length; individualWorkOrderIndex++)
                    {
                        // From here on, WorkOrderIds holds only the current single id. After the
                        // loop it keeps the last one, which the stock-ledger inserts later bind as
                        // :indentid.
                        WorkOrderIds = individualWorkOrderIds[individualWorkOrderIndex];
                        // Recorded before any id of this pass is computed. The ledger phase
                        // restores exactly this value for the same pass index.
                        detailBlockStarts.Add(AutoNumberDTO.StartNumber);

                        // Entity detail ids follow the SQL ids of the first pass: with a block
                        // start of 5000 they become 5001, 5002 and so on, matching StartNumber + 0
                        // + ROW_NUMBER in the detail insert. After the loop the entity keeps the
                        // values of the last pass.
                        for (int i = 0; i < production.ProductionDetailArray.Count; i++)
                        {
                            //Recalctulating id based on the individual production detail
                            production.ProductionDetailArray[i].Id = AutoNumberDTO.StartNumber + i + 1;
                        }

                        //When nestingplan is none take the Punched Quantities else Take the Transferred Quantities
                        TalraVia.Poco.IndentDetail indentdetaila = ISession.Get<TalraVia.Poco.IndentDetail>(ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].IndentDetailId);
                        // With no nesting plan (-1), the detail's own good, rejected, rework,
                        // other and production quantities are copied to the header fields bound
                        // below.
                        if (indentdetaila.NestingPlan.Id == -1)
                        {
                            ProductionDTO.GoodQuantity = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionDetailGoodQuantity;
                            ProductionDTO.RejectedQuantity = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionDetailRejectedQuantity;
                            ProductionDTO.ReworkQuantity = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionDetailReworkQuantity;
                            ProductionDTO.OtherQuantity = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionDetailOtherQuantity;
                            ProductionDTO.ProduceQuantity = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionDetailProductionQuantity;
                        }
                        else
                        {
                            // With a nesting plan, good quantity becomes ProduceQuantity as it
                            // stands, which is the DTO's value or the one left by an earlier pass,
                            // and ProduceQuantity itself is not changed.
                            ProductionDTO.GoodQuantity = ProductionDTO.ProduceQuantity;
                            ProductionDTO.RejectedQuantity = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionDetailRejectedQuantity;
                            ProductionDTO.ReworkQuantity = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionDetailReworkQuantity;
                            ProductionDTO.OtherQuantity = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionDetailOtherQuantity;
                        }
                        // Inserts one detail row per indent detail of the work order, or one per
                        // nesting-plan detail when the indent detail has a nesting plan. Ids are
                        // :autoid plus ROW_NUMBER ordered by item id or nesting-plan detail id,
                        // while SLNO is numbered by nesting-plan detail id. With a nesting plan
                        // each quantity is multiplied by the nesting detail's quantity, so 10
                        // produced with a quantity of 4 gives 40. Costs come from a type-0 product
                        // cost of the OU valid on the indent date whose analysis posts to stock,
                        // and are 0 when none matches.
                        SQLQuery = @"insert into TPRODUCTIONDETAIL( 
            PRODUCTIONDETAILID, PRODUCTIONID, SLNO, LINKTYPEID, PRODUCTIONPLANDETAILID, PROCESSGROUPID,
            DOCUMENTDETAILID, INDENTDETAILID, ITEMID, SKUID, QUANTITY, UOMID, ALLOCATIONID,
            PRODUCTIONQUANTITY, GOODQUANTITY, REJECTEDQUANTITY, REWORKQUANTITY, OTHERQUANTITY,
            PROCESSCOST, MATERIALCOST, STOCKPOSTTYPE, READINGFROM, READINGTO, STARTTIME,
            ENDTIME, EXCESSSHORTAGEQUANTITY, OUTPUTWEIGHT, SKUWEIGHT)

             SELECT ( :autoid + Row_number () OVER (ORDER BY case when b.NESTINGPLANDETAILID=-1 then a.itemid else  b.NESTINGPLANDETAILID end ) ) AS PRODUCTIONDETAILID,
             :productionid                                                           AS PRODUCTIONID,
             ( Row_number () OVER (ORDER BY b.NESTINGPLANDETAILID) )     AS SLNO,
             a.LINKTYPEID,
             -1                                                          AS PRODUCTIONPLANDETAILID,
             -1                                                          AS PROCESSGROUPID,
             a.MMDETAILDOCUMENTDETAILID                                  AS DOCUMENTDETAILID,
             a.indentdetailid                                            AS INDENTDETAILID,
             CASE
             WHEN a.NESTINGPLANID = -1 THEN a.itemid
             ELSE b.ITEMID
             END                                                         AS ITEMID,
             CASE
             WHEN a.NESTINGPLANID = -1 THEN a.SKUID
             ELSE b.SKUID
             END                                                         AS SKUID,
             CASE
             WHEN a.NESTINGPLANID = -1 THEN :producequantity
             ELSE :producequantity*b.QUANTITY
             END                                                         AS QUANTITY,---Resoure punch Produce qunatity
             CASE
             WHEN a.NESTINGPLANID = -1 THEN c.STOCKUOMID
             ELSE d.STOCKUOMID
             END                                                         AS UOMID,
             a.ALLOCATIONID                                              AS ALLOCATIONID,
             case when    a.NESTINGPLANID = -1 Then :producequantity    else :producequantity*b.QUANTITY   end      AS PRODUCTIONQUANTITY,
             case when    a.NESTINGPLANID = -1 Then :goodquantity       else :goodquantity*b.QUANTITY   end      AS GOODQUANTITY,
             case when    a.NESTINGPLANID = -1 Then :rejecteduantity    else :rejecteduantity*b.QUANTITY   end      AS REJECTEDQUANTITY,
             case when    a.NESTINGPLANID = -1 Then :reworkquantity     else :reworkquantity*b.QUANTITY   end      AS REWORKQUANTITY,
             case when    a.NESTINGPLANID = -1 Then :otheruantity       else :otheruantity*b.QUANTITY   end      AS OTHERQUANTITY,
             isnull(CASE
             WHEN a.NESTINGPLANID = -1 THEN e.PROCESSCOST
             ELSE f.PROCESSCOST
             END    ,0)                                                     AS PROCESSCOST,
             isnull( CASE
             WHEN a.NESTINGPLANID = -1 THEN e.MATERIALCOST
             ELSE f.MATERIALCOST
             END   ,0)                                                      AS MATERIALCOST,
             :stockposttype                                                           AS STOCKPOSTTYPE, --(None=0,Input=1,Output=2,Waste=3,Previous=4)
             :readingfrom                                                           AS READINGFROM,
             1                                                           AS READINGTO,
             :starttime                                                  AS STARTTIME,
             :endtime                                                    AS ENDTIME,
             :excessshortagequantity                                     AS EXCESSSHORTAGEQUANTITY,
             :outputweight                                     AS OUTPUTWEIGHT,
             :skuweight                                     AS SKUWEIGHT
             FROM   TindentDetail a
               LEFT OUTER JOIN TINDENT ind
                 ON ( a.INDENTID = ind.INDENTID )
               LEFT OUTER JOIN TNESTINGPLANDETAIL b
                 ON( a.NESTINGPLANID = b.NESTINGPLANID )
               LEFT OUTER JOIN MITEM c
                 ON ( a.ITEMID = c.ITEMID )
               LEFT OUTER JOIN Mitem d
                 ON ( b.itemid = d.itemid )
               LEFT OUTER JOIN (select a.* from  MPRODUCTCOST a, MCOSTANALYSIS b where a.COSTANALYSISID=b.COSTANALYSISID and b.ISCOSTPOSTTOSTOCK<>0) e
                 ON ( e.type = 0
                      AND e.ouid = :ouid
                      AND e.fromdate <= ind.INDEntdate
                      AND e.todate >= ind.INDEntdate
                      AND a.ITEMID = e.ITEMID
                      AND a.SKUID = e.SKUID )
               LEFT OUTER JOIN (select a.* from  MPRODUCTCOST a, MCOSTANALYSIS b where a.COSTANALYSISID=b.COSTANALYSISID and b.ISCOSTPOSTTOSTOCK<>0) f
                 ON ( f.type = 0
                      AND f.ouid = :ouid
                      AND f.fromdate <= ind.INDEntdate
                      AND f.todate >= ind.INDEntdate
                      AND f.ITEMID = b.ITEMID
                      AND f.SKUID = b.SKUID )
              WHERE  a.indentid = :indentid
";
                        // Detail ids start at StartNumber + pass index, and STOCKPOSTTYPE takes
                        // Transfewrtock. The times go in as StringTimeToInetger integers;
                        // excess/shortage, reading-from and both weights are fixed at 0.
                        string[] fromid3 = new string[] { "autoid", "productionid", "ouid", "periodid", "producequantity", "allocationid", "goodquantity", "rejecteduantity", "reworkquantity", "otheruantity", "starttime", "endtime", "indentid", "stockposttype", "excessshortagequantity", "readingfrom", "outputweight", "skuweight" };
                        object[] toid3 = new object[] { AutoNumberDTO.StartNumber + individualWorkOrderIndex, Autoid, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, ProductionDTO.ProduceQuantity, ProductionDTO.AllocationId, ProductionDTO.GoodQuantity, ProductionDTO.RejectedQuantity, ProductionDTO.ReworkQuantity, ProductionDTO.OtherQuantity, CommonFunction.StringTimeToInetger(ProductionDTO.StartTime), CommonFunction.StringTimeToInetger(ProductionDTO.EndTime), WorkOrderIds, Transfewrtock, 0, 0, 0, 0 };
                        SQLQuery = CommonFunction.ChangedByNamedParam(SQLQuery, fromid3, toid3);
                        // Runs in the same session as the header, so a failure in any later
                        // statement rolls this row back along with the rest.
                        ISession.ExceuteQuery(SQLQuery, LoginDTO);

                        // The entity's item ids are laid out after its detail ids, as StartNumber
                        // + detail count + offset + j + 1. With a start of 5000, one detail and
                        // three items they are 5002, 5003 and 5004, which is what the item insert
                        // below produces from an :autoid of 5001.
                        transfercount = 0;
                        for (int i = 0; i < production.ProductionDetailArray.Count; i++)
                        {
                            for (int j = 0; j < production.ProductionDetailArray[i].ProductionItemsArray.Count; j++)
                            {
                                //Recalctulating id based on the individual production item
                                production.ProductionDetailArray[i].ProductionItemsArray[j].Id = AutoNumberDTO.StartNumber + production.ProductionDetailArray.Count + transfercount + j + 1;
                            }
                            // The offset used for detail i is set only after that detail's items
                            // have been numbered, and it is taken from the preceding detail's item
                            // count.
                            if (i > 0)
                            {
                                transfercount = production.ProductionDetailArray[i - 1].ProductionItemsArray.Count;
                            }
                        }
                        // Inserts one item row per indent material with TYPEOFDATA 0 of the work
                        // order's indent details; the filter drops details without material, and
                        // every row points at detail id StartNumber + 1 + pass. Without a nesting
                        // plan, good quantity is produced × finalquantity / planned, a planned
                        // quantity of 0 or less counting as 1, so 10 produced with 50 final and
                        // 100 planned gives 5. With a nesting plan it is the produced quantity
                        // itself. Material type 0 gets STOCKPOSTTYPE 1, all others 2.
                        SQLQuery = @"insert into Tproductionitems(
            PRODUCTIONITEMID, PRODUCTIONDETAILID, SLNO, TYPE, ITEMID, SKUID, UOMID, GOODQUANTITY,
            REJECTEDQUANTITY, REWORKQUANTITY, OTHERQUANTITY, PACKQUANTITY, STOCKPOSTTYPE)
            select
            (:autoid + Row_number () OVER (ORDER BY mat.indentmaterialid ) ) as  PRODUCTIONITEMID,
            :productiondetail  as  PRODUCTIONDETAILID,
            ( Row_number () OVER (ORDER BY mat.indentmaterialid) )     AS SLNO,
            0  as  TYPE,
            mat.itemId as ITEMID,
            mat.skuid SKUID,
            mat.uomid UOMID,
            case when a.NESTINGPLANID<>-1 then :produceduantity else  :produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end GOODQUANTITY,--produceduantity instead of 1
            isnull(mat.REJECTEDQUANTITY,0) REJECTEDQUANTITY,
            isnull(mat.REWORKQUANTITY,0) REWORKQUANTITY,
            isnull(mat.OTHERQUANTITY,0) OTHERQUANTITY,
            :produceduantity PACKQUANTITY,
            case when mat.Type=0 then 1 else 2 end  as STOCKPOSTTYPE
            FROM TindentDetail a
                     LEFT OUTER JOIN TINDENT ind
                       ON ( a.INDENTID = ind.INDENTID )   
                     LEFT OUTER JOIN MITEM c
                       ON ( a.ITEMID = c.ITEMID )
                     LEFT OUTER JOIN (select a.* from  MPRODUCTCOST a, MCOSTANALYSIS b where a.COSTANALYSISID=b.COSTANALYSISID and b.ISCOSTPOSTTOSTOCK<>0) e
                       ON ( e.type = 0
                            AND e.ouid =:ouid
                            AND e.fromdate <= ind.INDEntdate
                            AND e.todate >= ind.INDEntdate
                            AND a.ITEMID = e.ITEMID
                            AND a.SKUID = e.SKUID )
           LEFT OUTER JOIN TINDENTMATERIAL  mat on(mat.INDENTDETAILID=a.INDENTDETAILID)
           where ind.indentid=:indentid
           and mat.TYPEOFDATA=0 ORDER BY mat.indentmaterialid
";
                        // :autoid is StartNumber + (pass + 1) × detail count. With a start of
                        // 5000, two details and pass 0 it is 5002, so item ids begin at 5003,
                        // right after the two detail ids.
                        string[] fromid2 = new string[] { "autoid", "productiondetail", "ouid", "periodid", "produceduantity", "indentid" };
                        // PACKQUANTITY and the scaled good quantity both use the header's
                        // ProduceQuantity, as last assigned in the quantity selection above.
                        object[] toid2 = new object[] { ((individualWorkOrderIndex + 1) * ProductionDTO.ProductionDetailArray.Count) + AutoNumberDTO.StartNumber, AutoNumberDTO.StartNumber + 1 + individualWorkOrderIndex, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, ProductionDTO.ProduceQuantity, WorkOrderIds };
                        SQLQuery = CommonFunction.ChangedByNamedParam(SQLQuery, fromid2, toid2);
                        ISession.ExceuteQuery(SQLQuery, LoginDTO);

                        // id1 and id2 hold this pass's process id and its latest operation id. The
                        // resource and stoppage rows reference both, and id2 also sets where the
                        // next pass starts.
                        int id1 = 0, id2 = 0;
                        if (allowMultipleMachine == true)
                        {
                            // Process and operation ids continue after the current detail's items.
                            // For example, with a start of 5000, one detail, three items and pass
                            // 0, oldId is 5004 and the process id is 5005.
                            int oldId = AutoNumberDTO.StartNumber + ProductionDTO.ProductionDetailArray.Count + ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionItemsArray.Count;
                            id1 = oldId + 1 + individualWorkOrderIndex;
                            // Writes one process row whose PROCESSID is the indent's own process;
                            // without a matching indent, no row is written. Its start and end are
                            // the values on ProductionDTO at this point, which on the first pass
                            // come from the resource scan and on later passes from the previous
                            // pass's last operation.
                            SQLQuery = @"insert into TPRODUCTIONPROCESS
            select 
            :autoid as  PRODUCTIONPROCESSID,
            :productiondetailid  as  PRODUCTIONDETAILID,
            1 as SLNO,
            processid as PROCESSID,
            ':startdate' as STARTDATE,
            :starttime as STARTTIME,
            ':enddate' as ENDDATE,
            :endtime as ENDTIME
           from 
            Tindent
            where indentid=:indentid
";
                            string[] fromid1 = new string[] { "autoid", "productiondetailid", "ouid", "periodid", "startdate", "starttime", "enddate", "endtime", "indentid" };
                            // Dates are formatted as yyyy-MM-dd strings placed between quotes, and
                            // times are converted to integers by StringTimeToInetger, the same
                            // encoding used for the detail rows.
                            object[] toid1 = new object[] { id1, AutoNumberDTO.StartNumber + 1 + individualWorkOrderIndex, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, ProductionDTO.StartDate.ToString("yyyy-MM-dd"), CommonFunction.StringTimeToInetger(ProductionDTO.StartTime), ProductionDTO.EndDate.ToString("yyyy-MM-dd"), CommonFunction.StringTimeToInetger(ProductionDTO.EndTime), WorkOrderIds };
                            SQLQuery = CommonFunction.ChangedByNamedParam(SQLQuery, fromid1, toid1);
                            ISession.ExceuteQuery(SQLQuery, LoginDTO);

                            // Only the first process of the detail is expanded. Operations of any
                            // further process in the DTO are not written.
                            for (int i = 0; i < ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray.Count; i++)
                            {
                                if (Enduro == true)
                                {
                                    // Operation ids follow the process id. Continuing the example,
                                    // operations 0 and 1 get 5006 and 5007.
                                    id2 = oldId + 2 + individualWorkOrderIndex + i;
                                    int operationId = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].OperationId;
                                    // Each operation's own times and dates replace those on
                                    // ProductionDTO. This operation's row, its resource and
                                    // stoppage rows, and everything after the loop therefore see
                                    // the last operation's values.
                                    ProductionDTO.StartTime = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionOperationCalStartTime;
                                    ProductionDTO.EndTime = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionOperationCalEndTime;
                                    ProductionDTO.StartDate = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionOperationStartDate;
                                    ProductionDTO.EndDate = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionOperationEndDate;
                                    // The assigned id is stored back on the DTO operation, where
                                    // the caller and the later saves that receive the DTO can read
                                    // it.
                                    ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionOperationId = id2;
                                    SQLQuery = @"insert into TPRODUCTIONOPERATION
                select 
                 :autoid as  PRODUCTIONOPERATIONID,
                :productionprocessid  as  PRODUCTIONPROCESSID,
                1 as SLNO,
                :operationid as OPERATIONID,
                ':startdate' as STARTDATE,
                :starttime as STARTTIME,
                ':enddate' as ENDDATE,
                :endtime as ENDTIME

                from 
                Tindent
                where indentid=:indentid 
";
                                    string[] fromid4 = new string[] { "autoid", "productionprocessid", "ouid", "periodid", "startdate", "starttime", "enddate", "endtime", "indentid", "operationid" };
                                    // The operation row uses the same date and time encoding as
                                    // the process row and carries the DTO's OperationId.
                                    object[] toid4 = new object[] { id2, id1, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, ProductionDTO.StartDate.ToString("yyyy-MM-dd"), CommonFunction.StringTimeToInetger(ProductionDTO.StartTime), ProductionDTO.EndDate.ToString("yyyy-MM-dd"), CommonFunction.StringTimeToInetger(ProductionDTO.EndTime), WorkOrderIds, operationId };
                                    SQLQuery = CommonFunction.ChangedByNamedParam(SQLQuery, fromid4, toid4);
                                    ISession.ExceuteQuery(SQLQuery, LoginDTO);
                                    if (Resource == true)
                                    {
                                        // The resource type is loaded once per operation from the
                                        // header ResourceTypeId left by the scan, not per
                                        // resource. Its capacity UOM becomes the UOM of every
                                        // resource row of the operation.
                                        Evrenia.CostingDAL.Poco.ResourceType resourcetype = ISession.Get<Evrenia.CostingDAL.Poco.ResourceType>(ProductionDTO.ResourceTypeId);
                                        for (int j = 0; j < ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray.Count; j++)
                                        {
                                            int resourcetypeid = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ResourceTypeId; //ResourceTypeId
                                            int machineid = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].MachineId;//WorkCenterId
                                            int employeeid = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].EmployeeId;//ResourceId
                                            // The resource's own ResourceId is bound to
                                            // :resourceid, separately from the employee and
                                            // machine ids.
                                            int checkingresourceid = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ResourceId;

                                            // Each resource draws its own block of count + 10
                                            // numbers, and its id is that block's start + pass +
                                            // operation index + resource index. The same value is
                                            // later stamped on its stoppages as
                                            // PRODUCTIONRESOURCEID.
                                            AutoNumberDTO AutoNumberDTO1 = ISession.GetNumber(ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray.Count + 10, "PRODUCTION", LoginDTO);
                                            // The insert lists no columns, so the values must stay
                                            // in TPRODUCTIONRESOURCE's column order. SLNO is fixed
                                            // at 1, the duration is the header Duration from the
                                            // scan, and machine speed is 0.
                                            SQLQuery = @"insert into TPRODUCTIONRESOURCE values (:autoid,:productionid,:productiondetailid,:productionprocessid,:productionoperationid,1,:resourceid,:resourcetypeid,:machineid,:employeeid,:duration,':startdate',:starttime,':enddate',:endtime,:quantity,:uomid ,:machinespeed)";
                                            string[] fromid5 = new string[] { "autoid", "productionid", "productiondetailid", "productionprocessid", "productionoperationid", "resourcetypeid", "machineid", "employeeid", "duration", "startdate", "starttime", "enddate", "endtime", "quantity", "uomid", "indentid", "machinespeed", "resourceid" };
                                            // The header id is Autoid, the detail id is
                                            // StartNumber + 1 + pass (the same detail the items
                                            // point at), and the quantity is the resource's own
                                            // ProductionResourceQuantity.
                                            object[] toid5 = new object[] { AutoNumberDTO1.StartNumber + individualWorkOrderIndex + i + j, Autoid, AutoNumberDTO.StartNumber + 1 + individualWorkOrderIndex, id1, id2, resourcetypeid, machineid, employeeid, ProductionDTO.Duration, ProductionDTO.StartDate.ToString("yyyy-MM-dd"), CommonFunction.StringTimeToInetger(ProductionDTO.StartTime), ProductionDTO.EndDate.ToString("yyyy-MM-dd"), CommonFunction.StringTimeToInetger(ProductionDTO.EndTime), ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ProductionResourceQuantity, resourcetype.CapacityUOM.Id, ProductionDTO.WorkOrderId, 0, checkingresourceid };
                                            SQLQuery = CommonFunction.ChangedByNamedParam(SQLQuery, fromid5, toid5);
                                            ISession.ExceuteQuery(SQLQuery, LoginDTO);

                                            // Stoppages are written only for resources that list
                                            // any; each such resource reserves count + 20 numbers
                                            // for them.
                                            if (ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ProductionStoppageArray.Count > 0)
                                            {
                                                AutoNumberDTO AutoNumberDTO2 = ISession.GetNumber(ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ProductionStoppageArray.Count + 20, "PRODUCTION", LoginDTO);
                                                for (int k = 0; k < ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ProductionStoppageArray.Count; k++)
                                                {
                                                    // Reason, remarks and duration are read from the DTO
                                                    // as sent; the duration is not recomputed from the
                                                    // stoppage times.
                                                    int stoppageReasonId = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ProductionStoppageArray[k].StoppageReasonId;
                                                    string stoppageRemarks = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ProductionStoppageArray[k].ProductionStoppageRemarks;
                                                    int stoppageduration = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ProductionStoppageArray[k].ProductionStoppageStoppageDuration;

                                                    SQLQuery = @"insert into TPRODUCTIONSTOPPAGE (PRODUCTIONSTOPPAGEID,PRODUCTIONID,PRODUCTIONDETAILID,PRODUCTIONPROCESSID,PRODUCTIONOPERATIONID,PRODUCTIONRESOURCEID,SLNO,STOPPAGEREASONID,STARTDATE,STARTTIME,ENDDATE,ENDTIME,STOPPAGEDURATION,REMARKS)
                values (:autoid,:productionid,:productiondetailid,:productionprocessid,:productionoperationid,:productionresourceid,:slno,:stoppagereasonid,':startdate',:starttime,':enddate',:endtime,:stoppageduration,':remarks' )
";
                                                    string[] fromidstoppage = new string[] { "autoid", "productionid", "productiondetailid", "productionprocessid", "productionoperationid", "productionresourceid", "slno", "stoppagereasonid", "startdate", "starttime", "enddate", "endtime", "stoppageduration", "remarks" };
                                                    // Stoppage id = block start + k + pass + operation +
                                                    // (resource index + 1) × resource count. For the
                                                    // first stoppage of the first of two resources on
                                                    // operation 0 in pass 0, that is start + 2. SLNO
                                                    // counts from 1, and the remarks are quote-escaped
                                                    // because they sit between quotes.
                                                    object[] toidstoppage = new object[] { AutoNumberDTO2.StartNumber + k + individualWorkOrderIndex + i + (j + 1) * ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray.Count, Autoid, AutoNumberDTO.StartNumber + 1 + individualWorkOrderIndex, id1, id2, AutoNumberDTO1.StartNumber + individualWorkOrderIndex + i + j, (k + 1), stoppageReasonId, ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ProductionStoppageArray[k].ProductionStoppageStartDate.ToString("yyyy-MM-dd"), CommonFunction.StringTimeToInetger(ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ProductionStoppageArray[k].ProductionStoppageCalStartTime), ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ProductionStoppageArray[k].ProductionStoppageEndDate.ToString("yyyy-MM-dd"), CommonFunction.StringTimeToInetger(ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ProductionStoppageArray[k].ProductionStoppageCalEndTime), stoppageduration, EscapeSqlLiteral(stoppageRemarks) };

                                                    SQLQuery = CommonFunction.ChangedByNamedParam(SQLQuery, fromidstoppage, toidstoppage);
                                                    ISession.ExceuteQuery(SQLQuery, LoginDTO);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // The next pass starts after this pass's operation ids: with a last
                            // operation id of 5007 and two operations, the new start is 5009. With
                            // no operations id2 stays 0, so the start becomes 0.
                            AutoNumberDTO.StartNumber = id2 + ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray.Count;
                        }
                    }
                    // A new save hands 0 to the lot, allocation and pack saves.
                    transfercount = 0;
                    transfercount = 0;
                }
                else/*if modification done*/
                {
                    // An edit first runs the delete statement built by ProductionDLL for the
                    // existing id, then updates the header in place and inserts fresh child rows.
                    // The log entry goes with the header update.
                    EventLogDTO eventlog = FillEventLogDTO.FillEventLog("Update Production With Number:" + production.Number, "", -1, LoginDTO.UserId, "", "", UserInput, LoginDTO.MachineIP, -1399999811, -1, -1, production.Id, -1, -1, LoginDTO);
                    string SQLQuery = ProductionDLL.DeleteProduction(production.Id);
                    // Runs as an update query in the same session, so if a later insert fails the
                    // rollback also restores what it removed.
                    ISession.ExceuteUpdateQuery(SQLQuery, LoginDTO);

                    if (!(production.Number != "" && production.Number != null) || production.Number == " ")
                    {
                    }

                    int itemcount = 0;
                    for (int i = 0; i < ProductionDTO.ProductionDetailArray.Count; i++)
                    {
                        for (int j = 0; j < ProductionDTO.ProductionDetailArray[i].ProductionItemsArray.Count; j++)
                        {
                            itemcount += 1;
                        }
                    }

                    // Uses the same reservation size as a new save, but the header keeps its
                    // existing id, so the block feeds only child ids.
                    int AutoNoCount = 1 + ProductionDTO.ProductionDetailArray.Count + itemcount + 120;
                    AutoNoCount = AutoNoCount * 20;

                    AutoNumberDTO AutoNumberDTO = ISession.GetNumber(AutoNoCount, "PRODUCTION", LoginDTO);
                    // oldArrivalId becomes the existing id, so the final copy-back leaves
                    // production.Id and ProductionDTO.ProductionId unchanged for an edit.
                    int AutoId = ProductionId;
                    oldArrivalId = AutoId;
                    // Updates the header row with the same id from a SELECT over the indent and
                    // its work center, producing the same values as a new save except that
                    // PATTERNID comes from the DTO. Most values are quoted and SQL Server converts
                    // them to the column types. CREATEDBYID and CREATEDON are reset to the current
                    // user and database time. If the indent or work center is missing, nothing is
                    // updated.
                    SQLQuery = @"UPDATE TPRODUCTION
SET    PRODUCTIONID = A.PRODUCTIONID,
       BIZTRANSACTIONTYPEID = A.BIZTRANSACTIONTYPEID,
       OUID = A.OUID,
       PERIODID = A.PERIODID,
       PRODUCTIONDATE = A.PRODUCTIONDATE,
       PRODUCTIONNUMBER = A.PRODUCTIONNUMBER,
       REFERENCEDATE = A.REFERENCEDATE,
       REFERENCENUMBER = A.REFERENCENUMBER,
       SELECTTYPE = A.SELECTTYPE,
       INCHARGEID = A.INCHARGEID,
       SHIFTID = A.SHIFTID,
       DEPARTMENTID = A.DEPARTMENTID,
       REMARKS = A.REMARKS,
       WORKCENTERID = A.WORKCENTERID,
       FROMSTOREID = A.FROMSTOREID,
       TOSTOREID = A.TOSTOREID,
       TYPE = A.TYPE,
       STATUS = A.STATUS,
       VERSION = A.VERSION,
       CREATEDBYID = A.CREATEDBYID,
       CREATEDON = A.CREATEDON,
       MODIFIEDBYID = A.MODIFIEDBYID,
       MODIFIEDON = A.MODIFIEDON,
       ISSTOCKPOST = A.ISSTOCKPOST,
       PATTERNID = A.PATTERNID 
FROM   (SELECT ':autoid'               AS PRODUCTIONID,
               ':biztransactiontypeid' AS BIZTRANSACTIONTYPEID,
               ':ouid'                 AS OUID,
               ':periodid'             AS PERIODID,
               ':date'                 AS PRODUCTIONDATE,--paramter 
               ':number'               AS PRODUCTIONNUMBER,
               ':date'                 REFERENCEDATE,--paramter 
               a.IndentNumber          REFERENCENUMBER,
               0                       AS SELECTTYPE,
               case when :inchargeid in(0,-1) then a.RECEIVEDBYID else :inchargeid end           AS INCHARGEID,--paramter
               ':shiftid'              AS SHIFTID,--paramter
               b.departmentid          AS DEPARTMENTID,
               ':remarks'                      AS REMARKS,
               b.WORKCENTERID          AS WORKCENTERID,
               ':fromstoreid'          AS FROMSTOREID,
               ':tostoreid'            AS TOSTOREID,
               :productiontype         AS TYPE,
               1                       AS STATUS,
               1                       VERSION,
               ':userid'               AS CREATEDBYID,
               Getdate()               AS CREATEDON,
               ':userid'               AS MODIFIEDBYID,
               Getdate()               AS MODIFIEDON,
               ':patternid'            AS PATTERNID,
               ':stockpost'            AS ISSTOCKPOST---parameter
        FROM   Tindent a,
               Mworkcenter b
        WHERE  a.indentid = ':indentid'
               AND a.workcenterid = b.workcenterid) a
WHERE  a.PRODUCTIONID = Tproduction.PRODUCTIONID 
";
                    string[] fromid = new string[] { "autoid", "biztransactiontypeid", "ouid", "periodid", "date", "number", "shiftid", "fromstoreid", "tostoreid", "userid", "stockpost", "indentid", "patternid", "productiontype" };
                    // Bound like the insert path, except that the id is AutoId, the existing
                    // header, and the pattern is the DTO's PatternId.
                    object[] toid = new object[] { AutoId, biztransaction.Id, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, ProductionDTO.ProductionDate.ToString("yyyy-MM-dd"), EscapeSqlLiteral(ProductionDTO.ProductionNumber), ProductionDTO.ShiftId, ProductionDTO.FromStoreId, ProductionDTO.ToStoreId, LoginDTO.UserId, CommitPhysicallyAsType, ProductionDTO.WorkOrderId, ProductionDTO.PatternId, ProductionDTO.ProductionType };
                    SQLQuery = CommonFunction.ChangedByNamedParam(SQLQuery, fromid, toid);
                    ISession.ExceuteQuery(SQLQuery, LoginDTO, eventlog);

                    // Runs the same per-work-order passes as a new save, with the child ids drawn
                    // from the new block. The differences are noted where they occur.
                    for (int individualWorkOrderIndex = 0; individualWorkOrderIndex < individualWorkOrderIds.Length; individualWorkOrderIndex++)
                    {
                        WorkOrderIds = individualWorkOrderIds[individualWorkOrderIndex];
                        // As in the insert path, the start is recorded for the ledger phase before
                        // this pass's ids are derived from it.
                        detailBlockStarts.Add(AutoNumberDTO.StartNumber);

                        for (int i = 0; i < production.ProductionDetailArray.Count; i++)
                        {
                            // Entity detail ids follow the SQL ids of the first pass. Item ids on
                            // the entity are not recalculated in this path.
                            production.ProductionDetailArray[i].Id = AutoNumberDTO.StartNumber + i + 1;
                        }

                        //When nestingplan is none take the Punched Quantities else Take the Transferred Quantities
                        TalraVia.Poco.IndentDetail indentdetailasa = ISession.Get<TalraVia.Poco.IndentDetail>(ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].IndentDetailId);
                        // Quantity selection works as in the insert path: the detail's own figures
                        // without a nesting plan, the current ProduceQuantity as good quantity
                        // with one.
                        if (indentdetailasa.NestingPlan.Id == -1)
                        {
                            ProductionDTO.GoodQuantity = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionDetailGoodQuantity;
                            ProductionDTO.RejectedQuantity = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionDetailRejectedQuantity;
                            ProductionDTO.ReworkQuantity = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionDetailReworkQuantity;
                            ProductionDTO.OtherQuantity = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionDetailOtherQuantity;
                            ProductionDTO.ProduceQuantity = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionDetailProductionQuantity;
                        }
                        else
                        {
                            ProductionDTO.GoodQuantity = ProductionDTO.ProduceQuantity;
                            ProductionDTO.RejectedQuantity = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionDetailRejectedQuantity;
                            ProductionDTO.ReworkQuantity = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionDetailReworkQuantity;
                            ProductionDTO.OtherQuantity = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionDetailOtherQuantity;
                        }

                        // Here the first operation's times are copied to the header before the
                        // detail insert, so each detail's STARTTIME and ENDTIME come from that
                        // operation rather than from the scan or the previous pass.
                        ProductionDTO.StartTime = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[0].ProductionOperationCalStartTime;
                        ProductionDTO.EndTime = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[0].ProductionOperationCalEndTime;
                        SQLQuery = @"insert into TPRODUCTIONDETAIL( 
            PRODUCTIONDETAILID, PRODUCTIONID, SLNO, LINKTYPEID, PRODUCTIONPLANDETAILID, PROCESSGROUPID,
            DOCUMENTDETAILID, INDENTDETAILID, ITEMID, SKUID, QUANTITY, UOMID, ALLOCATIONID,
            PRODUCTIONQUANTITY, GOODQUANTITY, REJECTEDQUANTITY, REWORKQUANTITY, OTHERQUANTITY,
            PROCESSCOST, MATERIALCOST, STOCKPOSTTYPE, READINGFROM, READINGTO, STARTTIME,
            ENDTIME, EXCESSSHORTAGEQUANTITY, OUTPUTWEIGHT, SKUWEIGHT)

             SELECT ( :autoid + Row_number () OVER (ORDER BY case when b.NESTINGPLANDETAILID=-1 then a.itemid else  b.NESTINGPLANDETAILID end ) ) AS PRODUCTIONDETAILID,
             :productionid                                                           AS PRODUCTIONID,
             ( Row_number () OVER (ORDER BY b.NESTINGPLANDETAILID) )     AS SLNO,
             a.LINKTYPEID,
             -1                                                          AS PRODUCTIONPLANDETAILID,
             -1                                                          AS PROCESSGROUPID,
             a.MMDETAILDOCUMENTDETAILID                                  AS DOCUMENTDETAILID,
             a.indentdetailid                                            AS INDENTDETAILID,
             CASE
             WHEN a.NESTINGPLANID = -1 THEN a.itemid
             ELSE b.ITEMID
             END                                                         AS ITEMID,
             CASE
             WHEN a.NESTINGPLANID = -1 THEN a.SKUID
             ELSE b.SKUID
             END                                                         AS SKUID,
             CASE
             WHEN a.NESTINGPLANID = -1 THEN :producequantity
             ELSE :producequantity*b.QUANTITY
             END                                                         AS QUANTITY,---Resoure punch Produce qunatity
             CASE
             WHEN a.NESTINGPLANID = -1 THEN c.STOCKUOMID
             ELSE d.STOCKUOMID
             END                                                         AS UOMID,
             a.ALLOCATIONID                                              AS ALLOCATIONID,
             case when    a.NESTINGPLANID = -1 Then :producequantity    else :producequantity*b.QUANTITY   end      AS PRODUCTIONQUANTITY,
             case when    a.NESTINGPLANID = -1 Then :goodquantity       else :goodquantity*b.QUANTITY   end      AS GOODQUANTITY,
             case when    a.NESTINGPLANID = -1 Then :rejecteduantity    else :rejecteduantity*b.QUANTITY   end      AS REJECTEDQUANTITY,
             case when    a.NESTINGPLANID = -1 Then :reworkquantity     else :reworkquantity*b.QUANTITY   end      AS REWORKQUANTITY,
             case when    a.NESTINGPLANID = -1 Then :otheruantity       else :otheruantity*b.QUANTITY   end      AS OTHERQUANTITY,
             isnull(CASE
             WHEN a.NESTINGPLANID = -1 THEN e.PROCESSCOST
             ELSE f.PROCESSCOST
             END    ,0)                                                     AS PROCESSCOST,
             isnull( CASE
             WHEN a.NESTINGPLANID = -1 THEN e.MATERIALCOST
             ELSE f.MATERIALCOST
             END   ,0)                                                      AS MATERIALCOST,
             :stockposttype                                                           AS STOCKPOSTTYPE, --(None=0,Input=1,Output=2,Waste=3,Previous=4)
             :readingfrom                                                           AS READINGFROM,
             1                                                           AS READINGTO,
             :starttime                                                  AS STARTTIME,
             :endtime                                                    AS ENDTIME,
             :excessshortagequantity                                     AS EXCESSSHORTAGEQUANTITY,
             :outputweight                                     AS OUTPUTWEIGHT,
             :skuweight                                     AS SKUWEIGHT
             FROM   TindentDetail a
               LEFT OUTER JOIN TINDENT ind
                 ON ( a.INDENTID = ind.INDENTID )
               LEFT OUTER JOIN TNESTINGPLANDETAIL b
                 ON( a.NESTINGPLANID = b.NESTINGPLANID )
               LEFT OUTER JOIN MITEM c
                 ON ( a.ITEMID = c.ITEMID )
               LEFT OUTER JOIN Mitem d
                 ON ( b.itemid = d.itemid )
               LEFT OUTER JOIN (select a.* from  MPRODUCTCOST a, MCOSTANALYSIS b where a.COSTANALYSISID=b.COSTANALYSISID and b.ISCOSTPOSTTOSTOCK<>0) e
                 ON ( e.type = 0
                      AND e.ouid = :ouid
                      AND e.fromdate <= ind.INDEntdate
                      AND e.todate >= ind.INDEntdate
                      AND a.ITEMID = e.ITEMID
                      AND a.SKUID = e.SKUID )
               LEFT OUTER JOIN (select a.* from  MPRODUCTCOST a, MCOSTANALYSIS b where a.COSTANALYSISID=b.COSTANALYSISID and b.ISCOSTPOSTTOSTOCK<>0) f
                 ON ( f.type = 0
                      AND f.ouid = :ouid
                      AND f.fromdate <= ind.INDEntdate
                      AND f.todate >= ind.INDEntdate
                      AND f.ITEMID = b.ITEMID
                      AND f.SKUID = b.SKUID )
              WHERE  a.indentid = :indentid
";
                        string[] fromid3 = new string[] { "autoid", "productionid", "ouid", "periodid", "producequantity", "allocationid", "goodquantity", "rejecteduantity", "reworkquantity", "otheruantity", "starttime", "endtime", "indentid", "stockposttype", "excessshortagequantity", "readingfrom", "outputweight", "skuweight" };
                        // Bound as in the insert path, with AutoId, the existing header id, as
                        // PRODUCTIONID.
                        object[] toid3 = new object[] { AutoNumberDTO.StartNumber + individualWorkOrderIndex, AutoId, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, ProductionDTO.ProduceQuantity, ProductionDTO.AllocationId, ProductionDTO.GoodQuantity, ProductionDTO.RejectedQuantity, ProductionDTO.ReworkQuantity, ProductionDTO.OtherQuantity, CommonFunction.StringTimeToInetger(ProductionDTO.StartTime), CommonFunction.StringTimeToInetger(ProductionDTO.EndTime), WorkOrderIds, Transfewrtock, 0, 0, 0, 0 };
                        SQLQuery = CommonFunction.ChangedByNamedParam(SQLQuery, fromid3, toid3);
                        ISession.ExceuteQuery(SQLQuery, LoginDTO);

                        // Writes the same item rows as the insert path, attached to detail id
                        // StartNumber + 1 + pass.
                        SQLQuery = @"insert into Tproductionitems(
            PRODUCTIONITEMID, PRODUCTIONDETAILID, SLNO, TYPE, ITEMID, SKUID, UOMID, GOODQUANTITY,
            REJECTEDQUANTITY, REWORKQUANTITY, OTHERQUANTITY, PACKQUANTITY, STOCKPOSTTYPE)
            select
            (:autoid + Row_number () OVER (ORDER BY mat.indentmaterialid ) ) as  PRODUCTIONITEMID,
            :productiondetail  as  PRODUCTIONDETAILID,
            ( Row_number () OVER (ORDER BY mat.indentmaterialid) )     AS SLNO,
            0  as  TYPE,
            mat.itemId as ITEMID,
            mat.skuid SKUID,
            mat.uomid UOMID,
            case when a.NESTINGPLANID<>-1 then :produceduantity else  :produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end GOODQUANTITY,--produceduantity instead of 1
            isnull(mat.REJECTEDQUANTITY,0) REJECTEDQUANTITY,
            isnull(mat.REWORKQUANTITY,0) REWORKQUANTITY,
            isnull(mat.OTHERQUANTITY,0) OTHERQUANTITY,
            :produceduantity PACKQUANTITY,
            case when mat.Type=0 then 1 else 2 end  as STOCKPOSTTYPE
            FROM TindentDetail a
                     LEFT OUTER JOIN TINDENT ind
                       ON ( a.INDENTID = ind.INDENTID )   
                     LEFT OUTER JOIN MITEM c
                       ON ( a.ITEMID = c.ITEMID )
                     LEFT OUTER JOIN (select a.* from  MPRODUCTCOST a, MCOSTANALYSIS b where a.COSTANALYSISID=b.COSTANALYSISID and b.ISCOSTPOSTTOSTOCK<>0) e
                       ON ( e.type = 0
                            AND e.ouid =:ouid
                            AND e.fromdate <= ind.INDEntdate
                            AND e.todate >= ind.INDEntdate
                            AND a.ITEMID = e.ITEMID
                            AND a.SKUID = e.SKUID )
           LEFT OUTER JOIN TINDENTMATERIAL  mat on(mat.INDENTDETAILID=a.INDENTDETAILID)
           where ind.indentid=:indentid
           and mat.TYPEOFDATA=0 ORDER BY mat.indentmaterialid
";
                        string[] fromid2 = new string[] { "autoid", "productiondetail", "ouid", "periodid", "produceduantity", "indentid" };
                        // Item ids again start after StartNumber + (pass + 1) × detail count.
                        object[] toid2 = new object[] { ((individualWorkOrderIndex + 1) * ProductionDTO.ProductionDetailArray.Count) + AutoNumberDTO.StartNumber, AutoNumberDTO.StartNumber + 1 + individualWorkOrderIndex, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, ProductionDTO.ProduceQuantity, WorkOrderIds };
                        SQLQuery = CommonFunction.ChangedByNamedParam(SQLQuery, fromid2, toid2);
                        ISession.ExceuteQuery(SQLQuery, LoginDTO);

                        int id1 = 0, id2 = 0;
                        if (allowMultipleMachine == true)
                        {
                            // Unlike the insert path, the item count comes from the first detail
                            // on every pass. With a start of 6000, two details and two items on
                            // detail 0, pass 1 gives an oldId of 6004 and a process id of 6006.
                            int oldId = AutoNumberDTO.StartNumber + ProductionDTO.ProductionDetailArray.Count + ProductionDTO.ProductionDetailArray[0].ProductionItemsArray.Count;
                            id1 = oldId + 1 + individualWorkOrderIndex;
                            SQLQuery = @"insert into TPRODUCTIONPROCESS
            select 
            :autoid as  PRODUCTIONPROCESSID,
            :productiondetailid  as  PRODUCTIONDETAILID,
            1 as SLNO,
            processid as PROCESSID,
            ':startdate' as STARTDATE,
            :starttime as STARTTIME,
            ':enddate' as ENDDATE,
            :endtime as ENDTIME
           from 
            Tindent
            where indentid=:indentid
";
                            string[] fromid1 = new string[] { "autoid", "productiondetailid", "ouid", "periodid", "startdate", "starttime", "enddate", "endtime", "indentid" };
                            // The process row takes the start and end left on ProductionDTO, which
                            // on this path were set from the first operation of this detail.
                            object[] toid1 = new object[] { id1, AutoNumberDTO.StartNumber + 1 + individualWorkOrderIndex, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, ProductionDTO.StartDate.ToString("yyyy-MM-dd"), CommonFunction.StringTimeToInetger(ProductionDTO.StartTime), ProductionDTO.EndDate.ToString("yyyy-MM-dd"), CommonFunction.StringTimeToInetger(ProductionDTO.EndTime), WorkOrderIds };
                            SQLQuery = CommonFunction.ChangedByNamedParam(SQLQuery, fromid1, toid1);
                            ISession.ExceuteQuery(SQLQuery, LoginDTO);

                            // Only the first process's operations are written, each with id oldId
                            // + 2 + pass + operation index.
                            for (int i = 0; i < ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray.Count; i++)
                            {
                                if (Enduro == true)
                                {
                                    id2 = oldId + 2 + individualWorkOrderIndex + i;
                                    SQLQuery = @"insert into TPRODUCTIONOPERATION
                select 
                 :autoid as  PRODUCTIONOPERATIONID,
                :productionprocessid  as  PRODUCTIONPROCESSID,
                1 as SLNO,
                :operationid as OPERATIONID,
                ':startdate' as STARTDATE,
                :starttime as STARTTIME,
                ':enddate' as ENDDATE,
                :endtime as ENDTIME

                from 
                Tindent
                where indentid=:indentid 
";
                                    int operationId = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].OperationId;
                                    ProductionDTO.StartTime = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionOperationCalStartTime;
                                    ProductionDTO.EndTime = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionOperationCalEndTime;
                                    ProductionDTO.StartDate = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionOperationStartDate;
                                    ProductionDTO.EndDate = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionOperationEndDate;
                                    // As in the insert path, the new operation id is written back
                                    // onto the DTO operation.
                                    ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionOperationId = id2;
                                    string[] fromid4 = new string[] { "autoid", "productionprocessid", "ouid", "periodid", "startdate", "starttime", "enddate", "endtime", "indentid", "operationid" };
                                    object[] toid4 = new object[] { id2, id1, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, ProductionDTO.StartDate.ToString("yyyy-MM-dd"), CommonFunction.StringTimeToInetger(ProductionDTO.StartTime), ProductionDTO.EndDate.ToString("yyyy-MM-dd"), CommonFunction.StringTimeToInetger(ProductionDTO.EndTime), WorkOrderIds, operationId };
                                    SQLQuery = CommonFunction.ChangedByNamedParam(SQLQuery, fromid4, toid4);
                                    ISession.ExceuteQuery(SQLQuery, LoginDTO);
                                    if (Resource == true)
                                    {
                                        // The resource type again comes from the header
                                        // ResourceTypeId left by the scan.
                                        Evrenia.CostingDAL.Poco.ResourceType resourcetype = ISession.Get<Evrenia.CostingDAL.Poco.ResourceType>(ProductionDTO.ResourceTypeId);
                                        for (int j = 0; j < ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray.Count; j++)
                                        {
                                            int resourcetypeid = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ResourceTypeId; //ResourceTypeId
                                            int machineid = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].MachineId;//WorkCenterId
                                            int employeeid = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].EmployeeId;//ResourceId

                                            int checkingresourceid = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ResourceId;

                                            // Resource ids again come from a per-resource block of
                                            // count + 10.
                                            AutoNumberDTO AutoNumberDTO1 = ISession.GetNumber(ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray.Count + 10, "PRODUCTION", LoginDTO);
                                            SQLQuery = @"insert into TPRODUCTIONRESOURCE values (:autoid,:productionid,:productiondetailid,:productionprocessid,:productionoperationid,1,:resourceid,:resourcetypeid,:machineid,:employeeid,:duration,':startdate',:starttime,':enddate',:endtime,:quantity,:uomid ,:machinespeed)";

                                            string[] fromid5 = new string[] { "autoid", "productionid", "productiondetailid", "productionprocessid", "productionoperationid", "resourcetypeid", "machineid", "employeeid", "duration", "startdate", "starttime", "enddate", "endtime", "quantity", "uomid", "indentid", "machinespeed", "resourceid" };
                                            // Bound as in the insert path, with AutoId as the
                                            // header id.
                                            object[] toid5 = new object[] { AutoNumberDTO1.StartNumber + individualWorkOrderIndex + i + j, AutoId, AutoNumberDTO.StartNumber + 1 + individualWorkOrderIndex, id1, id2, resourcetypeid, machineid, employeeid, ProductionDTO.Duration, ProductionDTO.StartDate.ToString("yyyy-MM-dd"), CommonFunction.StringTimeToInetger(ProductionDTO.StartTime), ProductionDTO.EndDate.ToString("yyyy-MM-dd"), CommonFunction.StringTimeToInetger(ProductionDTO.EndTime), ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ProductionResourceQuantity, resourcetype.CapacityUOM.Id, ProductionDTO.WorkOrderId, 0, checkingresourceid };
                                            SQLQuery = CommonFunction.ChangedByNamedParam(SQLQuery, fromid5, toid5);
                                            ISession.ExceuteQuery(SQLQuery, LoginDTO);

                                            if (ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ProductionStoppageArray.Count > 0)
                                            {
                                                // In this path the stoppage block is count + 10
                                                // numbers; ids use the same formula as the insert
                                                // path.
                                                AutoNumberDTO AutoNumberDTO2 = ISession.GetNumber(ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ProductionStoppageArray.Count + 10, "PRODUCTION", LoginDTO);
                                                for (int k = 0; k < ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ProductionStoppageArray.Count; k++)
                                                {
                                                    int stoppageReasonId = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ProductionStoppageArray[k].StoppageReasonId;
                                                    string stoppageRemarks = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ProductionStoppageArray[k].ProductionStoppageRemarks;
                                                    int stoppageduration = ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ProductionStoppageArray[k].ProductionStoppageStoppageDuration;

                                                    SQLQuery = @"insert into TPRODUCTIONSTOPPAGE (PRODUCTIONSTOPPAGEID,PRODUCTIONID,PRODUCTIONDETAILID,PRODUCTIONPROCESSID,PRODUCTIONOPERATIONID,PRODUCTIONRESOURCEID,SLNO,STOPPAGEREASONID,STARTDATE,STARTTIME,ENDDATE,ENDTIME,STOPPAGEDURATION,REMARKS)
                values (:autoid,:productionid,:productiondetailid,:productionprocessid,:productionoperationid,:productionresourceid,:slno,:stoppagereasonid,':startdate',:starttime,':enddate',:endtime,:stoppageduration,':remarks' )
";
                                                    string[] fromidstoppage = new string[] { "autoid", "productionid", "productiondetailid", "productionprocessid", "productionoperationid", "productionresourceid", "slno", "stoppagereasonid", "startdate", "starttime", "enddate", "endtime", "stoppageduration", "remarks" };
                                                    // Values are read straight from the DTO stoppage
                                                    // rather than through the locals above, and the
                                                    // remarks are escaped in the same way.
                                                    object[] toidstoppage = new object[] { AutoNumberDTO2.StartNumber + k + individualWorkOrderIndex + i + (j + 1) * ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray.Count, AutoId, AutoNumberDTO.StartNumber + 1 + individualWorkOrderIndex, id1, id2, AutoNumberDTO1.StartNumber + individualWorkOrderIndex + i + j, (k + 1), ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ProductionStoppageArray[k].StoppageReasonId, ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ProductionStoppageArray[k].ProductionStoppageStartDate.ToString("yyyy-MM-dd"), CommonFunction.StringTimeToInetger(ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ProductionStoppageArray[k].ProductionStoppageCalStartTime), ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ProductionStoppageArray[k].ProductionStoppageEndDate.ToString("yyyy-MM-dd"), CommonFunction.StringTimeToInetger(ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ProductionStoppageArray[k].ProductionStoppageCalEndTime), ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ProductionStoppageArray[k].ProductionStoppageStoppageDuration, EscapeSqlLiteral(ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray[i].ProductionResourceArray[j].ProductionStoppageArray[k].ProductionStoppageRemarks) };

                                                    SQLQuery = CommonFunction.ChangedByNamedParam(SQLQuery, fromidstoppage, toidstoppage);
                                                    ISession.ExceuteQuery(SQLQuery, LoginDTO);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Advances the start past this pass's operations, as in the insert
                            // path.
                            AutoNumberDTO.StartNumber = id2 + ProductionDTO.ProductionDetailArray[individualWorkOrderIndex].ProductionProcessArray[0].ProductionOperationArray.Count;
                        }
                    }
                    // An edit hands 1 to the lot, allocation and pack saves.
                    transfercount = 1;
                }

                // Lots are saved only when the transaction type's IsBatchDetails equals
                // IsBatchDetails.No and the DTO carries lots. The call shares the session and
                // receives the entity with this save's detail ids and the production header id it
                // was converted with.
                if (biztransaction.IsBatchDetails == (int)IsBatchDetails.No && ProductionDTO.ProductionLotArray.Count != 0)
                {
                    LotLib LotLib = new LotLib();
                    LotLib.LotDetailSave(ProductionDTO, production, transfercount, EntityConstant.ObjectProduction, LoginDTO, ISession);
                }

                // A ProductionIsStockPost of 3 skips every stock-ledger insert and delete below;
                // allocation, status, NCR and pack steps still run.
                if (ProductionDTO.ProductionIsStockPost != 3)
                {
                    // Only StartNumber is used. It is reloaded from detailBlockStarts for each
                    // pass, so the ledger detail references reproduce the ids computed during the
                    // inserts.
                    AutoNumberDTO AutoNumberDTO = new AutoNumberDTO();
                    if (ProductionId == 0)
                    {
                        for (int individualWorkOrderIndex = 0; individualWorkOrderIndex < individualWorkOrderIds.Length; individualWorkOrderIndex++)
                        {
                            // The ledger binds :productiondetailid to this start + pass and
                            // numbers its rows with the same ORDER BY as the detail insert, so
                            // each output row's OBJECTDETAILID equals the detail id written for
                            // that item.
                            AutoNumberDTO.StartNumber = detailBlockStarts[individualWorkOrderIndex];
                            // None and Output post the produced items, and None also posts
                            // consumption of the previous process's item. Input and Output post
                            // all material consumption further down. Previous posts nothing here.
                            if (biztransaction.TransferStockPostType == (int)TransferStockPostType.None || biztransaction.TransferStockPostType == (int)TransferStockPostType.Output)
                            {
                                // Posts produced stock into the to-store with STOCKPOSTTYPE 0, one
                                // row per indent detail or nesting-plan detail whose item has
                                // ISSTOCKPOSTING 0. Actual quantity adds good, rejected, rework
                                // and other, so 8 + 1 + 1 + 0 gives 10. Posted value is good
                                // quantity times the product cost's TOTALCOST, 0 without a cost
                                // row, so 8 × 12.5 gives 100. Currency and delivery type come from
                                // the transaction type.
                                string SQLQuery = @"INSERT INTO TSTOCKLEDGER(
             STOCKLEDGERNUMBER,STOCKLEDGERDATE,REFERENCENUMBER,REFERENCEDATE,OUID,BIZTRANSACTIONTYPEID,OBJECTTYPEID,
             OBJECTID,LOCATIONTYPE,ALLOCATIONID,STOREID,WORKCENTERID,PARTYBRANCHID,ITEMID,
             SKUID,STOCKPOSTTYPE,MATERIALOWNERSHIPTYPE,TRANSACTIONQUANTITY,UOMID,CONVERSIONFACTOR,
             QUANTITY,PACKQUANTITY,PACKID,WEIGHT,CURRENCYID,RATECONVERSIONFACTOR,RATE,
             RATEPERUOMID,COST,POSTEDCOST,POSTEDVALUE,GOODQUANTITY,REJECTEDQUANTITY,REWORKQUANTITY,
             OTHERQUANTITY,TRANSACTIONACTUALQUANTITY,ACTUALQUANTITY,TRANSACTIONUOMID,OBJECTDETAILTYPEID,
             OBJECTDETAILID,DELIVERYTYPE,MATERIALCOST,PROCESSCOST,CHARGESCOST,REVENUE,INDENTDETAILID )
             SELECT ':number'          AS STOCKLEDGERNUMBER,
            ':date'   AS STOCKLEDGERDATE,
            ind.indentNumber     AS REFERENCENUMBER,
            ':date'          AS REFERENCEDATE,
            :ouid AS OUID,
            :biztransactiontypeid      AS BIZTRANSACTIONTYPEID,
            -1399999705 AS OBJECTTYPEID,
            :productionid        AS OBJECTID,
            0           AS LOCATIONTYPE,
            a.AllocationId          AS ALLOCATIONID,
            :tostoreid          AS STOREID,
            ind.WORKCENTERID          AS WORKCENTERID,
            -1          AS PARTYBRANCHID,
            CASE
              WHEN a.NESTINGPLANID = -1 THEN a.ITEMID
              ELSE b.ITEMID
            END         AS ITEMID,
            CASE
              WHEN a.NESTINGPLANID = -1 THEN a.SKUID
              ELSE b.SKUID
            END         AS SKUId,
            0           AS STOCKPOSTTYPE,
            0           AS MATERIALOWNERSHIPTYPE,
            case when    a.NESTINGPLANID = -1 Then :goodquantity       else :goodquantity*b.QUANTITY   end    as TRANSACTIONQUANTITY,
            CASE
              WHEN a.NESTINGPLANID = -1 THEN c.STOCKUOMID
              ELSE d.STOCKUOMID
            END         AS UOMId,
            1           AS CONVERSIONFACTOR,
            case when    a.NESTINGPLANID = -1 Then :goodquantity       else :goodquantity*b.QUANTITY   end as Quantity,
            0           AS PACKQUANTITY,
            -1          AS PACKID,
            0           AS WEIGHT,
            vvv.CURRENCYID   AS CURRENCYID,
            0           AS RATECONVERSIONFACTOR,
            isnull(CASE  WHEN a.NESTINGPLANID = -1 THEN e.TOTALCOST  ELSE f.TOTALCOST END    ,0) AS RATE,

            CASE
              WHEN a.NESTINGPLANID = -1 THEN c.PURCHASEUOMID
              ELSE d.PURCHASEUOMID
            END         AS RateperUOMId,          
            isnull(CASE  WHEN a.NESTINGPLANID = -1 THEN e.TOTALCOST  ELSE f.TOTALCOST END    ,0)         AS COST,           
              isnull(CASE  WHEN a.NESTINGPLANID = -1 THEN e.TOTALCOST  ELSE f.TOTALCOST END    ,0)        AS POSTEDCOST,             
             (case when    a.NESTINGPLANID = -1 Then :goodquantity       else :goodquantity*b.QUANTITY   end )* isnull(CASE  WHEN a.NESTINGPLANID = -1 THEN e.TOTALCOST  ELSE f.TOTALCOST END    ,0)            AS POSTEDVALUE,
             case when    a.NESTINGPLANID = -1 Then :goodquantity       else :goodquantity*b.QUANTITY   end as GOODQUANTITY,
             case when    a.NESTINGPLANID = -1 Then :rejquantity       else :rejquantity*b.QUANTITY   end           AS REJECTEDQUANTITY,
             case when    a.NESTINGPLANID = -1 Then :reworkquantity       else :reworkquantity*b.QUANTITY   end           AS REWORKQUANTITY,
             case when    a.NESTINGPLANID = -1 Then :othquantity       else :othquantity*b.QUANTITY   end           AS OTHERQUANTITY,

            ((case when    a.NESTINGPLANID = -1 Then :goodquantity       else :goodquantity*b.QUANTITY   end)+(case when    a.NESTINGPLANID = -1 Then :rejquantity       else :rejquantity*b.QUANTITY   end)+(case when    a.NESTINGPLANID = -1 Then :reworkquantity       else :reworkquantity*b.QUANTITY   end )+(case when    a.NESTINGPLANID = -1 Then :othquantity       else :othquantity*b.QUANTITY   end ))           AS TRANSACTIONACTUALQUANTITY,

            ((case when    a.NESTINGPLANID = -1 Then :goodquantity       else :goodquantity*b.QUANTITY   end)+(case when    a.NESTINGPLANID = -1 Then :rejquantity       else :rejquantity*b.QUANTITY   end)+(case when    a.NESTINGPLANID = -1 Then :reworkquantity       else :reworkquantity*b.QUANTITY   end )+(case when    a.NESTINGPLANID = -1 Then :othquantity       else :othquantity*b.QUANTITY   end ))             AS ACTUALQUANTITY,
             Case  WHEN a.NESTINGPLANID = -1 THEN c.STOCKUOMID
              ELSE d.STOCKUOMID
            END       TRANSACTIONUOMID,
            -1399999703  AS OBJECTDETAILTYPEID,
             (   :productiondetailid   + Row_number () OVER (ORDER BY case when b.NESTINGPLANDETAILID=-1 then a.itemid else  b.NESTINGPLANDETAILID end ) )        AS OBJECTDETAILID -- ProdDetail.PRODUCTIONDETAILID  paramentrer
            ,vvv.DEFAULTDELIVERYTYPE as DELIVERYTYPE
            ,isnull(CASE  WHEN a.NESTINGPLANID = -1 THEN e.MATERIALCOST                      else f.MATERIALCOST                      end,0) as MaterialCost,
            isnull (CASE  WHEN a.NESTINGPLANID = -1 THEN e.MATERIALPROCESSCOST+e.PROCESSCOST else f.MATERIALPROCESSCOST+f.PROCESSCOST  end,0) as ProcessCost,
            isnull (CASE  WHEN a.NESTINGPLANID = -1 THEN e.MATERIALCHARGESCOST+e.CHARGESCOST else f.MATERIALCHARGESCOST+f.CHARGESCOST  end,0) as ChargesCost,
            isnull (CASE  WHEN a.NESTINGPLANID = -1 THEN e.MATERIALREVENUE+e.REVENUE         else  f.MATERIALREVENUE+f.REVENUE        end,0) as Revenue,
            A.INDENTDETAILID
           
        FROM   TindentDetail a
            LEFT OUTER JOIN TINDENT ind
              ON ( a.INDENTID = ind.INDENTID )
            LEFT OUTER JOIN TNESTINGPLANDETAIL b
              ON( a.NESTINGPLANID = b.NESTINGPLANID )
            LEFT OUTER JOIN MITEM c
              ON ( a.ITEMID = c.ITEMID )
            LEFT OUTER JOIN Mitem d
              ON ( b.itemid = d.itemid )
            LEFT OUTER JOIN (select a.* from  MPRODUCTCOST a, MCOSTANALYSIS b where a.COSTANALYSISID=b.COSTANALYSISID and b.ISCOSTPOSTTOSTOCK<>0) e
              ON ( e.type = 0
                   AND e.ouid = :ouid
                   AND e.fromdate <= ind.INDEntdate
                   AND e.todate >= ind.INDEntdate
                   AND a.ITEMID = e.ITEMID
                   AND a.SKUID = e.SKUID )
            LEFT OUTER JOIN (select a.* from  MPRODUCTCOST a, MCOSTANALYSIS b where a.COSTANALYSISID=b.COSTANALYSISID and b.ISCOSTPOSTTOSTOCK<>0) f
              ON ( f.type = 0
                   AND f.ouid =:ouid
                   AND f.fromdate <= ind.INDEntdate
                   AND f.todate >= ind.INDEntdate
                   AND f.ITEMID = b.ITEMID
                   AND f.SKUID = b.SKUID )
             CROSS APPLY(SELECT CURRENCYID,DEFAULTDELIVERYTYPE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID=:biztransactiontypeid)vvv
             WHERE  a.indentid = :indentid     and  CASE   WHEN a.NESTINGPLANID = -1 THEN c.ISSTOCKPOSTING  ELSE d.ISSTOCKPOSTING  END =0
";
                                // OBJECTID is oldArrivalId. :indentid takes WorkOrderIds, which
                                // holds the id left by the last work-order pass, and the
                                // quantities are the header values left by that pass.
                                string[] fromid = new string[] { "productionid", "biztransactiontypeid", "ouid", "periodid", "date", "number", "indentid", "allocationid", "tostoreid", "productiondetailid", "goodquantity", "rejquantity", "reworkquantity", "othquantity" };
                                object[] toid = new object[] { oldArrivalId, biztransaction.Id, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, ProductionDTO.ProductionDate.ToString("yyyy-MM-dd"), EscapeSqlLiteral(ProductionDTO.ProductionNumber), WorkOrderIds, ProductionDTO.AllocationId, ProductionDTO.ToStoreId, AutoNumberDTO.StartNumber + individualWorkOrderIndex, ProductionDTO.GoodQuantity, ProductionDTO.RejectedQuantity, ProductionDTO.ReworkQuantity, ProductionDTO.OtherQuantity };
                                SQLQuery = CommonFunction.ChangedByNamedParam(SQLQuery, fromid, toid);

                                // Runs without an event log entry, in the same session as the
                                // header and child rows.
                                ISession.ExceuteQuery(SQLQuery, LoginDTO);
                                // Inside the None-or-Output branch this condition means None:
                                // consumption of the previous process's item is also posted.
                                if (biztransaction.TransferStockPostType != (int)TransferStockPostType.Output)
                                {
                                    // Runs once per previous-process row, which the earlier check
                                    // limits to exactly one.
                                    for (int lp = 0; lp < ProductionPreviousProcessDTO.Count; lp++)
                                    {
                                        // Posts materials out of the from-store, with
                                        // STOCKPOSTTYPE 1 for material type 0 and 0 otherwise.
                                        // Without a nesting plan the quantity is produced ×
                                        // finalquantity / planned (10 × 50 / 100 = 5). With a
                                        // nesting plan it is produced times a factor chosen by the
                                        // material's stock UOM type: type 1 uses the plan's sheet
                                        // weight (0 when absent), type 3 uses 1, and other types
                                        // use finalquantity / planned; a sheet weight of 2.5 with
                                        // 4 produced gives 10.
                                        SQLQuery = @"INSERT INTO TSTOCKLEDGER(
             STOCKLEDGERNUMBER,STOCKLEDGERDATE,REFERENCENUMBER,REFERENCEDATE,OUID,BIZTRANSACTIONTYPEID,OBJECTTYPEID,
             OBJECTID,LOCATIONTYPE,ALLOCATIONID,STOREID,WORKCENTERID,PARTYBRANCHID,ITEMID,
             SKUID,STOCKPOSTTYPE,MATERIALOWNERSHIPTYPE,TRANSACTIONQUANTITY,UOMID,CONVERSIONFACTOR,
             QUANTITY,PACKQUANTITY,PACKID,WEIGHT,CURRENCYID,RATECONVERSIONFACTOR,RATE,
             RATEPERUOMID,COST,POSTEDCOST,POSTEDVALUE,GOODQUANTITY,REJECTEDQUANTITY,REWORKQUANTITY,
             OTHERQUANTITY,TRANSACTIONACTUALQUANTITY,ACTUALQUANTITY,TRANSACTIONUOMID,OBJECTDETAILTYPEID,
             OBJECTDETAILID,DELIVERYTYPE,MATERIALCOST,PROCESSCOST,CHARGESCOST,REVENUE,INDENTDETAILID)
               SELECT ':number'          AS STOCKLEDGERNUMBER,
              ':date'   AS STOCKLEDGERDATE,
              ind.indentNumber     AS REFERENCENUMBER,
              ':date'          AS REFERENCEDATE,
              :ouid AS OUID,
              :biztransactiontypeid      AS BIZTRANSACTIONTYPEID,
              -1399999705 AS OBJECTTYPEID,
              :productionid        AS OBJECTID,-- production.PRODUCTIONID  paremter
              0           AS LOCATIONTYPE,
              a.AllocationId         AS ALLOCATIONID,
              :fromstoreid          AS STOREID,
              ind.WORKCENTERID          AS WORKCENTERID,
              -1          AS PARTYBRANCHID,
              mat.itemId  AS ITEMID,
              mat.skuid   AS SKUId,
               case when mat.Type=0 then 1 else 0 end    as STOCKPOSTTYPE,              
              0           AS MATERIALOWNERSHIPTYPE,
              CASE WHEN A.NESTINGPLANID<>-1 THEN  (case stkuom.UOMTYPE when 1 then isnull(np.sheetweight,0) when 3 then 1 else mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end) *:produceduantity else  :produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end  as TRANSACTIONQUANTITY,
              mat.uomid   AS UOMId,
              1           AS CONVERSIONFACTOR,
              CASE WHEN A.NESTINGPLANID<>-1 THEN  (case stkuom.UOMTYPE when 1 then isnull(np.sheetweight,0) when 3 then 1 else mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end)*:produceduantity else  :produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end as Quantity,
              0           AS PACKQUANTITY,
              -1          AS PACKID,
              0           AS WEIGHT,
              vvv.CURRENCYID          AS CURRENCYID,
              0           AS RATECONVERSIONFACTOR,             
              isnull(  e.TOTALCOST,0) AS RATE,
              mat.uomid            AS RATEPERUOMID,              
               isnull(  e.TOTALCOST,0)         AS COST,             
              isnull(  e.TOTALCOST,0)           AS POSTEDCOST,              
              (CASE WHEN A.NESTINGPLANID<>-1 THEN  (case stkuom.UOMTYPE when 1 then isnull(np.sheetweight,0) when 3 then 1 else mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end)*:produceduantity ELSE :produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end)*isnull(  e.TOTALCOST,0)             AS POSTEDVALUE,
              CASE WHEN  A.NESTINGPLANID<>-1 THEN  (case stkuom.UOMTYPE when 1 then isnull(np.sheetweight,0) when 3 then 1 else mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end)*:produceduantity ELSE  :produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) END as GOODQUANTITY,
              isnull(mat.REJECTEDQUANTITY,0)           AS REJECTEDQUANTITY,
              isnull(mat.REWORKQUANTITY,0)           AS REWORKQUANTITY,
              isnull(mat.OTHERQUANTITY,0)           AS OTHERQUANTITY,
              CASE WHEN A.NESTINGPLANID<>-1 THEN  (case stkuom.UOMTYPE when 1 then isnull(np.sheetweight,0) when 3 then 1 else mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end)*:produceduantity ELSE (:produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) ) end          AS TRANSACTIONACTUALQUANTITY,
              CASE WHEN A.NESTINGPLANID<>-1 THEN  (case stkuom.UOMTYPE when 1 then isnull(np.sheetweight,0) when 3 then 1 else mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end)*:produceduantity ELSE (:produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) ) end          AS ACTUALQUANTITY,
                mat.UOMID as  TRANSACTIONUOMID,
              -1399999648 AS OBJECTDETAILTYPEID,
               (:productionitemsid   + Row_number () OVER (ORDER BY mat.indentmaterialid ) )        AS OBJECTDETAILID -- ProdDetail.PRODUCTIONDETAILID  paramentrer
              ,vvv.DEFAULTDELIVERYTYPE as DELIVERYTYPE
            ,   isnull (e.MATERIALCOST ,0) as MaterialCost,
                isnull (e.MATERIALPROCESSCOST+e.PROCESSCOST,0) as ProcessCost,
                isnull(e.MATERIALCHARGESCOST+e.CHARGESCOST,0) as ChargesCost,
                isnull(e.MATERIALREVENUE+e.Revenue,0) as Revenue,
                A.INDENTDETAILID

            FROM   TindentDetail a
            OUTER APPLY (SELECT np.sheetweight FROM TNESTINGPLAN NP WHERE NP.NESTINGPLANID=A.NESTINGPLANID ) NP
                LEFT OUTER JOIN TINDENT ind
                  ON ( a.INDENTID = ind.INDENTID )   
                LEFT OUTER JOIN MITEM c
                  ON ( a.ITEMID = c.ITEMID )
        LEFT OUTER JOIN TINDENTMATERIAL  mat on(mat.INDENTDETAILID=a.INDENTDETAILID)
        LEFT OUTER JOIN MITEM  matitem on(mat.Itemid=matitem.Itemid)
        LEFT OUTER JOIN MUOM  stkuom on(matitem.STOCKUOMID=stkuom.UOMID)
                LEFT OUTER JOIN (select a.* from  MPRODUCTCOST a, MCOSTANALYSIS b where a.COSTANALYSISID=b.COSTANALYSISID and b.ISCOSTPOSTTOSTOCK<>0) e
                  ON ( e.type = 0
                       AND e.ouid =:ouid
                       AND e.fromdate <= ind.INDEntdate
                       AND e.todate >= ind.INDEntdate
                       AND mat.ITEMID = e.ITEMID
                       AND mat.SKUID = e.SKUID )
             CROSS APPLY(SELECT CURRENCYID,DEFAULTDELIVERYTYPE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID=:biztransactiontypeid)vvv
     where ind.indentid=:indentid
     and mat.TYPEOFDATA=0 and matitem.ISSTOCKPOSTING=0 
";

                                        string[] fromid1 = new string[] { "productionid", "biztransactiontypeid", "ouid", "periodid", "date", "number", "indentid", "allocationid", "fromstoreid", "productionitemsid", "goodquantity", "produceduantity" };
                                        // Items are referenced from start + (pass + 1) × detail
                                        // count, the same base used for that pass's item insert.
                                        object[] toid1 = new object[] { oldArrivalId, biztransaction.Id, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, ProductionDTO.ProductionDate.ToString("yyyy-MM-dd"), EscapeSqlLiteral(ProductionDTO.ProductionNumber), WorkOrderIds, ProductionDTO.AllocationId, ProductionDTO.FromStoreId, AutoNumberDTO.StartNumber + (individualWorkOrderIndex + 1) * ProductionDTO.ProductionDetailArray.Count, ProductionDTO.GoodQuantity, ProductionDTO.ProduceQuantity };
                                        SQLQuery = CommonFunction.ChangedByNamedParam(SQLQuery, fromid1, toid1);
                                        // The filter is appended after the last WHERE condition,
                                        // so it narrows consumption to the previous indent
                                        // detail's item and SKU; ROW_NUMBER then counts only the
                                        // rows that remain. The ORDER BY has to be appended after
                                        // it.
                                        SQLQuery += "  and mat.ItemId=" + ProductionPreviousProcessDTO[lp].PreviousItemId.ToString() + " and mat.skuId=" + ProductionPreviousProcessDTO[lp].PreviousSKUId.ToString();
                                        SQLQuery += "\r\norder by mat.indentmaterialid";
                                        // Both appended values are integers, so only digits are
                                        // concatenated into the statement.
                                        ISession.ExceuteQuery(SQLQuery, LoginDTO);
                                    }
                                }
                            }

                            // Posts every stock-posting material of the work order from the
                            // from-store, with the same quantity and cost rules as the
                            // previous-item consumption but without the item filter.
                            if (biztransaction.TransferStockPostType == (int)TransferStockPostType.Input || biztransaction.TransferStockPostType == (int)TransferStockPostType.Output)
                            {
                                string SQLQuery = @"INSERT INTO TSTOCKLEDGER(
             STOCKLEDGERNUMBER,STOCKLEDGERDATE,REFERENCENUMBER,REFERENCEDATE,OUID,BIZTRANSACTIONTYPEID,OBJECTTYPEID,
             OBJECTID,LOCATIONTYPE,ALLOCATIONID,STOREID,WORKCENTERID,PARTYBRANCHID,ITEMID,
             SKUID,STOCKPOSTTYPE,MATERIALOWNERSHIPTYPE,TRANSACTIONQUANTITY,UOMID,CONVERSIONFACTOR,
             QUANTITY,PACKQUANTITY,PACKID,WEIGHT,CURRENCYID,RATECONVERSIONFACTOR,RATE,
             RATEPERUOMID,COST,POSTEDCOST,POSTEDVALUE,GOODQUANTITY,REJECTEDQUANTITY,REWORKQUANTITY,
             OTHERQUANTITY,TRANSACTIONACTUALQUANTITY,ACTUALQUANTITY,TRANSACTIONUOMID,OBJECTDETAILTYPEID,
             OBJECTDETAILID,DELIVERYTYPE,MATERIALCOST,PROCESSCOST,CHARGESCOST,REVENUE,INDENTDETAILID)
               SELECT ':number'          AS STOCKLEDGERNUMBER,
              ':date'   AS STOCKLEDGERDATE,
              ind.indentNumber     AS REFERENCENUMBER,
              ':date'          AS REFERENCEDATE,
              :ouid AS OUID,
              :biztransactiontypeid      AS BIZTRANSACTIONTYPEID,
              -1399999705 AS OBJECTTYPEID,
              :productionid        AS OBJECTID,-- production.PRODUCTIONID  paremter
              0           AS LOCATIONTYPE,
              a.AllocationId         AS ALLOCATIONID,
              :fromstoreid          AS STOREID,
              ind.WORKCENTERID          AS WORKCENTERID,
              -1          AS PARTYBRANCHID,
              mat.itemId  AS ITEMID,
              mat.skuid   AS SKUId,
               case when mat.Type=0 then 1 else 0 end    as STOCKPOSTTYPE,              
              0           AS MATERIALOWNERSHIPTYPE,
              CASE WHEN A.NESTINGPLANID<>-1 THEN  (case stkuom.UOMTYPE when 1 then isnull(np.sheetweight,0) when 3 then 1 else mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end) *:produceduantity else  :produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end  as TRANSACTIONQUANTITY,
              mat.uomid   AS UOMId,
              1           AS CONVERSIONFACTOR,
              CASE WHEN A.NESTINGPLANID<>-1 THEN  (case stkuom.UOMTYPE when 1 then isnull(np.sheetweight,0) when 3 then 1 else mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end)*:produceduantity else  :produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end as Quantity,
              0           AS PACKQUANTITY,
              -1          AS PACKID,
              0           AS WEIGHT,
              vvv.CURRENCYID          AS CURRENCYID,
              0           AS RATECONVERSIONFACTOR,             
              isnull(  e.TOTALCOST,0) AS RATE,
              mat.uomid            AS RATEPERUOMID,              
               isnull(  e.TOTALCOST,0)         AS COST,             
              isnull(  e.TOTALCOST,0)           AS POSTEDCOST,              
              (CASE WHEN A.NESTINGPLANID<>-1 THEN  (case stkuom.UOMTYPE when 1 then isnull(np.sheetweight,0) when 3 then 1 else mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end)*:produceduantity ELSE :produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end)*isnull(  e.TOTALCOST,0)             AS POSTEDVALUE,
              CASE WHEN  A.NESTINGPLANID<>-1 THEN  (case stkuom.UOMTYPE when 1 then isnull(np.sheetweight,0) when 3 then 1 else mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end)*:produceduantity ELSE  :produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) END as GOODQUANTITY,
              isnull(mat.REJECTEDQUANTITY,0)           AS REJECTEDQUANTITY,
              isnull(mat.REWORKQUANTITY,0)           AS REWORKQUANTITY,
              isnull(mat.OTHERQUANTITY,0)           AS OTHERQUANTITY,
              CASE WHEN A.NESTINGPLANID<>-1 THEN  (case stkuom.UOMTYPE when 1 then isnull(np.sheetweight,0) when 3 then 1 else mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end)*:produceduantity ELSE (:produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) ) end          AS TRANSACTIONACTUALQUANTITY,
              CASE WHEN A.NESTINGPLANID<>-1 THEN  (case stkuom.UOMTYPE when 1 then isnull(np.sheetweight,0) when 3 then 1 else mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end)*:produceduantity ELSE (:produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) ) end          AS ACTUALQUANTITY,
                mat.UOMID as  TRANSACTIONUOMID,
              -1399999648 AS OBJECTDETAILTYPEID,
               (:productionitemsid   + Row_number () OVER (ORDER BY mat.indentmaterialid ) )        AS OBJECTDETAILID -- ProdDetail.PRODUCTIONDETAILID  paramentrer
              ,vvv.DEFAULTDELIVERYTYPE as DELIVERYTYPE
            ,   isnull (e.MATERIALCOST ,0) as MaterialCost,
                isnull (e.MATERIALPROCESSCOST+e.PROCESSCOST,0) as ProcessCost,
                isnull(e.MATERIALCHARGESCOST+e.CHARGESCOST,0) as ChargesCost,
                isnull(e.MATERIALREVENUE+e.Revenue,0) as Revenue,
                A.INDENTDETAILID

            FROM   TindentDetail a
            OUTER APPLY (SELECT np.sheetweight FROM TNESTINGPLAN NP WHERE NP.NESTINGPLANID=A.NESTINGPLANID ) NP
                LEFT OUTER JOIN TINDENT ind
                  ON ( a.INDENTID = ind.INDENTID )   
                LEFT OUTER JOIN MITEM c
                  ON ( a.ITEMID = c.ITEMID )
        LEFT OUTER JOIN TINDENTMATERIAL  mat on(mat.INDENTDETAILID=a.INDENTDETAILID)
        LEFT OUTER JOIN MITEM  matitem on(mat.Itemid=matitem.Itemid)
        LEFT OUTER JOIN MUOM  stkuom on(matitem.STOCKUOMID=stkuom.UOMID)
                LEFT OUTER JOIN (select a.* from  MPRODUCTCOST a, MCOSTANALYSIS b where a.COSTANALYSISID=b.COSTANALYSISID and b.ISCOSTPOSTTOSTOCK<>0) e
                  ON ( e.type = 0
                       AND e.ouid =:ouid
                       AND e.fromdate <= ind.INDEntdate
                       AND e.todate >= ind.INDEntdate
                       AND mat.ITEMID = e.ITEMID
                       AND mat.SKUID = e.SKUID )
             CROSS APPLY(SELECT CURRENCYID,DEFAULTDELIVERYTYPE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID=:biztransactiontypeid)vvv
     where ind.indentid=:indentid
     and mat.TYPEOFDATA=0 and matitem.ISSTOCKPOSTING=0 
";

                                string[] fromid1 = new string[] { "productionid", "biztransactiontypeid", "ouid", "periodid", "date", "number", "indentid", "allocationid", "fromstoreid", "productionitemsid", "goodquantity", "produceduantity" };
                                // Item references start at the block start + detail count, the
                                // same base the first pass used for its items.
                                object[] toid1 = new object[] { oldArrivalId, biztransaction.Id, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, ProductionDTO.ProductionDate.ToString("yyyy-MM-dd"), EscapeSqlLiteral(ProductionDTO.ProductionNumber), WorkOrderIds, ProductionDTO.AllocationId, ProductionDTO.FromStoreId, AutoNumberDTO.StartNumber + ProductionDTO.ProductionDetailArray.Count, ProductionDTO.GoodQuantity, ProductionDTO.ProduceQuantity };
                                SQLQuery = CommonFunction.ChangedByNamedParam(SQLQuery, fromid1, toid1);
                                SQLQuery += "\r\norder by mat.indentmaterialid";
                                ISession.ExceuteQuery(SQLQuery, LoginDTO);
                            }
                        }
                    }
                    else
                    {
                        //Updating the StockLedger
                        if (biztransaction.TransferStockPostType != (int)TransferStockPostType.Previous)
                        {
                            // Before reposting, unless the type is Previous, every ledger row of
                            // this OU whose object id is the production and whose object type is
                            // the production's fixed code is found with an entity query.
                            string SQLQuery = @"Select 
             stockledger.Id as StockLedgerId 
             from StockLedger stockledger        
             where  stockledger.ObjectId=:objectid and stockledger.ObjectType.Id=:objecttypeid and stockledger.OU.Id=:ouid
";
                            string[] fromid = new string[] { "ouid", "objectid", "objecttypeid" };
                            // ProductionId is the id sent for the edit. The same fixed object type
                            // code is stamped on the rows inserted below, so this lookup finds
                            // exactly what earlier saves posted for this production.
                            object[] toid = new object[] { LoginDTO.WorkOUId, ProductionId, -1399999705 };
                            SQLQuery = CommonFunction.ChangedByNamedParam(SQLQuery, fromid, toid);
                            List<TalraVia.DTO.Stock.StockLedgerDTO> StockLedgerDTO = ISession.GetDistinctFieldsFromEachTableQuery<TalraVia.DTO.Stock.StockLedgerDTO>(SQLQuery, LoginDTO);
                            // Rows are deleted one at a time by id through HQL, in the same
                            // session, so a later failure restores them on rollback.
                            for (int lp = 0; lp < StockLedgerDTO.Count; lp++)
                            {
                                SQLQuery = @"Delete from StockLedger stockledger where  stockledger.Id=:id";
                                // The id is an integer, so the plain text replacement inserts only
                                // digits.
                                SQLQuery = SQLQuery.Replace(":id", StockLedgerDTO[lp].StockLedgerId.ToString());
                                ISession.ExceuteHqlQuery(SQLQuery, LoginDTO);
                            }
                        }

                        // Reposting follows the same rules as a new save, except that OBJECTID
                        // comes from production.Id and previous-item consumption is gated on None
                        // directly.
                        for (int individualWorkOrderIndex = 0; individualWorkOrderIndex < individualWorkOrderIds.Length; individualWorkOrderIndex++)
                        {
                            // Restores the start recorded for this pass during the edit inserts,
                            // so the detail references match the freshly inserted detail ids.
                            AutoNumberDTO.StartNumber = detailBlockStarts[individualWorkOrderIndex];
                            if (biztransaction.TransferStockPostType == (int)TransferStockPostType.None || biztransaction.TransferStockPostType == (int)TransferStockPostType.Output)
                            {
                                string SQLQuery = @"INSERT INTO TSTOCKLEDGER(
             STOCKLEDGERNUMBER,STOCKLEDGERDATE,REFERENCENUMBER,REFERENCEDATE,OUID,BIZTRANSACTIONTYPEID,OBJECTTYPEID,
             OBJECTID,LOCATIONTYPE,ALLOCATIONID,STOREID,WORKCENTERID,PARTYBRANCHID,ITEMID,
             SKUID,STOCKPOSTTYPE,MATERIALOWNERSHIPTYPE,TRANSACTIONQUANTITY,UOMID,CONVERSIONFACTOR,
             QUANTITY,PACKQUANTITY,PACKID,WEIGHT,CURRENCYID,RATECONVERSIONFACTOR,RATE,
             RATEPERUOMID,COST,POSTEDCOST,POSTEDVALUE,GOODQUANTITY,REJECTEDQUANTITY,REWORKQUANTITY,
             OTHERQUANTITY,TRANSACTIONACTUALQUANTITY,ACTUALQUANTITY,TRANSACTIONUOMID,OBJECTDETAILTYPEID,
             OBJECTDETAILID,DELIVERYTYPE,MATERIALCOST,PROCESSCOST,CHARGESCOST,REVENUE,INDENTDETAILID )
             SELECT ':number'          AS STOCKLEDGERNUMBER,
            ':date'   AS STOCKLEDGERDATE,
            ind.indentNumber     AS REFERENCENUMBER,
            ':date'          AS REFERENCEDATE,
            :ouid AS OUID,
            :biztransactiontypeid      AS BIZTRANSACTIONTYPEID,
            -1399999705 AS OBJECTTYPEID,
            :productionid        AS OBJECTID,
            0           AS LOCATIONTYPE,
            a.AllocationId          AS ALLOCATIONID,
            :tostoreid          AS STOREID,
            ind.WORKCENTERID          AS WORKCENTERID,
            -1          AS PARTYBRANCHID,
            CASE
              WHEN a.NESTINGPLANID = -1 THEN a.ITEMID
              ELSE b.ITEMID
            END         AS ITEMID,
            CASE
              WHEN a.NESTINGPLANID = -1 THEN a.SKUID
              ELSE b.SKUID
            END         AS SKUId,
            0           AS STOCKPOSTTYPE,
            0           AS MATERIALOWNERSHIPTYPE,
            case when    a.NESTINGPLANID = -1 Then :goodquantity       else :goodquantity*b.QUANTITY   end    as TRANSACTIONQUANTITY,
            CASE
              WHEN a.NESTINGPLANID = -1 THEN c.STOCKUOMID
              ELSE d.STOCKUOMID
            END         AS UOMId,
            1           AS CONVERSIONFACTOR,
            case when    a.NESTINGPLANID = -1 Then :goodquantity       else :goodquantity*b.QUANTITY   end as Quantity,
            0           AS PACKQUANTITY,
            -1          AS PACKID,
            0           AS WEIGHT,
            vvv.CURRENCYID   AS CURRENCYID,
            0           AS RATECONVERSIONFACTOR,
            isnull(CASE  WHEN a.NESTINGPLANID = -1 THEN e.TOTALCOST  ELSE f.TOTALCOST END    ,0) AS RATE,

            CASE
              WHEN a.NESTINGPLANID = -1 THEN c.PURCHASEUOMID
              ELSE d.PURCHASEUOMID
            END         AS RateperUOMId,          
            isnull(CASE  WHEN a.NESTINGPLANID = -1 THEN e.TOTALCOST  ELSE f.TOTALCOST END    ,0)         AS COST,           
              isnull(CASE  WHEN a.NESTINGPLANID = -1 THEN e.TOTALCOST  ELSE f.TOTALCOST END    ,0)        AS POSTEDCOST,             
             (case when    a.NESTINGPLANID = -1 Then :goodquantity       else :goodquantity*b.QUANTITY   end )* isnull(CASE  WHEN a.NESTINGPLANID = -1 THEN e.TOTALCOST  ELSE f.TOTALCOST END    ,0)            AS POSTEDVALUE,
             case when    a.NESTINGPLANID = -1 Then :goodquantity       else :goodquantity*b.QUANTITY   end as GOODQUANTITY,
             case when    a.NESTINGPLANID = -1 Then :rejquantity       else :rejquantity*b.QUANTITY   end           AS REJECTEDQUANTITY,
             case when    a.NESTINGPLANID = -1 Then :reworkquantity       else :reworkquantity*b.QUANTITY   end           AS REWORKQUANTITY,
             case when    a.NESTINGPLANID = -1 Then :othquantity       else :othquantity*b.QUANTITY   end           AS OTHERQUANTITY,

            ((case when    a.NESTINGPLANID = -1 Then :goodquantity       else :goodquantity*b.QUANTITY   end)+(case when    a.NESTINGPLANID = -1 Then :rejquantity       else :rejquantity*b.QUANTITY   end)+(case when    a.NESTINGPLANID = -1 Then :reworkquantity       else :reworkquantity*b.QUANTITY   end )+(case when    a.NESTINGPLANID = -1 Then :othquantity       else :othquantity*b.QUANTITY   end ))           AS TRANSACTIONACTUALQUANTITY,

            ((case when    a.NESTINGPLANID = -1 Then :goodquantity       else :goodquantity*b.QUANTITY   end)+(case when    a.NESTINGPLANID = -1 Then :rejquantity       else :rejquantity*b.QUANTITY   end)+(case when    a.NESTINGPLANID = -1 Then :reworkquantity       else :reworkquantity*b.QUANTITY   end )+(case when    a.NESTINGPLANID = -1 Then :othquantity       else :othquantity*b.QUANTITY   end ))             AS ACTUALQUANTITY,
             Case  WHEN a.NESTINGPLANID = -1 THEN c.STOCKUOMID
              ELSE d.STOCKUOMID
            END       TRANSACTIONUOMID,
            -1399999703  AS OBJECTDETAILTYPEID,
             (   :productiondetailid   + Row_number () OVER (ORDER BY case when b.NESTINGPLANDETAILID=-1 then a.itemid else  b.NESTINGPLANDETAILID end ) )        AS OBJECTDETAILID -- ProdDetail.PRODUCTIONDETAILID  paramentrer
            ,vvv.DEFAULTDELIVERYTYPE as DELIVERYTYPE
            ,isnull(CASE  WHEN a.NESTINGPLANID = -1 THEN e.MATERIALCOST                      else f.MATERIALCOST                      end,0) as MaterialCost,
            isnull (CASE  WHEN a.NESTINGPLANID = -1 THEN e.MATERIALPROCESSCOST+e.PROCESSCOST else f.MATERIALPROCESSCOST+f.PROCESSCOST  end,0) as ProcessCost,
            isnull (CASE  WHEN a.NESTINGPLANID = -1 THEN e.MATERIALCHARGESCOST+e.CHARGESCOST else f.MATERIALCHARGESCOST+f.CHARGESCOST  end,0) as ChargesCost,
            isnull (CASE  WHEN a.NESTINGPLANID = -1 THEN e.MATERIALREVENUE+e.REVENUE         else  f.MATERIALREVENUE+f.REVENUE        end,0) as Revenue,
            A.INDENTDETAILID
           
        FROM   TindentDetail a
            LEFT OUTER JOIN TINDENT ind
              ON ( a.INDENTID = ind.INDENTID )
            LEFT OUTER JOIN TNESTINGPLANDETAIL b
              ON( a.NESTINGPLANID = b.NESTINGPLANID )
            LEFT OUTER JOIN MITEM c
              ON ( a.ITEMID = c.ITEMID )
            LEFT OUTER JOIN Mitem d
              ON ( b.itemid = d.itemid )
            LEFT OUTER JOIN (select a.* from  MPRODUCTCOST a, MCOSTANALYSIS b where a.COSTANALYSISID=b.COSTANALYSISID and b.ISCOSTPOSTTOSTOCK<>0) e
              ON ( e.type = 0
                   AND e.ouid = :ouid
                   AND e.fromdate <= ind.INDEntdate
                   AND e.todate >= ind.INDEntdate
                   AND a.ITEMID = e.ITEMID
                   AND a.SKUID = e.SKUID )
            LEFT OUTER JOIN (select a.* from  MPRODUCTCOST a, MCOSTANALYSIS b where a.COSTANALYSISID=b.COSTANALYSISID and b.ISCOSTPOSTTOSTOCK<>0) f
              ON ( f.type = 0
                   AND f.ouid =:ouid
                   AND f.fromdate <= ind.INDEntdate
                   AND f.todate >= ind.INDEntdate
                   AND f.ITEMID = b.ITEMID
                   AND f.SKUID = b.SKUID )
             CROSS APPLY(SELECT CURRENCYID,DEFAULTDELIVERYTYPE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID=:biztransactiontypeid)vvv
             WHERE  a.indentid = :indentid     and  CASE   WHEN a.NESTINGPLANID = -1 THEN c.ISSTOCKPOSTING  ELSE d.ISSTOCKPOSTING  END =0
";
                                string[] fromid = new string[] { "productionid", "biztransactiontypeid", "ouid", "periodid", "date", "number", "indentid", "allocationid", "tostoreid", "productiondetailid", "goodquantity", "rejquantity", "reworkquantity", "othquantity" };
                                // OBJECTID comes from production.Id, which still holds the id
                                // converted from the DTO; it is replaced by oldArrivalId only
                                // after all posting is done.
                                object[] toid = new object[] { production.Id, biztransaction.Id, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, ProductionDTO.ProductionDate.ToString("yyyy-MM-dd"), EscapeSqlLiteral(ProductionDTO.ProductionNumber), WorkOrderIds, ProductionDTO.AllocationId, ProductionDTO.ToStoreId, AutoNumberDTO.StartNumber + individualWorkOrderIndex, ProductionDTO.GoodQuantity, ProductionDTO.RejectedQuantity, ProductionDTO.ReworkQuantity, ProductionDTO.OtherQuantity };
                                SQLQuery = CommonFunction.ChangedByNamedParam(SQLQuery, fromid, toid);
                                ISession.ExceuteQuery(SQLQuery, LoginDTO);
                                // Same condition as the insert path's check, written here directly
                                // as None.
                                if (biztransaction.TransferStockPostType == (int)TransferStockPostType.None)
                                {
                                    for (int lp = 0; lp < ProductionPreviousProcessDTO.Count; lp++)
                                    {
                                        SQLQuery = @"INSERT INTO TSTOCKLEDGER(
             STOCKLEDGERNUMBER,STOCKLEDGERDATE,REFERENCENUMBER,REFERENCEDATE,OUID,BIZTRANSACTIONTYPEID,OBJECTTYPEID,
             OBJECTID,LOCATIONTYPE,ALLOCATIONID,STOREID,WORKCENTERID,PARTYBRANCHID,ITEMID,
             SKUID,STOCKPOSTTYPE,MATERIALOWNERSHIPTYPE,TRANSACTIONQUANTITY,UOMID,CONVERSIONFACTOR,
             QUANTITY,PACKQUANTITY,PACKID,WEIGHT,CURRENCYID,RATECONVERSIONFACTOR,RATE,
             RATEPERUOMID,COST,POSTEDCOST,POSTEDVALUE,GOODQUANTITY,REJECTEDQUANTITY,REWORKQUANTITY,
             OTHERQUANTITY,TRANSACTIONACTUALQUANTITY,ACTUALQUANTITY,TRANSACTIONUOMID,OBJECTDETAILTYPEID,
             OBJECTDETAILID,DELIVERYTYPE,MATERIALCOST,PROCESSCOST,CHARGESCOST,REVENUE,INDENTDETAILID)
               SELECT ':number'          AS STOCKLEDGERNUMBER,
              ':date'   AS STOCKLEDGERDATE,
              ind.indentNumber     AS REFERENCENUMBER,
              ':date'          AS REFERENCEDATE,
              :ouid AS OUID,
              :biztransactiontypeid      AS BIZTRANSACTIONTYPEID,
              -1399999705 AS OBJECTTYPEID,
              :productionid        AS OBJECTID,-- production.PRODUCTIONID  paremter
              0           AS LOCATIONTYPE,
              a.AllocationId         AS ALLOCATIONID,
              :fromstoreid          AS STOREID,
              ind.WORKCENTERID          AS WORKCENTERID,
              -1          AS PARTYBRANCHID,
              mat.itemId  AS ITEMID,
              mat.skuid   AS SKUId,
               case when mat.Type=0 then 1 else 0 end    as STOCKPOSTTYPE,              
              0           AS MATERIALOWNERSHIPTYPE,
              CASE WHEN A.NESTINGPLANID<>-1 THEN  (case stkuom.UOMTYPE when 1 then isnull(np.sheetweight,0) when 3 then 1 else mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end) *:produceduantity else  :produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end  as TRANSACTIONQUANTITY,
              mat.uomid   AS UOMId,
              1           AS CONVERSIONFACTOR,
              CASE WHEN A.NESTINGPLANID<>-1 THEN  (case stkuom.UOMTYPE when 1 then isnull(np.sheetweight,0) when 3 then 1 else mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end)*:produceduantity else  :produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end as Quantity,
              0           AS PACKQUANTITY,
              -1          AS PACKID,
              0           AS WEIGHT,
              vvv.CURRENCYID          AS CURRENCYID,
              0           AS RATECONVERSIONFACTOR,             
              isnull(  e.TOTALCOST,0) AS RATE,
              mat.uomid            AS RATEPERUOMID,              
               isnull(  e.TOTALCOST,0)         AS COST,             
              isnull(  e.TOTALCOST,0)           AS POSTEDCOST,              
              (CASE WHEN A.NESTINGPLANID<>-1 THEN  (case stkuom.UOMTYPE when 1 then isnull(np.sheetweight,0) when 3 then 1 else mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end)*:produceduantity ELSE :produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end)*isnull(  e.TOTALCOST,0)             AS POSTEDVALUE,
              CASE WHEN  A.NESTINGPLANID<>-1 THEN  (case stkuom.UOMTYPE when 1 then isnull(np.sheetweight,0) when 3 then 1 else mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end)*:produceduantity ELSE  :produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) END as GOODQUANTITY,
              isnull(mat.REJECTEDQUANTITY,0)           AS REJECTEDQUANTITY,
              isnull(mat.REWORKQUANTITY,0)           AS REWORKQUANTITY,
              isnull(mat.OTHERQUANTITY,0)           AS OTHERQUANTITY,
              CASE WHEN A.NESTINGPLANID<>-1 THEN  (case stkuom.UOMTYPE when 1 then isnull(np.sheetweight,0) when 3 then 1 else mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end)*:produceduantity ELSE (:produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) ) end          AS TRANSACTIONACTUALQUANTITY,
              CASE WHEN A.NESTINGPLANID<>-1 THEN  (case stkuom.UOMTYPE when 1 then isnull(np.sheetweight,0) when 3 then 1 else mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end)*:produceduantity ELSE (:produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) ) end          AS ACTUALQUANTITY,
                mat.UOMID as  TRANSACTIONUOMID,
              -1399999648 AS OBJECTDETAILTYPEID,
               (:productionitemsid   + Row_number () OVER (ORDER BY mat.indentmaterialid ) )        AS OBJECTDETAILID -- ProdDetail.PRODUCTIONDETAILID  paramentrer
              ,vvv.DEFAULTDELIVERYTYPE as DELIVERYTYPE
            ,   isnull (e.MATERIALCOST ,0) as MaterialCost,
                isnull (e.MATERIALPROCESSCOST+e.PROCESSCOST,0) as ProcessCost,
                isnull(e.MATERIALCHARGESCOST+e.CHARGESCOST,0) as ChargesCost,
                isnull(e.MATERIALREVENUE+e.Revenue,0) as Revenue,
                A.INDENTDETAILID

            FROM   TindentDetail a
            OUTER APPLY (SELECT np.sheetweight FROM TNESTINGPLAN NP WHERE NP.NESTINGPLANID=A.NESTINGPLANID ) NP
                LEFT OUTER JOIN TINDENT ind
                  ON ( a.INDENTID = ind.INDENTID )   
                LEFT OUTER JOIN MITEM c
                  ON ( a.ITEMID = c.ITEMID )
        LEFT OUTER JOIN TINDENTMATERIAL  mat on(mat.INDENTDETAILID=a.INDENTDETAILID)
        LEFT OUTER JOIN MITEM  matitem on(mat.Itemid=matitem.Itemid)
        LEFT OUTER JOIN MUOM  stkuom on(matitem.STOCKUOMID=stkuom.UOMID)
                LEFT OUTER JOIN (select a.* from  MPRODUCTCOST a, MCOSTANALYSIS b where a.COSTANALYSISID=b.COSTANALYSISID and b.ISCOSTPOSTTOSTOCK<>0) e
                  ON ( e.type = 0
                       AND e.ouid =:ouid
                       AND e.fromdate <= ind.INDEntdate
                       AND e.todate >= ind.INDEntdate
                       AND mat.ITEMID = e.ITEMID
                       AND mat.SKUID = e.SKUID )
             CROSS APPLY(SELECT CURRENCYID,DEFAULTDELIVERYTYPE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID=:biztransactiontypeid)vvv
     where ind.indentid=:indentid
     and mat.TYPEOFDATA=0 and matitem.ISSTOCKPOSTING=0 
";

                                        string[] fromid1 = new string[] { "productionid", "biztransactiontypeid", "ouid", "periodid", "date", "number", "indentid", "allocationid", "fromstoreid", "productionitemsid", "goodquantity", "produceduantity" };
                                        object[] toid1 = new object[] { production.Id, biztransaction.Id, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, ProductionDTO.ProductionDate.ToString("yyyy-MM-dd"), EscapeSqlLiteral(ProductionDTO.ProductionNumber), WorkOrderIds, ProductionDTO.AllocationId, ProductionDTO.FromStoreId, AutoNumberDTO.StartNumber + (individualWorkOrderIndex + 1) * ProductionDTO.ProductionDetailArray.Count, ProductionDTO.GoodQuantity, ProductionDTO.ProduceQuantity };
                                        SQLQuery = CommonFunction.ChangedByNamedParam(SQLQuery, fromid1, toid1);
                                        // As in the insert path, the previous indent detail's item
                                        // and SKU are appended as extra filters.
                                        SQLQuery += "  and mat.ItemId=" + ProductionPreviousProcessDTO[lp].PreviousItemId.ToString() + " and mat.skuId=" + ProductionPreviousProcessDTO[lp].PreviousSKUId.ToString();
                                        SQLQuery += "\r\norder by mat.indentmaterialid";
                                        ISession.ExceuteQuery(SQLQuery, LoginDTO);
                                    }
                                }
                            }

                            // Input and Output post full material consumption, as in the insert
                            // path.
                            if (biztransaction.TransferStockPostType == (int)TransferStockPostType.Input || biztransaction.TransferStockPostType == (int)TransferStockPostType.Output)
                            {
                                string SQLQuery = @"INSERT INTO TSTOCKLEDGER(
             STOCKLEDGERNUMBER,STOCKLEDGERDATE,REFERENCENUMBER,REFERENCEDATE,OUID,BIZTRANSACTIONTYPEID,OBJECTTYPEID,
             OBJECTID,LOCATIONTYPE,ALLOCATIONID,STOREID,WORKCENTERID,PARTYBRANCHID,ITEMID,
             SKUID,STOCKPOSTTYPE,MATERIALOWNERSHIPTYPE,TRANSACTIONQUANTITY,UOMID,CONVERSIONFACTOR,
             QUANTITY,PACKQUANTITY,PACKID,WEIGHT,CURRENCYID,RATECONVERSIONFACTOR,RATE,
             RATEPERUOMID,COST,POSTEDCOST,POSTEDVALUE,GOODQUANTITY,REJECTEDQUANTITY,REWORKQUANTITY,
             OTHERQUANTITY,TRANSACTIONACTUALQUANTITY,ACTUALQUANTITY,TRANSACTIONUOMID,OBJECTDETAILTYPEID,
             OBJECTDETAILID,DELIVERYTYPE,MATERIALCOST,PROCESSCOST,CHARGESCOST,REVENUE,INDENTDETAILID)
               SELECT ':number'          AS STOCKLEDGERNUMBER,
              ':date'   AS STOCKLEDGERDATE,
              ind.indentNumber     AS REFERENCENUMBER,
              ':date'          AS REFERENCEDATE,
              :ouid AS OUID,
              :biztransactiontypeid      AS BIZTRANSACTIONTYPEID,
              -1399999705 AS OBJECTTYPEID,
              :productionid        AS OBJECTID,-- production.PRODUCTIONID  paremter
              0           AS LOCATIONTYPE,
              a.AllocationId         AS ALLOCATIONID,
              :fromstoreid          AS STOREID,
              ind.WORKCENTERID          AS WORKCENTERID,
              -1          AS PARTYBRANCHID,
              mat.itemId  AS ITEMID,
              mat.skuid   AS SKUId,
               case when mat.Type=0 then 1 else 0 end    as STOCKPOSTTYPE,              
              0           AS MATERIALOWNERSHIPTYPE,
              CASE WHEN A.NESTINGPLANID<>-1 THEN  (case stkuom.UOMTYPE when 1 then isnull(np.sheetweight,0) when 3 then 1 else mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end) *:produceduantity else  :produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end  as TRANSACTIONQUANTITY,
              mat.uomid   AS UOMId,
              1           AS CONVERSIONFACTOR,
              CASE WHEN A.NESTINGPLANID<>-1 THEN  (case stkuom.UOMTYPE when 1 then isnull(np.sheetweight,0) when 3 then 1 else mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end)*:produceduantity else  :produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end as Quantity,
              0           AS PACKQUANTITY,
              -1          AS PACKID,
              0           AS WEIGHT,
              vvv.CURRENCYID          AS CURRENCYID,
              0           AS RATECONVERSIONFACTOR,             
              isnull(  e.TOTALCOST,0) AS RATE,
              mat.uomid            AS RATEPERUOMID,              
               isnull(  e.TOTALCOST,0)         AS COST,             
              isnull(  e.TOTALCOST,0)           AS POSTEDCOST,              
              (CASE WHEN A.NESTINGPLANID<>-1 THEN  (case stkuom.UOMTYPE when 1 then isnull(np.sheetweight,0) when 3 then 1 else mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end)*:produceduantity ELSE :produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end)*isnull(  e.TOTALCOST,0)             AS POSTEDVALUE,
              CASE WHEN  A.NESTINGPLANID<>-1 THEN  (case stkuom.UOMTYPE when 1 then isnull(np.sheetweight,0) when 3 then 1 else mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end)*:produceduantity ELSE  :produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) END as GOODQUANTITY,
              isnull(mat.REJECTEDQUANTITY,0)           AS REJECTEDQUANTITY,
              isnull(mat.REWORKQUANTITY,0)           AS REWORKQUANTITY,
              isnull(mat.OTHERQUANTITY,0)           AS OTHERQUANTITY,
              CASE WHEN A.NESTINGPLANID<>-1 THEN  (case stkuom.UOMTYPE when 1 then isnull(np.sheetweight,0) when 3 then 1 else mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end)*:produceduantity ELSE (:produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) ) end          AS TRANSACTIONACTUALQUANTITY,
              CASE WHEN A.NESTINGPLANID<>-1 THEN  (case stkuom.UOMTYPE when 1 then isnull(np.sheetweight,0) when 3 then 1 else mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) end)*:produceduantity ELSE (:produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end) ) end          AS ACTUALQUANTITY,
                mat.UOMID as  TRANSACTIONUOMID,
              -1399999648 AS OBJECTDETAILTYPEID,
               (:productionitemsid   + Row_number () OVER (ORDER BY mat.indentmaterialid ) )        AS OBJECTDETAILID -- ProdDetail.PRODUCTIONDETAILID  paramentrer
              ,vvv.DEFAULTDELIVERYTYPE as DELIVERYTYPE
            ,   isnull (e.MATERIALCOST ,0) as MaterialCost,
                isnull (e.MATERIALPROCESSCOST+e.PROCESSCOST,0) as ProcessCost,
                isnull(e.MATERIALCHARGESCOST+e.CHARGESCOST,0) as ChargesCost,
                isnull(e.MATERIALREVENUE+e.Revenue,0) as Revenue,
                A.INDENTDETAILID

            FROM   TindentDetail a
            OUTER APPLY (SELECT np.sheetweight FROM TNESTINGPLAN NP WHERE NP.NESTINGPLANID=A.NESTINGPLANID ) NP
                LEFT OUTER JOIN TINDENT ind
                  ON ( a.INDENTID = ind.INDENTID )   
                LEFT OUTER JOIN MITEM c
                  ON ( a.ITEMID = c.ITEMID )
        LEFT OUTER JOIN TINDENTMATERIAL  mat on(mat.INDENTDETAILID=a.INDENTDETAILID)
        LEFT OUTER JOIN MITEM  matitem on(mat.Itemid=matitem.Itemid)
        LEFT OUTER JOIN MUOM  stkuom on(matitem.STOCKUOMID=stkuom.UOMID)
                LEFT OUTER JOIN (select a.* from  MPRODUCTCOST a, MCOSTANALYSIS b where a.COSTANALYSISID=b.COSTANALYSISID and b.ISCOSTPOSTTOSTOCK<>0) e
                  ON ( e.type = 0
                       AND e.ouid =:ouid
                       AND e.fromdate <= ind.INDEntdate
                       AND e.todate >= ind.INDEntdate
                       AND mat.ITEMID = e.ITEMID
                       AND mat.SKUID = e.SKUID )
             CROSS APPLY(SELECT CURRENCYID,DEFAULTDELIVERYTYPE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID=:biztransactiontypeid)vvv
     where ind.indentid=:indentid
     and mat.TYPEOFDATA=0 and matitem.ISSTOCKPOSTING=0 
";

                                string[] fromid1 = new string[] { "productionid", "biztransactiontypeid", "ouid", "periodid", "date", "number", "indentid", "allocationid", "fromstoreid", "productionitemsid", "goodquantity", "produceduantity" };
                                // Bound as in the insert path, with production.Id as OBJECTID and
                                // item references from the block start + detail count.
                                object[] toid1 = new object[] { production.Id, biztransaction.Id, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, ProductionDTO.ProductionDate.ToString("yyyy-MM-dd"), EscapeSqlLiteral(ProductionDTO.ProductionNumber), WorkOrderIds, ProductionDTO.AllocationId, ProductionDTO.FromStoreId, AutoNumberDTO.StartNumber + ProductionDTO.ProductionDetailArray.Count, ProductionDTO.GoodQuantity, ProductionDTO.ProduceQuantity };
                                SQLQuery = CommonFunction.ChangedByNamedParam(SQLQuery, fromid1, toid1);
                                SQLQuery += "\r\norder by mat.indentmaterialid";
                                ISession.ExceuteQuery(SQLQuery, LoginDTO);
                            }
                        }
                    }
                }
                //So that allocation and lot save uses the updated id
                production.Id = oldArrivalId;
                // The allocation save receives the DTO, the entity (now carrying the header id and
                // the last pass's detail ids), transfercount, the previous-process row and its
                // 'NP' or 'PP' flag. Reading element [0] is safe because exactly one row was
                // required.
                AllocationLib.ProductionAllocationSave(ProductionDTO, production, transfercount, EntityConstant.ObjectProduction, LoginDTO, ISession, ProductionPreviousProcessDTO, ProductionPreviousProcessDTO[0].Process);
                for (int i = 0; i < ProductionDTO.ProductionDetailArray.Count; i++)
                {
                    // Each detail's indent detail is set to the UpdateStatus the caller put on
                    // that detail, in the same session.
                    ProductionDLL.UpdateProductionStatus(ProductionDTO.ProductionDetailArray[i].IndentDetailId, ProductionDTO.ProductionDetailArray[i].UpdateStatus, LoginDTO, ISession);
                }

                List<NCRDTO> NCRArray = new List<NCRDTO>();
                IList<BIZTransactionType> NCRBizTransactions = new List<BIZTransactionType>();
                // NCRs are considered when any of the transaction type's three NCR flags is 0. The
                // related types are those whose BIZTransaction id is the configured NCR
                // transaction's id.
                if (biztransaction.RejectionNCR == 0 || biztransaction.ReworkNCR == 0 || biztransaction.OtherNCR == 0)
                {
                    NCRBizTransactions = ISession.GetCondition<BIZTransactionType>("BIZTransaction.Id", biztransaction.NcrBiztransaction.Id, 0, LoginDTO);
                }
                if (biztransaction.RejectionNCR == 0 || biztransaction.ReworkNCR == 0 || biztransaction.OtherNCR == 0)
                {
                    // FormingNCRArray builds the NCR list from the entity, its number, the DTO and
                    // those related types.
                    NCRArray = FormingNCRArray(production, production.Number, ProductionDTO, NCRBizTransactions, LoginDTO);
                }
                if (NCRArray.Count != 0)
                {
                    for (int i = 0; i < NCRArray.Count; i++)
                    {
                        // Each NCR is saved through NCRBLL with the shared session, so NCRs take
                        // part in the same commit or rollback as the production.
                        NCRLIB.Save(NCRArray[i], LoginDTO, ISession);
                    }
                }

                // Pack numbers are updated only when the transaction type's IsPackingDetails is 0,
                // again with transfercount and the shared session.
                if (biztransaction.IsPackingDetails == 0)
                {
                    Evrenia.MMBLL.PackDetail.IPackDetailLib PackDetailLib = new Evrenia.MMBLL.PackDetail.PackDetailLib();
                    PackDetailLib.PackNumberUpdate(ProductionDTO, production, EntityConstant.ObjectProduction, transfercount, LoginDTO, ISession);
                }

                // When the caller's session was used, committing is left to the caller, and the
                // event trigger below runs while that transaction is still open.
                if (SameTransaction == null)
                {
                    ISession.Commit();
                }

                // Post New Transaction Here 
                CommonFunction.PostEventTrigger(ProductionDTO, -1399999811, LoginDTO, -1, -1, -1);

                // A new session is opened after the save session is committed or handed back, even
                // when a caller session was supplied, and it is committed on its own below. Its
                // reads feed the second event trigger.
                ISession = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Counts whether the first detail's indent detail has a SKUID of -1; a count of 1
                // fires an extra event trigger. The id is an int, so only digits are concatenated.
                int SkuStatus = ISession.TotalCountSql("select COUNT(*) from TINDENTDETAIL where INDENTDETAILID=" + IndentDetailIdForRow + " and SKUID=-1", LoginDTO, true);
                TalraVia.Poco.IndentDetail IndentDetail = ISession.Get<TalraVia.Poco.IndentDetail>(IndentDetailIdForRow);
                // The DTO leaves with the indent number and the header id, both set just before
                // the trigger reads it.
                ProductionDTO.TempIndentNumber = IndentDetail.Indent.IndentNumber;
                ProductionDTO.ProductionId = oldArrivalId;
                if (SkuStatus == 1)
                {
                    CommonFunction.PostEventTrigger(ProductionDTO, -1399999677, LoginDTO, -1, -1, -1);
                }
                // Commits the post-save session. An exception here reaches the catch block, which
                // rolls back this new session, not the one that held the production rows.
                ISession.Commit();
                // A new, auto-numbered save returns the generated number; other saves return the
                // number that came in with the DTO.
                return production.Number;// If Everything Done Properly Return Success
            }
            catch (Exception ex)
            {
                // Rolls back whatever session ISession points to at the failure: the caller's or
                // the method's own before the post-commit stage, or the fresh session after it.
                if (ISession != null)
                {
                    ISession.Rollback();
                }
                // The same exception object is rethrown, so callers see the original type and
                // message.
                throw ex;
            }
            finally
            {
                // Releases the mutex on every exit, success or failure, on the same thread that
                // acquired it in the try block.
                _sessionMutexForProductionOperation.ReleaseMutex();
                ISession = null;
                CommonFunction = null;
                FillEventLogDTO = null;
                VnoGeneration = null;
                ProductionDLL = null;
                AllocationLib = null;
                NCRLIB = null;
                if (ISession != null)
                {
                    ISession.Rollback();
                }
            }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside '...' in the generated SQL,
        /// turning A'B into A''B. Null is returned as null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
