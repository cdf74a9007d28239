/*
 * Posts product costs for one cost analysis and rolls costs through the Mproductcost table. The
 * public entry point packs the analysis id and login into a DTO and runs ProductCostAsynch through
 * an AsyncFunc. ProductCostAsynch hands the work to ProductCostAsynchNew and, on failure, logs and
 * records the error before rethrowing. The private steps each build one SQL UPDATE with :name
 * tokens, fill the tokens through ChangedByNamedParam and run it: raw material consumers, nesting
 * plan parts, the routing stage carry-forward and the multi-level BOM rollup. The first two run on
 * the caller's GenericLazy without committing, while the last two open a DAL per step and commit
 * each step, so later steps read costs that earlier steps committed.
 */
using AsyncFunc;

namespace Evrenia.MMBLL.ProductCost
{
    public partial class ProductCostBLL : IProductCostBLL
    {
        /// <summary>
        /// Starts a cost posting for one cost analysis and returns true once InvokeAsync has been
        /// called, so the result does not show whether the posting succeeded. The bool that
        /// ProductCostAsynch returns goes to the Completed handler, as the AsyncFunc&lt;...,
        /// bool&gt; type arguments show.
        /// </summary>
        public bool ProductCostPostgAsyncCalling(int CostAnalysisId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)

        {
            Evrenia.FrameworkDAL.DTO.Logging.LoggingDTO loggingDTO = new Evrenia.FrameworkDAL.DTO.Logging.LoggingDTO();
            try
            {
                // The DTO is the only thing handed to the worker, so the login travels with it and
                // is later used for the event log row and the mail.
                TalraVia.DTO.ProductCost.ProductCostPostDTO ProductCostPostDTO = new TalraVia.DTO.ProductCost.ProductCostPostDTO();
                ProductCostPostDTO.LoginDTO = LoginDTO;
                ProductCostPostDTO.CostAnalysisId = CostAnalysisId;
                // CostingType is always 0 for postings started here.
                ProductCostPostDTO.CostingType = 0;
                AsyncFunc<TalraVia.DTO.ProductCost.ProductCostPostDTO, bool> func = new AsyncFunc<TalraVia.DTO.ProductCost.ProductCostPostDTO, bool>(ProductCostAsynch);
                // The handler is attached before InvokeAsync, so it is already in place whenever
                // the call completes.
                func.Completed += new AsyncFuncCompletedEventHandler<bool>(getresultProductCostPosting_Completed);
                loggingDTO.Write("Calling Product Cost Posting Fresh Posting Event Asynchronously", Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Information, null);
                // InvokeAsync passes the DTO to ProductCostAsynch; the two log lines around it
                // mark only the start of that work, not its end.
                func.InvokeAsync(ProductCostPostDTO);
                loggingDTO.Write("Called Product Cost Posting Fresh PostingEvent Asynchronously", Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Information, null);

                return true;
            }
            catch (System.Exception ex)
            {
                // Reaches the caller only for failures while the DTO is built or the call is
                // started.
                throw ex;
            }
            finally
            {
                loggingDTO = null;
            }
        }

        /// <summary>
        /// Wraps ProductCostAsynchNew, which does the posting. This wrapper only adds failure
        /// handling, and its result is passed back unchanged on success.
        /// </summary>
        public bool ProductCostAsynch(TalraVia.DTO.ProductCost.ProductCostPostDTO ProductCostPostDTO)
        {
            // The event log filler and ICommonFunctionFrameDAL are what the failure path uses to
            // build, convert and store the event log row.
            Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO.IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO.FillFrameDLLEventLogDTO();
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL FrameDAL = null;
            Evrenia.MMBLL.BOM.IBOMBLL BOMBLL = new Evrenia.MMBLL.BOM.BOMBLL();
            Evrenia.FrameworkDAL.DTO.AutoNumber.AutoNumberDTO AutoDTO = new Evrenia.FrameworkDAL.DTO.AutoNumber.AutoNumberDTO();
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            Evrenia.FrameworkDAL.DTO.Logging.LoggingDTO loggingDTO = new Evrenia.FrameworkDAL.DTO.Logging.LoggingDTO();
            try
            {
                // The bool from ProductCostAsynchNew is this method's result.
                return ProductCostAsynchNew(ProductCostPostDTO);
            }

            catch (System.Exception ex)
            {
                // The outer message and any inner message are both written at Information level,
                // even on this error path.
                loggingDTO.Write(ex.Message, Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Information, null);
                if (ex.InnerException != null)
                {
                    loggingDTO.Write(ex.InnerException.Message, Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Information, null);
                }
                if (FrameDAL != null) { FrameDAL.Rollback(); }

                // Stock valuation runs skip the event log row and the mail; for them the exception
                // is only logged and rethrown.
                if (ProductCostPostDTO.IsStockValuation == false)
                {
                    // Sending logs, as the ayncContext gets lost once asynchronus call is completed.
                    Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO = ProductCostPostDTO.LoginDTO;
                    // The event log row goes through its own DAL built from the DTO's login and is
                    // committed on it, so the row is saved apart from the failed posting's work.
                    FrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    Evrenia.FrameworkDAL.DTO.Event.EventLogDTO EventLogDTO = new Evrenia.FrameworkDAL.DTO.Event.EventLogDTO();
                    // When there is an inner exception, only its message goes into the row;
                    // otherwise the outer message is used.
                    if (ex.InnerException != null)
                    {
                        EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Cost Posting NOT completed  due to " + ex.InnerException.Message, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, (int)Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.FormDTO.Costing, -1, -1, -1, -1, -1, LoginDTO);
                    }
                    else
                    {
                        EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Cost Posting NOT completed  due to " + ex.Message, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, (int)Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.FormDTO.Costing, -1, -1, -1, -1, -1, LoginDTO);
                    }
                    // The DTO is converted to the persistent EventLog entity, then saved and
                    // committed before the mail is sent.
                    Evrenia.FrameworkDAL.Poco.Event.EventLog EventLogPoco = ICommonFunctionFrameDAL.GenericConversionDToToPoco<Evrenia.FrameworkDAL.Poco.Event.EventLog>(EventLogDTO);
                    FrameDAL.SaveWithoutEvent(EventLogPoco, LoginDTO);
                    FrameDAL.Commit();
                    // The mail text carries CostingName along with the exception. If saving the
                    // row, committing or mailing throws, that new exception propagates instead of
                    // the original one.
                    ICommonFunctionFrameDAL.GenerateMail(ProductCostPostDTO.LoginDTO, "Cost Posting NOT completed due to errors. Name " + CostingName, (int)Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.FormDTO.Costing, ex, "", "", "");
                }

                // Rethrows the original exception after logging, so the failure still ends the
                // call.
                throw ex;
            }
            finally
            {
                FillFrameDLLEventLogDTO = null;
                CommonFunctionFrameDAL = null;               
                FrameDAL = null;
                BOMBLL = null;
                AutoDTO = null;
            }
        }
        // raw material

        private void UpdateMaterialCostRawMaterial(int Type, string FromDate, string ToDate, int CostAnalysisId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericLazy)
        {

            // Rolls raw material costs into the made items (BOM type 4, make 0) that consume them.
            // It sums the matching raw material cost rows for the same type, date window, OU and
            // cost analysis, and writes the sums onto the consuming item's cost rows. It runs on
            // the caller's GenericLazy and does not commit, so the caller owns the transaction.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                //date => temp variables
                string Fromdate = System.String.Format("{0:dd-MMM-yyyy}", FromDate).Replace("'", "''");
                // FromDate and ToDate are already strings, and String.Format applies no date
                // pattern to a string argument, so dd-MMM-yyyy has no effect and callers must pass
                // text the database reads as a date. Only the doubling of single quotes changes
                // the value, which keeps a quote in the text from closing the quoted ':fromdate'
                // literal it is placed into.
                string Todate = System.String.Format("{0:dd-MMM-yyyy}", ToDate).Replace("'", "''");
                // Material cost is each raw material's cost times RAWMATERIALQUANTITY, or 0 when
                // the sum is null. Process, charges and revenue each add the raw material's
                // inherited amount to its own. Example: cost 50 at quantity 2, process 10+5,
                // charges 3+2 and revenue 4+0 give 100, 15, 5 and 4, so MATERIALTOTALCOST is
                // 100+15+5-4 = 116. Rows are matched on ItemId only, so every SKU row of the
                // consuming item in the window receives the same values.
                string updateQuery = "update Mproductcost set\r\n" +
                                     "               Mproductcost.Materialcost= COMPONENT.Materialcost,\r\n" +
                                     "               Mproductcost.MATERIALPROCESSCOST=COMPONENT.MaterialProcesscost,\r\n" +
                                     "               Mproductcost.MATERIALCHARGESCOST=COMPONENT.MATERIALCHARGESCOST,\r\n" +
                                     "               Mproductcost.MATERIALREVENUE=COMPONENT.MATERIALREVENUE,\r\n" +
                                     "               Mproductcost.MATERIALTOTALCOST=(COMPONENT.Materialcost+COMPONENT.MaterialProcesscost+COMPONENT.MATERIALCHARGESCOST-COMPONENT.MATERIALREVENUE)\r\n\r\n" +
                                     "        from\r\n\r\n" +
                                     "        (\r\n\r\n" +
                                     "          select\r\n" +
                                     "              component.ITEMID,  component.rawmaterialitemid,  component.RAWMATERIALSKUID,\r\n" +
                                     "        \r\n" +
                                     "              isnull(SUM(c.Materialcost * component.RAWMATERIALQUANTITY   ),0) AS Materialcost,\r\n\r\n" +
                                     "              sum(c.MATERIALPROCESSCOST+C.PROCESSCOST) as MaterialProcesscost,\r\n" +
                                     "              sum(c.MATERIALCHARGESCOST+C.CHARGESCOST) as MATERIALCHARGESCOST,\r\n" +
                                     "              sum(c.MATERIALREVENUE+C.REVENUE) as MATERIALREVENUE\r\n" +
                                     "           from\r\n" +
                                     "                mitem component,    \r\n" +
                                     "                Mproductcost c    \r\n" +
                                     "           where 1=1\r\n" +
                                     "                and component.rawmaterialitemid =c.ITEMID\r\n" +
                                     "               and component.RAWMATERIALSKUID = c.skuid\r\n" +
                                     "                and C.TYPE=:type    --standard\r\n" +
                                     "\r\n" +
                                     "                and c.Fromdate between  ':fromdate' and ':todate'\r\n" +
                                     "                and c.OUID=:ouid\r\n" +
                                     "                and component.BOMTYPE in (4)  -- RawMaterial    \r\n" +
                                     "                and component.ISMAKEORBUY in (0)  -- Make    \r\n" +
                                     "                and   c.COSTANALYSISID=:costanalysisid\r\n" +
                                     "                 group by component.ITEMID, component.rawmaterialitemid, component.RAWMATERIALSKUID\r\n\r\n" +
                                     "        ) COMPONENT\r\n\r\n" +
                                     "            where  1=1\r\n" +
                                     "            and Mproductcost.Fromdate between  ':fromdate' and ':todate'\r\n" +
                                     "            and Mproductcost.Type=:type\r\n" +
                                     "            and Mproductcost.OUID=:ouid\r\n" +
                                     "              and    MPRODUCTCOST.COSTANALYSISID=:costanalysisid\r\n" +
                                     "            and Mproductcost.ItemId=COMPONENT.ITEMID\r\n";


                // Names and values are matched by position, so a new token needs an entry at the
                // same index in both arrays. The OU always comes from the login's WorkOUId.
                string[] parameters = { "fromdate", "todate", "type", "ouid", "costanalysisid" };
                object[] values = { Fromdate, Todate, Type, LoginDTO.WorkOUId, CostAnalysisId };
                // ChangedByNamedParam returns the SQL text with the tokens filled in; that text is
                // what gets executed.
                updateQuery = ICommonFunctionFrameDAL.ChangedByNamedParam(updateQuery, parameters, values);

                // The update runs on the caller's GenericLazy with no commit here.
                GenericLazy.ExceuteUpdateQuery(updateQuery, LoginDTO, null);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }

        // nESTING plan
        private void UpdateMaterialCostNestingPlan(int Type, string FromDate, string ToDate, int CostAnalysisId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericLazy)
        {

            // Costs parts cut from a nesting plan (BOM type 5, make 0) by sharing the sheet item's
            // cost among the plan's parts by weight, then writes the sums onto each part's cost
            // rows, matched by ItemId. Like the raw material step, it uses the caller's
            // GenericLazy and leaves committing to the caller.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                //date => temp variables
                string Fromdate = System.String.Format("{0:dd-MMM-yyyy}", FromDate).Replace("'", "''");
                // The date handling is the same as in the raw material step: no pattern is applied
                // to the strings, and only quotes are doubled.
                string Todate = System.String.Format("{0:dd-MMM-yyyy}", ToDate).Replace("'", "''");
                // A part's material cost is the sheet cost per unit of sheet weight times the
                // part's weight plus its share of the sheet's remaining weight, which reduces to
                // sheet cost times part weight over the plan's total part weight. Example: sheet
                // cost 1000, sheet weight 100, part 30 of 80 total gives a remainder of 20, a
                // share of 30/80×20 = 7.5 and (1000/100)×37.5 = 375. The subquery turns a zero
                // total into 1, but a zero SHEETWEIGHT has no such guard. The isnull(1,1) factors
                // are always 1.
                string updateQuery = "update Mproductcost set\r\n" +
                                     "                 Mproductcost.Materialcost=NESTSING.Materialcost,\r\n" +
                                     "                 Mproductcost.MATERIALPROCESSCOST=NESTSING.MaterialProcesscost,\r\n" +
                                     "                 Mproductcost.MATERIALCHARGESCOST=NESTSING.MATERIALCHARGESCOST,\r\n" +
                                     "                 Mproductcost.MATERIALREVENUE=NESTSING.MATERIALREVENUE,\r\n" +
                                     "                 Mproductcost.MATERIALTOTALCOST=(NESTSING.Materialcost+NESTSING.MaterialProcesscost+NESTSING.MATERIALCHARGESCOST-NESTSING.MATERIALREVENUE)\r\n\r\n" +
                                     "           from\r\n\r\n" +
                                     "           (\r\n\r\n" +
                                     "            select\r\n" +
                                     "                 component.ITEMID, MSKU.SKUID,TNESTINGPLAN.SHEETITEMID, TNESTINGPLAN.SHEETSKUID,\r\n" +
                                     "          \r\n" +
                                     "            SUM( (c.Materialcost/TNESTINGPLAN.SHEETWEIGHT)*((TNESTINGPLANDETAIL.TOTALWEIGHT)+(TNESTINGPLANDETAIL.TOTALWEIGHT /subquery.TotalWeight)*(TNESTINGPLAN.SHEETWEIGHT-subquery.TotalWeight))) AS Materialcost,\r\n\r\n" +
                                     "                 sum((c.MATERIALPROCESSCOST+C.PROCESSCOST)*isnull(1,1)) as MaterialProcesscost,\r\n" +
                                     "                 sum((c.MATERIALCHARGESCOST+C.CHARGESCOST)*isnull(1,1)) as MATERIALCHARGESCOST,\r\n" +
                                     "                 sum((c.MATERIALREVENUE+C.REVENUE)*isnull(1,1)) as MATERIALREVENUE\r\n" +
                                     "              from\r\n" +
                                     "                   mitem component ,[DBO].FNSKU(':todate',':todate') MSKU,  TNESTINGPLAN , TNESTINGPLANDETAIL,\r\n" +
                                     "                   Mproductcost c ,MSKU parent,(select  case when SUM(TNESTINGPLANDETAIL.TOTALWEIGHT)=0 then 1 else SUM(TNESTINGPLANDETAIL.TOTALWEIGHT) end   as TotalWeight,NESTINGPLANID  from TNESTINGPLANDETAIL  group by NESTINGPLANID )subquery     \r\n" +
                                     "              where 1=1   \r\n" +
                                     "                    AND component.NESTINGPLANID=TNESTINGPLAN.NESTINGPLANID\r\n" +
                                     "                    AND TNESTINGPLANDETAIL.NESTINGPLANID=TNESTINGPLAN.NESTINGPLANID\r\n" +
                                     "                    AND TNESTINGPLANDETAIL.ITEMID=component.ITEMID\r\n" +
                                     "                    AND TNESTINGPLANDETAIL.SKUID=MSKU.SKUID \r\n" +
                                     "\r\n" +
                                     "                    AND TNESTINGPLANDETAIL.ITEMID=MSKU.itemid  \r\n" +
                                     "\r\n" +
                                     "                    and TNESTINGPLAN.SHEETITEMID =c.ITEMID \r\n" +
                                     "                    and TNESTINGPLAN.SHEETSKUID = parent.skuid\r\n" +
                                     "                   and C.TYPE=:type    --standard\r\n" +
                                     "\r\n" +
                                     "                   and c.Fromdate between  ':fromdate' and ':todate'\r\n" +
                                     "                   and c.OUID=:ouid\r\n" +
                                     "                   and component.BOMTYPE in (5) -- nESTING    \r\n" +
                                     "                   and component.ISMAKEORBUY in (0)  -- Make     \r\n" +
                                     "                   and   subquery.NESTINGPLANID=TNESTINGPLAN.NESTINGPLANID  \r\n" +
                                     "                   and   c.COSTANALYSISID=:costanalysisid\r\n" +
                                     "                    group by  component.ITEMID, MSKU.SKUID,TNESTINGPLAN.SHEETITEMID, TNESTINGPLAN.SHEETSKUID\r\n\r\n" +
                                     "       ) NESTSING\r\n\r\n" +
                                     "           where  1=1\r\n" +
                                     "           and Mproductcost.Fromdate between  ':fromdate' and ':todate'\r\n" +
                                     "           and Mproductcost.Type=:type\r\n" +
                                     "           and Mproductcost.OUID=:ouid\r\n" +
                                     "              and    MPRODUCTCOST.COSTANALYSISID=:costanalysisid\r\n" +
                                     "           and Mproductcost.ItemId=NESTSING.ITEMID \r\n";


                string[] parameters = { "fromdate", "todate", "type", "ouid", "costanalysisid" };
                object[] values = { Fromdate, Todate, Type, LoginDTO.WorkOUId, CostAnalysisId };
                // Filling the tokens also fills the FNSKU call, which receives the to date for
                // both of its arguments.
                updateQuery = ICommonFunctionFrameDAL.ChangedByNamedParam(updateQuery, parameters, values);

                // The update runs uncommitted on the caller's GenericLazy, as in the raw material
                // step.
                GenericLazy.ExceuteUpdateQuery(updateQuery, LoginDTO, null);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }
        // updation of upper layer
        private void UpdatePreviousLevelCostForNestingAndRawMaterailItems(int Type, string FromDate, string ToDate, int BomType, int CostAnalysisId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericLazy)
        {
            // Carries accumulated costs forward along routing stages for made items of the given
            // BOM type. At each stage number, the output SKU's cost row takes the previous stage's
            // accumulated and own process, charges, revenue, in-house and subcontract amounts.
            // Stages run in ascending order, each on its own committed DAL, so a stage reads what
            // the earlier stage committed.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL FrameDAL = null;
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                //date => temp variables
                string Fromdate = System.String.Format("{0:dd-MMM-yyyy}", FromDate).Replace("'", "''");
                string Todate = System.String.Format("{0:dd-MMM-yyyy}", ToDate).Replace("'", "''");


                string sqlQuery;
                sqlQuery = "";
                // Optimizer statistics on MPRODUCTCOST are refreshed and committed on a separate
                // DAL before the stage loop starts.
                FrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                string updateStat = "UPDATE STATISTICS MPRODUCTCOST";
                FrameDAL.ExceuteUpdateQuery(updateStat, LoginDTO, null);
                FrameDAL.Commit();
                sqlQuery = "select MAX(slno) from VWRouting";
                // Only this read of the highest stage number uses the caller's GenericLazy; all
                // updates below go through their own DALs.
                int Maxslno = GenericLazy.FindSingleFieldValueFromSqlQuery(sqlQuery, LoginDTO);
                // Incrementing lets the strict < bound include the highest stage: a MAX(slno) of 3
                // becomes 4, and the loop runs stages 1, 2 and 3. A maximum of 0 runs no stage.
                ++Maxslno;
                for (int routingByslno = 1; routingByslno < Maxslno; routingByslno++)
                {
                    // A new DAL for each stage, committed at the end of that stage, makes each
                    // stage its own transaction.
                    FrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    sqlQuery = "";
                    // In this query, d is the cost row of the stage's output SKU, and previous is
                    // the cost row of the previous SKU, which must belong to the same item. The
                    // output row gets previous accumulated plus previous own amounts, with null
                    // counted as 0; for example, 12 plus 8 gives MATERIALPROCESSCOST 20.
                    // MATERIALCOST and MATERIALTOTALCOST are not set. A missing d row yields -1
                    // for item and SKU. Cost rows must cover the window, starting on or before the
                    // from date and ending on or after the to date, unlike the between test used
                    // above.
                    sqlQuery = "update \r\n" +
                               "                 MPRODUCTCOST \r\n" +
                               "                 set \r\n" +
                               "               \r\n" +
                               "                MPRODUCTCOST.MATERIALPROCESSCOST =isnull(sub.MATERIALPROCESSCOST,0)+isnull(sub.PROCESSCOST,0), \r\n" +
                               "                MPRODUCTCOST.MATERIALCHARGESCOST = isnull(sub.MATERIALCHARGESCOST,0)+isnull(sub.CHARGESCOST,0),\r\n" +
                               "               MPRODUCTCOST.MATERIALREVENUE =isnull(sub.MATERIALREVENUE,0)+isnull(sub.REVENUE ,0)\r\n\r\n" +
                               "               ,MPRODUCTCOST.MATERIALINHOUSEPROCESSCOST =isnull(sub.MATERIALINHOUSEPROCESSCOST,0)+isnull(sub.INHOUSEPROCESSCOST ,0)\r\n" +
                               "               ,MPRODUCTCOST.MATERIALSUBCONTRACTPROCESSCOST =isnull(sub.MATERIALSUBCONTRACTPROCESSCOST,0)+isnull(sub.SUBCONTRACTPROCESSCOST ,0)\r\n\r\n" +
                               "                from \r\n" +
                               "               (  select\r\n\r\n" +
                               "                isnull(d.ITEMID,-1) ITEMID,isnull(d.SKUID,-1) as SKUID,routing.previousskuid, previous.MATERIALCOST,previous.MATERIALPROCESSCOST,previous.MATERIALCHARGESCOST,previous.MATERIALREVENUE,\r\n" +
                               "               previous.PROCESSCOST,previous.CHARGESCOST,previous.REVENUE,previous.MATERIALINHOUSEPROCESSCOST,previous.MATERIALSUBCONTRACTPROCESSCOST,previous.INHOUSEPROCESSCOST,previous.SUBCONTRACTPROCESSCOST\r\n\r\n" +
                               "               from \r\n" +
                               "                 Mitem Item left outer join  VWRouting routing on(Item.ITEMID=routing.ITEMID and  routing.FROMDATE<=':todate' and routing.TODATE>=':todate' and routing.SLNO=:slno)\r\n" +
                               "                 left outer join MPROductcost d  on(routing.itemid=d.itemid and routing.Outputskuid=d.skuid and  d.TYPE=:type     and d.Fromdate<=':fromdate' and d.ToDate>=':todate' and d.OUID=:ouid  and d.costanalysisid=:costanalysisid )\r\n" +
                               "                 left outer join MPROductcost previous  on(routing.itemid=previous.itemid and previous.SKUID=routing.PreviousSKUID  and  previous.ITEMID=routing.PreviousItemID and  previous.TYPE=:type     and previous.Fromdate<=':fromdate' and previous.ToDate>=':todate' and previous.OUID=:ouid   and previous.costanalysisid=:costanalysisid )\r\n" +
                               "                 where 1=1\r\n\r\n" +
                               "                  and Item.BOMTYPE=:bomtype\r\n" +
                               "                  and Item.ISMAKEORBUY in (0)  -- Make     \r\n" +
                               "                --  and routing.ITEMID=-1499998375\r\n" +
                               "                 ) sub\r\n" +
                               "                  where 1=1\r\n" +
                               "                  and   isnull(sub.ITEMID,-1)=MPRODUCTCOST.ITEMID\r\n" +
                               "                  and    isnull(sub.SKUID,-1)=MPRODUCTCOST.SKUID\r\n" +
                               "                  and  MPRODUCTCOST.TYPE=:type    \r\n" +
                               "                  and MPRODUCTCOST.Fromdate<=':fromdate'\r\n" +
                               "                  and MPRODUCTCOST.ToDate>=':todate'\r\n" +
                               "                   and    MPRODUCTCOST.COSTANALYSISID=:costanalysisid\r\n" +
                               "                  and MPRODUCTCOST.OUID=:ouid   \r\n";

                    // slno and bomtype are extra tokens here; slno takes the current stage from
                    // the loop.
                    string[] parameters = { "fromdate", "todate", "type", "ouid", "slno", "bomtype", "costanalysisid" };
                    object[] values = { Fromdate, Todate, Type, LoginDTO.WorkOUId, routingByslno, BomType, CostAnalysisId };
                    sqlQuery = CommonFunctionFrameDAL.ChangedByNamedParam(sqlQuery, parameters, values);
                    FrameDAL.ExceuteUpdateQuery(sqlQuery, LoginDTO, null);
                    // Committing inside the loop is what lets the next stage see this stage's
                    // results.
                    FrameDAL.Commit();
                }


            }
            catch (System.Exception ex)
            {
                // Nothing is rolled back here: stages already committed stay, and the failing
                // stage's DAL is left uncommitted.
                throw ex;

            }
            finally
            {
                FrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        // updation of BOM level

        private void UpdateMaterialCostBOM(int Type, string FromDate, string ToDate, int CostAnalysisId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericLazy)
        {
            // Rolls component costs up the bill of materials for made items of BOM types 1, 2 and
            // 3, lowest levels first and, within each level, stage by stage. Each level and stage
            // pair is its own committed transaction, so a parent's update reads component and
            // previous-stage rows that are already committed.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL FrameDAL = null;
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {                
                string Fromdate = System.String.Format("{0:dd-MMM-yyyy}", FromDate).Replace("'", "''");
                string Todate = System.String.Format("{0:dd-MMM-yyyy}", ToDate).Replace("'", "''");
                string sqlQuery = "";
                sqlQuery = "select max(bomlevel) from mbomdetail";
                // MaxBom is the deepest BOM detail level, and the SQL compares LOWESTLEVELINBOM
                // with Level+1. Example: MaxBom 3 runs Level 2, 1 and 0, which covers lowest
                // levels 3, 2 and 1, so items deeper in the tree are costed before the items that
                // use them.
                int MaxBom = GenericLazy.FindSingleFieldValueFromSqlQuery(sqlQuery, LoginDTO);
                
                sqlQuery = "select MAX(slno) from VWRouting";
                int Maxslno = GenericLazy.FindSingleFieldValueFromSqlQuery(sqlQuery, LoginDTO);
                // As in the stage carry-forward, incrementing makes the stage loop run from 1
                // through the highest slno inclusive, and every level repeats all stages.
                ++Maxslno;
                // level wise
                for (int Level = MaxBom - 1; Level > -1; Level--)
                {
                    //routing wise
                    for (int routingByslno = 1; routingByslno < Maxslno; routingByslno++)
                    {

                        // A fresh DAL for each level and stage pair is committed at the end of
                        // that pair.
                        FrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                        sqlQuery = "";
                        // Materialcost sums component material cost times FINALQUANTITY, using 1
                        // when the quantity is null. It then adds the previous stage's full cost,
                        // which counts as 0 when the output item and SKU equal the previous ones;
                        // MAX adds it once per group rather than once per component row. Example:
                        // 10 at quantity 2, 5 with no quantity and a previous cost of 40 give 65.
                        // Only level 0 detail lines of an in-date BOM count, and their stage must
                        // match the routing stage, unless the routing has no stage.
                        sqlQuery = "update Mproductcost set Mproductcost.Materialcost= bom.Materialcost,\r\n" +
                                   "                            Mproductcost.MATERIALPROCESSCOST=bom.MaterialProcesscost,\r\n" +
                                   "                            Mproductcost.MATERIALCHARGESCOST=bom.MATERIALCHARGESCOST,\r\n" +
                                   "                            Mproductcost.MATERIALREVENUE=bom.MATERIALREVENUE,\r\n" +
                                   "                            Mproductcost.MATERIALTOTALCOST=(bom.Materialcost+bom.MaterialProcesscost+bom.MATERIALCHARGESCOST-bom.MATERIALREVENUE)\r\n" +
                                   "  \r\n" +
                                   "                from\r\n" +
                                   "          (select\r\n" +
                                   "          i.itemid as ParentItemId ,isnull(routing.outputskuid,-1) as ParentSkuId,\r\n" +
                                   "             \r\n" +
                                   "\r\n\r\n\r\n" +
                                 ///   for MATERIAL COST

                                 "             sum(isnull(c.Materialcost,0)*ISNULL(b.fINALQUANTITY,1)) +\r\n" +
                                 "             mAX(CASE when  (routing.OUTPUTITEMID=routing.PreviousItemID) \r\n" +
                                 "                                                             and (routing.OUTPUTSKUID=routing.PreviousSKUID) then 0   else    (isnull(d.MATERIALCOST,0)+isnull(d.MATERIALPROCESSCOST,0)+isnull(d.MATERIALCHARGESCOST,0)-isnull(d.MATERIALREVENUE,0)+isnull(d.Processcost,0)+isnull(d.CHARGESCOST,0)-isnull(d.REVENUE,0))end) as Materialcost,\r\n" +
                                 "\r\n" +
                                 "             \r\n" +
                                 "           \r\n" +
                                 "\r\n\r\n" +


                                 ///   for MATERIAL PROCESS COST
                                 "             sum((isnull(c.MATERIALPROCESSCOST,0)+ isnull(c.PROCESSCOST,0) )*isnull(B.fINALQUANTITY,1)) as MaterialProcesscost,\r\n" +
                                 "            sum((isnull(c.MATERIALCHARGESCOST,0)+isnull(c.CHARGESCOST,0))*isnull(B.fINALQUANTITY,1)) as MATERIALCHARGESCOST,\r\n" +
                                 "            sum((isnull(c.MATERIALREVENUE,0)+isnull(c.REVENUE,0))*isnull(B.fINALQUANTITY,1)) as MATERIALREVENUE\r\n" +
                                 "\r\n\r\n\r\n\r\n\r\n\r\n" +

                                 "           from\r\n" +
                                 "               mitem i  \r\n" +
                                 "               left outer join mbom a on( a.PRODUCTIONITEMID = i.itemid) \r\n" +
                                 "               left outer join VWRouting routing on(a.productionitemid=routing.itemid and routing.FROMDATE<=':todate' and routing.TODATE>=':todate' and  routing.SLNO =:slno)\r\n" +
                                 "               left outer join MPRODUCTCOST d on(  d.costanalysisid=:costanalysisid and  d.ITEMID=routing.PreviousITEMid       and d.skuid=routing.Previousskuid  and d.TYPE=:type     and d.Fromdate<=':fromdate' and d.ToDate>=':todate'     and d.OUID=:ouid  )\r\n" +

                                 "               left outer join mbomdetail b on(  a.bomId=b.bomId and  b.BOMlevel=0 and a.FROMDATE<=':todate' and a.TODATE>=':todate'    and  (routing.STAGE=b.PRODUCTIONSTAGE  or routing.STAGE is null)  ) \r\n" +
                                 "               left outer join Mproductcost c on(   c.costanalysisid=:costanalysisid and b.itemid = c.itemid    and b.skuid=c.skuid   and C.TYPE=:type    and c.Fromdate<=':fromdate' and c.ToDate>=':todate'    and c.OUID=:ouid  )\r\n" +
                                 "               left outer join (select COUNT(*) as Num,Itemid from VWRouting  where FROMDATE<=':todate' and TODATE>=':todate' group by ITEMID )rout on(  rout.ITEMID=i.ITEMID)\r\n\r\n" +
                                 "           where 1=1\r\n\r\n" +
                                 "                and i.LOWESTLEVELINBOM =:level\r\n" +
                                 "           \r\n" +
                                 "               and i.BOMTYPE in (1,2,3) -- Standard and Non Standard  \r\n" +
                                 "               ---and i.ItemId in (-1499998378)\r\n" +
                                 "                and i.ISMAKEORBUY in (0)\r\n" +
                                 "                and case when rout.Num IS null then   -1  else  routing.slno  end =isnull(routing.slno,-1)\r\n" +
                                 "            group by i.itemid,isnull(routing.outputskuid,-1) )bom\r\n\r\n" +
                                 "           where 1=1\r\n" +
                                 "            and Mproductcost.Fromdate between  ':fromdate' and ':todate'\r\n" +
                                 "           and Mproductcost.Type=:type\r\n" +
                                 "           and Mproductcost.OUID=:ouid\r\n" +
                                 "           and Mproductcost.skuid=bom.ParentSkuId\r\n" +
                                 "                 and    MPRODUCTCOST.COSTANALYSISID=:costanalysisid\r\n" +
                                 "           and Mproductcost.ItemId=bom.ParentItemId\r\n";

                        // The rout filter lets items with no routing in the window through at
                        // every stage, with ParentSkuId -1. Items that have routings pass only at
                        // stages they actually have, because a missing routing row compares null
                        // with -1 and fails. The final match on item and SKU means items without
                        // routing reach only cost rows keyed SKU -1.
                        string[] parameters = { "fromdate", "todate", "type", "level", "ouid", "slno", "costanalysisid" };
                        object[] values = { Fromdate, Todate, Type, Level + 1, LoginDTO.WorkOUId, routingByslno, CostAnalysisId };
                        sqlQuery = CommonFunctionFrameDAL.ChangedByNamedParam(sqlQuery, parameters, values);
                        
                        FrameDAL.ExceuteUpdateQuery(sqlQuery, LoginDTO, null);
                        // The next pair, including the next level up, reads the rows committed
                        // here.
                        FrameDAL.Commit();
                    }
                }

            }
            catch (System.Exception ex)
            {
                // The rollback undoes only the pair in progress; pairs already committed stay.
                if (FrameDAL != null) { FrameDAL.Rollback(); }
                throw ex;
            }
            finally
            {
                FrameDAL = null;                
                CommonFunctionFrameDAL = null;
            }
        }
    }



}
