/*
 * Reads and writes manufacturing routings, their dated versions, the process steps of each version
 * and a flattened operation report built on them. Most public methods build query text, fold in
 * the request's criteria and then the logged-in user's criteria through an Apply* helper, and run
 * the result on a framework DAL created inside the method. Each Apply* helper hands a
 * key-to-column table to CommonFunctionFrameDAL.ApplyCriteria. DeleteRouting only returns its
 * text, and UpdateRoutingVersion runs on a DAL the caller passes in. Named markers such as :itemid
 * are replaced in the text by ChangedByNamedParam before a query runs, and every helper object is
 * a local dropped in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.Routing;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;

namespace TalraVia.CustomCode.Routing
{
    public class RoutingDAL : IRoutingDAL
    {

        #region DeleteRouting
        /// <summary>
        /// Builds, without running, three DELETE statements that remove a routing's operations,
        /// then its version details, then its versions, in that order. Rows are removed before the
        /// rows they point to. The statements are concatenated into one returned string. The id is
        /// an int, so only digits and a sign reach the text; for example, RoutingId 42 ends the
        /// last statement with ROUTINGID=42.
        /// </summary>
        public string DeleteRouting(int RoutingId)
        {
            try
            {
                // Operations are reached through the detail ids of every version of the routing,
                // two subquery levels deep.
                string HQL = "DELETE FROM MROUTINGOPERATION WHERE ROUTINGDETAILID IN(SELECT DISTINCT  ROUTINGDETAILID FROM MROUTINGVERSIONDETAIL WHERE ROUTINGVERSIONID IN (SELECT DISTINCT ROUTINGVERSIONID FROM MROUTINGVERSION WHERE ROUTINGID=" + RoutingId.ToString() + "))";
                HQL = HQL + "DELETE FROM MROUTINGVERSIONDETAIL WHERE ROUTINGVERSIONID IN (SELECT DISTINCT ROUTINGVERSIONID FROM MROUTINGVERSION WHERE ROUTINGID=" + RoutingId.ToString() + ")";
                HQL = HQL + "DELETE FROM MROUTINGVERSION WHERE ROUTINGID=" + RoutingId.ToString();
                return HQL;
            }
            catch (Exception ex)
            {
                throw ex;

            }
            finally
            {

            }
        }
        #endregion

        #region RoutingVersionPicklist

        /// <summary>
        /// Returns routing versions for a picklist from the Routing and RoutingVersion entities.
        /// The attribute routingversionforrouting (default 1) picks a short id-and-version
        /// projection when it is 0 and a full projection otherwise. The attribute routingid
        /// (default -1, meaning no filter) pins one routing. LoginDTO.UserCriteriaDTO is read on
        /// both paths, so LoginDTO must not be null.
        /// </summary>
        public List<TalraVia.DTO.Routing.RoutingVersionPicklistDTO> RoutingVersionPicklist(CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            // Created before try so that finally can clear it; this DAL type takes no LoginDTO at
            // construction, unlike the lazy-loading one used further down.
            IGenericFrameDAL GenericDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();

            try
            {
                string HQL = "";
                int RoutingVersionForRouting = 1;
                int RoutingId = -1;

                // A null CriteriaDTO skips the scan and keeps both defaults. Field names are
                // compared lower-cased, so RoutingId and ROUTINGID both match. If a name appears
                // more than once, the last value read wins.
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // Convert.ToInt32 turns a null value into 0, which selects the short
                            // projection below. Non-numeric text throws FormatException, which the
                            // catch rethrows.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "routingversionforrouting".ToLower())
                                RoutingVersionForRouting = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "routingid".ToLower())
                                RoutingId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                    }
                }


                if (RoutingVersionForRouting == 0)//in adjustment use this 0 no need showed version
                {
                    // In the short projection only RoutingVersionId and RoutingVersion are filled,
                    // and distinct folds repeated pairs into one row.
                    HQL = "Select distinct   \r\n" +
                          "            routingversion.Id as RoutingVersionId, \r\n" +
                          "            routingversion.Version as RoutingVersion \r\n" +
                          "            from Routing routing, RoutingVersion routingversion \r\n" +
                          "            where routingversion.Routing.Id =routing.Id\r\n";

                    HQL = ApplyVersion(HQL, CriteriaDTO, LoginDTO);
                    // The text returned by the request-criteria pass is the input to the
                    // user-criteria pass, so conditions from both sets stack.
                    HQL = ApplyVersion(HQL, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // Appended after all criteria. For example, RoutingId 12 adds "and
                    // routing.Id=12", while the default -1 adds nothing.
                    if (RoutingId != -1)
                    {
                        HQL = HQL + "\r\n and routing.Id=" + RoutingId;
                    }

                    return GenericDAL.GetDistinctFieldsFromEachTableQuery< TalraVia.DTO.Routing.RoutingVersionPicklistDTO>(HQL, LoginDTO);

                }

                else

                {
                    // The full projection adds RoutingId, RoutingName and the version's FromDate
                    // and ToDate; the join and the filters match the short branch.
                    HQL = "Select distinct  \r\n" +                           
                          "                routingversion.Routing.Id as RoutingId,\r\n" +
                          "                routing.Name as RoutingName,\r\n" +
                          "                routingversion.Id as RoutingVersionId,\r\n" +
                          "                routingversion.Version as RoutingVersion,\r\n" +
                          "                routingversion.FromDate as RoutingVersionFromDate,\r\n" +
                          "                routingversion.ToDate as RoutingVersionToDate\r\n" +
                          "           from Routing routing, RoutingVersion routingversion\r\n" +
                          "           where routingversion.Routing.Id =routing.Id \r\n";



                    HQL = ApplyVersion(HQL, CriteriaDTO, LoginDTO);
                    HQL = ApplyVersion(HQL, LoginDTO.UserCriteriaDTO, LoginDTO);

                    if (RoutingId != -1)
                    {
                        HQL = HQL + "\r\n and routing.Id=" + RoutingId;
                    }

                    return GenericDAL.GetDistinctFieldsFromEachTableQuery<TalraVia.DTO.Routing.RoutingVersionPicklistDTO>(HQL, LoginDTO);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericDAL = null;

            }
        }
        #endregion

        #region ApplyVersion


        /// <summary>
        /// Folds a CriteriaDTO into picklist HQL through ApplyCriteria. The key table pairs Routing
        /// with routing.Id and RoutingVersion with routingversion.Version, so the incoming text
        /// must use the aliases routing and routingversion, as both picklist queries do. A null
        /// CriteriaDTO returns Hql unchanged, which is how a user without UserCriteriaDTO passes
        /// through.
        /// </summary>
        public string ApplyVersion(string Hql, CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] TableKeyList = { { "Routing", "routing.Id" }, { "RoutingVersion", "routingversion.Version" } };
                    Hql = CommonFunctionDAL.ApplyCriteria(Hql, TableKeyList, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }

        #endregion ApplyVersion


        #region RoutingVersionDetailPicklist

        /// <summary>
        /// Returns process steps for a version-detail picklist in one of two modes chosen by
        /// itroutbased. When it is 0, native SQL lists processes with rate type and charges for
        /// versions valid on the current UTC date, ordered by step serial number. Otherwise it
        /// lists stage, process and detail id, filtered by both criteria sets and a text search on
        /// stage or process name. The lazy-loading DAL is committed on success and rolled back on
        /// failure.
        /// </summary>
        public List<TalraVia.DTO.Routing.RoutingVersionDetailDTO> RoutingVersionDetailPicklist(CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {

            IGenericLazyLoadingFrameDAL GenericLDAL = null;
            try
            {
                // Created inside try, so a failing constructor leaves GenericLDAL null and the
                // catch skips Rollback.
                GenericLDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string RoutingVersionDetailName = "";
                string RoutingVersionProcessName = "";
                // Defaults to 1, so a request without itroutbased takes the stage and process
                // search path.
                int IsRTIT = 1;
                string PDate = "";


                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // Names are compared to lower-case literals, so the request may send
                            // any casing.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "routingversionstage")
                                RoutingVersionDetailName = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "routingversionprocess")
                                RoutingVersionProcessName = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itroutbased")
                                IsRTIT = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                        }
                    }
                }
                if (IsRTIT == 0)
                {
                    // Today's UTC date in dd/MMM/yyyy form, with the month abbreviation taken from
                    // the current culture. It is quoted into the SQL as a literal, so the database
                    // has to parse that form.
                    PDate = DateTime.UtcNow.ToString("dd/MMM/yyyy");
                    string HQL = "";
                    // The 1=1 lets every later condition begin with AND, whatever was appended
                    // before it.
                    HQL = "SELECT \r\n" +
                           "            MP.PROCESSID as ProcessId,\r\n" +
                           "            MP.PROCESSCODE as ProcessCode,\r\n" +
                           "            MP.PROCESSNAME as ProcessName,\r\n" +
                           "            MP.RATETYPE as ProcessRateType,\r\n" +
                           "            MP.PROCESSCHARGES as ProcCharges\r\n" +
                           "            FROM MROUTINGVERSIONDETAIL MRVD,MROUTINGVERSION MRV,\r\n" +
                           "            MROUTING MR,MPROCESS MP\r\n" +
                           "            WHERE \r\n" +
                           "            1=1\r\n" +
                           "            AND MRVD.ROUTINGVERSIONID=MRV.ROUTINGVERSIONID\r\n" +
                           "            AND MR.ROUTINGID=MRV.ROUTINGID\r\n" +
                           "            AND MRVD.PROCESSID=MP.PROCESSID \r\n";
                    // Only the request's criteria apply on this path; LoginDTO.UserCriteriaDTO is
                    // not folded in.
                    HQL = ApplyVersionDetailRTIT(HQL, CriteriaDTO, LoginDTO);
                    // Keeps versions whose FROMDATE to TODATE window contains today, with both
                    // bounds inclusive.
                    HQL = HQL + "AND MRV.FROMDATE<='" + PDate + "' AND MRV.TODATE>='" + PDate + "'";
                    HQL = HQL + " order by MRVD.SLNO ";
                    List<TalraVia.DTO.Routing.RoutingVersionDetailDTO> RoutingVersionDetailList = GenericLDAL.ExceuteSelectQuery<TalraVia.DTO.Routing.RoutingVersionDetailDTO>(HQL, LoginDTO);
                    // Commit runs before returning on both paths, so even this read-only call ends
                    // its unit of work before the list leaves the method.
                    GenericLDAL.Commit();
                    return RoutingVersionDetailList;
                }




                string Hql = "";
                // The default path joins detail rows to their process by PROCESSID; the criteria
                // filters and then the name search are appended after this base.
                Hql = "select a.STAGE as RoutingVersionDetailStage,a.PROCESSID as ProcessId,b.PROCESSCODE as ProcessCode,b.PROCESSNAME as ProcessName,\r\n" +
                    "           a.ROUTINGDETAILID as RoutingVersionDetailId from MROUTINGVERSIONDETAIL a,MPROCESS b\r\n" +
                    "           where b.PROCESSID=a.PROCESSID \r\n";

                Hql = ApplyVersionDetail(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyVersionDetail(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Each term is wrapped in % and its single quotes are doubled so it stays inside
                // the literal; for example, x'y becomes x''y. The two tests are OR-ed. With both
                // terms empty each becomes like '%%', which matches any non-null stage or process
                // name, so nothing is narrowed.
                Hql = Hql + "and (a.STAGE like'%" + RoutingVersionDetailName.Replace("'", "''") + "%' or b.PROCESSNAME like '%" + RoutingVersionProcessName.Replace("'", "''") + "%')";

                List<TalraVia.DTO.Routing.RoutingVersionDetailDTO> RoutingVersionDetailDTOList = GenericLDAL.ExceuteSelectQuery<TalraVia.DTO.Routing.RoutingVersionDetailDTO>(Hql, LoginDTO);

                GenericLDAL.Commit();
                return RoutingVersionDetailDTOList;
            }
            catch (Exception ex)
            {
                if (GenericLDAL != null)
                {
                    GenericLDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLDAL = null;

            }
        }
        #region ApplyVersionDetail


        /// <summary>
        /// Works like ApplyVersion, but for alias a of MROUTINGVERSIONDETAIL. The name
        /// RoutingVersion is paired with a.ROUTINGVERSIONID, so here the version filter is by id
        /// rather than by version number.
        /// </summary>
        public string ApplyVersionDetail(string Hql, CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] TableKeyList = { { "RoutingVersion", "a.ROUTINGVERSIONID" } };
                    Hql = CommonFunctionDAL.ApplyCriteria(Hql, TableKeyList, CriteriaDTO, LoginDTO);

                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Variant for the itroutbased 0 query. It pairs ItemId with MR.ITEMID and ProcessName with
        /// MP.PROCESSNAME, aliases that exist only in that query's FROM list.
        /// </summary>
        public string ApplyVersionDetailRTIT(string Hql, CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] TableKeyList = { { "ItemId", "MR.ITEMID" }, { "ProcessName", "MP.PROCESSNAME" } };
                    Hql = CommonFunctionDAL.ApplyCriteria(Hql, TableKeyList, CriteriaDTO, LoginDTO);

                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }



        #endregion ApplyVersionDetail

        #endregion

        #region UpdateRoutingVersion
        /// <summary>
        /// Ends a routing version by writing its ToDate and returns a date one day past what was
        /// stored. If the stored FromDate is before ToDate, ToDate is written as given and ToDate
        /// plus one day is returned. Otherwise, including when they are equal, FromDate plus one
        /// day is written and FromDate plus two days is returned. For example, FromDate day 10 and
        /// ToDate day 8 store day 11 and return day 12. Nothing is committed here; that is left to
        /// the owner of GenericDal.
        /// </summary>
        public DateTime UpdateRoutingVersion(int RoutingVersionId, DateTime ToDate, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            try
            {
                string HQL = " ";
                DateTime dtTemp = ToDate;

                // Only FromDate is read from the loaded entity; the write itself goes through the
                // HQL UPDATE below.
                RoutingVersion RoutingVersion = GenericDal.Get<RoutingVersion>(RoutingVersionId, LoginDTO);
                if (RoutingVersion.FromDate < dtTemp)
                {
                    string Param = "";

                    // Oracle gets the date wrapped in TO_DATE with a YYYY/MM/DD mask and no time
                    // part. Other databases get a quoted date-time string with hours, minutes and
                    // seconds. The :todate marker sits inside quotes, so ChangedByNamedParam
                    // replaces it as text within a literal.
                    if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    {
                        HQL = "UPDATE RoutingVersion rv SET rv.ToDate=TO_DATE(':todate', 'YYYY/MM/DD')\r\n" +
                            "         where rv.Id=:routingversionid  \r\n";

                        // M and d are not zero-padded, so month 3, day 5 gives yyyy/3/5. In a .NET
                        // custom format the slash is the current culture's date separator.
                        Param = string.Format("{0:yyyy/M/d}", dtTemp);
                    }
                    else
                    {
                        HQL = "UPDATE RoutingVersion rv SET rv.ToDate=':todate' where rv.Id=:routingversionid \r\n";

                        Param = string.Format("{0:yyyy/M/d HH:mm:ss}", dtTemp);
                    }

                    // Names and values pair by position: routingversionid takes RoutingVersionId
                    // and todate takes the formatted date.
                    string[] ParamArray = { "routingversionid", "todate" };
                    object[] addedVal2 = { RoutingVersionId, Param };
                    HQL = CommonDAL.ChangedByNamedParam(HQL, ParamArray, addedVal2);


                    GenericDal.ExceuteUpdateHqlQuery(HQL, LoginDTO);
                    dtTemp = dtTemp.AddDays(1);
                    return dtTemp;
                }
                else
                {
                    // The end date is forced one day past FromDate, so the stored end always falls
                    // after the start.
                    DateTime dtTemp1 = RoutingVersion.FromDate.AddDays(1);

                    string Param1 = "";

                    if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    {
                        HQL = "UPDATE RoutingVersion rv SET rv.ToDate=TO_DATE(':todate', 'YYYY/MM/DD')\r\n" +
                            "         where rv.Id=:routingversionid  \r\n";

                        Param1 = string.Format("{0:yyyy/M/d}", dtTemp1);
                    }
                    else
                    {
                        HQL = "UPDATE RoutingVersion rv SET rv.ToDate=':todate' where rv.Id=:routingversionid \r\n";

                        Param1 = string.Format("{0:yyyy/M/d HH:mm:ss}", dtTemp1);
                    }

                    string[] ParamArray1 = { "routingversionid", "todate" };
                    object[] addedVal1 = { RoutingVersionId, Param1 };
                    HQL = CommonDAL.ChangedByNamedParam(HQL, ParamArray1, addedVal1);



                    GenericDal.ExceuteUpdateHqlQuery(HQL, LoginDTO);

                    // Again one day past the stored end, which is FromDate plus two days.
                    dtTemp1 = dtTemp1.AddDays(1);
                    return dtTemp1;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonDAL = null;
            }
        }
        #endregion

        #region UpdateDefaultSKU

        /// <summary>
        /// Updates an item's SKU tracking fields according to Type cast to TrackBy. SKUTrack clears
        /// IsSKUTrackingapplicable and sets the item's default SKU to DefaultSKUId; LotTrack only
        /// clears the flag; any other value changes nothing. It returns true whenever no exception
        /// is thrown, so the result doesn't show whether a row changed.
        /// </summary>
        public bool UpdateDefaultSKU(int DefaultSKUId, int ItemId, int Type, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();

            try
            {
                // The cast accepts any int, so an undefined value simply fails both comparisons.
                if ((TalraVia.CustomCode.Helper.Status.TrackBy)Type == TalraVia.CustomCode.Helper.Status.TrackBy.SKUTrack)
                {

                    string HQL = "UPDATE Item item SET item.IsSKUTrackingapplicable=0,item.DefaultSKU.Id=:skuid where item.Id=:itemid \r\n";

                    string[] ParamArray = { "skuid", "itemid" };
                    object[] addedVal = { DefaultSKUId, ItemId };

                    // Both values are ints, so only digits reach the text; for example, skuid 15
                    // and itemid 8 give DefaultSKU.Id=15 where item.Id=8.
                    HQL = CommonDAL.ChangedByNamedParam(HQL, ParamArray, addedVal);

                    GenericDAL.ExceuteUpdateHqlQuery(HQL, LoginDTO);
                }
                if ((TalraVia.CustomCode.Helper.Status.TrackBy)Type == TalraVia.CustomCode.Helper.Status.TrackBy.LotTrack)
                {

                    string HQL = "UPDATE Item item SET item.IsSKUTrackingapplicable=0 where item.Id=:itemid \r\n";

                    string[] ParamArray = {  "itemid" };
                    object[] addedVal = {  ItemId };

                    HQL = CommonDAL.ChangedByNamedParam(HQL, ParamArray, addedVal);

                    GenericDAL.ExceuteUpdateHqlQuery(HQL, LoginDTO);
                }

                return true;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonDAL = null;
                GenericDAL = null;
            }
        }
        #endregion

        #region GetRoutingVersionOperationReport

        /// <summary>
        /// Builds the routing version operation report, or, when Count is true, a single DTO
        /// holding the row count. The request must name a routingversionid or give both periodfrom
        /// and periodto, or NotFoundException is thrown before any query is built. The detail query
        /// flattens each version into rows per step, operation and bill-of-resource line, with
        /// nesting plan, location, resource and cost lookups. FirstNumber and MaxResult page the
        /// detail rows.
        /// </summary>
        public List<RoutingVersionOperationReportDTO> GetRoutingVersionOperationReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();
            try
            {
                string HQL = "";

                string PeriodFromDateValue = "";
                string PeriodToDateValue = "";
                string RoutingVersionId = "";

                string OuId = "";
                string OuHql = "";



                // CriteriaDTO is dereferenced without a null check, so a null request throws
                // NullReferenceException here.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                {
                    for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                    {
                        // Period bounds arrive as epoch numbers, pass through FromEpoch and are
                        // kept as yyyy/MM/dd text for the quoted comparisons added later.
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodfrom")
                        { PeriodFromDateValue = CommonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("yyyy/MM/dd"); }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodto")
                        { PeriodToDateValue = CommonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("yyyy/MM/dd"); }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "routingversionid")
                        { RoutingVersionId = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue); }

                        // Each ouid attribute appends its own EXISTS test on mitemou for the
                        // step's output item, with the value placed as written into an IN list;
                        // for example, 3,5 gives in(3,5). Two ouid attributes mean the item has to
                        // match both lists.
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "ouid")
                        { OuId = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue); OuHql += " and exists(select 1 from mitemou iou where iou.ITEMID =D.OUTPUTITEMID and iou.OUId in(" + OuId + "))"; }


                    }
                }
                // A version id alone is enough; without one, a missing period bound stops the
                // report.
                if (RoutingVersionId == "")
                {
                    if (PeriodFromDateValue == "" || PeriodToDateValue == "")
                    {
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(ExceptionMessages.UNIB0126);
                    }

                }



                // When Count is false the full report SQL is built. The count form keeps only the
                // tables its WHERE clause needs, but still includes alias D, so OuHql's reference
                // to D.OUTPUTITEMID works in both forms.
                if (Count == false)
                {
                    // DENSE_RANK numbers routings in ROUTINGID order with no gaps, so every row of
                    // one routing shares a number; ids 7, 7 and 9 give 1, 1 and 2. Location
                    // columns come from the work center when LOCATIONTYPE is 0 and from the party
                    // branch otherwise. Resource columns come from the machine for RESOURCENATURE
                    // 0, the employee for 1 and the resource table otherwise. Bill-of-resource
                    // rows join by detail (type 0) or by work center (type 4) when valid on the
                    // version's ToDate, and type 2 costs use the same date.
                    HQL = "Select   \r\n" +
                         "            DENSE_RANK() over(   order by A.ROUTINGID) as ROUTINGSLNO,  \r\n" +
                         "            A.ROUTINGID,A.ROUTINGCODE,A.ROUTINGNAME,A.ITEMID,B.ITEMCODE,B.ITEMNAME,  \r\n" +
                         "            C.ROUTINGVERSIONID,C.VERSION,C.FROMDATE,C.TODATE,  \r\n" +
                         "            C.NESTINGPLANID,NP.NESTINGPLANCODE,NP.PLANDATE,NP.SHEETITEMID,NP.SHEETDIMENSION,NP.REFERENCENUMBER,   \r\n" +
                         "            NPITEM.ITEMCODE as NESTINGITEMCODE,NPITEM.ITEMNAME as NESTINGITEMNAME,   \r\n" +
                         "            D.SLNO,D.STAGE,D.STEP,  \r\n" +
                         "            D.PROCESSID,E.PROCESSCODE,E.PROCESSNAME,  \r\n" +
                         "            D.ROUTINGVERSIONID as ROUTINGVERSIONDETAILID ,  \r\n" +
                         "            CASE       WHEN D.LOCATIONTYPE=0 THEN 'I' ELSE 'S' END AS LOCATIONTYPE,  \r\n" +
                         "            CASE       WHEN D.LOCATIONTYPE=0 THEN G.WORKCENTERCODE ELSE P.PARTYBRANCHCODE END AS LOCATIONCODE,  \r\n" +
                            "            CASE       WHEN D.LOCATIONTYPE=0 THEN G.WORKCENTERNAME ELSE P.PARTYBRANCHNAME END AS LOCATIONNAME,  \r\n" +
                         "            D.PREPROCESSINGLEADTIME ,  \r\n" +
                         "            D.FIXEDLEADTIME ,D.VARIABLELEADTIME ,  \r\n" +
                         "            D.PROCESSINGLEADTIME,D.MANUFACTURINGLEADTIME,  \r\n" +
                         "            D.LEADTIMELOTSIZE ,   \r\n" +
                         "            D.RATEPERUOMID,F.UOMCODE,F.UOMNAME,  \r\n" +
                         "            D.WORKCENTERID,G.WORKCENTERCODE,G.WORKCENTERNAME,  \r\n" +
                         "            D.STANDARDRATE ,D.VARIABLEQUANTITY ,  \r\n" +
                         "            D.RATE,  \r\n" +
                         "            D.OUTPUTITEMID,OI.ITEMCODE as OUTPUTITEMCODE,OI.ITEMNAME as OUTPUTITEMNAME,  \r\n" +
                         "            D.OUTPUTSKUID,OS.SKUCODE,OS.SKUNAME,D.RATETYPE,  \r\n" +
                         "            H.ROUTINGOPERATIONID,H.SLNO as OPERATIONSLNO,  \r\n" +
                         "            H.OPERATIONID,I.OPERATIONCODE,I.OPERATIONNAME,   \r\n" +
                         "            H.PREPROCESSINGLEADTIME AS OPERPREPROCESSINGLEADTIME,   \r\n" +
                         "            H.FIXEDLEADTIME AS OPERFIXEDLEADTIME,  \r\n" +
                         "            H.LEADTIMELOTSIZE AS OPERLEADTIMELOTSIZE,  \r\n" +
                         "            H.VARIABLELEADTIME AS OPERVARIABLELEADTIME,  \r\n" +
                         "            H.POSTPROCESSINGLEADTIME AS OPERPOSTPROCESSINGLEADTIME,  \r\n" +
                         "            H.MANUFACTURINGLEADTIME AS OPERMANUFACTURINGLEADTIME  \r\n" +
                            "            ,BOR.SLNO AS BORSLNO,BOR.RESOURCETYPEID,MR.RESOURCETYPECODE,MR.RESOURCETYPENAME  \r\n" +
                         "            ,BOR.NUMBEROFRESOURCES,BOR.TIMEREQUIRED,BOR.RESOURCEWORKLOAD , \r\n" +
                         "            (CASE WHEN MR.RESOURCENATURE=0 THEN MAC.MACHINEID ELSE CASE WHEN  MR.RESOURCENATURE=1 THEN EMP.EMPLOYEEID ELSE RES.RESOURCEID END END) AS RESOURCEID, \r\n" +
                         "            (CASE WHEN MR.RESOURCENATURE=0 THEN MAC.MACHINECODE ELSE CASE WHEN  MR.RESOURCENATURE=1 THEN EMP.EMPLOYEECODE ELSE RES.RESOURCECODE END END) AS RESOURCECODE, \r\n" +
                         "            (CASE WHEN MR.RESOURCENATURE=0 THEN MAC.MACHINENAME ELSE CASE WHEN  MR.RESOURCENATURE=1 THEN EMP.EMPLOYEENAME ELSE RES.RESOURCENAME END END) AS RESOURCENAME \r\n" +
                           "            ,COST.COST ,npd.weight NPPieceWeight   \r\n" +

                         "\r\n" +
                         "            FROM  \r\n" +

                         "\r\n" +
                         "            MROUTING A,MITEM B,MROUTINGVERSION C  \r\n" +
                         "            LEFT OUTER JOIN TNESTINGPLAN NP ON(C.NESTINGPLANID=NP.NESTINGPLANID)  \r\n" +
                         "            LEFT OUTER JOIN MITEM NPITEM ON(NP.SHEETITEMID=NPITEM.ITEMID)  \r\n" +

                         "            LEFT OUTER JOIN MROUTINGVERSIONDETAIL D ON (C.ROUTINGVERSIONID=D.ROUTINGVERSIONID)  \r\n" +
                         "            LEFT OUTER JOIN MROUTINGOPERATION H ON(D.ROUTINGDETAILID =H.ROUTINGDETAILID)  \r\n" +
                         "            LEFT OUTER JOIN TNESTINGPLANdetail NPd on (np.NESTINGPLANID=NPd.NESTINGPLANID AND   \r\n" +
                         "            D.OUTPUTITEMID=npd.itemid AND D.OUTPUTSKUID=npd.skuid)  \r\n" +

                         "            LEFT OUTER JOIN MBILLOFRESOURCE BOR ON (  \r\n" +
                            "            ((BOR.ROUTINGDETAILID=d.ROUTINGDETAILID and bor.type=0) or (d.workcenterid=bor.workcenterid and bor.type=4)) \r\n" +
                            "            and bor.fromdate <= c.todate and bor.todate >=c.todate) \r\n" +
                            "            LEFT OUTER JOIN MRESOURCETYPE MR ON(MR.RESOURCETYPEID=BOR.RESOURCETYPEID) \r\n" +
                            "            LEFT OUTER JOIN MMACHINE MAC ON(BOR.RESOURCEID=MAC.MACHINEID AND MR.RESOURCENATURE=0 ) \r\n" +
                            "            LEFT OUTER JOIN MEMPLOYEE EMP ON(BOR.RESOURCEID=EMP.EMPLOYEEID  AND MR.RESOURCENATURE=1) \r\n" +
                            "            LEFT OUTER JOIN MRESOURCE RES ON(BOR.RESOURCEID=RES.RESOURCEID AND MR.RESOURCENATURE NOT IN(0,1) ) \r\n" +
                            "            LEFT OUTER JOIN MOPERATION I ON(H.OPERATIONID =I.OPERATIONID) \r\n" +
                            "            LEFT OUTER JOIN MWORKCENTER G ON (D.WORKCENTERID =G.WORKCENTERID) \r\n" +
                            "            LEFT OUTER JOIN MPARTYBRANCH P ON (D.PARTYBRANCHID =P.PARTYBRANCHID) \r\n" +
                            "            LEFT OUTER JOIN MRESOURCETYPECOST COST  ON (MR.RESOURCETYPEID = COST.RESOURCETYPEID  \r\n" +
                            "            AND COST.TYPE = 2  AND COST.PERIODFROM <= C.TODATE AND COST.PERIODTO >= C.TODATE), \r\n" +

                         "            MPROCESS E,MUOM  F, mitem Oi, Msku OS \r\n" +

                         "\r\n" +
                         "            WHERE \r\n" +
                         "            A.ITEMID=B.ITEMID \r\n" +
                         "            AND A.ROUTINGID= C.ROUTINGID \r\n" +
                         "            AND C.ROUTINGVERSIONID=D.ROUTINGVERSIONID \r\n" +
                         "            AND D.PROCESSID=E.PROCESSID \r\n" +
                         "            AND D.RATEPERUOMID=F.UOMID  \r\n" +
                         "            AND D.OUTPUTITEMID=oi.itemid \r\n" +
                         "            AND D.OUTPUTSKUID=os.skuid\r\n";
                }
                else
                {
                    // count(a.routingid) counts joined detail rows rather than distinct routings
                    // and ignores paging. It carries the same filters as the detail query once the
                    // shared steps below are applied.
                    HQL = "Select   \r\n" +
                    "        count(a.routingid)   \r\n" +
                    "        FROM \r\n" +
                    "                MROUTING A,MITEM B,MROUTINGVERSION C \r\n" +
                    "                 LEFT OUTER JOIN MROUTINGVERSIONDETAIL D ON (C.ROUTINGVERSIONID=D.ROUTINGVERSIONID), \r\n" +

                    "                MPROCESS E,MUOM  F, mitem Oi, Msku OS \r\n" +
                    "                 WHERE 1=1  \r\n" +
                    "                 and A.ITEMID=B.ITEMID \r\n" +
                    "                 AND A.ROUTINGID =C.ROUTINGID  \r\n" +
                    "                 AND C.ROUTINGVERSIONID=D.ROUTINGVERSIONID \r\n" +
                    "                 AND D.PROCESSID=E.PROCESSID \r\n" +
                    "                 AND D.RATEPERUOMID=F.UOMID  \r\n" +
                    "                 AND D.OUTPUTITEMID=oi.itemid \r\n" +
                    "                 AND D.OUTPUTSKUID=os.skuid \r\n";
                }

                // The criteria keys map to aliases A and C, which both query forms contain, so one
                // helper serves both.
                HQL = ApplyRoutingVersionOperation(HQL, CriteriaDTO, LoginDTO);
                HQL = ApplyRoutingVersionOperation(HQL, LoginDTO.UserCriteriaDTO, LoginDTO);
                HQL = HQL + OuHql + "\r\n";

                // This is an overlap test: a version is kept when it starts on or before periodto
                // and ends on or after periodfrom, so one covering only part of the period still
                // appears. When a version id is given, no date filter is added even if periods
                // were sent.
                if (RoutingVersionId == "")
                {
                    HQL = HQL + "and C.FROMDATE <=':periodto'\r\n";
                    HQL = HQL + "and C.TODATE   >=':periodfrom'\r\n";
                }



                // All three names are passed every time. The period values are plain strings, so
                // they land inside the quoted literals as yyyy/MM/dd.
                string[] ParamArray = { "periodfrom", "periodto", "routingversionid" };
                object[] addedVal2 = { PeriodFromDateValue, PeriodToDateValue, RoutingVersionId };
                HQL = CommonFunctionDAL.ChangedByNamedParam(HQL, ParamArray, addedVal2);

                if (Count == false)
                {
                    return GenericDAL.ExceuteSelectQuery<TalraVia.DTO.Routing.RoutingVersionOperationReportDTO>(HQL, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    List<RoutingVersionOperationReportDTO> TotalCount = new List<RoutingVersionOperationReportDTO>();
                    RoutingVersionOperationReportDTO NumberOfRecord_DTO = new RoutingVersionOperationReportDTO();
                    // TotalCountSql gets the count statement; its number goes into NumberOfRecords
                    // of a one-element list, so both modes share the return type.
                    int total = GenericDAL.TotalCountSql(HQL, LoginDTO, true);
                    NumberOfRecord_DTO.NumberOfRecords = total;
                    TotalCount.Add(NumberOfRecord_DTO);
                    return TotalCount;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
                GenericDAL = null;
            }
        }

        #endregion

        #region ApplyRoutingVersionOperation
        /// <summary>
        /// Maps RoutingId, RoutingVersionId, ItemId and Version to columns of routing A and version
        /// C for ApplyCriteria. A null CriteriaDTO returns Sql unchanged.
        /// </summary>
        public string ApplyRoutingVersionOperation(string Sql, CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] TableKeyList = { { "RoutingId", "A.ROUTINGID" }, { "RoutingVersionId", "c.ROUTINGVERSIONID" }, { "ItemId", "A.ITEMID" }, { "Version", "C.VERSION" } };
                    Sql = CommonFunctionDAL.ApplyCriteria(Sql, TableKeyList, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }

            catch (Exception ex)
            {

                throw ex;

            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
        #endregion
        #region GetRoutingVersionDetail
        /// <summary>
        /// Loads the RoutingVersionDetail entities of the version numbered Version under routing
        /// RoutingId. The subquery is compared with =, so it expects at most one version per
        /// routing and number. More than one makes the database reject the scalar subquery, and
        /// none yields no rows.
        /// </summary>
        public IList<TalraVia.Poco.RoutingVersionDetail> GetRoutingVersionDetail(int RoutingId, short Version, LoginDTO LoginDTO)
        {

            IGenericLazyLoadingFrameDAL GenericDal = null;
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                // This DAL is ended with CloseConnection rather than Commit, on both success and
                // failure.
                GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);

                    string Hql = "Select   \r\n" +
                          "                routingversiondetail  \r\n";

                    Hql = Hql + "            FROM RoutingVersionDetail  routingversiondetail  \r\n" +

                          "            WHERE routingversiondetail.RoutingVersion.Id= (SELECT  routingversion.Id  FROM RoutingVersion routingversion  WHERE routingversion.Routing.Id =:routing AND routingversion.Version=:ver)\r\n";
                string[] ParamArray = { "routing",  "ver"};
                object[] addedVal = { RoutingId,Version };
                // The markers become the numbers themselves; for example, routing 12 and ver 3
                // give Routing.Id =12 AND routingversion.Version=3.
                Hql = CommonFunctionDAL.ChangedByNamedParam(Hql, ParamArray, addedVal);


                IList<RoutingVersionDetail> RoutingVDetailList = GenericDal.GetGenericCriteriaLoadQuery<RoutingVersionDetail>(Hql, LoginDTO);

                GenericDal.CloseConnection();
                return RoutingVDetailList;
            }
            catch (Exception ex)
            {
                if (GenericDal != null)
                {
                    // Closing in the catch as well means the connection is released even when the
                    // query throws.
                    GenericDal.CloseConnection();
                }

                throw ex;
            }
            finally
            {
                GenericDal = null;
                CommonFunctionDAL = null;
            }
        }
        #endregion
    }
}
