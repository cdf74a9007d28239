/*
 * Saves and deletes delivery records, each call using its own lazy-loading DAL unit of work.
 * SaveDelivery converts every DTO to a POCO and draws a block of numbers from the DELIVERY
 * sequence. It inserts rows without an Id under consecutive numbers, updates the rest, then
 * commits once. Delete loads one delivery and, by whether its type is by country or by port,
 * removes every delivery with the same from and to pair, itself included. In both methods any
 * exception rolls back the whole unit and is rethrown.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.Delivery;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;

namespace Evrenia.MMBLL.Delivery
{
    public class DeliveryBLL : IDeliveryBLL
    {
        #region SaveDelivery

        public bool SaveDelivery(List<DeliveryDTO> DeliveryDTOs, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL _GenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                _GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

             
                ICommonFunctionFrameDAL _CommonFunctionDAL = new CommonFunctionFrameDAL();


                // newi starts at 1 and grows by one per DTO with DeliveryId 0, and the final total
                // is the size requested from the sequence; e.g. three DTOs of which two are new
                // give newi 3.
                int newi = 1;
                for (int i = 0; i < DeliveryDTOs.Count; i++)
                {
                    if (DeliveryDTOs[i].DeliveryId == 0)
                    {
                        newi++;
                    }
                }


                List<TalraVia.Poco.Delivery> PocoList = new List<TalraVia.Poco.Delivery>();
                // Every DTO is converted, new or existing, so PocoList keeps the order and length
                // of DeliveryDTOs.
                for (int i = 0; i < DeliveryDTOs.Count; i++)
                {

                    TalraVia.Poco.Delivery Poco = new TalraVia.Poco.Delivery();


                    Poco = _CommonFunctionDAL.GenericConversionDToToPoco<TalraVia.Poco.Delivery>(DeliveryDTOs[i]);
                    PocoList.Add(Poco);


                }

                FrameworkDAL.DTO.AutoNumber.AutoNumberDTO AutoNumberObj = _GenericNhibernateLazyLoadingFrameDAL.GetNumber(newi, "DELIVERY", LoginDTO);





                // j counts only inserted rows, so new rows take StartNumber, StartNumber+1 and so
                // on in list order; e.g. StartNumber 700 with new rows at positions 0 and 2 gives
                // Ids 700 and 701.
                int j = 0;
                for (int i = 0; i < PocoList.Count; i++)
                {
                    // The choice reads the converted POCO's Id, not the DTO's DeliveryId; standard
                    // fields are assigned before the new Id is set and the row is saved.
                    if (PocoList[i].Id == 0)
                    {
                        PocoList[i] = _GenericNhibernateLazyLoadingFrameDAL.StandardFieldAssiging("DELIVERY", PocoList[i], LoginDTO, true);
                        PocoList[i].Id = AutoNumberObj.StartNumber + j;
                        _GenericNhibernateLazyLoadingFrameDAL.Save(PocoList[i], LoginDTO);
                        j++;

                    }
                    else
                    {
                        PocoList[i] = _GenericNhibernateLazyLoadingFrameDAL.StandardFieldAssiging("DELIVERY", PocoList[i], LoginDTO, true);
                        _GenericNhibernateLazyLoadingFrameDAL.SaveOrUpdateGeneric(PocoList[i], LoginDTO);
                    }

                }
                // One commit covers every insert and update, so a failure on any row rolls back
                // all of them.
                _GenericNhibernateLazyLoadingFrameDAL.Commit();





               
                return true;
               

            }
            catch (Exception ex)
            {
                if (_GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    _GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                _GenericNhibernateLazyLoadingFrameDAL = null;
               
            }


        }

        #endregion

        #region delete

        /// <summary>
        /// Returns true once the commit succeeds; if the type matches neither branch, nothing is
        /// deleted and true is still returned.
        /// </summary>
        public bool Delete(int DeliveryId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL _GenericNhibernateLazyLoadingFrameDAL = null;
           
            try
            {


                _GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                TalraVia.Poco.Delivery DeliveryPoco = _GenericNhibernateLazyLoadingFrameDAL.Get<TalraVia.Poco.Delivery>(DeliveryId, LoginDTO);
                if (DeliveryPoco.Type == (byte)Evrenia.FrameworkDAL.Enumeration.DeliveryType.ByCountry)
                {
                    // Fetches every delivery with the same FromCountry and deletes those whose
                    // ToCountry also matches, which includes DeliveryPoco itself.
                    var ListDeliveryPoco = _GenericNhibernateLazyLoadingFrameDAL.GetCondition<TalraVia.Poco.Delivery>("FromCountry.Id", DeliveryPoco.FromCountry.Id, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO);
                    if (ListDeliveryPoco.Count != 0)
                    {
                        for (int j = 0; j < ListDeliveryPoco.Count; j++)
                        {
                            if (ListDeliveryPoco[j].ToCountry.Id == DeliveryPoco.ToCountry.Id)
                            {
                                _GenericNhibernateLazyLoadingFrameDAL.Delete<TalraVia.Poco.Delivery>(ListDeliveryPoco[j].Id, LoginDTO);

                            }



                        }
                    }


                }

                // Checked separately from the country case, with FromPort and ToPort used the same
                // way.
                if (DeliveryPoco.Type == (byte)Evrenia.FrameworkDAL.Enumeration.DeliveryType.ByPort)
                {
                    var ListDeliveryPoco = _GenericNhibernateLazyLoadingFrameDAL.GetCondition<TalraVia.Poco.Delivery>("FromPort.Id", DeliveryPoco.FromPort.Id, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO);
                    if (ListDeliveryPoco.Count != 0)
                    {
                        for (int j = 0; j < ListDeliveryPoco.Count; j++)
                        {
                            if (ListDeliveryPoco[j].ToPort.Id == DeliveryPoco.ToPort.Id)
                            {
                                _GenericNhibernateLazyLoadingFrameDAL.Delete<TalraVia.Poco.Delivery>(ListDeliveryPoco[j].Id, LoginDTO);

                            }



                        }
                    }

                }
                // Every deletion made for the matching pair is committed in this single call.
                _GenericNhibernateLazyLoadingFrameDAL.Commit();

                return true;
            }
            catch (Exception ex)
            {
                if (_GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    _GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }

            finally
            {
                _GenericNhibernateLazyLoadingFrameDAL = null;

            }

        }
        #endregion
    }
}
