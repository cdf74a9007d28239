using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia.Poco;

using TalraVia.DTO.TExcise;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.AccountsDAL.Poco;
using TalraVia.CustomCode.TExcise;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkBLL.FileUplaod.Alfresco;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.Poco.UOM;

namespace Evrenia.MMBLL.TExcise
{
    using TExcise = TalraVia.Poco.TExcise;

    /// <summary>
    /// Business layer for excise records: lists them for pick lists and saves an excise with its
    /// detail lines.
    /// </summary>
    public class TExciseBLL : ITExciseBLL
    {
        /// <summary>
        /// Purpose : GettExciseDetail - To Get ALL TExcises By Filter applied For Shown as List 
        /// Created Date: March 04 2018
        /// </summary>
        /// <param name="FirstNumber">FirstNumber - To Get/Count FirstNumber</param>
        /// <param name="MaxResult"> MaxResult - To Get Chunk of Data</param>
        /// <param name="CriteriaDTO">CriteriaDTO - To Add Search Filters In Query (To Filter)</param>
        /// <param name="LoginDTO">LoginDTO - To Get Base Filters In Query (To Filter)</param>
        /// <param name="IsCount">IsCount - Determines to Execute Direct Query or Count Based on Input  </param>
        /// <returns> string - Success or Failure Message in Json in 'IEnumerable of TExcisePicklistDTO'</returns>
        public string GetSelectListTExcise(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean IsCount = false)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericNHibernateDAL = new GenericNhibernateFrameDAL();
            IEnumerable<TExcisePicklistDTO> TExcisePicklistDTO = null;
            try
            {
                string returnJson = "";
                if (!IsCount)
                {
                    List<TExcise> ilstTExcise = new List<TExcise>();
                    // Loads only Id and ExciseNumber for the requested page.
                    ilstTExcise = GenericNHibernateDAL.GetGenericCriteriaLoadFields<TExcise>("Id,ExciseNumber", FirstNumber, MaxResult, LoginDTO, CriteriaDTO);
                    TExcisePicklistDTO = CommonFunction.GenericConversionPocoListToPicklist<TExcisePicklistDTO>(ilstTExcise);
                    returnJson = CommonFunction.SerializeJson<IEnumerable<TExcisePicklistDTO>>(TExcisePicklistDTO);
                }
                else
                {
                    returnJson = (0).ToString();
                }
                return returnJson;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericNHibernateDAL = null;
                CommonFunction = null;
                TExcisePicklistDTO = null;
            }
        }

        /// <summary>
        /// Purpose : SaveTExcise - To Save TExciseDTO to Base Table.
        /// Created Date: March 04 2018
        /// </summary>
        /// <param name="TExciseDTO">TExciseDTO - To Pass TExciseDTO to Save</param>
        /// <param name="LoginDTO">LoginDTO - To Set Audit Fields</param>
        /// <returns>int - Returns the Id of the Saved TExcise</returns>
        public int SaveTExcise(TExciseDTO TExciseDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericNHibernateDAL = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO IFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            IVnoGenerationDLL IVnoGenerationDLL = new VnoGenerationDLL();
            ITExciseDAL ITExciseDAL = new TExciseDAL();
            try
            {
                int Vcount = 1;
                GenericNHibernateDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                int TExciseSaveOrUpdate;
                TExcise TExcisePoco = CommonFunction.GenericConversionDToToPoco<TExcise>(TExciseDTO);
                // To Hold TExciseId
                TExciseSaveOrUpdate = TExcisePoco.Id;
                // Reserve one number for the excise and one for each detail line
                Vcount = 1 + TExcisePoco.TExciseDetailArray.Count;


                // To Get ID from TAutoNumberDetail WIth Count
                AutoNumberDTO AutoNumberDTO = GenericNHibernateDAL.GetNumber(Vcount, "TEXCISE", LoginDTO);

                // If TExciseId is 0 Then only Fetch and Assign TExciseId from AutoNumberDTO
                if (TExciseSaveOrUpdate == 0)
                {
                    TExcisePoco.Id = AutoNumberDTO.StartNumber;
                }

                // To Assign StandardField Property Based on TExciseDTO.Statu s
                TExcisePoco = GenericNHibernateDAL.StandardFieldAssiging<TExcise>("TExcise", TExcisePoco, LoginDTO, true);

                // To Fill Event log Dto to Travel Event details to Data Access Layer
                string jsonData = CommonFunction.SerializeJson<TExciseDTO>(TExciseDTO);
                // The event records the number sent by the client. A number generated later in
                // this method is not included in the message.
                EventLogDTO EventLogDTO = IFillFrameDLLEventLogDTO.FillEventLog("Save TExcise with" + TExciseDTO.TExciseExciseNumber,
                                                                        "", -1,
                                                                        LoginDTO.UserId,
                                                                        "", "", jsonData,
                                                                        LoginDTO.MachineIP,
                                                                        TalraVia.Constant.EventTypeConstant.SaveTExciseId,
                                                                        -1, -1, -1, -1, -1, LoginDTO);
                //Validate
                IList<BIZTransactionType> biztransactionList = GenericNHibernateDAL.GetCondition<BIZTransactionType>("Id", TExcisePoco.BizTransactionType.Id, OperationType.Equalto, LoginDTO);
                // As with usage, a missing period makes both bounds the current time, so the date
                // check then passes only for a date equal to that moment.
                IList<AdminDAL.Poco.Period> ilstPeriod = GenericNHibernateDAL.GetCondition<Period>("Id", TExciseDTO.PeriodId, OperationType.Equalto, LoginDTO);
                DateTime periodFromDate = System.DateTime.Now;
                DateTime periodToDate = System.DateTime.Now;
                if (ilstPeriod.Count > 0)
                {
                    periodFromDate = ilstPeriod[0].FromDate;
                    periodToDate = ilstPeriod[0].ToDate;
                }
                if (TExciseDTO.TExciseExciseDate >= periodFromDate && TExciseDTO.TExciseExciseDate <= periodToDate)
                {

                }
                else
                {
                    throw new ValidationFaliedException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNIB0083);
                }

                // To Get Vno if Excise No is New One
                if (TExciseSaveOrUpdate == 0)
                {
                    if (biztransactionList.Count > 0)
                    {
                        if (biztransactionList[0].NOGenerationType == 0)
                        {
                            TExcisePoco.ExciseNumber = IVnoGenerationDLL.GetNextVno(TExcisePoco.BizTransactionType.Id, TExcisePoco.ExciseDate, LoginDTO, GenericNHibernateDAL);
                        }
                    }
                }

                // Every detail line gets a new id on each save, starting at StartNumber + 1. The
                // GetNumber call reserves one number plus one per line, so for n lines the ids up
                // to StartNumber + n are covered.
                int income = 1;
                for (int i = 0; i < TExcisePoco.TExciseDetailArray.Count; i++)
                {
                    TExcisePoco.TExciseDetailArray[i].Excise = TExcisePoco;
                    TExcisePoco.TExciseDetailArray[i].Id = AutoNumberDTO.StartNumber + income;
                    income = income + 1;
                }

                // To check Type of Transaction Save or Update
                if (TExciseSaveOrUpdate == 0)
                {
                    // To Call Save Implementation by passing TExcisePoco, LoginDTO And EventLogDTO Travels from DLL Layer to Data Access Layer to Save in DB
                    GenericNHibernateDAL.Save<TExcise>(TExcisePoco, LoginDTO, EventLogDTO);
                }
                else
                {
                    // On update, the stored detail rows are deleted and then rewritten from the
                    // incoming list with their new ids.
                    String DeleteLIne = ITExciseDAL.DeleteExciseDetails(TExcisePoco.Id);
                    GenericNHibernateDAL.ExceuteUpdateQuery(DeleteLIne, LoginDTO);
                    GenericNHibernateDAL.SaveOrUpdateGeneric(TExcisePoco, LoginDTO, EventLogDTO);
                }
                // Commit if Everything Works Fine.
                GenericNHibernateDAL.Commit();

                // if everyting was successful return the Id of the TExcise
                return TExcisePoco.Id;
            }
            catch (Exception ex)
            {
                if (GenericNHibernateDAL != null) GenericNHibernateDAL.Rollback();
                throw ex;
            }
            finally
            {
                GenericNHibernateDAL = null;
                CommonFunction = null;
                IFillFrameDLLEventLogDTO = null;
                IVnoGenerationDLL = null;
                ITExciseDAL = null;
            }
        }
    }
}
