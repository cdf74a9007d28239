/*
 * Saves, lists and loads rate documents, each a header with detail lines, through the
 * NHibernate-based data-access layer. SaveRate checks the rate date against its period, reserves
 * numbers under the key "RATE" for the header and new detail lines, and numbers the lines. It then
 * assigns a document number to new rates, either inserts the rate or replaces its detail rows,
 * commits, and posts an event. GetSelectListRate returns a paged picklist of ids and numbers as
 * JSON, and GetRate returns one full rate as JSON.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.MMBLL.Rate;
using TalraVia.Poco;
using TalraVia.DTO.Rate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.GenericBusinessLayer;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;


namespace Evrenia.MMBLL.Rate
{
    public class RateBLL : IRateBLL
    {
        /// <summary>
        /// Returns the rate number of the saved rate. Every step runs in one DAL, which is rolled
        /// back on any exception, including a failed date check.
        /// </summary>
        public string SaveRate(RateDTO RateDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL Genericlazy = null;
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillEventLogDTO = new FillFrameDLLEventLogDTO();
            IVnoGenerationDLL vnoGeneration = new VnoGenerationDLL();


            try
            {
                // slnotype counts the numbers to reserve: it starts at 1 for the header and grows
                // by one for each detail line without an id.
                int slnotype = 1;
                Genericlazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                int Rateid;
                TalraVia.Poco.Rate pocorate = CommonDAL.GenericConversionDToToPoco<TalraVia.Poco.Rate>(RateDTO);
                TalraVia.Poco.RateDetail rateDetailPoco = new RateDetail();
                IList<Evrenia.AdminDAL.Poco.Period> periodlist = Genericlazy.GetCondition<Evrenia.AdminDAL.Poco.Period>(@"Id", RateDTO.PeriodId, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equalto, LoginDTO);
                DateTime Fromdate = System.DateTime.Now;
                DateTime Todate = System.DateTime.Now;
                if (periodlist.Count > 0)
                {
                    Fromdate = periodlist[0].FromDate;
                    Todate = periodlist[0].ToDate;
                }
                // The rate date must fall between the period's FromDate and ToDate, ends included.
                // When no period matches PeriodId, both bounds are the current time, so the check
                // fails for any date outside that moment.
                if (RateDTO.RateRateDate < Fromdate || RateDTO.RateRateDate > Todate)
                {
                    throw new ValidationFaliedException(ExceptionMessages.UNIB0083);
                }
             Rateid = pocorate.Id;

                List<RateDetailDTO> rateDTOList = new List<RateDetailDTO>();
                for (int items = RateDTO.RateDetailArray.Count - 1; items >= 0; items--)
                {
                    // Lines that already have an id are noted in rateDTOList and stay on the poco
                    // with their ids; only new lines are numbered below.
                    if (RateDTO.RateDetailArray[items].RateDetailId == 0)
                    {
                        slnotype = slnotype + 1;
                    }
                    else
                    {
                        rateDTOList.Add(RateDTO.RateDetailArray[items]);
                    }
                }
                int idsetter = 0;
                // For a new rate with 3 new lines, slnotype is 4; with StartNumber 100, the header
                // gets 100 and idsetter starts at 1, so the lines get 101 to 103. For an existing
                // rate with 2 new lines, 3 numbers are reserved, idsetter starts at 0, and the
                // lines get 100 and 101.
                var StartNumber = Genericlazy.GetNumber(slnotype, "RATE", LoginDTO);
                if (Rateid == 0)
                {
                    pocorate.Id = StartNumber.StartNumber;
                    idsetter = 1;
                }
                // StandardFieldAssiging returns the header used from here on, so the detail loop
                // below works on that returned object.
                pocorate = Genericlazy.StandardFieldAssiging<TalraVia.Poco.Rate>("RATE", pocorate, LoginDTO, true);
                // Every line gets the header as its parent and a serial number from 1 in array
                // order, renewed on each save. Only lines whose Id is still 0 take new ids.
                for (int items = 0; items < pocorate.RateDetailArray.Count; items++)
                {
                    pocorate.RateDetailArray[items].Rate = pocorate;
                    pocorate.RateDetailArray[items].SlNo = Convert.ToInt16(items + 1);
                    if (pocorate.RateDetailArray[items].Id == 0)
                    {
                        pocorate.RateDetailArray[items].Id = StartNumber.StartNumber + idsetter;
                        idsetter++;
                    }
                }
                #region Save
                if (Rateid == 0)
                {
                    IList<Evrenia.AdminDAL.Poco.BIZTransactionType> biztransactiontypepocolist = Genericlazy.GetCondition<Evrenia.AdminDAL.Poco.BIZTransactionType>("Id", pocorate.BizTransactionType.Id, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equalto, LoginDTO);
                    if (biztransactiontypepocolist.Count > 0)
                    {
                        // When the transaction type's NOGenerationType is 0, the rate number comes
                        // from GetNextVno, which is given this DAL and the rate date. If the type
                        // is not found or has another value, the number carried in from the DTO is
                        // kept.
                        if (biztransactiontypepocolist[0].NOGenerationType == 0)
                        {
                            pocorate.RateNumber = vnoGeneration.GetNextVno(pocorate.BizTransactionType.Id, pocorate.RateDate, LoginDTO, Genericlazy);// VenGeneratin thru auto only
                        }
                    }
                    var EventLogacc = FillEventLogDTO.FillEventLog("Save Rate with Number" + pocorate.RateNumber, "", -1, LoginDTO.UserId, "",
                                "", "", LoginDTO.MachineIP, -1399999700, -1, -1, pocorate.Id, -1, LoginDTO.WorkOUId, LoginDTO);
                    Genericlazy.Save(pocorate, LoginDTO, EventLogacc);


                }
                else
                {
                    var EventLogacc = FillEventLogDTO.FillEventLog("Update Rate with Number" + pocorate.RateNumber, "", -1, LoginDTO.UserId, "",
                              "", "", LoginDTO.MachineIP, -1399999700, -1, -1, pocorate.Id, -1, LoginDTO.WorkOUId, LoginDTO);
                     String sql = "";
                    // An update first deletes every stored detail row of the rate and then saves
                    // the header with its current lines. Lines missing from the DTO are therefore
                    // gone after the commit, and kept lines are written again under their existing
                    // ids.
                    sql = "DELETE FROM TRATEDETAIL WHERE RATEID =" + pocorate.Id.ToString() + " ";
                    Genericlazy.ExceuteUpdateQuery(sql, LoginDTO);
                    Genericlazy.SaveOrUpdateGeneric(pocorate, LoginDTO, EventLogacc);
                     }

                // The post event is triggered only after the commit has succeeded, and it is given
                // the incoming DTO.
                Genericlazy.Commit();
                CommonDAL.PostEventTrigger(RateDTO, -1399999700, LoginDTO);//Post Event

                return pocorate.RateNumber;
                #endregion save
            }
            catch (Exception ex)
            {
                if (Genericlazy != null)
                {
                    Genericlazy.Rollback();
                }
                throw ex;
            }
            finally
            {
                Genericlazy = null;
                CommonDAL = null;
                FillEventLogDTO = null;
                vnoGeneration = null;
            }
        }



        /// <summary>
        /// With IsCount set, no query runs and the string "0" is returned. Otherwise only Id and
        /// RateNumber are loaded, MaxResult rows from FirstNumber under the criteria, and returned
        /// as a JSON picklist. This DAL is not the lazy-loading one, and no commit or rollback
        /// happens here.
        /// </summary>
        public string GetSelectListRate(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool IsCount = false)
        {
            IGenericFrameDAL Genericlazy = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            IEnumerable<RatePicklistDTO> RatePicklistDTOs = null;

            try
            {
                string criteriajsonString = "";
                if (!IsCount)
                {
                    List<TalraVia.Poco.Rate> Ratepoco = new List<TalraVia.Poco.Rate>();
                    Ratepoco = Genericlazy.GetGenericCriteriaLoadFields<TalraVia.Poco.Rate>("Id,RateNumber", FirstNumber, MaxResult, LoginDTO, CriteriaDTO, null);
                    RatePicklistDTOs = CommonDAL.GenericConversionPocoListToPicklist<RatePicklistDTO>(Ratepoco);
                    criteriajsonString = CommonDAL.SerializeJson<IEnumerable<RatePicklistDTO>>(RatePicklistDTOs);
                }
                else
                {
                    criteriajsonString = 0.ToString();
                }
                return criteriajsonString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                Genericlazy = null; CommonDAL = null; RatePicklistDTOs = null;
            }
        }

        /// <summary>
        /// Loads one rate by id and returns it as JSON; conversion and serialization run before
        /// Commit, while the DAL is still open.
        /// </summary>
        public string GetRate(int RateId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL Genericlazy = null;
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            try
            {
                Genericlazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                TalraVia.Poco.Rate ratepoco = Genericlazy.Get<TalraVia.Poco.Rate>(RateId, LoginDTO);

                RateDTO RateDTO = new RateDTO();
                RateDTO = CommonDAL.GenericConversionPocoToDTo<TalraVia.DTO.Rate.RateDTO>(ratepoco);

                string Ratejson = CommonDAL.SerializeJson<TalraVia.DTO.Rate.RateDTO>(RateDTO);
                Genericlazy.Commit();
                return Ratejson;
            }
            catch (Exception ex)
            {
                if (Genericlazy != null)
                {
                    Genericlazy.Rollback();
                }
                throw ex;
            }
            finally
            {
                Genericlazy = null;
                CommonDAL = null;
            }
        }
    }
}
