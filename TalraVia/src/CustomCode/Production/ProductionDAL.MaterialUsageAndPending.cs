/*
 * Builds and runs two production reports: a material usage costing report and a list of production
 * still pending at one process. The costing report costs each production line and each item it
 * consumed from the product cost table at a chosen period end. It builds a detail query and a
 * matching totals query and fills in the cost date. Both then pass through
 * ApplyProductionMaterialUsageCosting, first with the request criteria and then with the user's
 * own criteria. The result is either a page of detail rows carrying grand totals or just a row
 * count. The pending list reads process and machine ids from the first criteria section, picks one
 * of two queries by Type, and runs it through a lazy-loading data object that is committed after
 * the read and rolled back on failure.
 */
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.GenericClassDAL;
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Production;

namespace TalraVia.CustomCode.Production
{
    public partial class ProductionDAL : IProductionDAL
    {
        /// <summary>
        /// Returns one page of detail rows when Count is false, or a one-element list whose
        /// NumberOfRecords holds the row count of the filtered detail query when Count is true.
        /// FirstNumber and MaxResult only affect the detail call. The totals query runs without
        /// paging, so its sums cover every filtered row, not just the page shown.
        /// </summary>
        public List<TalraVia.DTO.Production.ProductionMaterialUsageCost> GetProductionMaterialUsageCostReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false)
        {
            IGenericFrameDAL genObj = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL comObj = new CommonFunctionFrameDAL();
            try
            {
                // Sql is the detail query, one row per consumed item of each production line.
                // ProductCost is quantity times the fc rate and MaterialCost is good quantity
                // times the pc rate; for example, 10 units at a rate of 2.5 give 25. The where
                // clause ties production detail, items, stores and allocation through plain
                // equality. So despite the outer joins, only indents that reached a production
                // with status 0 or 1, a non-zero production quantity and at least one item row
                // appear.
                string Sql = "";
                // sql1 repeats the same joins and filters but sums the two cost products, giving
                // one totals row for the whole filtered set; a row whose rate join found no cost
                // row has a null product, which SUM skips.
                string sql1 = "";

                // periodDate holds the quoted literal that replaces the cost-date placeholder; it
                // stays empty when CriteriaDTO is null or has no periodtodate entry.
                string periodDate = "";
                string strDate = "";
                if (CriteriaDTO != null)
                {
                    // Only the first criteria section is searched, so a non-null CriteriaDTO with
                    // an empty SectionCriteriaList fails here with an index exception. Each
                    // matching entry appends another quoted literal, so a single periodtodate
                    // entry is expected.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                        {
                            // The field value is read as a 64-bit epoch number, converted by
                            // FromEpoch and formatted as yyyy/MM/dd; the next line wraps it in
                            // single quotes so it can sit in the SQL text as a string literal.
                            strDate = comObj.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");

                            periodDate = periodDate + "'" + strDate + "'";


                        }
                    }
                }

                //---------- MAIN SECTION -----------------------------------
                Sql = @"Select   
                   alloc.allocationname as AllocationName,
				   alloc.description as Description,
                   mmhead.documentnumber as DocumentNumber,
				   mmhead.documentdate as DocumentDate, 
                   ind.IndentId as IndentId,
				   ind.indentnumber as IndentNumber,
				   ind.indentdate as IndentDate,   
                   tproddtl.itemid as ProductId,
				   tproddtl.skuid as ProductSkuId,   
                   c.itemcode as ProductCode,
				   c.itemname as ProductName,
				   g.skucode as ProductSKUCode,
				   g.skuname as ProductSkuName,  
                   indtl.PlannedQuantity as IndentQty,    
                   tprod.productiondate as ProductionDate, 
				   tprod.productionnumber as ProdcutionNumber,
				   fs.storename as FromStore,
				   ts.storename  as ToStore, 
                   tproddtl.quantity as ProductQty, 
                   fc.totalcost as ProductRate, (tproddtl.quantity*fc.totalcost ) as ProductCost, 
                   tproditem.slno as SlNo, 
				   tproditem.itemid as ItemId, 
				   e.itemcode as  ItemCode,
				   e.itemname as  ItemName,
				   tproditem.skuid as SkuId,
				   f.skucode as SkuCode,
				   f.skuname as SkuName,
				   tproditem.goodquantity as GoodQuantity ,
                   pc.totalcost as Rate, 
				   (tproditem.goodquantity*pc.totalcost ) as MaterialCost
         from      
                   tindent ind 
                   left outer join tindentdetail indtl on (ind.indentid=indtl.indentid)  
                   left outer join tmmdetail     mmdtl on (indtl.mmdetaildocumentdetailid=mmdtl.documentdetailid)
                   left outer join tmmhead       mmhead on (mmdtl.documentid=mmhead.documentid) 
                   left outer join tproductiondetail tproddtl on (tproddtl.indentdetailid=indtl.indentdetailid)
                   left outer join tproduction tprod on (tprod.productionid=tproddtl.productionid )
                   left outer join mproductcost  fc on (ind.ouid=fc.ouid and fc.type=0 and indtl.itemid=fc.itemid and indtl.skuid=fc.skuid and fc.todate=:replacedatefilterfield)
                   left outer join tproductionitems tproditem on ( tproddtl.productiondetailid=tproditem.productiondetailid)
                   left outer join mproductcost  pc on (ind.ouid=pc.ouid and pc.type=0 and tproditem.itemid=pc.itemid and tproditem.skuid=pc.skuid and pc.todate=:replacedatefilterfield)
                   ,mitem c , 
				   mitem e , 
				   msku f, 
				   msku g , 
				   mstore fs,
				   mstore ts, 
				   mallocation alloc
         where     
                   tproddtl.itemid=c.itemid 
                   and tproddtl.skuid=g.skuid   
                   and tproditem.itemid=e.itemid  
                   and tproditem.skuid=f.skuid 
                   and tproddtl.productionquantity <>0   
                   and tprod.fromstoreid=fs.storeid   
                   and tprod.tostoreid=ts.storeid  
                   and tproddtl.allocationid = alloc.allocationid   
                   and tprod.status in (0,1) 
";



                sql1 = @"Select  
                sum(tproddtl.quantity*fc.totalcost ) as TotalProductCost,
                sum (tproditem.goodquantity*pc.totalcost ) as TotalMaterialCost 
                from     
                   tindent ind
                   left outer join tindentdetail indtl on (ind.indentid=indtl.indentid) 
                   left outer join tmmdetail     mmdtl on (indtl.mmdetaildocumentdetailid=mmdtl.documentdetailid) 
                   left outer join tmmhead       mmhead on (mmdtl.documentid=mmhead.documentid)
                   left outer join tproductiondetail tproddtl on (tproddtl.indentdetailid=indtl.indentdetailid) 
                   left outer join tproduction tprod on (tprod.productionid=tproddtl.productionid ) 
                   left outer join mproductcost  fc on (ind.ouid=fc.ouid and fc.type=0 and indtl.itemid=fc.itemid and indtl.skuid=fc.skuid and fc.todate=:replacedatefilterfield) 
                   left outer join tproductionitems tproditem on ( tproddtl.productiondetailid=tproditem.productiondetailid) 
                   left outer join mproductcost  pc on (ind.ouid=pc.ouid and pc.type=0 and tproditem.itemid=pc.itemid and tproditem.skuid=pc.skuid and pc.todate=:replacedatefilterfield) 
                   , mitem c , mitem e , msku f, msku g , mstore fs, mstore ts, mallocation alloc 
                where    
                   tproddtl.itemid=c.itemid
                   and tproddtl.skuid=g.skuid  
                   and tproditem.itemid=e.itemid 
                   and tproditem.skuid=f.skuid
                   and tproddtl.productionquantity <>0  
                   and tprod.fromstoreid=fs.storeid  
                   and tprod.tostoreid=ts.storeid 
                   and tproddtl.allocationid = alloc.allocationid  
                   and tprod.status in (0,1) 
";



                // The same date literal fills both the product-cost join (fc) and the
                // material-cost join (pc) in both queries, so costs are taken only from the cost
                // row whose todate equals the chosen period end. With no periodtodate criterion
                // null is substituted and no cost row can match, leaving rates and costs null.
                string[] Param = { "replacedatefilterfield" };
                object[] value = { periodDate == "" ? "null" : periodDate };
                Sql = comObj.ChangedByNamedParam(Sql, Param, value);
                sql1 = comObj.ChangedByNamedParam(sql1, Param, value);

                // Request criteria are applied first, then the login's own user criteria, and both
                // queries get the same pair of calls, so the count, the page and the totals all
                // describe the same filtered rows.
                Sql = ApplyProductionMaterialUsageCosting(Sql, CriteriaDTO, LoginDTO);

                // LoginDTO is dereferenced here and must not be null; a null UserCriteriaDTO
                // leaves the SQL unchanged because ApplyProductionMaterialUsageCosting skips a
                // null criteria set.
                Sql = ApplyProductionMaterialUsageCosting(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);


                sql1 = ApplyProductionMaterialUsageCosting(sql1, CriteriaDTO, LoginDTO);

                sql1 = ApplyProductionMaterialUsageCosting(sql1, LoginDTO.UserCriteriaDTO, LoginDTO);


                // Ordering is added only to the detail query, after all criteria have been
                // appended, since the totals query returns a single aggregate row; the count path
                // below also runs this ordered text.
                Sql += " order by \r\n";
                Sql += " ind.indentdate ,  ind.indentnumber ,tprod.productiondate   \r\n";


                if (Count == false)
                {
                    List<TalraVia.DTO.Production.ProductionMaterialUsageCost> lstDetailQuery;
                    List<TalraVia.DTO.Production.ProductionMaterialUsageCost> lstDetailQuery1;

                    // Paging by FirstNumber and MaxResult applies to this call only, while the
                    // totals call passes -1 for both paging arguments.
                    lstDetailQuery = genObj.ExceuteSelectQuery<TalraVia.DTO.Production.ProductionMaterialUsageCost>(Sql, LoginDTO, FirstNumber, MaxResult);
                    lstDetailQuery1 = genObj.ExceuteSelectQuery<TalraVia.DTO.Production.ProductionMaterialUsageCost>(sql1, LoginDTO, -1, -1);


                    // Every row on the page gets the grand totals from the single totals row, so a
                    // page of 20 rows carries the same TotalMaterialCost 20 times. If the totals
                    // query returns no row, the detail rows keep whatever totals they were read
                    // with.
                    for (int i = 0; i < lstDetailQuery.Count; i++)
                    {
                        if (lstDetailQuery1.Count > 0)
                        {
                            lstDetailQuery[i].TotalProductCost = lstDetailQuery1[0].TotalProductCost;
                            lstDetailQuery[i].TotalMaterialCost = lstDetailQuery1[0].TotalMaterialCost;
                        }
                    }

                    return lstDetailQuery;
                }
                else
                {
                    List<TalraVia.DTO.Production.ProductionMaterialUsageCost> lstCountQuery = new List<TalraVia.DTO.Production.ProductionMaterialUsageCost>();
                    TalraVia.DTO.Production.ProductionMaterialUsageCost bulk = new TalraVia.DTO.Production.ProductionMaterialUsageCost();
                    // The count is taken over the filtered detail query. FirstNumber and MaxResult
                    // are ignored, and the totals query is not run on this path.
                    int TotalCount = genObj.TotalCountSql(Sql, LoginDTO);
                    bulk.NumberOfRecords = TotalCount;
                    lstCountQuery.Add(bulk);
                    return lstCountQuery;
                }
            }
            catch (Exception ex)
            {
                throw ex;

            }
            finally
            {
                genObj = null;
                comObj = null;
            }
        }

        /// <summary>
        /// Turns a criteria set into SQL filters for the costing queries by handing ApplyCriteria a
        /// map of criterion field names to column expressions. A null CriteriaDTO returns Sql
        /// unchanged, which is how a missing user criteria set passes through.
        /// </summary>
        public string ApplyProductionMaterialUsageCosting(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL comObj = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each pair is a criterion field name and the column it filters. Both
                    // periodfromdate and periodtodate target tprod.productiondate, so the period
                    // limits production dates, while the report also reads periodtodate separately
                    // to choose the cost date. Item, SKU and allocation filters apply to the
                    // produced product in tproddtl, not to the consumed items.
                    string[,] FieldName = {{"ouid","tprod.ouid" },
                                      {"workcenterid", "tprod.workcenterid" },
                                     {"shiftid", "tprod.shiftid" },
                                     {"departmentid", "tprod.departmentid" },
                                     {"fromstoreid", "tprod.fromstoreid" },
                                     {"tostoredid", "tprod.tostoreid" },
                                     {"type", "tprod.type" },
                                      {"itemid", "tproddtl.itemid" },
                                     {"skuid", "tproddtl.skuid" },
                                      {"allocationid", "tproddtl.allocationid" },
                                      {"allocationtypeid", "alloc.allocationtypeid" },
                                      {"periodfromdate", "tprod.productiondate" },
                                     {"periodtodate", "tprod.productiondate" }
                                     };

                    // The filtered text replaces Sql and is returned, so callers chain calls by
                    // passing the result back in, as the report does with request and then user
                    // criteria.
                    Sql = comObj.ApplyCriteria(Sql, FieldName, CriteriaDTO, LoginDTO);

                }
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                comObj = null;
            }
        }

        /// <summary>
        /// Lists production still pending at one process. Type 0 reads production plan lines on a
        /// machine whose batch quantity exceeds what was produced at that process. Any other Type
        /// reads production lines whose output from the preceding process exceeds what the process
        /// itself has produced.
        /// </summary>
        public List<ProductionEntryDTO> GetPendingProductionList(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL LazyObj = null;
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL comObj = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                // Both ids stay -1 when their criterion is missing, and -1 is then substituted
                // into the query unchanged.
                int processId = -1;
                int machineId = -1;

                // A null criteria set and an empty section list raise NotFoundException with
                // different message codes, UNID0077 and UNID0078, before any data object is
                // created.
                if (CriteriaDTO == null)
                {
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0077);
                }

                if (CriteriaDTO.SectionCriteriaList.Count == 0)
                {
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0078);
                }
                LazyObj = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // Only the first section is read. If processid or machineid appears more than
                // once, the last entry wins, and a value that is not an integer makes
                // Convert.ToInt32 throw, which reaches the catch below.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "processid")
                    {
                        processId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "machineid")
                    {
                        machineId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }

                }
                string sql = " ";
                if (Type == 0)
                {
                    // Here final sums PRODUCTIONQUANTITY per plan line across production at
                    // :process, and VWPREVIOUSPROCESS supplies each order line's process pair with
                    // :process as the current one; rows are also limited to :machine. HAVING keeps
                    // a plan line only while its batch quantity is larger. For example, batch 100
                    // with 60 produced stays listed, while 100 produced drops out; with nothing
                    // produced, ISNULL counts it as 0.
                    sql = @"select  distinct 
            ISNULL(max(final.qty),0)as ProductionQty,  
            PreviousProcess.CURRENTPROCESSID as HeadProcessId,  
            c.PROCESSCODE as HeadProcessCode, 
            c.PROCESSNAME as HeadProcessName, 
            PreviousProcess.PREVIOUSPROCESSID  as PreviousProcessId,  
            pp.PROCESSCODE as PreviousProcessCode, 
            pp.PROCESSNAME as PreviousProcessName, 
            f.STOCKUOMID as UOMId, 
            uom.UOMCODE as UOMCode, 
            uom.UOMNAME as UOMName, 
            b.TOTALBATCHQUANTITY as TotalQuantity ,  
            b.MACHINEID  as MachineId,  
            d.MACHINECODE as MachineCode,  
            d.MACHINENAME as MachineName,  
            b.ITEMID as ItemId ,  
            f.ITEMCODE as ItemCode,  
            f.ITEMNAME as ItemName,  
            b.DOCUMENTDETAILID as DocumentDetailId ,  
            b.PRODUCTIONPLANDETAILID as ProductionPlanDetailId,  
            b.SKUID  as SKUId,  
            g.SKUCODE as SKUCode,  
            g.SKUNAME as SKUName,  
            mm.DOCUMENTNUMBER as OrderNumber,  
            e.REQUIREDDELIVERYDATE as DeliveryDate 
            from TPRODUCTIONPLAN a,TPRODUCTIONPLANDETAIL b  left outer join tproductiondetail h on(h.PRODUCTIONPLANDETAILID =b.PRODUCTIONPLANDETAILID )  
            left outer join (select sum(vv.PRODUCTIONQUANTITY ) as qty,vv.PRODUCTIONPLANDETAILID    from tproductiondetail vv, tproductionprocess bb where vv.PRODUCTIONDETAILID =bb.PRODUCTIONDETAILID and bb.PROCESSID =:process  group by PRODUCTIONPLANDETAILID ) final on(final.PRODUCTIONPLANDETAILID=h.PRODUCTIONPLANDETAILID)              
            ,MPROCESS c,mprocess pp, 
              MMACHINE d, TMMDETAIL e, MITEM f, MSKU g ,TMMHEAD mm ,MUOM uom 
            ,(select DOCUMENTDETAILID,CURRENTPROCESSID,PREVIOUSPROCESSID from VWPREVIOUSPROCESS)PreviousProcess  
            where 1=1  
            and a.PRODUCTIONPLANID =b.PRODUCTIONPLANID   
            and b.MACHINEID =d.MACHINEID   
            and b.DOCUMENTDETAILID =e.DOCUMENTDETAILID   
            and b.ITEMID =f.ITEMID   
            and b.SKUID =g.SKUID             
            and mm.DOCUMENTID =e.DOCUMENTID    
            and d.MACHINEID =:machine  
            and PreviousProcess.PREVIOUSPROCESSID =pp.PROCESSID  
            and PreviousProcess.CURRENTPROCESSID=c.PROCESSID  
            and PreviousProcess.CURRENTPROCESSID=:process  
            and PreviousProcess.DOCUMENTDETAILID=b.DOCUMENTDETAILID  
            and f.STOCKUOMID =uom.UOMID 
            group by  
            PreviousProcess.CURRENTPROCESSID ,  
            c.PROCESSCODE , 
            c.PROCESSNAME, 
            b.TOTALBATCHQUANTITY ,  
            b.MACHINEID ,  
            d.MACHINECODE ,  
            d.MACHINENAME ,  
            b.ITEMID ,  
            f.ITEMCODE ,  
            f.ITEMNAME ,  
            b.DOCUMENTDETAILID ,  
            b.PRODUCTIONPLANDETAILID,  
            h.PRODUCTIONQUANTITY  ,  
            b.SKUID ,  
            g.SKUCODE ,  
            g.SKUNAME,  
            mm.DOCUMENTNUMBER, 
            e.REQUIREDDELIVERYDATE, 
            PreviousProcess.PREVIOUSPROCESSID ,  
            pp.PROCESSCODE, 
            pp.PROCESSNAME ,
            f.STOCKUOMID,
            uom.UOMCODE,
            uom.UOMNAME
            having b.TOTALBATCHQUANTITY>ISNULL(max(final.qty),0)
";
                }
                else
                {
                    // Here final sums the production of the processes that precede :process per
                    // plan line, and Produced sums production at :process itself. A row is kept
                    // while the first exceeds the second, so 80 done by the previous process and
                    // 50 at this one leaves the line pending. This query has no :machine
                    // placeholder, so machineId has no effect for this Type.
                    sql = @"SELECT a.PRODUCTIONPLANDETAILID         AS ProductionPlanDetailId, 
                    a.DOCUMENTDETAILID               AS DocumentDetailId, 
                    b.PROCESSID                      AS PreviousProcessId, 
                    c.PROCESSCODE                    AS PreviousProcessCode, 
                    c.PROCESSNAME                    AS PreviousProcessName, 
                    PreviousProcess.CURRENTPROCESSID AS HeadProcessId, 
                    k.PROCESSCODE                    AS HeadProcessCode, 
                    k.PROCESSNAME                    AS HeadProcessName, 
                    g.REQUIREDDELIVERYDATE           AS DeliveryDate, 
                    h.DOCUMENTNUMBER                 AS OrderNumber, 
                    f.MACHINEID                      AS MachineId, 
                    i.MACHINECODE                    AS MachineCode, 
                    i.MACHINENAME                    AS MachineName, 
                    final.TotalQuantity              AS TotalQuantity, 
                    a.ITEMID                         AS ItemId, 
                    d.ITEMCODE                       AS ItemCode, 
                    d.ITEMNAME                       AS ItemName, 
                    a.SKUID                          AS SKUId, 
                    e.SKUCODE                        AS SKUCode, 
                    e.SKUNAME                        AS SKUName, 
                    u.UOMID                          AS UOMId, 
                    u.UOMCODE                        AS UOMCode, 
                    u.UOMNAME                        AS UOMName, 
                    Isnull(Produced.ProductionQty, 0)AS ProductionQty 
            FROM   MITEM d, 
                    MSKU e, 
                    TPRODUCTIONPLANDETAIL f, 
                    TMMDETAIL g, 
                    TMMHEAD h, 
                    MMACHINE i, 
                    TPRODUCTIONDETAIL a 
                    LEFT OUTER JOIN TPRODUCTIONPROCESS b 
                      ON ( a.PRODUCTIONDETAILID = b.PRODUCTIONDETAILID ) 
                    LEFT OUTER JOIN MPROCESS c 
                      ON( c.PROCESSID = b.PROCESSID ) 
                    LEFT OUTER JOIN (SELECT Sum(j.PRODUCTIONQUANTITY) AS TotalQuantity,                  
                                            j.ITEMID, 
                                            j.SKUID, 
                                            j.DOCUMENTDETAILID, 
                                            j.PRODUCTIONPLANDETAILID 
                                     FROM   TPRODUCTIONDETAIL j, 
                                            TPRODUCTIONPROCESS hh, 
                                            VWPREVIOUSPROCESS prev 
                                     WHERE  hh.PRODUCTIONDETAILID = j.PRODUCTIONDETAILID 
                                            AND prev.PREVIOUSPROCESSID = hh.processid 
                                            AND prev.CURRENTPROCESSID = :process 
                                            AND j.DOCUMENTDETAILID = prev.DOCUMENTDETAILID 
                                     GROUP  BY j.PRODUCTIONPLANDETAILID,                    
                                               j.ITEMID, 
                                               j.SKUID, 
                                               j.DOCUMENTDETAILID) AS final 
                      ON( final.PRODUCTIONPLANDETAILID = a.PRODUCTIONPLANDETAILID ) 
                    LEFT OUTER JOIN (SELECT Sum(dd.ProductionQuantity) AS ProductionQty, 
                                            dd.ITEMID, 
                                            dd.SKUID, 
                                            dd.DOCUMENTDETAILID, 
                                            dd.PRODUCTIONPLANDETAILID 
                                     FROM   TPRODUCTIONDETAIL dd, 
                                            TPRODUCTIONPROCESS ff 
                                     WHERE  dd.PRODUCTIONDETAILID = ff.PRODUCTIONDETAILID 
                                            AND ff.PROCESSID = :process 
                                     GROUP  BY dd.PRODUCTIONPLANDETAILID, 
                                               dd.ITEMID, 
                                               dd.SKUID, 
                                               dd.DOCUMENTDETAILID) Produced 
                      ON( Produced.PRODUCTIONPLANDETAILID = a.PRODUCTIONPLANDETAILID ) 
                    LEFT OUTER JOIN (SELECT DOCUMENTDETAILID, 
                                            CURRENTPROCESSID, 
                                            PREVIOUSPROCESSID 
                                     FROM   VWPREVIOUSPROCESS)PreviousProcess 
                      ON( PreviousProcess.DOCUMENTDETAILID = a.DOCUMENTDETAILID 
                          AND PreviousProcess.PREVIOUSPROCESSID = b.PROCESSID ) 
                    LEFT OUTER JOIN MPROCESS k 
                      ON( k.PROCESSID = PreviousProcess.CURRENTPROCESSID ), 
                    MUOM u 
            WHERE  1 = 1 
                    AND d.ITEMID = a.ITEMID 
                    AND e.SKUID = a.SKUID 
                    AND f.PRODUCTIONPLANDETAILID = a.PRODUCTIONPLANDETAILID 
                    AND g.DOCUMENTDETAILID = a.DOCUMENTDETAILID 
                    AND g.DOCUMENTID = h.DOCUMENTID 
                    AND i.MACHINEID = f.MACHINEID 
                    AND u.UOMID = d.STOCKUOMID 
                    AND PreviousProcess.CURRENTPROCESSID = :process 
            GROUP  BY a.PRODUCTIONPLANDETAILID, 
                       a.DOCUMENTDETAILID, 
                       b.PROCESSID, 
                       c.PROCESSCODE, 
                       c.PROCESSNAME, 
                       PreviousProcess.CURRENTPROCESSID, 
                       k.PROCESSCODE, 
                       k.PROCESSNAME, 
                       g.REQUIREDDELIVERYDATE, 
                       h.DOCUMENTNUMBER, 
                       f.MACHINEID, 
                       i.MACHINECODE, 
                       i.MACHINENAME, 
                       a.ITEMID, 
                       d.ITEMCODE, 
                       d.ITEMNAME, 
                       a.SKUID, 
                       e.SKUCODE, 
                       e.SKUNAME, 
                       u.UOMID, 
                       u.UOMCODE, 
                       u.UOMNAME, 
                       Produced.ProductionQty, 
                       final.TotalQuantity 
            HAVING Max(final.TotalQuantity) > Isnull(Produced.ProductionQty, 0)
";
                }
                // Names and values are matched by position, so machine pairs with machineId and
                // process with processId.
                string[] Param = { "machine", "process" };

                object[] value = { machineId, processId };

                sql = comObj.ChangedByNamedParam(sql, Param, value);
                // The read runs through the lazy-loading object created with LoginDTO, which is
                // committed only after the rows are read; a failure in the read or the commit goes
                // to the rollback below.
                List<ProductionEntryDTO> ResultRowsDTO = LazyObj.ExceuteSelectQuery<ProductionEntryDTO>(sql, LoginDTO);
                LazyObj.Commit();
                return ResultRowsDTO;
            }
            catch (Exception ex)
            {
                // LazyObj is still null only when validation failed before it was created, so in
                // that case there is nothing to roll back and the exception is simply rethrown.
                if (LazyObj != null)
                    LazyObj.Rollback();
                throw ex;
            }
            finally
            {
                LazyObj = null;
                comObj = null;
            }
        }
    }
}
