/*
 * Manages duty tariffs and their dated versions: a picklist, saving a tariff with an optional
 * version, and saving a version on its own. It also builds the statement that closes off the
 * previous version, reads tariff details through the duty table DAL, and deletes a tariff with its
 * versions. A tariff save passes its data-access object to the version save, so both write through
 * the same object. The version save commits that object itself, before the outer commit. A new
 * version's date range is first matched against existing versions of the tariff. With no exact
 * match, the latest-starting version's end date is moved to the day before the new start.
 */
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.GenericClassDAL;
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.CustomCode.DutyTable;
using TalraVia.DTO.DutyTariff;

using TalraVia.Poco;
using TalraVia.DTO.DutyTable;
using Poco = TalraVia.Poco;


namespace Evrenia.MMBLL.DutyTariff
{
    public class DutyTariffBLL : IDutyTariffBLL
    {
        #region GetSelectListDutyTariff

        /// <summary>
        /// Same picklist flow as the duty table list: only Id, Code and Name are loaded, then
        /// mapped and serialised to JSON.
        /// </summary>
        public string GetSelectListDutyTariff(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonfunctiondal = new CommonFunctionFrameDAL();
            IGenericFrameDAL genericdal = new GenericNhibernateFrameDAL();
            IEnumerable<DutyTariffPicklistDTO> GetDatas = null;
            try
            {
                List<Poco.DutyTariff> listDutyPoco = new List<Poco.DutyTariff>();
                listDutyPoco = genericdal.GetGenericCriteriaLoadFields<Poco.DutyTariff>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO);
                GetDatas = commonfunctiondal.GenericConversionPocoListToPicklist<DutyTariffPicklistDTO>(listDutyPoco);
                return commonfunctiondal.SerializeJson<IEnumerable<DutyTariffPicklistDTO>>(GetDatas);
            }
            catch (Exception ex)
            { throw ex; }
            finally
            {
                commonfunctiondal = null;
                genericdal = null;
                GetDatas = null;
            }
        }
        #endregion
       

        #region SaveDutyTariff
        /// <summary>
        /// Saves the tariff header, then the optional version through the same data-access object,
        /// commits and fires the post-event trigger. Returns the tariff id.
        /// </summary>
        public int SaveDutyTariffNew(DutyTariffDTO DutyTariffDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL genericlazydal = null;
            ICommonFunctionFrameDAL commonfunctiondal = new CommonFunctionFrameDAL();
            ICommonFunctionFrameDAL commontrigger = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO filleventlog = new FillFrameDLLEventLogDTO();

            try
            {
                int numberpos = 1;
                genericlazydal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                int DutyTariffId;
               

                Poco.DutyTariff dutyTariff = commonfunctiondal.GenericConversionDToToPoco<Poco.DutyTariff>(DutyTariffDTO);
                DutyTariffId = dutyTariff.Id;

               

                // One number is reserved for the header, even when an existing tariff is being
                // updated.
                AutoNumberDTO numbersybtariffDTO = genericlazydal.GetNumber(numberpos, "DUTYTARIFF", LoginDTO);
                if (DutyTariffId == 0) { dutyTariff.Id = numbersybtariffDTO.StartNumber; }
                dutyTariff = genericlazydal.StandardFieldAssiging<Poco.DutyTariff>("DUTYTARIFF", dutyTariff, LoginDTO);
             
               

                string jsonResult = commonfunctiondal.SerializeJson<DutyTariffDTO>(DutyTariffDTO);
                if (DutyTariffId == 0)
                {
                    EventLogDTO eventDTOTariff = filleventlog.FillEventLog("Save with DutyTariff >>" + DutyTariffDTO.DutyTariffName, "", -1, LoginDTO.UserId, "", "", jsonResult, LoginDTO.MachineIP, (int)Modules.DutyTariff, -1, -1, dutyTariff.Id);
                    genericlazydal.Save<Poco.DutyTariff>(dutyTariff, LoginDTO, eventDTOTariff);
                }
                else
                {
                    EventLogDTO eventDTOTariff = filleventlog.FillEventLog("Updated with DutyTariff >>" + DutyTariffDTO.DutyTariffName, "", -1, LoginDTO.UserId, "", "", jsonResult, LoginDTO.MachineIP, (int)Modules.DutyTariff, -1, -1, dutyTariff.Id);
                    genericlazydal.SaveOrUpdateGeneric(dutyTariff, LoginDTO, eventDTOTariff);
                }

                if (DutyTariffDTO.DutyTariffVersionDTO != null)
                {
                   // Passes the shared object and the tariff's final id, so the version details
                   // point at this tariff. If the version save fails, it rolls back and rethrows,
                   // and the outer catch rolls back again.
                   SaveDutyTariffVersion(DutyTariffDTO.DutyTariffVersionDTO, LoginDTO, genericlazydal, dutyTariff.Id);
                }


                genericlazydal.Commit();
                commontrigger.PostEventTrigger(DutyTariffDTO, (int)Modules.DutyTariff, LoginDTO);
                return dutyTariff.Id;
            }
            catch (Exception ex)
            {
                if (genericlazydal != null) { genericlazydal.Rollback(); }
                throw ex;
            }
            finally
            {
                genericlazydal = null;
                commonfunctiondal = null;
                filleventlog = null;
            }
        }

        #endregion
       

        #region SaveDutyTariffVersion
        /// <summary>
        /// With SameTransaction null it works through its own object. With DutyTariffId -1 the
        /// details keep the tariff ids sent in the DTO. Returns the version id.
        /// </summary>
        public int SaveDutyTariffVersion(DutyTariffVersionDTO DutyTariffVersionDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null, int DutyTariffId = -1)
        {
            IGenericLazyLoadingFrameDAL genericlazydal = null;
            ICommonFunctionFrameDAL commonfunctiondal = new CommonFunctionFrameDAL();
            ICommonFunctionFrameDAL commontrigger = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO filleventlog = new FillFrameDLLEventLogDTO();
            try
            {
                int numberpos = 1;
                // A new object is always created first and is then swapped for SameTransaction
                // when one is supplied.
                genericlazydal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                if (SameTransaction != null) { genericlazydal = SameTransaction; }

                int DutyTariffVersionId;
                Poco.DutyTariffVersion dutyTariffversion = commonfunctiondal.GenericConversionDToToPoco<Poco.DutyTariffVersion>(DutyTariffVersionDTO);
                Poco.DutyTariffVersionDetail dutyTariffversionDetail = new Poco.DutyTariffVersionDetail();
                DutyTariffVersionId = dutyTariffversion.Id;
                // A start after the end is rejected, while equal dates are allowed.
                if (DutyTariffVersionDTO.DutyTariffVersionWithEffectFrom> DutyTariffVersionDTO.DutyTariffVersionWithEffectTo)
                {
                    throw new MethodNotAllowedException("FromDate must be less then or equal To ToDate");
                }
                List<DutyTariffVersionDetailDTO> newList = new List<DutyTariffVersionDetailDTO>();
                // One number is reserved for the version plus one for each new detail row.
                AutoNumberDTO numbersybtariffDTO = genericlazydal.GetNumber(numberpos + DutyTariffVersionDTO.DutyTariffVersionDetailArray.Count(d => d.DutyTariffVersionDetailId == 0), "DUTYTARIFFVERSION", LoginDTO);
                string SqlCommand = "";
                // Looks for a version already linked to this tariff's details with exactly the
                // same start and end dates, compared as yyyy-MM-dd text.
                SqlCommand = "select dtvd.DUTYTARIFFVERSIONID as DutyTariffVersionId " +
                    " from MDUTYTARIFFVERSION dtv,MDUTYTARIFFVERSIONDETAIL dtvd where 1=1 " +
                    " and dtvd.DUTYTARIFFVERSIONID=dtv.DUTYTARIFFVERSIONID " +
                    " and dtvd.DUTYTARIFFID=" + DutyTariffId + " and dtv.WITHEFFECTFROM='" + DutyTariffVersionDTO.DutyTariffVersionWithEffectFrom.ToString("yyyy-MM-dd") +

                    "' and dtv.WITHEFFECTTO='" + DutyTariffVersionDTO.DutyTariffVersionWithEffectTo.ToString("yyyy-MM-dd") + "'";


                IList<DutyTariffVersionDetailDTO> dtvList = genericlazydal.ExceuteSelectQuery<DutyTariffVersionDetailDTO>(SqlCommand, LoginDTO);
                if (dtvList.Count > 0)
                {
                    // Several detail rows return the same version id, so the first row is enough.
                    // Reusing that id turns the save into an update of that version.
                    DutyTariffVersionId = dtvList[0].DutyTariffVersionId;
                    dutyTariffversion.Id = DutyTariffVersionId;
                }
                else
                {
                    string SqlCommandgetdfrom = "";
                    // With no exact match, every version linked to this tariff is fetched in order
                    // of start date and then id.
                    SqlCommandgetdfrom = "select dtvd.DUTYTARIFFVERSIONID as DutyTariffVersionId " +
                    " from MDUTYTARIFFVERSION dtv,MDUTYTARIFFVERSIONDETAIL dtvd where 1=1 " +
                    " and dtvd.DUTYTARIFFVERSIONID=dtv.DUTYTARIFFVERSIONID " +
                    " and dtvd.DUTYTARIFFID=" + DutyTariffId +
                    " order by dtv.WITHEFFECTFROM, dtv.DUTYTARIFFVERSIONID";
                    IList<DutyTariffVersionDTO> dtvListgetdfrom = genericlazydal.ExceuteSelectQuery<DutyTariffVersionDTO>(SqlCommandgetdfrom, LoginDTO);
                    if (dtvListgetdfrom.Count > 0)
                    {
                        int count = dtvListgetdfrom.Count;

                        // The previous version is closed one day before the new start. A new
                        // version starting on the 10th ends the previous one on the 9th.
                        DateTime FromDate = dutyTariffversion.WithEffectFrom.AddDays(-1);
                        // The last row returned is taken as the previous version. The query is
                        // ordered by start date, so this is the latest-starting version.
                        string SqlCommandToupdate = UpdateDutyTariffVersion(dtvListgetdfrom[count-1].DutyTariffVersionId, dtvListgetdfrom[count - 1].DutyTariffVersionWithEffectFrom, FromDate, LoginDTO);
                        // The statement uses entity and property names, so it runs through the HQL
                        // executor. It runs before the new version is saved.
                        genericlazydal.ExceuteUpdateHqlQuery(SqlCommandToupdate, LoginDTO);
                    }

                    
                }

                for (int i = 0; i < DutyTariffVersionDTO.DutyTariffVersionDetailArray.Count; i++)
                {

                    if (DutyTariffVersionDTO.DutyTariffVersionDetailArray[i].DutyTariffVersionDetailId == 0)
                    {
                        numberpos++;

                    }
                    else
                    {
                        newList.Add(DutyTariffVersionDTO.DutyTariffVersionDetailArray[i]);
                    }
                }
                 
                // j is the offset of the first detail id in the block. With StartNumber 500 and
                // two new details, a new version gets 500 and the details get 501 and 502. For an
                // existing version j stays 0, so its new details get 500 and 501.
                int j = 0;
                if (DutyTariffVersionId == 0)
                {
                    dutyTariffversion.Id = numbersybtariffDTO.StartNumber;
                    j = 1;
                }
                dutyTariffversion = genericlazydal.StandardFieldAssiging<Poco.DutyTariffVersion>("DUTYTARIFFVERSION", dutyTariffversion, LoginDTO);
                for (int i = 0; i < dutyTariffversion.DutyTariffVersionDetailArray.Count; i++)
                {
                    // Serial numbers are renumbered from 1 in array order on every save.
                    // Convert.ToInt16 throws an overflow past 32767 rows.
                    dutyTariffversion.DutyTariffVersionDetailArray[i].DutyTariffVersion = dutyTariffversion;
                    dutyTariffversion.DutyTariffVersionDetailArray[i].Slno = Convert.ToInt16(i + 1);
                    if (DutyTariffId != -1)
                    {
                        // This sets the id on each detail's existing DutyTariff reference, so
                        // every detail must carry a non-null DutyTariff.
                        dutyTariffversion.DutyTariffVersionDetailArray[i].DutyTariff.Id = DutyTariffId;

                    }
                    // Details that already have an id keep it. Only new ones take numbers from the
                    // block.
                    if (dutyTariffversion.DutyTariffVersionDetailArray[i].Id == 0)
                    {
                        dutyTariffversion.DutyTariffVersionDetailArray[i].Id = numbersybtariffDTO.StartNumber + j;
                        j++;
                    }

                    
                }
               
                if (DutyTariffVersionId == 0)
                {
                    // The message shows the id from the DTO, which is 0 for a new version, while
                    // the record id passed is the assigned one.
                    EventLogDTO eventDTO = filleventlog.FillEventLog("Save with DutyTariffVersion >>" + DutyTariffVersionDTO.DutyTariffVersionId.ToString() + "", "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, (int)Modules.DutyTariff, -1, -1, dutyTariffversion.Id);
                    genericlazydal.Save<Poco.DutyTariffVersion>(dutyTariffversion, LoginDTO, eventDTO);
                }
                else
                {
                    EventLogDTO eventDTO = filleventlog.FillEventLog("Updated with DutyTariffVersion >>" + DutyTariffVersionDTO.DutyTariffVersionId.ToString() + "", "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, (int)Modules.DutyTariff, -1, -1, dutyTariffversion.Id);

                    string SqlCommanddel = "";

                    // On update, all detail rows of the version are deleted by SQL and then
                    // written again by SaveOrUpdateGeneric.
                    SqlCommanddel = "DELETE FROM MDUTYTARIFFVERSIONDETAIL WHERE DUTYTARIFFVERSIONID =" + dutyTariffversion.Id + " " ;

                    // When TempUpdateGSTType is 0, this statement runs before the DELETE. Items with
                    // this tariff are repointed to the first detail's duty table. The first detail must exist.
                    if (DutyTariffVersionDTO.TempUpdateGSTType == 0)
                    {
                        // Reads the first detail, so an empty detail array throws here and the
                        // whole save rolls back.
                        genericlazydal.ExceuteUpdateQuery("UPDATE MITEM set GSTTABLEID=" + DutyTariffVersionDTO.DutyTariffVersionDetailArray[0].DutyTableId + " where GSTTARIFFID=" + DutyTariffId + "", LoginDTO);

                    }

                    genericlazydal.ExceuteUpdateQuery(SqlCommanddel, LoginDTO);
                   

                    genericlazydal.SaveOrUpdateGeneric(dutyTariffversion, LoginDTO, eventDTO);
                   
                }

                // When called from SaveDutyTariffNew, this commits the shared object before the
                // caller's own commit.
                genericlazydal.Commit();
                return dutyTariffversion.Id;
            }
            catch (Exception ex)
            {
                if (genericlazydal != null) { genericlazydal.Rollback(); }
                throw ex;
            }
            finally
            {
                genericlazydal = null;
                commonfunctiondal = null;
                filleventlog = null;
            }
        }
       

        /// <summary>
        /// Builds, but does not run, an HQL update that sets the version's end to ToDate. If ToDate
        /// is earlier than the version's start, the end is set to the start instead, so the end
        /// never precedes the start.
        /// </summary>
        private string UpdateDutyTariffVersion(int DutyTariffVersionId,DateTime FromDate,DateTime ToDate,LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonfunctiondal = new CommonFunctionFrameDAL();
            try
            {
                string SqlCommand = " ";
                DateTime dt = ToDate;
                string DateTime_string = "";
                // The format gives year/month/day without zero padding, followed by 24-hour time.
                DateTime_string = string.Format("{0:yyyy/M/d HH:mm:ss}", dt);

                // Both :todate placeholders sit inside quotes, so the named-parameter replacement
                // substitutes text into the literal.
                SqlCommand = "UPDATE DutyTariffVersion DutyTariffVersion SET DutyTariffVersion.WithEffectTo= case when " +
                    " cast(':todate' as date)<  DutyTariffVersion.WithEffectFrom then DutyTariffVersion.WithEffectFrom " +
                    "  else ':todate' end \r\n" +
                    "             where DutyTariffVersion.Id=:dutytariffversion\r\n";

                     string[] paramname = { "dutytariffversion", "todate" };
                object[] paramvalue = { DutyTariffVersionId, DateTime_string };

                SqlCommand = commonfunctiondal.ChangedByNamedParam(SqlCommand, paramname, paramvalue);



                return SqlCommand;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonfunctiondal = null;
            }


        }
        #endregion

        #region GetDutyTariffDetails

        /// <summary>
        /// Delegates the query to the duty table DAL and serialises the list. No transaction object
        /// is opened.
        /// </summary>
        public string GetDutyTariffDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonfunctiondal = new CommonFunctionFrameDAL();
            IDutyTableDAL dutyTableDAL = new DutyTableDAL();
            try
            {
                List<DutyTariffDetailsDTO> list = dutyTableDAL.GetDutyTariffDetails(CriteriaDTO, LoginDTO);
                return commonfunctiondal.SerializeJson<List<DutyTariffDetailsDTO>>(list);
            }
            catch (Exception ex) { throw ex; }
            finally
            {
                commonfunctiondal = null;
                dutyTableDAL = null;
            }
        }
        #endregion

        #region DeleteDutyTariff
        /// <summary>
        /// On databases other than MySql, a where-used check is run on the tariff first, given the
        /// two version tables as a quoted list. It then deletes details, versions and the tariff in
        /// one batch and commits.
        /// </summary>
        public bool DeleteDutyTariffNew(int DutyTariffId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL genericlazydal = null;
            IFillFrameDLLEventLogDTO filleventlog = new FillFrameDLLEventLogDTO();
           
            try
            {
                genericlazydal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.MySql)
                {
                    IWhereUsedDAL wheredal = new WhereUsedDAL();
                    wheredal.WhereUsed(DutyTariffId, typeof(Poco.DutyTariff), LoginDTO,"'mdutytariffversion','mdutytariffversiondetail'");
                }


                // The version ids are read before the details are deleted, because the detail rows
                // are the only link to the versions used here.
                string sql = "select dutytariffversionid from MDUTYTARIFFVERSIONDETAIL where DUTYTARIFFID=" + DutyTariffId;
                IList<DutyTariffVersionDTO> dtvList = genericlazydal.ExceuteSelectQuery<DutyTariffVersionDTO>(sql, LoginDTO);
                 string SqlCommand = "";
                // The batch deletes children before parents: details first, then versions, then
                // the tariff.
                SqlCommand = "delete from MDUTYTARIFFVERSIONDETAIL where DUTYTARIFFID=" + DutyTariffId;
                if (dtvList.Count>0)
                {
                    for (int i=0; i<dtvList.Count;i++)
                    {
                        // One DELETE is appended per detail row, so a version shared by several
                        // details is deleted more than once. The statements are separated by
                        // semicolons and run as one batch.
                        SqlCommand = SqlCommand + "; delete from MDUTYTARIFFVERSION where dutytariffversionid in (" + dtvList[i].DutyTariffVersionId +")";
                    }
                }

                SqlCommand = SqlCommand + "; delete from MDUTYTARIFF where DUTYTARIFFID=" + DutyTariffId;
                // With details pointing at versions 7, 7 and 9, the batch deletes the details,
                // then version 7 twice and version 9, and finally the tariff, all in one call.
                genericlazydal.ExceuteUpdateQuery(SqlCommand, LoginDTO);

                genericlazydal.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (genericlazydal != null) { genericlazydal.Rollback(); }
                throw ex;
            }
            finally
            {
                genericlazydal = null;
                filleventlog = null;
            }
        }
        #endregion
    }
}
