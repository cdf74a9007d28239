/*
 * Business operations for Collection records: a JSON pick list, a save with a financial-period
 * check and numbering, a load by id, a delete with an event log, and a detail report. Save, get
 * and delete work through a lazy-loading NHibernate DAL that holds a transaction. Each commits on
 * success and rolls back on failure. SaveCollection can run inside a caller's DAL passed as
 * SameTransaction, and it still commits or rolls back that shared object itself. Results are
 * returned as JSON strings produced by CommonFunction, except delete, which returns a bool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using TalraVia.Poco;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using TalraVia.DTO.Collection;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.CustomCode.Collection;
using Evrenia.DevadminDAL.Poco;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.Constant;

namespace Evrenia.MMBLL.Collection
{
    using Collection = TalraVia.Poco.Collection;

    /// <summary>
    /// This class implements ICollectionBLL Interface's  methods. 
    /// </summary>
    public class CollectionBLL : ICollectionBLL
    {
        /// <summary>
        /// SaveEventMessageType tags the save event log, the post-commit event trigger and EvMode.
        /// DeleteEventMessageType tags only the delete event log.
        /// </summary>
        private const int SaveEventMessageType = -1399999615;
        private const int DeleteEventMessageType = -1399999614;

        /// <summary>
        /// This method is used to get  Selectlist of Collection from TCollection by using Criteria
        /// </summary>
        /// <param name="CriteriaDTO">it takes Criteria JSON string as input parameter  </param>
        /// <param name="LoginDTO">it's a Login Paramete </param>
        /// <returns>Returns List Of Collection</returns>
        public string GetSelectListCollection(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericDal = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IEnumerable<CollectionPicklistDTO> ColletionList = null;
            try
            {
                List<Collection> ListColletion = new List<Collection>();
                // Loads only the Id and Number fields of collections matching the criteria, with
                // -1 for both row bounds. The result is then converted to pick-list DTOs and
                // serialized.
                ListColletion = GenericDal.GetGenericCriteriaLoadFields<TalraVia.Poco.Collection>("Id,Number", -1, -1, LoginDTO, CriteriaDTO, null);
                ColletionList = CommonFunction.GenericConversionPocoListToPicklist<CollectionPicklistDTO>(ListColletion);
                return CommonFunction.SerializeJson<IEnumerable<CollectionPicklistDTO>>(ColletionList);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericDal = null;
                CommonFunction = null;
                ColletionList = null;
            }
        }
        /// <summary>
        /// This method is used to save or update the values in the Collection table and returns Collection Number
        /// </summary>
        /// <param name="CollectionDTO">it Take a CollectionDTO Object as inparamete</param>
        /// <param name="LoginDTO">it's a Login Paramete</param>
        /// <param name="SameTransaction">it is Collection Handle Parameters</param>
        /// <returns>Return Collection Number</returns>
        public string SaveCollection(CollectionDTO CollectionDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null)
        {
            IGenericLazyLoadingFrameDAL GenericLzayLoadingDAL = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IVnoGenerationDLL VnoGeneration = new VnoGenerationDLL();
            IFillFrameDLLEventLogDTO Filldata = new FillFrameDLLEventLogDTO();
            try
            {
                int VoucherCount = 1;
                int EvMode = 0;
                GenericLzayLoadingDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                if (SameTransaction == null)
                {
                    GenericLzayLoadingDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                }
                else
                {
                    // With a supplied DAL the whole save, including voucher posting and the Commit
                    // below, runs inside the caller's transaction.
                    GenericLzayLoadingDAL = SameTransaction;
                }
                Collection Collection = CommonFunction.GenericConversionDToToPoco<Collection>(CollectionDTO);
                CollectionDetail CollectionDetail = new CollectionDetail();
                // Looks up the period named by CollectionDTO.PeriodId. If none is found, both
                // bounds stay at the moment they were captured, so the check below passes only for
                // a date between those two timestamps.
                IList<Evrenia.AdminDAL.Poco.Period> percollec = GenericLzayLoadingDAL.GetCondition<Evrenia.AdminDAL.Poco.Period>("Id", CollectionDTO.PeriodId, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO, 0, 0, null);
                DateTime fromrec = DateTime.Now;
                DateTime torec = DateTime.Now;
                if (percollec.Count > 0)
                {
                    fromrec = percollec[0].FromDate;
                    torec = percollec[0].ToDate;
                }
                // Both ends of the period are inclusive. A date outside the range throws
                // MethodNotAllowedException before any number is reserved or any row is written.
                if (CollectionDTO.CollectionDate >= fromrec && CollectionDTO.CollectionDate <= torec)
                { }
                else
                {
                    throw (new MethodNotAllowedException("Collection Date is Not in Financial Range"));

                }


                // Zero means a new collection and non-zero an edit. This captured value picks the
                // insert or update branch below, even after Collection.Id has been assigned.
                int Id = Collection.Id;
                List<CollectionDetailDTO> colldets = new List<CollectionDetailDTO>();
                // VoucherCount starts at 1 for the header and gains one per detail whose
                // CollectionDetailId is 0. For example, three details of which two are new request
                // three numbers.
                if (CollectionDTO.CollectionDetailArray.Count > 0)
                {
                    for (int i = 0; i < CollectionDTO.CollectionDetailArray.Count; i++)
                    {
                        if (CollectionDTO.CollectionDetailArray[i].CollectionDetailId == 0)
                        {
                            VoucherCount = VoucherCount + 1;
                        }
                        else
                        {
                            colldets.Add(CollectionDTO.CollectionDetailArray[i]);
                        }
                    }
                }


                int tot = 0;
                // Reserves VoucherCount consecutive numbers from the COLLECTION sequence, starting
                // at AutoNumber.StartNumber, for both new collections and edits.
                AutoNumberDTO AutoNumber = GenericLzayLoadingDAL.GetNumber(VoucherCount, "COLLECTION", LoginDTO);
                if (Id == 0)
                {
                    // A new header takes StartNumber, and tot becomes 1 so its new details start
                    // one above it. For example, StartNumber 500 with two new details gives header
                    // 500 and details 501 and 502. On an edit tot stays 0, so the first new detail
                    // takes StartNumber itself.
                    Collection.Id = AutoNumber.StartNumber;
                    tot = 1;


                }

                // Fills the standard fields for the COLLECTION entity. The returned object
                // replaces Collection, so every later step works on it.
                Collection = GenericLzayLoadingDAL.StandardFieldAssiging<Collection>("COLLECTION", Collection, LoginDTO, true);

                if (Collection.CollectionDetailArray.Count > 0)
                {
                    for (int j = 0; j < Collection.CollectionDetailArray.Count; j++)
                    {
                        // Each detail gets a back-reference to the header, and SlNo is rewritten
                        // as 1..n in array order on every save. Convert.ToInt16 throws
                        // OverflowException past 32767 details.
                        Collection.CollectionDetailArray[j].Collection = Collection;
                        Collection.CollectionDetailArray[j].SlNo = Convert.ToInt16(j + 1);

                        if (Collection.CollectionDetailArray[j].Id == 0)
                        {

                            Collection.CollectionDetailArray[j].Id = AutoNumber.StartNumber + tot;
                            tot++;

                        }
                    }
                }




                if (Id == 0)
                {

                    // For a new collection, looks up its business transaction type. Only when that
                    // type is found and its NOGenerationType is 0 is Number generated by
                    // GetNextVno, using the same DAL so the numbering joins this transaction.
                    // Otherwise the Number carried over from the DTO is kept.
                    IList<Evrenia.AdminDAL.Poco.BIZTransactionType> Biz = GenericLzayLoadingDAL.GetCondition<Evrenia.AdminDAL.Poco.BIZTransactionType>("Id", Collection.BizTransactionType.Id, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO, 0, 0, null);
                    if (Biz.Count > 0)
                    {
                        if (Biz[0].NOGenerationType == 0)
                        {
                            Collection.Number = VnoGeneration.GetNextVno(Collection.BizTransactionType.Id, Collection.Date, LoginDTO, GenericLzayLoadingDAL);
                        }
                    }
                    // The log text carries the number and total credit, and Collection.Id is
                    // passed as the record id. The Save call below receives this log entry.
                    EventLogDTO EventLogDTO = Filldata.FillEventLog("Save Collection with Number>>" + Collection.Number + " - Collection Amount >> " + Collection.TotalCreditCollection.ToString(), "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, SaveEventMessageType, -1, -1, Collection.Id, -1, LoginDTO.WorkOUId, LoginDTO);
                    GenericLzayLoadingDAL.Save<Collection>(Collection, LoginDTO, EventLogDTO);
                    EvMode = SaveEventMessageType;
                }
                else

                {
                    string Query = "";
                    // An edit first deletes every stored detail row of this collection.
                    // SaveOrUpdateGeneric then writes the current details, so lines dropped by the
                    // caller do not survive.
                    Query = "DELETE FROM TCOLLECTIONDETAIL WHERE COLLECTIONID =" + Collection.Id + " ";
                    GenericLzayLoadingDAL.ExceuteUpdateQuery(Query, LoginDTO, null);



                    int Status = 0;
                    // The status passed to SaveVoucher is 1 only when the collection's Status is
                    // 1, and 0 otherwise.
                    if (Collection.Status == 1)
                    {
                        Status = 1;
                    }

                    // Reserves VoucherCount numbers from the VOUCHER sequence inside the same
                    // transaction.
                    AutoNumber = GenericLzayLoadingDAL.GetNumber(VoucherCount, "VOUCHER", LoginDTO);
                    Evrenia.AccountsBLL.Voucher.IVoucherBLL VoucherBLL = new Evrenia.AccountsBLL.Voucher.VoucherBLL();
                    Evrenia.AccountsDAL.Poco.Voucher Voucher = new Evrenia.AccountsDAL.Poco.Voucher();
                    if (CollectionDTO.CollectionDetailArray.Count > 0)
                    {
                        int VoucherLine = CollectionDTO.CollectionDetailArray.Count;
                        int VoucherLines = CollectionDTO.CollectionDetailArray.Count;
                        // Each detail carrying a VoucherDTO is saved through VoucherBLL on the
                        // same DAL, passing the detail count and index j. The returned Id is
                        // stored on the poco detail at the same index. For this reason the DTO and
                        // poco detail arrays must share length and order.
                        for (int j = 0; j < CollectionDTO.CollectionDetailArray.Count; j++)
                        {
                            if (CollectionDTO.CollectionDetailArray[j].VoucherDTO != null)
                            {
                                Evrenia.FrameworkDAL.DTO.SucessORErrorDTO.SuccessDTO sucss = new Evrenia.FrameworkDAL.DTO.SucessORErrorDTO.SuccessDTO();
                                sucss = VoucherBLL.SaveVoucher(CollectionDTO.CollectionDetailArray[j].VoucherDTO, LoginDTO, GenericLzayLoadingDAL, false, true, VoucherLine, j, Status, 0);
                                int vid = sucss.Id;
                                Collection.CollectionDetailArray[j].AccountVoucherId = vid;


                            }
                        }
                    }
                    // Persists the header and its details after the voucher ids have been linked.
                    GenericLzayLoadingDAL.SaveOrUpdateGeneric(Collection, LoginDTO, null);

                }
                // A single commit covers both branches. The event trigger fires only after the
                // commit succeeds and receives the DTO, not the saved object. It always uses
                // SaveEventMessageType, even for edits.
                GenericLzayLoadingDAL.Commit();
                CommonFunction.PostEventTrigger(CollectionDTO, SaveEventMessageType, LoginDTO, -1, -1, -1);

                return Collection.Number;
            }
            catch (Exception ex)
            {
                // Rolls back only if the DAL was reached. When SameTransaction was supplied, this
                // rolls back the caller's transaction as well.
                if (GenericLzayLoadingDAL != null)
                {
                    GenericLzayLoadingDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLzayLoadingDAL = null;
                CommonFunction = null;
                VnoGeneration = null;
                Filldata = null;
            }
        }

        /// <summary>
        /// This method is used to get  Collection  details by using Collection id
        /// </summary>
        /// <param name="CollectionId">it takes Collection Id as input parameter</param>
        /// <param name="LoginDTO">it's a Login Parameter</param>
        /// <returns>Returns Collection object add based on Collection Id</returns>
        public string GetCollection(int CollectionId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLzayLoadingDAL = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                GenericLzayLoadingDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Loads the collection by id inside a transaction. Conversion and serialization
                // run before Commit, while the DAL is still open.
                Collection Collection = GenericLzayLoadingDAL.Get<Collection>(CollectionId, LoginDTO, null);
                CollectionDTO CollectionDTO = new CollectionDTO();
                CollectionDTO = CommonFunction.GenericConversionPocoToDTo<CollectionDTO>(Collection);
                string JsonList = CommonFunction.SerializeJson<CollectionDTO>(CollectionDTO);
                GenericLzayLoadingDAL.Commit();
                return JsonList;
            }
            catch (Exception ex)
            {
                if (GenericLzayLoadingDAL != null)
                {
                    GenericLzayLoadingDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLzayLoadingDAL = null;
                CommonFunction = null;
            }
        }

        /// <summary>
        /// This method is used to Delete a row  in the Collection Table based on CollectionId
        /// </summary>
        /// <param name="CollectionId">it takes Collection Id</param>
        /// <param name="LoginDTO">it's a Login Parameter</param>
        /// <returns>Returns true >>if Deleted or false>>not Deleted</returns>
        public Boolean DeleteCollection(int CollectionId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLzayLoadingDAL = null;
            IFillFrameDLLEventLogDTO Filldata = new FillFrameDLLEventLogDTO();
            try
            {
                GenericLzayLoadingDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Unlike the save log, this passes -1 where save passes LoginDTO.WorkOUId. The log
                // entry is handed to Delete so both are written in one transaction.
                EventLogDTO EventLogDTO = Filldata.FillEventLog("Delete Collection With Id >>" + CollectionId.ToString(), "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, DeleteEventMessageType, -1, -1, CollectionId, -1, -1, LoginDTO);
                GenericLzayLoadingDAL.Delete<Collection>(CollectionId, LoginDTO, EventLogDTO);
                GenericLzayLoadingDAL.Commit();
                // Success returns true. Any failure is rethrown after rollback rather than
                // returned as false.
                return true;
            }
            catch (Exception ex)
            {
                if (GenericLzayLoadingDAL != null)
                {
                    GenericLzayLoadingDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLzayLoadingDAL = null;
                Filldata = null;
            }
        }

        /// <summary>
        /// This method is used to get CollectionDetailReport
        /// </summary>
        /// <param name="FirstNumber">it takes the first row number as input parameter</param>
        /// <param name="MaxResult">it takes the maximum number of rows</param>
        /// <returns>Returns List Of CollectionReport</returns>
        public string GetCollectionDetailReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICollectionDAL CollectionDAL = new CollectionDAL();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                // FirstNumber and MaxResult are passed straight to CollectionDAL for paging. No
                // transaction is opened here, and the list is serialized as returned.
                List<CollectionDetailReportDTO> ListCollectionReport = CollectionDAL.GetCollectionDetailReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                string Json = "";
                Json = CommonFunction.SerializeJson<List<CollectionDetailReportDTO>>(ListCollectionReport);
                return Json;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CollectionDAL = null;
                CommonFunction = null;
            }
        }
    }
}
