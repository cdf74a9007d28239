namespace Evrenia.MMBLL.CashDiscount
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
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
    using TalraVia.DTO.CashDiscount;
    using TalraVia.Poco;

    /// <summary>
    /// CashDiscount Bll class defined as CashDiscountBLL, implementing ICashDiscountBLL.
    /// </summary>
    public class CashDiscountBLL : ICashDiscountBLL
    {
        #region Select Picklist
        /// <summary>
        /// GetSelectListCashDiscount Function is to Execute when the User Clicks the CashDiscount Data in Picklist Control.
        /// </summary>
        /// <param name="CriteriaDTO">this is an Input Variable of the Type CriteriaDTO to SET all the Criteria for Filtering and Give it to the Screen.</param>
        /// <param name="LoginDTO">this is an Input Variable of the Type Login DTO to Process the User Request.</param>
        /// <returns>This Method Returns the List of CashDiscount Picklist DTO with Values Filtered on OU Level - UserLogin based.</returns>
        public string GetSelectListCashDiscount(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            Evrenia.FrameworkDAL.GenericClassDAL.IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();
            IEnumerable<CashDiscountPicklistDTO> CashDiscountPicklistDTOsGet = null;
            try
            {
                List<CashDiscount> lCashDiscount = new List<CashDiscount>();
                // Passing -1 for both paging values loads every matching row, limited to the Id,
                // Code and Name columns.
                lCashDiscount = GenericDAL.GetGenericCriteriaLoadFields<CashDiscount>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO);
                CashDiscountPicklistDTOsGet = CommonFunction.GenericConversionPocoListToPicklist<CashDiscountPicklistDTO>(lCashDiscount);

                return CommonFunction.SerializeJson(CashDiscountPicklistDTOsGet);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                #region Memory Clear
                  CommonFunction = null;
                  GenericDAL = null;
                  CashDiscountPicklistDTOsGet = null;
                #endregion
            }
        }
        #endregion

        #region Save Function

        /// <summary>
        /// Save CashDiscount Control function is to save the data that is collected from CashDiscount DTO in Database.
        /// </summary>
        /// <param name="CashDiscountDTO">this is an Input variable of the type CashDiscountDTO which has set of values from CashDiscount DTO.</param>
        /// <param name="LoginDTO">this is an Input variable of the type LoginDTO.</param>
        /// <returns>it returns the Id of the saved CashDiscount.</returns>
        public int SaveCashDiscount(CashDiscountDTO CashDiscountDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL FrameDAL = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                // Starts at one for the header; each detail row that lacks an id adds one more
                // number to the request.
                int x = 1;
                FrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                int CashDiscountId;
                CashDiscount CashDiscount = CommonFunction.GenericConversionDToToPoco<CashDiscount>(CashDiscountDTO);
                CashDiscountDetail CashDiscountDetail = new CashDiscountDetail();
                CashDiscountId = CashDiscount.Id;

                List<CashDiscountDetailDTO> CashDiscountDetailDTODeleteArray = new List<CashDiscountDetailDTO>();
                for (int i = 0; i < CashDiscountDTO.CashDiscountDetailArray.Count; i++)
                {
                    if (CashDiscountDTO.CashDiscountDetailArray[i].CashDiscountDetailId == 0)
                    {
                        // With five rows of which two are new, three numbers are reserved: one for
                        // the header and one for each new detail.
                        x++;
                    }
                    else
                    {
                        // Existing detail rows are only collected here; they are not written
                        // separately, as all details are deleted and rewritten on update.
                        CashDiscountDetailDTODeleteArray.Add(CashDiscountDTO.CashDiscountDetailArray[i]);
                    }
                }

                int TotalId = 0;
                AutoNumberDTO Autonumber = FrameDAL.GetNumber(x, "CASHDISCOUNT", LoginDTO);
                // A zero id marks a new cash discount; it takes the first reserved number and its
                // new details follow from the next.
                if (CashDiscount.Id == 0)
                {
                    CashDiscount.Id = Autonumber.StartNumber;
                    TotalId = 1;
                }

                CashDiscount = FrameDAL.StandardFieldAssiging<CashDiscount>("CASHDISCOUNT", CashDiscount, LoginDTO, true);

                for (int i = 0; i < CashDiscount.CashDiscountDetailArray.Count; i++)
                {
                    CashDiscount.CashDiscountDetailArray[i].CashDiscount = CashDiscount;
                    CashDiscount.CashDiscountDetailArray[i].SlNo = Convert.ToInt16(i + 1);
                    if (CashDiscount.CashDiscountDetailArray[i].Id == 0)
                    {
                        // With a new header and start number 800, the header is 800 and new
                        // details are 801, 802 and so on.
                        CashDiscount.CashDiscountDetailArray[i].Id = Autonumber.StartNumber + TotalId;
                        TotalId++;
                    }
                }

                // The full incoming DTO is serialized into the event log entry, so the log keeps
                // what the user submitted.
                string SerializedObject = CommonFunction.SerializeJson(CashDiscountDTO);
                if (CashDiscountId == 0)
                {
                    EventLogDTO EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Save CashDiscount With Name" + CashDiscountDTO.CashDiscountName, string.Empty, -1, LoginDTO.UserId, string.Empty, string.Empty, SerializedObject, LoginDTO.MachineIP, (int)Menus.CashDiscount, -1, -1, CashDiscount.Id, -1, -1, LoginDTO);
                    FrameDAL.Save(CashDiscount, LoginDTO, EventLogDTO);
                }
                else
                {
                    EventLogDTO EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Update CashDiscount With Name" + CashDiscountDTO.CashDiscountName, string.Empty, -1, LoginDTO.UserId, string.Empty, string.Empty, SerializedObject, LoginDTO.MachineIP, (int)Menus.CashDiscount, -1, -1, CashDiscount.Id, -1, -1, LoginDTO);
                    string Query = string.Empty;
                    // All detail rows are removed before the rewrite, so the saved details are
                    // exactly the list sent in this request.
                    Query = "DELETE FROM MCASHDISCOUNTDETAIL WHERE CASHDISCOUNTID =" + CashDiscount.Id.ToString() + " ";
                    FrameDAL.ExceuteUpdateQuery(Query, LoginDTO);
                    FrameDAL.SaveOrUpdateGeneric(CashDiscount, LoginDTO, EventLogDTO);
                }

                // Commit precedes the event trigger, so a trigger failure leaves the saved data in
                // place.
                FrameDAL.Commit();

                CommonFunction.PostEventTrigger(CashDiscountDTO, (int)Menus.CashDiscount, LoginDTO);

                return CashDiscount.Id;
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
                FillFrameDLLEventLogDTO = null;
                #endregion
            }
        }

        /// <summary>
        /// Delete CashDiscount function is to delete the data from DTO based on Input Parameter CashDiscountId.
        /// </summary>
        /// <param name="CashDiscountId">this is an Input Parameter means that requirement of the function input.</param>
        /// <param name="LoginDTO">this is an Input variable of the type LoginDTO.</param>
        /// <returns>it returns output as an boolean value.It is returning true or false.</returns>
        public bool DeleteCashDiscount(int CashDiscountId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL FrameDAL = null;
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                FrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                EventLogDTO EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Delete CashDiscount With Id >>" + CashDiscountId.ToString(), string.Empty, -1, LoginDTO.UserId, string.Empty, string.Empty, string.Empty, LoginDTO.MachineIP, (int)Menus.CashDiscountDelete, -1, -1, CashDiscountId, -1, -1, LoginDTO);

                // The event log entry is passed with the delete so the log and the removal share
                // one transaction.
                FrameDAL.Delete<CashDiscount>(CashDiscountId, LoginDTO, EventLogDTO);
                FrameDAL.Commit();

                return true;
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
                FillFrameDLLEventLogDTO = null;
                #endregion
            }
        }
        #endregion

        #region Get CashDiscount
        /// <summary>
        /// GetCashDiscount function will return the data for corresponding CashDiscount with CashDiscountId.
        /// </summary>
        /// <param name="CashDiscountId">this is an input variable of the type int.</param>
        /// <param name="LoginDTO">this is an input variable of the type LoginDTO.</param>
        /// <returns>this function is returning data in the form of json.</returns>
        public string GetCashDiscount(int CashDiscountId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL FrameDAL = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                // A transaction is opened and committed around this read so the lazily loaded
                // details can be fetched during conversion.
                FrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                CashDiscount lcashdiscount = FrameDAL.Get<CashDiscount>(CashDiscountId, LoginDTO);
                CashDiscountDTO cashdiscountdto = new CashDiscountDTO();

                cashdiscountdto = CommonFunction.GenericConversionPocoToDTo<CashDiscountDTO>(lcashdiscount);
                string cashdiscountjson = CommonFunction.SerializeJson(cashdiscountdto);

                FrameDAL.Commit();
                return cashdiscountjson;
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
    }
}
