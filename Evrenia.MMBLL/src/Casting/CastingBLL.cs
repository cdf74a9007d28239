namespace Evrenia.MMBLL.Casting
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
    using Evrenia.AdminDAL.Poco;
    using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
    using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
    using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
    using Evrenia.FrameworkDAL.Criteria;
    using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
    using Evrenia.FrameworkDAL.DTO.AutoNumber;
    using Evrenia.FrameworkDAL.DTO.Criteria;
    using Evrenia.FrameworkDAL.DTO.Event;
    using Evrenia.FrameworkDAL.DTO.Login;
    using Evrenia.MMBLL.Stock;
    using TalraVia.DTO.Casting;
    using TalraVia.DTO.Stock;
    using TalraVia.Poco;

    /// <summary>
    /// Casting Bll class defined as CastingBLL, implementing ICastingBLL.
    /// </summary>
    public class CastingBLL : ICastingBLL
    {
        #region Save Function

        /// <summary>
        /// Save Casting Control function is to save the data that is collected from Casting DTO in Database.
        /// </summary>
        /// <param name="CastingDTO">this is an Input variable of the type CastingDTO which has set of values from Casting DTO.</param>
        /// <param name="LoginDTO">this is an Input variable of the type LoginDTO.</param>
        /// <returns>it returns the number of the saved Casting.</returns>
        public string SaveCasting(CastingDTO CastingDTO, LoginDTO LoginDTO)
        {
            // One unit of work is opened per call, and every write below, including the stock
            // ledger posting, is committed together or rolled back together.
            IGenericLazyLoadingFrameDAL FrameDAL = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IVnoGenerationDLL VnoGenerationDLL = new AdminDAL.CustomeCode.VnoGeneration.VnoGenerationDLL();
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            IStockLib StockLib = new StockLib();
            IStockLedgerBLL StockLedgerBLL = new StockLedgerBLL();
            try
            {
                // Starts at one to reserve a number for the casting header; each detail row with
                // no id adds one more, so a casting with three new rows asks for four numbers.
                int x = 1;
                FrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                int CastingId;
                Casting Casting = CommonFunction.GenericConversionDToToPoco<Casting>(CastingDTO);
                CastingDetail CastingDetail = new CastingDetail();

                // The period bounds default to the current time, so an unknown period id only
                // passes when the casting date is the present moment, which in practice fails the
                // check below.
                IList<Period> PeriodList = FrameDAL.GetCondition<Period>("Id", CastingDTO.PeriodId, OperationType.Equal, LoginDTO, 0, 0);
                DateTime FromDate = DateTime.Now;
                DateTime ToDate = DateTime.Now;
                if (PeriodList.Count > 0)
                {
                    FromDate = PeriodList[0].FromDate;
                    ToDate = PeriodList[0].ToDate;
                }

                // Both ends are inclusive; a casting dated exactly on the period's from or to date
                // is accepted.
                if (!(CastingDTO.CastingDate >= FromDate && CastingDTO.CastingDate <= ToDate))
                {
                    throw new ValidationFaliedException(ExceptionMessages.UNIB0083);
                }

                CastingId = Casting.Id;
                List<CastingDetailDTO> CastingDetailDTODeleteArray = new List<CastingDetailDTO>();
                // Detail rows that already have an id are set aside here and later rewritten by
                // direct update; only rows with an id of zero draw new numbers.
                for (int i = 0; i < CastingDTO.CastingDetailArray.Count; i++)
                {
                    if (CastingDTO.CastingDetailArray[i].CastingDetailId == 0)
                    {
                        x = x + 1;
                    }
                    else
                    {
                        CastingDetailDTODeleteArray.Add(CastingDTO.CastingDetailArray[i]);
                        // The removal uses the DTO index, less the rows already removed, on the poco
                        // list, so the two lists must stay in the same order and the poco list
                        // shrinks as rows are removed.
                        Casting.CastingDetailArray.Remove(Casting.CastingDetailArray[i - (CastingDetailDTODeleteArray.Count - 1)]);
                    }
                }

                int TotalId = 0;

                // Numbers are reserved even when the header already exists, so an update with only
                // existing rows still consumes one number.
                AutoNumberDTO Autonumber = FrameDAL.GetNumber(x, "CASTING", LoginDTO);
                // A zero id marks a new casting; it takes the first reserved number and details
                // start from the next one.
                if (CastingId == 0)
                {
                    Casting.Id = Autonumber.StartNumber;
                    TotalId = 1;
                }

                Casting = FrameDAL.StandardFieldAssiging<Casting>("CASTING", Casting, LoginDTO, true);

                // Serial numbers are renumbered from one on every save, so the stored order
                // follows the order of the remaining list.
                for (int i = 0; i < Casting.CastingDetailArray.Count; i++)
                {
                    Casting.CastingDetailArray[i].Casting = Casting;
                    // The parent link must be set before saving so each detail row is written with
                    // this casting's id.
                    Casting.CastingDetailArray[i].SlNo = Convert.ToInt16(i + 1);
                    if (Casting.CastingDetailArray[i].Id == 0)
                    {
                        // With a new header TotalId starts at one, so for a start number of 500
                        // the header gets 500 and new details get 501, 502 and so on; for an
                        // existing header details start at 500.
                        Casting.CastingDetailArray[i].Id = Autonumber.StartNumber + TotalId;
                        TotalId++;
                    }
                }

                if (CastingId == 0)
                {
                    IList<BIZTransactionType> BIZTransactionTypeList = FrameDAL.GetCondition<BIZTransactionType>("Id", Casting.BizTransactionType.Id, OperationType.Equal, LoginDTO, 0, 0);
                    if (BIZTransactionTypeList.Count > 0)
                    {
                        // A generation type of zero means the system assigns the document number;
                        // any other value leaves the number supplied by the caller.
                        if (BIZTransactionTypeList[0].NOGenerationType == 0)
                        {
                            Casting.Number = VnoGenerationDLL.GetNextVno(Casting.BizTransactionType.Id, Casting.Date, LoginDTO, FrameDAL);
                        }
                    }

                    EventLogDTO EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Save Casting with Number" + Casting.Number, string.Empty, -1, LoginDTO.UserId, string.Empty, string.Empty, string.Empty, LoginDTO.MachineIP, (int)Menus.Casting, -1, -1, Casting.Id, -1, LoginDTO.WorkOUId, LoginDTO);
                    FrameDAL.Save(Casting, LoginDTO, EventLogDTO);

                    // Existing detail rows taken out of the list are saved only by updating their
                    // pattern and box status, after the header insert.
                    if (CastingDetailDTODeleteArray.Count != 0)
                    {
                        for (int i = 0; i < CastingDetailDTODeleteArray.Count; i++)
                        {
                            string UpdateQuery = string.Empty;
                            UpdateQuery = "UPDATE TCASTINGDETAIL SET PATTERNID =" + CastingDetailDTODeleteArray[i].PatternId.ToString() + ", BOXSTATUS=" + CastingDetailDTODeleteArray[i].CastingDetailBoxStatus.ToString() + " WHERE CASTINGDETAILID=" + CastingDetailDTODeleteArray[i].CastingDetailId.ToString() + " ";
                            FrameDAL.ExceuteUpdateQuery(UpdateQuery, LoginDTO);
                        }
                    }
                }
                else
                {
                    EventLogDTO EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Update Casting with Number" + Casting.Number, string.Empty, -1, LoginDTO.UserId, string.Empty, string.Empty, string.Empty, LoginDTO.MachineIP, (int)Menus.Casting, -1, -1, Casting.Id, -1, LoginDTO.WorkOUId, LoginDTO);
                    string Query = string.Empty;
                    // On update all detail rows except those set aside above are deleted first and
                    // then rewritten from the list, so any other row not in the list is lost.
                    Query = "DELETE FROM TCASTINGDETAIL WHERE CASTINGID =" + Casting.Id.ToString() + " ";
                    if (CastingDetailDTODeleteArray.Count != 0)
                    {
                        Query = Query + "AND CASTINGDETAILID NOT IN (" + string.Join(",", CastingDetailDTODeleteArray.Select(d => d.CastingDetailId.ToString())) + ") ";
                    }

                    FrameDAL.ExceuteUpdateQuery(Query, LoginDTO);

                    FrameDAL.SaveOrUpdateGeneric(Casting, LoginDTO, EventLogDTO);

                    for (int i = 0; i < CastingDetailDTODeleteArray.Count; i++)
                    {
                        string UpdateQuery = "UPDATE TCASTINGDETAIL SET PATTERNID =" + CastingDetailDTODeleteArray[i].PatternId.ToString() + ", BOXSTATUS=" + CastingDetailDTODeleteArray[i].CastingDetailBoxStatus.ToString() + " WHERE CASTINGDETAILID=" + CastingDetailDTODeleteArray[i].CastingDetailId.ToString() + " ";
                        FrameDAL.ExceuteUpdateQuery(UpdateQuery, LoginDTO);
                    }
                }

                List<StockLedgerDTO> lStock;

                // Stock movements are built from both the incoming DTO and the saved poco, inside
                // the same transaction as the casting.
                lStock = StockLib.StockNewSave(
                    CastingDTO,
                    Casting,
                    1,
                    (int)Menus.CastingStock,
                    LoginDTO,
                    FrameDAL,
                    0,
                    false);

                StockLedgerBLL.StockLedgerSave(
                    CastingDTO.BizTransactionTypeId,
                    lStock,
                    LoginDTO,
                    FrameDAL,
                    false);

                // The commit happens before the event trigger, so a failing trigger cannot undo
                // the saved casting and stock entries.
                FrameDAL.Commit();

                CommonFunction.PostEventTrigger(CastingDTO, (int)Menus.Casting, LoginDTO);

                return Casting.Number;
            }
            catch (Exception ex)
            {
                // The rollback only runs once the data access object exists; failures while
                // creating it have nothing to undo.
                if (FrameDAL != null) //// If the Connection Is not Null then the Rollback will be Executed.
                {
                    FrameDAL.Rollback();
                }

                throw ex;
            }
            finally
            {
                #region Memory Clear
                FrameDAL = null;
                CommonFunction = null;
                VnoGenerationDLL = null;
                FillFrameDLLEventLogDTO = null;
                StockLib = null;
                StockLedgerBLL = null;
                #endregion
            }
        }
        #endregion

        #region Select Picklist
        /// <summary>
        /// GetSelectListCasting Function is to Execute when the User Clicks the Casting Data in Picklist Control.
        /// </summary>
        /// <param name="FirstNumber">this is an Input Variable of the Type Integer is to Define the First Number of the Page in Each Execution.</param>
        /// <param name="MaxResult">this is an Input Variable of the Type Integer is to Define the Maximum Number of Rows that has to be There in the List Per Page.</param>
        /// <param name="CriteriaDTO">this is an Input Variable of the Type CriteriaDTO to SET all the Criteria for Filtering and Give it to the Screen.</param>
        /// <param name="LoginDTO">this is an Input Variable of the Type Login DTO to Process the User Request.</param>
        /// <param name="IsCount">this is an Output variable of the type bool.</param>
        /// <returns>This Method Returns the List of Casting Picklist DTO with Values Filtered on OU Level - UserLogin based.</returns>
        public string GetSelectListCasting(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            Evrenia.FrameworkDAL.GenericClassDAL.IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();
            IEnumerable<CastingPicklistDTO> CastingPicklistDTOsGet = null;

            try
            {
                string SerializedCastingPicklistDTO = "";

                // In count mode no query runs and the string "0" is returned instead of a count.
                if (IsCount == false)
                {
                    List<Casting> lCasting = new List<Casting>();
                    // Only the Id and Number columns are loaded, which is all the picklist
                    // conversion needs.
                    lCasting = GenericDAL.GetGenericCriteriaLoadFields<Casting>("Id,Number", FirstNumber, MaxResult, LoginDTO, CriteriaDTO);
                    CastingPicklistDTOsGet = CommonFunction.GenericConversionPocoListToPicklist<CastingPicklistDTO>(lCasting);
                    SerializedCastingPicklistDTO = CommonFunction.SerializeJson(CastingPicklistDTOsGet);
                }
                else
                {
                    SerializedCastingPicklistDTO = 0.ToString();
                }

                return SerializedCastingPicklistDTO;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunction = null;
                GenericDAL = null;
                CastingPicklistDTOsGet = null;
            }
        }
        #endregion

        #region Get Casting
        /// <summary>
        /// GetCasting function will return the data for corresponding Casting with CastingId.
        /// </summary>
        /// <param name="CastingId">this is an input variable of the type int.</param>
        /// <param name="LoginDTO">this is an input variable of the type LoginDTO.</param>
        /// <returns>this function is returning data in the form of json.</returns>
        public string GetCasting(int CastingId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL FrameDAL = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();

            try
            {
                // A transaction is opened and committed even though this call only reads.
                FrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                Casting lcasting = FrameDAL.Get<Casting>(CastingId, LoginDTO);
                CastingDTO Castingdto = new CastingDTO();
                Castingdto = CommonFunction.GenericConversionPocoToDTo<CastingDTO>(lcasting);

                string Castingjson = CommonFunction.SerializeJson(Castingdto);

                FrameDAL.Commit();
                return Castingjson;
            }
            catch (Exception Ex)
            {
                if (FrameDAL != null) //If the Connection Is not Null then the Rollback will be Executed.
                {
                    FrameDAL.Rollback();
                }

                throw Ex;
            }
            finally
            {
                #region Memory Clear
                    FrameDAL = null;
                    CommonFunction = null;
                #endregion
            }
        }
        #endregion

        #region Pouring
        /// <summary>
        /// The Method SavePouring Set the values inside the DTO and Save it in the DB
        /// </summary>
        /// <param name="CastingDetailDTOs">this is an Input variable of the type CastingDetailDTO which has set of values from CastingDetail DTO.</param>
        /// <param name="LoginDTO">this is an Input variable of the type LoginDTO.</param>
        /// <returns>it returns true if Pouring details are saved.</returns>
        public bool SavePouring(List<CastingDetailDTO> CastingDetailDTOs, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL FrameDAL = null;  //// Intialising the Nhibernate Connection as Null.   
            try
            {
                FrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                //Step-01 Create the instance of CommonFunction
                ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();

                List<CastingDetail> CastingDetails = new List<CastingDetail>();
                for (int i = 0; i < CastingDetailDTOs.Count; i++)
                {
                    CastingDetail CastingDetail = new CastingDetail();
                    CastingDetail = CommonFunction.GenericConversionDToToPoco<CastingDetail>(CastingDetailDTOs[i]);
                    CastingDetails.Add(CastingDetail);
                }

                // Counts rows with no id so that one block of numbers can be reserved for all of
                // them.
                int TotalId = 0;
                for (int i = 0; i < CastingDetails.Count; i++)
                {
                    if (CastingDetails[i].Id == 0)
                    {
                        TotalId = TotalId + 1;
                    }
                }

                // Pouring rows draw from the same "CASTING" number series as castings and their
                // details.
                AutoNumberDTO Autonumber = FrameDAL.GetNumber(TotalId, "CASTING", LoginDTO);
                int count = 0;
                for (int i = 0; i < CastingDetails.Count; i++)
                {
                    if (CastingDetails[i].Id == 0)
                    {
                        // New rows take consecutive numbers from the reserved block, in list
                        // order; rows that already have an id are saved or updated as they are.
                        CastingDetails[i].Id = Autonumber.StartNumber + count;
                        FrameDAL.Save(CastingDetails[i], LoginDTO);
                        count = count + 1;
                    }
                    else
                    {
                        FrameDAL.SaveOrUpdateGeneric(CastingDetails[i], LoginDTO);
                    }
                }

                FrameDAL.Commit();

                return true;
            }
            catch (Exception ex)
            {
                if (FrameDAL != null) //If the Connection Is not Null then the Rollback will be Executed.
                {
                    FrameDAL.Rollback();
                }

                throw ex;
            }
            finally
            {
                #region Memory Clear
                FrameDAL = null;
                #endregion
            }
        }

        /// <summary>
        /// The Method GetPouringDetails gets the pouring details for the given criteria.
        /// </summary>
        /// <param name="CriteriaDTO">this is an input variable of the type CriteriaDTO.stored some value for filtering purpose for the column table.</param>
        /// <param name="LoginDTO">this is an Input variable of the type LoginDTO.</param>
        /// <returns>it returns the pouring details in the form of json.</returns>
        public string GetPouringDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                TalraVia.CustomCode.Casting.ICastingDAL Casting = new TalraVia.CustomCode.Casting.CastingDAL();
                List<CastingDetailDTO> CastingDetailDTOs = Casting.GetPouringDetail(CriteriaDTO, LoginDTO);
                return CommonFunction.SerializeJson(CastingDetailDTOs);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                #region Memory Clear
                  CommonFunction = null;
                #endregion
            }
        }

        /// <summary>
        /// The Method get All the values from previous casting tree.
        /// </summary>
        /// <param name="CriteriaDTO">this is an input variable of the type CriteriaDTO.stored some value for filtering purpose for the column table.</param>
        /// <param name="LoginDTO">this is an Input variable of the type LoginDTO.</param>
        /// <returns>it returns the previous casting details in the form of json.</returns>
        public string GetPreviousCastingDetail(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                TalraVia.CustomCode.Casting.ICastingDAL Casting = new TalraVia.CustomCode.Casting.CastingDAL();
                List<PreviousCastingDTO> PreviousCastingDTOs = Casting.GetPreviousCastingDetail(CriteriaDTO, LoginDTO);
                return CommonFunction.SerializeJson(PreviousCastingDTOs);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                #region Memory Clear
                   CommonFunction = null;
                #endregion
            }
        }

        /// <summary>
        /// The Method GetParameterPicklist gets the parameter picklist for the given criteria.
        /// </summary>
        /// <param name="CriteriaDTO">this is an input variable of the type CriteriaDTO.stored some value for filtering purpose for the column table.</param>
        /// <param name="LoginDTO">this is an Input variable of the type LoginDTO.</param>
        /// <returns>it returns the parameter picklist in the form of json.</returns>
        public string GetParameterPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                TalraVia.CustomCode.Casting.ICastingDAL Casting = new TalraVia.CustomCode.Casting.CastingDAL();
                List<Evrenia.FrameworkDAL.DTO.Parameter.ParameterPicklistDTO> ParameterPicklistDTOs = Casting.GetParameterPicklist(CriteriaDTO, LoginDTO);
                return CommonFunction.SerializeJson(ParameterPicklistDTOs);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                #region Memory Clear
                   CommonFunction = null;
                #endregion
            }
        }
        #endregion
    }
}
