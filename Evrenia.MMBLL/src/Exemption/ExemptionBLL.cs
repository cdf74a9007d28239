/*
 * Lists, loads and saves exemption records. The list method asks the generic DAL for just the Id
 * and Number fields and turns them into a JSON picklist, while the single-record read loads an
 * exemption through a lazy-loading DAL, converts it to a DTO and serializes it. Saving first
 * checks that the exemption date falls inside the selected period. It then reserves an id and, for
 * a new record, may generate a number from the business transaction type. Finally it saves or
 * updates with an event log entry, commits and posts an event trigger. The save returns the
 * exemption's Number rather than its Id.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Exemption;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.Constant;
using TalraVia.Poco;

using Evrenia.AdminDAL.Poco;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;

using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;

namespace Evrenia.MMBLL.Exemption
{
   public class ExemptionBLL : IExemptionBLL
    {
       public string GetSelectListExemption(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool IsCount = false)
        {
            IGenericFrameDAL GenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IEnumerable<ExemptionPicklistDTO> Enumerator = null;
            try
            {
                string Data = "";
                // With IsCount true no query runs and the string "0" is returned.
                if (!IsCount)
                {
                    List<TalraVia.Poco.Exemption> List = new List<TalraVia.Poco.Exemption>();
                    // The field list "Id,Number" limits what is fetched; FirstNumber, MaxResult
                    // and CriteriaDTO are passed straight through to the generic DAL.
                    List = GenericFrameDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.Exemption>("Id,Number", FirstNumber, MaxResult, LoginDTO, CriteriaDTO);
                    Enumerator = CommonFunctionFrameDAL.GenericConversionPocoListToPicklist<ExemptionPicklistDTO>(List);
                    Data = CommonFunctionFrameDAL.SerializeJson<IEnumerable<ExemptionPicklistDTO>>(Enumerator);
                }
                else
                {
                    Data = 0.ToString();
                }

                return Data;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericFrameDAL = null;
                CommonFunctionFrameDAL = null;
                Enumerator = null;
            }
        }
       public string GetExemption(int ExemptionId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {

            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                GenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false);
                TalraVia.Poco.Exemption ModelObj = GenericLazyLoadingFrameDAL.Get<TalraVia.Poco.Exemption>(ExemptionId, LoginDTO);
                ExemptionDTO ExemptionDTO = new ExemptionDTO();
                // Conversion and serialization run before Commit, while the lazy-loading DAL is
                // still open.
                ExemptionDTO = CommonFunctionFrameDAL.GenericConversionPocoToDTo<ExemptionDTO>(ModelObj);
                string Data = CommonFunctionFrameDAL.SerializeJson<ExemptionDTO>(ExemptionDTO);
                GenericLazyLoadingFrameDAL.Commit();
                return Data;
            }
            catch (Exception ex)
            {
                // The DAL is null only if its constructor threw, in which case Rollback is
                // skipped.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
       public string SaveExemption(TalraVia.DTO.Exemption.ExemptionDTO ExemptionDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {

            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IVnoGenerationDLL objVnoGenerationDLL = new VnoGenerationDLL();//*** For trigger Vno generation
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();

            try
            {

                // Passed to GetNumber in the same position as the count of numbers to reserve:
                // one, for the single exemption row.
                Int32 NumberingSchemeTransactionID = 1;
                GenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false);
                Int32 ConvertId;
                //---------------- Convert DTO To Poco ------------------- 
                TalraVia.Poco.Exemption Exemption = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.Exemption>(ExemptionDTO);
                //Common validations
                System.Collections.Generic.IList<Evrenia.AdminDAL.Poco.Period> PeriodColl = GenericLazyLoadingFrameDAL.GetCondition<Evrenia.AdminDAL.Poco.Period>("Id", ExemptionDTO.PeriodId, OperationType.Equal, LoginDTO);
                // If no period has PeriodId, both bounds fall back to the current time, read a
                // moment apart, so the range shrinks to that instant and the check below rejects
                // nearly every ExemptionDate.
                DateTime FromDt = System.DateTime.Now, ToDt = DateTime.Now;
                if (PeriodColl.Count > 0)
                {
                    FromDt = PeriodColl[0].FromDate;
                    ToDt = PeriodColl[0].ToDate;
                }

                // Both bounds are inclusive and compare full date and time, so a ToDate held at
                // midnight rejects an ExemptionDate later on that same day.
                if (ExemptionDTO.ExemptionDate >= FromDt && ExemptionDTO.ExemptionDate <= ToDt)
                {
                }
                else
                {
                    // Thrown before any number is reserved or any row written; the catch still
                    // calls Rollback and rethrows.
                    throw new ValidationFaliedException(ExceptionMessages.UNIB0083);//'Date Must be in between the selected Period
                }
                // Captures the incoming Id before it may be overwritten, so the later
                // new-or-update test still sees 0 for a new record.
                ConvertId = Exemption.Id;

                int Noofentries = 0;
                // Reserved for existing records too; only a new record (ConvertId 0) takes
                // StartNumber as its Id.
                FrameworkDAL.DTO.AutoNumber.AutoNumberDTO Number = GenericLazyLoadingFrameDAL.GetNumber(NumberingSchemeTransactionID, "EXEMPTION", LoginDTO);
                if (ConvertId == 0)
                {
                    Exemption.Id = Number.StartNumber;

                }

                Exemption = GenericLazyLoadingFrameDAL.StandardFieldAssiging<TalraVia.Poco.Exemption>("EXEMPTION", Exemption, LoginDTO, true);


                //Create Log
                string tempstr = CommonFunctionFrameDAL.SerializeJson<ExemptionDTO>(ExemptionDTO);
                if (ConvertId == 0)
                {
                  // For a new record, a number is generated only when the transaction type row is
                  // found and its NOGenerationType is 0; otherwise Number keeps whatever the DTO
                  // carried.
                  System.Collections.Generic.IList<Evrenia.AdminDAL.Poco.BIZTransactionType> BizTransactionTypeColl = GenericLazyLoadingFrameDAL.GetCondition<Evrenia.AdminDAL.Poco.BIZTransactionType>("Id", Exemption.BizTransactionType.Id, OperationType.Equal, LoginDTO);
                    if (BizTransactionTypeColl.Count > 0)
                    {
                        if (BizTransactionTypeColl[0].NOGenerationType == 0)
                        {
                            // GetNextVno receives the record's Date and the open lazy-loading DAL,
                            // so the number is obtained through the same DAL that saves and
                            // commits below.
                            Exemption.Number = objVnoGenerationDLL.GetNextVno(Exemption.BizTransactionType.Id, Exemption.Date, LoginDTO, GenericLazyLoadingFrameDAL);
                        }
                    }

                    // Built after number generation, so the log text holds the generated Number;
                    // the same numeric event type is used for save, update and the trigger posted
                    // after Commit.
                    EventLogDTO EventObj = FillFrameDLLEventLogDTO.FillEventLog("Save Exemption with Number" + Exemption.Number, "", -1, LoginDTO.UserId, "", "", tempstr, LoginDTO.MachineIP, -1399999474, -1, -1, Exemption.Id, -1, LoginDTO.WorkOUId, LoginDTO);
                    GenericLazyLoadingFrameDAL.Save<TalraVia.Poco.Exemption>(Exemption, LoginDTO, EventObj);
                }
                else
                {
                    EventLogDTO EventObj = FillFrameDLLEventLogDTO.FillEventLog("Update Exemption with Number" + Exemption.Number, "", -1, LoginDTO.UserId, "", "", tempstr, LoginDTO.MachineIP, -1399999474, -1, -1, Exemption.Id, -1, LoginDTO.WorkOUId, LoginDTO);
                    GenericLazyLoadingFrameDAL.SaveOrUpdateGeneric(Exemption, LoginDTO,EventObj);

                }

                GenericLazyLoadingFrameDAL.Commit();
                CommonFunctionFrameDAL.PostEventTrigger(ExemptionDTO, -1399999474, LoginDTO);
                return Exemption.Number;
            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
                objVnoGenerationDLL = null;
                FillFrameDLLEventLogDTO = null;
            }
        }
    }
}
