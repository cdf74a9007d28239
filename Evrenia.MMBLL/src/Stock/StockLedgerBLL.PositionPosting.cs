/*
 * Rebuilds the stock position table from the stock ledger for the login's working OU, and provides
 * entry points that run such postings and report on them. The private posting method deletes the
 * existing positions and totals ledger rows per item, store and SKU into a staging table. It then
 * recomputes the shadow quantity there, copies the rows into TSTOCKPOSITION and commits. The
 * public process method runs that rebuild for all items, then writes an event log entry, posts an
 * event trigger and sends mail, on success and on failure alike. The fresh-posting caller starts
 * another posting on an AsyncFunc and returns without waiting, so the outcome reaches a completion
 * handler.
 */
#region The using drective are called
using System;
using System.Collections.Generic;
using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using System.Collections;
using Evrenia.AdminDAL.Poco;
using AsyncFunc;
#endregion

namespace Evrenia.MMBLL.Stock
{
    #region StockLedgerBLL
    /// <summary>
    ///  Class stockLedgerBLL.
    /// </summary>   
    public partial class StockLedgerBLL:IStockLedgerBLL
    {
        #region StockLedegrToStockPostition For Posting

        /// <summary>
        /// ItemId 0 rebuilds every item of LoginDTO.WorkOUId, and any other value limits both the
        /// delete and the ledger totals to that one item. Apart from Oracle's CREATE/DROP, the
        /// statements run through one lazy-loading DAL, which is committed at the end or rolled
        /// back on error before the exception is rethrown. The method returns true only after that
        /// commit.
        /// </summary>
        private bool StockLedegrToStockPostitionPosting(int ItemId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyloadingFramework = null;
            ICommonFunctionFrameDAL CommonFrameWork = new CommonFunctionFrameDAL();
            string TableName="";
            string IntoString= "";
            string TableId = "";
            // A separate connection, used only on Oracle to create and drop the staging table
            // outside the DAL's transaction.
            ApplicationConnection Con = new ApplicationConnection(); ;
            try
            {
                GenericLazyloadingFramework = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                AutoNumberDTO AUTNO = new AutoNumberDTO();
      
                string ItemIdIn = "";
                string query = "";
                // ItemIdIn is a SQL fragment spliced into the :replacefield placeholder of the
                // later count and aggregate queries, so an empty fragment means no item filter.
                if (ItemId == 0)
                {
                    query = "Delete from  TStockPosition where OUId=:ouid";
                    ItemIdIn = "";
                }
                else
                {
                    query = "Delete from TStockPosition   where OUId=:ouid and ItemId=:itemid";
                    ItemIdIn = " and itemid=" + ItemId + "\r\n";
                }

                // Both names are always supplied, even for the OU-wide delete, whose text has no
                // :itemid placeholder to fill.
                string[] NamedPara = { "ouid", "itemid" };
                object[] values = { LoginDTO.WorkOUId, ItemId };

                query = CommonFrameWork.ChangedByNamedParam(query, NamedPara, values);


                // Positions are removed before rebuilding, so the later insert does not sit beside
                // old rows and items no longer in the ledger drop out.
                GenericLazyloadingFramework.ExceuteQuery(query, LoginDTO);

                // Counts the ledger rows in the same scope. For example, 250 rows means 250
                // numbers are requested from the "STOCKPOSITION" series below.
                query = @"select Count(*) as NumberOfRecords  

          from TSTOCKLEDGER
           where  1=1
           :replacefield
           and ouid=:ouid
";
                string[] gNamedPara = { "ouid", "itemid", "replacefield" };
                object[] gvalues = { LoginDTO.WorkOUId, ItemId, ItemIdIn };
                query = CommonFrameWork.ChangedByNamedParam(query, gNamedPara, gvalues);
                IList<StockPositionTotalCount> SLITPTCount = GenericLazyloadingFramework.ExceuteSelectQuery<StockPositionTotalCount>(query, LoginDTO);

                // A COUNT(*) query yields a single row, so index 0 is always present.
                // AUTNO.StartNumber - 1 is later passed as the autoid value.
                AUTNO = GenericLazyloadingFramework.GetNumber(Convert.ToInt32(SLITPTCount[0].NumberOfRecords), "STOCKPOSITION", LoginDTO);

                // On Oracle, the staging table is a real table named TSTOCKPOSITION plus a
                // hyphen-free GUID, so concurrent runs get distinct names. Elsewhere, the select
                // writes into #temp instead.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    IntoString = "";
                    TableId = Guid.NewGuid().ToString();
                    TableId = TableId.Replace("-", "");
                    TableName = "";
                }
                else
                {
                    IntoString = " into ";
                    TableName = " #temp ";
                }

                // Sums per item, store and SKU. STOCKPOSTTYPE 0 adds and 1 subtracts for good,
                // rejected, rework and other quantities, while 2 adds and 3 subtracts for WIP. For
                // example, rows of type 0 qty 10, type 1 qty 4 and type 2 qty 3 give Quantity 6
                // and WipQuantity 3. The shadow sum counts only transaction types with
                // STOCKCHECKTYPE 1 and delivery types 2 to 5. The inner joins drop ledger rows
                // with no matching transaction type or class.
                query = @"select  
            :ouid as OUId,
             a.Storeid,  
        
            a.Itemid ,
            a.skuid,
            sum ( case when a.STOCKPOSTTYPE=0 then  a.GOODQUANTITY   else case when a.STOCKPOSTTYPE=1 then a.GOODQUANTITY*-1 else 0 end end ) as Quantity
            
             ,Sum(CASE
                     WHEN ( biztype.STOCKCHECKTYPE = 1
                            AND a.DELIVERYTYPE IN( 2, 3, 4, 5 ) ) THEN
                       CASE
                         WHEN a.STOCKPOSTTYPE = 0 THEN Isnull(a.GOODQUANTITY, 0)
                         ELSE  CASE WHEN a.STOCKPOSTTYPE = 1 THEN -1 * Isnull(a.GOODQUANTITY, 0) ELSE 0 END
                       END
                     ELSE 0
                   END) AS SHADOWGOODQUANTITY


            ,sum ( case when a.STOCKPOSTTYPE=0 then  a.REJECTEDQUANTITY   else case when a.STOCKPOSTTYPE=1 then a.REJECTEDQUANTITY*-1 else 0 end end ) as REJECTEDQUANTITY
            ,sum ( case when a.STOCKPOSTTYPE=0 then  a.REWORKQUANTITY     else case when a.STOCKPOSTTYPE=1 then a.REWORKQUANTITY*-1 else 0 end end ) as REWORKQUANTITY
            ,sum ( case when a.STOCKPOSTTYPE=0 then  a.OTHERQUANTITY      else case when a.STOCKPOSTTYPE=1 then a.OTHERQUANTITY*-1 else 0 end end ) as OTHERQUANTITY
            ,sum ( case when a.STOCKPOSTTYPE=2 then  a.GOODQUANTITY       else case when a.STOCKPOSTTYPE=3 then a.GOODQUANTITY*-1 else 0 end end ) as WipQuantity
             :into :tablename

            from TSTOCKLEDGER a, MBIZTRANSACTIONTYPE biztype,MBIZTRANSACTIONCLASS class 
             where  1=1
            and  a.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID
            and biztype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID
             and a.ouid=:ouid
             :replacefield
            group by a.ITEMID,a.ouid,a.Storeid,a.skuid
";





                // Here :into and :tablename become " into " and " #temp " outside Oracle. On
                // Oracle both are empty, so the text stays a plain select for the CREATE TABLE ...
                // AS below.
                string[] HmNamedPara = { "ouid", "itemid", "replacefield", "autoid", "into", "tablename" };
                object[] HmValues = { LoginDTO.WorkOUId, ItemId, ItemIdIn, AUTNO.StartNumber - 1, IntoString, TableName };

                query = CommonFrameWork.ChangedByNamedParam(query, HmNamedPara, HmValues);
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // TableName is set only after substitution, so the select itself carried no
                    // table name. From here on it names the Oracle staging table for the updates
                    // and the insert.
                    TableName = "TSTOCKPOSITION" + TableId;
                    query = "CREATE TABLE " + TableName + "  as \r\n" + query;
                    Con.Executequery(query, LoginDTO);
                }
                else
                {
                    GenericLazyloadingFramework.ExceuteQuery(query, LoginDTO);
                }


                // Of these values, only :tablename appears in the staging statements that follow.
                string[] OpNamedPara = { "ouid", "itemid", "replacefield", "autoid", "tablename" };
                object[] OpValues = { LoginDTO.WorkOUId, ItemId, ItemIdIn, AUTNO.StartNumber - 1, TableName };





                // These two updates must run in this order and replace the summed shadow value on
                // every row with a non-null quantity. A quantity of -5 gets shadow 5, 7 gets 0
                // from the second update, and 0 ends at 0 after both.
                query = @"update :tablename set  SHADOWGOODQUANTITY =abs(quantity) where quantity<=0
";

                query = CommonFrameWork.ChangedByNamedParam(query, OpNamedPara, OpValues);
                GenericLazyloadingFramework.ExceuteQuery(query, LoginDTO);

                query = @"update :tablename set  SHADOWGOODQUANTITY =0 where quantity>=0   
";

                query = CommonFrameWork.ChangedByNamedParam(query, OpNamedPara, OpValues);
                GenericLazyloadingFramework.ExceuteQuery(query, LoginDTO);





                // Copies the staging rows into the position table, with SHADOWGOODQUANTITY landing
                // in SHADOWQUANTITY.
                query = @"Insert into  TSTOCKPOSITION (OUID,STOREID,ITEMID,SKUID,QUANTITY,SHADOWQUANTITY,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,WIPQUANTITY)

select OUID,STOREID,ITEMID,SKUID,QUANTITY,SHADOWGOODQUANTITY,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,WIPQUANTITY from  :tablename
";
                query = CommonFrameWork.ChangedByNamedParam(query, OpNamedPara, OpValues);
                GenericLazyloadingFramework.ExceuteQuery(query, LoginDTO);






                GenericLazyloadingFramework.Commit();
                return true;

            }
            catch (Exception ex)
            {
                // The DAL can still be null if its constructor threw, so rollback is attempted
                // only when it exists.
                if (GenericLazyloadingFramework != null)
                {
                    GenericLazyloadingFramework.Rollback();
                }
                throw ex;
            }
            finally
            {

                // TableId is still empty if the failure came before the GUID was made, and then no
                // drop is tried. The name is rebuilt from TableId and matches the TableName used
                // for the create.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    string query ="";
                    query = " DROP TABLE TSTOCKPOSITION:tableid";
                    query = query.Replace(":tableid", TableId);
                    
                    if (TableId != "")
                    {
                      Con.Executequery(query, LoginDTO);
                    }
                    
                }

                GenericLazyloadingFramework = null;
                CommonFrameWork = null;

                TableName = "";
                IntoString = "";
                TableId = "";
                
            }
        }
        #endregion StockLedegrToStockPostition For Posting
        #region StockLedgerPosting Posting Asychronously
        /// <summary>
        /// StockLedegrToStockPostition Posting Async
        /// </summary>
        /// <param name="LoginDTO"></param>
        /// <returns>bool</returns>
        public bool StockLedegrToStockPostitionPostingProcessAsync(Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            #region FrameWork Declaration
            ICommonFunctionFrameDAL CommonFrameWork = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyloadingFramework = null;
            IFillFrameDLLEventLogDTO EventbtnLogDTOfill = new FillFrameDLLEventLogDTO();
            DateTime StartTime = System.DateTime.Now;
            #endregion FrameWork Declaration

            try
            {
                // ItemId 0 rebuilds all items. A failure there propagates into the catch below,
                // which logs and notifies.
                StockLedegrToStockPostitionPosting(0, LoginDTO);
                // The posting committed its own DAL, so a fresh one saves the success event log
                // entry in its own transaction.
                GenericLazyloadingFramework = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                Evrenia.FrameworkDAL.DTO.Event.EventLogDTO EbtnBtnLDto = EventbtnLogDTOfill.FillEventLog("Stock Leder To Position done..", "", -1, LoginDTO.UserId, "", "", "Stock Leder To Position Completed Successfully", LoginDTO.MachineIP, -1399999831 , -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                Evrenia.FrameworkDAL.Poco.Event.EventLog BtnPoco = CommonFrameWork.GenericConversionDToToPoco<Evrenia.FrameworkDAL.Poco.Event.EventLog>(EbtnBtnLDto);
                GenericLazyloadingFramework.SaveWithoutEvent(BtnPoco, LoginDTO);
                GenericLazyloadingFramework.Commit();

                //Posting the data in Event
                GenericLazyloadingFramework = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // EndTime is taken after the posting and event logging, so it spans the whole run.
                // PeriodName comes from LoginDTO.WorkPeriodId.
                StockLedgerToStockPositionDTO ResultDTO = new StockLedgerToStockPositionDTO();
                Period PeriodPoco = GenericLazyloadingFramework.Get<Period>(LoginDTO.WorkPeriodId, LoginDTO);
                ResultDTO.StartTime = StartTime.ToString("dd-MMM-yyyy HH:mm:ssss");
                ResultDTO.EndTime = DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ssss");
                ResultDTO.PeriodName = PeriodPoco.Name;
                GenericLazyloadingFramework.Commit();


                // The same number is passed to FillEventLog, PostEventTrigger and GenerateMail in
                // both the success and failure paths.
                CommonFrameWork.PostEventTrigger(ResultDTO, -1399999831, LoginDTO);
                this.GenerateMail(LoginDTO, "Stock Ledger To Position Posting", -1399999831);

                return true;
            }
            catch (Exception ex)
            {
                // A fresh DAL is needed because the posting rolled back its own. The logged text
                // prefers the inner exception's message when there is one.
                GenericLazyloadingFramework = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
               
               Evrenia.FrameworkDAL.DTO.Event.EventLogDTO EbtnBtnLDto = new Evrenia.FrameworkDAL.DTO.Event.EventLogDTO();
                if (ex.InnerException != null)
                {
                EbtnBtnLDto = EventbtnLogDTOfill.FillEventLog("Stock Ledger to position not done  due to " + ex.InnerException.Message, "", -1, LoginDTO.UserId, "", "", "Product Costing Completed Successfully", LoginDTO.MachineIP, -1399999831, -1, -1,-1, -1, LoginDTO.WorkOUId, LoginDTO);
                     
                }
                else
                {
                    EbtnBtnLDto = EventbtnLogDTOfill.FillEventLog("Stock Ledger to position not done   due to " + ex.Message, "", -1, LoginDTO.UserId, "", "", "Product Costing Completed Successfully", LoginDTO.MachineIP, -1399999831,-1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);


                    
                }

                Evrenia.FrameworkDAL.Poco.Event.EventLog BtnPoco = CommonFrameWork.GenericConversionDToToPoco<Evrenia.FrameworkDAL.Poco.Event.EventLog>(EbtnBtnLDto);
                GenericLazyloadingFramework.SaveWithoutEvent(BtnPoco, LoginDTO);
                GenericLazyloadingFramework.Commit();

                // On failure the trigger receives an empty result DTO with no times or period
                // name. The mail carries the exception, and it is then rethrown to the caller.
                StockLedgerToStockPositionDTO ResultDTO = new StockLedgerToStockPositionDTO();
                CommonFrameWork.PostEventTrigger(ResultDTO, -1399999831, LoginDTO);
                this.GenerateMail(LoginDTO, "Stock Ledger To Position Posting", -1399999831, ex);
                throw ex;

            }
            finally
            {
                #region Dispose

                //Releasing 
                CommonFrameWork = null;
                GenericLazyloadingFramework = null;

                EventbtnLogDTOfill = null;

                #endregion Dispose

            }
        }
        /// <summary>
        /// Logs how an AsyncFunc run ended: errors at Info level, cancellation and normal
        /// completion at Debug. A failure while logging is logged and rethrown.
        /// </summary>
        private void getresultStockLedegrToStockPostitionPosting_Completed(Object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            #region Process Finished Logging
            Evrenia.FrameworkDAL.DTO.Logging.LoggingDTO log = new Evrenia.FrameworkDAL.DTO.Logging.LoggingDTO();
            try
            {
                if (e.Error != null)
                {
                    log.Write(e.Error.Message, Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Info);
                }
                else if (e.Cancelled)
                {
                    log.Write("Process Cancelled", Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Debug);
                }
                else
                {
                    log.Write("StockLedegrToStockPostition Post Finsihed>>", Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Debug);
                }


            }
            catch (Exception ex)
            {
                log.Write(ex.Message, Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Debug);
                throw ex;
            }
            finally
            {
                log = null;
            }
            #endregion Process Finished Logging
        }


        #endregion StockLedgerPosting Posting Asychronously
        #region Stock Ledgear Fresh Posting Call Asynchrously
        /// <summary>
        /// StockLedegr Fresh Posting Async
        /// </summary>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public bool StockLedegrFreshPostingAsynchronousCalling(Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            #region Process Started Logging
            // Returns true once InvokeAsync has been called, not when the posting finishes. Its
            // result or error goes to getresultStockLedegrFreshPosting_Completed.
            Evrenia.FrameworkDAL.DTO.Logging.LoggingDTO log = new Evrenia.FrameworkDAL.DTO.Logging.LoggingDTO();
            try
            {
                AsyncFunc<Evrenia.FrameworkDAL.DTO.Login.LoginDTO, bool> svc = new AsyncFunc<Evrenia.FrameworkDAL.DTO.Login.LoginDTO, bool>(StockLedegrFreshPostingProcessAsync);
                // The handler is attached before InvokeAsync, so a quick completion still reaches
                // it.
                svc.Completed += new AsyncFuncCompletedEventHandler<bool>(this.getresultStockLedegrFreshPosting_Completed);
                log.Write("Calling StockLedger Fresh Posting Event Asynchronously", Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Debug);
                svc.InvokeAsync(LoginDTO);
                log.Write("Called StockLedger Fresh PostingEvent Asynchronously", Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Debug);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                log = null;
            }
            #endregion
        }
        #endregion
    }
    #endregion StockLedgerBLL
}
