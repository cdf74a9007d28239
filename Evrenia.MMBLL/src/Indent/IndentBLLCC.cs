//-----------------custom namespaces-------------------------------------
//-----------------custom namespaces-------------------------------------
using System;
using System.Collections.Generic;
using System.Collections;
using Oracle.DataAccess.Client;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO;
using TalraVia.CustomCode.Indent;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.Indent;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.CustomCode.NestingPlan;
using TalraVia.CustomCode;
using Evrenia.FrameworkDAL.CustomCode;
using System.Transactions;
namespace Evrenia.MMBLL.Indent
{
    /// <summary>
    /// This class contains Custom CC methods for the class Indent.
    /// Description : The class Indent which handles the business related things for the 
    /// corresponding table. 
    /// </summary>

    public partial class IndentBLL : IIndentBLL
    {

        #region Indent CUstom Method

        /// <summary>
        /// Sets the business transaction type on indents whose IndentIndentNatureType is 2, and
        /// changes the list in place before returning the same list. For nature 1 or 2 it reads the
        /// transaction type for the login's work OU and period under a fixed class id, one per
        /// nature. It stores the first id returned. Indents of any other type or nature keep their
        /// values. All lookups share one lazy-loading session, which is committed after the loop
        /// and rolled back if any step throws.
        /// </summary>
        private List<IndentDTO> ChangedIndentOutprocessInCaseOfNonStandard(List<IndentDTO> IndentDTOs, LoginDTO LoginDTO)
        {


            // Stays null until the session is built, so the catch block can tell whether there is
            // anything to roll back.
            IGenericLazyLoadingFrameDAL lazy = null;
            string code = "";
            IList list = null;


            try
            {
                lazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);



                // An empty list skips the loop and goes straight to Commit, returning the empty
                // list.
                for (int i = 0; i < IndentDTOs.Count; i++)
                {

                    if (IndentDTOs[i].IndentIndentNatureType == 2)
                    {
                        if (IndentDTOs[i].IndentNature == 1)
                        {
                            // Values are put into the query by text replacement, so the database
                            // gets literals. For example, WorkOUId 5 and WorkPeriodId 12 give
                            // "OUID=5 and PERIODID=12 and BIZTRANSACTIONCLASSID=-1399999916".
                            code = "select BIZTRANSACTIONTYPEID from MBIZTRANSACTIONTYPE where OUID=:ouid and PERIODID=:periodid and BIZTRANSACTIONCLASSID=:biztransactionclassid";
                            code = code.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                            code = code.Replace(":periodid", LoginDTO.WorkPeriodId.ToString());
                            code = code.Replace(":biztransactionclassid", "-1399999916");


                            list = lazy.ExceuteSelectQuery(code, LoginDTO);
                            // Only the first row is used. If several types match, which one is
                            // taken depends on the row order the query returns, since it has no
                            // ORDER BY.
                            if (list.Count > 0)
                            {
                                // The query selects a single column, so each list element is that
                                // column's value and converts straight to an int.
                                IndentDTOs[i].BizTransactionTypeId = Convert.ToInt32(list[0]);
                                IndentDTOs[i].IndentNature = 1;

                            }
                            else
                            {
                                // Throwing leaves the loop at once. Indents earlier in the list
                                // keep the ids already set on them, because the rollback in the
                                // catch does not undo changes to these in-memory objects.
                                throw new MethodNotAllowedException("No BizTransactiontype found for inhouse..");

                            }
                        }
                        else if (IndentDTOs[i].IndentNature == 2)
                        {

                            // Same lookup as the nature 1 branch, but with the class id for nature
                            // 2 and its own error message.
                            code = "select BIZTRANSACTIONTYPEID from MBIZTRANSACTIONTYPE where OUID=:ouid and PERIODID=:periodid and BIZTRANSACTIONCLASSID=:biztransactionclassid";
                            code = code.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                            code = code.Replace(":periodid", LoginDTO.WorkPeriodId.ToString());
                            code = code.Replace(":biztransactionclassid", "-1399999908");


                            list = lazy.ExceuteSelectQuery(code, LoginDTO);
                            if (list.Count > 0)
                            {
                                IndentDTOs[i].BizTransactionTypeId = Convert.ToInt32(list[0]);
                                IndentDTOs[i].IndentNature = 2;

                            }
                            else
                            {
                                throw new MethodNotAllowedException("No BizTransactiontype found for subcontract..");

                            }

                        }
                        else
                        {

                        }

                    }
                    else
                    {
                        // For indents that are not type 2, these lines assign each nature back to
                        // its own value, so their fields end unchanged.
                        if (IndentDTOs[i].IndentNature == 1)
                        {
                            IndentDTOs[i].IndentNature = 1;

                        }

                        else if (IndentDTOs[i].IndentNature == 2)
                        {
                            IndentDTOs[i].IndentNature = 2;

                        }
                    }
                }
                // Commit runs only after every indent is handled. The lookups themselves only read
                // data.
                lazy.Commit();

                return IndentDTOs;

            }
            catch (Exception ex)
            {

                if (lazy != null)
                {
                    lazy.Rollback();
                }
                // Rethrows the caught exception to the caller after the session has been rolled
                // back.
                throw ex;
            }
            finally
            {
                // The finally block runs after the return value is taken, so clearing these locals
                // does not affect the list handed back.
                lazy = null;
                code = null;
                list = null;

            }


        }
        #endregion


        /// <summary>
        /// Passes the dashboard request through to the data layer and returns its string unchanged.
        /// The Count flag only chooses between the two DAL calls.
        /// </summary>
        public string GetCombineIndentWiseReportDashBoard(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            CommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IIndentDAL IndentDAL = new IndentDAL();
            try
            {

                string str = "";

                if (!Count)
                {
                    // Without Count the DAL's trailing parameter is left off. The counting branch
                    // differs only by passing true.
                    str = IndentDAL.GetCombineIndentWiseReportDashBoard(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                }
                else
                {
                    str = IndentDAL.GetCombineIndentWiseReportDashBoard(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, true);

                }
                return str;


            }

            catch (Exception ex)
            {
                throw ex;

            }
            finally
            {
                CommonFunction = null;
                IndentDAL = null;
            }
        }

        /// <summary>
        /// Reads the indent reference number pick list for the given criteria from the data layer
        /// and returns it serialized as JSON.
        /// </summary>
        public string GetSelectListIndentReferenceNumber(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)

        {
            IIndentDAL IndentDAL = new IndentDAL();
            CommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {

                List<IndentRefNumberPicklistDTO> ListSaleInvoicePickListDTOs;
                ListSaleInvoicePickListDTOs = IndentDAL.GetSelectListIndentReferenceNumber(CriteriaDTO, LoginDTO);
                return CommonFunction.SerializeJson(ListSaleInvoicePickListDTOs);

            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                IndentDAL = null;
                CommonFunction = null;
            }
        }


        /// <summary>
        /// Returns one JSON page of indent detail lines that still have quantity free for process
        /// grouping. It builds a T-SQL query for the login's work OU, adds the caller's criteria
        /// filters and sorts the rows. It then runs the query with FirstNumber and MaxResult as the
        /// paging window. The session is committed after serialization and rolled back on failure.
        /// </summary>
        public string GetWorkOrderGrouping(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            IGenericLazyLoadingFrameDAL po = null;
            string str = "";
            string Sql = "";

            IList<IndentForGroupDTO> Items = null;

            CommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                po = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // AvailableToGroup is planned minus produced minus the quantity already in process
                // group details. For example, planned 100, produced 30 and grouped 50 give 20.
                // Lines with no group detail count 0 through the left join and isnull. Rows are
                // kept only when the result is above 0, for indents with status 1 and nature 1,
                // and for detail lines with release status 3 or 6.
                Sql = @"SELECT
            ind.INDENTID AS IndentId,
            ind.INDENTNUMBER AS IndentNumber,
            ind.INDENTDATE AS IndentDate,
            ind.REFERENCENUMBER AS ReferenceNumber,
            ind.REFERENCEDATE AS ReferenceDate,
            indt.NESTINGPLANID AS NestingPlanId,
            np.NESTINGPLANCODE AS NestingPlanCode,
            indt.INDENTDETAILID AS IndentDetailId,
            indt.MMDETAILDOCUMENTDETAILID AS MMDetailId,
            mmhead.DOCUMENTNUMBER AS DocumentNumber,
            indt.ITEMID AS ItemId,
            item.ITEMCODE AS ItemCode,
            item.ITEMNAME AS ItemName,
            indt.SKUID AS SKUId,
            sku.SKUCODE AS SKUCode,
            sku.SKUNAME AS SKUName,
            ind.PROCESSID AS ProcessId,
            process.PROCESSCODE AS ProcessCode,
            process.PROCESSNAME AS ProcessName,
            indt.ALLOCATIONID ,
            allocation.ALLOCATIONNAME,
            allocation.ALLOCATIONSHORTNAME ,
            indt.PLANNEDQUANTITY AS PlannedQuantity,
            p.Produced AS ProductionQuantity,
            p.GoodQuantity AS GoodQuantity,
            P.RejectedQuantity AS RejectedQuantity,
            (indt.PLANNEDQUANTITY - p.Produced )  AS BalanceQuantity,
            isnull(pgd.processoutputquantity, 0) as alreadyGrouped,
            (indt.PLANNEDQUANTITY - p.Produced-isnull(pgd.processoutputquantity,0) )  AS AvailableToGroup
            FROM
            MBIZTRANSACTIONTYPE bt,  
            Tindent ind,
            tindentdetail indt
            left outer join(
                select
            a.indentdetailid,
            sum(a.processoutputquantity) processoutputquantity
            from
            TPROCESSGROUPDETAIL a,
            TPROCESSGROUP b
            where
            1=1
            and a.processgroupid= b.processgroupid
            and b.ouid= :ouid
            group by
                indentdetailid
            ) pgd on(indt.indentdetailid= pgd.indentdetailid),

            tpostedindentDEtail p,
            TNESTINGPLAN np,  
            TMMDETAIL mmdetail,
            TMMHEAD mmhead,  
            MSKU sku,
            MITEM item,  
            MPROCESS process,
            mallocation allocation
            WHERE  
            1 = 1  
            AND ind.INDENTID = indt.INDENTID
            AND ind.STATUS = 1
            and indt.ALLOCATIONID = allocation.ALLOCATIONID
            AND indt.nestingplanid = np.NESTINGPLANID
            AND indt.MMDETAILDOCUMENTDETAILID = mmdetail.DOCUMENTDETAILID
            AND mmhead.DOCUMENTID = mmdetail.DOCUMENTID
            AND indt.SKUID = sku.SKUID
            AND indt.ITEMID = item.ITEMID
            AND ind.PROCESSID = process.PROCESSID
            AND bt.BIZTRANSACTIONTYPEID = ind.BIZTRANSACTIONTYPEID
            AND p.INDENTdetailID = indt.INDENTdetailID
            AND indt.RELEASESTATUS IN ( 3, 6 )
            AND ind.NATURE IN ( 1 )
            AND ind.OUID =:ouid   
            and (indt.PLANNEDQUANTITY - p.Produced-isnull(pgd.processoutputquantity,0) )  >0
";

                // String.Replace swaps every occurrence, so the OU id lands both in the grouped
                // subquery and in the outer WHERE.
                Sql = Sql.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                // Criteria have to be applied before the ORDER BY is added below, so that any
                // conditions they append come ahead of the sort.
                Sql = ApplyCriteriaForIndentGroup(Sql, CriteriaDTO, LoginDTO);
                // Sorting by indent and then planned quantity keeps the order fixed from one page
                // request to the next.
                Sql = Sql + @"
ORDER BY ind.INDENTID,indt.PLANNEDQUANTITY
";




                // FirstNumber and MaxResult give the window of rows returned, so one call yields
                // one page, not the whole result.
                Items = po.ExceuteSelectQuery<IndentForGroupDTO>(Sql, LoginDTO, FirstNumber, MaxResult);



                // Uses SerializeJosn, a different method from the SerializeJson used by the pick
                // list method.
                str = CommonFunction.SerializeJosn(Items);
                // Commit comes after serialization, so a failure while serializing also reaches
                // the rollback in the catch.
                po.Commit();

                return str;

            }
            catch (Exception e)
            {
                if (po != null)
                {
                    po.Rollback();
                }

                throw e;
            }
            finally
            {
                po = null;

                str = "";
                Sql = "";

                Items = null;
                CommonFunction = null;
            }
        }

        /// <summary>
        /// This method modifies query dynamically
        /// based on criteria selected using search button
        /// </summary>
        /// <param name="Sql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyCriteriaForIndentGroup(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Each row of the Criteria table maps a criteria field name to the column it filters.
            // The columns use the aliases ind, indt, item and sku, which match the query built in
            // GetWorkOrderGrouping. When CriteriaDTO is null the SQL comes back unchanged.
            CommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] Criteria = new string[,] {   {"WorkCenterId","ind.WORKCENTERID"},
                                               {"ProcessId","ind.ProcessId "},
                                               {"AllocationId","indt.ALLOCATIONID"},
                                               {"ItemId","item.ItemId"},
                                               {"SKUId","sku.SKUId"}
};


                    Sql = commonFunction.ApplyCriteria(Sql, Criteria, CriteriaDTO, LoginDTO);
                }

                return Sql;

            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                commonFunction = null;
            }
        }

        /// <summary>
        /// Turns the DUMPNESTING rows of one indent into nesting plans and plan details. It counts
        /// the rows and passes count + 10 to GetNumber for the NESTING series. Then it runs one
        /// T-SQL batch, using the returned StartNumber as the base for new ids. The batch fills a
        /// temp table, inserts the plans and inserts the details. The work is committed and
        /// "Posted.." is returned, or the session is rolled back and the exception rethrown.
        /// </summary>
        public string InsertNestingAndDetailFromDumpNesting(int IndentId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL lazy = null;
            string Sql = "";
            AutoNumberDTO autoNumberDTONesting = new AutoNumberDTO();
            try
            {
                lazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // The row count decides how many numbers are asked for. With no dump rows, 10 are
                // still asked for and the batch inserts nothing.
                Sql = "SELECT COUNT(*) FROM DUMPNESTING WHERE INDENTID=:indentid";
                Sql = Sql.Replace(":indentid", IndentId.ToString());
                int count = 0;
                count = lazy.TotalCountSqlNew(Sql,LoginDTO,false,false);
                autoNumberDTONesting = lazy.GetNumber(count + 10, "NESTING", LoginDTO);

                #region Update nestingplanid and Insert TNESTINGPLAN and TNESTINGPLANDETAIL
                // Detail ids are startid plus row_number in planslno order. Every row in a group
                // with the same sheet item, sheet SKU and planslno takes the group's largest
                // detail id as its plan id. For example, StartNumber 1000 and three rows where the
                // first two share a sheet and planslno give detail ids 1001, 1002 and 1003, and
                // plan ids 1002, 1002 and 1003. Part type 0 rows add their rounded total weight to
                // the component weight and part type 1 rows add it to wastage. Sheet weight is the
                // largest weight from the item master. Dump rows with no matching material part
                // get null weights, because of the left join.
                Sql = @" Declare @startid int
        declare @indentid int

        set @startid = :autoid
        set @indentid =:indentid



        select
          convert(int,-1) nestingplanid,
          @startid+row_number() over(order by planslno) NESTINGPLANDetailID, 
          a.allocationid,   a.allocationname,
          a.bomid,a.bomcode,a.bomversionname,
          a.planslno,a.sheetitemid,a.sheetskuid,a.sheetitemcode,a.sheetskucode,a.noofsheets,
          a.sheetdimension,
          --a.sheetlotnumber,a.sheetweight,
          a.sheetnumber, a.sheetd1,a.sheetd2,a.sheetd3,a.sheetd4,a.sheetd5,
          a.partslno,a.parttype,a.partnumber,a.numberofparts,
          a.partd1,a.partd2,a.partd3,a.partd4,a.partd5,
          b.PARTPERWEIGHT WEIGHT,
          A.NUMBEROFPARTS QUANTITY,
          ROUND(b.PARTPERWEIGHT * A.NUMBEROFPARTS, 4) TOTALWEIGHT,
          case when a.parttype= 0 then b.partmainitemid else a.sheetitemid end partmainitemid,
          case when a.parttype= 0 then b.partmainskuid else a.sheetskuid end  partmainskuid,
          b.indentmaterialpartid
        into
          #dumpnestingdetail 
        from
           dumpnesting  a
           left outer join TINDENTMATERIALPART b on (a.indentid= b.INDENTID
           and a.sheetitemid = b.INPUTITEMID and a.sheetskuid= b.INPUTSKUID
           and a.partnumber= b.PARTNUMBER)
           where a.Indentid=@indentid



         update #dumpnestingdetail  set nestingplanid = ia.planid from
         #dumpnestingdetail ,
         (select sheetitemid, sheetskuid, planslno, max(nestingplandetailid) planid from #dumpnestingdetail   group by 
            sheetitemid, sheetskuid, planslno ) ia
            where #dumpnestingdetail.sheetitemid=ia.sheetitemid
	        and #dumpnestingdetail.sheetskuid = ia.sheetskuid
	        and #dumpnestingdetail.planslno= ia.planslno 
        
        -- tnestingplan insert

        insert into TNESTINGPLAN(NESTINGPLANID, NESTINGPLANCODE, PLANDATE, plantype, SHEETITEMID,
        SHEETSKUID, LOTID, PACKNUMBERID, SHEETDIMENSION, REFERENCENUMBER, REFERENCEDATE, SHEETWEIGHT,
        TOTALCOMPONENTWEIGHT, WASTAGE, WASTAGEPERCENTAGE, FILEREFERENCE, CMSID, PLANPREPAREDBYID,
        PLANAPPROVEDBYID, VERSION, STATUS, CREATEDBYID, CREATEDON, MODIFIEDBYID, MODIFIEDON,
        NESTINGTIME, REMARKS, RUNLENGTH, SETUPTIME, CYCLETIME, TENANTID)

         select
             a.NESTINGPLANID,
             a.bomcode+' - '+convert(nvarchar, a.planslno) +' Dt. '+

             convert(nvarchar, convert(date, getdate())) NESTINGPLANCODE ,
	          convert(date, getdate()) PlanDate,
	          1 plantype,
	         a.sheetitemid, a.sheetskuid, 
	         -1 lotid, -1 packnumberid, a.sheetDimension, 
             a.allocationname referencenumber, convert(date, getdate()) referencedate,
              Max(b.WEIGHT) sheetweight, 
               sum(case when a.parttype = 0 then a.totalweight else 0 end)  totalcomponentweight, 
	           sum(case when a.parttype = 1 then a.totalweight else 0 end)  wastage, 
	            0 wastagepercentage,
               ''  filereference,''  cmsid, -1 PLANPREPAREDBYID, -1  PLANAPPROVEDBYID,
                1 VERSION, 1 sTATUS,-1 createdbyid, getdate() createdon,-1 modifiedbyid,getdate() modifiedon,
               0 nestingtime, '' remarks, 0 runlength, 0 setuptime, 0 cycletime, -1 tenantid
         from
            #dumpnestingdetail a,Mitem b
	        where a.SheetItemId=b.ITEMID
        group by
             a.NESTINGPLANID,
             a.bomcode, a.planslno,
             a.sheetitemid, a.sheetskuid, a.sheetDimension,
             a.allocationname
             order by 1
	  
        -- tnestingplandetail insert
        insert into TNESTINGPLANDETAIL(NESTINGPLANDETAILID, NESTINGPLANID, SLNO,
        TYPE, ITEMID, SKUID, QUANTITY, WEIGHT, TOTALWEIGHT,
        REMARKS, DIMENSION, RUNLENGTH, TOTALRUNLENGTH, DURATION,
        TOTALDURATION, INDENTMATERIALPARTID)
        select
          a.NESTINGPLANDetailID , a.nestingplanid ,
          a.partslno slno,
          a.parttype type,
          a.partmainitemid itemid,
          a.partmainskuid skuid,
          a.numberofparts quantity,
          a.weight,
          a.totalweight,
          a.partnumber remarks,
          0 DIMENSION, 0 RUNLENGTH,0 TOTALRUNLENGTH,0 DURATION,
        0 TOTALDURATION,

          case when a.parttype = 0 then a.indentmaterialpartid else -1 end indentmaterialpartid
        from
        #dumpnestingdetail a

           order by 1
";
                #endregion
                // Both placeholders are replaced by text, as in the other queries. Neither name
                // contains the other, so the order of the two replaces does not matter.
                Sql = Sql.Replace(":indentid", IndentId.ToString());
                Sql = Sql.Replace(":autoid", (autoNumberDTONesting.StartNumber).ToString());

                // The whole batch goes in one call, so the #dumpnestingdetail temp table filled at
                // the start is still there for the update and both inserts that follow.
                lazy.ExceuteQuery(Sql, LoginDTO);

                // Commit covers both inserts together, so plans and their details are saved as one
                // unit.
                lazy.Commit();

                return "Posted..";
            }
            catch (Exception ex)
            {
                if (lazy != null)
                {
                    // Rollback runs only when the session was built. If the failure happened
                    // inside the constructor, there is nothing to undo.
                    lazy.Rollback();
                }
                throw ex;
            }
        }
    }
}
