/*
 * Builds MRP purchase schedule reports one party at a time and mails them as one zip.
 * GetPurchaseScheduleReportGenerationPartyWise bundles the report request and login into one
 * object and starts AsynchPurchaseReport in the background, with AsynchPurchaseReport_Completed
 * logging how that run ended. AsynchPurchaseReport fetches the distinct parties, filtered through
 * ApplyDistinctPartyReport. For each party it rewrites a Party criterion on the shared
 * CriteriaDTO, renders a PDF through the Jasper service into a timestamped folder, then zips that
 * folder and mails it. The Apply methods map criteria field names to SQL column expressions for
 * ApplyCriteria, and Fill stamps twelve consecutive week numbers onto each report row.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ServiceHandler;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.MailDAL;
using TalraVia.DTO.MRPRun;
using Evrenia.FrameworkDAL.DTO.Mail;


using Evrenia.FrameworkDAL.DTO.Logging;
using AsyncFunc;
using TalraVia.DTO.ItemParty;

namespace TalraVia.CustomCode.MRPRun
{
    public partial class MRPRunDAL : IMRPRunDAL
    {

        /// <summary>
        /// Sets W1..W12 on every row so the column at position WeekNumber holds YearWeekNumber, and
        /// each column is one more than the one before it. The list is changed in place and the
        /// same instance is returned. An empty list comes back unchanged. A WeekNumber outside 1 to
        /// 7 matches no branch, so the rows keep whatever week values they already had.
        /// </summary>
        private IList<MrpPurchaseScheduleReportDTO> Fill(long WeekNumber, long YearWeekNumber, IList<MrpPurchaseScheduleReportDTO> MrpPurchaseScheduleReportDTOs)
        {


            try
            {
                // Every row gets the same twelve values, because nothing inside the loop depends
                // on the row's own data.
                for (int i = 0; i < MrpPurchaseScheduleReportDTOs.Count; i++)
                {
                    // With WeekNumber 1 the range starts at the current week. For example,
                    // YearWeekNumber 20 gives W1..W12 = 20..31.
                    if (WeekNumber == 1)
                    {
                        MrpPurchaseScheduleReportDTOs[i].W1 = YearWeekNumber;
                        MrpPurchaseScheduleReportDTOs[i].W2 = MrpPurchaseScheduleReportDTOs[i].W1 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W3 = MrpPurchaseScheduleReportDTOs[i].W2 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W4 = MrpPurchaseScheduleReportDTOs[i].W3 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W5 = MrpPurchaseScheduleReportDTOs[i].W4 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W6 = MrpPurchaseScheduleReportDTOs[i].W5 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W7 = MrpPurchaseScheduleReportDTOs[i].W6 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W8 = MrpPurchaseScheduleReportDTOs[i].W7 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W9 = MrpPurchaseScheduleReportDTOs[i].W8 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W10 = MrpPurchaseScheduleReportDTOs[i].W9 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W11 = MrpPurchaseScheduleReportDTOs[i].W10 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W12 = MrpPurchaseScheduleReportDTOs[i].W11 + 1;
                    }
                    if (WeekNumber == 2)
                    {
                        // Starting one week back puts YearWeekNumber in W2. For example, 20 gives
                        // W1 = 19, W2 = 20, and so on up to W12 = 30.
                        MrpPurchaseScheduleReportDTOs[i].W1 = YearWeekNumber - 1;
                        MrpPurchaseScheduleReportDTOs[i].W2 = MrpPurchaseScheduleReportDTOs[i].W1 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W3 = MrpPurchaseScheduleReportDTOs[i].W2 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W4 = MrpPurchaseScheduleReportDTOs[i].W3 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W5 = MrpPurchaseScheduleReportDTOs[i].W4 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W6 = MrpPurchaseScheduleReportDTOs[i].W5 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W7 = MrpPurchaseScheduleReportDTOs[i].W6 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W8 = MrpPurchaseScheduleReportDTOs[i].W7 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W9 = MrpPurchaseScheduleReportDTOs[i].W8 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W10 = MrpPurchaseScheduleReportDTOs[i].W9 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W11 = MrpPurchaseScheduleReportDTOs[i].W10 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W12 = MrpPurchaseScheduleReportDTOs[i].W11 + 1;
                    }
                    if (WeekNumber == 3)
                    {
                        // W1 and W2 are set directly from YearWeekNumber, and W3 onward chain from
                        // W2. For example, YearWeekNumber 20 gives 18, 19, 20 … 29, with the
                        // current week in W3.
                        MrpPurchaseScheduleReportDTOs[i].W1 = YearWeekNumber - 2;
                        MrpPurchaseScheduleReportDTOs[i].W2 = YearWeekNumber - 1;
                        MrpPurchaseScheduleReportDTOs[i].W3 = MrpPurchaseScheduleReportDTOs[i].W2 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W4 = MrpPurchaseScheduleReportDTOs[i].W3 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W5 = MrpPurchaseScheduleReportDTOs[i].W4 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W6 = MrpPurchaseScheduleReportDTOs[i].W5 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W7 = MrpPurchaseScheduleReportDTOs[i].W6 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W8 = MrpPurchaseScheduleReportDTOs[i].W7 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W9 = MrpPurchaseScheduleReportDTOs[i].W8 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W10 = MrpPurchaseScheduleReportDTOs[i].W9 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W11 = MrpPurchaseScheduleReportDTOs[i].W10 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W12 = MrpPurchaseScheduleReportDTOs[i].W11 + 1;
                    }
                    if (WeekNumber == 4)
                    {
                        // The same pattern with three explicit back weeks. YearWeekNumber 20
                        // yields W1..W12 = 17..28, with 20 landing in W4.
                        MrpPurchaseScheduleReportDTOs[i].W1 = YearWeekNumber - 3;
                        MrpPurchaseScheduleReportDTOs[i].W2 = YearWeekNumber - 2;
                        MrpPurchaseScheduleReportDTOs[i].W3 = YearWeekNumber - 1;
                        MrpPurchaseScheduleReportDTOs[i].W4 = MrpPurchaseScheduleReportDTOs[i].W3 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W5 = MrpPurchaseScheduleReportDTOs[i].W4 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W6 = MrpPurchaseScheduleReportDTOs[i].W5 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W7 = MrpPurchaseScheduleReportDTOs[i].W6 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W8 = MrpPurchaseScheduleReportDTOs[i].W7 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W9 = MrpPurchaseScheduleReportDTOs[i].W8 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W10 = MrpPurchaseScheduleReportDTOs[i].W9 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W11 = MrpPurchaseScheduleReportDTOs[i].W10 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W12 = MrpPurchaseScheduleReportDTOs[i].W11 + 1;
                    }
                    if (WeekNumber == 5)
                    {
                        // Four back weeks put the current week in W5. For example, 20 gives
                        // 16..27.
                        MrpPurchaseScheduleReportDTOs[i].W1 = YearWeekNumber - 4;
                        MrpPurchaseScheduleReportDTOs[i].W2 = YearWeekNumber - 3;
                        MrpPurchaseScheduleReportDTOs[i].W3 = YearWeekNumber - 2;
                        MrpPurchaseScheduleReportDTOs[i].W4 = YearWeekNumber - 1;
                        MrpPurchaseScheduleReportDTOs[i].W5 = MrpPurchaseScheduleReportDTOs[i].W4 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W6 = MrpPurchaseScheduleReportDTOs[i].W5 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W7 = MrpPurchaseScheduleReportDTOs[i].W6 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W8 = MrpPurchaseScheduleReportDTOs[i].W7 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W9 = MrpPurchaseScheduleReportDTOs[i].W8 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W10 = MrpPurchaseScheduleReportDTOs[i].W9 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W11 = MrpPurchaseScheduleReportDTOs[i].W10 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W12 = MrpPurchaseScheduleReportDTOs[i].W11 + 1;
                    }
                    if (WeekNumber == 6)
                    {
                        // Five back weeks put the current week in W6. For example, 20 gives
                        // 15..26.
                        MrpPurchaseScheduleReportDTOs[i].W1 = YearWeekNumber - 5;
                        MrpPurchaseScheduleReportDTOs[i].W2 = YearWeekNumber - 4;
                        MrpPurchaseScheduleReportDTOs[i].W3 = YearWeekNumber - 3;
                        MrpPurchaseScheduleReportDTOs[i].W4 = YearWeekNumber - 2;
                        MrpPurchaseScheduleReportDTOs[i].W5 = YearWeekNumber - 1;
                        MrpPurchaseScheduleReportDTOs[i].W6 = MrpPurchaseScheduleReportDTOs[i].W5 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W7 = MrpPurchaseScheduleReportDTOs[i].W6 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W8 = MrpPurchaseScheduleReportDTOs[i].W7 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W9 = MrpPurchaseScheduleReportDTOs[i].W8 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W10 = MrpPurchaseScheduleReportDTOs[i].W9 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W11 = MrpPurchaseScheduleReportDTOs[i].W10 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W12 = MrpPurchaseScheduleReportDTOs[i].W11 + 1;
                    }
                    if (WeekNumber == 7)
                    {
                        // Seven is the largest WeekNumber handled. Six back weeks put the current
                        // week in W7, so 20 gives 14..25.
                        MrpPurchaseScheduleReportDTOs[i].W1 = YearWeekNumber - 6;
                        MrpPurchaseScheduleReportDTOs[i].W2 = YearWeekNumber - 5;
                        MrpPurchaseScheduleReportDTOs[i].W3 = YearWeekNumber - 4;
                        MrpPurchaseScheduleReportDTOs[i].W4 = YearWeekNumber - 3;
                        MrpPurchaseScheduleReportDTOs[i].W5 = YearWeekNumber - 2;
                        MrpPurchaseScheduleReportDTOs[i].W6 = YearWeekNumber - 1;
                        MrpPurchaseScheduleReportDTOs[i].W7 = MrpPurchaseScheduleReportDTOs[i].W6 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W8 = MrpPurchaseScheduleReportDTOs[i].W7 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W9 = MrpPurchaseScheduleReportDTOs[i].W8 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W10 = MrpPurchaseScheduleReportDTOs[i].W9 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W11 = MrpPurchaseScheduleReportDTOs[i].W10 + 1;
                        MrpPurchaseScheduleReportDTOs[i].W12 = MrpPurchaseScheduleReportDTOs[i].W11 + 1;
                    }


                }

                // Returns the same list object that was passed in, now carrying the week columns.
                return MrpPurchaseScheduleReportDTOs;
            }
            catch (Exception Ex)
            {
                throw Ex;

            }
        }
        /// <summary>
        /// Maps criteria field names to columns that use the mrpaction, itemou and item aliases, so
        /// the SQL passed in must define those aliases. PeriodFromDate and PeriodToDate both target
        /// PLANNEDDUEDATE, and FromItem and ToItem both target itemou.ItemId, so a range filter
        /// becomes two conditions on one column. A null CriteriaDTO returns Sql untouched. The
        /// Party entry maps to mrpaction.PartyId, which is the field name AsynchPurchaseReport uses
        /// when it adds its per-party criterion.
        /// </summary>
        public string ApplyPurchaseScheduleReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] ColumnArray = {
                                               {"PeriodFromDate","mrpaction.PLANNEDDUEDATE"},
                                               {"PeriodToDate","mrpaction.PLANNEDDUEDATE"},
                                               {"ItemId","itemou.ItemId"},
                                               {"CategoryId","item.CATEGORYID"},
                                               {"SubCategoryId","item.SUBCATEGORYID"},
                                               {"GroupId","item.ITEMGROUPID"},
                                               {"BrandId","item.ITEMBRANDID"},
                                               {"ModelId","item.MODELID"},
                                               {"FromItem","itemou.ItemId"},
                                               {"ToItem","itemou.ItemId"},
                                               {"MakrOrBuy","itemou.IsMakeOrBuy"},
                                               {"PlanType","mrpaction.PlanType"},
                                               {"Status","mrpaction.PLANSTATUS"},
                                                {"Party","mrpaction.PartyId"},

                                           };

                    // ApplyCriteria receives the mapping table and the login and returns the
                    // rewritten SQL, which replaces the caller's text.
                    Sql = ICommonFunctionFrameDAL.ApplyCriteria(Sql, ColumnArray, CriteriaDTO, LoginDTO);
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
            return Sql;
        }

        /// <summary>
        /// Only ItemId and Party can be filtered here. They map to aliases c (Mitemou) and a
        /// (MITEMPARTY) of the distinct-party query built in AsynchPurchaseReport, so renaming
        /// those aliases in that query breaks this mapping. A null CriteriaDTO returns Sql
        /// unchanged.
        /// </summary>
        public string ApplyDistinctPartyReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] ColumnArray = {
                                               {"ItemId","c.ItemId"},
                                                {"Party","a.PartyId"},

                                           };

                    Sql = ICommonFunctionFrameDAL.ApplyCriteria(Sql, ColumnArray, CriteriaDTO, LoginDTO);
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
            return Sql;
        }

        /// <summary>
        /// Items and parties are read from the itemparty alias here, not from itemou and mrpaction.
        /// MakrOrBuy, PlanType and Status still point at itemou and mrpaction, so any SQL filtered
        /// on those fields must also join those aliases. A null CriteriaDTO leaves Sql as passed.
        /// </summary>
        public string ApplyPurchaseScheduleWithZeroReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] ColumnArray = {
                                               {"ItemId","itemparty.ItemId"},
                                               {"CategoryId","item.CATEGORYID"},
                                               {"SubCategoryId","item.SUBCATEGORYID"},
                                               {"GroupId","item.ITEMGROUPID"},
                                               {"BrandId","item.ITEMBRANDID"},
                                               {"ModelId","item.MODELID"},
                                               {"FromItem","itemparty.ItemId"},
                                               {"ToItem","itemparty.ItemId"},
                                               {"MakrOrBuy","itemou.IsMakeOrBuy"},
                                               {"PlanType","mrpaction.PlanType"},
                                               {"Status","mrpaction.PLANSTATUS"},
                                                 {"Party","itemparty.PartyId"},

                                           };

                    Sql = ICommonFunctionFrameDAL.ApplyCriteria(Sql, ColumnArray, CriteriaDTO, LoginDTO);
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
            return Sql;
        }

        /// <summary>
        /// Returns true as soon as the background call has been started, before any report exists.
        /// The outcome of the run is delivered to AsynchPurchaseReport_Completed, not to this
        /// caller. The catch only covers failures while setting up or starting the call.
        /// </summary>
        public bool GetPurchaseScheduleReportGenerationPartyWise(Evrenia.FrameworkDAL.DTO.Report.ReportCallingDTO ReportCallingDTO, LoginDTO LoginDTO)
        {

            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                MrpPurchaseScheduleReportAsynchDTO MrpPurchaseScheduleReportAsynchDTO = new MrpPurchaseScheduleReportAsynchDTO();
                MrpPurchaseScheduleReportAsynchDTO.ReportCallingDTO = ReportCallingDTO;
                MrpPurchaseScheduleReportAsynchDTO.LoginDTO = LoginDTO;

                // Wraps AsynchPurchaseReport in an AsyncFunc and attaches the completion handler
                // before InvokeAsync, so the handler is registered before the work can finish.
                AsyncFunc<MrpPurchaseScheduleReportAsynchDTO, bool> Mrp = new AsyncFunc<MrpPurchaseScheduleReportAsynchDTO, bool>(this.AsynchPurchaseReport);
                Mrp.Completed += new AsyncFuncCompletedEventHandler<bool>(this.AsynchPurchaseReport_Completed);
                LoggingDTO.Write("Calling Stock to Account Post Event Asynchronously", FrameworkEnumDTO.LogLevel.DEBUG, null);
                Mrp.InvokeAsync(MrpPurchaseScheduleReportAsynchDTO);
                LoggingDTO.Write("Called Stock to Account Post Event Event Asynchronously", FrameworkEnumDTO.LogLevel.DEBUG, null);

                return true;
            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {

            }

        }

        /// <summary>
        /// Runs in the background, so the request and login arrive bundled in one object. Steps run
        /// in order: query the parties, render one PDF per party into a fresh folder, zip the
        /// folder, and mail the zip folder to the requesting user. Any exception closes the current
        /// session, sends a failure mail and is rethrown.
        /// </summary>
        public bool AsynchPurchaseReport(MrpPurchaseScheduleReportAsynchDTO MrpPurchaseScheduleReportAsynchDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL igenlazy = null;
            Evrenia.FrameworkDAL.MailDAL.IMailFrameDAL MailFrameDAL = new Evrenia.FrameworkDAL.MailDAL.DirectMethodDAL.MailFrameDAL();
            try
            {

                Evrenia.FrameworkDAL.CustomCode.ServiceHandler.JasperServiceHandler Service = new Evrenia.FrameworkDAL.CustomCode.ServiceHandler.JasperServiceHandler();

                // Opens the first session, used only for the party query. It is closed at 323
                // before a second session is opened for the report format lookup and kept until
                // after the render loop.
                igenlazy = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(MrpPurchaseScheduleReportAsynchDTO.LoginDTO, false, true);
                string Sql = string.Empty;


                // The inner SUB query picks the highest ITEMPARTYDETAILID for each item and party
                // pair. It only considers rows where the item's OU is in :ouid, MASTERPLANMETHOD
                // is 0 and ITEMPARTYTYPE is 0. The outer query joins back on that detail id and
                // returns distinct party id, code and name. Slashes are stripped from the name
                // because the name later becomes part of a PDF file name, where a '/' would act as
                // a folder separator.
                Sql = @"SELECT 
                distinct a.PARTYID as PartyId,d.PARTYCODE as PartyCode,replace(d.PARTYNAME,'/','')  as PartyName
            FROM 
                MITEMPARTY a, MITEMPARTYDETAIL b ,Mitemou c,Mparty d, 
                (select
                MAX(B.ITEMPARTYDETAILID)ITEMPARTYDETAILID,A.ITEMID,A.PARTYID
                from 
                    MITEMPARTY a, MITEMPARTYDETAIL b , MITEMOU c 
                where a.ITEMID=c.ITEMID
                    and c.OUID in(:ouid ) and a.ITEMPARTYID=b.ITEMPARTYID and  c.MASTERPLANMETHOD=0 
                    --and b.EFFECTIVEFROM<=':todate'
                    -- and b.EFFECTIVETO>=':todate'
                    and a.ITEMPARTYTYPE=0 
                    GROUP BY A.ITEMID,A.PARTYID)SUB 
            WHERE  a.ITEMPARTYID=b.ITEMPARTYID
                AND A.ITEMID=SUB.ITEMID 
                AND A.PARTYID=SUB.PARTYID
                AND B.ITEMPARTYDETAILID=SUB.ITEMPARTYDETAILID
                and a.itemid=c.itemid and c.OUID in(:ouid )
                and a.partyid=d.partyid 
";
                // Criteria are applied first, and only then is :ouid replaced. String.Replace
                // substitutes both occurrences with the work OU id as plain text.
                Sql = ApplyDistinctPartyReport(Sql, MrpPurchaseScheduleReportAsynchDTO.ReportCallingDTO.CriteriaDTO, MrpPurchaseScheduleReportAsynchDTO.LoginDTO);
                Sql = Sql.Replace(":ouid", MrpPurchaseScheduleReportAsynchDTO.LoginDTO.WorkOUId.ToString());
                IList<ItemPartyDTO> ClassReport = igenlazy.ExceuteSelectQuery<ItemPartyDTO>(Sql, MrpPurchaseScheduleReportAsynchDTO.LoginDTO);
                igenlazy.CloseConnection();

                igenlazy = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(MrpPurchaseScheduleReportAsynchDTO.LoginDTO, false, true);

                // The report format is loaded by ReportFormatId. Its ReportFile builds the Jasper
                // URL, and its Name is passed to the service with every call.
                Evrenia.FrameworkDAL.Poco.ReportFormat.ReportFormat ReportFormatPoco = igenlazy.Get<Evrenia.FrameworkDAL.Poco.ReportFormat.ReportFormat>(MrpPurchaseScheduleReportAsynchDTO.ReportCallingDTO.ReportFormatId, MrpPurchaseScheduleReportAsynchDTO.LoginDTO);
                string ReportFilePath = ReportFormatPoco.ReportFile;
                string PDFName = ReportFormatPoco.Name;


                string LogPath = ICommonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath");

                // Each run writes into its own folder named from the current local date and time.
                // '/' is replaced by '-' and ':' is removed so the text is usable as a folder
                // name. The exact text depends on the current culture's date format.
                string Path = LogPath + "/PurchaseReport/" + DateTime.Now.ToString().Replace("/", "-").Replace(":", "") + "/";

                if (!System.IO.Directory.Exists(Path))
                {
                    System.IO.Directory.CreateDirectory(Path);
                }

                // Both QuantityFormat and CurrencyFormat are derived from CurrencyFormat with '#'
                // turned into '^', and validation is switched on. This is done once before the
                // loop, so every serialised login sent to the Jasper service carries these values.
                MrpPurchaseScheduleReportAsynchDTO.LoginDTO.QuantityFormat = MrpPurchaseScheduleReportAsynchDTO.LoginDTO.CurrencyFormat.Replace("#", "^");
                MrpPurchaseScheduleReportAsynchDTO.LoginDTO.CurrencyFormat = MrpPurchaseScheduleReportAsynchDTO.LoginDTO.CurrencyFormat.Replace("#", "^");
                MrpPurchaseScheduleReportAsynchDTO.LoginDTO.IsValidationRequired = 1;

                // Each party produces one PDF. If the query returned no parties, nothing is
                // rendered, but the empty folder is still zipped and mailed.
                for (int i = 0; i < ClassReport.Count; i++)
                {
                    // This is the caller's CriteriaDTO object on every pass, not a copy, so the
                    // Party criterion added here stays on it after the loop ends.
                    CriteriaDTO CriteriaDTO = MrpPurchaseScheduleReportAsynchDTO.ReportCallingDTO.CriteriaDTO;
                    if (i == 0)
                    {
                        AttributesCriteriaDTO AttributesCriteriaDTO = new AttributesCriteriaDTO();
                        AttributesCriteriaDTO.FieldName = "Party";
                        AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.EQUAL;
                        AttributesCriteriaDTO.FieldValue = ClassReport[i].PartyId;
                        // The first pass appends a Party EQUAL criterion to the first section's
                        // attribute list. The code assumes SectionCriteriaList has at least one
                        // entry, because indexing [0] throws otherwise.
                        CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Add(AttributesCriteriaDTO);
                    }

                    else
                    {

                        // Later passes drop the last attribute, which is the Party criterion added
                        // on the previous pass, and append one for the current party. For example,
                        // with parties P1 then P2 the list ends in Party=P1 and then Party=P2.
                        // This only holds while nothing else appends to that list inside the loop.
                        CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.RemoveAt(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count - 1);

                        AttributesCriteriaDTO AttributesCriteriaDTO = new AttributesCriteriaDTO();
                        AttributesCriteriaDTO.FieldName = "Party";
                        AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.EQUAL;
                        AttributesCriteriaDTO.FieldValue = ClassReport[i].PartyId;
                        CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Add(AttributesCriteriaDTO);



                    }

                    string URL = ICommonFunctionFrameDAL.ReadValueFromCommonConfig("JasperServer");
                   
                    // The Jasper base URL from configuration is joined directly with the report
                    // file path and ".pdf", so the configured value must already end where the
                    // path should begin.
                    URL = URL + ReportFilePath + ".pdf";

                    // Each party's file is named from its code and its slash-free name, so two
                    // parties with the same code and name would produce the same file name in the
                    // run folder.
                    string PDFName1 = "Purchase Report " + ClassReport[i].PartyCode + "-" + ClassReport[i].PartyName + ".pdf";


                    // Sends the serialised per-party criteria and the adjusted login to the Jasper
                    // service, along with the run folder and the per-party file name, so every PDF
                    // lands in Path for zipping later.
                    Service.CallJasperService(URL, "GET", ICommonFunctionFrameDAL.SerializeJosn(CriteriaDTO), ICommonFunctionFrameDAL.SerializeJosn(MrpPurchaseScheduleReportAsynchDTO.LoginDTO), "POST",MrpPurchaseScheduleReportAsynchDTO.ReportCallingDTO.ReportUri, PDFName, Path, PDFName1, ReportFormatPoco.Id, MrpPurchaseScheduleReportAsynchDTO.ReportCallingDTO.ReportId,-1 , 1,-1);

                }

                // Closes the second session only after all parties have been rendered.
                igenlazy.CloseConnection();



                // The zip goes into a separate MailSend folder so the archive is not written
                // inside the folder being zipped. Its timestamp is taken again here, so it can
                // differ from the one in Path.
                string MailPath = LogPath + "/PurchaseReport/MailSend/" + DateTime.Now.ToString().Replace("/", "-").Replace(":", "") + "/";

                if (!System.IO.Directory.Exists(MailPath))
                {
                    System.IO.Directory.CreateDirectory(MailPath);
                }


                string CombinatedReport = MailPath + "PurchaseReport.zip";

                // Zips the whole run folder into PurchaseReport.zip. AttachmentPath is then set to
                // the folder holding the zip, not to the zip file itself.
                ICommonFunctionFrameDAL.ZipFolder(Path, CombinatedReport);
                SendMailDTO SendMailDTO = new SendMailDTO();
                // The mail goes to the primary mail id of the user whose login started the run.
                SendMailDTO.MailTo = MrpPurchaseScheduleReportAsynchDTO.LoginDTO.UserPrimaryMailId;
                SendMailDTO.ReplyTo = "noreply@mailhost.example";
                SendMailDTO.Subject = "Planner With MRP Printing";
                SendMailDTO.Message = "";
                SendMailDTO.AttachmentPath = MailPath;
                MailFrameDAL.SendMail(SendMailDTO, MrpPurchaseScheduleReportAsynchDTO.LoginDTO);


                return true;

            }
            catch (Exception Ex)
            {

                // igenlazy is null only if the failure came before the first session was opened.
                // Otherwise this closes whichever session is currently held.
                if (igenlazy != null)
                {
                    igenlazy.CloseConnection();
                }



                // Notifies the user through GenerateMail with the exception details, then rethrows
                // so the failure still reaches the completion handling.
                ICommonFunctionFrameDAL.GenerateMail(MrpPurchaseScheduleReportAsynchDTO.LoginDTO, "Purchase Report generation failed ", -1399999703, Ex, "", "", "");

                throw Ex;
            }
            finally
            {

            }

        }
        /// <summary>
        /// Logs how the background run ended, checking in order for an error, then cancellation,
        /// then normal finish. Errors are written at ERROR level and the other two cases at DEBUG.
        /// The bool returned by AsynchPurchaseReport is not read here.
        /// </summary>
        private void AsynchPurchaseReport_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                if (e.Error != null)
                {
                    LoggingDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.ERROR, null);

                }
                else if (e.Cancelled)
                {
                    LoggingDTO.Write("Process Cancelled", FrameworkEnumDTO.LogLevel.DEBUG, null);
                }
                else
                {
                    LoggingDTO.Write("Stock to Account Delete  Finsihed>>", FrameworkEnumDTO.LogLevel.DEBUG, null);
                }
            }
            catch (Exception Ex)
            {
                LoggingDTO.Write(Ex.Message, FrameworkEnumDTO.LogLevel.DEBUG, null);
                throw Ex;
            }
        }

    




}
}
