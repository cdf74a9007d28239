/*
 * Saves, reads, deletes and lists stock reservation records, and runs the database procedures that
 * reserve stock for a document or release it. Every public method opens its own NHibernate-backed
 * session from the LoginDTO. It commits that session on success, rolls it back on failure, and
 * rethrows the exception. Saving is a two-step path: CheckStockReservation first matches each
 * incoming DTO to any existing TRESERVATION row and copies its Id and Version, then
 * SaveStockReservation inserts the rows with Id 0 and updates the rest. The select-list methods
 * build SQL text, narrow it with the caller's criteria and then the user-level criteria, page it,
 * and return JSON. GetStockReservationTypeBased returns the pending allocation lines of one
 * document header, each with the reservation rows that belong to it.
 */
using Evrenia.MMBLL.StockReservation;
using System;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.StockReservation;
using System.Collections.Generic;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;

using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.AdminDAL.Poco;
using Evrenia.AdminDAL.CustomeCode.BizTransactionType;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace Evrenia.MMBLL.StockReservation
{
    /// <summary>
    /// Holds no fields, so every call builds its own DAL objects and sessions, and calls share no
    /// state.
    /// </summary>
    public class StockReservationBLL : IStockReservationBLL
    {
        /// <summary>
        /// Save Method.
        /// </summary>
        /// <param name="LoginDTO">Holds Login Details</param>
        /// <param name="StockReservationDTOs">DTOs having Table Columns</param>
        /// <returns>string</returns>
        public string SaveStockReservation(List<StockReservationDTO> StockReservationDTOs, LoginDTO LoginDTO)
        {
            // commonFunctionDAL is created but not used in this method; the finally block only
            // clears it.
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL genericDAL = null;
            IVnoGenerationDLL VnoGeneration = new VnoGenerationDLL();
            IBizTransactionTypeDAL bizTransTypeDAL = new BizTransactionTypeDAL();
            IList<Period> PeriodList = null;
            BIZTransactionTypeDTO bizTransactionTypeTypesDTO = null;
            StockReservationDTO StockReservationDTO = new StockReservationDTO();

            // VNo stays empty until the first new row needs a number, and that one generated
            // number is then reused for every new row in the batch.
            string VNo = "";
            try
            {
                // Runs in its own session, which it commits before this method opens its session.
                // It returns the same list with StockReservationId and StockReservationVersion
                // filled from any matching stored row, or reset to 0 when none matches. It throws
                // for duplicates or for an unsupported StoreId and reserved-from-type pair, and in
                // that case nothing here is saved.
                StockReservationDTOs = CheckStockReservation(StockReservationDTOs, LoginDTO);
                genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // An empty list skips the loop, commits nothing new, and still returns the message
                // built from the fresh DTO created above.
                for (int i=0;i< StockReservationDTOs.Count;i++) {
                    StockReservationDTO = new StockReservationDTO();
                    // The new instance on the previous line is replaced at once by the list
                    // element. Changes such as the assigned number are therefore made on the
                    // caller's object in the list.
                    StockReservationDTO = StockReservationDTOs[i];
                // The period check and the transaction-type lookup run only for the first DTO.
                // Later rows are assumed to share its PeriodId, reservation date range and
                // BIZTransactionTypeId, and are not checked on their own.
                if (i == 0)
                {
                    // Looks up the Period by Id. Only the first returned row is used, so if the
                    // lookup yields no rows the indexing below fails and the catch block rolls
                    // back.
                    PeriodList = genericDAL.GetCondition<Period>("Id", StockReservationDTO.PeriodId, OperationType.Equal, LoginDTO, 0, 0);
                    // Both bounds are inclusive: a reservation date equal to FromDate or to ToDate
                    // passes. Any date outside them aborts the whole batch before anything is
                    // written.
                    if (StockReservationDTO.StockReservationReservationDate >= PeriodList[0].FromDate && StockReservationDTO.StockReservationReservationDate <= PeriodList[0].ToDate) { }
                    else
                    { throw new MethodNotAllowedException("StockReservation Date is Not in financial Range"); }
                    // The transaction-type settings fetched here decide below whether this code
                    // numbers new rows itself.
                    bizTransactionTypeTypesDTO = bizTransTypeDAL.GetBIZTransactionTypeDTONew(StockReservationDTO.BIZTransactionTypeId, LoginDTO);
                }
                   
                    // An Id of 0 after CheckStockReservation means no stored row matched the DTO's
                    // keys, so the row is inserted; a non-zero Id carries the matched row's
                    // Version into the update.
                    if (StockReservationDTO.StockReservationId == 0)
                    {
                        // Only a NOGenerationType of 0 makes this method assign the reservation
                        // number. With any other value the DTO keeps whatever
                        // StockReservationReservationNumber the caller supplied.
                        if (bizTransactionTypeTypesDTO.BIZTransactionTypeNOGenerationType == 0)
                        {
                            if (VNo == "")
                            {
                                // Uses the same genericDAL, so the number is drawn inside this
                                // save's session and is rolled back together with it if a later
                                // row fails.
                                VNo = VnoGeneration.GetNextVnoWithSameSession(StockReservationDTO.BIZTransactionTypeId, StockReservationDTO.StockReservationReservationDate, LoginDTO, genericDAL);
                            }
                            
                            // Every new row in the batch gets the same number. For example, three
                            // new rows all receive the value generated for the first one.
                            StockReservationDTO.StockReservationReservationNumber = VNo;
                        }

                        genericDAL.Save<StockReservationDTO>(StockReservationDTO, LoginDTO);
                    }
                    else
                    {
                        // Existing rows keep their stored number, because the numbering branch
                        // above runs only for inserts.
                        genericDAL.SaveOrUpdate<StockReservationDTO>(StockReservationDTO, LoginDTO);
                    }
                }
                // One commit covers every row, so the batch is saved or rolled back as a whole.
                genericDAL.Commit();
                // Reports the number of the last DTO in the list. For a batch of only updated
                // rows, that is the number the last DTO already carried.
                return "Record saved with Number :" + StockReservationDTO.StockReservationReservationNumber;
            }
            catch (Exception ex)
            {
                // genericDAL is still null if CheckStockReservation threw, because that happens
                // before this session is created, so there is nothing to roll back here.
                if (genericDAL != null)
                {
                    genericDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
                genericDAL = null;
                VnoGeneration = null;
                bizTransTypeDAL = null;
                PeriodList = null;
                bizTransactionTypeTypesDTO = null;
                VNo = null;
            }

        }


        /// <summary>
        /// Get Method.
        /// </summary>
        /// <param name="StockReservationId">Record Id.</param>
        /// <param name="LoginDTO">Holds Login Details</param>
        /// <returns>string</returns>
        public string GetStockReservation(int StockReservationId, LoginDTO LoginDTO)
        {
            // Loads one reservation by primary key, converts the POCO to StockReservationDTO, and
            // returns it as JSON.
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL genericDAL = null;
            StockReservationDTO StockReservationDTO = new StockReservationDTO();
            string JsonData = "";
            try
            {
                genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // The POCO type is written out in full with its namespace, beside this namespace's
                // StockReservation folder.
                TalraVia.Poco.StockReservation StockReservationPOCO = genericDAL.Get<TalraVia.Poco.StockReservation>(StockReservationId, LoginDTO);

                //Convert POCO to DTO
                StockReservationDTO = commonFunctionDAL.GenericConversionPocoToDTo<StockReservationDTO>(StockReservationPOCO);
                // The Commit that follows a pure read only closes the session's transaction;
                // nothing was written.
                JsonData = commonFunctionDAL.SerializeJosn(StockReservationDTO);
                genericDAL.Commit();
                return JsonData;
            }
            catch (Exception ex)
            {
                if (genericDAL != null)
                {
                    genericDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
                genericDAL = null;
                StockReservationDTO = null;
                JsonData = null;

            }

        }


        /// <summary>
        /// Delete Method.
        /// </summary>
        /// <param name="LoginDTO">Holds Login Details</param>
        /// <param name="StockReservationId">Holds Record Id.</param>
        /// <returns>string</returns>
        public string DeleteStockReservation(int StockReservationId, LoginDTO LoginDTO)
        {
            // Deletes one reservation by Id within its own session and returns a fixed
            // confirmation text.
            IGenericLazyLoadingFrameDAL genericDAL = null;

            try
            {
                genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // Deletion goes through the DTO type with only the Id. Any rule about related rows
                // is left to the DAL and the database.
                genericDAL.Delete<StockReservationDTO>(StockReservationId, LoginDTO);
                genericDAL.Commit();
                return "Record Deleted..";
            }
            catch (Exception ex)
            {
                if (genericDAL != null)
                {
                    genericDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                genericDAL = null;


            }

        }

        /// <summary>
        /// Fills in StockReservationId and StockReservationVersion on each DTO by searching
        /// TRESERVATION for a stored row with the same key. This lets the caller choose insert or
        /// update. It uses its own session and commits it before returning.
        /// </summary>
        private List<StockReservationDTO> CheckStockReservation(List<StockReservationDTO> StockReservationDTOs, LoginDTO LoginDTO) {
            IGenericLazyLoadingFrameDAL genericDAL = null;
            IList<StockReservationIdAssignDTO> res = null;
            string Hsql = "";

           
            try
            {
                
                genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // Each DTO must be one of two shapes. A store reservation has a real StoreId
                // (anything but -1) and reserved-from-type 0. A document reservation has StoreId
                // -1 and reserved-from-type 1. Any other mix throws and stops the whole check.
                for (int i = 0; i < StockReservationDTOs.Count; i++) {

                    if (StockReservationDTOs[i].StoreId != -1 && StockReservationDTOs[i].StockReservationReservationFromType == 0)
                    {
                        // A store reservation is identified only by its "for" side: the allotted
                        // allocation, object header and object that the stock is reserved for.
                        Hsql = "select RESERVATIONID as Id, Version as Version from TRESERVATION where RESERVEDFROMTYPE=0 and FORALLOTEDALLOCATIONID=:forallotedallocationid and FOROBJECTHEADERID=:forobjectheaderid and FOROBJECTID=:forobjectid\r\n";
                        // Values are placed into the SQL text by plain string replacement. No
                        // placeholder here is a substring of another, so the order of the Replace
                        // calls does not matter; a new placeholder must keep that true.
                        Hsql = Hsql.Replace(":forallotedallocationid", StockReservationDTOs[i].ForAllotedAllocationId.ToString());
                        Hsql = Hsql.Replace(":forobjectheaderid", StockReservationDTOs[i].ForobjectHeaderId.ToString());
                        Hsql = Hsql.Replace(":forobjectid", StockReservationDTOs[i].ForobjectId.ToString());
                        // Id and Version are read through StockReservationIdAssignDTO, whose
                        // property names match the column aliases in the query.
                        res = genericDAL.ExceuteSelectQuery<StockReservationIdAssignDTO>(Hsql, LoginDTO);
                        // More than one stored row for the same key is treated as an error rather
                        // than guessed at, which aborts the save before any write.
                        if (res.Count > 1)
                        {
                            throw new MethodNotAllowedException("Not possible multiple entries found..");
                        }
                        if (res.Count == 1)
                        {
                           
                            // Copying the stored Version lets the later SaveOrUpdate pass the
                            // versioned update instead of clashing with the stored row.
                            StockReservationDTOs[i].StockReservationId = res[0].Id;
                            // Convert.ToInt16 throws an OverflowException for a stored version
                            // above 32767, and that ends the check through the catch block.
                            StockReservationDTOs[i].StockReservationVersion = Convert.ToInt16(res[0].Version);
                        }
                        else {
                            // Resets the fields to 0 even if the caller sent other values, so an
                            // unmatched DTO is always inserted by SaveStockReservation.
                            StockReservationDTOs[i].StockReservationId = 0;
                            StockReservationDTOs[i].StockReservationVersion = 0;
                        }
                    }
                    else if (StockReservationDTOs[i].StoreId == -1 && StockReservationDTOs[i].StockReservationReservationFromType == 1)
                    {
                        // A document reservation must match on both sides: the "for" allocation,
                        // header and object, and also the "from" allocation, header and object it
                        // draws from.
                        Hsql = "select RESERVATIONID as Id, Version as Version from TRESERVATION where RESERVEDFROMTYPE=1 and FORALLOTEDALLOCATIONID=:forallotedallocationid and FOROBJECTHEADERID=:forobjectheaderid and FOROBJECTID=:forobjectid and FROMALLOTEDALLOCATIONID=:fromallotedallocationid and FROMOBJECTHEADERID=:fromobjectheaderid and FROMOBJECTID=:fromobjectid\r\n";
                        Hsql = Hsql.Replace(":forallotedallocationid", StockReservationDTOs[i].ForAllotedAllocationId.ToString());
                        Hsql = Hsql.Replace(":forobjectheaderid", StockReservationDTOs[i].ForobjectHeaderId.ToString());
                        Hsql = Hsql.Replace(":forobjectid", StockReservationDTOs[i].ForobjectId.ToString());
                        Hsql = Hsql.Replace(":fromallotedallocationid", StockReservationDTOs[i].FromAllotedAllocationId.ToString());
                        Hsql = Hsql.Replace(":fromobjectheaderid", StockReservationDTOs[i].FromObjectHeaderId.ToString());
                        Hsql = Hsql.Replace(":fromobjectid", StockReservationDTOs[i].FromObjectId.ToString());
                        // Uses the same duplicate and match rules as the store branch above.
                        res = genericDAL.ExceuteSelectQuery<StockReservationIdAssignDTO>(Hsql, LoginDTO);
                        if (res.Count > 1)
                        {
                            throw new MethodNotAllowedException("Not possible multiple entries found..");
                        }
                        if (res.Count == 1)
                        {
                            StockReservationDTOs[i].StockReservationId = res[0].Id;
                            StockReservationDTOs[i].StockReservationVersion = Convert.ToInt16(res[0].Version);
                        }
                        else
                        {
                            StockReservationDTOs[i].StockReservationId = 0;
                            StockReservationDTOs[i].StockReservationVersion = 0;
                        }
                    }
                    else {
                        // Covers the mixed cases, for example StoreId -1 with type 0, or a real
                        // StoreId with type 1.
                        throw new MethodNotAllowedException("This type is not supported..");
                    }
                    
                }

                // Only SELECTs ran in this session, so the commit writes nothing; the changes live
                // in the caller's DTOs.
                genericDAL.Commit();
                // The return value is taken before the finally block runs, so clearing the
                // parameter there does not affect what the caller receives.
                return StockReservationDTOs;
            }
            catch (Exception ex)
            {
                if (genericDAL != null)
                {
                    genericDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
               
                genericDAL = null;
                StockReservationDTOs = null;


            }





        }


        /// <summary>
        /// Lists the documents that have pending allocation quantity and whose transaction class
        /// has reservation nature 1, as picked by the query's filter. The list is paged by
        /// FirstNumber and MaxResult and returned as JSON.
        /// </summary>
        public string GetSelectListReservationFor(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL genericDAL = null;
            string JsonData = "";
            string Hsql = "";
            IList<StockReservationSelectDTO> StockReservationDTO = null;
            try
            {
                genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Type 0 gives one row per document. Type 1 adds item, SKU and allocation columns,
                // so it gives one row per pending allocation line.
                if (Type == 0)
                {
                    // The item, SKU and allocation columns are commented out inside the SQL, so
                    // the DISTINCT collapses the lines of a document into one row. An empty
                    // REFERENCENUMBER is shown as NONE, and only allocations with a non-zero
                    // PENDINGQUANTITY appear.
                    Hsql = "SELECT  \r\n            vv.DOCUMENTNUMBER as DocumentNumber,\r\n            vv.DOCUMENTDATE as DocumentDate,\r\n            vv.REFERENCENUMBER as ReferenceNumber,\r\n            vv.REFERENCEDATE as ReferenceDate,\r\n            --vv.ITEMID as ItemId,\r\n            --vv.ITEMCODE as ItemCode,\r\n            --vv.ITEMNAME as ItemName,\r\n            --vv.SKUID as SkuId,\r\n            --vv.SKUCODE as SkuCode,\r\n            --vv.SKUNAME as SkuName,\r\n            vv.OBJECTHEADERTYPEID as ObjectHeaderTypeId,\r\n            vv.OBJECTHEADERID as ObjectHeaderId,\r\n            --vv.ALLOTEDALLOCATIONID as AllotedAllocationId,\r\n            vv.BIZTRANSACTIONTYPEID as BiztransactionTypeId,\r\n            vv.BIZTRANSACTIONTYPECODE as BiztransactionTypeCode,\r\n            vv.BIZTRANSACTIONTYPENAME as BiztransactionTypeName\r\n            FROM   (SELECT DISTINCT a.DOCUMENTNUMBER,\r\n                                    a.DOCUMENTDATE,\r\n                                     CASE WHEN a.REFERENCENUMBER='' THEN 'NONE' ELSE a.REFERENCENUMBER END as REFERENCENUMBER,\r\n                                    a.REFERENCEDATE,\r\n            --                        item.ITEMID,\r\n            --                        item.ITEMCODE,\r\n            --                        item.ITEMNAME,\r\n            --                        sku.SKUID,\r\n            --                        sku.SKUCODE,\r\n            --                        sku.SKUNAME,\r\n                                    a.OBJECTHEADERTYPEID,\r\n                                    a.OBJECTHEADERID,\r\n           --                        a.ALLOTEDALLOCATIONID,\r\n                                    b.BIZTRANSACTIONTYPEID,\r\n                                    b.BIZTRANSACTIONTYPECODE,\r\n                                    b.BIZTRANSACTIONTYPENAME\r\n\r\n                    FROM   TPENDINGALLOCATION a,\r\n                           MBIZTRANSACTIONTYPE b,\r\n                           MBIZTRANSACTIONCLASS c,\r\n                           MITEM item,\r\n                           MSKU sku\r\n                    WHERE  a.BIZTRANSACTIONTYPEID = b.BIZTRANSACTIONTYPEID\r\n                           AND b.BIZTRANSACTIONCLASSID = c.BIZTRANSACTIONCLASSID\r\n                           AND c.RESERVATIONNATURE = 1 --Only Demand Nature\r\n                           AND a.ITEMID = item.ITEMID\r\n                           AND a.SKUID = sku.SKUID\r\n                           AND a.PENDINGQUANTITY <> 0)vv\r\n";
                }
                else if (Type == 1)
                {
                    // Same join and filter as Type 0, with the item, SKU and ALLOTEDALLOCATIONID
                    // columns active, so the DISTINCT keeps one row per allocation.
                    Hsql = "SELECT   \r\n           vv.DOCUMENTNUMBER as DocumentNumber, \r\n           vv.DOCUMENTDATE as DocumentDate, \r\n           vv.REFERENCENUMBER as ReferenceNumber, \r\n           vv.REFERENCEDATE as ReferenceDate, \r\n            vv.ITEMID as ItemId, \r\n            vv.ITEMCODE as ItemCode, \r\n            vv.ITEMNAME as ItemName, \r\n            vv.SKUID as SkuId, \r\n            vv.SKUCODE as SkuCode, \r\n            vv.SKUNAME as SkuName, \r\n           vv.OBJECTHEADERTYPEID as ObjectHeaderTypeId, \r\n           vv.OBJECTHEADERID as ObjectHeaderId, \r\n            vv.ALLOTEDALLOCATIONID as AllotedAllocationId, \r\n           vv.BIZTRANSACTIONTYPEID as BiztransactionTypeId, \r\n           vv.BIZTRANSACTIONTYPECODE as BiztransactionTypeCode, \r\n           vv.BIZTRANSACTIONTYPENAME as BiztransactionTypeName \r\n           FROM   (SELECT DISTINCT a.DOCUMENTNUMBER, \r\n                                   a.DOCUMENTDATE, \r\n                                    CASE WHEN a.REFERENCENUMBER='' THEN 'NONE' ELSE a.REFERENCENUMBER END as REFERENCENUMBER, \r\n                                   a.REFERENCEDATE, \r\n                                   item.ITEMID, \r\n                                   item.ITEMCODE, \r\n                                   item.ITEMNAME, \r\n                                   sku.SKUID, \r\n                                   sku.SKUCODE, \r\n                                   sku.SKUNAME, \r\n                                   a.OBJECTHEADERTYPEID, \r\n                                   a.OBJECTHEADERID, \r\n                                   a.ALLOTEDALLOCATIONID, \r\n                                   b.BIZTRANSACTIONTYPEID, \r\n                                   b.BIZTRANSACTIONTYPECODE, \r\n                                   b.BIZTRANSACTIONTYPENAME \r\n\r\n                   FROM   TPENDINGALLOCATION a, \r\n                          MBIZTRANSACTIONTYPE b, \r\n                          MBIZTRANSACTIONCLASS c, \r\n                          MITEM item, \r\n                          MSKU sku \r\n                   WHERE  a.BIZTRANSACTIONTYPEID = b.BIZTRANSACTIONTYPEID \r\n                          AND b.BIZTRANSACTIONCLASSID = c.BIZTRANSACTIONCLASSID \r\n                          AND c.RESERVATIONNATURE = 1 --Only Demand Nature \r\n                          AND a.ITEMID = item.ITEMID \r\n                          AND a.SKUID = sku.SKUID \r\n                          AND a.PENDINGQUANTITY <> 0)vv\r\n";
                }
                else
                {
                    // Any Type other than 0 or 1 is refused before a query runs.
                    throw new MethodNotAllowedException("Type not supported..");
                }

                // The criteria map must match the projected columns. Type 0 can filter only on
                // document number, while Type 1 can also filter on ITEMID and SKUID, which only it
                // exposes as vv columns.
                if (Type == 0)
                {
                 

                    // Applies the caller's criteria first and then the logged-in user's own
                    // criteria to the same SQL text, so both sets of conditions narrow the result.
                    // A null criteria object is passed over unchanged.
                    Hsql = ApplySelectListReservationFor(Hsql, CriteriaDTO, LoginDTO);
                    // User LEvel
                    Hsql = ApplySelectListReservationFor(Hsql, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                else {


                    Hsql = ApplySelectListReservationForWithItem(Hsql, CriteriaDTO, LoginDTO);
                    // User LEvel
                    Hsql = ApplySelectListReservationForWithItem(Hsql, LoginDTO.UserCriteriaDTO, LoginDTO);

                }

                // FirstNumber and MaxResult are handed to the DAL for paging.
                StockReservationDTO = genericDAL.ExceuteSelectQuery<StockReservationSelectDTO>(Hsql, LoginDTO, FirstNumber, MaxResult);
                // An empty result is still serialized and returned, not treated as an error.
                JsonData = commonFunctionDAL.SerializeJosn(StockReservationDTO);
                genericDAL.Commit();
                return JsonData;
            }
            catch (Exception ex)
            {
                if (genericDAL != null)
                {
                    genericDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
                genericDAL = null;
                JsonData = null;
                StockReservationDTO = null;
            }

        }

        /// <summary>
        /// Adds the conditions in CriteriaDTO to the document-level list query, with only
        /// DOCUMENTNUMBER mapped to the vv.DOCUMENTNUMBER column. It returns the SQL unchanged when
        /// CriteriaDTO is null.
        /// </summary>
        private string ApplySelectListReservationFor(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO) {
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            // Each pair maps a criteria field name to the SQL column it filters. Fields in
            // CriteriaDTO without a pair here are up to ApplyCriteria.
            string[,] Criteria = { { "DOCUMENTNUMBER", "vv.DOCUMENTNUMBER" } };
            try
            {
                if (CriteriaDTO != null)
                {

                    Hql = commonFunctionDAL.ApplyCriteria(Hql, Criteria, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }
            catch (Exception ex)
            {                
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
            }
        }


        /// <summary>
        /// The item-level version of the criteria step, for the Type 1 queries that project
        /// vv.ITEMID and vv.SKUID.
        /// </summary>
        private string ApplySelectListReservationForWithItem(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            // Maps ITEMID and SKUID; document number is not mapped for item-level lists.
            string[,] Criteria = { { "ITEMID", "vv.ITEMID" }, { "SKUID", "vv.SKUID" } };
            try
            {
                if (CriteriaDTO != null)
                {

                    Hql = commonFunctionDAL.ApplyCriteria(Hql, Criteria, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
            }
        }


        /// <summary>
        /// Lists the documents with pending allocation quantity whose transaction class has
        /// reservation nature 2 or 3. These are the sources a reservation can be taken from. Type 0
        /// and Type 1 have the same meaning as in GetSelectListReservationFor, and the result is
        /// paged JSON.
        /// </summary>
        public string GetSelectListReservationFrom(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL genericDAL = null;
            string JsonData = "";
            string Hsql = "";
            IList<StockReservationSelectDTO> StockReservationDTO = null;
            try
            {
                genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                if (Type == 0)
                {
                    // Document-level query. The item and SKU columns are commented out, but the
                    // inner DISTINCT still lists a.ALLOTEDALLOCATIONID, which the outer select
                    // does not project.
                    Hsql = "SELECT   \r\n          vv.DOCUMENTNUMBER as DocumentNumber, \r\n          vv.DOCUMENTDATE as DocumentDate, \r\n          vv.REFERENCENUMBER as ReferenceNumber, \r\n          vv.REFERENCEDATE as ReferenceDate, \r\n          --vv.ITEMID as ItemId, \r\n          --vv.ITEMCODE as ItemCode, \r\n          --vv.ITEMNAME as ItemName, \r\n          --vv.SKUID as SkuId, \r\n          --vv.SKUCODE as SkuCode, \r\n          --vv.SKUNAME as SkuName, \r\n          vv.OBJECTHEADERTYPEID as ObjectHeaderTypeId, \r\n          vv.OBJECTHEADERID as ObjectHeaderId, \r\n          --vv.ALLOTEDALLOCATIONID as AllotedAllocationId, \r\n          vv.BIZTRANSACTIONTYPEID as BiztransactionTypeId, \r\n          vv.BIZTRANSACTIONTYPECODE as BiztransactionTypeCode, \r\n          vv.BIZTRANSACTIONTYPENAME as BiztransactionTypeName \r\n          FROM   (SELECT DISTINCT a.DOCUMENTNUMBER, \r\n                                  a.DOCUMENTDATE, \r\n                                  CASE WHEN a.REFERENCENUMBER='' THEN 'NONE' ELSE a.REFERENCENUMBER END as REFERENCENUMBER, \r\n                                  a.REFERENCEDATE, \r\n          --                        item.ITEMID, \r\n          --                        item.ITEMCODE, \r\n          --                        item.ITEMNAME, \r\n          --                        sku.SKUID, \r\n          --                        sku.SKUCODE, \r\n          --                        sku.SKUNAME, \r\n                                  a.OBJECTHEADERTYPEID, \r\n                                  a.OBJECTHEADERID, \r\n                                  a.ALLOTEDALLOCATIONID, \r\n                                  b.BIZTRANSACTIONTYPEID, \r\n                                  b.BIZTRANSACTIONTYPECODE, \r\n                                  b.BIZTRANSACTIONTYPENAME \r\n                  FROM   TPENDINGALLOCATION a, \r\n                         MBIZTRANSACTIONTYPE b, \r\n                         MBIZTRANSACTIONCLASS c, \r\n                         MITEM item, \r\n                         MSKU sku \r\n                  WHERE  a.BIZTRANSACTIONTYPEID = b.BIZTRANSACTIONTYPEID \r\n                         AND b.BIZTRANSACTIONCLASSID = c.BIZTRANSACTIONCLASSID \r\n                         AND c.RESERVATIONNATURE IN( 2,3) --Only Supply  DEMAND AND SUPPLY \r\n                         AND a.ITEMID = item.ITEMID \r\n                         AND a.SKUID = sku.SKUID \r\n                         AND a.PENDINGQUANTITY <> 0)vv\r\n";
                }
                else if (Type == 1)
                {
                    // Item-level query with one row per pending allocation line of a nature 2 or 3
                    // transaction class.
                    Hsql = "SELECT   \r\n        vv.DOCUMENTNUMBER as DocumentNumber, \r\n        vv.DOCUMENTDATE as DocumentDate, \r\n        vv.REFERENCENUMBER as ReferenceNumber, \r\n        vv.REFERENCEDATE as ReferenceDate, \r\n        vv.ITEMID as ItemId, \r\n        vv.ITEMCODE as ItemCode, \r\n        vv.ITEMNAME as ItemName, \r\n        vv.SKUID as SkuId, \r\n        vv.SKUCODE as SkuCode, \r\n        vv.SKUNAME as SkuName, \r\n        vv.OBJECTHEADERTYPEID as ObjectHeaderTypeId, \r\n        vv.OBJECTHEADERID as ObjectHeaderId, \r\n        vv.ALLOTEDALLOCATIONID as AllotedAllocationId, \r\n        vv.BIZTRANSACTIONTYPEID as BiztransactionTypeId, \r\n        vv.BIZTRANSACTIONTYPECODE as BiztransactionTypeCode, \r\n        vv.BIZTRANSACTIONTYPENAME as BiztransactionTypeName \r\n        FROM   (SELECT DISTINCT a.DOCUMENTNUMBER, \r\n                                a.DOCUMENTDATE, \r\n                                CASE WHEN a.REFERENCENUMBER='' THEN 'NONE' ELSE a.REFERENCENUMBER END as REFERENCENUMBER, \r\n                                a.REFERENCEDATE, \r\n                                item.ITEMID, \r\n                                item.ITEMCODE, \r\n                                item.ITEMNAME, \r\n                                sku.SKUID, \r\n                                sku.SKUCODE, \r\n                                sku.SKUNAME, \r\n                                a.OBJECTHEADERTYPEID, \r\n                                a.OBJECTHEADERID, \r\n                                a.ALLOTEDALLOCATIONID, \r\n                                b.BIZTRANSACTIONTYPEID, \r\n                                b.BIZTRANSACTIONTYPECODE, \r\n                                b.BIZTRANSACTIONTYPENAME \r\n                FROM   TPENDINGALLOCATION a, \r\n                       MBIZTRANSACTIONTYPE b, \r\n                       MBIZTRANSACTIONCLASS c, \r\n                       MITEM item, \r\n                       MSKU sku \r\n                WHERE  a.BIZTRANSACTIONTYPEID = b.BIZTRANSACTIONTYPEID \r\n                       AND b.BIZTRANSACTIONCLASSID = c.BIZTRANSACTIONCLASSID \r\n                       AND c.RESERVATIONNATURE IN( 2,3) --Only Supply  DEMAND AND SUPPLY \r\n                       AND a.ITEMID = item.ITEMID \r\n                       AND a.SKUID = sku.SKUID \r\n                       AND a.PENDINGQUANTITY <> 0)vv\r\n";
                }
                else
                {
                    throw new MethodNotAllowedException("Type not supported..");
                }


                if (Type == 0)
                {


                    // The caller's criteria are applied first, then the user-level criteria, each
                    // skipped when null.
                    Hsql = ApplySelectListReservationFrom(Hsql, CriteriaDTO, LoginDTO);
                    // User LEvel
                    Hsql = ApplySelectListReservationFrom(Hsql, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                else
                {

                    // The caller's criteria use the From item map here, while the user-level
                    // criteria on the next call go through the For item map. Both maps hold the
                    // same ITEMID and SKUID pairs.
                    Hsql = ApplySelectListReservationFromWithItem(Hsql, CriteriaDTO, LoginDTO);
                    // User LEvel
                    Hsql = ApplySelectListReservationForWithItem(Hsql, LoginDTO.UserCriteriaDTO, LoginDTO);
                }

                // Paging is handed to the DAL in the same way as in the For list.
                StockReservationDTO = genericDAL.ExceuteSelectQuery<StockReservationSelectDTO>(Hsql, LoginDTO, FirstNumber, MaxResult);
                JsonData = commonFunctionDAL.SerializeJosn(StockReservationDTO);
                genericDAL.Commit();
                return JsonData;
            }
            catch (Exception ex)
            {
                if (genericDAL != null)
                {
                    genericDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
                genericDAL = null;
                JsonData = null;
                StockReservationDTO = null;
            }

        }

        /// <summary>
        /// Document-number criteria for the source-side list, with the same single mapping as the
        /// For variant.
        /// </summary>
        private string ApplySelectListReservationFrom(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            // Only DOCUMENTNUMBER can be filtered at this level.
            string[,] Criteria = { { "DOCUMENTNUMBER", "vv.DOCUMENTNUMBER" } };
            try
            {
                if (CriteriaDTO != null)
                {

                    Hql = commonFunctionDAL.ApplyCriteria(Hql, Criteria, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
            }
        }


        /// <summary>
        /// Item and SKU criteria for the Type 1 source-side list; returns the SQL unchanged when
        /// CriteriaDTO is null.
        /// </summary>
        private string ApplySelectListReservationFromWithItem(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            // The pairs match the ITEMID and SKUID columns projected by the Type 1 queries.
            string[,] Criteria = { { "ITEMID", "vv.ITEMID" }, { "SKUID", "vv.SKUID" } };
            try
            {
                if (CriteriaDTO != null)
                {

                    Hql = commonFunctionDAL.ApplyCriteria(Hql, Criteria, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
            }
        }


        /// <summary>
        /// Returns JSON for every non-zero pending allocation line of one document header
        /// (ObjectHeaderTypeId, ObjectHeaderId), each line carrying the reservation rows tied to
        /// it. Type picks the direction: 0 lists reservations made for these lines, and 1 lists
        /// reservations these lines supply to others.
        /// </summary>
        public string GetStockReservationTypeBased(int Type, int ObjectHeaderTypeId, int ObjectHeaderId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL genericDAL = null;
            string JsonData = "";
            string Hsql = "";
            IList<StockReservationDetailDTO> StockReservationDetailDTOs = null;
            List<StockReservationGridDTO> StockReservationGridDTOs = null;
            try
            {
                genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Balance is what remains unreserved on a line. For example, PENDINGQUANTITY 10,
                // RESERVEDFORSTOCK 3 and RESERVEDFORDOC 2 give a Balance of 5. The UOM joins
                // through the item's STOCKUOMID, so quantities are in stock units.
                Hsql = " SELECT  \r\n               a.ALLOTEDALLOCATIONID as AllotedAllocationId, \r\n               b.ITEMID as ItemId, \r\n               b.ITEMCODE as ItemCode, \r\n               b.ITEMNAME as ItemName, \r\n               c.SKUID as SkuId, \r\n               c.SKUCODE as SkuCode, \r\n               c.SKUNAME as SkuName, \r\n               d.UOMID as UOMId, \r\n               d.UOMCODE as UOMCode, \r\n               d.UOMNAME as UOMName, \r\n               a.PENDINGQUANTITY as PendingQuantity, \r\n               a.RESERVEDFORQUANTITY as ReservedQuantity, \r\n               a.RESERVEDFORSTOCK as ReservedForStock, \r\n               a.RESERVEDFORDOC as ReservedFromDocument, \r\n               a.RESERVEDFROMQUANTITY as ReservedFromQuantity, \r\n               a.PENDINGQUANTITY - a.RESERVEDFORSTOCK - a.RESERVEDFORDOC AS Balance \r\n        FROM   TPENDINGALLOCATION a, \r\n               MITEM b, \r\n               MSKU c, \r\n               MUOM d \r\n        WHERE  a.OBJECTHEADERTYPEID = :objectheadertypeid \r\n               AND a.OBJECTHEADERID = :objectheaderid \r\n              AND a.ITEMID = b.ITEMID \r\n              AND a.SKUID = c.SKUID \r\n              AND b.STOCKUOMID = d.UOMID \r\n            AND a.PENDINGQUANTITY <> 0\r\n";
                // ":objectheaderid" is not a substring of ":objectheadertypeid", so both
                // replacements hit only their own placeholder.
                Hsql = Hsql.Replace(":objectheadertypeid", ObjectHeaderTypeId.ToString());
                Hsql = Hsql.Replace(":objectheaderid", ObjectHeaderId.ToString());
                // The detail rows are read before the Type check. An unsupported Type still runs
                // this query and then throws, and the catch block rolls back.
                StockReservationDetailDTOs = genericDAL.ExceuteSelectQuery<StockReservationDetailDTO>(Hsql, LoginDTO);

                // The two queries below mirror each other. Type 0 joins TRESERVATION rows whose
                // FORALLOTEDALLOCATIONID belongs to this header, and pendingAlloc is the source
                // allocation. Type 1 joins rows whose FROMALLOTEDALLOCATIONID belongs to this
                // header, and pendingAlloc is the allocation being supplied.
                if (Type == 0)
                {
                    // AllotedAllocationId here is FORALLOTEDALLOCATIONID, the key used to attach
                    // each row to a detail line below. StockOtherReserved is the store's reserved
                    // quantity minus this reservation's share: 8 reserved in total with 3 from
                    // this reservation gives 5. The OUTER APPLY finds a party only when
                    // pendingAlloc has the fixed header type id in its filter; otherwise PartyId
                    // is -1 and the code and name are blank.
                    Hsql = "SELECT CASE \r\n                 WHEN resv.RESERVEDFROMTYPE = 0 THEN 'Store' \r\n                 ELSE 'Document' \r\n               END                                                              AS Type, \r\n               resv.FORALLOTEDALLOCATIONID                                      AS AllotedAllocationId,             \r\n               bizclass.BIZTRANSACTIONCLASSID                                   AS BiztransactionClassId, \r\n               bizclass.BIZTRANSACTIONCLASSCODE                                 AS BiztransactionClassCode, \r\n               bizclass.BIZTRANSACTIONCLASSNAME                                 AS BiztransactionClassName, \r\n               biztype.BIZTRANSACTIONTYPEID                                     AS BiztransactionTypeId, \r\n               biztype.BIZTRANSACTIONTYPECODE                                   AS BiztransactionTypeCode, \r\n               biztype.BIZTRANSACTIONTYPEName                                   AS BiztransactionTypeName, \r\n               pendingAlloc.DOCUMENTNUMBER                                      AS DocumentNumber, \r\n               pendingAlloc.DOCUMENTDATE                                        AS DocumentDate, \r\n               pendingAlloc.REFERENCENUMBER                                     AS ReferenceNumber, \r\n               pendingAlloc.REFERENCEDATE                                       AS ReferenceDate, \r\n               Isnull(vv.PARTYID, -1)                                           AS PartyId, \r\n               Isnull(vv.PARTYCODE, '')                                         AS PartyCode, \r\n               Isnull(vv.PARTYNAME, '')                                         AS PartyName, \r\n               b.ITEMID                                                         AS ItemId, \r\n               b.ITEMCODE                                                       AS ItemCode, \r\n               b.ITEMNAME                                                       AS ItemName, \r\n               C.SKUId                                                          AS SkuId, \r\n               C.SKUCode                                                        AS SkuCode, \r\n               C.SKUNAME                                                        AS SkuName, \r\n               e.STOREID                                                        AS StoreId, \r\n               e.STORECODE                                                      AS StoreCode, \r\n               e.STOREName                                                      AS StoreName, \r\n               d.QUANTITY                                                       AS StockQuantity, \r\n               d.RESERVEDQUANTITY                                               AS StockReservedQuantity, \r\n               d.RESERVEDQUANTITY-resv.RESERVEDQUANTITY                         AS StockOtherReserved, \r\n               d.QUANTITY - d.RESERVEDQUANTITY                                  AS StockAvailable, \r\n               pendingAlloc.PENDINGQUANTITY                                     AS PendingQuanity, \r\n               pendingAlloc.RESERVEDFROMQUANTITY                                AS PendingReserved, \r\n               pendingAlloc.PENDINGQUANTITY - pendingAlloc.RESERVEDFROMQUANTITY AS PendingAvailable \r\n        FROM   TRESERVATION resv, \r\n               MITEM b, \r\n               MSKU c, \r\n               TSTOCKPOSITION d, \r\n               MSTORE e, \r\n               MBIZTRANSACTIONTYPE biztype, \r\n               MBIZTRANSACTIONCLASS bizclass, \r\n               TPENDINGALLOCATION pendingAlloc \r\n               OUTER apply(SELECT b.PARTYID, \r\n                                  b.PARTYCODE, \r\n                                  b.PARTYNAME \r\n                           FROM   TMMHEAD a, \r\n                                  MPARTY b \r\n                           WHERE  a.PARTYID = b.PARTYID \r\n                                  AND DOCUMENTID = pendingAlloc.OBJECTHEADERID \r\n                                  AND pendingAlloc.OBJECTHEADERTYPEID = -1899997952)vv, \r\n               TPENDINGALLOCATION Alloc \r\n        WHERE  1 = 1 \r\n               AND resv.ITEMID = b.ITEMID \r\n               AND resv.SKUID = C.SKUID \r\n               AND resv.ITEMID = d.ITEMID \r\n               AND resv.SKUID = d.SKUID \r\n               AND resv.OUID = d.OUID \r\n               AND resv.STOREID = e.STOREID \r\n               AND pendingAlloc.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID \r\n               AND biztype.BIZTRANSACTIONCLASSID = bizclass.BIZTRANSACTIONCLASSID \r\n               --AND resv.FORALLOTEDALLOCATIONID  = -1499766336 \r\n               AND resv.fromallotedallocationid = pendingAlloc.Allotedallocationid \r\n               AND resv.FORALLOTEDALLOCATIONID = Alloc.Allotedallocationid \r\n               AND Alloc.OBJECTHEADERTYPEID = :objectheadertypeid \r\n               AND Alloc.OBJECTHEADERID = :objectheaderid\r\n";

                }
                else if (Type == 1)
                {
                    // AllotedAllocationId here is FROMALLOTEDALLOCATIONID, so rows attach to the
                    // lines of this header that supply them. StockOtherReserved is the store's
                    // full RESERVEDQUANTITY in this direction. PendingAvailable subtracts
                    // RESERVEDFORQUANTITY instead of RESERVEDFROMQUANTITY.
                    Hsql = "SELECT   \r\n     CASE when resv.RESERVEDFROMTYPE =0 then 'Store' else 'Document' END AS Type, \r\n    resv.FROMALLOTEDALLOCATIONID AS AllotedAllocationId, \r\n     e.STOREID                       AS StoreId, \r\n     e.STORECODE                     AS StoreCode, \r\n     e.STOREName                     AS StoreName,       \r\n      bizclass.BIZTRANSACTIONCLASSID                    AS BiztransactionClassId, \r\n      bizclass.BIZTRANSACTIONCLASSCODE                  AS BiztransactionClassCode, \r\n      bizclass.BIZTRANSACTIONCLASSNAME                  AS BiztransactionClassName,       \r\n      biztype.BIZTRANSACTIONTYPEID                       AS BiztransactionTypeId, \r\n      biztype.BIZTRANSACTIONTYPECODE                     AS BiztransactionTypeCode, \r\n      biztype.BIZTRANSACTIONTYPEName                     AS BiztransactionTypeName,       \r\n      pendingAlloc.DOCUMENTNUMBER AS DocumentNumber, \r\n      pendingAlloc.DOCUMENTDATE  as DocumentDate,       \r\n     pendingAlloc.REFERENCENUMBER AS ReferenceNumber, \r\n     pendingAlloc.REFERENCEDATE as ReferenceDate,       \r\n     isnull(vv.PARTYID,-1)                       AS PartyId, \r\n      isnull(vv.PARTYCODE,'')                     AS PartyCode, \r\n      isnull( vv.PARTYNAME,'')                     AS PartyName, \r\n     b.ITEMID                        AS ItemId, \r\n     b.ITEMCODE                      AS ItemCode, \r\n     b.ITEMNAME                      AS ItemName, \r\n     C.SKUId                         AS SkuId, \r\n     C.SKUCode                       AS SkuCode, \r\n     C.SKUNAME                       AS SkuName, \r\n     d.QUANTITY                      AS StockQuanity, \r\n     d.RESERVEDQUANTITY              AS StockOtherReserved, \r\n     d.QUANTITY - d.RESERVEDQUANTITY AS StockAvailable,       \r\n      pendingAlloc.RESERVEDFORSTOCK    as ReservedForStock, \r\n      pendingAlloc.RESERVEDFORDOC      as ReservedForDocument,       \r\n       pendingAlloc.PENDINGQUANTITY          AS PendingQuanity, \r\n       pendingAlloc.RESERVEDFORQUANTITY      AS PendingReserved, \r\n       pendingAlloc.PENDINGQUANTITY - pendingAlloc.RESERVEDFORQUANTITY AS PendingAvailable  \r\n\t   \r\n\t      FROM   TRESERVATION resv, \r\n             MITEM b, \r\n             MSKU c, \r\n             TSTOCKPOSITION d, \r\n             MSTORE e, \r\n             MBIZTRANSACTIONTYPE biztype, \r\n             MBIZTRANSACTIONCLASS bizclass, \r\n             TPENDINGALLOCATION pendingAlloc \r\n             outer apply(select b.PARTYID,b.PARTYCODE,b.PARTYNAME from TMMHEAD a ,MPARTY b where a.PARTYID=b.PARTYID and DOCUMENTID=pendingAlloc.OBJECTHEADERID and pendingAlloc.OBJECTHEADERTYPEID=-1899997952)vv, \r\n             TPENDINGALLOCATION Alloc \r\n\r\n      WHERE  1 = 1 \r\n            \r\n             AND resv.ITEMID = b.ITEMID \r\n            AND resv.SKUID = C.SKUID \r\n             AND resv.ITEMID = d.ITEMID \r\n             AND resv.SKUID = d.SKUID \r\n             AND resv.OUID = d.OUID \r\n             AND resv.STOREID = e.STOREID  \r\n             AND pendingAlloc.BIZTRANSACTIONTYPEID =biztype.BIZTRANSACTIONTYPEID \r\n             AND biztype.BIZTRANSACTIONCLASSID = bizclass.BIZTRANSACTIONCLASSID \r\n             --AND resv.FROMALLOTEDALLOCATIONID  = -1499766310 \r\n             AND resv.FORALLOTEDALLOCATIONID =pendingAlloc.Allotedallocationid \r\n             and resv.FROMALLOTEDALLOCATIONID=Alloc.Allotedallocationid \r\n           AND Alloc.OBJECTHEADERTYPEID = :objectheadertypeid \r\n           AND Alloc.OBJECTHEADERID = :objectheaderid\r\n";
                }
                else
                {
                    throw new MethodNotAllowedException("Type not found..");
                }
                // Both grid queries use the same two placeholders on their Alloc alias.
                Hsql = Hsql.Replace(":objectheadertypeid", ObjectHeaderTypeId.ToString());
                Hsql = Hsql.Replace(":objectheaderid", ObjectHeaderId.ToString());
                // ExceuteSelectQuery's result is assigned to a List, which the FindAll below
                // needs.
                StockReservationGridDTOs = genericDAL.ExceuteSelectQuery<StockReservationGridDTO>(Hsql, LoginDTO);


                // Attaches the grid rows to each detail line by allocation id. A line with no
                // matching reservations gets an empty list, and a grid row whose allocation is not
                // among the detail lines is dropped.
                for (int i = 0; i < StockReservationDetailDTOs.Count; i++)
                {
                    // FindAll runs at once inside this iteration, so the delegate reads the
                    // current i. Grouping costs one scan of the grid list per detail line.
                    StockReservationDetailDTOs[i].StockReservationGridDTOs = StockReservationGridDTOs.FindAll(delegate (StockReservationGridDTO DTO) { return DTO.AllotedAllocationId == StockReservationDetailDTOs[i].AllotedAllocationId; });
                }
                // Serializes the detail lines together with their nested grid lists as one JSON
                // array.
                JsonData = commonFunctionDAL.SerializeJosn(StockReservationDetailDTOs);
                genericDAL.Commit();
                return JsonData;
            }
            catch (Exception ex)
            {
                if (genericDAL != null)
                {
                    genericDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
                genericDAL = null;
                JsonData = null;
                StockReservationDetailDTOs = null;
                StockReservationGridDTOs = null;
            }

        }

        /// <summary>
        /// Runs the STOCKRESERVATION procedure for one document line and store, then returns a
        /// status message. For one fixed header type it also reads the document's details back to
        /// report whether all, some or none of them were reserved. For any other header type the
        /// message is the fixed text set below.
        /// </summary>
        public string StockToReservation(int ObjectHeaderTypeId, int ObjectHeaderId, int ObjectTypeId, int ObjectId, int StoreId, int OuId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL genericDAL = null;
            string Hsql = "";
            IList<StockReservationSelectDTO> StockReservationDTO = null;
            // Returned as is when ObjectHeaderTypeId is not the fixed value tested after the
            // procedure call.
            string PartiallyPostedMessage = "Stock to Reservation Posted";
            try
            {
                genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Parameters are placed into the EXEC text by string replacement. Their names are
                // chosen so that none is a substring of another, for example @OBJECTID inside
                // @OBJECTTYPEID.
                Hsql = "Exec STOCKRESERVATION @OBJECTHEADERTYPEID,@OBJECTHEADERID, @OBJECTTYPEID, @OBJECTID, @STOREID, @OUID";
                Hsql = Hsql.Replace("@OBJECTHEADERTYPEID", ObjectHeaderTypeId.ToString());
                Hsql = Hsql.Replace("@OBJECTHEADERID", ObjectHeaderId.ToString());
                Hsql = Hsql.Replace("@OBJECTTYPEID", ObjectTypeId.ToString());
                Hsql = Hsql.Replace("@OBJECTID", ObjectId.ToString());
                Hsql = Hsql.Replace("@STOREID", StoreId.ToString());
                Hsql = Hsql.Replace("@OUID", OuId.ToString());
                // The procedure does the reservation work; this method does not inspect its
                // result.
                genericDAL.ExceuteQuery(Hsql, LoginDTO);
                // The procedure's changes are committed before the status check. A failure in the
                // check below cannot undo the reservation, and the rollback in the catch block
                // then applies only to the second session.
                genericDAL.Commit();

                // Getting this information after sale order reservation

                if (ObjectHeaderTypeId == -1899997952) { 

                // Opens a second session. The first was already committed, and the variable is
                // reused for it.
                genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Lists each detail line of the document with its good quantity and the matching
                // reserved quantity. The left join leaves lines without a reservation row in the
                // list, and ISNULL marks them with -1.
                Hsql = "SELECT ISNULL(b.reservedquantity,-1) as TempReservedQuantity, \r\n               a.goodquantity as TempGoodQuantity \r\n        FROM   Tmmdetail a \r\n               LEFT OUTER JOIN treservation b \r\n                 ON ( b.FOROBJECTHEADERTYPEID = -1899997952 \r\n                      AND b.FOROBJECTHEADERID = a.documentid \r\n                      AND a.documentdetailid = b.forobjectid ) \r\n        WHERE  1 = 1 \r\n               AND a.documentid =:documentid\r\n";
                Hsql = Hsql.Replace(":documentid", ObjectHeaderId.ToString());
                // The Temp fields of StockReservationSelectDTO are filled from the two aliased
                // columns.
                StockReservationDTO = genericDAL.ExceuteSelectQuery<StockReservationSelectDTO>(Hsql, LoginDTO);
                genericDAL.Commit();
                    // A document with no detail rows is reported as not posted.
                    if (StockReservationDTO.Count == 0)
                    {
                        PartiallyPostedMessage = "Stock to Reservation is not posted..";
                    }
                    else {
                        // Only the first line is checked for a missing reservation. If it has
                        // none, the whole document is reported as not posted, even if later lines
                        // were reserved.
                        if (StockReservationDTO[0].TempReservedQuantity == -1)
                        {
                            PartiallyPostedMessage = "Stock to Reservation is not posted..";
                        }
                        else {
                           // A later line with no reservation has -1 against a positive good
                           // quantity, so the check below counts it as partially posted.
                           bool isPartiallyPosted = false;
                            for (int i = 0; i < StockReservationDTO.Count; i++)
                            {
                                // A line counts as fully reserved only when its reserved quantity
                                // equals its good quantity. For example, lines of 10/10 and 5/-1
                                // stop at the second line and give the partially posted message.
                                if (StockReservationDTO[i].TempGoodQuantity == StockReservationDTO[i].TempReservedQuantity)
                                {

                                }
                                else {
                                    isPartiallyPosted = true;
                                    break;
                                }
                            }
                            // With every line matching, the message changes to "posted.." with a
                            // trailing period pair, which differs from the initial text.
                            if (isPartiallyPosted == true)
                            {
                                PartiallyPostedMessage = "Stock to Reservation is partially posted..";
                            }
                            else {
                                PartiallyPostedMessage = "Stock to Reservation posted..";
                            }

                            }
                    }
                }

                // Callers get the outcome only as this text; no status code is returned.
                return PartiallyPostedMessage;
            }
            catch (Exception ex)
            {
                // genericDAL points to the latest session, so an error after the first commit
                // rolls back only the status read.
                if (genericDAL != null)
                {
                    genericDAL.Rollback();
                }
                throw ex;
            }
            finally
            {

                genericDAL = null;
                Hsql = null;

            }

        }


        /// <summary>
        /// Runs the DERESERVATION procedure for one document line and organisation unit in its own
        /// session and returns a fixed message. Unlike StockToReservation, it takes no store id and
        /// reads back no status.
        /// </summary>
        public string DeReservation(int ObjectHeaderTypeId, int ObjectHeaderId, int ObjectTypeId, int ObjectId, int  OuId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL genericDAL = null;
            string Hsql = "";
            try
            {
                genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Replaces the parameters in the same way as StockToReservation, so the same
                // substring rule holds for the names.
                Hsql = "Exec DERESERVATION @OBJECTHEADERTYPEID,@OBJECTHEADERID, @OBJECTTYPEID, @OBJECTID, @OUID";
                Hsql = Hsql.Replace("@OBJECTHEADERTYPEID", ObjectHeaderTypeId.ToString());
                Hsql = Hsql.Replace("@OBJECTHEADERID", ObjectHeaderId.ToString());
                Hsql = Hsql.Replace("@OBJECTTYPEID", ObjectTypeId.ToString());
                Hsql = Hsql.Replace("@OBJECTID", ObjectId.ToString());
                Hsql = Hsql.Replace("@OUID", OuId.ToString());
                // Whatever the procedure releases is left to the database; this method only runs
                // and commits it.
                genericDAL.ExceuteQuery(Hsql, LoginDTO);
                genericDAL.Commit();
               
                // The same text is returned whether or not the procedure released anything.
                return "DeReservation Reservation..";
            }
            catch (Exception ex)
            {
                if (genericDAL != null)
                {
                    genericDAL.Rollback();
                }
                throw ex;
            }
            finally
            {

                genericDAL = null;
                Hsql = null;

            }

        }

    }
}
