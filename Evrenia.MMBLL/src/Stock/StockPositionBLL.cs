/*
 * Saves a batch of stock position records and reads stock quantities for criteria, returning them
 * as JSON. StockPositionSave looks up each DTO's existing position through the data layer,
 * creating any missing one with SavePosition. It then checks StockPostType 1 rows against the
 * stock on hand and passes every row to UpdateStockPosition, all on one shared session. That
 * session is committed here only if this method opened it; on any error it is rolled back and the
 * exception is thrown again.
 */
namespace Evrenia.MMBLL.Stock
{
    using System;
    using System.Collections.Generic;

    using TalraVia.Poco;
    using TalraVia.DTO;
    using TalraVia.DTO.Stock;
    using TalraVia.CustomCode;
    using TalraVia.CustomCode.Stock;

    using Evrenia.FrameworkDAL.DTO.Login;
    using Evrenia.FrameworkDAL.DTO.Criteria;
    using Evrenia.FrameworkDAL.DTO.Event;
    using Evrenia.FrameworkDAL.DTO.AutoNumber;
    

    using Evrenia.FrameworkDAL.CustomCode.GenericClass;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;

    using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
  
    /// <summary>
    /// This Class is used to represent the MMBLL for  Stock Position
    /// </summary>
    public partial class StockPositionBLL : IStockPositionBLL 
    {



        /// <summary>
        /// This function is used to save the Stock Positions
        /// </summary>


        /// <returns>
        /// Whether it is Successsfully Saved
        /// </returns>

        public bool  StockPositionSave(List<StockPositionDTO> StockPositionDTOs, LoginDTO LoginDTO,int StockTag=0, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            IStockPositionDAL StockPositionDAL = new StockPositionDAL();
            try
            {
                int Flag = 0;        
                // When a caller passes its own session, that caller owns the commit. Flag records
                // that this method opened the session, so only then does it commit at the end.
                if (GenericDal == null)
                {
                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL( LoginDTO, false, false);
                    Flag = 1;                  
                }

                // With StockTag 1, quantities are treated as a change from OldQuantity rather than
                // as an absolute requirement. Any other value uses the plain branch further down.
                if (StockTag == 1)
                {
                    List<StockPositionDTO> StockPositionDTONow = new List<StockPositionDTO>();
                    for (int ii = 0; ii < StockPositionDTOs.Count; ii++)
                    {
                       
                        List<StockPositionDTO> TempStockPositionDTOs = StockPositionDAL.GetStockPosition(StockPositionDTOs[ii], LoginDTO, GenericDal);
                        // When exactly one position matches, its stored quantity is copied into
                        // StockPositionActualQuantity for the check below. When none match, the
                        // DTO is queued for creation. When more than one matches, neither happens.
                        if (TempStockPositionDTOs.Count == 1)
                        {
                            StockPositionDTOs[ii].StockPositionActualQuantity = TempStockPositionDTOs[0].StockPositionQuantity;
                        }
                        else if (TempStockPositionDTOs.Count == 0)
                        {
                            StockPositionDTONow.Add(StockPositionDTOs[ii]);
                        }
                    }

                    // The new records are created before any update runs, so that
                    // UpdateStockPosition finds a row for every DTO.
                    for (int ii = 0; ii < StockPositionDTONow.Count; ii++)
                    {
                        // SavePosition zeroes the quantity on this same DTO, which the update
                        // below reads, so the requested quantity is put back.
                        double TempQty = StockPositionDTONow[ii].StockPositionQuantity;
                        SavePosition(StockPositionDTONow[ii], LoginDTO);
                        StockPositionDTONow[ii].StockPositionQuantity = TempQty;
                    }

                    for (int ii = 0; ii < StockPositionDTOs.Count; ii++)
                    {
                        if (StockPositionDTOs[ii].StockPostType == 1)
                        {
                            // The stock on hand must cover the net reduction OldQuantity minus
                            // StockPositionQuantity. For example, actual 5, old 10 and new 3 gives
                            // 5 - 7 = -2, which throws.
                            if ((StockPositionDTOs[ii].StockPositionActualQuantity - (StockPositionDTOs[ii].OldQuantity - StockPositionDTOs[ii].StockPositionQuantity))<0)
                            {
                                throw new Exception(ExceptionMessages.UNIB0140);
                            }
                        }

                        // Rows of every StockPostType reach the update; only type 1 rows are
                        // checked first.
                        StockPositionDAL.UpdateStockPosition(StockPositionDTOs[ii], LoginDTO, GenericDal);
                    }

                }
                else
                {
                    for (int ii = 0; ii < StockPositionDTOs.Count; ii++)
                    {
                        List<StockPositionDTO> TempStockPositionDTOs = StockPositionDAL.GetStockPosition(StockPositionDTOs[ii], LoginDTO, GenericDal);
                        // With no match, the position is created, and the requested quantity is
                        // put back after SavePosition zeroes it. With one or more matches, the
                        // first match's quantity becomes the actual quantity.
                        if (TempStockPositionDTOs.Count == 0)
                        {
                            double TempQty=  StockPositionDTOs[ii].StockPositionQuantity ;
                            SavePosition(StockPositionDTOs[ii], LoginDTO);
                            StockPositionDTOs[ii].StockPositionQuantity = TempQty;
                        }
                        else
                        {
                            StockPositionDTOs[ii].StockPositionActualQuantity = TempStockPositionDTOs[0].StockPositionQuantity;
                        }
                    }

                    for (int ii = 0; ii < StockPositionDTOs.Count; ii++)
                    {
                        if (StockPositionDTOs[ii].StockPostType == 1)
                        {
                            // The whole requested quantity must be on hand. For example, actual 4
                            // and required 6 gives -2, which throws.
                            if (StockPositionDTOs[ii].StockPositionActualQuantity - StockPositionDTOs[ii].StockPositionQuantity < 0)
                            {
                                // The item and SKU are loaded only to put their code and names in
                                // the error message.
                                var Item = GenericDal.Get<Item>( StockPositionDTOs[ ii].ItemId ,LoginDTO);
                                var Sku = GenericDal.Get<SKU>(StockPositionDTOs[ii].SKUId, LoginDTO);

                                throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException("Stock Issue not possible for the  Item Code >>> " + Item.Code + ",   Item Name >>>  " + Item.Name + ", SKU Name >>>  " + Sku.Name   +    ",  Stock Qty  is >>>   " + StockPositionDTOs[ii].StockPositionActualQuantity.ToString() + ",   Required Qty is >>>" + StockPositionDTOs[ii].StockPositionQuantity.ToString());
                            }
                        }

                        // A failure on any row stops the loop, so the rows after it are not
                        // updated.
                        StockPositionDAL.UpdateStockPosition(StockPositionDTOs[ii], LoginDTO, GenericDal);
                    }

                }
              

                // After every row is updated without error, the commit happens only on a session
                // this method created.
                if (Flag == 1)
                {
                    GenericDal.Commit();
                   
                }

                return true;
            }
            catch (Exception ex)
            {
                // The rollback also applies to a session that the caller passed in.
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw ex;
            }
            finally
            {
                StockPositionDAL = null;
            }
        }

        /// <summary>
        /// Creates one new stock position record from the DTO, in a session of its own that it
        /// opens and commits itself, separate from any session used by StockPositionSave. The
        /// caller's DTO is changed: its quantity is set to zero.
        /// </summary>
        public bool SavePosition(StockPositionDTO StockPositionDTO, LoginDTO LoginDTO)
        {
            
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericDal = null;
            try
            {
                
                // A new record is always stored with its quantities zero. The receipt or issue is
                // applied afterwards by UpdateStockPosition, so it is not counted twice.
                StockPositionDTO.StockPositionQuantity = 0;
                IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL( LoginDTO, false, false);

                AutoNumberDTO AutoNumberDTO = new AutoNumberDTO();
                // The StartNumber of the returned AutoNumberDTO becomes the new record's Id.
                AutoNumberDTO = iGenericLazyLoadingFrameDAL.GetNumber(1, "STOCKPOSITION", LoginDTO);

                // The DTO is converted after its quantity is zeroed, so the stored record starts
                // at zero.
                var StockPosition = CommonDAL.GenericConversionDToToPoco<StockPosition>(StockPositionDTO);
                StockPosition.Id = AutoNumberDTO.StartNumber;
                // The rejected, rework and other quantities are also reset, so the record starts
                // with no stock in any category.
                StockPosition.RejectedQuantity = 0;
                StockPosition.ReworkQuantity = 0;
                StockPosition.OtherQuantity = 0;
                iGenericLazyLoadingFrameDAL.Save(StockPosition, LoginDTO);
                // The record is committed at once, in this session, before the caller goes on to
                // update it.
                iGenericLazyLoadingFrameDAL.Commit();
                


                return true;
            }
            catch (Exception ex)
            {
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw ex;
            }
            finally
            {
                CommonDAL = null;
                GenericDal = null;
            }
        }

        /// <summary>
        /// Returns the stock positions that match the criteria as a JSON array of StockPositionDTO.
        /// </summary>
        public string GetItemPositionForQuantity(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            IStockPositionDAL StockPositionDAL = new StockPositionDAL();
            try
            {
                string StockPositionDTOsJson = "";
                // The data layer filters by the criteria. An empty result serializes to an empty
                // JSON array.
                List<StockPositionDTO> StockPositionDTOs = StockPositionDAL.GetStockPositionQuantity(CriteriaDTO, LoginDTO);
                StockPositionDTOsJson = CommonDAL.SerializeJson<List<StockPositionDTO>>(StockPositionDTOs);

                return StockPositionDTOsJson;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonDAL = null;
                StockPositionDAL = null;
            }
        }

   
    }
}
