/*
 * Provides business operations for patterns, which are headers with numbered detail lines: save,
 * delete, two JSON picklist reads, a report and a lookup by item. The writes follow one path. A
 * lazy-loading NHibernate data-access object is opened from the login, the change is made with an
 * event-log entry, and the transaction commits, or rolls back and rethrows on failure. Saving
 * reserves auto numbers under the "PATTERN" key, one for a new header plus one per detail line,
 * and on update deletes the stored details before saving the rebuilt set. The picklist read
 * switches to a raw SQL join of pattern and detail tables when the criteria filter on a "patttag"
 * field, and ApplyGetSelectListPattern maps criteria fields to that query's columns.
 */
using TalraVia.CustomCode.Pattern;
using TalraVia.Constant;
using Evrenia.DevadminDAL.DTO.Base;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Pattern;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.GenericClassDAL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evrenia.MMBLL.Pattern
{
   public class PatternBLL : IPatternBLL
   {
      /// <summary>
      /// Returns the Id of the saved pattern. An Id of 0 in the DTO means insert; any other value
      /// means update of that pattern and replacement of all its detail lines.
      /// </summary>
      public int SavePattern(PatternDTO PatternDTO, LoginDTO LoginDTO)
      {
         IGenericLazyLoadingFrameDAL GenericNhibernateDAL = null;
         ICommonFunctionFrameDAL objICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
         ICommonFunctionFrameDAL serializeJson = new CommonFunctionFrameDAL();
         IFillFrameDLLEventLogDTO objIFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();

         try
         {
            int i = 0;
            GenericNhibernateDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
            int PatternId;
            TalraVia.Poco.Pattern PatternPOCO = objICommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.Pattern>(PatternDTO);
            // Details are rebuilt from the DTO lines below, so the converted list is discarded
            // here.
            PatternPOCO.PatternDetailArray = new List<PatternDetail>();


            // Saved before the Id is overwritten, because it later picks the detail offset, the
            // insert or update path, and the event message.
            PatternId = PatternPOCO.Id;

            // Only a new header needs its own number. With three detail lines, a new pattern
            // reserves 4 numbers and an update reserves 3.
            if (PatternPOCO.Id == 0)
            {
               i++;
            }



            for (int j = 0; j < PatternDTO.PatternDetailArray.Count; j++)
            {
               i++;

            }

            AutoNumberDTO PatternIdAutoNumberDTO = GenericNhibernateDAL.GetNumber(i, "PATTERN", LoginDTO);
            if (PatternPOCO.Id == 0)
            {
               PatternPOCO.Id = PatternIdAutoNumberDTO.StartNumber;
            }

            // The returned object replaces PatternPOCO, and the details built below are attached
            // to that returned object.
            PatternPOCO = GenericNhibernateDAL.StandardFieldAssiging<TalraVia.Poco.Pattern>("PATTERN", PatternPOCO, LoginDTO, true);




            // Serialized before the detail loop, so the logged JSON has the detail Ids, serial
            // numbers and parent Id as they arrived, not the ones assigned below.
            string PatternDtoJson = serializeJson.SerializeJson<PatternDTO>(PatternDTO);

            int k = PatternId == 0 ? 0 : -1;
            for (int j = 0; j < PatternDTO.PatternDetailArray.Count; j++)
            {
               // Serial numbers restart at 1 in list order on every save. Convert.ToInt16 throws
               // OverflowException once j + 1 passes 32767.
               PatternDTO.PatternDetailArray[j].PatternDetailSlNo = Convert.ToInt16(j + 1);
               PatternDTO.PatternDetailArray[j].PatternId = PatternPOCO.Id;
               // With StartNumber 800 on an insert, the header is 800 and the lines are 801 and
               // up. On an update, no header number is reserved, so the lines start at
               // StartNumber itself.
               PatternDTO.PatternDetailArray[j].PatternDetailId = PatternIdAutoNumberDTO.StartNumber + k + j + 1;


               PatternDetail PatternDetailPOCO = objICommonFunctionFrameDAL.GenericConversionDToToPoco<PatternDetail>(PatternDTO.PatternDetailArray[j]);
               // Each detail gets a reference back to the header object before it is added to the
               // header's list.
               PatternDetailPOCO.Pattern = PatternPOCO;
               PatternPOCO.PatternDetailArray.Add(PatternDetailPOCO);
            }


            // The insert entry is built first and is replaced on the update path with an "Update"
            // message; both use the same event type number.
            EventLogDTO objEventLogDTO = objIFillFrameDLLEventLogDTO.FillEventLog("Save Pattern For Name:" + PatternDTO.PatternName, "", -1
                       , LoginDTO.UserId, "", "", PatternDtoJson, LoginDTO.MachineIP,
                       -1399999720, -1, -1, PatternPOCO.Id, -1, LoginDTO.WorkOUId, LoginDTO);

            if (PatternId == 0)
            {
               GenericNhibernateDAL.Save(PatternPOCO, LoginDTO, objEventLogDTO);
            }

            else
            {
               objEventLogDTO = objIFillFrameDLLEventLogDTO.FillEventLog("Update Pattern With Name:" + PatternDTO.PatternName, "", -1
                       , LoginDTO.UserId, "", "", PatternDtoJson, LoginDTO.MachineIP,
                        -1399999720, -1, -1, PatternPOCO.Id, -1, LoginDTO.WorkOUId, LoginDTO);

               IPatternDAL objIPatternDAL = new PatternDAL();

               string deleteArrayQuery = objIPatternDAL.DeletePatternDetail(PatternPOCO.Id);
               // The stored detail rows are deleted in the same transaction before
               // SaveOrUpdateGeneric writes the header and its rebuilt details.
               GenericNhibernateDAL.ExceuteUpdateQuery(deleteArrayQuery, LoginDTO, null);


               GenericNhibernateDAL.SaveOrUpdateGeneric(PatternPOCO, LoginDTO, objEventLogDTO);
            }
            GenericNhibernateDAL.Commit();
            // Runs only after the commit succeeds, and receives the DTO that now holds the
            // assigned header Id, detail Ids and serial numbers.
            objICommonFunctionFrameDAL.PostEventTrigger(PatternDTO, -1399999720, LoginDTO, -1, -1, -1);
            return PatternPOCO.Id;
         }

         catch (Exception ex)
         {
            if (GenericNhibernateDAL != null)
            {
               GenericNhibernateDAL.Rollback();
            }

            throw ex;
         }
         finally
         {
            GenericNhibernateDAL = null;
            objICommonFunctionFrameDAL = null;
            serializeJson = null;
            objIFillFrameDLLEventLogDTO = null;
         }
      }

      /// <summary>
      /// Deletes the pattern by Id and commits. Returns true on success; otherwise it rolls back
      /// and rethrows, so it never returns false.
      /// </summary>
      public bool DeletePattern(int PatternId, LoginDTO LoginDTO)
      {
         IGenericLazyLoadingFrameDAL GenericNhibernateDAL = null;
         IFillFrameDLLEventLogDTO objIFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();

         try
         {

            GenericNhibernateDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
            EventLogDTO objEventLogDTO = objIFillFrameDLLEventLogDTO.FillEventLog("Delete Pattern With Id:" + PatternId.ToString(), "", -1
                   , LoginDTO.UserId, "", "", "", LoginDTO.MachineIP,
                    -1399999718, -1, -1, PatternId, -1, LoginDTO.WorkOUId, LoginDTO);

            GenericNhibernateDAL.Delete<TalraVia.Poco.Pattern>(PatternId, LoginDTO, null);



            GenericNhibernateDAL.Commit();

            return true;
         }

         catch (Exception ex)
         {
            if (GenericNhibernateDAL != null)
            {
               GenericNhibernateDAL.Rollback();
            }

            throw ex;
         }
         finally
         {
            GenericNhibernateDAL = null;
            objIFillFrameDLLEventLogDTO = null;
         }

      }
      /// <summary>
      /// Returns matching patterns as a JSON picklist. Which query runs depends on whether any
      /// criteria attribute is named "patttag".
      /// </summary>
      public string GetSelectListPattern(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
      {
         IGenericFrameDAL GenericNhibernateDAL = new GenericNhibernateFrameDAL();
         ICommonFunctionFrameDAL objICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
         IGenericLazyLoadingFrameDAL GenericLazyNhibernateDAL = null;

         try
         {
            // Works as a flag: -1 means no attribute named "patttag" in any letter case was found,
            // and 0 means at least one was. A null CriteriaDTO leaves it at -1.
            int isPatTagFieldPresent = -1;
            if (CriteriaDTO != null)
            {
               for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
               {
                  for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                  {
                     if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "patttag")
                     {
                        isPatTagFieldPresent = 0;
                     }
                  }
               }
            }
            string PatternPicklistAsJsonString = "";
            // Without that field, the non-lazy data-access object loads Id, Code, Name and the
            // four parameter-set fields of matching patterns. This path does not commit.
            if (isPatTagFieldPresent == -1)
            {
               IEnumerable<PatternPicklistDTO> PatternPicklist = null;
               List<TalraVia.Poco.Pattern> getGenericLoadFields = new List<TalraVia.Poco.Pattern>();
               getGenericLoadFields = GenericNhibernateDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.Pattern>("Id,Code,Name,ParameterSet,GradeParameterSet,PouringParameterSet,KnockoutParameterSet", -1, -1, LoginDTO, CriteriaDTO, null);
               PatternPicklist = objICommonFunctionFrameDAL.GenericConversionPocoListToDToList<PatternPicklistDTO>(getGenericLoadFields);
               PatternPicklistAsJsonString = objICommonFunctionFrameDAL.SerializeJson<IEnumerable<PatternPicklistDTO>>(PatternPicklist);

            }
            else
            {
               GenericLazyNhibernateDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
               // The join yields one row per detail line, so a pattern with several matching
               // details appears once per line in the result.
               string sql = @"Select 
            mp.PATTERNID as Id,
            mp.PATTERNCODE as Code,
            mp.PATTERNNAME as Name
            from MPATTERN mp,MPATTERNDETAIL mpd
            where 
            1=1
            and mp.PATTERNID=mpd.PATTERNID 
";
               //Apply Criteria
               sql = ApplyGetSelectListPattern(sql, CriteriaDTO, LoginDTO);
               // Criteria are applied twice, first those of the request and then
               // LoginDTO.UserCriteriaDTO, each through the same column map.
               sql = ApplyGetSelectListPattern(sql, LoginDTO.UserCriteriaDTO, LoginDTO);

               IEnumerable<PatternPicklistDTO> PatternPicklist = (List<PatternPicklistDTO>)GenericLazyNhibernateDAL.ExceuteSelectQueryEnum<PatternPicklistDTO>(sql, LoginDTO, -1, -1, null);
               PatternPicklistAsJsonString = objICommonFunctionFrameDAL.SerializeJson<IEnumerable<PatternPicklistDTO>>(PatternPicklist);

               GenericLazyNhibernateDAL.Commit();

            }



            return PatternPicklistAsJsonString;

         }
         catch (Exception ex)
         {
            // Only the lazy object is rolled back, since it is created only on the raw SQL path.
            if (GenericLazyNhibernateDAL != null)
            {
               GenericLazyNhibernateDAL.Rollback();
            }

            throw ex;
         }
         finally
         {
            GenericNhibernateDAL = null;
            GenericLazyNhibernateDAL = null;
            objICommonFunctionFrameDAL = null;
         }
      }

      /// <summary>
      /// Delegates the query to PatternDAL.GETPatternReport and passes Type, FirstNumber, MaxResult
      /// and the criteria through. With Count false it returns the rows as JSON. With Count true it
      /// returns the NumberOfRecords of the first row as a plain number string.
      /// </summary>
      public string GETPatternReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
      {

         ICommonFunctionFrameDAL objICommonFunctionFrameDAL = new CommonFunctionFrameDAL();

         IGenericLazyLoadingFrameDAL GenericNhibernateDAL = null;
         try
         {
            string sTotalRecords = "";
            GenericNhibernateDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

            PatternDAL objPatternDAL = new PatternDAL();
            if (!Count)
            {
               IList<PatternListReportDTO> voucherReport = objPatternDAL.GETPatternReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
               sTotalRecords = objICommonFunctionFrameDAL.SerializeJson<IList<PatternListReportDTO>>(voucherReport);
            }
            else
            {
               IList<PatternListReportDTO> AccountClassReport = objPatternDAL.GETPatternReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
               // Count mode reads row 0, so the DAL must return at least one row. Otherwise the
               // indexing throws, and the catch rolls back and rethrows.
               sTotalRecords = AccountClassReport[0].NumberOfRecords.ToString();
            }

            GenericNhibernateDAL.Commit();



            return sTotalRecords;
         }
         catch (Exception ex)
         {
            if (GenericNhibernateDAL != null)
            {
               GenericNhibernateDAL.Rollback();
            }
            throw ex;
         }
         finally
         {
            GenericNhibernateDAL = null;
            objICommonFunctionFrameDAL = null;
         }
      }
      /// <summary>
      /// Maps criteria field names to columns of the raw picklist query and lets ApplyCriteria
      /// rewrite the SQL; a null CriteriaDTO returns the SQL unchanged. Both "ItemId" and "Item.Id"
      /// map to mpd.ITEMID, so either spelling filters by item.
      /// </summary>
      public string ApplyGetSelectListPattern(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
      {
         ICommonFunctionFrameDAL objICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
         try
         {

            if (CriteriaDTO != null)
            {
               string[,] criteriaColumns = { { "Code", "mp.PATTERNCODE" }, { "Name", "mp.PATTERNNAME" }, 
            { "ItemId", "mpd.ITEMID" },{ "Item.Id", "mpd.ITEMID" } };
               sql = objICommonFunctionFrameDAL.ApplyCriteria(sql, criteriaColumns, CriteriaDTO, LoginDTO);
            }
            return sql;

         }
         catch (Exception ex)
         {
            throw ex;
         }
         finally
         {
            objICommonFunctionFrameDAL = null;
         }
      }
      /// <summary>
      /// Returns as JSON every pattern whose Item.Id equals ItemId, each converted to PatternDTO in
      /// the order loaded. With no match, the JSON is an empty list.
      /// </summary>
      public string GetPattern(int ItemId, LoginDTO LoginDTO)
      {
         ICommonFunctionFrameDAL serializeJson = new CommonFunctionFrameDAL();
         IGenericLazyLoadingFrameDAL GenericNhibernateDAL = null;

         try
         {
            GenericNhibernateDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
            IList<TalraVia.Poco.Pattern> PatternPOCO = GenericNhibernateDAL.GetCondition<TalraVia.Poco.Pattern>("Item.Id", ItemId, OperationType.And, LoginDTO);
            List<TalraVia.DTO.Pattern.PatternDTO> PatternDTO = new List<TalraVia.DTO.Pattern.PatternDTO>();

            for (int i = 0; i < PatternPOCO.Count; i++)
            {
               TalraVia.DTO.Pattern.PatternDTO objPattern = serializeJson.GenericConversionPocoToDToFast<TalraVia.DTO.Pattern.PatternDTO>(PatternPOCO[i]);
               PatternDTO.Add(objPattern);
            }

            string PatternDTOJsonString = serializeJson.SerializeJson(PatternDTO);
            GenericNhibernateDAL.Commit();
            return PatternDTOJsonString;
         }

         catch (Exception ex)
         {
            if (GenericNhibernateDAL != null)
            {
               GenericNhibernateDAL.Rollback();
            }
            throw ex;
         }

         finally
         {
            serializeJson = null;
            GenericNhibernateDAL = null;
         }
      }



   }
}
