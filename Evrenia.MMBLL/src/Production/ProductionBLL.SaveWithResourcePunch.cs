/*
 * Records one resource punch as a full production entry by building SQL text and running it
 * directly against the tables. SaveProductionNew reads the transaction type and the work order's
 * previous-process data, then reserves a block of ids. It inserts the production header, detail,
 * item, process, operation, resource and stoppage rows, deriving each id as a fixed offset from
 * the start of that block. When asked, it then posts stock ledger and allocation rows according to
 * the transaction type's TransferStockPostType. Finally it updates indent status, runs the posting
 * procedures and saves NCR and quality data. The inserts and posting calls share one lazy-loading
 * DAL, and EscapeSqlLiteral doubles quotes in strings that are placed inside quoted literals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using Evrenia.AdminDAL.Poco;
using Evrenia.CostingDAL.Poco;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.Criteria;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.CustomCode.Production;
using TalraVia.DTO.NCR;
using TalraVia.DTO.Production;
using TalraVia.DTO.ResourcePunch;
using TalraVia.Poco;
using CommonCriteria = Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using CommonFunction = Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace Evrenia.MMBLL.Production
{
    public partial class ProductionBLL : IProductionBLL
    {
        /// <summary>
        /// Saves a production built from a resource punch and returns its production number.
        /// ResourcePunchDTO supplies the quantities, times, stores, shift and work order.
        /// ProductionDTO supplies the transaction type, the detail and item counts used to size the
        /// id block, and the first detail's indent detail and operation. IsStockAndAllocationPost
        /// decides whether ledger and allocation rows are written. SameTransaction, when given,
        /// makes every statement here run on the caller's DAL instead of a new one.
        /// </summary>
        public string SaveProductionNew(ProductionDTO ProductionDTO, ResourcePunchDTO ResourcePunchDTO,
                                        bool IsStockAndAllocationPost, LoginDTO LoginDTO,
                                        IGenericLazyLoadingFrameDAL SameTransaction = null)
        {
            // Assigned in the try block from SameTransaction or a new DAL; every query below goes
            // through this one object, so all rows land in the same session.
            IGenericLazyLoadingFrameDAL LazyLoadingFrameDAL = null;
            // Helpers for JSON serialisation, DTO-to-POCO conversion, named-parameter substitution
            // and time-string conversion, all used below.
            CommonFunction.ICommonFunctionFrameDAL CommonFunction = new CommonFunction.CommonFunctionFrameDAL();
            // Used only when the transaction type asks for the production number to be generated.
            VnoGenerationDLL VnoGenerationDAL = new VnoGenerationDLL();
            IFillFrameDLLEventLogDTO _FillEventLogDTO = new FillFrameDLLEventLogDTO();
            // Supplies the indent status update made after the inserts.
            ProductionDAL ProductionDAL = new ProductionDAL();
            try
            {
                // Reusing the caller's DAL lets a larger save include this production in its own
                // unit of work; otherwise a fresh DAL is opened for this call alone.
                if(SameTransaction !=null)
                {
                    LazyLoadingFrameDAL = SameTransaction;
                }else
                {
                    // The two false flags are passed as given; the DAL is built for the current
                    // login.
                    LazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                }
               
                // Placeholder value; it is overwritten with the real size of the id block once the
                // detail and item counts are known.
                int Indent = 1;
                // Stays 0 in this method, so the branch at the if below that builds the production
                // is the one taken.
                int i = 0;

                // The transaction type drives numbering (NOGenerationType), which stock and
                // allocation postings run (TransferStockPostType), and whether NCR and quality
                // data are saved.
                BIZTransactionType BIZTransactionDTO = LazyLoadingFrameDAL.Get<BIZTransactionType>(ProductionDTO.BIZTransactionTypeId, LoginDTO);
              
                // Fetches the indent detail ids of the work order; only the first one is used
                // below as the anchor for the previous-process lookup. The work order id is
                // concatenated into the text as a number.
                IList ListofIndentDetail = LazyLoadingFrameDAL.ExceuteSelectQuery("select INDENTDETAILID from TINDENTDETAIL where INDENTID = " + ResourcePunchDTO.WorkOrderId.ToString() + "", LoginDTO);

                // Starts empty, so when the work order has no indent details the per-previous-item
                // stock loop further down does nothing.
                IList<ProductionPreviousProcessDTO> ProductionPreviousProcessArray = new List<ProductionPreviousProcessDTO>();
                if (ListofIndentDetail.Count > 0)
                {
                    // Returns one row per detail of the previous indent for the anchor indent
                    // detail. The previous indent is the highest indent id below the current one,
                    // in the same OU, with status 1, that shares the current indent's
                    // COMBINEINDENTID. Produced and packed sums default to -1 when no production
                    // exists. The previous good and excess/shortage quantities come from one
                    // previous production detail row taken by TOP(1). PreviousProducedQuantity
                    // uses summed good quantity when the current line has no nesting plan (-1),
                    // and packed quantity otherwise.
                    string sql = @"SELECT a.INDENTID as IndentId,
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
                    // Placeholders are filled by plain text replacement, so the indent detail id
                    // (first row of the earlier query) and the work OU id are written into the SQL
                    // as literals.
                    sql = sql.Replace(":indentdetailid", Convert.ToString(ListofIndentDetail[0]));
                    sql = sql.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                    // The rows are mapped onto ProductionPreviousProcessDTO by column alias, so
                    // the aliases in the query must keep matching that DTO's property names.
                    ProductionPreviousProcessArray = LazyLoadingFrameDAL.ExceuteSelectQuery<ProductionPreviousProcessDTO>(sql, LoginDTO);
                }
                // Passed to the quality save at the end; this path leaves it at 0.
                int PlannedQty = 0;
                // Captures the DTO as JSON before the production number is generated or copied
                // onto it.
                String OldData = CommonFunction.SerializeJson(ProductionDTO);
                // The POCO is what the later calls use: cost posting, ledger posting, NCR forming
                // and quality save all read its Id, number and navigation properties.
                TalraVia.Poco.Production _Production =
                    CommonFunction.GenericConversionDToToPoco<TalraVia.Poco.Production>(ProductionDTO);
                LazyLoadingFrameDAL.CheckIdempotent(_Production, typeof(TalraVia.Poco.Production),
                                                    LoginDTO);
                // This branch writes the whole production with raw inserts, deriving every row id
                // from one reserved number block.
                if (i == 0)
                {
                    //NO Generation
                    if (BIZTransactionDTO.NOGenerationType == 0)
                    {
                       // The number is generated through the same DAL so it belongs to the same
                       // unit of work. It is copied onto both the DTO, which is the return value
                       // and the ledger number, and the POCO used for NCR forming.
                       ProductionDTO.ProductionNumber = VnoGenerationDAL.GetNextVno(ProductionDTO.BIZTransactionTypeId, ProductionDTO.ProductionDate, LoginDTO,LazyLoadingFrameDAL);
                       _Production.Number = ProductionDTO.ProductionNumber;
                    }
                    // Counts every item across all details. For example, two details with 3 and 2
                    // items give 5.
                    int ProductMaterialCount = 0;
                    for (int j = 0; j < ProductionDTO.ProductionDetailArray.Count; j++) //Product Item Count
                    {
                        for (int k = 0; k < ProductionDTO.ProductionDetailArray[j].ProductionItemsArray.Count; k++)
                        {
                            ProductMaterialCount = ProductMaterialCount + 1;
                        }
                    }

                    // Size of the id block: 1 for the header, one per detail, one per item, plus
                    // 20 spare. With 2 details and 5 items this is 1 + 2 + 5 + 20 = 28.
                    Indent = 1 + ProductionDTO.ProductionDetailArray.Count + ProductMaterialCount + 20;
                    // Every production id below is StartNumber plus an offset, so the requested
                    // count has to cover the largest offset used, including the process, operation
                    // and resource ids derived later.
                    AutoNumberDTO NumberResult = LazyLoadingFrameDAL.GetNumber(Indent, "PRODUCTION", LoginDTO);


                    // Builds the header by selecting from the work order's indent joined to its
                    // work center. If either row is missing, nothing is inserted. The reference
                    // number comes from the indent number, and the department and work center come
                    // from the work center master. A 0 or -1 incharge falls back to the indent's
                    // RECEIVEDBYID. Status and version start at 1.
                    String InsertQueryForTPRODUCTION = @"insert into TPRODUCTION 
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
                    // Names and values are two parallel arrays passed together, so each name's
                    // position must match its value's position; reordering one without the other
                    // puts values into the wrong placeholders.
                    String[] NamedParameterList = new string[]
                                                      {
                                                          "autoid", "biztransactiontypeid", "ouid", "periodid", "date",
                                                          "number", "shiftid", "fromstoreid", "tostoreid", "userid","stockpost","indentid","patternid","productiontype","inchargeid"
                                                      };
                    // StartNumber becomes the production id. The punch date is formatted
                    // yyyy-MM-dd because it is written inside a quoted literal. The production
                    // number is quote-escaped for the same reason, and pattern id is fixed at -1.
                    object[] ValuesList = new object[]
                                              {
                                                  NumberResult.StartNumber,
                                                  BIZTransactionDTO.Id,
                                                  LoginDTO.WorkOUId,
                                                  LoginDTO.WorkPeriodId,
                                                  ResourcePunchDTO.ResourcePunchPunchDateTime.ToString("yyyy-MM-dd"),
                                                  EscapeSqlLiteral(ProductionDTO.ProductionNumber),
                                                  ResourcePunchDTO.ShiftId,
                                                  ResourcePunchDTO.FromStoreId,
                                                  ResourcePunchDTO.ToStoreId,
                                                  LoginDTO.UserId,
                                                  ResourcePunchDTO.IsStockPosting,
                                                  ResourcePunchDTO.WorkOrderId,
                                                  -1,
                                                  ProductionDTO.ProductionType,
                                                  ProductionDTO.InchargeId
                                              };

                    InsertQueryForTPRODUCTION = CommonFunction.ChangedByNamedParam(InsertQueryForTPRODUCTION,
                                                                                   NamedParameterList,
                                                                                   ValuesList);
                    LazyLoadingFrameDAL.ExceuteQuery(InsertQueryForTPRODUCTION, LoginDTO);
                    // Keeps the POCO in step with the inserted header, so the stored procedures,
                    // NCR and quality calls at the end refer to this row.
                    _Production.Id = NumberResult.StartNumber;

                    // Inserts one detail row per indent detail of the work order, or one per
                    // nesting plan detail when the line has a nesting plan. Ids are StartNumber +
                    // ROW_NUMBER ordered by nesting plan detail id, falling back to item id, so
                    // the first detail is StartNumber + 1. SLNO is numbered by NESTINGPLANDETAILID
                    // alone. With a nesting plan, each quantity is multiplied by the plan detail
                    // quantity: produce 10 with plan quantity 4 gives 40. Process and material
                    // costs come from a matching cost-posting product cost row whose date range
                    // covers the indent date, or 0 when none matches.
                    String InserInto_TPRODUCTIONDETAIL = @"insert into TPRODUCTIONDETAIL( 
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

                    // periodid and allocationid are listed with values but have no placeholder in
                    // this statement.
                    NamedParameterList =new string[]
                                                {
                                                    "autoid", "productionid", "ouid", "periodid", "producequantity",
                                                    "allocationid", "goodquantity", "rejecteduantity", "reworkquantity",
                                                    "otheruantity", "starttime", "endtime", "indentid" ,"stockposttype","excessshortagequantity","readingfrom","outputweight","skuweight"
                                                };
                    // autoid and productionid are both StartNumber: detail ids count up from it,
                    // while every detail row points back to it. The five trailing zeros fill stock
                    // post type, excess/shortage quantity, reading-from, output weight and SKU
                    // weight.
                    ValuesList = new object[]
                                     {
                                         NumberResult.StartNumber,
                                         NumberResult.StartNumber,
                                         LoginDTO.WorkOUId,
                                         LoginDTO.WorkPeriodId,
                                         ResourcePunchDTO.ProduceQuantity,
                                         ResourcePunchDTO.AllocationId,
                                         ResourcePunchDTO.GoodQuantity,
                                         ResourcePunchDTO.RejectedQuantity,
                                         ResourcePunchDTO.ReworkQuantity,
                                         ResourcePunchDTO.OtherQuantity,
                                         CommonFunction.StringTimeToInetger(ResourcePunchDTO.StartTime),
                                         CommonFunction.StringTimeToInetger(ResourcePunchDTO.EndTime),
                                         ResourcePunchDTO.WorkOrderId,
                                         0,
                                         0,
                                         0,
                                         0,
                                         0
                                         
                                     };

                    InserInto_TPRODUCTIONDETAIL = CommonFunction.ChangedByNamedParam(InserInto_TPRODUCTIONDETAIL,
                                                                                     NamedParameterList, ValuesList);
                    LazyLoadingFrameDAL.ExceuteQuery(InserInto_TPRODUCTIONDETAIL, LoginDTO);

                    // Inserts one item row per indent material with TYPEOFDATA 0 across the work
                    // order's indent details, all attached to detail id StartNumber + 1. Good
                    // quantity is the produced quantity when the line has a nesting plan.
                    // Otherwise it is produced × finalquantity / planned, with a planned quantity
                    // of 0 or less treated as 1. For example, produce 5, final 20 and planned 10
                    // give 10. Materials of Type 0 get stock post type 1; all others get 2.
                    String InserInto_Tproductionitems = @"insert into Tproductionitems(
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

                    NamedParameterList = new string[]
                                             {
                                                 "autoid", "productiondetail", "ouid", "periodid", "produceduantity",
                                                 "indentid"
                                             };
                    // autoid = StartNumber + detail count, so the first item id comes right after
                    // the last detail id. With StartNumber 1000 and one detail, items get 1002,
                    // 1003 and so on, and productiondetail is 1001.
                    ValuesList = new object[]
                                     {
                                         NumberResult.StartNumber + ProductionDTO.ProductionDetailArray.Count, NumberResult.StartNumber + 1, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId,
                                         ResourcePunchDTO.ProduceQuantity, ResourcePunchDTO.WorkOrderId
                                     };

                    InserInto_Tproductionitems = CommonFunction.ChangedByNamedParam(InserInto_Tproductionitems,
                                                                                    NamedParameterList, ValuesList);
                    LazyLoadingFrameDAL.ExceuteQuery(InserInto_Tproductionitems, LoginDTO);


                    //-------------------Process Operation Resource
                    int Process = NumberResult.StartNumber+ProductionDTO.ProductionDetailArray.Count+ProductionDTO.ProductionDetailArray[0].ProductionItemsArray.Count;
                    int Operation = Process + 1;

                    // Writes one process row for the work order, using the indent's processid. It
                    // runs from the punch's production start date to the punch date, with times
                    // converted from the punch strings.
                    String TPRODUCTIONPROCESSInsert = @"insert into TPRODUCTIONPROCESS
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

                    NamedParameterList = new string[]
                                             {
                                                 "autoid", "productiondetailid", "ouid", "periodid","startdate","starttime","enddate","endtime","indentid"
                                             };
                    // Operation (Process + 1) is the process row id, and it hangs off the first
                    // detail, StartNumber + 1.
                    ValuesList = new object[]
                                     {
                                         Operation,NumberResult.StartNumber+1, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId,
                                         ResourcePunchDTO.ProductionStartDate.ToString("yyyy-MM-dd"),CommonFunction.StringTimeToInetger(ResourcePunchDTO.StartTime),
                                         ResourcePunchDTO.ResourcePunchPunchDateTime.ToString("yyyy-MM-dd"),CommonFunction.StringTimeToInetger(ResourcePunchDTO.EndTime),
                                         ResourcePunchDTO.WorkOrderId
                                     };

                    TPRODUCTIONPROCESSInsert = CommonFunction.ChangedByNamedParam(TPRODUCTIONPROCESSInsert,
                                                                                    NamedParameterList, ValuesList);
                    LazyLoadingFrameDAL.ExceuteQuery(TPRODUCTIONPROCESSInsert, LoginDTO);



                    //-------------------------------Resource Punch Files Those Missing Process Operation


                    int ProductionOperation = Operation+1;
                    // Takes the operation from the first process of the first detail; if any of
                    // those arrays is empty, this throws before the operation row is written.
                    int OP = ProductionDTO.ProductionDetailArray[0].ProductionProcessArray[0].ProductionOperationArray[0].OperationId;

                    // One operation row under the process row just written (id Operation), with
                    // its own id ProductionOperation = Operation + 1.
                    String InserInto_Operation = @"insert into TPRODUCTIONOPERATION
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

                    NamedParameterList = new string[]
                                             {
                                                 "autoid", "productionprocessid", "ouid", "periodid", "startdate",
                                                 "starttime","enddate","endtime","indentid","operationid"
                                             };
                    ValuesList = new object[]
                                     {
                                         ProductionOperation,Operation, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId,
                                         ResourcePunchDTO.ProductionStartDate.ToString("yyyy-MM-dd"),CommonFunction.StringTimeToInetger(ResourcePunchDTO.StartTime),
                                         ResourcePunchDTO.ResourcePunchPunchDateTime.ToString("yyyy-MM-dd"),CommonFunction.StringTimeToInetger(ResourcePunchDTO.EndTime),
                                         ResourcePunchDTO.WorkOrderId,OP
                                     };

                    InserInto_Operation = CommonFunction.ChangedByNamedParam(InserInto_Operation,
                                                                                    NamedParameterList, ValuesList);
                    LazyLoadingFrameDAL.ExceuteQuery(InserInto_Operation, LoginDTO);

                    // Process + 3, which is one past ProductionOperation, keeps the resource id
                    // inside the reserved block.
                    int ProdResource = Process + 3;

                    // The resource type's capacity UOM becomes the UOM of the resource row.
                    ResourceType _ResourceType =
                        LazyLoadingFrameDAL.Get<ResourceType>(ResourcePunchDTO.ResourceTypeId, LoginDTO);

                    //-------------Insert TPRODUCTIONRESOURCE
                    String InsertInto_PRODUCTIONRESOURCE =
                        @"insert into TPRODUCTIONRESOURCE values (:autoid,:productionid,:productiondetailid,:productionprocessid,:productionoperationid,1,:resourceid,:resourcetypeid,:machineid,:employeeid,:duration,':startdate',:starttime,':enddate',:endtime,:quantity,:uomid ,:machinespeed)";
                    NamedParameterList = new string[]
                                             {
                                                 "autoid", "productionid", "productiondetailid", "productionprocessid",
                                                 "productionoperationid", "resourcetypeid", "machineid", "employeeid",
                                                 "duration","startdate","starttime","enddate","endtime","quantity","uomid","indentid","machinespeed","resourceid"
                                             };

                    // Links the resource to the header, the first detail, the process row and the
                    // operation row; machine speed is 0 and the produced quantity is recorded as
                    // the resource quantity.
                    ValuesList = new object[]
                                     {
                                         ProdResource,NumberResult.StartNumber,
                                         NumberResult.StartNumber+1,Operation,ProductionOperation,
                                         ResourcePunchDTO.ResourceTypeId,
                                         ResourcePunchDTO.MachineId,
                                         ResourcePunchDTO.EmployeeId,
                                         ResourcePunchDTO.Duration,
                                         ResourcePunchDTO.ProductionStartDate.ToString("yyyy-MM-dd"),
                                         CommonFunction.StringTimeToInetger(ResourcePunchDTO.StartTime),
                                         ResourcePunchDTO.ResourcePunchPunchDateTime.ToString("yyyy-MM-dd"),
                                         CommonFunction.StringTimeToInetger(ResourcePunchDTO.EndTime),
                                         ResourcePunchDTO.ProduceQuantity,
                                         _ResourceType.CapacityUOM.Id,
                                         ResourcePunchDTO.WorkOrderId,
                                        0,
                                        ResourcePunchDTO.ResourceId
                                     };

                    InsertInto_PRODUCTIONRESOURCE = CommonFunction.ChangedByNamedParam(
                        InsertInto_PRODUCTIONRESOURCE, NamedParameterList, ValuesList);
                    LazyLoadingFrameDAL.ExceuteQuery(InsertInto_PRODUCTIONRESOURCE, LoginDTO);

                    //--------------Insert TPRODUCTIONSTOPPAGE
                    AutoNumberDTO NumberResultForStopages =LazyLoadingFrameDAL.GetNumber
                        (ResourcePunchDTO.ProductionStoppageArray.Count + 10, "PRODUCTION", LoginDTO);
                    // One insert per stoppage; an empty array writes no stoppage rows.
                    for (int i1 = 0; i1 < ResourcePunchDTO.ProductionStoppageArray.Count; i1++)
                    {
                        String InsertInto_PRODUCTIONSTOPPAGE =
                            @"insert into TPRODUCTIONSTOPPAGE (PRODUCTIONSTOPPAGEID,PRODUCTIONID,PRODUCTIONDETAILID,PRODUCTIONPROCESSID,PRODUCTIONOPERATIONID,PRODUCTIONRESOURCEID,SLNO,STOPPAGEREASONID,STARTDATE,STARTTIME,ENDDATE,ENDTIME,STOPPAGEDURATION,REMARKS)
                values (:autoid,:productionid,:productiondetailid,:productionprocessid,:productionoperationid,:productionresourceid,:slno,:stoppagereasonid,':startdate',:starttime,':enddate',:endtime,:stoppageduration,':remarks' )
";
                        NamedParameterList = new string[]
                                                 {
                                                     "autoid", "productionid", "productiondetailid",
                                                     "productionprocessid", "productionoperationid",
                                                     "productionresourceid", "slno", "stoppagereasonid", "startdate",
                                                     "starttime", "enddate", "endtime", "stoppageduration", "remarks"
                                                 };

                        // Stoppage ids are block start + index and SLNO is index + 1. Every
                        // stoppage points at the same header, first detail, process, operation and
                        // resource rows. Its times come from the calculated start and end strings,
                        // and its remarks are quote-escaped for the quoted literal.
                        ValuesList = new object[]
                                         {
                                             NumberResultForStopages.StartNumber + i1,
                                             NumberResult.StartNumber,
                                             NumberResult.StartNumber + 1, Operation, ProductionOperation,
                                             ProdResource, i1 + 1,
                                             ResourcePunchDTO.ProductionStoppageArray[i1].StoppageReasonId,
                                             ResourcePunchDTO.ProductionStoppageArray[i1].
                                                 ProductionStoppageStartDate.ToString("yyyy-MM-dd"),
                                             CommonFunction.StringTimeToInetger(
                                                 ResourcePunchDTO.ProductionStoppageArray[i1].
                                                     ProductionStoppageCalStartTime),
                                             ResourcePunchDTO.ProductionStoppageArray[i1].
                                                 ProductionStoppageEndDate.ToString("yyyy-MM-dd"),
                                             CommonFunction.StringTimeToInetger(
                                                 ResourcePunchDTO.ProductionStoppageArray[i1].
                                                     ProductionStoppageCalEndTime),
                                             ResourcePunchDTO.ProductionStoppageArray[i1].ProductionStoppageStoppageDuration,
                                             EscapeSqlLiteral(ResourcePunchDTO.ProductionStoppageArray[i1].ProductionStoppageRemarks)
                                         };

                        InsertInto_PRODUCTIONSTOPPAGE = CommonFunction.ChangedByNamedParam(
                            InsertInto_PRODUCTIONSTOPPAGE, NamedParameterList, ValuesList);
                        LazyLoadingFrameDAL.ExceuteQuery(InsertInto_PRODUCTIONSTOPPAGE, LoginDTO);

                    }


                    //---------------Insert Stock and Allocation



                    PlannedQty = 0;
                    // When false, only the production rows are written and the ledger and
                    // allocation sections are skipped. Inside, TransferStockPostType chooses the
                    // postings: 1 posts output plus material per previous-process item; 2 posts
                    // output plus all materials; 0 posts materials only; any other value posts
                    // neither.
                    if (IsStockAndAllocationPost)
                    {
                        #region Insert Stock Ledger

                        //--------------Insert ProductionDetail Stock
                        if (BIZTransactionDTO.TransferStockPostType == 1 || BIZTransactionDTO.TransferStockPostType == 2)
                        {
                            // Posts the produced output into the to-store, one ledger row per
                            // detail and only for items whose ISSTOCKPOSTING is 0. Actual quantity
                            // is good + rejected + rework + other: 8 + 1 + 1 + 0 = 10. With a
                            // nesting plan, each term is first multiplied by the plan detail
                            // quantity. Posted value is good quantity × TOTALCOST, or 0 when no
                            // cost row matches. OBJECTDETAILID uses the same ROW_NUMBER ordering
                            // as the detail insert, so each ledger row points at its own detail.
                            // Currency and delivery type come from the transaction type row.
                            String InsertInto_STOCKLEDGER = @"INSERT INTO TSTOCKLEDGER(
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

                            NamedParameterList = new string[]
                                                     {
                                                         "productionid", "biztransactiontypeid", "ouid", "periodid",
                                                         "date", "number", "indentid", "allocationid", "tostoreid",
                                                         "productiondetailid","goodquantity", "rejquantity", "reworkquantity", "othquantity"
                                                     };
                            // productionid and productiondetailid both receive StartNumber, so
                            // detail offsets add to the production id exactly as in the detail
                            // insert.
                            ValuesList = new object[]
                                             {
                                                 NumberResult.StartNumber, BIZTransactionDTO.Id, LoginDTO.WorkOUId,
                                                 LoginDTO.WorkPeriodId, ResourcePunchDTO.ResourcePunchPunchDateTime.ToString("yyyy-MM-dd"), EscapeSqlLiteral(ProductionDTO.ProductionNumber),
                                                 ResourcePunchDTO.WorkOrderId, ResourcePunchDTO.AllocationId,
                                                 ResourcePunchDTO.ToStoreId, NumberResult.StartNumber,ResourcePunchDTO.GoodQuantity,ResourcePunchDTO.RejectedQuantity,ResourcePunchDTO.ReworkQuantity,
                                                 ResourcePunchDTO.OtherQuantity

                                             };

                            InsertInto_STOCKLEDGER = CommonFunction.ChangedByNamedParam(InsertInto_STOCKLEDGER,
                                                                                        NamedParameterList,
                                                                                        ValuesList);
                            LazyLoadingFrameDAL.ExceuteQuery(InsertInto_STOCKLEDGER, LoginDTO);
                            // Only type 1 takes this path; type 2 posts materials without the
                            // per-item filter in the section that follows.
                            if (BIZTransactionDTO.TransferStockPostType != 2)
                            {
                                // One material posting per previous-process row; when the lookup
                                // returned no rows, no material is posted here.
                                for (int j = 0; j < ProductionPreviousProcessArray.Count; j++)
                                {
                                    double GoodQty = ResourcePunchDTO.GoodQuantity;
                                    double ProduceQty = ResourcePunchDTO.ProduceQuantity;
                                    // When the previous process has a non-zero excess/shortage,
                                    // its good quantity replaces the punch quantities. For
                                    // example, a previous good quantity of 12 makes 12 the
                                    // produced quantity used below.
                                    if (ProductionPreviousProcessArray[j].PreviousExcessShortageQuantity != 0)
                                    {
                                        GoodQty = Convert.ToDouble(ProductionPreviousProcessArray[j].PreviousGoodQuantity);
                                        ProduceQty = Convert.ToDouble(ProductionPreviousProcessArray[j].PreviousGoodQuantity);
                                    }
                                //------fromstock
                                 InsertInto_STOCKLEDGER = @"INSERT INTO TSTOCKLEDGER(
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

                                NamedParameterList = new string[]
                                                         {
                                                             "productionid", "biztransactiontypeid", "ouid", "periodid",
                                                             "date", "number", "indentid", "allocationid", "fromstoreid",
                                                             "productionitemsid","goodquantity","produceduantity"
                                                         };
                                // This posting takes its date, allocation and from-store from
                                // ProductionDTO, while the type 0/2 posting takes them from
                                // ResourcePunchDTO. productionitemsid is StartNumber + detail
                                // count, the same base used for the item ids.
                                ValuesList = new object[]
                                                 {
                                                     NumberResult.StartNumber, BIZTransactionDTO.Id, LoginDTO.WorkOUId,
                                                     LoginDTO.WorkPeriodId, ProductionDTO.ProductionDate.ToString("yyyy-MM-dd"), EscapeSqlLiteral(ProductionDTO.ProductionNumber),
                                                     ResourcePunchDTO.WorkOrderId, ProductionDTO.AllocationId,
                                                     ProductionDTO.FromStoreId, NumberResult.StartNumber+ProductionDTO.ProductionDetailArray.Count,GoodQty,ProduceQty
                                                 };

                                InsertInto_STOCKLEDGER = CommonFunction.ChangedByNamedParam(InsertInto_STOCKLEDGER,
                                                                                            NamedParameterList,
                                                                                            ValuesList);
                                    // The query ends on an open WHERE clause, so the item and SKU
                                    // filter is appended after substitution to limit this posting
                                    // to the current previous-process item.
                                    InsertInto_STOCKLEDGER = InsertInto_STOCKLEDGER + "  and mat.ItemId=" + ProductionPreviousProcessArray[j].PreviousItemId.ToString() + " and mat.skuId=" + ProductionPreviousProcessArray[j].PreviousSKUId.ToString();
                                    // ORDER BY has to come after the appended filter, which is why
                                    // it is added here and not kept in the template.
                                    InsertInto_STOCKLEDGER = InsertInto_STOCKLEDGER + "\r\norder by mat.indentmaterialid";
                                LazyLoadingFrameDAL.ExceuteQuery(InsertInto_STOCKLEDGER, LoginDTO);
                                }
                            }

                        }
                        //--------------Insert PreviousprocessStock
                        if (BIZTransactionDTO.TransferStockPostType == 0 || BIZTransactionDTO.TransferStockPostType == 2)
                        {
                            // Same material posting as the per-item one, but for every TYPEOFDATA
                            // 0 material of the work order that posts stock, with no item filter.
                            String InsertInto_STOCKLEDGER = @"INSERT INTO TSTOCKLEDGER(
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

                            NamedParameterList = new string[]
                                                     {
                                                         "productionid", "biztransactiontypeid", "ouid", "periodid",
                                                         "date", "number", "indentid", "allocationid", "fromstoreid",
                                                         "productionitemsid","goodquantity","produceduantity"
                                                     };
                            // Date, allocation and from-store come from the punch here. The
                            // produced quantity drives every material quantity.
                            ValuesList = new object[]
                                             {
                                                 NumberResult.StartNumber, BIZTransactionDTO.Id, LoginDTO.WorkOUId,
                                                 LoginDTO.WorkPeriodId, ResourcePunchDTO.ResourcePunchPunchDateTime.ToString("yyyy-MM-dd"), EscapeSqlLiteral(ProductionDTO.ProductionNumber),
                                                 ResourcePunchDTO.WorkOrderId, ResourcePunchDTO.AllocationId,
                                                 ResourcePunchDTO.FromStoreId, NumberResult.StartNumber+ProductionDTO.ProductionDetailArray.Count,ResourcePunchDTO.GoodQuantity,ResourcePunchDTO.ProduceQuantity
                                             };

                            InsertInto_STOCKLEDGER = CommonFunction.ChangedByNamedParam(InsertInto_STOCKLEDGER,
                                                                                        NamedParameterList,
                                                                                        ValuesList);
                        // The template ends on its WHERE clause, so ORDER BY is appended last.
                        InsertInto_STOCKLEDGER = InsertInto_STOCKLEDGER + "\r\norder by mat.indentmaterialid";
                            LazyLoadingFrameDAL.ExceuteQuery(InsertInto_STOCKLEDGER, LoginDTO);




                        }

                        #endregion

                        // Allocation ids come from their own ALLOCATION counter. The block is 50
                        // more than the production block, which leaves room for the gap of 20
                        // placed between output and material allocations.
                        AutoNumberDTO NumResult =
                        LazyLoadingFrameDAL.GetNumber(Indent + 50, "ALLOCATION", LoginDTO);

                        #region Insert Allocation



                        //-------------------Insert ProductionDetail Allocation
                        if (BIZTransactionDTO.TransferStockPostType == 1 || BIZTransactionDTO.TransferStockPostType == 2)
                        {
                            // Writes one negative allocation per indent detail, for minus the good
                            // quantity; both CASE branches give the same value. Each row is linked
                            // to that detail's own type 0 allocation on the indent, which supplies
                            // the allocation nature and alloted allocation id; both are null when
                            // no such allocation exists. OBJECTID adds ROW_NUMBER ordered by
                            // nesting plan id, or by item id, to the production id.
                            String InsertInto_STOCKLEDGER = @"insert into TALLOCATION (ALLOCATIONID,BIZTRANSACTIONTYPEID,OBJECTHEADERTYPEID,OBJECTHEADERID,OBJECTTYPEID,OBJECTID,ALLOCATIONTYPE,ALLOCATIONNATURE,QUANTITY,PROCESSID,ALLOTEDALLOCATIONID,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,EXCESSQUANTITY)
                SELECT (:autoid+ROW_NUMBER() over( order by a.indentdetailid))   AS ALLOCATIONID,
               :biztransactiontypeid      AS BIZTRANSACTIONTYPEID,
               -1399999705               AS OBJECTHEADERTYPEID,
               :productionid             AS OBJECTHEADERID,
               -1399999703               AS OBJECTTYPEID,
               (   :productiondetailid   + Row_number () OVER (ORDER BY case when b.NESTINGPLANID=-1 then a.itemid else  b.NESTINGPLANID end ) )   AS OBJECTID,
               1                         AS ALLOCATIONTYPE,
               alloc.ALLOCATIONNATURE         AS ALLOCATIONNATURE,
               (case when    a.NESTINGPLANID = -1 Then :goodquantity       else :goodquantity end)*-1                      AS QUANTITY,
               -1                        AS PROCESSID,
               alloc.ALLOTEDALLOCATIONID AS ALLOTEDALLOCATIONID,
               0                         AS REJECTEDQUANTITY,
               0                         AS REWORKQUANTITY,
               0                         AS OTHERQUANTITY,
               0                         AS EXCESSQUANTITY
        FROM   TindentDetail a
            LEFT OUTER JOIN TINDENT ind
              ON ( a.INDENTID = ind.INDENTID )
            LEFT OUTER JOIN TNESTINGPLAN b
              ON( a.NESTINGPLANID = b.NESTINGPLANID )
            LEFT OUTER JOIN TALLOCATION alloc
              ON( alloc.ALLOCATIONTYPE = 0
              AND alloc.OBJECTID = a.INDENTDETAILID
              AND alloc.OBJECTTYPEID = -1899997529  
              AND alloc.OBJECTHEADERTYPEID = -1899997569
             AND alloc.OBJECTHEADERID = ind.INDENTID
          )
     WHERE  a.indentid = :indentid
";


                            NamedParameterList = new string[]
                                                     {
                                                         "autoid", "productionid", "biztransactiontypeid", "ouid",
                                                         "periodid", "indentid", "productiondetailid","goodquantity"
                                                     };
                            // autoid is NumResult.StartNumber - 1, so with ROW_NUMBER starting at
                            // 1 the first output allocation takes StartNumber itself.
                            ValuesList = new object[]
                                             {
                                                 NumResult.StartNumber-1, NumberResult.StartNumber,
                                                 BIZTransactionDTO.Id,
                                                 LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, ResourcePunchDTO.WorkOrderId,
                                                 NumberResult.StartNumber,ResourcePunchDTO.GoodQuantity
                                             };

                            InsertInto_STOCKLEDGER = CommonFunction.ChangedByNamedParam(InsertInto_STOCKLEDGER,
                                                                                        NamedParameterList,
                                                                                        ValuesList);
                            LazyLoadingFrameDAL.ExceuteQuery(InsertInto_STOCKLEDGER, LoginDTO);

                        }
                        //--------------------Insert PreviousprocessAllocation
                        if (BIZTransactionDTO.TransferStockPostType == 0 || BIZTransactionDTO.TransferStockPostType == 2)
                        {
                            // Writes one negative allocation per TYPEOFDATA 0 material, for
                            // produced × finalquantity / planned: produce 5, final 20 and planned
                            // 10 give -10. Each row is tied to the material's own type 0
                            // allocation on the indent, and OBJECTID counts from the first item
                            // id.
                            String InsertInto_STOCKLEDGER = @"insert into TALLOCATION (ALLOCATIONID,BIZTRANSACTIONTYPEID,OBJECTHEADERTYPEID,OBJECTHEADERID,OBJECTTYPEID,OBJECTID,ALLOCATIONTYPE,ALLOCATIONNATURE,QUANTITY,PROCESSID,ALLOTEDALLOCATIONID,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,EXCESSQUANTITY)
              SELECT (:autoid+ROW_NUMBER() over( order by mat.indentmaterialid))   AS ALLOCATIONID,
             :biztransactiontypeid      AS BIZTRANSACTIONTYPEID,
             -1399999705               AS OBJECTHEADERTYPEID,
             :productionid             AS OBJECTHEADERID,
             -1399999648               AS OBJECTTYPEID,
              (:productionitemsid   + Row_number () OVER (ORDER BY mat.indentmaterialid ) )   AS OBJECTID,
             1                         AS ALLOCATIONTYPE,
             alloc.ALLOCATIONNATURE    AS ALLOCATIONNATURE,
             -1 * (:produceduantity* mat.finalquantity / (case when  a.PLANNEDQUANTITY>0 then a.PLANNEDQUANTITY else 1 end))                         AS QUANTITY,
             -1                        AS PROCESSID,
             alloc.ALLOTEDALLOCATIONID AS ALLOTEDALLOCATIONID,
             0                         AS REJECTEDQUANTITY,
             0                         AS REWORKQUANTITY,
             0                         AS OTHERQUANTITY,
             0                         AS EXCESSQUANTITY
            FROM   TindentDetail a
             LEFT OUTER JOIN TINDENT ind
               ON ( a.INDENTID = ind.INDENTID )
             LEFT OUTER JOIN TINDENTMATERIAL mat
               ON( mat.INDENTDETAILID = a.INDENTDETAILID )
             LEFT OUTER JOIN TALLOCATION alloc
               ON( alloc.ALLOCATIONTYPE = 0
            AND alloc.OBJECTID = mat.INDENTMATERIALID
            AND alloc.OBJECTTYPEID = -1899997494             
            AND alloc.OBJECTHEADERTYPEID = -1899997569
            AND alloc.OBJECTHEADERID = ind.INDENTID
            )
            WHERE  ind.indentid =:indentid
            AND mat.TYPEOFDATA = 0  
";

                            NamedParameterList = new string[]
                                                     {
                                                         "autoid", "productionid", "biztransactiontypeid", "ouid",
                                                         "periodid", "indentid","productionitemsid","goodquantity","produceduantity"
                                                     };
                            // Material allocations start after the output allocations plus a gap
                            // of 20: with NumResult 500 and one detail, the first material
                            // allocation is 500 - 1 + 1 + 20 + 1 = 521.
                            ValuesList = new object[]
                                             {
                                                 NumResult.StartNumber-1+ProductionDTO.ProductionDetailArray.Count+20,NumberResult.StartNumber,
                                                 BIZTransactionDTO.Id,
                                                 LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, ResourcePunchDTO.WorkOrderId,
                                                 NumberResult.StartNumber+ProductionDTO.ProductionDetailArray.Count,ResourcePunchDTO.GoodQuantity,ResourcePunchDTO.ProduceQuantity
                                             };

                            InsertInto_STOCKLEDGER = CommonFunction.ChangedByNamedParam(InsertInto_STOCKLEDGER,
                                                                                        NamedParameterList,
                                                                                        ValuesList);
                            LazyLoadingFrameDAL.ExceuteQuery(InsertInto_STOCKLEDGER, LoginDTO);
                        }

                        #endregion Insert Allocation
                    }

                }
                else
                {
                    //------------Update Production With No's
                    FrameworkDAL.DTO.Event.EventLogDTO _EventLogDTO = _FillEventLogDTO.FillEventLog("Update Production With Number:" + _Production.Number, "", -1, LoginDTO.UserId, "", "", OldData, LoginDTO.MachineIP, -1399999811, -1, -1, _Production.Id, -1, -1, LoginDTO);
                    String DeleteQuery = ProductionDAL.DeleteProduction(_Production.Id);
                    LazyLoadingFrameDAL.ExceuteUpdateQuery(DeleteQuery, LoginDTO);
                    LazyLoadingFrameDAL.SaveOrUpdateGeneric(_Production, LoginDTO, _EventLogDTO);
                    PlannedQty = 1;
                }

                #region updateMachineProcess And Indent Status 

                // Runs after the inserts on the same DAL, and only for the first detail's indent
                // detail and its requested status.
                ProductionDAL.UpdateProductionStatus(ProductionDTO.ProductionDetailArray[0].IndentDetailId,ProductionDTO.ProductionDetailArray[0].UpdateStatus,LoginDTO,LazyLoadingFrameDAL);

                #endregion



                // Flushes pending session work before the stored procedures, so anything queued
                // through the session, such as the status update, is in the database when they
                // read it.
                LazyLoadingFrameDAL.SessionFlush();

                // Lot-wise cost posting runs only on SQL Server. It passes the OU, the production
                // date as both from and to date in dd-MMM-yyyy form, the production object type
                // and the new production id.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                {
                    LazyLoadingFrameDAL.ExceuteQuery("exec LOTWISECOSTPOSTING " + ProductionDTO.OUId.ToString() + "" + ",'" + ProductionDTO.ProductionDate.ToString("dd-MMM-yyyy") + "','" + ProductionDTO.ProductionDate.ToString("dd-MMM-yyyy") + "',-1399999705," + _Production.Id.ToString()
                                , LoginDTO);
                }

                // Posts the ledger against the indent detail. It reads the transaction type, first
                // indent detail and work center through the POCO's navigation properties, so those
                // must be set by the DTO conversion or this line throws.
                LazyLoadingFrameDAL.ExceuteQuery("exec POSTSTOCKLEDGERINDENTDETAIL " + EntityConstant.ObjectProduction.ToString() + "," + _Production.Id.ToString() + "," + _Production.BIZTransactionType.Id.ToString() + ","
                    + _Production.ProductionDetailArray[0].IndentDetail.Id.ToString() + "," + _Production.WorkCenter.Id.ToString() + "" + ",1"
              , LoginDTO);

                List<NCRDTO> NcrArray = new List<NCRDTO>();
                IList<BIZTransactionType> listNCR = new List<BIZTransactionType>();

                // A flag value of 0 on any of rejection, rework or other NCR loads the transaction
                // types that belong to the type's NCR transaction; otherwise the list stays empty.
                if (BIZTransactionDTO.RejectionNCR == 0 || BIZTransactionDTO.ReworkNCR == 0 || BIZTransactionDTO.OtherNCR == 0)
                {
                    listNCR = LazyLoadingFrameDAL.GetCondition<BIZTransactionType>("BIZTransaction.Id", BIZTransactionDTO.NcrBiztransaction.Id, CommonCriteria.OperationType.Equal, LoginDTO);
                }

                if (BIZTransactionDTO.RejectionNCR == 0 || BIZTransactionDTO.ReworkNCR == 0 || BIZTransactionDTO.OtherNCR == 0)
                {
                    // Built only under the same flag test, so NcrArray stays empty, and NCRSAVE is
                    // skipped, when no NCR flag is 0.
                    NcrArray = FormingNCRArray(_Production, _Production.Number, ProductionDTO, listNCR,
                                               LoginDTO);
                }

                // Quality data is saved only when IsQualityDetails is 0. It runs on the shared DAL
                // and receives the PlannedQty of 0 set on this path.
                if (BIZTransactionDTO.IsQualityDetails == 0)
                {
                    QualityParameter.IQualityParameterLIB Save = new QualityParameter.QualityParameterLIB();
                    Save.QualitySave(ProductionDTO, _Production, EntityConstant.ObjectProduction, PlannedQty,
                                     LoginDTO, LazyLoadingFrameDAL);
                }
                if (NcrArray.Count != 0)
                {
                       // Called with only the login and without the shared DAL.
                       NCRSAVE(NcrArray, LoginDTO);
                }

                // Returns the generated number when the type generates one; otherwise it returns
                // whatever number the caller supplied.
                return (ProductionDTO.ProductionNumber);

            }
            catch (Exception)
            {



                // Rethrows with the original stack trace; nothing is undone here, so any rollback
                // is left to the DAL owner or the caller.
                throw;
            }
            finally
            {
                 // Only clears the local references; the DAL is not closed or committed here.
                 LazyLoadingFrameDAL =null;
                 CommonFunction =null;
                 VnoGenerationDAL =null;
                 _FillEventLogDTO =null;
                 ProductionDAL =null;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal: O'Hara
        /// becomes O''Hara. Values that are not strings, null included, are returned unchanged.
        /// </summary>
        private static object EscapeSqlLiteral(object value)
        {
            string text = value as string;
            return text == null ? value : text.Replace("'", "''");
        }
    }
}
